/*
 * Plays a Dead animation while the player stays in play. Entry turns the player's colliders off
 * and makes it invisible, exit turns both back on, and the state never leaves by itself.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayerFakeDeathState : State
{
	Player player;
	PlayerColliders playerColliders;
	
	public PlayerColliders Colliders
	{
		get
		{
			return playerColliders;
		}
	}
	
	#region IState implementation
	
	public void Init(StateMachine fsm, Entity entity)
	{
		base.Init(fsm);

		player = entity as Player;
		// Found once under the player and initialised here, so Init must run before DoBefore uses
		// Colliders.
		playerColliders = player.GetComponentInChildren<PlayerColliders>();
		playerColliders.Init(player);
	}
	
	public override void DoBefore()
	{
		player.PlayerAnimator.SetTrigger("Dead");
		
		Colliders.ToggleColliders(false);
		
		player.PlayerIsInvisible(true);
	}
	
	public override void UpdateState(float deltaTime)
	{

	}
	
	public override void DoAfter()
	{
		Colliders.ToggleColliders(true);
		
		player.PlayerIsInvisible(false);
	}
	
	#endregion
}
