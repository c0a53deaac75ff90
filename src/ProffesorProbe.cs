using System.Linq;
using UnityEngine;

/// <summary>
/// Lab boss that rides across the screen and out of it, turns toward the player at the player's
/// height and rides back, dropping a barrel at each turn; the guard at its front hurts the player
/// it runs into. It takes the player's hits throughout.
/// </summary>
public class ProffesorProbe : BossBase, IBossDamageable, IDamageable
{
    public float life;

    public ProffesorGoOutOfTheScreen goOutOfTheScreenState;

    private float initialHealth;
    private ProbeAnimator probeAnimator;

    public ProbeAnimator ProbeAnimator { get { return probeAnimator; } }

    public float LifeValue { get { return life; } set { life = value; } }

    public bool CanBeDamaged
    {
        get;
        set;
    }

    protected override void Awake()
    {
        base.Awake();
        probeAnimator = animator as ProbeAnimator;
        SpawnHealthBar();
    }

    protected virtual void Start()
    {
        initialHealth = life;
        CanBeDamaged = true;

        stateMachine = new StateMachine();
        goOutOfTheScreenState.Init(stateMachine, this, TransitionTo.ProffesorGoOutOfTheScreen);
        stateMachine.AddState<ProffesorGoOutOfTheScreen>(goOutOfTheScreenState);
        stateMachine.SetState<ProffesorGoOutOfTheScreen>();

        bosshealthBar.SetBossName(BossNames.ProffesorProbe, life);

        if (!MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities.Contains(this))
        {
            MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities.Add(this);
        }
    }

    /// <summary>
    /// Only the player's hits count; the modifier applies when the target list names this boss,
    /// all enemies or bosses.
    /// </summary>
    public void OnHit(CanDamageID.ID ID, float DamageValue, DamageType DamageType, float DamageModifier, CharacterID[] ModifierTarget)
    {
        if (ID == CanDamageID.ID.PLAYER && CanBeDamaged)
        {
            if (ModifierTarget != null && (ModifierTarget.Contains(characterID) || ModifierTarget.Contains(CharacterID.ALL_ENEMIES)
                                                                               || ModifierTarget.Contains(CharacterID.BOSSES)))
            {
                Damage(AIHelper.IncreaseDamage(DamageValue, DamageModifier));
            }
            else
            {
                Damage(DamageValue);
            }
        }
    }

    /// <summary>
    /// At no life left the professor stops where it is, and the round ends as the captains' does.
    /// </summary>
    private void Damage(float value)
    {
        life -= value;
        bosshealthBar.UpdateHealth(life);

        if (life <= 0)
        {
            CanBeDamaged = false;
            isActive = false;
            stateMachine.CurrentState.DoAfter();
            AnimatorBase.PlayAnimation("Dead");

            bosshealthBar.Activate(false);
            Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_OFF));

            if (BossManager.Instance == null)
            {
                StartCoroutine(RoundEnded(GameSceneManager.LevelInfo.roundEndDelay));
            }
            else if (Event_BossDied != null)
            {
                Event_BossDied(BossNames.ProffesorProbe);
            }
        }
    }
}
