/*
 * Drives the creeper enemy, whose only reaction to damage is to explode. TakeDamage never lowers
 * life; it refreshes the bar with the current value and forces CreeperExplosion. Its machine moves
 * between idle, going to explode and exploding, and starts in CreeperGoToExplode.
 */
using UnityEngine;

public class CreeperBrain : EnemyBase
{
    public CreeperGoToExplode GoToExplodeState;
    public CreeperExplosion ExplosionState;
    public CreeperIdle IdleState;
    public FallState fallState;

    protected override void Awake()
    {
        base.Awake();
        Name = "Cosplay Creeper";
    }

    public override void TakeDamage(float value, DamageType damageType)
    {
        // The hit value is ignored, so the bar keeps showing the unchanged life.
        if (enemyUI != null)
        {
            enemyUI.healthBar.UpdateHealth(life);
        }
        Explode();
    }

    public void Explode()
    {
        stateMachine.ChangeState<CreeperExplosion>();
    }

    protected override void CreateStateMachine()
    {
        stateMachine = new StateMachine();

        IdleState.Init(stateMachine, this, TransitionTo.CreeperGoToExplode);
        GoToExplodeState.Init(stateMachine, this, TransitionTo.CreeperIdle);
        ExplosionState.Init(stateMachine, this, TransitionTo.CreeperGoToExplode);
        fallState.Init(stateMachine, this, TransitionTo.CreeperGoToExplode);

        stateMachine.AddState<CreeperIdle>(IdleState);
        stateMachine.AddState<CreeperGoToExplode>(GoToExplodeState);
        stateMachine.AddState<CreeperExplosion>(ExplosionState);
        stateMachine.AddState<FallState>(fallState);

        stateMachine.SetState<CreeperGoToExplode>();
    }
}
