/// <summary>
/// Form name strings; COCK_SOCK equals the constant of the same name in SpecialWeaponsStats.
/// </summary>
public class PlayerForms 
{
	public const string OBROTRA				= "OBROTRA";

	public const string BEAST			= "BEAST";

	public const string ASMUND			= "ASMUND";

	public const string COCK_SOCK			= "COCK SOCK";
}
