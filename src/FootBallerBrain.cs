/*
 * Sets up the footballer enemy, a melee brain whose DecisionState can also start a charge.
 * Charging hands over to FootBallerChargeAttack. The charge attack, fall, swarm, melee, damage and
 * idle states all return to SwarmDecision, which leads on to DecisionState or MeleeSwarmState. The
 * machine starts by moving straight to a melee attack position.
 */
using UnityEngine;
using System.Collections.Generic;

public class FootBallerBrain : EnemyBase
{
    public MeleeSwarmState SwarmState;
    public EnemyChargingState ChargingState;
    public EnemyGoToMeleeAttackPosition GoToMeleeAttack;
    public EnemyMeleeAttackState MeleeState;
    public EnemyIdleState IdleState;
    public EnemyDeadState DeadState;
    public EnemyDamageState DamageState;
    public DecisionState decision;
    public FootBallerChargeAttack chargeAttack;
    public FallState fallState;

    protected override void Awake()
    {
        base.Awake();
        Name = "FootBaller";
    }

    protected override void CreateStateMachine()
    {
        stateMachine = new StateMachine();

        // Moving to melee is valued 60, while idle and charging get 20 each; DecisionState
        // receives them keyed by transition name.
        Dictionary<string, int> decisions = new Dictionary<string, int>()
        {
            { TransitionTo.EnemyGoToMeleeAttackPosition, 60 },
            { TransitionTo.EnemyIdleState, 20 },
            { TransitionTo.EnemyChargingState, 20 }
        };

        SwarmState.Init(stateMachine, this, TransitionTo.SwarmDecision);
        // The charge hands over to this brain's own FootBallerChargeAttack rather than to
        // ApeChargeState.
        ChargingState.Init(stateMachine, this, TransitionTo.FootBallerChargeAttack);
        MeleeState.Init(stateMachine, this, TransitionTo.SwarmDecision);
        DeadState.Init(stateMachine, this, TransitionTo.EnemyIdleState);
        GoToMeleeAttack.Init(stateMachine, this, TransitionTo.EnemyMeleeAttackState);
        DamageState.Init(stateMachine, this, TransitionTo.SwarmDecision);
        IdleState.Init(stateMachine, this, TransitionTo.SwarmDecision);
        chargeAttack.Init(stateMachine, this, TransitionTo.SwarmDecision);
        decision.Init(stateMachine, decisions);
        fallState.Init(stateMachine, this, TransitionTo.SwarmDecision);

        stateMachine.AddState<EnemyMeleeAttackState>(MeleeState);
        stateMachine.AddState<EnemyIdleState>(IdleState);        
        stateMachine.AddState<EnemyGoToMeleeAttackPosition>(GoToMeleeAttack);
        stateMachine.AddState<EnemyDamageState>(DamageState);
        stateMachine.AddState<EnemyDeadState>(DeadState);
        stateMachine.AddState<MeleeSwarmState>(SwarmState);
        stateMachine.AddState<EnemyChargingState>(ChargingState);
        stateMachine.AddState<FootBallerChargeAttack>(chargeAttack);
        stateMachine.AddState<DecisionState>(decision);
        stateMachine.AddState<FallState>(fallState);
        stateMachine.AddState<SwarmDecision> (new SwarmDecision(stateMachine, this, TransitionTo.DecisionState, TransitionTo.MeleeSwarmState));

        // Set after every state is registered; unlike most brains here, it skips the idle start.
        stateMachine.SetState<EnemyGoToMeleeAttackPosition>();
    }
}
