/*
 * Player state for one attack swing. On entry it plays the attack animation for the current combo
 * count, and it returns to moving on the ATTACK_END animation event or after more than one second.
 * The ATTACK event deals the hit: a charge attack when the combo count equals the combo's maximum,
 * otherwise a normal melee attack.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PlayerAttackState : State {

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
        _player.PlayerAnimator.Attack(_player.combat.Combo.ComboCountForAnimation);
    }

    public override void UpdateState(float deltaTime)
    {
        timer += deltaTime;
        // Strictly greater. With 0.25 s frames the switch comes on the fifth update (1.25 > 1), so
        // the state still ends if ATTACK_END never fires.
        if (timer > animationFinished)
        {
            stateMachine.ChangeState<PlayerMoveState>();
        }

		_player.Input.UpdateInput();
        _player.CheckForFlip(_player.Input.xAxis);
    }

    public override void DoAfter()
    {

    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        base.OnAnimationTrigger(aEvent);

        switch(aEvent)
        {
            case AnimationEvents.ATTACK:
                if (_player.combat.Combo.ComboCountForAnimation == _player.combat.Combo.MaxHitCombo)
                {
		            _player.combat.ChargeAttack();
                }
                else
                {
                    _player.combat.MeleeAttack(DamageType.NORMAL);
                }
                break;
            case AnimationEvents.ATTACK_END:
                stateMachine.ChangeState<PlayerMoveState>();
                break;
        }
    }
}
