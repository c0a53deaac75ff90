/*
 * Plays a three-phase knockback driven by one timer that is reset at each phase change. The player
 * is pushed sideways for knockBackDuration, lies down for stayDownDuration, then gets up for
 * getUpduration before PlayerMoveState takes over.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayerKnockBack : State
{
	private Player player;
	private Vector3 dir;
	private FallStates states;

	private bool nextState;

	private float timer;
	private float knockbackSpeed = 30;
	private float knockBackDuration = 0.2f;
	private float stayDownDuration = 0.3f;
	private float getUpduration = 0.5f;

	enum FallStates
	{
		KNOCKBACK,
		FALL,
		STANDUP,
	}

	#region IState implementation

	public void Init(StateMachine fsm, Entity entity)
	{
		base.Init(fsm);

		player = entity as Player;
	}

	public override void DoBefore()
	{		
		player.PlayerAnimator.SetTrigger("Knockback");

		timer = 0;

		states = FallStates.KNOCKBACK;
		nextState = false;
		// SetDirection maps left to right, so entry always pushes the player to the right.
		SetDirection(Vector3.left);
	}

	public override void UpdateState(float deltaTime)
	{
		timer += deltaTime;

		switch(states)
		{
		case FallStates.KNOCKBACK:

			if(timer < knockBackDuration)
			{
				// The target is recomputed each frame one unit along dir, so the player keeps
				// sliding for the whole phase rather than stopping at a fixed point.
				Vector3 temp = new Vector3(player.transform.position.x + dir.x, player.transform.position.y, player.transform.position.z);

				AIHelper.MoveTowards(player.transform, temp, deltaTime, knockbackSpeed);
				AIHelper.CheckBorders(player.transform);

				// nextState keeps the Fall trigger to a single firing, halfway through the push
				// (after 0.1 s with the default 0.2 s).
				if(timer > knockBackDuration*0.5f && !nextState)
				{
					nextState = true;
					player.PlayerAnimator.SetTrigger("Fall");
				}
			}
			else
			{
				timer = 0;
				states = FallStates.FALL;
			}
			break;

		case FallStates.FALL:

			if(timer > stayDownDuration)
			{
				timer = 0;
				states = FallStates.STANDUP;
				player.PlayerAnimator.SetTrigger("Getup");
			}

			break;
		case FallStates.STANDUP:

			if(timer > getUpduration)
			{
				stateMachine.ChangeState<PlayerMoveState>();
			}
			break;
		}
	}

	public override void DoAfter()
	{

	}
	#endregion

	public void SetDirection(Vector3 hitDirection)
	{
		if(hitDirection == Vector3.left)
		{
			dir = Vector3.right;
		}
		else
		{
			dir = Vector3.left;
		}
	}
}
