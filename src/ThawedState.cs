/// <summary>
/// Thaw's Hammer's hit: the enemy stands frozen in ice for freezeTime seconds, then the ice
/// breaks.
/// </summary>
[System.Serializable]
public class ThawedState : State
{
    public float freezeTime = 3f;

    private EnemyBase _enemyBase;
    private float timer;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        _enemyBase = enemy as EnemyBase;
        ToState = toState;
    }

    public override void DoBefore()
    {
        // Resetting the timer on entry makes every new hit freeze for the full freezeTime again.
        timer = 0f;
        _enemyBase.AnimatorBase.PauseAnimation(true);
        _enemyBase.specialFX.SetThawActive(true);
    }

    public override void UpdateState(float deltaTime)
    {
        // The comparison is strict. With freezeTime 3 and steps of about 0.0167 s, the handover
        // comes on the first frame the total passes 3.
        timer += deltaTime;
        if (timer > freezeTime)
        {
            ChangeState(ToState);
        }
    }

    /// <summary>
    /// This runs on every change out of the state, so the animation resumes and the ice breaks even
    /// when the freeze is cut short.
    /// </summary>
    public override void DoAfter()
    {
        _enemyBase.AnimatorBase.PauseAnimation(false);
        _enemyBase.specialFX.BreakIce();
        _enemyBase.specialFX.SetThawActive(false);
    }
}
