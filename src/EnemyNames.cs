/// <summary>
/// Enemy name strings grouped by comment headings. A heading covers the constants below it until
/// the next one, so Normals, Ranger, Assassines, Dash and Fat each mark a group, and CameraBot and
/// AllEnemies come after Fat with no heading of their own.
/// </summary>
public class EnemyNames 
{
	// Normals
	public const string NormalChicken		= "Chicken Normal";
	/// <summary>
	/// Values are spaced, title-case strings, not the field names, so anything compared against
	/// them sees the value text.
	/// </summary>
	public const string GoldChicken			= "Chicken Gold";
	public const string BlueThug			= "Blue Thug";
	public const string RedThug				= "Red Thug";
	public const string GreenThug			= "Green Thug";
	public const string IlluminatiAssassin	= "Illuminati Assassin";
	public const string EvilNurse			= "Evil Nurse";
	// Ranger
	public const string EvilDoctor			= "Evil Doctor";
    // Assassines
    public const string MutatedChicken = "Mutated Chicken";
	public const string MakeUpMonkey			= "Makeup Monkey";
	public const string Hobo					= "Hobo";
	public const string HoboJouster				= "Hobo Jouster";
	public const string PooMonster				= "Poo Monster";
	public const string CrazyCatLady			= "Crazy Cat Lady";
	public const string SewerMutant				= "Sewer Mutant";
	public const string SecurityGuard			= "Security Guard";
	public const string CosplayCreeper			= "Cosplay Creeper";
	/// <summary>
	/// The field name and value differ here: Cosplay holds Cosplayer Thug, which is a separate
	/// string from CosplayCreeper above.
	/// </summary>
	public const string Cosplay					= "Cosplayer Thug";
	public const string FootBaller				= "FootBaller";
    public const string InternetTroll           = "Internet Troll";
    public const string MasterChef				= "Master Chef";
	public const string IlluminatiCultMember	= "Illuminati Cult Member";
	// Dash
	public const string SuperAssasin			= "Supper Assassin";
	// Fat
	public const string SecurityDroid			= "Security Droid";

	public const string CameraBot				= "Camera Bot";


	public const string AllEnemies				= "All Enemies";

}
