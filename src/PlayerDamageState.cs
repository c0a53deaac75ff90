/*
 * A short hit reaction: entry resets the timer and plays the damage animation, and once more than
 * _damageDuration seconds (0.3 by default) have passed it hands control back to PlayerMoveState.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayerDamageState : State
{
	private Player _player;						// reference to entity, which is used in this state.
	private float _timer;
	public float _damageDuration = 0.3f;
	
	#region IState implementation
	
	public void Init(StateMachine fsm, Entity entity)
	{
		base.Init(fsm);

		_player = entity as Player;
	}
	
	public override void DoBefore()
	{
		_timer = 0;
		
		_player.PlayerAnimator.Damage();
	}

	public override void UpdateState(float deltaTime)
	{
		_timer += deltaTime;
		
		if(_timer > _damageDuration)
		{
			stateMachine.ChangeState<PlayerMoveState>();
		}
	}
	
	public override void DoAfter()
	{
		
	}
	
	#endregion
}
