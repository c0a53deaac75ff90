/*
 * Bounce attack for the football boss. It moves toward random points inside the camera bounds,
 * counting one bounce each time it arrives, and keeps the boss collider off the whole time.
 * Movement happens only between the animation's START and STOP events, and ATTACK and ATTACK_END
 * switch the damage collider on and off. After numberOfBounces arrivals it waits for a STOP before
 * going to ToState.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class CaptainFootBallBounce : State
{
    public int numberOfBounces = 5;
    public float bounceMoveSpeed = 10;

    private CaptainFootball boss;
    private Vector2 _targetPosition;
    private int bounceCounter = 0;
    /// <summary>
    /// Set only by animation events and not reset in DoBefore, so it carries its last value into
    /// the next visit.
    /// </summary>
    private bool move;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm, toState);

        boss = enemy as CaptainFootball;
    }

    public override void DoBefore()
    {
        bounceCounter = 0;
        // The boss collider is off while bouncing, and DoAfter turns it back on.
        boss.CircleCollider.enabled = false;
        _targetPosition = AIHelper.GenerateNewPointInCameraBounds();

        boss.AnimatorBase.PlayAnimation(CaptainFootballAnimator.Bounce);
    }

    public override void UpdateState(float deltaTime)
    {
        float distance = AIHelper.GetDistance(boss.transform.position, _targetPosition);

        if (bounceCounter < numberOfBounces)
        {
            // Coming within 0.1 units counts as arriving. Example with numberOfBounces = 5: the
            // fifth arrival raises the counter to 5 and no new movement follows.
            if (distance > 0.1f)
            {
                if (move)
                {
                    AIHelper.MoveTowards(boss.transform, _targetPosition, deltaTime, bounceMoveSpeed);
                }
            }
            else
            {
                bounceCounter++;
                _targetPosition = AIHelper.GenerateNewPointInCameraBounds();
            }
        }
        else
        {
            // Waiting for move to be false lets the current bounce animation reach its STOP before
            // the state exits.
            if (!move)
            {
                ChangeState(ToState);
            }
        }
    }

    public override void DoAfter()
    {
        // This hides the damage collider if the state is left between ATTACK and ATTACK_END, for
        // example when a phase change forces another state.
        if (boss.attack.gameObject.activeSelf)
        {
            boss.attack.gameObject.SetActive(false);
        }

        boss.CircleCollider.enabled = true;
    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        switch (aEvent)
        {
            case AnimationEvents.START:
                move = true;
                break;

            case AnimationEvents.STOP:
                move = false;
                break;
            
            case AnimationEvents.ATTACK:
                boss.attack.gameObject.SetActive(true);
                break;
            
            case AnimationEvents.ATTACK_END:
                boss.attack.gameObject.SetActive(false);
                break;
        }
    }
}
