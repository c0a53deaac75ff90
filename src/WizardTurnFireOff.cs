/*
 * The window after the comic lands, with the wizard already made hittable by ComicOnFire. A
 * bottom-right warning counts down idleTime seconds, and the animation's START event restarts
 * creeper spawning and puts out the comic's fire. When time runs out it returns to ToState in
 * phases 1 and 3 or goes to SecondState otherwise, closing the hit window.
 */
using UnityEngine;

[System.Serializable]
public class WizardTurnFireOff : State
{
    private CaptainWizard wizard;
    private float _timer;
    public float idleTime = 4.0f;
    private string SecondState;

    public void Init(StateMachine fsm, Entity enemy, string toState, string secondState)
    {
        base.Init(fsm);
        wizard = enemy as CaptainWizard;
        ToState = toState;
        SecondState = secondState;
    }

    public override void DoBefore()
    {
        wizard.warning.ActivateAnim(false, WarningSignPosition.BOTTOM_RIGHT);
        wizard.AnimatorBase.PlayAnimation(WizardAnimator.OMG);
        _timer = idleTime;
    }

    public override void UpdateState(float deltaTime)
    {
        _timer -= deltaTime;
        wizard.warning.UpdateTimer(_timer);

        // With idleTime 4, the switch comes on the first frame after 4 seconds.
        if (_timer < 0.0f)
        {
            if (wizard.CurrentPhase == BossBase.BossPhases.PHASE_1 || wizard.CurrentPhase == BossBase.BossPhases.PHASE_3)
            {
                ChangeState(ToState);
            }
            else
            {
                ChangeState(SecondState);
            }
        }
    }

    public override void DoAfter()
    {
        wizard.CanBeDamaged = false;
        wizard.warning.DeactivateAnim();
    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        if (aEvent == AnimationEvents.START)
        {
            wizard.spawner.ComicFireIsOff();
        }
    }
}
