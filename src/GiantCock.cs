/*
 * Controller for the temporary giant cock summon, a PlayerBase driven by its own four-state
 * machine. Each enable rebuilds the state machine in CockMoveState, creates fresh input, and runs
 * SummonFX, which plays the birth animation, unpauses the game, shouts, and only then starts the
 * life timer and marks him active. Update ticks the state machine only while active and unpaused,
 * and forces CockEndingState ten seconds after the summon finishes. Winning or losing a round
 * raises the event that disables the cock.
 */
using UnityEngine;
using System.Collections;

#pragma warning disable 0649
public class GiantCock : PlayerBase {
	
	#region Public Data Members

	public CockCombat combat;
	public bool finishedSummon;

    public CockMoveState moveState;
    public CockAttackState attackState;
	/// <summary>
	/// Registered as the CockRageAttackState instance.
	/// </summary>
	public CockRageAttackState rangeState;
	public CockEndingState endingState;

	public PlayerCockInput Input {
		get {
			return _playerInput;
		}
	}

	public PlayerCockAnimator Animator {
		get {
			return animator as PlayerCockAnimator;
		}
	}

	#endregion

	#region Private Data Members
	private PlayerCockInput _playerInput;
	private float lifeTimer;

	#endregion

	#region Public Member Functions

	protected override void Awake()
	{
		base.Awake();

		// Resurrection only sets isActive; it does not restart the life timer.
		Eve.Listen<E_RessurectPlayer>(Ressurect, this);
	}

	protected void OnEnable()
    {
		CreateStateMachine();
		// Kept inactive until SummonFX ends so no state updates run during the birth animation.
		isActive = false;
		finishedSummon = false;

		// Player Input
		_playerInput = new PlayerCockInput(this);          
		stateMachine.SetState<CockMoveState>();
        _playerInput.Init(stateMachine);

		StartCoroutine(SummonFX());
    }

	protected override void Update()
	{
		if (!GameSceneManager.GameIsPaused && isActive)
		{
			stateMachine.UpdateStateMachine(Time.deltaTime);

			// If he was summoned and his time was up
			if (finishedSummon && Time.time - lifeTimer > 10f) {
				stateMachine.ChangeState<CockEndingState>();
				finishedSummon = false;
			}
		}
    }

	void OnDestroy()
	{
		// Removes listeners tied to this object, including the one added in Awake.
		Eve.CancelListener(this, "GiantCock");
	}

	protected override void GameCompleted()
	{
		base.GameCompleted();
		Eve.TriggerEvent(new E_TransformToBeastMode(OBROTRAState.DISABLE_COCK));
	}

	protected override void GameLost()
	{
		base.GameLost();
		Eve.TriggerEvent(new E_TransformToBeastMode(OBROTRAState.DISABLE_COCK));
	}

	#endregion

	#region PrivateMemberFunctions

	private void CreateStateMachine()
	{
		stateMachine = new StateMachine();

		moveState.Init(stateMachine, this);
		attackState.Init(stateMachine, this);
		rangeState.Init(stateMachine, this);
		endingState.Init(stateMachine, this);

		stateMachine.AddState<CockMoveState>(moveState);
		stateMachine.AddState<CockAttackState>(attackState);
		stateMachine.AddState<CockRageAttackState>(rangeState);
		stateMachine.AddState<CockEndingState>(endingState);

        stateMachine.SetState<CockMoveState>();
	}

	#endregion

	IEnumerator SummonFX()
	{
		yield return new WaitForEndOfFrame();

		animator.PlayAnimation(new string[] { PlayerCockAnimator.Birth });

		yield return new WaitForSeconds(1.7f);

		Eve.TriggerEvent(new E_GameIsPaused(false, true));

		combat.StunShout(3f, true);
		lifeTimer = Time.time;

		finishedSummon = true;
		isActive = true;
	}

	void Ressurect(BaseEvent bEvent)
	{
		isActive = true;
	}
}
