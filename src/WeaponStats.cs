/// <summary>
/// Fixed minimum and maximum bounds for weapon damage, speed and durability stats.
/// </summary>
public class WeaponStats
{
    public const float damageMin = 0f;
    public const float damageMax = 43f;
    public const float speedMin = -33f;
    public const float speedMax = 50f;
    public const float durabilityMin = 7f;
    public const float durabilityMax = 30f;

}
