/*
 * Runs a timed dodge. On entry the player is made invisible, both hand weapons are hidden, a smoke
 * trail plays and an unused special weapon is paused through an event. Each frame, input still
 * steers and flips the player at moveSpeed. After _dodgeDuration seconds control returns to
 * PlayerMoveState, whose switch runs DoAfter, which undoes each of those steps.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayerDodgeState : State
{
	public ParticleSystem smokeTrail;

	Player _player;						// reference to entity, which is used in this state.
	private float _timer;

	public float moveSpeed = 5f;
	float _dodgeDuration = 0.5f;

	#region IState implementation

	public void Init(StateMachine fsm, Entity entity)
	{
		base.Init(fsm);

		_player = entity as Player;
	}

	public override void DoBefore()
	{
		_player.PlayerAnimator.SetTrigger("Dodge");
		// Clears any pending LeaveDodge trigger, such as one set by the previous DoAfter, before
		// this dodge plays.
		_player.PlayerAnimator.ResetTrigger("LeaveDodge");
		
		
		smokeTrail.Play();
		
		ShowWeapons(false);
		
		MissionDataLoader.CheckIfMissionIsCompleted("A3");
		
		_player.PlayerIsInvisible(true);
		
		_timer = 0;
		
		// The pause event goes out only for a present, unused special weapon, and DoAfter tests
		// the same condition to send the matching unpause, so the two checks must stay in step.
		if(_player.weaponManager.SpecialWeaponBehaviour != null && !_player.weaponManager.SpecialWeaponBehaviour.IsUsed)
		{
			Eve.TriggerEvent(new E_SpecialWeaponDodgePause(true));
		}
	}

	public override void UpdateState(float deltaTime)
	{
		_timer += deltaTime;
		
		_player.Input.UpdateMovement();
		_player.Input.UpdateInput();
		
		_player.CheckForFlip(_player.Input.xAxis);
		
		AIHelper.PlayerMove(_player.transform, _player.Input.xAxis, _player.Input.yAxis, deltaTime, moveSpeed);
		
		if(_timer > _dodgeDuration)
		{
			stateMachine.ChangeState<PlayerMoveState>();
		}
	}
	
	public override void DoAfter()
	{
		_player.PlayerAnimator.SetTrigger("LeaveDodge");
		
		_player.PlayerIsInvisible(false);
		
		smokeTrail.Stop();
		
		ShowWeapons(true);
		
		if(_player.weaponManager.SpecialWeaponBehaviour != null && !_player.weaponManager.SpecialWeaponBehaviour.IsUsed)
		{
			Eve.TriggerEvent(new E_SpecialWeaponDodgePause(false));
		}
	}

	public void ShowWeapons(bool state)
	{
		_player.weaponManager.leftHand.enabled = state;
		_player.weaponManager.rightHand.enabled = state;
		
		_player.weaponManager.leftHand.gameObject.SetActive(state);
		_player.weaponManager.rightHand.gameObject.SetActive(state);
	}
	
	#endregion
}
