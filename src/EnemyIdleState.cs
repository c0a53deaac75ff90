/*
 * Holds an enemy in the Idle animation for idleTime seconds, turning it toward the player when one
 * exists, then passes control to ToState. The timer restarts on each entry.
 */
using UnityEngine;
using System;

[System.Serializable]
public class EnemyIdleState : State
{
    public float idleTime = 1;

    private EnemyBase _enemyBase;
    private float _timer;

    public EnemyIdleState()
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
        _timer = 0;
    }

    public override void UpdateState(float deltaTime)
    {
        _timer += deltaTime;

        if (GameSceneManager.Instance.Player != null)
        {
            _enemyBase.CheckForFlip(GameSceneManager.Instance.Player.transform.position.x);
        }

        // Strictly greater, so with idleTime 1 the state leaves on the first frame after one full
        // second.
        if (_timer > idleTime)
        {
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {
    }

}
