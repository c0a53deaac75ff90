/*
 * Displays one equip-screen slot, identified by the slot index. It shows the equipped weapon's
 * icon, the slot name when the slot is empty, a lock image when the extra slot is locked, and a
 * highlight overlay on the selected slot. It registers for E_WeaponEquip in Awake. On each event
 * it either shows the newly equipped weapon in this slot or, when this is the slot after the one
 * filled, moves the highlight here.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponSelectionSlot : MonoBehaviour, EventListener
{
    public int slot;
    public Image thumbnail;
    public Image lockImage;
    public Text slotName;
    public Image slotCardOverlay;

    private bool unlocked = true;

    private void Awake()
    {
        Eve.Listen<E_WeaponEquip>(EquipWeapon, this);
        // Only the last slot can be locked, and its state comes from the saved game data; every
        // other slot stays unlocked.
        if (slot == UIWeaponEquip.Instance.weaponSlots.Length - 1)
        {
            unlocked = GameDataLoader.GameData.slotIsUnlocked;
        }
    }

    void OnEnable()
    {
        // The overlay marks the currently selected slot.
        if (slot == UIWeaponEquip.Instance.SelectedSlot)
        {
            slotCardOverlay.enabled = true;
        }
        else
        {
            slotCardOverlay.enabled = false;
        }
        thumbnail.enabled = false;
        // The content is rebuilt from the saved equipped array each time the slot is shown.
        LoadSelectedWeapons(GameDataLoader.EquipedWeapons[slot], slot);
    }

    public void UnEquipWeapon()
    {
        // The removal goes through UIWeaponEquip; this slot only resets its own view to the empty
        // state.
        UIWeaponEquip.Instance.UnEquipWeapon(slot);
        thumbnail.enabled = false;
        slotName.enabled = true;
    }

    public void UnlockSlot()
    {
        PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Unlock Slot Popup", string.Empty, string.Empty, null, null);
        AnalyticsHelper.WeaponSelect(AdActions.IS.SLOT_UNLOCK);
    }

    private void LoadSelectedWeapons(string weaponName, int slot)
    {
        // A non-empty name shows the icon and hides both the label and the lock.
        if (!string.IsNullOrEmpty(weaponName))
        {
            thumbnail.sprite = WeaponDataLoader.GetWeaponIcon(weaponName);
            slotName.enabled = false;
            thumbnail.enabled = true;

            if (lockImage != null)
            {
                lockImage.enabled = false;
            }
        }
        else
        {
            slotName.enabled = true;
            thumbnail.enabled = false;
            if (lockImage != null)
            {
                lockImage.enabled = false;
            }

            // The lock image replaces the label only for index 2, and only while that slot is
            // locked and empty.
            if (!unlocked && slot == 2 && lockImage != null)
            {
                slotName.enabled = false;
                lockImage.enabled = true;
            }
        }
    }

    private void EquipWeapon(BaseEvent bEvent)
    {
        E_WeaponEquip ev = bEvent as E_WeaponEquip;
        // The slot after the filled one takes the highlight; for example, filling slot 0
        // highlights slot 1.
        int nextSlot = ev.Slot + 1;

        if (slot == ev.Slot)
        {
            // A locked slot ignores equip events aimed at itself and never takes the highlight.
            if (unlocked)
            {
                slotCardOverlay.enabled = false;
                LoadSelectedWeapons(ev.Weapon, slot);
            }
        }
        else if (slot == nextSlot && unlocked)
        {
            slotCardOverlay.enabled = true;
        }
    }
}
