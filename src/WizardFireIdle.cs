/*
 * The fire phase's resting state: on entry the boss becomes unhittable, plays its fire idle loop
 * and turns creeper spawning on, staying until another call changes state.
 */
using UnityEngine;

[System.Serializable]
public class WizardFireIdle : State
{
    private CaptainWizard wizard;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        wizard = enemy as CaptainWizard;
        ToState = toState;
    }
    public override void DoBefore()
    {
        wizard.CanBeDamaged = false;
        wizard.AnimatorBase.PlayAnimation(WizardAnimator.FireIdle);
        wizard.spawner.ActivateSpawning();
    }

    public override void UpdateState(float deltaTime) { }
    public override void DoAfter() { }
}
