/// <summary>
/// Represent the type of IAP engagement we can make in the game.
/// </summary>
public enum IAPEngagementType
{
    /// <summary>
    /// NONE is zero, so an unset engagement reads as none.
    /// </summary>
    NONE,
    OVERLAY,
    END_CARD,
    AUTOMATIC
}
