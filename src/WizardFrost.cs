/*
 * The frost attack. Init creates a camera frost overlay from a Resources prefab and wires the
 * barrel manager. DoBefore drops barrels and starts the frost creeping, and after frozenTime
 * seconds the state moves to ToState, clearing barrels and frost on exit. The animation's START
 * event turns on the blizzard and creeper spawning.
 */
using UnityEngine;

[System.Serializable]
public class WizardFrost : State
{
    public float frozenTime = 4.0f;
    public ParticleSystem blizzard;
    public WizardBarrelManager barrelManager;

    private CaptainWizard wizard;
    private CameraFreeze freeze;
    private float timer;

    public CameraFreeze CameraFreeze
    {
        get
        {
            return this.freeze;
        }
    }

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        wizard = enemy as CaptainWizard;
        ToState = toState;

        barrelManager.Init(wizard);

        // Each Init instantiates a new overlay object, and the CameraFreeze advances only while
        // the boss is in this state.
        this.freeze = AddFreezeComponent();
        freeze.Init(wizard, this.frozenTime);
    }

    public override void DoBefore()
    {
		wizard.AnimatorBase.PlayAnimation(WizardAnimator.Frost);
		barrelManager.DropBarrels();
        freeze.Frost();
        // The timer restarts on each entry.
        timer = 0;
    }

    public override void UpdateState(float deltaTime)
    {
        timer += deltaTime;
        if (timer > frozenTime)
        {
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {
        barrelManager.DisableBarrels();
        freeze.DisableFrost();
    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        if (aEvent == AnimationEvents.START)
        {
            blizzard.gameObject.SetActive(true);
            wizard.spawner.ActivateSpawning();
        }
    }

    private CameraFreeze AddFreezeComponent()
    {
        var load = Resources.Load<GameObject>("Prefabs/Game/Boss/Ice_Freeze");
        var sceneObject = GameObject.Instantiate(load);
        var myFreeze = sceneObject.GetComponent<CameraFreeze>();
        return myFreeze;
    }
}
