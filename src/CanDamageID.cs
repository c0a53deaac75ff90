public class CanDamageID {

	/// <summary>
	/// Shared static default of Player (0).
	/// </summary>
	public static ID Owner = 0;

	public enum ID 
	{
		Player = 0,
		Enemy  = 1,
		Trap   = 2,
		Boss   = 3,
		// The player's own attacks: enemies check Weapon, bosses PLAYER, items Player.
		Weapon = Player,
		PLAYER = Player,
	}
}
