/*
 * Football boss. Awake spawns the health bar. Start builds the idle, bounce, roll and dead states
 * and starts in roll, adds the boss once to the swarm manager and starts the footballer spawner.
 * Player hits reduce life only while CanBeDamaged is true, which the idle state controls. Each hit
 * updates the health bar and the phase, and entering phase 1 or 3 forces roll while phase 2 or 4
 * forces bounce. When life reaches zero or below, the boss plays Dead and enters the dead state.
 * It then either ends the round after a delay or reports its death.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class CaptainFootball : BossBase, IBossDamageable, IDamageable
{
    public float life;
    public WarningCountDown warningCountDown;

    public CaptainFootBallDamageCollider attack;
    public FootBallerSpawner footBallerSpawner;

    public CaptainFootBallIdle idleState;
    public CaptainFootBallBounce bounceState;
    public CaptainFootBallRoll rollState;
    public CaptainCosplayDead deadState;

    /// <summary>
    /// The value of life when Start runs, used as full health for the phase checks in Damage.
    /// </summary>
    private float initialHealth;

    private CircleCollider2D circleCollider;
    public CircleCollider2D CircleCollider => circleCollider;

    public float LifeValue { get { return life; } set { life = value; } }

    public bool CanBeDamaged
    {
        get;
        set;
    }

    protected override void Awake()
    {
        base.Awake();
        // Cached so the bounce state can turn the boss collider off and on.
        circleCollider = GetComponent<CircleCollider2D>();
        SpawnHealthBar();
    }

    protected virtual void Start()
    {
        initialHealth = life;

        CreateStateMachine();

        bosshealthBar.SetBossName("Capt.Football", life);

        // Checking first keeps repeated Start calls from adding the boss twice.
        if (!MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities.Contains(this))
        {
            MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities.Add(this);
        }

        // The spawner fills its roster and then detaches itself from its parent.
        footBallerSpawner.Init();
    }

    /// <summary>
    /// Only hits from the player count, and only while the idle state allows damage and the boss
    /// lives. The modifier is applied when the target list names this boss, all enemies or bosses;
    /// a null list means plain damage.
    /// </summary>
    public void OnHit(CanDamageID.ID ID, float DamageValue, DamageType DamageType, float DamageModifier, CharacterID[] ModifierTarget)
    {
        if (ID == CanDamageID.ID.PLAYER)
        {
            if (CanBeDamaged && life > 0)
            {
                if (ModifierTarget != null)
                {
                    if (ModifierTarget.Contains(characterID) || ModifierTarget.Contains(CharacterID.ALL_ENEMIES)
                                                             || ModifierTarget.Contains(CharacterID.BOSSES))
                    {
                        float damageDoneToBoss = AIHelper.IncreaseDamage(DamageValue, DamageModifier);
                        Damage(damageDoneToBoss, DamageType);
                    }
                    else
                    {
                        Damage(DamageValue, DamageType);
                    }
                }
                else
                {
                    Damage(DamageValue, DamageType);
                }
            }
        }
    }

    /// <summary>
    /// Life is allowed to drop below zero.
    /// </summary>
    private void Damage(float value, DamageType damageType)
    {
        life -= value;

        bosshealthBar.UpdateHealth(life);
        // ChangePhaseCheck runs before PhaseChange, which compares currentPhase with phaseChanged
        // to decide whether to force a new state.
        ChangePhaseCheck(life, initialHealth);
        PhaseChange();

        if (life <= 0)
        {
            animator.PlayAnimation("Dead");

            // The dead state never transitions, so this ends all attack behavior.
            stateMachine.SetState<CaptainCosplayDead>();

            bosshealthBar.Activate(false);

            // Without a BossManager, the boss ends the round itself: controls go off, and
            // GAME_COMPLETED fires after roundEndDelay. With a manager, it raises Event_BossDied
            // only if something is subscribed.
            if (BossManager.Instance == null)
            {
                Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_OFF));
                StartCoroutine(RoundEnded(GameSceneManager.LevelInfo.roundEndDelay));
            }
            else if (Event_BossDied != null)
            {
                Event_BossDied("Capt.Football");
            }
        }
    }

    private void CreateStateMachine()
    {
        stateMachine = new StateMachine();

        // Idle leaves to roll in phases 1 and 3 and to bounce otherwise, and both attacks return
        // to idle. The dead state's Init ignores its target.
        idleState.Init(stateMachine, this, TransitionTo.CaptainFootBallRoll, TransitionTo.CaptainFootBallBounce);
        bounceState.Init(stateMachine, this, TransitionTo.CaptainFootBallIdle);
        rollState.Init(stateMachine, this, TransitionTo.CaptainFootBallIdle);
        deadState.Init(stateMachine, this, TransitionTo.CaptainFootBallIdle);

        stateMachine.AddState<CaptainFootBallIdle>(idleState);
        stateMachine.AddState<CaptainFootBallBounce>(bounceState);
        stateMachine.AddState<CaptainFootBallRoll>(rollState);
        stateMachine.AddState<CaptainCosplayDead>(deadState);

        // The fight opens with a roll, not with the idle countdown.
        stateMachine.SetState<CaptainFootBallRoll>();
    }

    private void PhaseChange()
    {
        if (currentPhase != phaseChanged)
        {
            // Phases 1 and 3 force roll and phases 2 and 4 force bounce. Any other phase value
            // leaves the current state alone.
            if (phaseChanged == BossPhases.PHASE_1 || phaseChanged == BossPhases.PHASE_3)
            {
                stateMachine.ChangeState<CaptainFootBallRoll>();
            }
            else if (currentPhase != phaseChanged)
            {
                if (phaseChanged == BossPhases.PHASE_2 || phaseChanged == BossPhases.PHASE_4)
                {
                    stateMachine.ChangeState<CaptainFootBallBounce>();
                }
            }
        }
    }

    protected override IEnumerator RoundEnded(float time)
    {
        // The countdown is hidden at once so it does not stay on screen during the end delay.
        warningCountDown.DeactivateAnim();

        yield return new WaitForSeconds(time);

        Eve.TriggerEvent(new E_RoundState(RoundState.GAME_COMPLETED));
    }
}
