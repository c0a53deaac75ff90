/*
 * Daily weapon-deal poster that shows one weapon, its discount and a background by rarity. Start
 * either uses a configured override weapon and price, turning the price into a percentage of the
 * rarity cost, or takes a weapon chosen with the day of the year at a fixed 50 percent. Both paths
 * use UpdateBackground, which needs the poster Image fetched in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class UIWeaponDeal : MonoBehaviour
{
    public Image weaponImage;
    public Text weaponName;
    public Text percentageText;

    public Sprite common;
    public Sprite rare;
    public Sprite legendary;
    int dailys;


    Image poster;

    void Awake()
    {
        poster = GetComponent<Image>();
        

        var resetTime = GameDataLoader.GameData.freeIllumiDateTime;

        //get number of dailies
        if (DateTime.UtcNow >= resetTime)
        {
            dailys++;
        }

    }

    void Start()
    {
       
         // The override needs both the switch on and a non-empty weapon ID; otherwise the daily
         // pick is used.
         if (ConfigurationLoader.Configuration.override_weapon_deal_isOn && !string.IsNullOrEmpty(ConfigurationLoader.Configuration.daily_deal_weapon_override))
        {
            string weaponId = ConfigurationLoader.Configuration.daily_deal_weapon_override.ToUpper();
            int discountedPrice = ConfigurationLoader.Configuration.daily_deal_weapon_override_price;
            UpdateUIByPrice(weaponId, discountedPrice);
        }
        else
        {
            //get the weapon of the day
            int discount = 50;
            int day = DateManager.DayOfYear();
            // The day of the year is passed as the seed argument, so the pick is tied to the date
            // and does not change from one open to the next.
            string weaponId = WeaponDataLoader.GetRandomWeaponBasedOnProbabilityWithSeed(day);

            UpdateUIByPercentage(weaponId, discount);
        }
    }


    void UpdateUIByPercentage(string weaponId, int percentage)
    {
        var data = WeaponDataLoader.GetWeaponData(weaponId);
        UpdateBackground(data.weaponRarety);

        weaponImage.sprite = WeaponDataLoader.GetWeaponIcon(weaponId);
        weaponName.text = data.weaponName;
        // F0 on an int prints it unchanged, so 50 becomes "50% OFF".
        percentageText.text = percentage.ToString("F0") + "% OFF";
    }

    void UpdateUIByPrice(string weaponId, int discountedPrice)
   {
        var data = WeaponDataLoader.GetWeaponData(weaponId);
        var rarety = data.weaponRarety;

        UpdateBackground(rarety);

        weaponImage.sprite = WeaponDataLoader.GetWeaponIcon(weaponId);
        weaponName.text = data.weaponName;

        // This cost is the divisor below, so it must not be zero.
        var weaponCost = HCSystem.HCCostFromRarity(rarety);
        // Integer division truncates: price 30 on cost 70 gives 100 - 3000/70 = 58, shown as 58%.
        var value = 100 - (discountedPrice * 100) / weaponCost;
        percentageText.text = value.ToString("F0") + "% OFF";
   
   }

    void UpdateBackground(Rarety rarety)
    {
        
        // A rarity outside the three cases leaves the poster's current sprite unchanged.
        switch(rarety)
        {
            case Rarety.COMMON:
                poster.sprite = common;
                break;
            case Rarety.RARE:
                poster.sprite = rare;
                break;
            case Rarety.LEGENDARY:
                poster.sprite = legendary;
                break;

        }     
    }
}
