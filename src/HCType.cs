/// <summary>
/// Hard Currency and Soft Currency types
/// </summary>
public enum HCType
{
    /// <summary>
    /// HC is zero, so an unset currency field reads as hard currency.
    /// </summary>
    HC,
    SC
}
