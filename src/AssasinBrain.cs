/*
 * Sets up the ranged assassin enemy. Its state machine starts by moving to a range attack
 * position, lets DecisionState choose between idling and repositioning, and reaches the swarm
 * state through SwarmDecision. Resurrect replaces the base version, so a respawned assassin
 * re-enters through the fall state rather than idle. OnDestroy tears down the projectile pool
 * owned by the range attack state.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssasinBrain : EnemyBase, IDamageable, EventListener {

    public FallState FallState;
    public MeleeSwarmState SwarmState;
    public EnemyRangeAttackState RangeAttackState;
    public EnemyGoToRangeAttackPosition GoToRangeAttack;
    public EnemyDeadState DeadState;
    public EnemyIdleState IdleState;
    public EnemyDamageState DamageState;
    public DecisionState decision;

    protected override void Awake()
    {
        base.Awake();
        Name = "Illuminati Assassin";
    }

    protected void OnDestroy()
    {
        // The pool and its projectiles are destroyed only if the range attack state holds one.
        if (RangeAttackState.projectilePool != null)
        {
            RangeAttackState.projectilePool.DestroyPoolAndProjectiles();

        }
    }

    public override void Resurrect()
    {
        // Before Start has built the machine there is nothing to reset, so the call does nothing.
        if (stateMachine != null)
        {
            life = initialLife;
            IsInvulnerable = false;
            transform.SetParent(parentPoint);
            transform.localPosition = initialPosition;

            enemyUI.healthBar.UpdateHealth(life);

            isActive = false;

            enemyUI.ActivateUI(true);

            // Unlike the base Resurrect, this ends in FallState, so the respawned assassin drops
            // back in.
            stateMachine.ChangeState<FallState>();
        }
    }

    protected override void CreateStateMachine()
    {
        stateMachine = new StateMachine();

        // Idle is valued 30 and moving to a range position 80; DecisionState receives them keyed
        // by transition name.
        Dictionary<string, int> decisions = new Dictionary<string, int>()
        {
            { TransitionTo.EnemyIdleState, 30 },
            { TransitionTo.EnemyGoToRangeAttackPosition, 80 }
        };

        FallState.Init(stateMachine, this, TransitionTo.EnemyGoToRangeAttackPosition);
        // The swarm state hands over to DecisionState directly instead of going back through
        // SwarmDecision.
        SwarmState.Init(stateMachine, this, TransitionTo.DecisionState);
        RangeAttackState.Init(stateMachine, this, TransitionTo.SwarmDecision);
        GoToRangeAttack.Init(stateMachine, this, TransitionTo.EnemyRangeAttackState);
        DeadState.Init(stateMachine, this, TransitionTo.EnemyIdleState);
        DamageState.Init(stateMachine, this, TransitionTo.SwarmDecision);
        IdleState.Init(stateMachine, this, TransitionTo.SwarmDecision);
        decision.Init(stateMachine, decisions);

        stateMachine.AddState<EnemyIdleState>(IdleState);
        stateMachine.AddState<EnemyDamageState>(DamageState);
        stateMachine.AddState<EnemyDeadState>(DeadState);
        stateMachine.AddState<EnemyRangeAttackState>(RangeAttackState);
        stateMachine.AddState<FallState>(FallState);
        stateMachine.AddState<MeleeSwarmState>(SwarmState);
        stateMachine.AddState<EnemyGoToRangeAttackPosition>(GoToRangeAttack);
        stateMachine.AddState<SwarmDecision>(new SwarmDecision(stateMachine, this, TransitionTo.DecisionState, TransitionTo.MeleeSwarmState));
        stateMachine.AddState<DecisionState>(decision);
        // Starts in EnemyGoToRangeAttackPosition rather than idle, once every state is registered.
        stateMachine.SetState<EnemyGoToRangeAttackPosition>();
    }
}
