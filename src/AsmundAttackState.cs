/*
 * Asmund's melee attack state. Entering fires the Attack animator trigger. Animation events light
 * the attack effect and deliver the melee hit. After _attackDuration seconds the machine moves to
 * AsmundMoveState, and the effect is hidden on the way out.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AsmundAttackState : State
{
    public float _attackDuration = 0.5f;

    private Asmund _player;
    private float _timer;

    public AsmundAttackState()
    {

    }

    public void Init(StateMachine fsm, Entity entity)
    {
        this.Init(fsm);

        // The cast throws if the entity is not an Asmund, so this state only fits that entity.
        _player = (Asmund)entity;
    }

    public override void DoBefore()
    {
        _player.AsmundAnimator.SetTrigger("Attack");
        _timer = 0;
    }

    public override void UpdateState(float deltaTime)
    {
        _timer += deltaTime;

        if (_timer > _attackDuration)
        {
            stateMachine.ChangeState<AsmundMoveState>();
        }
    }

    public override void DoAfter()
    {
        // GHOST_FX may have lit the effect, and nothing else in this state switches it off.
        _player.AsmundAnimator.attackFX.SetActive(false);
    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        base.OnAnimationTrigger(aEvent);

        if (aEvent == AnimationEvents.GHOST_FX)
        {
            _player.AsmundAnimator.attackFX.SetActive(true);
        }

        switch (aEvent)
        {
            case AnimationEvents.ATTACK:
                _player.combat.MeleeAttack();
                break;
        }
    }
}
