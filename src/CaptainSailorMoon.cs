/*
 * Capt.Anime boss. Start builds its states and starts in go-to-attack. Go-to-attack leads to
 * attack, and attack returns to go-to-attack or, once the special timer runs out, goes to the
 * go-to-point state. Go-to-point leads on to blow-bubble or summon-tentacle. Blow-bubble goes to
 * dash, dash goes to attack, and summon returns to go-to-attack. Player hits count only while
 * CanBeDamaged is true, which the attack state sets and the end of blow-bubble also sets. Phase
 * changes force blow-bubble in phases 1 and 3 and summon in 2 and 4. Death works as for the
 * football boss.
 */
using System.Linq;
using UnityEngine;

public class CaptainSailorMoon : BossBase, IBossDamageable, IDamageable
{
    /// <summary>
    /// Static and shared: the bubble pickup sets it and the attack state's hit clears it. Start
    /// does not reset it, so its value carries over to any later instance.
    /// </summary>
    public static bool BubbleIsOn = false;

    public float life;

    /// <summary>
    /// Besides being a state, this supplies attackDistance, the reach used by the attack state's
    /// hit check.
    /// </summary>
    public CaptainAnimeGoToAttack GoToAttackState;
    public CaptainAnimeAttack AttackState;
    public CaptainGoToPointState GoToPointState;
    public CaptainAnimeSummonTentacle SummonState;
    public CaptainAnimeDash DashState;
    public CaptainCosplayDead deadState;
    public CaptainAnimeBlowBubble BlowBubbleState;

    private float initialHealth;

    public float LifeValue { get { return life; } set { life = value; } }

    public bool CanBeDamaged
    {
        get;
        set;
    }

    protected override void Awake()
    {
        base.Awake();
        // The health bar is spawned here so Start can name it and set its full health.
        SpawnHealthBar();
    }

    protected virtual void Start()
    {
        // Captured before any hit so the phase thresholds use full health.
        initialHealth = life;
        CreateStateMachine();

        bosshealthBar.SetBossName("Capt.Anime", life);

        // Checking first keeps the boss from being registered twice.
        if (!MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities.Contains(this))
        {
            MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities.Add(this);
        }
    }

    /// <summary>
    /// Damage is taken only from the player, only while an attack state allows it and only until
    /// death. A null target list means plain damage.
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
    /// Life can go below zero.
    /// </summary>
    private void Damage(float value, DamageType damageType)
    {
        // No clamp, so the health bar can receive a negative value.
        life -= value;

        bosshealthBar.UpdateHealth(life);
        ChangePhaseCheck(life, initialHealth);
        PhaseChange();

        // When life reaches zero or below, the dead state is entered and the health bar is hidden.
        if (life <= 0)
        {
            AnimatorBase.PlayAnimation("Dead");

            stateMachine.SetState<CaptainCosplayDead>();

            bosshealthBar.Activate(false);

            // Without a BossManager, the boss turns controls off and ends the round after
            // roundEndDelay. With a manager, it only reports its name to Event_BossDied
            // subscribers.
            if (BossManager.Instance == null)
            {
                Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_OFF));
                StartCoroutine(RoundEnded(GameSceneManager.LevelInfo.roundEndDelay));
            }
            else if (Event_BossDied != null)
            {
                Event_BossDied("Capt.Anime");
            }
        }
    }

    private void CreateStateMachine()
    {
        stateMachine = new StateMachine();

        GoToAttackState.Init(stateMachine, this, TransitionTo.CaptainAnimeAttack);
        AttackState.Init(stateMachine, this, TransitionTo.CaptainAnimeGoToAttack, TransitionTo.CaptainGoToPointState);
        // The go-to-point state gets two targets, the bubble attack and the tentacle summon.
        GoToPointState.Init(stateMachine, this, TransitionTo.CaptainAnimeBlowBubble, TransitionTo.CaptainAnimeSummonTentacle);
        BlowBubbleState.Init(stateMachine, this, TransitionTo.CaptainAnimeDash);
        SummonState.Init(stateMachine, this, TransitionTo.CaptainAnimeGoToAttack);
        // The dead state's Init ignores this target, and the dead state never leaves.
        deadState.Init(stateMachine, this, TransitionTo.CaptainFootBallIdle);
        DashState.Init(stateMachine, this, TransitionTo.CaptainAnimeAttack);

        stateMachine.AddState<CaptainCosplayDead>(deadState);
        stateMachine.AddState<CaptainAnimeGoToAttack>(GoToAttackState);
        stateMachine.AddState<CaptainAnimeAttack>(AttackState);
        stateMachine.AddState<CaptainAnimeBlowBubble>(BlowBubbleState);
        stateMachine.AddState<CaptainGoToPointState>(GoToPointState);
        stateMachine.AddState<CaptainAnimeSummonTentacle>(SummonState);
        stateMachine.AddState<CaptainAnimeDash>(DashState);

        // The fight starts by approaching the player.
        stateMachine.SetState<CaptainAnimeGoToAttack>();
    }

    private void PhaseChange()
    {
        if (currentPhase != phaseChanged)
        {
            // Phases 1 and 3 force the bubble attack and phases 2 and 4 force a tentacle summon.
            // Other phase values change nothing.
            if (phaseChanged == BossPhases.PHASE_1 || phaseChanged == BossPhases.PHASE_3)
            {
                stateMachine.ChangeState<CaptainAnimeBlowBubble>();
            }
            else if (currentPhase != phaseChanged)
            {
                if (phaseChanged == BossPhases.PHASE_2 || phaseChanged == BossPhases.PHASE_4)
                {
                    stateMachine.ChangeState<CaptainAnimeSummonTentacle>();
                }
            }
        }
    }
}
