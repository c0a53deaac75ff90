/*
 * Shows a detailed card for one weapon in the collection view whenever a collection slot raises
 * its static button event. While the component is enabled it is subscribed to that event. Each
 * press reveals the card's data object and calls InitCard. InitCard loads the weapon record and
 * fills in the name, icon and description, three stat bars scaled to 0..1 and colored by
 * thresholds, a rarity frame and a weapon-type badge. Locked weapons get a black-tinted icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWeaponCollectionBigCard : MonoBehaviour
{
    public Image raretyImage;
    public Image weaponTypeImage;
    public Image weaponImage;
    public Image damage;
    public Image speed;
    public Image durability;
    public Text weaponName;
    public Text description;

    public Sprite commonRarety;
    public Sprite rareRarety;
    public Sprite legendaryRarety;

    public Sprite shortWeapon;
    public Sprite mediumWeapon;
    public Sprite longWeapon;
    public Sprite fistWeapons;
    public Sprite ThrownWeapon;
    public GameObject cardData;

    private WeaponItem weapon;

    private void OnEnable()
    {
        UIWeaponCollectionSlot.Event_ButtonPressed += UIWeaponSlot_Event_ButtonPressed;
        // Each enable starts with the card contents hidden until a slot is pressed.
        cardData.SetActive(false);
    }

    private void OnDisable()
    {
        // This pairs with the subscription in OnEnable, so the static event holds no handler for a
        // disabled card.
        UIWeaponCollectionSlot.Event_ButtonPressed -= UIWeaponSlot_Event_ButtonPressed;
    }

    public void InitCard(string weaponId)
    {
        // The loaded record is kept in a field and drives every value set below.
        weapon = WeaponDataLoader.GetWeaponData(weaponId);

        //Setting up data
        weaponName.text = weapon.weaponName;
        weaponImage.sprite = WeaponDataLoader.GetWeaponIcon(weaponId);
        description.text = weapon.description;

        // fill bars
        damage.fillAmount = CalculateFillBar(weapon.damage, 0, 43);
        speed.fillAmount = CalculateFillBar(weapon.moveSpeed, -33, 50);
        durability.fillAmount = CalculateFillBar(weapon.durability, 7, 30);

        //Setting fillbars color
        damage.color = SetFillBarColor(damage.fillAmount);
        speed.color = SetFillBarColor(speed.fillAmount);
        durability.color = SetFillBarColor(durability.fillAmount);

        // The unlocked state only changes the icon tint: a black silhouette when locked and an
        // untinted white when unlocked.
        if (!weapon.unlocked)
        {
            weaponImage.color = Color.black;
        }
        else
        {
            weaponImage.color = Color.white;
        }

        //Setting rarety frame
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

        //Set weapon type
        ChooseWeaponType(weapon.weaponType);
    }

    /// <summary>
    /// Picks a bar color by thresholds: above 0.66 gives green, above 0.33 the middle color, and
    /// anything else red. A value of exactly 0.66 therefore falls in the middle band.
    /// </summary>
    private Color SetFillBarColor(float value)
    {
        if (value > 0.66f)
        {
            return Color.green;
        }
        else if (value > 0.33f)
        {
            return new Color(255, 165, 0);
        }
        else
        {
            return Color.red;
        }
    }

    /// <summary>
    /// The *100, /100 and *1 cancel, so the result is (value - Min) / (Max - Min). Values outside
    /// Min..Max give results below 0 or above 1.
    /// </summary>
    private float CalculateFillBar(float value, float Min, float Max)
    {
        return (((((value - Min) / (Max - Min)) * 100)) / 100) * 1;
    }

    /// <summary>
    /// Sets the type badge; a type not listed here keeps the previous sprite.
    /// </summary>
    private void ChooseWeaponType(WeaponType weaponType)
    {
        switch (weaponType)
        {
            case WeaponType.FIST:
                weaponTypeImage.sprite = fistWeapons;
                break;
            case WeaponType.SHORT:
                weaponTypeImage.sprite = shortWeapon;
                break;
            case WeaponType.MEDIUM:
                weaponTypeImage.sprite = mediumWeapon;
                break;
            case WeaponType.LONG:
                weaponTypeImage.sprite = longWeapon;
                break;
            case WeaponType.THROWABLE:
                weaponTypeImage.sprite = ThrownWeapon;
                break;
        }
    }

    /// <summary>
    /// Handler for the slot event; the string it receives is the weapon id passed on to InitCard.
    /// </summary>
    private void UIWeaponSlot_Event_ButtonPressed(string weapon)
    {
        if (!cardData.activeSelf)
        {
            cardData.SetActive(true);
        }

        InitCard(weapon);
    }
}
