/*
 * A timed throw-away. Entry plays the ThrowWeapon animation, and the ATTACK animation event calls
 * UnuseWeapon(true) when a weapon is equipped. 0.45 s after entry the state returns to
 * PlayerMoveState whether or not that event arrived.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayerThrowWeaponState : State
{
	Player _player;						// reference to entity, which is used in this state.
	private float _timer;
	private float _attackDuration = 0.45f;

	#region IState implementation

	public void Init(StateMachine fsm, Entity entity)
	{
		base.Init(fsm);

		_player = entity as Player;
	}

	public override void DoBefore()
	{	
		_player.PlayerAnimator.SetTrigger("ThrowWeapon");
		
		_timer = 0;
	}

	public override void UpdateState(float deltaTime)
	{
		_timer += deltaTime;

		if(_timer > _attackDuration)
		{
			stateMachine.ChangeState<PlayerMoveState>();
		}
	}
	
	public override void DoAfter()
	{
		
	}

	public override void OnAnimationTrigger(AnimationEvents aEvent)
	{
		base.OnAnimationTrigger(aEvent);
		
		if(aEvent == AnimationEvents.ATTACK)
		{
			if(_player.weaponManager.CurrentWeapon != null)
			{
				_player.weaponManager.UnuseWeapon(true);
			}
		}
	}
	#endregion
}
