/*
 * Equip slot card: InitCard fills the weapon's icon, name, rarity frame and three stat bars, while
 * Close, LockSlot and UnlockSlot switch between the card, the empty unequip state and the locked
 * state. SetSlotIndex must be called first so that UnEquipWeapon tells UIWeaponEquip which slot to
 * clear.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponEquipSlot : MonoBehaviour
{
    public Image weaponImage;
    public Image weaponRarety;
    public Image damage;
    public Image speed;
    public Image durability;
    public Sprite commonBackground,rareBackground,legendaryBackground;
    public Text weaponName;
    public GameObject unequipPart;
    public GameObject lockedPart;

    private int slotIndex;

    public void SetSlotIndex(int Slot)
    {
        slotIndex = Slot;
    }
    public void InitCard(string WeaponID)
    {
        WeaponItem item = WeaponDataLoader.GetWeaponData(WeaponID);
        weaponImage.sprite = WeaponDataLoader.GetWeaponIcon(WeaponID);
        weaponName.text = item.weaponName;
        // The stat ranges are fixed here: damage 0 to 43, speed -33 to 50, durability 7 to 30. The
        // colours are picked from the fill amounts just set.
        damage.fillAmount = CalculateFillBar(item.damage, 0f, 43f);
        speed.fillAmount = CalculateFillBar(item.moveSpeed, -33f, 50f);
        durability.fillAmount = CalculateFillBar(item.durability, 7f, 30f);
        damage.color = SetFillBarColor(damage.fillAmount);
        speed.color = SetFillBarColor(speed.fillAmount);
        durability.color = SetFillBarColor(durability.fillAmount);
        switch (item.weaponRarety)
        {
            case Rarety.COMMON:
                weaponRarety.sprite = commonBackground;
                break;
            case Rarety.RARE:
                weaponRarety.sprite = rareBackground;
                break;
            case Rarety.LEGENDARY:
                weaponRarety.sprite = legendaryBackground;
                break;
        }
        weaponRarety.gameObject.SetActive(true); 
        unequipPart.SetActive(false);
        if (lockedPart != null)
        {
            lockedPart.SetActive(false);
        }
    }

    public void Close()
    {
        unequipPart.SetActive(true);
        weaponRarety.gameObject.SetActive(false);
    }

    public void UnEquipWeapon()
    {
        Close();
        UIWeaponEquip.Instance.UnEquipWeapon(slotIndex);
    }

    /// <summary>
    /// Lock and unlock do nothing when lockedPart is not assigned, so slots without a lock overlay
    /// can't be locked.
    /// </summary>
    public void LockSlot()
    {
        if (lockedPart != null)
        {
            lockedPart.SetActive(true);
            unequipPart.SetActive(false);
            weaponRarety.gameObject.SetActive(false);
        }
    }

    public void UnlockSlot()
    {
        if (lockedPart != null)
        {
            lockedPart.SetActive(false);
            unequipPart.SetActive(true);
            weaponRarety.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Above 0.66 is green, above 0.33 is orange (255, 165, 0), and anything else is red; exactly
    /// 0.66 is orange.
    /// </summary>
    private Color SetFillBarColor(float value)
    {
        if (value > 0.66f)
        {
            return Color.green;
        }
        if (value > 0.33f)
        {
            return new Color(1.0f,165.0f / 255.0f,0.0f);
        }
        return Color.red;
    }

    /// <summary>
    /// Multiplying by 100 and dividing back cancels out, giving (value - Min) / (Max - Min).
    /// Example: speed 8.5 gives 41.5 / 83 = 0.5; values outside the range fall below 0 or above 1.
    /// </summary>
    private float CalculateFillBar(float value, float Min, float Max)
    {
        float newValue = ((value - Min) / (Max - Min)) * 100;

        return ((newValue / 100) * 1);
    }
}
