using System.Collections.Generic;

/// <summary>
/// The third weapon slot's popup: the slot is unlocked for good for the configuration's
/// unlock_Slot_Cost gems; a successful spend closes the popup.
/// </summary>
public class UnlockSlotPopUp : PopUp
{
    public void Unlock()
    {
        int cost = ConfigurationLoader.Configuration.unlock_Slot_Cost;
        HCSystem.TrySpendHC(cost, "Slot", delegate
        {
            GameDataLoader.GameData.slotIsUnlocked = true;
            GameDataLoader.GameDataSave();
            UIWeaponEquip.Instance.weaponSlots[2].UnlockSlot();
            AnalyticsHelper.WeaponSlotUnlock(AdActions.IS.WEAPON_SLOT_SPEND, new Dictionary<string, object>
            {
                { "currency", cost.ToString() }
            });
        });
    }

    public void Close()
    {
        PopUpManager.Instance.ClosePopUp();
    }
}
