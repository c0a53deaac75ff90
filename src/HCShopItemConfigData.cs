/*
 * Serializable description of one gem shop item: its type and store SKU, the hard, soft and energy
 * amounts granted, badge flags, and display strings.
 */
using UnityEngine;

[System.Serializable]
public class HCShopItemConfigData {
    public HCShopItemType ID;
    public string ItemName;
    public string skuID;
    public int HCAmmount;
    public int SCAmmount;
    public int EnergyAmmount;
    public bool MostPopular;
    public bool BestValue;
    public string BonusPercent;
    public string Price;

    public string AppsFlyerEventID;
}
