/// <summary>
/// Each value is the key a save slot is stored under; changing one orphans saves already written
/// under the old key.
/// </summary>
public class FileNames
{
	// Used for GameDataLoader to know which data we are saving/loading
	public const string GameData = "data1";
	public const string Levels = "data2";
	public const string PurchasedWeapons = "data3";
	public const string Configuration = "data4";
	public const string Missions = "data5";
	public const string Leaderboards = "data6";
	public const string TutorialData = "data7";
	public const string BeastsData = "data8";
	public const string ChallengesData = "data9";
}
