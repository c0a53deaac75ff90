/*
 * Holds a tutorial enemy in Idle until the public changeState flag becomes true, then hands
 * control to ToState.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TutorialEnemyWaitAtPosition : State
{
    public bool changeState;

    private EnemyBase _enemyBase;

    public TutorialEnemyWaitAtPosition()
    {

    }

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        this.Init(fsm);

        _enemyBase = (EnemyBase)enemy;
        ToState = toState;
    }

    public override void DoBefore()
    {
        _enemyBase.AnimatorBase.PlayAnimation("Idle");
    }

    public override void UpdateState(float deltaTime)
    {
        // The flag is not cleared here, so if it is still true on a later entry the state leaves
        // on its first update.
        if (changeState)
        {
            ChangeState(ToState);
        }

    }

    public override void DoAfter()
    {

    }

}
