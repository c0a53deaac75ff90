/*
 * Equips a chosen weapon into the currently selected slot, then either moves the selection to the
 * next usable slot or navigates away from the selection screen. SetData must supply the weapon
 * name and the big card before the button is pressed. The equip is written through GameDataLoader,
 * announced with an E_WeaponEquip event and finally logged to analytics.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIWeaponSelectionEquipButton : MonoBehaviour
{
    public Text equipText;

    private string weapon;
    private UIWeaponSelectionBigCard bigCard;

    public void SetData(string Weapon, UIWeaponSelectionBigCard BigCard)
    {
        weapon = Weapon;
        bigCard = BigCard;
        equipText.enabled = true;
    }

    public void ButtonPressed()
    {
        EquipWeapon();
    }

    private void EquipWeapon()
    {
        // The selected slot is read once. The local copy is advanced later, while the singleton's
        // value changes only through SetSelectedSlot.
        int selectedSlot = UIWeaponEquip.Instance.SelectedSlot;
        GameDataLoader.EquipedWeapon(weapon, selectedSlot);
        bool redirect = false;
        // Scans from the selected slot upward for the first empty entry in the equipped array.
        // Only that first hit fires the event, hides the card and may advance the selection; the
        // loop then stops.
        for (int i = selectedSlot; i < GameDataLoader.EquipedWeapons.Length; i++)
        {
            string _item = GameDataLoader.EquipedWeapons[i];

            // first available slot
            if (string.IsNullOrEmpty(_item))
            {
                // The event carries the selected slot as it was before any advance, so listeners
                // update the slot that was just filled.
                Eve.TriggerEvent(new E_WeaponEquip(weapon, UIWeaponEquip.Instance.SelectedSlot, true));

                bigCard.cardData.SetActive(false);

                //Select next slot if we are filling a slot
                int nextSlot = ++selectedSlot;
                if (nextSlot < UIWeaponEquip.Instance.weaponSlots.Length)// valid slot
                {
                    // last locked slot
                    if (nextSlot == UIWeaponEquip.Instance.weaponSlots.Length - 1)
                    {
                        if (GameDataLoader.GameData.slotIsUnlocked) //Slot Is unlocked
                        {
                            UIWeaponEquip.Instance.SetSelectedSlot(nextSlot);
                            redirect = true;
                        }
                        else
                        {
                            redirect = false; //Dont redirect if next slot is locked
                        }
                    }
                    else
                    {
                        UIWeaponEquip.Instance.SetSelectedSlot(nextSlot);
                        redirect = true;
                    }
                }
                break;
            }
        }

        // There is no redirect when no empty entry was found, there is no next slot, or the next
        // slot is locked. The player then leaves: in the main menu the previous panel reopens, and
        // elsewhere the weapon equip panel is loaded.
        if (!redirect)
        {
            if (LoadingManager.ActiveScene == "Main Menu")
            {
                MonoSingleton<MainMenuPanelNavigation>.Instance.OpenPreviousPanel();
            }
            else
            {
                PrefabMonoSingleton<PanelManager>.Instance.LoadPanel("Weapon equip Panel", string.Empty);
            }
        }

        // SelectedSlot is read after any advance, so the logged slot position can be the next slot
        // rather than the one just filled.
        AnalyticsHelper.WeaponEquip(AdActions.IS.SLOT_UNEQUIP, AdLabels.IS.SLOT, new Dictionary<string, object>
        {
            {"weapon-name",weapon },
            {"slotPosition", UIWeaponEquip.Instance.SelectedSlot }
        });
    }
}
