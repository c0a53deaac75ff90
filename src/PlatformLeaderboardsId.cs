public enum PlatformLeaderboardsId {

    /// <summary>
    /// The only leaderboard; it pairs with leaderboard_obrotra_global.
    /// </summary>
    obrotra_leaderboard_1,
}
