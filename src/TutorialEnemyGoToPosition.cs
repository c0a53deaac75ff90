/*
 * Walks the tutorial enemy to a fixed targetPosition while facing the player. On arrival it
 * switches to Idle and hands control to ToState. On leaving, it opens a tutorial dialog when the
 * brain's showPopup is set.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TutorialEnemyGoToPosition : State
{
    public float speed = 6;

    public Vector3 targetPosition;
    private TutorialThugBrain _enemyBase;
    public TutorialEnemyGoToPosition()
    {
    }

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        this.Init(fsm);

        _enemyBase = (TutorialThugBrain)enemy;
        ToState = toState;
    }

    public override void DoBefore()
    {
        _enemyBase.AnimatorBase.PlayAnimation("Walk");
    }

    public override void UpdateState(float deltaTime)
    {
        AIHelper.MoveTowards(_enemyBase.transform, targetPosition, deltaTime, speed);

        // Measured after the move, so arrival within 0.1 is caught on the same frame.
        float distance = AIHelper.GetDistance(_enemyBase.transform.position, targetPosition);

        _enemyBase.CheckForFlip(GameSceneManager.Instance.Player.transform.position.x);

        if (distance < 0.1f)
        {
            _enemyBase.AnimatorBase.PlayAnimation("Idle");
            ChangeState(ToState);
        }

    }

    public override void DoAfter()
    {
        // Runs on any exit from this state, not only on arrival.
        if(_enemyBase.showPopup)
        {
            PrefabMonoSingleton<UIDialogs>.Instance.StartDialog("TUTORIAL_DIALOGUE_3");
        }
    }

}
