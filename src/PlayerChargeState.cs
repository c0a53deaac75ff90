/*
 * Player state for the charge. On entry it triggers the Charge animation, resets its timer and
 * calls PlayerIsInvisible(true), which DoAfter undoes on exit. After more than two seconds it
 * returns to moving, and the animation's ATTACK event fires the charge attack.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PlayerChargeState : State {

    Player _player;
    float _timer;
    float _chargeDuration = 2f;

    public void Init(StateMachine fsm, Entity entity)
    {
        base.Init(fsm);

        _player = entity as Player;
    }

    public override void DoBefore()
    {
        _player.PlayerAnimator.SetTrigger("Charge");
        _timer = 0f;
		_player.PlayerIsInvisible(true);
    }

    public override void UpdateState(float deltaTime)
    {
        _timer += deltaTime;
        if (_timer > _chargeDuration)
        {
            stateMachine.ChangeState<PlayerMoveState>();
        }
    }

    public override void DoAfter()
    {
		_player.PlayerIsInvisible(false);
    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        base.OnAnimationTrigger(aEvent);

        if (aEvent == AnimationEvents.ATTACK)
        {
            _player.combat.ChargeAttack();
        }
    }
}
