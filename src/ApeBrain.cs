/*
 * Drives the ape enemy. It builds a state machine that mixes melee, charging, blocking and
 * falling. It also overrides damage, so a hit that would leave life under the block threshold
 * sends it to the block state instead of the normal damage reaction. While BlockState reports
 * IsInvisible and no transformation is on, hits deal no damage and only play the block effect.
 * startCharging records when the first low-health block began, and Resurrect clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ApeBrain : EnemyBase {

    public EnemyChargingState ChargingState;
    public ApeChargeState ChargeState;
    public MeleeSwarmState SwarmState;
    public EnemyGoToMeleeAttackPosition GoToMeleeAttack;
    public EnemyMeleeAttackState MeleeState;
    public EnemyBlockState BlockState;
    public EnemyDamageState DamageState;
    public EnemyIdleState IdleState;
    public EnemyDeadState DeadState;
    public DecisionState decision;
    public FallState fallState;

    /// <summary>
    /// Time.time of the first low-health block since the last Resurrect; 0 means it has not been
    /// recorded yet.
    /// </summary>
    private float startCharging;

    protected override void Awake()
    {
        base.Awake();
        // Assigned after base.Awake, so it overrides whatever Name the inspector held.
        Name = "Makeup Monkey";
    }

    public override void TakeDamage(float value, DamageType damageType)
    {
        if (!BlockState.IsInvisible || TransformationController.IsTransformationOn)
        {

            // Life after this hit; it is applied here only on the block path, otherwise
            // base.TakeDamage applies it.
            float remaining = life - value;

            // The bar shows remaining even when base.TakeDamage applies the hit afterwards. If
            // remaining is zero or less, the base death path redraws the bar at 0.
            enemyUI.healthBar.UpdateHealth(remaining);

            if (remaining > 0)
            {
                // Example: with life 50, LowHealth 30 and value 25, remaining is 25; if the
                // counter is above zero, life drops to 25 and the ape blocks. With value 10,
                // remaining is 40 and the hit takes the normal base reaction.
                if (remaining < BlockState.LowHealth && BlockState.LowHealthBehaviorCounter > 0)
                {
                    life = remaining;
                    if (startCharging == 0)
                        startCharging = Time.time;

                    // The change is skipped when already blocking, so repeated low-health hits do
                    // not restart the block state.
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
        }
        else
        {
            BlockState.blockEffect.SetTrigger("Block");
        }

    }

    public override void Resurrect()
    {
        base.Resurrect();
        // Cleared so the first low-health block after respawn records a new start time.
        startCharging = 0;
    }

    protected override void CreateStateMachine()
    {
        stateMachine = new StateMachine();

        // Integer values keyed by transition name, handed to DecisionState.Init; here they total
        // 100.
        Dictionary<string, int> decisions = new Dictionary<string, int>()
        {
            { TransitionTo.EnemyGoToMeleeAttackPosition, 40 },
            { TransitionTo.EnemyIdleState, 20 },
            { TransitionTo.EnemyChargingState, 40 }
        };

        ChargeState.Init(stateMachine, this, TransitionTo.EnemyIdleState);
        SwarmState.Init(stateMachine, this, TransitionTo.EnemyGoToMeleeAttackPosition);
        ChargingState.Init(stateMachine, this, TransitionTo.ApeChargeState);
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
        stateMachine.AddState<ApeChargeState>(ChargeState);

        stateMachine.AddState<MeleeSwarmState>(SwarmState);
        stateMachine.AddState<EnemyChargingState>(ChargingState);
        stateMachine.AddState<EnemyMeleeAttackState>(MeleeState);
        stateMachine.AddState<EnemyBlockState>(BlockState);
        // SwarmDecision is constructed here rather than taken from a field; its two targets are
        // DecisionState and MeleeSwarmState.
        stateMachine.AddState<SwarmDecision>(new SwarmDecision(stateMachine, this, TransitionTo.DecisionState, TransitionTo.MeleeSwarmState));
        stateMachine.AddState<FallState>(fallState);
        stateMachine.AddState<DecisionState>(decision);
        // Set only after every AddState, so the starting idle state is already registered.
        stateMachine.SetState<EnemyIdleState>();
    }    
}
