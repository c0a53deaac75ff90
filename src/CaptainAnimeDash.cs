/*
 * Dash state for the Capt.Anime boss. It heads for the spot where the player stood when the state
 * began, captured once in DoBefore and not followed afterward. The boss moves at moveSpeed and
 * turns to face that spot until it is within playerDistance, then goes to ToState.
 */
using System;
using UnityEngine;

[Serializable]
public class CaptainAnimeDash : State
{
    public float playerDistance = 2f;
    public float moveSpeed;

    private CaptainSailorMoon boss;

    private Vector3 targetPosition;

    public void Init(StateMachine fsm, Entity entity, string toState)
    {
        base.Init(fsm, toState);
        
        boss = entity as CaptainSailorMoon;
    }

    public override void DoBefore()
    {
        if (boss.AnimatorBase != null)
        {
            boss.AnimatorBase.PlayAnimation(CaptainAnimeAnimator.Dash);
        }

        // A player must exist when the dash starts. The target is a copy of the position, so later
        // player movement does not steer the dash.
        targetPosition = MonoSingleton<GameSceneManager>.Instance.Player.transform.position;
    }

    public override void UpdateState(float deltaTime)
    {
        float distance = AIHelper.GetDistance(boss.transform.position, targetPosition);

        if (distance > playerDistance)
        {
            AIHelper.MoveTowards(boss.transform, targetPosition, deltaTime, moveSpeed);
            boss.CheckForFlip(targetPosition.x);
        }
        else
        {
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {
    }
}
