/*
 * The wizard's vulnerable break after a freeze. It shows a bottom-right warning counting down
 * defrostDuration seconds and keeps the boss hittable. Then it returns to frost in phases 2 and 4
 * or goes to SecondState otherwise, hiding the warning and closing the hit window on exit.
 */
using UnityEngine;

[System.Serializable]
public class WizardDefrost : State
{
    public float defrostDuration = 5.0f;

    private CaptainWizard wizard;

    private float timer;
    private string SecondState;

    public void Init(StateMachine fsm, Entity enemy, string toState, string secondState)
    {
        // ToState is set here rather than through the base Init.
        base.Init(fsm);
        wizard = enemy as CaptainWizard;
        ToState = toState;

        SecondState = secondState;
    }

    public override void DoBefore()
    {
        wizard.warning.ActivateAnim(false, WarningSignPosition.BOTTOM_RIGHT);

        wizard.AnimatorBase.PlayAnimation(WizardAnimator.Defrost);
        timer = defrostDuration;
        wizard.CanBeDamaged = true;
    }

    public override void UpdateState(float deltaTime)
    {
        timer -= deltaTime;
        wizard.warning.UpdateTimer(timer);

        if (timer < 0.0f)
        {
            if (wizard.CurrentPhase == BossBase.BossPhases.PHASE_2 || wizard.CurrentPhase == BossBase.BossPhases.PHASE_4)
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
        wizard.warning.DeactivateAnim();
        wizard.CanBeDamaged = false;
    }
}
