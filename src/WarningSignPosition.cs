/// <summary>
/// Gives the four corner positions where a warning sign can be placed.
/// </summary>
public enum WarningSignPosition
{
    TOP_LEFT,
    TOP_RIGHT,
    BOTTOM_LEFT,
    BOTTOM_RIGHT
}
