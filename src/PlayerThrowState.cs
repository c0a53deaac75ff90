/*
 * Throws the current weapon from the left hand. Entry enables the left hand and plays ThrowWeapon.
 * The ATTACK animation event launches a pooled throwing weapon, and 0.45 s after entry the state
 * returns to PlayerMoveState.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayerThrowState : State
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
		_player.weaponManager.leftHand.enabled = true;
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
		_player.weaponManager.leftHand.enabled = true;
	}

	public override void OnAnimationTrigger(AnimationEvents aEvent)
	{
		base.OnAnimationTrigger(aEvent);
		
		if(aEvent == AnimationEvents.ATTACK)
		{
			if(_player.weaponManager.CurrentWeapon != null)
			{
				ThrowWeapon(_player.weaponManager.CurrentWeapon);			
			}
		}
	}
	
	void ThrowWeapon(WeaponItem weaponData)
	{
		ThrowingWeapon throwingWeapon = _player.weaponManager.WeaponPool.GetThrowableWeapon(weaponData.weaponName);
		
		
		// If the pool hands back the instance still parented to the left hand, a second one is
		// requested so the launched weapon is not the one being held.
		if(throwingWeapon.transform.parent == _player.weaponManager.leftHand.transform)
		{
			throwingWeapon = _player.weaponManager.WeaponPool.GetThrowableWeapon(weaponData.weaponName);
		}

		throwingWeapon.ThrowWeapon(_player.Direction, _player.weaponManager.leftHand.transform.position, _player.transform.position);

		// Turns the left hand off after the launch; DoAfter turns it back on when the state ends.
		_player.weaponManager.leftHand.enabled = false;
	}

	#endregion
}
