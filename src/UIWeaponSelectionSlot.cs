using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A weapon the player may take into the fight, in the loadout's weapon list. Pressing it shows
/// the weapon on the selection card; once equipped it leaves the list.
/// </summary>
public class UIWeaponSelectionSlot : MonoBehaviour
{
    public Image raretyImage;
    public Image weaponImage;

    public Sprite commonRarety, rareRarety, legendaryRarety;

    WeaponItem weapon;

    public WeaponItem Weapon
    {
        get { return weapon; }
    }

    public void Init(string weaponName)
    {
        weapon = WeaponDataLoader.GetWeaponData(weaponName);
        weaponImage.sprite = WeaponDataLoader.GetWeaponIcon(weaponName);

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
    /// Selects the weapon paired to this slot.
    /// </summary>
    public void SelectWeapon()
    {
        Eve.TriggerEvent(new E_UIWeaponSelected(weapon.weaponName));
    }

    public void WeaponIsEquiped(bool equiped)
    {
        gameObject.SetActive(!equiped);
    }
}
