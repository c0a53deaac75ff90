/*
 * Fills the large weapon detail card when a weapon is selected. The E_UIWeaponSelected listener
 * reveals the card content and calls InitCard. InitCard loads the weapon's data, icon and text,
 * and turns damage, speed and durability into fill bars colored by how full they are. It also
 * picks the rarity and type sprites. Enabling the object hides the content until the next
 * selection.
 */
using UI = UnityEngine.UI;
using UnityEngine;

public class UIWeaponSelectionBigCard : MonoBehaviour, EventListener
{
    #region PUBLIC_VARIABLES

    public UI.Image raretyFrame;
    public UI.Image weaponTypeImage;
    public UI.Image weaponImage;
    public UI.Image damage;
    public UI.Image speed;
    public UI.Image durability;
    public UI.Text weaponName;
    public UI.Text description;
    public UIWeaponSelectionEquipButton equipButton;
    public Sprite commonRarety;
    public Sprite rareRarety;
    public Sprite legendaryRarety;
    public Sprite shortWeapon;
    public Sprite mediumWeapon;
    public Sprite longWeapon;
    public Sprite fistWeapons;
    public Sprite ThrownWeapon;
    public GameObject cardData;
    #endregion  
    #region UNITY_METHODS
    void Awake()
    {
        Eve.Listen<E_UIWeaponSelected>(UIWeaponSlot_Event_ButtonPressed, this);
    }

    void OnEnable()
    {
        if (cardData != null)
        {
            cardData.SetActive(false);
        }
    }
    #endregion
    #region PRIVATE_VARIABLES
    private WeaponItem weapon;
    #endregion

    #region PUBLIC_METHODS

    public void InitCard(string weaponId)
    {
        // The returned WeaponItem is dereferenced at once, so the id must resolve to weapon data.
        weapon = WeaponDataLoader.GetWeaponData(weaponId);
        weaponName.text = weapon.weaponName;
        weaponImage.sprite = WeaponDataLoader.GetWeaponIcon(weaponId);
        description.text = weapon.description;
        // Each stat is scaled linearly between its own minimum and maximum. Values outside that
        // range give fills below zero or above one, which Image.fillAmount clamps.
        damage.fillAmount = CalculateFillBar(weapon.damage, 0, 43);
        speed.fillAmount = CalculateFillBar(weapon.moveSpeed, -33, 50);
        durability.fillAmount = CalculateFillBar(weapon.durability, 7, 30);
        damage.color = SetFillBarColor(damage.fillAmount);
        speed.color = SetFillBarColor(speed.fillAmount);
        durability.color = SetFillBarColor(durability.fillAmount);
        equipButton.SetData(weaponId,this);
        // A rarity outside the three cases keeps the previous frame sprite; ChooseWeaponType
        // behaves the same way for unlisted types.
        switch (weapon.weaponRarety)
        {
            case Rarety.COMMON:
                raretyFrame.sprite = commonRarety;
                break;
            case Rarety.RARE:
                raretyFrame.sprite = rareRarety;
                break;
            case Rarety.LEGENDARY:
                raretyFrame.sprite = legendaryRarety;
                break;
        }
        ChooseWeaponType(weapon.weaponType);
    }

    #endregion

    #region PRIVATE_METHODS

    Color SetFillBarColor(float value)
    {
        // Example: a fill of 0.5 is above 0.33 but not above 0.66, so it gets the middle color;
        // exactly 0.66 also gets the middle color.
        if (value > 0.66f)
        {
            return Color.green;
        }
        else if (value > 0.33f)
        {
            return new Color(1f, 165f / 255f, 0f);
        }
        else
        {
            return Color.red;
        }
    }

    float CalculateFillBar(float value, float Min, float Max)
    {
        // Example: moveSpeed 8.5 with range -33 to 50 gives (8.5 + 33) / 83 = 0.5. The percent
        // step and its division cancel out, leaving a plain ratio.
        float pct = (value - Min) / (Max - Min) * 100;
       return (pct / 100) * 1;
    }

    void ChooseWeaponType(WeaponType weaponType)
    {
        switch (weaponType) {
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

    #endregion
    #region PRIVATE_METHODS
    void UIWeaponSlot_Event_ButtonPressed(BaseEvent bEvent)
    {
        E_UIWeaponSelected Event = bEvent as E_UIWeaponSelected;
        if (cardData == null && Event != null && Event.WeaponID != string.Empty)
        {
            return;
        }
        // The content is enabled before filling, so a card hidden by OnEnable becomes visible
        // again on the next selection.
        if (!cardData.activeSelf)
        {
            cardData.SetActive(true);
        }
        InitCard(Event.WeaponID);
    }

    #endregion
}
