/// <summary>
/// Scene name strings grouped into hub rooms, an info room, four tutorial parts and three areas of
/// ten rounds each. InteractableArea passes several of them to LoadingManager.LoadScene, so
/// changing a value changes which scene those calls ask for.
/// </summary>
public class SceneName
{
	/// <summary>
	/// Front-end scenes: main menu, title screen and the loading scene.
	/// </summary>
	public const string 	MainMenu			= "Main Menu";
	public const string 	Titles 				= "Title Screen";
	public const string 	Loading				= "Loading";

	/// <summary>
	/// WeaponsRoom and WeaponShop are loaded from the WEAPONS_ROOM and CHICKEN_SHOP areas in
	/// InteractableArea; SlaughterHouse and Battlelab likewise come from their own areas.
	/// </summary>
	public const string 	WeaponsRoom			= "Weapons Room";
	public const string 	WeaponShop			= "Weapon Shop";
	public const string 	SlaughterHouse		= "SlaughterHouse";
	public const string 	Battlelab		    = "Battlelab";
    public const string WeaponPoints = "WeaponPoints";

    // Info Rooms
    public const string     Challenges          = "Challenges";

	// Tutorial
	public const string 	TutorialPart1		= "Tutorial Part 1";
	/// <summary>
	/// TutorialPart2 is loaded from the CHICKEN_SHOP_TUTORIAL area, just after tutorial part one is
	/// marked complete.
	/// </summary>
	public const string 	TutorialPart2		= "Tutorial Part 2";
	public const string 	TutorialPart3		= "Tutorial Part 3";
	public const string 	TutorialPart4		= "Tutorial Part 4";

	// Levels.
	public const string		Lab_Round_1			= "Lab_Round_1";
	/// <summary>
	/// Lab and sewers rounds run from 1 to 10, and each value equals its field name.
	/// </summary>
	public const string 	Lab_Round_2			= "Lab_Round_2";
	public const string		Lab_Round_3			= "Lab_Round_3";
	public const string 	Lab_Round_4			= "Lab_Round_4";
	public const string 	Lab_Round_5			= "Lab_Round_5";
	public const string 	Lab_Round_6			= "Lab_Round_6";
	public const string 	Lab_Round_7			= "Lab_Round_7";
	public const string 	Lab_Round_8			= "Lab_Round_8";
	public const string 	Lab_Round_9			= "Lab_Round_9";
	public const string 	Lab_Round_10		= "Lab_Round_10";

	// Levels.
	public const string		Sewers_Round_1		= "Sewers_Round_1";
	public const string 	Sewers_Round_2		= "Sewers_Round_2";
	public const string		Sewers_Round_3		= "Sewers_Round_3";
	public const string 	Sewers_Round_4		= "Sewers_Round_4";
	public const string 	Sewers_Round_5		= "Sewers_Round_5";
	public const string 	Sewers_Round_6		= "Sewers_Round_6";
	public const string 	Sewers_Round_7		= "Sewers_Round_7";
	public const string 	Sewers_Round_8		= "Sewers_Round_8";
	public const string 	Sewers_Round_9		= "Sewers_Round_9";
	public const string 	Sewers_Round_10		= "Sewers_Round_10";

	// Levels.
	public const string		GamesConvention_Round_1	   = "GamesCon_Round_1";
	/// <summary>
	/// Games convention fields say GamesConvention, but the values use the shorter GamesCon prefix,
	/// so GamesConvention_Round_2 asks for GamesCon_Round_2.
	/// </summary>
	public const string 	GamesConvention_Round_2	   = "GamesCon_Round_2";
	public const string		GamesConvention_Round_3	   = "GamesCon_Round_3";
	public const string 	GamesConvention_Round_4	   = "GamesCon_Round_4";
	public const string 	GamesConvention_Round_5	   = "GamesCon_Round_5";
	public const string 	GamesConvention_Round_6	   = "GamesCon_Round_6";
	public const string 	GamesConvention_Round_7	   = "GamesCon_Round_7";
	public const string 	GamesConvention_Round_8	   = "GamesCon_Round_8";
	public const string 	GamesConvention_Round_9	   = "GamesCon_Round_9";
	public const string 	GamesConvention_Round_10   = "GamesCon_Round_10";
}
