/*
 * Plays the Getup animation and returns to PlayerMoveState once stateDuration (0.5 s) has passed,
 * measured against Time.time at entry rather than by summing the deltaTime passed to UpdateState.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayerRessurectionState : State
{
	private Player player;

	float timerValue;

	float stateDuration = 0.5f;

	#region IState implementation

	public void Init(StateMachine fsm, Entity entity)
	{
		base.Init(fsm);

		player = entity as Player;
	}

	public override void DoBefore()
	{
		player.PlayerAnimator.SetTrigger("Getup");

		timerValue = Time.time;
	}

	public override void UpdateState(float deltaTime)
	{
		if(Time.time - timerValue > stateDuration)
		{
			stateMachine.ChangeState<PlayerMoveState>();
		}
	}

	public override void DoAfter()
	{

	}
	#endregion
}
