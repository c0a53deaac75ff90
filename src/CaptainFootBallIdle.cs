/*
 * Rest phase for the football boss. It counts down waitTime on the warning display while the boss
 * can be hit. When time runs out it goes to ToState in phases 1 and 3 and to secondState in all
 * other phases. DoAfter makes the boss immune again and hides the countdown.
 */
using System;
using UnityEngine;

[Serializable]
public class CaptainFootBallIdle : State
{
    public float waitTime = 5;

    private CaptainFootball boss;
    private float _timer;

    private string secondState;

    public void Init(StateMachine fsm, Entity enemy, string toState, string toSecondState)
    {
        base.Init(fsm);

        boss = enemy as CaptainFootball;

        // The base Init is given no target here, so ToState is assigned directly.
        ToState = toState;
        secondState = toSecondState;
    }

    public override void DoBefore()
    {
        _timer = waitTime;
        boss.AnimatorBase.PlayAnimation(CaptainFootballAnimator.Idle);
        boss.CanBeDamaged = true;
        boss.warningCountDown.ActivateAnim(false, WarningSignPosition.BOTTOM_RIGHT);
    }

    public override void UpdateState(float deltaTime)
    {
        _timer -= deltaTime;

        boss.warningCountDown.UpdateTimer(_timer);

        // Example with waitTime = 5: the state ends on the first update after about 5 s, once the
        // timer goes below zero.
        if (_timer < 0)
        {
            if (boss.CurrentPhase == BossBase.BossPhases.PHASE_1 || boss.CurrentPhase == BossBase.BossPhases.PHASE_3)
            {
                ChangeState(ToState);
            }
            else
            {
                ChangeState(secondState);
            }
        }
    }

    public override void DoAfter()
    {
        boss.CanBeDamaged = false;
        boss.warningCountDown.DeactivateAnim();
    }
}
