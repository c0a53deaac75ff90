/*
 * Shows a detailed shop card, including the price, for a weapon picked elsewhere. In Awake it
 * registers with Eve for E_UIWeaponSelected events. Each such event reveals the card data and runs
 * InitCard. InitCard loads the weapon and fills the name, icon, description and three scaled,
 * color-coded stat bars. It also derives the hard-currency cost from the rarity, hands weapon and
 * cost to the purchase button, and sets the rarity frame and type badge. The card contents are
 * hidden on every enable until the next selection event.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWeaponShopBigCard : MonoBehaviour, EventListener
{
    public Image raretyFrame;
    public Image weaponTypeImage;
    public Image weaponImage;
    public Image damage;
    public Image speed;
    public Image durability;
    public Text weaponName;
    public Text description;
    public UIWeaponShopPurchaseButton purchaseButton;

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
    private int cost;

    private void Awake()
    {
        // Registration happens once, in Awake, with this card as the listener.
        Eve.Listen<E_UIWeaponSelected>(UIWeaponSlot_Event_ButtonPressed, this);
    }

    private void OnEnable()
    {
        // cardData is optional in this class; every use of it is guarded by a null check.
        if (cardData != null)
        {
            cardData.SetActive(false);
        }
    }

    public void InitCard(string weaponId)
    {
        weapon = WeaponDataLoader.GetWeaponData(weaponId);

        //Setting up data
        weaponName.text = weapon.weaponName;
        weaponImage.sprite = WeaponDataLoader.GetWeaponIcon(weaponId);
        description.text = weapon.description;

        // fill bars
        damage.fillAmount = CalculateFillBar(weapon.damage, 0, 43);
        // Same ranges as the collection card: for example, durability 18.5 on 7..30 gives 11.5 /
        // 23 = 0.5.
        speed.fillAmount = CalculateFillBar(weapon.moveSpeed, -33, 50);
        durability.fillAmount = CalculateFillBar(weapon.durability, 7, 30);

        //Setting fillbars color
        damage.color = SetFillBarColor(damage.fillAmount);
        speed.color = SetFillBarColor(speed.fillAmount);
        durability.color = SetFillBarColor(durability.fillAmount);

        // The price depends only on rarity and is stored, so the purchase button receives the same
        // value.
        cost = HCSystem.HCCostFromRarity(weapon.weaponRarety);

        //Set button
        if (purchaseButton != null)
        {
            purchaseButton.SetGemsCount(weapon, cost);
        }

        //Setting rarety frame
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

        //Set weapon type
        ChooseWeaponType(weapon.weaponType);
    }

    /// <summary>
    /// Thresholds: above 0.66 gives green, above 0.33 the middle color, and anything else red.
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
    /// Equivalent to (value - Min) / (Max - Min), because the extra multiply and divide cancel out.
    /// </summary>
    private float CalculateFillBar(float value, float Min, float Max)
    {
        return (((((value - Min) / (Max - Min)) * 100)) / 100) * 1;
    }

    /// <summary>
    /// A type not listed here keeps the previous badge sprite.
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

    private void UIWeaponSlot_Event_ButtonPressed(BaseEvent bEvent)
    {
        // The event is expected to be an E_UIWeaponSelected; its WeaponID drives InitCard.
        E_UIWeaponSelected UIEvent = bEvent as E_UIWeaponSelected;

        if (cardData != null && !cardData.activeSelf)
        {
            cardData.SetActive(true);
        }

        InitCard(UIEvent.WeaponID);
    }
}
