using UnityEngine;

/// <summary>
/// The tutorial's thug: walks to its place and waits there until the tutorial lets it attack;
/// then it fights as a thug. The tutorial can also send it to a point or beat it at once. In tutorial
/// part 1 the first hit the player takes brings up the health info, whose closing hands the player
/// the fight controls.
/// </summary>
public class TutorialThugBrain : ThugBrain
{
    public bool showPopup;

    public TutorialEnemyGoToPosition GoToPosition;
    public TutorialEnemyWaitAtPosition WaitAtPosition;

    /// <summary>
    /// A thug's states, and first the walk to its place and the wait there.
    /// </summary>
    protected override void CreateStateMachine()
    {
        base.CreateStateMachine();

        GoToPosition.Init(stateMachine, this, TransitionTo.TutorialEnemyWaitAtPosition);
        WaitAtPosition.Init(stateMachine, this, TransitionTo.SwarmDecision);

        stateMachine.AddState<TutorialEnemyGoToPosition>(GoToPosition);
        stateMachine.AddState<TutorialEnemyWaitAtPosition>(WaitAtPosition);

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
