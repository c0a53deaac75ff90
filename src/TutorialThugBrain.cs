using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The tutorial's thug: walks to its place and waits there until the tutorial lets it attack;
/// then it fights as a thug. The tutorial can also send it to a point or beat it at once. In tutorial
/// part 1 the first hit the player takes brings up the health info, whose closing hands the player
/// the fight controls.
/// </summary>
public class TutorialThugBrain : EnemyBase, IDamageable
{
    public bool showPopup;

    public TutorialEnemyGoToPosition GoToPosition;
    public TutorialEnemyWaitAtPosition WaitAtPosition;
    public MeleeSwarmState SwarmState;
    public EnemyGoToMeleeAttackPosition GoToMeleeAttack;
    public EnemyMeleeAttackState MeleeState;
    public EnemyIdleState IdleState;
    public EnemyDeadState DeadState;
    public EnemyDamageState DamageState;
    public DecisionState decision;

    protected override void CreateStateMachine()
    {
        stateMachine = new StateMachine();

        Dictionary<string, int> decisions = new Dictionary<string, int>()
        {
            { TransitionTo.EnemyGoToMeleeAttackPosition, 80 },
            { TransitionTo.EnemyIdleState, 20 }
        };

        GoToPosition.Init(stateMachine, this, TransitionTo.TutorialEnemyWaitAtPosition);
        WaitAtPosition.Init(stateMachine, this, TransitionTo.SwarmDecision);
        SwarmState.Init(stateMachine, this, TransitionTo.EnemyGoToMeleeAttackPosition);
        GoToMeleeAttack.Init(stateMachine, this, TransitionTo.EnemyMeleeAttackState);
        MeleeState.Init(stateMachine, this, TransitionTo.SwarmDecision);
        IdleState.Init(stateMachine, this, TransitionTo.SwarmDecision);
        DeadState.Init(stateMachine, this, TransitionTo.EnemyIdleState);
        DamageState.Init(stateMachine, this, TransitionTo.SwarmDecision);
        decision.Init(stateMachine, decisions);

        stateMachine.AddState<TutorialEnemyGoToPosition>(GoToPosition);
        stateMachine.AddState<TutorialEnemyWaitAtPosition>(WaitAtPosition);
        stateMachine.AddState<MeleeSwarmState>(SwarmState);
        stateMachine.AddState<EnemyGoToMeleeAttackPosition>(GoToMeleeAttack);
        stateMachine.AddState<EnemyMeleeAttackState>(MeleeState);
        stateMachine.AddState<EnemyIdleState>(IdleState);
        stateMachine.AddState<EnemyDeadState>(DeadState);
        stateMachine.AddState<EnemyDamageState>(DamageState);
        stateMachine.AddState<SwarmDecision>(new SwarmDecision(stateMachine, this, TransitionTo.DecisionState, TransitionTo.MeleeSwarmState));
        stateMachine.AddState<DecisionState>(decision);

        stateMachine.SetState<TutorialEnemyGoToPosition>();
    }

    /// <summary>
    /// Lets the waiting thug attack.
    /// </summary>
    public void SetAttackState()
    {
        WaitAtPosition.changeState = true;
    }

    void OnEnable()
    {
        Player.Event_PlayerGot_Hit_By_Damage_Type += Player_Event_PlayerGot_Hit_By_Damage_Type;
    }

    void OnDisable()
    {
        Player.Event_PlayerGot_Hit_By_Damage_Type -= Player_Event_PlayerGot_Hit_By_Damage_Type;
    }

    public void KillTutorialThug()
    {
        TakeDamage(life, DamageType.NORMAL);
    }

    /// <summary>
    /// A thug that has not started yet begins in GoToPosition anyway, with this target.
    /// </summary>
    public void GoToRandomPoint(Vector3 point)
    {
        GoToPosition.targetPosition = point;
        if (stateMachine != null)
        {
            stateMachine.ChangeState<TutorialEnemyGoToPosition>();
        }
    }

    private void Player_Event_PlayerGot_Hit_By_Damage_Type(DamageType damageType)
    {
        if (TutorialManager.Instance != null && !TutorialManager.showedHealthMessage)
        {
            TutorialManager.showedHealthMessage = true;
            PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Tutorial Health info Popup", string.Empty, string.Empty, null, null);
        }
    }
}
