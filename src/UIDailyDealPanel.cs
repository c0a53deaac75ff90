using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Picks the day's discounted weapon from a configured override or a day-seeded random choice, and
/// sells it for hard currency.
/// </summary>
public class UIDailyDealPanel : MonoBehaviour
{
    public Text discount; //The text of the % amount
    public Text previousPrice; //Hardcoded Gem amount, cost on level rarity (gem amount rarity weapon).
    public Text ownedText; //Might use this, use an OWNED text.
    public Text buttonPrice; //This is the text in the button, where it shows amount of gems. 
    public Image gemsImage; //Might use this, use a non-interactable gem.
    public Button purchaseButton;
    public UIWeaponShopBigCard mediumCard;

    private int discountPrice;
    private string weaponName;
    private WeaponItem _item;

    void OnEnable()
    {
        // The override applies only when it is switched on and a weapon name is set.
        if (ConfigurationLoader.Configuration.override_weapon_deal_isOn && !string.IsNullOrEmpty(ConfigurationLoader.Configuration.daily_deal_weapon_override))
        {
            //Overriden weapon in Parse
            weaponName = ConfigurationLoader.Configuration.daily_deal_weapon_override.ToUpper();
            discountPrice = ConfigurationLoader.Configuration.daily_deal_weapon_override_price;

           UpdateUIByPrice(weaponName, discountPrice);
        }
        else
        {
            //HardCoded Percentage
            int discountPercentage = 50;
            // Seeding with the day of year gives the same weapon all day, changing daily.
            int dayOfyear = DateManager.DayOfYear(); //days since start of year

            //Random is non-deterministic, use seed instead.
            weaponName = WeaponDataLoader.GetRandomWeaponBasedOnProbabilityWithSeed(dayOfyear);
           
            UpdateUIByPercentage(weaponName, discountPercentage);
        }
    }

    public void BuyWeapon()
    {
        Debug.Log(discountPrice);
        HCSystem.TrySpendHC(discountPrice, weaponName, WeaponPurchased);
        
    }

    void UpdateUIByPercentage(string weaponId, int percentage)
    {
        mediumCard.InitCard(weaponId);
        _item = WeaponDataLoader.GetWeaponData(weaponId);

        int price = HCSystem.HCCostFromRarity(_item.weaponRarety);
        // Integer math rounds down, e.g. a price of 75 at 50% gives 37.
        discountPrice = (price * percentage) / 100;

        discount.text = percentage.ToString("F0") + "% OFF";
        previousPrice.text = price.ToString("F0");
        buttonPrice.text = discountPrice.ToString("F0");

        OwnWeapon(_item.unlocked);
    }

    void UpdateUIByPrice(string weaponId, int discountedPrice)
    {
        mediumCard.InitCard(weaponId);

        WeaponItem data = _item = WeaponDataLoader.GetWeaponData(weaponId);

        int price = HCSystem.HCCostFromRarity(data.weaponRarety);
        // Shows the discount off the full price, e.g. 30 of 120 shows 75; a full price of 0 would
        // divide by zero.
        int discountPercentage = 100 - (discountedPrice * 100) / (price);

        discount.text = discountPercentage.ToString("F0") + "% OFF";
        previousPrice.text = price.ToString("F0");
        buttonPrice.text = discountedPrice.ToString("F0");

        OwnWeapon(data.unlocked);
    }

    /// <summary>
    /// A weapon already unlocked shows the owned text and cannot be bought.
    /// </summary>
    void OwnWeapon(bool unlocked)
    {
        ownedText.enabled = unlocked;
        buttonPrice.enabled = !unlocked;
        gemsImage.enabled = !unlocked;
        purchaseButton.interactable = !unlocked;
    }

    void WeaponPurchased()
    {
        // Only add to weapon data when purchased :NOT ADDING THIS AUTOMATICALLY -- it is Not unlocked until earned
        if (!WeaponDataLoader.PurchasedWeapon.Contains(weaponName))
        {
            // Adds the name only if it is not already there, so repeat purchases are not recorded
            // twice.
            WeaponDataLoader.SavePurchasedWeapons(new System.Collections.Generic.List<string>() { weaponName });
        }

        OneSignalHandler.RegisterTag(OneSignalHandler.handledTags.DEAL_PURCHASERS, _item.weaponRarety.ToString().ToLower());

        //Analytics
        EventBuilder.Build(AdCategories.IS.DAILY_DEAL_MM, AdActions.IS.DAILY_DEAL_SPEND, AdLabels.IS.HARD_SINK, AdValues.IS.CURRENCY,
       new System.Collections.Generic.Dictionary<string, object>()
       {
            {"weapon-name", weaponName},
            {"currency", discountPrice.ToString()}
       });

        MonoSingleton<MainMenuPanelNavigation>.Instance.ClosePanel(MainMenuPanelNavigation.PanelID.DAILY_DEAL);
    }
}
