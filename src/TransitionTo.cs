/// <summary>
/// String names for states, grouped by comment into general enemy states, swarm states, unique
/// behaviors for particular enemies, boss states, dwarf and wizard states, and status effects. Each
/// value equals its field name except WizardTurnFireOff, whose value is
/// CaptainPutWizardTurnFireOffFireOff. The fields are static rather than const, so they are read at
/// run time and any code can reassign them, changing what every later reader sees.
/// </summary>
public class TransitionTo
{
	/// <summary>
	/// The first fourteen names have no enemy-type or boss prefix, so none is tied to one enemy by
	/// name.
	/// </summary>
	public static string DecisionState 				= "DecisionState";
	public static string EnemyIdleState				= "EnemyIdleState";
	public static string EnemyDeadState 			= "EnemyDeadState";
	public static string EnemyChargingState 		= "EnemyChargingState";
	public static string EnemyDamageState 			= "EnemyDamageState";
	public static string EnemyKnockBack 			= "EnemyKnockBack";
	/// <summary>
	/// A different string from the boss state ProffesorGoOutOfTheScreen further down.
	/// </summary>
	public static string GoOutOfTheScreen 			= "GoOutOfTheScreen";
	public static string EnemyMeleeAttackState 		= "EnemyMeleeAttackState";
	public static string EnemyRangeAttackState 		= "EnemyRangeAttackState";
	public static string GoToARandomPointState 		= "GoToARandomPointState";
	public static string EnemyGoToMeleeAttackPosition 	= "EnemyGoToMeleeAttackPosition";
	public static string EnemyGoToRangeAttackPosition 	= "EnemyGoToRangeAttackPosition";
	/// <summary>
	/// Separate from GoToARandomPointState above and ChickenGoToARandomPointState below; all three
	/// are distinct values.
	/// </summary>
	public static string GoToARandomPointInTheScreen 	= "GoToARandomPointInTheScreen";
	public static string EnemyKnockFall 				= "EnemyKnockFall";

	// Swarm Enemy
	public static string SwarmDecision 					= "SwarmDecision";
	/// <summary>
	/// Swarm states form their own pair: SwarmDecision above and this melee state.
	/// </summary>
	public static string MeleeSwarmState 				= "MeleeSwarmState";

	// Unique behaviours
	public static string EnemyBlockState 				= "EnemyBlockState";
	/// <summary>
	/// The tutorial pair names a go-to-position state and a wait-at-position state for the tutorial
	/// enemy.
	/// </summary>
	public static string TutorialEnemyGoToPosition 		= "TutorialEnemyGoToPosition";
	public static string TutorialEnemyWaitAtPosition 	= "TutorialEnemyWaitAtPosition";
	public static string ChickenGoToARandomPointState 	= "ChickenGoToARandomPointState";
	public static string ApeChargeState 				= "ApeChargeState";
	public static string CatLadyChargeState 			= "CatLadyChargeState";
	public static string HoboRideState 					= "HoboRideState";

	/// <summary>
	/// From here to FootBallerChargeAttack, each name refers to a behavior of one enemy type,
	/// matching EnemyNames entries such as Evil Doctor, Poo Monster, Sewer Mutant and Security
	/// Guard.
	/// </summary>
	public static string EvilDoctorTeleport = "EvilDoctorTeleport";

	public static string PooMonsterDeadState = "PooMonsterDeadState";

	public static string SewerMutantTentacleGrab = "SewerMutantTentacleGrab";
	public static string SewerMutantRangeAttack = "SewerMutantRangeAttack";

	public static string SecurityGuardRide = "SecurityGuardRide";
	public static string SecurityGuardStop = "SecurityGuardStop";

	public static string AssassinFall = "AssassinFall";

	public static string EvilChickenCharge = "EvilChickenCharge";

	public static string EvilChickenLayEgg = "EvilChickenLayEgg";

    public static string CreeperExplosion = "CreeperExplosion";

	public static string CreeperGoToExplode = "CreeperGoToExplode";
	public static string CreeperIdle = "CreeperIdle";

	public static string MasterChefThrowGrenadeState = "MasterChefThrowGrenadeState";
	public static string MasterChefRangeAttack = "MasterChefRangeAttack";

    public static string TrollTypeWriting = "TrollTypeWriting";

    public static string FootBallerChargeAttack = "FootBallerChargeAttack";
	// Bosses
	// Proffesor Probe

	public static string ProffesorDecision 				= "ProffesorDecision";
	/// <summary>
	/// Proffesor states keep this spelling, as BossNames.ProffesorProbe does, so any lookup must
	/// use it exactly.
	/// </summary>
	public static string ProffesorChairError 			= "ProffesorChairError";
	public static string ProffesorProbInitGoIn 			= "ProffesorProbInitGoIn";	
	public static string ProffesorLaunchMissiles 		= "ProffesorLaunchMissiles";
	public static string ProffesorGoOutOfTheScreen 		= "ProffesorGoOutOfTheScreen";
	public static string ProffesorGoOutAndIn 			= "ProffesorGoOutAndIn";


	// Poopy Pie
	public static string PoopyPieIdle 					= "PoopyPieIdle";
	/// <summary>
	/// Poopy Pie states mostly use the PoopyPie prefix, but PoopyIsDownState does not.
	/// </summary>
	public static string	PoopyPieDecision 			= "PoopyPieDecision";
	public static string	PoopyPieChasePlayer 		= "PoopyPieChasePlayer";
	public static string	PoopyPieGoToThrone 			= "PoopyPieGoToThrone";
	public static string	PoopyIsDownState 			= "PoopyIsDownState";
	public static string	PoopyPieMoveUpDown 			= "PoopyPieMoveUpDown";
	public static string	PoopyPieChangesPoopy		= "PoopyPieChangesPoopy";



	/// <summary>
	/// Captain states have no heading; they cover the football, cosplay and anime captains, and
	/// CaptainGoToPointState names no captain type.
	/// </summary>
	public static string	CaptainFootBallIdle			= "CaptainFootBallIdle";
	public static string	CaptainFootBallBounce		= "CaptainFootBallBounce";
	public static string	CaptainFootBallRoll			= "CaptainFootBallRoll";

	public static string	CaptainCosplayDead			= "CaptainCosplayDead";

	public static string	CaptainAnimeGoToAttack		= "CaptainAnimeGoToAttack";
	public static string	CaptainAnimeAttack			= "CaptainAnimeAttack";
	public static string	CaptainAnimeBlowBubble		= "CaptainAnimeBlowBubble";
	public static string	CaptainAnimeSummonTentacle	= "CaptainAnimeSummonTentacle";
	public static string    CaptainGoToPointState = "CaptainGoToPointState";
	public static string	CaptainAnimeDash			= "CaptainAnimeDash";

	// Dwarf States
	public static string WizardTurnFireOff		= "CaptainPutWizardTurnFireOffFireOff";
	/// <summary>
	/// The wizard names sit under the Dwarf States heading, before the dwarf states;
	/// WizardTurnFireOff just above is the one value that differs from its field name.
	/// </summary>
	public static string WizardFireIdle			= "WizardFireIdle";
	public static string WizardFrost			= "WizardFrost";
	public static string WizardDefrost 			= "WizardDefrost";

	public static string TurnDwarfState 		= "TurnDwarfState";
	public static string DwarfBehaviourState 	= "DwarfBehaviourState";
	public static string DwarfDeathState		= "DwarfDeathState";
	// Status States
	public static string RaptureState			= "RaptureState";
	/// <summary>
	/// Status states: RaptureState above and these five, one for each effect.
	/// </summary>
	public static string ThawedState 			= "ThawedState";
	public static string StunState 				= "StunState";
	public static string PushState				= "PushState";
	public static string FistedState 			= "FistedState";
	public static string FearState				= "FearState";
}
