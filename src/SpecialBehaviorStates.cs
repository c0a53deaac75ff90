/*
 * Bundles an enemy's serialized special-effect states and wires them into its state machine.
 * AddStatesToStateMachine must run first: it gives each state the machine, the enemy and a
 * TransitionTo target, registers all ten by type and keeps the enemy for logging. ChangeState then
 * maps an incoming damage type to one of those states, with extra checks for rapture, thaw and
 * stun; damage types not listed leave the current state alone.
 */
using System;
using UnityEngine;

[Serializable]
public class SpecialBehaviorStates
{
    public TurnDwarfState TurnDwarfState;
    public DwarfBehaviourState DwarfBehaviorState;
    public DwarfDeathState DwarfState;
    public StunState StunState;
    public EnemyElectrifiedState ElectrifiedState;
    public RaptureState RaptureState;
    public FearState FearState;
    public ThawedState ThawedState;
    public FistedState FistedState;
    public EnemyKnockBack KnockBackState;

    private EnemyBase enemy;

    public void AddStatesToStateMachine(StateMachine stateMachine, EnemyBase enemyBase)
    {
        // Each state gets Init before any is registered; e.g. electrified is given
        // TransitionTo.EnemyKnockBack, while stun, knock-back, thaw and fear share SwarmDecision.
        ElectrifiedState.Init(stateMachine, enemyBase, TransitionTo.EnemyKnockBack);
        TurnDwarfState.Init(stateMachine, enemyBase, TransitionTo.DwarfBehaviourState);
        StunState.Init(stateMachine, enemyBase, TransitionTo.SwarmDecision);
        DwarfState.Init(stateMachine, enemyBase, TransitionTo.EnemyIdleState);
        KnockBackState.Init(stateMachine, enemyBase, TransitionTo.SwarmDecision);
        ThawedState.Init(stateMachine, enemyBase, TransitionTo.SwarmDecision);
        RaptureState.Init(stateMachine, enemyBase, TransitionTo.EnemyDeadState);
        FistedState.Init(stateMachine, enemyBase, TransitionTo.EnemyDeadState);
        FearState.Init(stateMachine, enemyBase, TransitionTo.SwarmDecision);
        DwarfBehaviorState.Init(stateMachine, enemyBase, TransitionTo.DwarfDeathState);

        stateMachine.AddState<EnemyElectrifiedState>(ElectrifiedState);
        stateMachine.AddState<TurnDwarfState>(TurnDwarfState);
        stateMachine.AddState<StunState>(StunState);
        stateMachine.AddState<DwarfDeathState>(DwarfState);
        stateMachine.AddState<ThawedState>(ThawedState);
        stateMachine.AddState<RaptureState>(RaptureState);
        stateMachine.AddState<FistedState>(FistedState);
        stateMachine.AddState<FearState>(FearState);
        stateMachine.AddState<DwarfBehaviourState>(DwarfBehaviorState);
        stateMachine.AddState<EnemyKnockBack>(KnockBackState);

        enemy = enemyBase;
    }

    public void ChangeState(StateMachine stateMachine, DamageType damageType, EnemyBase enemyBase)
    {
        switch (damageType)
        {
            case DamageType.ELECTRICITY:
                stateMachine.ChangeState<EnemyElectrifiedState>();
                break;
            case DamageType.DWARF:
                stateMachine.ChangeState<TurnDwarfState>();
                break;
            case DamageType.RAPTURE:
                // Rapture applies only while the enemy's x lies strictly between the camera follow
                // Min.x and Max.x; outside that span the hit causes no state change.
                if (enemyBase.transform.position.x > MonoSingleton<GameSceneManager>.Instance.CamFollow.Min.x)
                {
                    if (enemyBase.transform.position.x < MonoSingleton<GameSceneManager>.Instance.CamFollow.Max.x)
                    {
                        stateMachine.ChangeState<RaptureState>();
                    }
                }
                break;
            case DamageType.THAWED:
                // Skips the change when already thawed, so repeated thaw damage does not call
                // ChangeState again.
                if (!(stateMachine.CurrentState is ThawedState))
                {
                    stateMachine.ChangeState<ThawedState>();
                }
                break;
            case DamageType.STUN:
                // Stun is checked with HasBehaviour first; otherwise it logs using the enemy saved
                // by AddStatesToStateMachine, which is null if that call never ran.
                if (stateMachine.HasBehaviour<StunState>())
                {
                    stateMachine.ChangeState<StunState>();
                }
                else
                {
                    Debug.Log(enemy.Name + " doesnt have stun state");
                }
                break;
            // Explosion and push both lead to the knock-back state.
            case DamageType.EXPLOSION:
            case DamageType.PUSH:
                stateMachine.ChangeState<EnemyKnockBack>();
                break;
            case DamageType.JETFISTER:
                stateMachine.ChangeState<FistedState>();
                break;
            case DamageType.FEAR:
                stateMachine.ChangeState<FearState>();
                break;
        }
    }
}
