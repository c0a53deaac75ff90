/*
 * Collection grid slot: Init loads a weapon's data and icon by name, can show a locked weapon as a
 * black silhouette on a random background, and picks the rarity frame. SelectWeapon reports the
 * weapon's name through a static event shared by every slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWeaponCollectionSlot : MonoBehaviour
{
    public Image backgroundImage;
    public Image raretyImage;
    public Image weaponImage;

    public Sprite commonRarety, rareRarety, legendaryRarety;
    public Sprite[] backgrounds;
    WeaponItem weapon;
    public delegate void ButtonPressedDelegate(string weapon);
    public static event ButtonPressedDelegate Event_ButtonPressed;

    /// <summary>
    /// Used to initialize the Weapon Collection Slot PreFab and grab the weapon that needs to be loaded
    /// </summary>
    public void Init(string weaponName, bool hideWeaponGraphic = false)
    {
        weapon = WeaponDataLoader.GetWeaponData(weaponName);
        weaponImage.sprite = WeaponDataLoader.GetWeaponIcon(weaponName);
        if(hideWeaponGraphic == true && weapon.unlocked == false)
        {
            weaponImage.color = Color.black;
            // Random.Range with ints excludes the upper bound, so rand is a valid index;
            // backgrounds needs at least one sprite for this branch.
            var rand = Random.Range(0,backgrounds.Length);
            backgroundImage.sprite = backgrounds[rand];
            backgroundImage.gameObject.SetActive(true);
        } else
        {
            backgroundImage.gameObject.SetActive(false);
        }
        // A rarity outside the three cases leaves the frame sprite unchanged.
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
    /// Selects the weapon paired to the Weapon Collection Slot PreFab.
    /// </summary>
    public void SelectWeapon()
    {
        if (Event_ButtonPressed != null)
        {
            Event_ButtonPressed.Invoke(weapon.weaponName);
        }
    }
}
