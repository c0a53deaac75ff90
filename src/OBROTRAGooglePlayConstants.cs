/// <summary>
/// Obrotra google play constants.
/// This class contains all the id code of achievements and leaderboards.
/// </summary>
public static class OBROTRAGooglePlayConstants {
    
    // Android game service ID achievements.
    public const string achievement_multicoloured_swap_shop = "ACHIEVEMENT_ID_PLACEHOLDER_1";
    /// <summary>
    /// These ids line up by name with obrotra_achievement_1 to 5 in PlatformAchievementId; keep
    /// both lists in the same order.
    /// </summary>
    public const string achievement_jammie_dodger = "ACHIEVEMENT_ID_PLACEHOLDER_2";
    public const string achievement_the_will_to_survive = "ACHIEVEMENT_ID_PLACEHOLDER_3";
    public const string achievement_charge_it_to_my_room = "ACHIEVEMENT_ID_PLACEHOLDER_4";
    public const string achievement_mad_men_dem = "ACHIEVEMENT_ID_PLACEHOLDER_5";

    // Android Game Services ID Leaderboard
    public const string leaderboard_obrotra_global = "LEADERBOARD_ID_PLACEHOLDER";
}
