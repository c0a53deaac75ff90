/*
 * Builds the sewer mutant's state machine. Each state is given the state it hands over to,
 * registered by its type, and the machine starts in idle. Most states return to SwarmDecision,
 * which picks the swarm state or the weighted decision state.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sewers enemy: swarms, spits from range, or grabs the player with its tentacle and slams him
/// down. Decision: range attack 40, tentacle grab 40, idle 20.
/// </summary>
public class SewerMutantBrain : EnemyBase, IDamageable
{
    public MeleeSwarmState SwarmState;
    public EnemyGoToRangeAttackPosition GoToRangeAttack;
    public SewerMutantRangeAttack RangeAttackState;
    public SewerMutantTentacleGrab TentacleGrab;
    public EnemyIdleState IdleState;
    public EnemyDeadState DeadState;
    public EnemyDamageState DamageState;
    public DecisionState decision;

    protected override void CreateStateMachine()
    {
        stateMachine = new StateMachine();

        // Weights total 100: range attack 40, tentacle grab 40, idle 20.
        Dictionary<string, int> decisions = new Dictionary<string, int>()
        {
            { TransitionTo.EnemyGoToRangeAttackPosition, 40 },
            { TransitionTo.SewerMutantTentacleGrab, 40 },
            { TransitionTo.EnemyIdleState, 20 }
        };

        SwarmState.Init(stateMachine, this, TransitionTo.SwarmDecision);
        // Reaching the range position leads straight into the range attack, not back to
        // SwarmDecision.
        GoToRangeAttack.Init(stateMachine, this, TransitionTo.SewerMutantRangeAttack);
        RangeAttackState.Init(stateMachine, this, TransitionTo.SwarmDecision);
        TentacleGrab.Init(stateMachine, this, TransitionTo.SwarmDecision);
        IdleState.Init(stateMachine, this, TransitionTo.SwarmDecision);
        DeadState.Init(stateMachine, this, TransitionTo.EnemyIdleState);
        DamageState.Init(stateMachine, this, TransitionTo.SwarmDecision);
        decision.Init(stateMachine, decisions);

        stateMachine.AddState<MeleeSwarmState>(SwarmState);
        stateMachine.AddState<EnemyGoToRangeAttackPosition>(GoToRangeAttack);
        stateMachine.AddState<SewerMutantRangeAttack>(RangeAttackState);
        stateMachine.AddState<SewerMutantTentacleGrab>(TentacleGrab);
        stateMachine.AddState<EnemyIdleState>(IdleState);
        stateMachine.AddState<EnemyDeadState>(DeadState);
        stateMachine.AddState<EnemyDamageState>(DamageState);
        // Built here, not set in the inspector; it routes to MeleeSwarmState while the enemy is
        // swarming, otherwise to DecisionState.
        stateMachine.AddState<SwarmDecision>(new SwarmDecision(stateMachine, this, TransitionTo.DecisionState, TransitionTo.MeleeSwarmState));
        stateMachine.AddState<DecisionState>(decision);

        // Idle hands over to SwarmDecision, so the first choice is made there.
        stateMachine.SetState<EnemyIdleState>();
    }
}
