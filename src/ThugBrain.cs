/*
 * Sets up the thug, the plainest melee brain. DecisionState chooses between moving to a melee
 * attack position and idling, the attack returns to SwarmDecision, and the swarm state goes
 * straight back to melee positioning. It does not override Awake, so Name keeps its inspector
 * value.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThugBrain : EnemyBase, IDamageable
{
    public MeleeSwarmState SwarmState;
    public EnemyGoToMeleeAttackPosition GoToMeleeAttack;
    public EnemyMeleeAttackState MeleeState;
    public EnemyIdleState IdleState;
    public EnemyDeadState DeadState;
    public EnemyDamageState DamageState;
    public DecisionState decision;
    public FallState fallState;

    protected override void CreateStateMachine()
    {
        stateMachine = new StateMachine();

        // Melee positioning is valued 80 and idle 20; there is no special attack option.
        Dictionary<string, int> decisions = new Dictionary<string, int>()
        {
            { TransitionTo.EnemyGoToMeleeAttackPosition, 80 },
            { TransitionTo.EnemyIdleState, 20 }
        };

        SwarmState.Init(stateMachine, this, TransitionTo.EnemyGoToMeleeAttackPosition);
        MeleeState.Init(stateMachine, this, TransitionTo.SwarmDecision);
        GoToMeleeAttack.Init(stateMachine, this, TransitionTo.EnemyMeleeAttackState);
        DeadState.Init(stateMachine, this, TransitionTo.EnemyIdleState);
        DamageState.Init(stateMachine, this, TransitionTo.SwarmDecision);
        IdleState.Init(stateMachine, this, TransitionTo.SwarmDecision);
        decision.Init(stateMachine, decisions);
        fallState.Init(stateMachine, this, TransitionTo.SwarmDecision);

        stateMachine.AddState<EnemyGoToMeleeAttackPosition>(GoToMeleeAttack);
        stateMachine.AddState<MeleeSwarmState>(SwarmState);
        stateMachine.AddState<EnemyMeleeAttackState>(MeleeState);
        stateMachine.AddState<EnemyIdleState>(IdleState);
        stateMachine.AddState<EnemyDamageState>(DamageState);
        stateMachine.AddState<EnemyDeadState>(DeadState);
        stateMachine.AddState<SwarmDecision>(new SwarmDecision(stateMachine, this, TransitionTo.DecisionState, TransitionTo.MeleeSwarmState));
        stateMachine.AddState<DecisionState>(decision);
        stateMachine.AddState<FallState>(fallState);

        // Starts idle once every state is registered, and idle then hands over to SwarmDecision.
        stateMachine.SetState<EnemyIdleState>();
    }

    
}
