/*
 * Sets up the master chef, a ranged brain. It moves to a range position for MasterChefRangeAttack,
 * or throws grenades when DecisionState picks that. The grenade, range attack, swarm, fall, idle
 * and damage states all return to SwarmDecision. Start extends the base so the range attack's
 * shoot component is initialized with this brain after the rest of Start has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class MasterChefBrain : EnemyBase, IDamageable
{
    public MasterChefThrowGrenadeState ThrowGrenadeState;
    public MeleeSwarmState SwarmState;
    public MasterChefRangeAttack MasterChefRangeAttackState;
    public EnemyGoToRangeAttackPosition GoToRangeAttack;
    public DecisionState decision;
    public FallState fallState;
    public EnemyIdleState IdleState;
    public EnemyDamageState DamageState;
    public EnemyDeadState DeadState;

    protected override void Awake()
    {
        base.Awake();
        Name = "Master Chef";
    }

    protected override void Start()
    {
        // base.Start builds the state machine and health first, and the shoot setup follows it.
        base.Start();
        MasterChefRangeAttackState.shoot.Init(this);
    }

    protected override void CreateStateMachine()
    {
        stateMachine = new StateMachine();

        // Range positioning is valued 40, while idle and grenade get 30 each.
        Dictionary<string, int> decisions = new Dictionary<string, int>()
        {
            { TransitionTo.EnemyGoToRangeAttackPosition, 40 },
            { TransitionTo.EnemyIdleState, 30 },
            { TransitionTo.MasterChefThrowGrenadeState, 30 }
        };

        ThrowGrenadeState.Init(stateMachine, this, TransitionTo.SwarmDecision);
        SwarmState.Init(stateMachine, this, TransitionTo.SwarmDecision);
        MasterChefRangeAttackState.Init(stateMachine, this, TransitionTo.SwarmDecision);
        GoToRangeAttack.Init(stateMachine, this, TransitionTo.MasterChefRangeAttack);
        decision.Init(stateMachine, decisions);
        fallState.Init(stateMachine, this, TransitionTo.SwarmDecision);
        IdleState.Init(stateMachine, this, TransitionTo.SwarmDecision);
        DamageState.Init(stateMachine, this, TransitionTo.SwarmDecision);
        DeadState.Init(stateMachine, this, TransitionTo.EnemyIdleState);

        stateMachine.AddState<MasterChefRangeAttack>(MasterChefRangeAttackState);
        stateMachine.AddState<MasterChefThrowGrenadeState>(ThrowGrenadeState);
        stateMachine.AddState<MeleeSwarmState>(SwarmState);
        stateMachine.AddState<EnemyGoToRangeAttackPosition>(GoToRangeAttack);
        stateMachine.AddState<SwarmDecision>(new SwarmDecision(stateMachine, this, TransitionTo.DecisionState, TransitionTo.MeleeSwarmState));
        stateMachine.AddState<DecisionState>(decision);
        stateMachine.AddState<FallState>(fallState);
        stateMachine.AddState<EnemyIdleState>(IdleState);
        stateMachine.AddState<EnemyDamageState>(DamageState);
        stateMachine.AddState<EnemyDeadState>(DeadState);

        // Starts idle once every state is registered.
        stateMachine.SetState<EnemyIdleState>();
    }
}
