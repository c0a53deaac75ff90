/*
 * Holds a weapon and its hard-currency price for a card button. On a press it announces the weapon
 * by name through a static event, then asks HCSystem to spend the price, passing WeaponPurchased
 * as the success callback. SetGemsCount must run before any press, because the press reads the
 * stored weapon.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIWeaponSelectedSlotButton : MonoBehaviour
{
    public delegate void BigCardButtonDelegate(string id);
    public static event BigCardButtonDelegate Event_BigCardButtonPressed;

    public Image gemsImage;
    public Text costText;

    private WeaponItem weaponData;
    private int cost;

    /// <summary>
    /// Stores the weapon and price, then makes the price text and gem icon visible.
    /// </summary>
    public void SetGemsCount(WeaponItem Weapon, int Cost)
    {
        weaponData = Weapon;
        cost = Cost;
        costText.text = Cost.ToString();
        gemsImage.enabled = true;
        costText.enabled = true;
    }

    public void ButtonPressed()
    {
        //Event when button is Pressed
        if (Event_BigCardButtonPressed != null)
        {
            // The event fires before the spend attempt, whatever the outcome of that attempt.
            Event_BigCardButtonPressed(weaponData.weaponName);
        }

        HCSystem.TrySpendHC(cost, weaponData.weaponName, WeaponPurchased, null);
    }

    private void WeaponPurchased()
    {
        // The name is saved only when it is missing from the purchased list, so repeated purchases
        // add no duplicates.
        if (!WeaponDataLoader.PurchasedWeapon.Contains(weaponData.weaponName))
        {
            WeaponDataLoader.SavePurchasedWeapons(new List<string>() { weaponData.weaponName });
        }

        // Reports the spend to analytics with the weapon's rarity, the price as a string and the
        // weapon name.
        EventBuilder.Build(AdCategories.IS.WEAPONS_SHOP_MM,
                                        AnalyticsHelper.GetPurchaseWeaponRarity(weaponData.weaponRarety),
                                        AdLabels.IS.HARD_SINK,
                                        AdValues.IS.CURRENCY,
                                        new Dictionary<string, object>()
                                        {
                                            { "currency", cost.ToString() },
                                            { "weapon-name",  weaponData.weaponName }
                                        });
    }
}
