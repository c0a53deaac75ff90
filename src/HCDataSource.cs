/*
 * Holds the shop's purchase items set in the inspector and maps item types to store SKU strings.
 * Reading Items fills gem, illumi, energy and bonus-percent values from the loaded configuration
 * the first time only. SetPrices copies store prices and SKUs onto items whose names match the
 * price list at the same index. The two static lookups translate between types and SKUs, giving an
 * empty string or the enum's zero value when nothing matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class HCDataSource : MonoBehaviour
{
    public HCShopItemConfigData[] ShopItems;

    /// <summary>
    /// Static, so it is shared by every HCDataSource; once set, UpdateData never runs again in this
    /// process, even for another instance with its own ShopItems.
    /// </summary>
    static bool hasInitialized = false;

    /// <summary>
    /// Only the six packs and the monthly item have SKUs; any other type maps to an empty string.
    /// </summary>
    static Dictionary<HCShopItemType, string> TypeIDMap = new Dictionary<HCShopItemType, string>()
    {
        { HCShopItemType.HC_PACK_1, "obrotra.iap2.pack1" },
        { HCShopItemType.HC_PACK_2, "obrotra.iap2.pack2" },
        { HCShopItemType.HC_PACK_3, "obrotra.iap2.pack3" },
        { HCShopItemType.HC_PACK_4, "obrotra.iap2.pack4" },
        { HCShopItemType.HC_PACK_5, "obrotra.iap2.pack5" },
        { HCShopItemType.HC_PACK_6, "obrotra.iap2.pack6" },
        { HCShopItemType.MONTHLY, "obrotra.iap2.monthlypack" }
        
    };

    public HCShopItemConfigData[ ] Items
    {
        get
        {
            Init();
            return ShopItems;
        }
    }

    public void Init()
    {
        if (!hasInitialized)
        {
            UpdateData();
            hasInitialized = true;
        }
    }

    public static string GetIAPSKUIdForType(HCShopItemType type)
    {
        return TypeIDMap.ContainsKey(type) ? TypeIDMap[type] : string.Empty;
    }

    public static HCShopItemType GetTypeForIAPSKUId(string sku)
    {
        // Unknown SKUs return default(HCShopItemType), the enum's zero value, the same value the
        // final return gives.
        if (!TypeIDMap.ContainsValue(sku))
            return default(HCShopItemType);

        // Reverse lookup over the entries; the first key whose SKU string equals sku is returned.
        foreach(HCShopItemType key in TypeIDMap.Keys)
        {
            if (TypeIDMap[key] == sku)
                return key;
        }

        return default(HCShopItemType);
    }

    public void SetPrices(List<IAPInfo> iapPrices, string currencyCode)
    {

        // Pairs items and prices by position, so the price list must be ordered like ShopItems and
        // at least as long; a name mismatch at an index leaves that item's price and SKU
        // unchanged.
        for (int i = 0; i < ShopItems.Length; i++)
        {
                if (ShopItems[i].ItemName == iapPrices[i].name)
                {
                    ShopItems[i].Price = iapPrices[i].price;
                    ShopItems[i].skuID = iapPrices[i].skuID;
                }
        }
    }

    void UpdateData()
    {
        // Items are changed in place; MONTHLY and any other type match no case, so their amounts
        // stay as set in the inspector.
        foreach (HCShopItemConfigData itemData in ShopItems)
        {
            switch (itemData.ID)
            {
                case HCShopItemType.HC_PACK_1:
                    itemData.HCAmmount = ConfigurationLoader.Configuration.iap_pack_1_gems;
                    itemData.SCAmmount = ConfigurationLoader.Configuration.iap_pack_1_illumi;
                    itemData.EnergyAmmount = ConfigurationLoader.Configuration.iap_pack_1_energy;
                    // The configured percent is stored as its ToString text, not as a number.
                    itemData.BonusPercent = ConfigurationLoader.Configuration.iap_pack_1_pct.ToString();
                    break;
                case HCShopItemType.HC_PACK_2:
                    itemData.HCAmmount = ConfigurationLoader.Configuration.iap_pack_2_gems;
                    itemData.SCAmmount = ConfigurationLoader.Configuration.iap_pack_2_illumi;
                    itemData.EnergyAmmount = ConfigurationLoader.Configuration.iap_pack_2_energy;
                    itemData.BonusPercent = ConfigurationLoader.Configuration.iap_pack_2_pct.ToString();
                    break;
                case HCShopItemType.HC_PACK_3:
                    itemData.HCAmmount = ConfigurationLoader.Configuration.iap_pack_3_gems;
                    itemData.SCAmmount = ConfigurationLoader.Configuration.iap_pack_3_illumi;
                    itemData.EnergyAmmount = ConfigurationLoader.Configuration.iap_pack_3_energy;
                    itemData.BonusPercent = ConfigurationLoader.Configuration.iap_pack_3_pct.ToString();
                    break;
                case HCShopItemType.HC_PACK_4:
                    itemData.HCAmmount = ConfigurationLoader.Configuration.iap_pack_4_gems;
                    itemData.SCAmmount = ConfigurationLoader.Configuration.iap_pack_4_illumi;
                    itemData.EnergyAmmount = ConfigurationLoader.Configuration.iap_pack_4_energy;
                    itemData.BonusPercent = ConfigurationLoader.Configuration.iap_pack_4_pct.ToString();
                    break;
                case HCShopItemType.HC_PACK_5:
                    itemData.HCAmmount = ConfigurationLoader.Configuration.iap_pack_5_gems;
                    itemData.SCAmmount = ConfigurationLoader.Configuration.iap_pack_5_illumi;
                    itemData.EnergyAmmount = ConfigurationLoader.Configuration.iap_pack_5_energy;
                    itemData.BonusPercent = ConfigurationLoader.Configuration.iap_pack_5_pct.ToString();
                    break;
                case HCShopItemType.HC_PACK_6:
                    itemData.HCAmmount = ConfigurationLoader.Configuration.iap_pack_6_gems;
                    itemData.SCAmmount = ConfigurationLoader.Configuration.iap_pack_6_illumi;
                    itemData.EnergyAmmount = ConfigurationLoader.Configuration.iap_pack_6_energy;
                    itemData.BonusPercent = ConfigurationLoader.Configuration.iap_pack_6_pct.ToString();
                    break;
            }
        }
    }
}
