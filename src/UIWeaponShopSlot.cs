/*
 * Shop slot for one WeaponItem: Init shows its icon, the gem price HCSystem derives from its
 * rarity, a locked or unlocked background and the rarity frame. SelectWeapon passes an
 * E_UIWeaponSelected with the weapon's name to Eve.TriggerEvent, and the Weapon property exposes
 * the item set by Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWeaponShopSlot : MonoBehaviour
{
    public Image raretyImage;
    public Image weaponImage;
    public Text gemsCount;

    public Sprite commonRarety, rareRarety, legendaryRarety;
    public GameObject unlockedBackground;
    public GameObject lockedBackground;

    WeaponItem weapon;
    public WeaponItem Weapon
    {
        get { return weapon; }
    }
    /// <summary>
    /// Used to initialize the Weapon Shop Slot PreFab and grab the weapon that needs to be loaded
    /// </summary>
    public void Init(WeaponItem Weapon, bool hideWeaponGraphic = false)
    {
        weapon = Weapon;

        weaponImage.sprite = WeaponDataLoader.GetWeaponIcon(Weapon.weaponName);
        gemsCount.text = HCSystem.HCCostFromRarity(weapon.weaponRarety).ToString();
        SetUnlockedState(weapon.unlocked);
        // Only a locked weapon with hideWeaponGraphic set is tinted black here.
        if (hideWeaponGraphic == true && weapon.unlocked == false)
        {
            weaponImage.color = Color.black;
        }
        switch (weapon.weaponRarety)
        {
            case Rarety.COMMON:
                raretyImage.sprite = commonRarety;
                break;
            case Rarety.RARE:
                raretyImage.sprite = rareRarety;
                break;
            case Rarety.LEGENDARY:
                raretyImage.sprite = legendaryRarety;
                break;
        }
    }
    /// <summary>
    /// Exactly one of the two backgrounds is active after this call; it can also be called later to
    /// refresh the slot after an unlock.
    /// </summary>
    public void SetUnlockedState(bool unlockState)
    {
        if (unlockState == true)
        {
            unlockedBackground.SetActive(true);
            lockedBackground.SetActive(false);
        }
        else
        {
            unlockedBackground.SetActive(false);
            lockedBackground.SetActive(true);
        }
    }

    /// <summary>
    /// Selects the weapon paired to the Weapon Shop Slot PreFab.
    /// </summary>
    public void SelectWeapon()
    {
        Eve.TriggerEvent((new E_UIWeaponSelected(weapon.weaponName)));
    }
}
