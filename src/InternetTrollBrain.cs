/*
 * Drives the internet troll, a melee brain whose decisions can also lead to TrollTypeWriting, with
 * the same low-health block as the ape. TakeDamage takes one of three paths: it absorbs a hit
 * entirely with the block effect, moves to EnemyBlockState when the hit would leave life under
 * BlockState.LowHealth, or passes the hit to EnemyBase.TakeDamage. The health bar is refreshed
 * from life after the branch, not from the predicted value.
 */
using UnityEngine;
using System.Collections.Generic;

public class InternetTrollbrain : EnemyBase
{
    public TrollTypeWriting typeWritingState;
    public MeleeSwarmState SwarmState;
    public EnemyGoToMeleeAttackPosition GoToMeleeAttack;
    public EnemyMeleeAttackState MeleeState;
    public EnemyBlockState BlockState;
    public EnemyIdleState IdleState;
    public EnemyDeadState DeadState;
    public EnemyDamageState DamageState;
    public DecisionState decision;
    public FallState fallState;

    protected override void Awake()
    {
        base.Awake();
        Name = "Internet Troll";
    }

    public override void TakeDamage(float value, DamageType damageType)
    {
        // While BlockState is invisible, hits are absorbed unless a transformation is on.
        if(!BlockState.IsInvisible || TransformationController.IsTransformationOn)  
        {
            // Life after this hit; it is applied here only on the block path, otherwise
            // base.TakeDamage applies it.
            float remaining = life - value;

            if (remaining > 0)
            {
                // Example: with life 40, LowHealth 25 and value 20, remaining is 20; if the
                // counter is above zero, life becomes 20 and the troll blocks. A value of 50
                // leaves -10, so the hit goes to EnemyBase.TakeDamage and its death path.
                if (remaining < BlockState.LowHealth && BlockState.LowHealthBehaviorCounter > 0)
                {
                    life = remaining;
                    // Not re-entered when the troll is already blocking.
                    if (!(stateMachine.CurrentState is EnemyBlockState))
                    {
                        stateMachine.ChangeState<EnemyBlockState>();
                    }
                }
                else
                {
                    base.TakeDamage(value, damageType);
                }
            }
            else
            {
                base.TakeDamage(value, damageType);
            }

            // Runs after every damage path, so the bar shows life as actually applied.
            if (enemyUI != null)
                enemyUI.healthBar.UpdateHealth(life);
        }
        else
        {
            BlockState.blockEffect.SetTrigger("Block");
        }
    }

    protected override void CreateStateMachine()
    {
        stateMachine = new StateMachine();

        // Melee positioning is valued 60, while idle and type writing get 20 each; DecisionState
        // receives them keyed by transition name.
        Dictionary<string, int> decisions = new Dictionary<string, int>()
        {
            { TransitionTo.EnemyGoToMeleeAttackPosition, 60 },
            { TransitionTo.EnemyIdleState, 20 },
            { TransitionTo.TrollTypeWriting, 20 }
        };

        SwarmState.Init(stateMachine, this, TransitionTo.SwarmDecision);
        // Type writing hands over to idle, and idle then returns to SwarmDecision.
        typeWritingState.Init(stateMachine, this, TransitionTo.EnemyIdleState);
        MeleeState.Init(stateMachine, this, TransitionTo.SwarmDecision);
        GoToMeleeAttack.Init(stateMachine, this, TransitionTo.EnemyMeleeAttackState);
        BlockState.Init(stateMachine, this, TransitionTo.EnemyGoToMeleeAttackPosition);
        DeadState.Init(stateMachine, this, TransitionTo.EnemyIdleState);
        DamageState.Init(stateMachine, this, TransitionTo.SwarmDecision);
        IdleState.Init(stateMachine, this, TransitionTo.SwarmDecision);
        decision.Init(stateMachine, decisions);
        fallState.Init(stateMachine, this, TransitionTo.EnemyGoToMeleeAttackPosition);

        stateMachine.AddState<EnemyIdleState>(IdleState);
        stateMachine.AddState<EnemyDamageState>(DamageState);
        stateMachine.AddState<EnemyDeadState>(DeadState);
        stateMachine.AddState<EnemyGoToMeleeAttackPosition>(GoToMeleeAttack);
        stateMachine.AddState<MeleeSwarmState>(SwarmState);
        stateMachine.AddState<TrollTypeWriting>(typeWritingState);
        stateMachine.AddState<EnemyMeleeAttackState>(MeleeState);
        stateMachine.AddState<EnemyBlockState>(BlockState);
        stateMachine.AddState<SwarmDecision>(new SwarmDecision(stateMachine, this, TransitionTo.DecisionState, TransitionTo.MeleeSwarmState));
        stateMachine.AddState<FallState>(fallState);
        stateMachine.AddState<DecisionState>(decision);
        stateMachine.SetState<EnemyIdleState>();

    }
}
