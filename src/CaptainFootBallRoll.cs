/*
 * Roll attack for the football boss. The boss moves along a diagonal at rollSpeed with its damage
 * collider active. Near an edge of the player bounds, inset by xOffset or yOffset, it reverses one
 * axis and counts one roll. After numberOfRolls it goes to ToState. The direction is kept between
 * visits, so each roll starts on the last heading.
 */
using System;
using UnityEngine;

[Serializable]
public class CaptainFootBallRoll : State
{
    public float rollSpeed = 30;
    public int numberOfRolls = 5;
    public float xOffset;
    public float yOffset;

    private CaptainFootball boss;

    private int rollCounter = 0;

    /// <summary>
    /// The first roll heads right and up, and the x sign decides the starting animation.
    /// </summary>
    private Vector3 direction = new Vector3(1, 1);

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        boss = enemy as CaptainFootball;

        ToState = toState;
    }

    public override void DoBefore()
    {
        rollCounter = 0;
        ChangeAnimation(direction.x);
        boss.attack.gameObject.SetActive(true);
    }

    public override void UpdateState(float deltaTime)
    {
        if (rollCounter < numberOfRolls)
        {
            AIHelper.MoveTowards(boss.transform, boss.transform.position + direction, deltaTime, rollSpeed);
            // Because of the else-if chain, only one edge is handled per frame. At a corner, x
            // flips first and y flips on a later frame, each adding one roll.
            if (boss.transform.position.x >= MonoSingleton<GameSceneManager>.Instance.ActiveArea.PlayerBounds.max.x - xOffset)
            {
                direction.x = -1;
                rollCounter++;
                // Only horizontal reversals switch between the left and right roll animations;
                // vertical ones keep the current clip.
                ChangeAnimation(direction.x);
            }
            else if (boss.transform.position.x <= MonoSingleton<GameSceneManager>.Instance.ActiveArea.PlayerBounds.min.x + xOffset)
            {
                direction.x = 1;
                rollCounter++;
                ChangeAnimation(direction.x);
            }
            else if (boss.transform.position.y >= MonoSingleton<GameSceneManager>.Instance.ActiveArea.PlayerBounds.max.y - yOffset)
            {
                direction.y = -1;
                rollCounter++;
            }
            else if (boss.transform.position.y <= MonoSingleton<GameSceneManager>.Instance.ActiveArea.PlayerBounds.min.y + yOffset)
            {
                direction.y = 1;
                rollCounter++;
            }
        }
        else
        {
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {
        boss.attack.gameObject.SetActive(false);
    }

    private void ChangeAnimation(float x)
    {
        if (x > 0)
        {
            boss.AnimatorBase.PlayAnimation(CaptainFootballAnimator.RollRight);
        }
        else
        {
            boss.AnimatorBase.PlayAnimation(CaptainFootballAnimator.RollLeft);
        }
    }
}
