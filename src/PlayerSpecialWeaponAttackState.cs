/*
 * Runs an attack with the equipped special weapon, notifying its behaviour at start, on each
 * ATTACK animation event and at end. buttonDepedant picks one of two ways to finish. In the timed
 * mode the attack starts from the behaviour's own timer and ends after AttackDuration. In the held
 * mode it ends as soon as the attack button is no longer pressed. A missing behaviour during the
 * attack sends the state straight back to PlayerMoveState.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayerSpecialWeaponAttackState : State
{
	Player _player;						// reference to entity, which is used in this state.
	Animator weaponAnimator;

	float timer;
	float lastWeaponAttackDuration;

	#region IState implementation

	public void Init(StateMachine fsm, Entity entity)
	{
		base.Init(fsm);

		_player = entity as Player;
	}

	public override void DoBefore()
	{
		// The duration is read once on entry, so later changes to AttackDuration do not affect
		// this attack.
		lastWeaponAttackDuration = _player.weaponManager.SpecialWeaponBehaviour.AttackDuration;
		
		_player.weaponManager.SpecialWeaponBehaviour.OnSpecialWeaponStateStart();
		if(!_player.weaponManager.SpecialWeaponBehaviour.skipAttackAnimation)
		{
			_player.PlayerAnimator.WeaponAttack(_player.weaponManager.CurrentWeapon.weaponType, _player.combat.Combo.ComboCountForAnimation);
		}


		if(!_player.weaponManager.SpecialWeaponBehaviour.buttonDepedant)
		{
			// Starting from the behaviour's timer shortens what is left: with timer 0.2 and
			// AttackDuration 0.5 the state exits after about 0.3 s more.
			timer = _player.weaponManager.SpecialWeaponBehaviour.timer;			
		}
		else
		{
			timer = 0;
		}
	}

	public override void UpdateState(float deltaTime)
	{
		if(_player.weaponManager.SpecialWeaponBehaviour != null)
		{
			if(!_player.weaponManager.SpecialWeaponBehaviour.buttonDepedant)
			{
				timer += deltaTime;
				
				if(timer > lastWeaponAttackDuration)
				{
					stateMachine.ChangeState<PlayerMoveState>();
				}	
			}
			else
			{
				_player.Input.UpdateInput();
				
				if(_player.Input.AttackButtonPressed)
				{
					if(timer > lastWeaponAttackDuration)
					{
						stateMachine.ChangeState<PlayerMoveState>();
					}
				}
				else
				{
					stateMachine.ChangeState<PlayerMoveState>();
				}
			}
			
			_player.CheckForFlip(_player.Input.xAxis);
		}
		else
		{
			stateMachine.ChangeState<PlayerMoveState>();
		}
	}

	public override void DoAfter()
	{
		if(_player.weaponManager.SpecialWeaponBehaviour != null)
		{
			_player.weaponManager.SpecialWeaponBehaviour.OnSpecialWeaponStateEnd();
		}
	}

	public override void OnAnimationTrigger(AnimationEvents aEvent)
	{
		base.OnAnimationTrigger(aEvent);
		
		if(aEvent == AnimationEvents.ATTACK)
		{
			if(_player.weaponManager.SpecialWeaponBehaviour != null)
			{
				_player.weaponManager.SpecialWeaponBehaviour.OnSpecialWeaponAttack();
			}
		}
	}
	#endregion
}
