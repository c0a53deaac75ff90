using UnityEngine;
using System.Collections;

#pragma warning disable 0649
public class Player : PlayerBase, IDamageable {
	#region Public Data Members
	public delegate void PlayerBaseDelegate (DamageType damageType);

	public static event PlayerBaseDelegate Event_PlayerGot_Hit_By_Damage_Type;
    
	public PlayerCombat combat;
	public PlayAudioOnAnimator audioFromAnimator;
	public WeaponEquipmentManager weaponManager;
    [HideInInspector]
    public InteractableAreas IsInInteractableArea;

	/// <summary>
	/// The player class uses the state pattern to manage moving and combat.
	/// All the posible states the player supports are listed below.
	/// </summary>
	public PlayerMoveState moveState;
	public PlayerAttackState attackState;
	public PlayerWeaponAttackState weaponAttackState;
	public PlayerSpecialWeaponAttackState specialWeaponAttackState;
    public PlayerDodgeState dodgeState;
	public PlayerThrowWeaponState throwWeaponState;
	public PlayerThrowState throwState;
	public PlayerChargingState chargingState;
	public PlayerChargeState chargeState;
	public PlayerDamageState damageState;
	public PlayerKnockBack knockBackState;
    public PlayerDodgeAttackState dodgeAttackState;
    public PlayerFakeDeathState fakeDeathState;
    public PlayerRessurectionState ressurectionState;
    public PlayerBubbleState bubbleState;

	public float initialHealth = 100f;

	public PlayerInput Input {
		get {
			return _playerInput;
		}
	}

	public PlayerAnimator PlayerAnimator {
		get {
			return animator as PlayerAnimator;
		}
	}

	/// <summary>
	/// Falls back to 5.5 when no weapon is equipped.
	/// </summary>
	public float AttackDistance {
		get {
			return weaponManager.CurrentWeapon != null ? weaponManager.CurrentWeapon.GetRange () : 5.5f;
		}
	}

	/// <summary>
	/// Interaction is allowed only while the input allows it and the player is in the move state.
	/// </summary>
	public bool CanInteract {
		get
		{
			if (_playerInput.CanInteract && CurrentState is PlayerMoveState) {
				return true;
			}

			return false;
		}
	}

	public float LifeValue
	{
		get
		{
			return _currentHealth;
		}
	}
	#endregion

	#region Private Data Members
	private float _currentHealth;
	private float damageReduction;
	private bool isInvisible;

	private PlayerInput _playerInput;
    private Collider2D myCollider;
    public bool playerCanressurect;
    float healthPercentage;
    #endregion

    #region Public Member Functions

    /// <summary>
    /// Registers the player with the scene manager only if one exists. Health is set here so it is
    /// valid before Start runs.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        myCollider = GetComponent<Collider2D>();
        _playerInput = new PlayerInput(this);

		if (GameSceneManager.Instance != null) {
			GameSceneManager.Instance.Player = this;
		}

        _currentHealth = initialHealth;
    }

	/// <summary>
	/// Sets up the player and the state machine.
	/// </summary>
	protected void Start () {
		CreateStateMachine();

        // Player Input
        _playerInput.Init(stateMachine);

        isActive = true;
        weaponManager.Init(this);
	}

	/// <summary>
	///  Sets up the taken damage reduction
	/// </summary>
	/// <param name="DamageReduction">Damage reduction to be applied to the player</param>
	public void SetDamageReduction(float DamageReduction){
		damageReduction = DamageReduction;
	}


    /// <summary>
    ///  Sets the fake death bool of the player to be true and sets the bonus from the last instance the helath was taken
    /// </summary>
    /// <param name="bonusHp">Health restored when the player would otherwise die</param>
    public void PlayerCanResurect(float bonusHp) {
        // A one-shot revive. TakeDamage consumes it on the first hit that would kill.
        playerCanressurect = true;
        healthPercentage = bonusHp;
    }

	#endregion

	#region Private Member Functions

	#region OnHit

	/// <summary>
	/// Called whenever a hit is recieved by the player gameobject thus reducing the player heath
	/// </summary>
	public void OnHit(CanDamageID.ID ID, float DamageValue, DamageType  DamageType, float DamageModifier,
		CharacterID[] ModifierTarget)
	{
		// Only enemies, traps and bosses hurt the player. Hits from any other owner, including the
		// ally, are ignored, as is every hit while inactive.
		if (isActive)
		{
			if (ID == CanDamageID.ID.Enemy 
				|| ID == CanDamageID.ID.Trap 
				|| ID == CanDamageID.ID.Boss)
			{
				TakeDamage(DamageValue, DamageType);
			}
		}
	}

	#endregion

	#endregion

	#region Public Interface

	public void TransformToPlayer(Vector3 beastPosition)
	{     
        transform.position = beastPosition;
        gameObject.SetActive(true);

        PlayerAnimator.BeastMode(OBROTRAState.ENABLE_OBROTRA);
	    PlaceOnscreen();
	    isActive = false;
	}


	/// <summary>
    /// Handles the player taking damage, there is different behaviors depending on the damage type.
    /// </summary>
    /// <param name="damage">Damage.</param>
    public void TakeDamage(float damage, DamageType damageType) {

		// Apply damage reduction
		float damageToApply = damage - ((damage * (damageReduction / 100)));         

		// Subtract damageToApply from current health
		_currentHealth -= damageToApply;
        // Raised before the death check, so the event can carry a negative health value.
        Eve.TriggerEvent(new E_PlayerHealth(_currentHealth));

		if (Event_PlayerGot_Hit_By_Damage_Type != null) {
			Event_PlayerGot_Hit_By_Damage_Type.Invoke (damageType);
		}

		// Logs the raw damage from before the reduction.
		AnalyticsHelper.LogEnemyDamage ((int)damage);

		// If player is dead
		if (_currentHealth <= 0) {
            // The revive adds the bonus to the current, possibly negative, health. Example: -10 +
            // 30 = 20. Even if the result stays at or below zero, the player does not die from
            // this hit.
            if (!playerCanressurect)
            {
                Die();
                // Health is clamped to 0 only after Die has started.
                _currentHealth = 0;
            }
            else
            {
                _currentHealth += healthPercentage;
                playerCanressurect = false;
                Eve.TriggerEvent(new E_PlayerHealth(_currentHealth));
            }
		} else {

			// If player in attack state, don't change the state
			if (stateMachine.CurrentState is PlayerAttackState
				|| stateMachine.CurrentState is PlayerWeaponAttackState
				|| stateMachine.CurrentState is PlayerSpecialWeaponAttackState) {
				Eve.TriggerEvent(new E_CameraOverlays(CameraOverlays.DAMAGE));
				return;
			}

			// Call behaviour depending on damage type
			switch (damageType) {
			case DamageType.EXPLOSION:
				stateMachine.ChangeState<PlayerDamageState>();
				Eve.TriggerEvent(new E_CameraOverlays(CameraOverlays.DAMAGE));
				break;
			case DamageType.CHARGE_ATTACK:
				stateMachine.ChangeState<PlayerDamageState>();
				Eve.TriggerEvent(new E_CameraOverlays(CameraOverlays.DAMAGE));
				break;
			case DamageType.ELECTRICITY:
				Eve.TriggerEvent(new E_CameraOverlays(CameraOverlays.DAMAGE));
				break;
			case DamageType.ACID:
				Eve.TriggerEvent(new E_CameraOverlays(CameraOverlays.DAMAGE));
				break;
			case DamageType.NORMAL:
				if (!isInvisible) {
					stateMachine.ChangeState<PlayerDamageState>();
				}
				Eve.TriggerEvent(new E_CameraOverlays(CameraOverlays.DAMAGE));
				break;
			case DamageType.DOUBLE_DAMAGE:
				if (!isInvisible) {
					stateMachine.ChangeState<PlayerDamageState>();
				}
				Eve.TriggerEvent(new E_CameraOverlays(CameraOverlays.DAMAGE));
				break;
			case DamageType.CAT:
				stateMachine.ChangeState<PlayerDamageState>();
				Eve.TriggerEvent(new E_CameraOverlays(CameraOverlays.CAT));
				break;
			}
		}
    }

    /// <summary>
    /// Beast hides the weapons, turns off collisions and input, and ENABLE_OBROTRA reverses this. Any
    /// other state does nothing.
    /// </summary>
    public void TransformTo(OBROTRAState state)
    {
        if (state == OBROTRAState.BEAST)
        {
            dodgeState.ShowWeapons(false);
            PlayerIsInvisible(true);
            isActive = false;
        }
        else if(state == OBROTRAState.ENABLE_OBROTRA)
        {
            dodgeState.ShowWeapons(true);
            PlayerIsInvisible(false);
            isActive = true;
            if (GameSceneManager.GameState == RoundState.ALL_ENEMIES_DIED)
            {
                animator.PlayAnimation(new string[] {"GetHyper"});
            }
        }
    }

    public void PlayerInteracted()
    {
        _playerInput.CanInteract = false;
    }

	/// <summary>
	/// Health is capped at initialHealth.
	/// </summary>
	public void HealthPickedUP(float amount)
	{
		_currentHealth += amount;

		if (_currentHealth > initialHealth) {
			_currentHealth = initialHealth;
		}

        Eve.TriggerEvent(new E_PlayerHealth(_currentHealth));
	}

	/// <summary>
	/// Sets health to amount rather than subtracting it. A value of zero or below kills the player.
	/// </summary>
	public void DrainHealth(float amount)
	{
		_currentHealth = amount;

		if (_currentHealth <= 0) {
            Die();
		} else {
            Eve.TriggerEvent(new E_PlayerHealth(_currentHealth));
		}
	}

    /// <summary>
    /// Invisible means the main collider and the dodge colliders are off together.
    /// </summary>
    public void PlayerIsInvisible(bool status)
    {
        myCollider.enabled = !status;
		fakeDeathState.Colliders.DodgeColliders(!status);
        isInvisible = status;
    }

    public void ActivateFakeDeath(bool state)
    {
        if (state)
        {
            stateMachine.ChangeState<PlayerFakeDeathState>();
        }
        else
        {
            stateMachine.ChangeState<PlayerRessurectionState>();
        }
    }

    /// <summary>
    /// The game over event is raised 2 s after death so the death animation can play first.
    /// </summary>
    protected void Die()
    {
        isActive = false;
        PlayerIsInvisible(true);
        weaponManager.UnuseWeapon(false);
        animator.SetTrigger("Dead");
        StartCoroutine(DelayForGameOverScreen(2f));
		combat.Combo.ComboBreak ();
    }

    /// <summary>
	/// Change the position of the player from the bubble which takes him out of the scene and locks him
	/// </summary>
    public void EnterBubbleState()
    {
        stateMachine.ChangeState<PlayerBubbleState>();
    }

	/// <summary>
	/// Sets the player position off screen, the player animator should flip the player back on
	/// </summary>
    public void Slam()
    {
        PlaceOffscreen();
        animator.SetTrigger("Slam");
    }
	#endregion

	/// <summary>
	/// Rotates 180 degrees around Y in addition to the base flip.
	/// </summary>
	public override void Flip()
	{
		base.Flip();

        Vector3 rotation = transform.eulerAngles;
        rotation.y += 180;
        transform.eulerAngles = rotation;
	}

    #region PrivateMemberFunctions

    /// <summary>
    /// Every state must be given its Init call before it is added, and the initial state can only
    /// be set after all are added.
    /// </summary>
    void CreateStateMachine()
	{
		// First we have to create the State Machine.
		stateMachine = new StateMachine();

		// Then we create each one of our states.
		// Every state must implement the State class.
		moveState.Init (stateMachine, this);
		attackState.Init (stateMachine, this);
		weaponAttackState.Init (stateMachine, this);
		specialWeaponAttackState.Init( stateMachine, this);
        dodgeState.Init(stateMachine, this);
        dodgeAttackState.Init (stateMachine, this);
		throwState.Init (stateMachine, this);
		throwWeaponState.Init (stateMachine, this);
		chargingState.Init (stateMachine, this);
		chargeState.Init (stateMachine, this);
		damageState.Init(stateMachine, this);
		knockBackState.Init (stateMachine, this);
        fakeDeathState.Init(stateMachine, this);
        bubbleState.Init(stateMachine, this);
        ressurectionState.Init(stateMachine, this);

		// Now we add the states to the state machine.
		stateMachine.AddState<PlayerMoveState>(moveState);
		stateMachine.AddState<PlayerAttackState>(attackState);
		stateMachine.AddState<PlayerWeaponAttackState> (weaponAttackState);
		stateMachine.AddState<PlayerSpecialWeaponAttackState> ( specialWeaponAttackState);
        stateMachine.AddState<PlayerDodgeState>(dodgeState);
		stateMachine.AddState<PlayerThrowState> (throwState);
		stateMachine.AddState<PlayerThrowWeaponState> (throwWeaponState);
		stateMachine.AddState<PlayerChargingState> (chargingState);
		stateMachine.AddState<PlayerChargeState> (chargeState);
		stateMachine.AddState<PlayerDamageState>(damageState);
		stateMachine.AddState<PlayerKnockBack> (knockBackState);
		stateMachine.AddState<PlayerDodgeAttackState> (dodgeAttackState);
        stateMachine.AddState<PlayerFakeDeathState>(fakeDeathState);
        stateMachine.AddState<PlayerRessurectionState>(ressurectionState);
        stateMachine.AddState<PlayerBubbleState>(bubbleState);

		// Finally we set the initial state.
		// Notice that this depends on the State Machine,
		// but it's common enough to appear in most FSM.
		stateMachine.SetState<PlayerMoveState>();
	}

	protected override void GameStarted()
	{
		base.GameStarted ();
		animator.PlayAnimation(new string[]{"Fists Motion"});
	}

	protected override void GameEnemiesDied()
	{
		base.GameEnemiesDied();
		animator.PlayAnimation(new string[]{"GetHyper"});
		Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_OFF));

		if (audioFromAnimator != null) {
			audioFromAnimator.PlayAudioFromAnimator("VO_10");
		}
	}

	protected override void GameCompleted()
	{
		base.GameCompleted();

		RoundFinishedBehavior();
	}

	protected override void GameLost()
	{
		base.GameLost();

		RoundFinishedBehavior();
	}

    /// <summary>
    /// Restores full health and makes the player hittable again before returning to the move state.
    /// </summary>
    protected override void RessurectPlayer()
    {
        isActive = true;
        gameObject.SetActive(true);

        _currentHealth = initialHealth;
        animator.PauseAnimation(false);
        animator.SetTrigger("Getup");
        PlayerIsInvisible(false);
		Eve.TriggerEvent(new E_ResetHealthBar(true));
		stateMachine.ChangeState<PlayerMoveState>();
    }

    #endregion

    #region Helper Functions

    /// <summary>
    /// Resets the player between rounds: the weapon is dropped, health is refilled, the combo is
    /// broken and the player stops and is parked off screen, inactive.
    /// </summary>
    void RoundFinishedBehavior()
    {
		MissionManager.HealthLowCheck (_currentHealth, initialHealth);

        // Mission B18 completes only if every enemy charge was interrupted and the scene is not
        // SlaughterHouse.
        if (EnemyChargingState.AllEnemiesInterupted && LoadingManager.ActiveScene != "SlaughterHouse") {
            MissionDataLoader.CheckIfMissionIsCompleted ("B18");
        }

        // If the player still has the weapon equipped
        weaponManager.UnuseWeapon(false);

        // Restore health
        _currentHealth = initialHealth;

        // Break combo
		combat.Combo.ComboBreak ();

        // Stop the player
        stateMachine.ChangeState<PlayerMoveState>();

        //Stop the movement
        _playerInput.StopMoving();

        // Put him offscreen
        isActive = false;
        // A fixed position outside the play area. The z value is kept.
        transform.position = new Vector3(-8f, -8f, transform.position.z);
    }

	IEnumerator DelayForGameOverScreen(float delay)
	{
		yield return new WaitForSeconds(delay);
		Eve.TriggerEvent(new E_PlayerDied(this));
	}
	#endregion
}
