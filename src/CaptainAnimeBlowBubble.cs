/*
 * Immune phase for the Capt.Anime boss: it plays the bubble animation and leaves for ToState only
 * on the STOP animation event. UpdateState does nothing, so that event is the only exit, and
 * DoAfter makes the boss hittable again.
 */
using System;

[Serializable]
public class CaptainAnimeBlowBubble : State
{
    private CaptainSailorMoon boss;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm, toState);

        boss = enemy as CaptainSailorMoon;
    }

    public override void DoBefore()
    {
        boss.CanBeDamaged = false;
        boss.AnimatorBase.PlayAnimation(CaptainAnimeAnimator.Bubble);
    }

    public override void UpdateState(float deltaTime)
    {
    }

    public override void DoAfter()
    {
        boss.CanBeDamaged = true;
    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        switch (aEvent)
        {
            case AnimationEvents.STOP:
                ChangeState(ToState);
                break;
        }
    }
}
