/// <summary>
/// Three rarity tiers ordered COMMON, RARE, LEGENDARY, numbered 0 to 2.
/// </summary>
public enum Rarety
{
    COMMON,
    RARE,
    LEGENDARY
}
