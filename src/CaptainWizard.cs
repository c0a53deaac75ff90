/*
 * Runs the wizard boss fight. Start records the starting life, builds a state machine over five
 * inspector-assigned states, joins the swarm's active list and hands itself to the creeper
 * spawner. OnHit feeds Damage, which lowers life, refreshes the health bar and phase, and on a
 * phase change forces fire idle or frost. The comic book calls ComicOnFire to open a hit window.
 */
using System.Collections;
using UnityEngine;
using System.Linq;

public class CaptainWizard : BossBase, IBossDamageable, IDamageable
{
	public float life;
	public CreeperSpawner spawner;
	public WarningCountDown warning;

	[Header("States")]
	public WizardFireIdle FireIdle;
	public CaptainCosplayDead deadState;
	public WizardTurnFireOff turnFireOffState;
	public WizardFrost frostState;
	public WizardDefrost deFrostState;

	private float initialHealth;

	public float LifeValue
	{
		get
		{
			return life;
		}

		set
		{
			life = value;
		}
	}

	public bool CanBeDamaged { get; set; }

	protected override void Awake()
	{
		base.Awake();
		SpawnHealthBar();
	}

	protected virtual void Start ()
	{
		initialHealth = life;

		CreateStateMachine ();
		bosshealthBar.SetBossName ("Capt.Wizard", this.life);

		if (!GameSceneManager.Instance.SwarmManager.ActiveEntities.Contains(this))
		{
			GameSceneManager.Instance.SwarmManager.ActiveEntities.Add(this);
		}

		spawner.Init(this);
	}

	/// <summary>
	/// Only player hits count, and only while CanBeDamaged is true and the boss lives. Any matching
	/// modifier target boosts the damage. A null or non-matching target applies the raw value.
	/// </summary>
	public void OnHit (CanDamageID.ID ID, float DamageValue, DamageType DamageType, float DamageModifier, CharacterID[] ModifierTarget)
	{
		if (ID == CanDamageID.ID.PLAYER && CanBeDamaged && life > 0)
		{
			if (ModifierTarget != null)
			{
				if (ModifierTarget.Contains(this.characterID) || ModifierTarget.Contains(CharacterID.ALL_ENEMIES) || ModifierTarget.Contains(CharacterID.BOSSES))
				{
					var modifiedDamage = AIHelper.IncreaseDamage(DamageValue, DamageModifier);
					Damage (modifiedDamage, DamageType);
					return;
				}
			}

			Damage (DamageValue, DamageType);
		} 
	}	

	/// <summary>
	/// Called when the thrown comic lands: the boss becomes hittable and the turn-fire-off state
	/// begins, whose DoAfter closes the window again.
	/// </summary>
	public void ComicOnFire()
	{
		CanBeDamaged = true;
		stateMachine.ChangeState<WizardTurnFireOff>();
	}

	private void Damage(float value, DamageType damageType)
	{
		life -= value;
		bosshealthBar.UpdateHealth(life);

		ChangePhaseCheck(this.life, this.initialHealth);
		PhaseChange();

		// Life can fall below zero; once it does, OnHit's life check refuses further hits.
		if (life <= 0.0f)
		{
			AnimatorBase.PlayAnimation(WizardAnimator.Dead);
			stateMachine.SetState<CaptainCosplayDead>();

			bosshealthBar.Activate (false);

			// Without a BossManager the boss ends the round itself after the level's delay; with
			// one, it only raises Event_BossDied if anything listens.
			if (BossManager.Instance == null)
			{
				Eve.TriggerEvent (new E_ChangeControls (Controls.CONTROLS_OFF));
				IEnumerator coroutine = RoundEnded(GameSceneManager.LevelInfo.roundEndDelay);
				StartCoroutine (coroutine);
			}
			else
			if (Event_BossDied != null)
			{
				Event_BossDied ("Capt.Wizard");
			}
		}
	}

	private void CreateStateMachine()
	{
		stateMachine = new StateMachine ();

		FireIdle.Init(stateMachine, this, TransitionTo.WizardFireIdle);
		turnFireOffState.Init(stateMachine, this, TransitionTo.WizardFireIdle, TransitionTo.WizardFrost);
		deadState.Init(stateMachine, this, TransitionTo.WizardFireIdle);
		frostState.Init(stateMachine, this, TransitionTo.WizardDefrost);
		// Turn-fire-off and defrost each get two exits, chosen by phase when their timers run out.
		deFrostState.Init(stateMachine, this, TransitionTo.WizardFrost, TransitionTo.WizardFireIdle);

		stateMachine.AddState<WizardFireIdle>(FireIdle);
		stateMachine.AddState<WizardTurnFireOff>(turnFireOffState);
		stateMachine.AddState<CaptainCosplayDead>(deadState);
		stateMachine.AddState<WizardFrost>(frostState);
		stateMachine.AddState<WizardDefrost>(deFrostState);

		stateMachine.SetState<WizardFireIdle>();
	}

	private void PhaseChange()
	{
		// When the phase has changed, phases 1 and 3 send the boss to fire idle and phases 2 and 4
		// to frost; no change leaves the current state alone.
		if (currentPhase != phaseChanged)
		{
			if (phaseChanged == BossPhases.PHASE_1 || phaseChanged == BossPhases.PHASE_3)
			{
				stateMachine.ChangeState<WizardFireIdle>();
				return;
			}
		}

		if (currentPhase != phaseChanged)
		{
			if (phaseChanged == BossPhases.PHASE_2 || phaseChanged == BossPhases.PHASE_4)
			{
				stateMachine.ChangeState<WizardFrost>();
			}
		}	
	}
}
