/// <summary>
/// Lists weapon categories; NONE comes last, so an unset field of this type reads as FIST.
/// </summary>
public enum WeaponType
{
    FIST,
    SHORT,
    MEDIUM,
    LONG,
    THROWABLE,
    BEAST,
    NONE,
}
