using UnityEngine;
using System;

/// <summary>
/// Asmund's default state: the ghost flies by the stick and swings its axe on the attack button.
/// </summary>
[Serializable]
public class AsmundMoveState : State
{
    public float moveSpeed = 9f;

    private Asmund _player;

    public void Init(StateMachine fsm, Entity entity)
    {
        base.Init(fsm);
        _player = (Asmund)entity;
    }

    public override void DoBefore()
    {
        _player.AsmundAnimator.UpdateAnimator(0);
    }

    public override void UpdateState(float deltaTime)
    {
        float x = InputController.GetAxis(ControllerHandler.currentController.Horizontal);
        float y = InputController.GetAxis(ControllerHandler.currentController.Vertical);

        _player.CheckForFlip(x);
        AIHelper.PlayerMove(_player.transform, x, y, deltaTime, moveSpeed);

        if (InputController.GetButtonDown(ControllerHandler.currentController.Attack))
        {
            stateMachine.ChangeState<AsmundAttackState>();
        }
    }
}
