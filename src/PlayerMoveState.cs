using UnityEngine;
using System;

/// <summary>
/// The player's default state: walks by the stick, faces the way it is pushed and reads the
/// buttons. The walking speed follows the equipped weapon.
/// </summary>
[Serializable]
public class PlayerMoveState : State
{
    public float moveSpeed = 8f;

    Player _player;
    private float baseSpeed;
    private float speedModifier = 1f;

    public void Init(StateMachine fsm, Entity entity)
    {
        base.Init(fsm);

        _player = entity as Player;
        baseSpeed = moveSpeed;
    }

    public override void UpdateState(float deltaTime)
    {
        _player.Input.UpdateMovement();
        _player.Input.UpdateInput();

        _player.CheckForFlip(_player.Input.xAxis);

        AIHelper.PlayerMove(_player.transform, _player.Input.xAxis, _player.Input.yAxis, deltaTime, moveSpeed * speedModifier);
        _player.PlayerAnimator.UpdateMovement(moveSpeed);
    }

    /// <summary>
    /// A weapon's moveSpeed is a percentage on the bare-handed speed (-20 walks at 80%); no
    /// weapon walks at the bare-handed speed.
    /// </summary>
    public void SetMovingSpeed(WeaponItem weapon)
    {
        moveSpeed = weapon == null ? baseSpeed : AIHelper.IncreaseDamage(baseSpeed, weapon.moveSpeed);
    }

    /// <summary>
    /// Scales every speed, so 0.5 walks at half speed.
    /// </summary>
    public void SetSpeedModifier(float modifier)
    {
        speedModifier = modifier;
    }
}
