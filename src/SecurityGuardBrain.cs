/*
 * Sets up the security guard, which alternates between riding and stopping instead of using
 * DecisionState. Damage, idle and fall all return to SecurityGuardRide. The SwarmDecision it
 * registers is given SecurityGuardRide for both targets, so either route through it names the ride
 * state. It starts idle.
 */
using UnityEngine;

public class SecurityGuardBrain : EnemyBase {
    public SecurityGuardRide RideState;
    public SecurityGuardStop StopState;
    public EnemyIdleState IdleState;
    public EnemyDamageState DamageState;
    public EnemyDeadState DeadState;
    public FallState fallState;

    protected override void Awake()
    {
        base.Awake();
        Name = "Security Guard";
    }

    protected override void CreateStateMachine()
    {
        stateMachine = new StateMachine();

        // Stop and ride name each other, forming the guard's loop.
        StopState.Init(stateMachine, this, TransitionTo.SecurityGuardRide);
        RideState.Init(stateMachine, this, TransitionTo.SecurityGuardStop);
        DamageState.Init(stateMachine, this, TransitionTo.SecurityGuardRide);
        IdleState.Init(stateMachine, this, TransitionTo.SecurityGuardRide);
        DeadState.Init(stateMachine, this, TransitionTo.EnemyIdleState);
        fallState.Init(stateMachine, this, TransitionTo.SecurityGuardRide);

        stateMachine.AddState<SecurityGuardRide>(RideState);
        stateMachine.AddState<SecurityGuardStop>(StopState);
        stateMachine.AddState<EnemyDamageState>(DamageState);
        stateMachine.AddState<EnemyIdleState>(IdleState);
        stateMachine.AddState<EnemyDeadState>(DeadState);
        stateMachine.AddState<FallState>(fallState);
        stateMachine.AddState<SwarmDecision>(new SwarmDecision(stateMachine, this, TransitionTo.SecurityGuardRide, TransitionTo.SecurityGuardRide));

        stateMachine.SetState<EnemyIdleState>();
    }
}
