/// <summary>
/// Get upgrade types
/// </summary>
public enum HCShopItemType
{
    /// <summary>
    /// Zero matches no member; HC_PACK_1 is 10001 and HC_PACK_10 is 10010.
    /// </summary>
    NONE = 9999,
    MONTHLY = 10000,
    HC_PACK_1,
    HC_PACK_2,
    HC_PACK_3,
    HC_PACK_4,
    HC_PACK_5,
    HC_PACK_6,
    HC_PACK_7,
    HC_PACK_8,
    HC_PACK_9,
    HC_PACK_10
}
