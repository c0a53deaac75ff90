/*
 * Float duration constants for special weapons and temporary forms, plus two name strings kept
 * beside their forms.
 */
using UnityEngine;

public class SpecialWeaponsStats {
	// Duration for specialWeapons
	public const float RAMPANT_STUN_DURATION 			= 6;
	public const float RAMPANT_SHAKE_DURATION 			= 2;

	public const float SONICSCREWER_DURATION			= 1;

	public const float DWARF_MAKER_DURATION 			= 10;

	/// <summary>
	/// Thaws has a weapon duration of 6 and a separate, shorter freeze duration of 3.
	/// </summary>
	public const float THAWS_WEAPON_DURATION			= 6;
	public const float THAWS_FREEZE_DURATION			= 3;

	public const float JETFISTER_ANIMATION_DURATION 	= 1;

	// Temporal forms.

	// ASMUND
	public const float ASMUND_DURATION 	= 7f;

	// COCK SOCK
	public const float COCKSOCK_DURATION		= 10.0f;
	/// <summary>
	/// Same text as PlayerForms.COCK_SOCK, so changing one breaks the match between them.
	/// </summary>
	public const string COCK_SOCK		= "COCK SOCK";

	// HESUS
	public const float HESUS_DURATION 			= 1;

    // LIGHTSAVER
    public const float LIGHTSAVER_DURATION      = 10.0f;

	// PRINCESSSPARKLE
	public const float PRINCESSSPARKLE_DURATION = 10.0f;
	public const string PrincessSparklePurgeStick = "PRINCESS SPARKLE PURGE STICK";

}
