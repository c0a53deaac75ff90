public enum OBROTRAState
{
    /// <summary>
    /// Holds the OBROTRA and BEAST forms alongside the ENABLE and DISABLE members.
    /// </summary>
    OBROTRA,
    ENABLE_BEAST,
    BEAST,
    ENABLE_OBROTRA,
    ENABLE_COCK,
    DISABLE_COCK,
    ENABLE_ASMUND,
    DISABLE_ASMUND
}
