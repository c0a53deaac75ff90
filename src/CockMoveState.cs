using UnityEngine;
using System;

/// <summary>
/// The giant cock's default state: walks by the stick and reads the attack button.
/// </summary>
[Serializable]
public class CockMoveState : State
{
    public float moveSpeed = 10f;

    GiantCock _player;

    public void Init(StateMachine fsm, Entity entity)
    {
        base.Init(fsm);

        _player = entity as GiantCock;
    }

    public override void UpdateState(float deltaTime)
    {
        _player.Input.UpdateMovement();
        _player.Input.UpdateInput();

        AIHelper.PlayerMove(_player.transform, _player.Input.xAxis, _player.Input.yAxis, deltaTime, moveSpeed);
        _player.Animator.UpdateAnimator();
    }
}
