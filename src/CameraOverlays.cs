/// <summary>
/// Lists three camera overlay kinds: beast hyper, damage and cat.
/// </summary>
public enum CameraOverlays
{
    BEAST_HYPER,
    DAMAGE,
    CAT,
}
