using UnityEngine;
using System;

/// <summary>
/// The flip kick out of a dodge: one hit on the ATTACK event, back to moving on ATTACK_END or
/// after animationFinished seconds.
/// </summary>
[Serializable]
public class PlayerDodgeAttackState : State
{
    /// <summary>
    /// Fallback timeout in seconds in case ATTACK_END never fires.
    /// </summary>
    const float animationFinished = 1f;

    Player _player;
    float timer;

    public void Init(StateMachine fsm, Entity entity)
    {
        base.Init(fsm);

        _player = entity as Player;
    }

    public override void DoBefore()
    {
        timer = 0f;
        _player.PlayerAnimator.SetTrigger(PlayerAnimator.DodgeAttack);
    }

    public override void UpdateState(float deltaTime)
    {
        timer += deltaTime;
        if (timer > animationFinished)
        {
            stateMachine.ChangeState<PlayerMoveState>();
        }
    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        switch (aEvent)
        {
            case AnimationEvents.ATTACK:
                _player.combat.MeleeAttack(DamageType.FLIP_KICK);
                break;
            case AnimationEvents.ATTACK_END:
                stateMachine.ChangeState<PlayerMoveState>();
                break;
        }
    }
}
