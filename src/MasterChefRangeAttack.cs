using System;

/// <summary>
/// The chef's shot: the attack animation's ATTACK event switches on the shot's hitbox in front of
/// him (shoot), which hurts the player once if he is level with the chef. The state ends on
/// ATTACK_END or after attackDuration, whichever comes first.
/// </summary>
[Serializable]
public class MasterChefRangeAttack : State
{
    public MasterChefShootCollider shoot;
    public float attackDuration = 1.5f;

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
        timer = 0f;
        _enemyBase.AnimatorBase.PlayAnimation("Range Attack");
    }

    public override void UpdateState(float deltaTime)
    {
        timer += deltaTime;
        if (timer > attackDuration)
        {
            ChangeState(ToState);
        }
    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        switch (aEvent)
        {
            case AnimationEvents.ATTACK:
                shoot.EnableCollider();
                break;
            case AnimationEvents.ATTACK_END:
                ChangeState(ToState);
                break;
        }
    }
}
