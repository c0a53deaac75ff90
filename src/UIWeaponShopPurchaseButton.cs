/*
 * Drives the shop's purchase button for one weapon. It shows either the price with a gem icon or
 * an owned label, and on a press it tries to spend hard currency. A successful spend runs
 * WeaponPurchased, which announces the purchase, records it and refreshes the button. It then tags
 * the player for push notifications by rarity, logs analytics and, when the player is logged in to
 * Facebook, saves user data online. SetGemsCount must be called before any press.
 */
using System.Collections.Generic;
using NormenoFacebook;
using UnityEngine;
using UnityEngine.UI;

public class UIWeaponShopPurchaseButton : MonoSingleton<UIWeaponShopPurchaseButton>
{
    public delegate void WeaponPurchasedDelegate(string id);
    public static event WeaponPurchasedDelegate Event_BigCardButtonPressed;

    public Image gemsImage;
    public Text costText;
    public Text owned;

    private Button purchaseButton;
    private WeaponItem weaponData;
    private int cost;

    private void Awake()
    {
        // The Button on the same object is cached so that SetGemsCount can toggle whether it is
        // interactable.
        purchaseButton = GetComponent<Button>();
    }

    public void SetGemsCount(WeaponItem Weapon, int Cost)
    {
        weaponData = Weapon;
        cost = Cost;
        // The unlocked branch below overrides these first visibility settings; only the cost text
        // value applies in both cases.
        costText.text = Cost.ToString();
        gemsImage.enabled = true;
        costText.enabled = true;

        // An owned weapon shows the owned label and a button that cannot be pressed. Any other
        // weapon shows the price and gem, and the button stays pressable.
        if (Weapon.unlocked)
        {
            owned.enabled = true;
            costText.enabled = false;
            gemsImage.enabled = false;

            purchaseButton.interactable = false;
        }
        else
        {
            owned.enabled = false;
            costText.enabled = true;
            gemsImage.enabled = true;

            purchaseButton.interactable = true;
        }
    }

    public void ButtonPressed()
    {
        //Event when button is Pressed
        if (Event_BigCardButtonPressed != null)
        {
            // Listeners hear the press before the spend is attempted, whether or not the spend
            // succeeds.
            Event_BigCardButtonPressed(weaponData.weaponName);
        }

        HCSystem.TrySpendHC(cost, weaponData.weaponName, WeaponPurchased, null);
    }

    private void WeaponPurchased()
    {
        // On success the steps run in this order: announce the purchase, store the name once, then
        // reload the record so the button reflects the loader's current unlocked state.
        Eve.TriggerEvent(new E_WeaponPurchased(weaponData.weaponName));

        if (!WeaponDataLoader.PurchasedWeapon.Contains(weaponData.weaponName))
        {
            WeaponDataLoader.SavePurchasedWeapons(new List<string>() { weaponData.weaponName });
        }
        SetGemsCount(WeaponDataLoader.GetWeaponData(weaponData.weaponName), cost);

        // The tag value is the rarity name in lower case; for example, RARE becomes rare.
        OneSignalHandler.RegisterTag(OneSignalHandler.handledTags.WEAPON_PURCHASERS, weaponData.weaponRarety.ToString().ToLower());

        EventBuilder.Build(AdCategories.IS.WEAPONS_SHOP_MM,
                                        AnalyticsHelper.GetPurchaseWeaponRarity(weaponData.weaponRarety),
                                        AdLabels.IS.HARD_SINK,
                                        AdValues.IS.CURRENCY,
                                        new Dictionary<string, object>()
                                        {
                                            { "currency", cost.ToString() },
                                            { "weapon-name",  weaponData.weaponName }
                                        });

        // The online save runs only for players logged in to Facebook; everyone else skips it.
        if (FacebookManager.IsLoggedIn)
        {
            GameDataLoader.SaveUserDataOnline();
        }
    }
}
