/*
 * Offers one randomly chosen locked legendary weapon on the game-over screen. Awake picks the
 * weapon, or disables the object when none is locked, so Start does not run while no weapon is
 * chosen; Start then fills in the price, name, icon and three stat bars coloured by how full they
 * are. Purchasing hands the cost, weapon and a callback to the currency system; the callback saves
 * the weapon if it is not already owned and logs the purchase.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameOverLegendaryWeapon : MonoBehaviour
{
    public Image weaponIcon;
    public Text weaponName;
    public Button purchaseButton;
    public Text costText;
    public Image damage, speed, durability;

    private int cost;
    private string selectedWeapon;

    void Awake()
    {
        List<string> weapons = WeaponDataLoader.GetLockedWeaponsByRarety(Rarety.LEGENDARY);
        if (weapons.Count > 0)
        {
            // Range with int arguments excludes the maximum, so the index stays within 0..Count-1.
            int random = UnityEngine.Random.Range(0, weapons.Count);
            selectedWeapon = weapons[random];
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    // Use this for initialization
    void Start()
    {
        cost = HCSystem.HCCostFromRarity(Rarety.LEGENDARY);
        costText.text = cost.ToString();

        weaponName.text = selectedWeapon;
        weaponIcon.sprite = WeaponDataLoader.GetWeaponIcon(selectedWeapon);

        WeaponItem weaponData = WeaponDataLoader.GetWeaponData(selectedWeapon);
        damage.fillAmount = CalculateFillBar(weaponData.damage, 0f, 43f);
        speed.fillAmount = CalculateFillBar(weaponData.moveSpeed, -33f, 50f);
        durability.fillAmount = CalculateFillBar(weaponData.durability, 7f, 30f);

        damage.color = SetFillBarColor(damage.fillAmount);
        speed.color = SetFillBarColor(speed.fillAmount);
        durability.color = SetFillBarColor(durability.fillAmount);
    }

    public void PurchaseWeapon()
    {
        HCSystem.TrySpendHC(cost, selectedWeapon, WeaponPurchased);
    }

    Color SetFillBarColor(float value)
    {
        // Thresholds split the bar into thirds: above 0.66 green, above 0.33 orange (255,165,0),
        // otherwise red.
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
        // Maps value linearly so Min gives 0 and Max gives 1; e.g. moveSpeed 8.5 on -33..50 gives
        // 41.5 / 83 = 0.5. The *100 and /100 cancel, and values outside the range fall below 0 or
        // above 1.
        float currentPercent = (value - Min) / (Max - Min) * 100f;
        return (currentPercent / 100f) * 1f;
    }

    void WeaponPurchased()
    {
        if (!WeaponDataLoader.PurchasedWeapon.Contains(selectedWeapon))
        {
            WeaponDataLoader.SavePurchasedWeapons(new List<string> {
            selectedWeapon
        });
        }

        EventBuilder.Build(AdCategories.IS.GAME_OVER_STORY_GP,
                           AnalyticsHelper.GetPurchaseWeaponRarity(Rarety.LEGENDARY),
                           AdLabels.IS.HARD_SINK,
                           AdValues.IS.CURRENCY,
                           new Dictionary<string, object>()
                           {
                               { "currency", cost.ToString() },
                               { "weapon-name", selectedWeapon }
                           });
    }
}
