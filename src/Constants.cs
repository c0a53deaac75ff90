/// <summary>
/// Holds compile-time tuning values: enemy caps and pool sizes, maximum volume, stun and death
/// delay times, a default Y value, a border offset, four attack ranges rising from fists to long,
/// and one weapon name handled as a special case.
/// </summary>
public static class Constants {

    // Max allowed enemy count in custom mode
    public const int CUSTOM_ENEMY_LIMIT = 15;
    public const int CHARGING_ENEMIES = 1;
    public const int MAX_CHICKEN_COUNT = 8;
    public const int ILLUMI_POOL_COUNT = 10;
    public const int HEALTH_PICKUP_POOL_COUNT = 4;

    public const float MAX_VOLUME = 11;
    public const float ENEMY_STUN_TIME = 2f;
    public const float DEFAULT_Y_AXIS_VALUE = 2.5f;
    public const float ENEMY_DEATH_DELAY = 1.5f;

    public const int MAX_CHICKEN_DAYS = 7;

    public const float BorderOffSet = 7f;
    public const float AttackFistsRange = 5.5f;
    public const float AttackShortRange = 6f;
    public const float AttackMediumRange = 7f;
    public const float AttackLongRange = 8f;

    public const string SpecialCaseWeapon = "KATANA";
}
