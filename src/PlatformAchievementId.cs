public enum PlatformAchievementId {

    /// <summary>
    /// Order matches the achievement constants in OBROTRAGooglePlayConstants.
    /// </summary>
    obrotra_achievement_1,              // Multicoloured swap shop
    obrotra_achievement_2,              // Jammie Dodger
    obrotra_achievement_3,              // The Will to survive
    obrotra_achievement_4,              // Charge this to my room
    obrotra_achievement_5,              // Mad Men Dem
    
}
