/// <summary>
/// The enemy stands stunned, its stun icon shown, for stunTime seconds.
/// </summary>
[System.Serializable]
public class StunState : State
{
    public float stunTime = 3f;

    private EnemyBase _enemyBase;
    private float timer;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        _enemyBase = enemy as EnemyBase;
        ToState = toState;
    }

    /// <summary>
    /// Resetting the timer gives each stun its full stunTime. The stun icon is shown only when the
    /// enemy has a UI.
    /// </summary>
    public override void DoBefore()
    {
        timer = 0f;
        _enemyBase.AnimatorBase.PlayAnimation("Idle");
        if (_enemyBase.enemyUI != null)
        {
            _enemyBase.enemyUI.ActivateStunImage(true);
        }
    }

    public override void UpdateState(float deltaTime)
    {
        timer += deltaTime;
        // The test is strict. With stunTime 3 and 1 s updates, the change comes on the fourth
        // update (timer 4).
        if (timer > stunTime)
        {
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {
        // Same null check as DoBefore, so enemies without a UI can still be stunned.
        if (_enemyBase.enemyUI != null)
        {
            _enemyBase.enemyUI.ActivateStunImage(false);
        }
    }
}
