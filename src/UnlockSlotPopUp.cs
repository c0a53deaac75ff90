using System.Collections.Generic;

/// <summary>
/// The third weapon slot's popup: the slot is unlocked for good for the configuration's
/// unlock_Slot_Cost gems, or for the next fight by a rewarded ad; either closes the popup.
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

    public void WatchAd()
    {
        AdsConfig.slotUnlockAdzone.showAd(delegate
        {
            UIWeaponEquip.Instance.TemporarelyUnlockSlot();
            Close();
        });
    }

    public void Close()
    {
        PopUpManager.Instance.ClosePopUp();
    }
}
