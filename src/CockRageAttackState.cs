/*
 * A longer attack state: entry fires "Attack2" and resets a timer, MELEE_ATTACK animation events
 * deal melee hits, COCK_SHOUT events stun all enemies, and after more than 2.5 seconds control
 * returns to CockMoveState.
 */
using System;
using UnityEngine;

#pragma warning disable 0649
[System.Serializable]
public class CockRageAttackState : State
{
	#region Public Data Members
	#endregion

	#region Private Data Members
	private float _timer;
	private float _attackDuration = 2.5f;

	private GiantCock _player;

	#endregion

	#region Public Member Functions

	public void Init( StateMachine fsm, Entity entity)
	{
		base.Init( fsm);
		_player = entity as GiantCock;
	}

	#endregion

	#region State Overrides

	public override void DoBefore()
	{
		_player.Animator.SetTrigger ("Attack2");
		_timer = 0;
	}
	                        
	public override void UpdateState( float deltaTime)
	{
		_timer += deltaTime;

		if (_timer > _attackDuration) {
			stateMachine.ChangeState<CockMoveState>();
		}             
	}

	public override void DoAfter()
	{

	}

	public override void OnAnimationTrigger(AnimationEvents aEvent)
	{
		base.OnAnimationTrigger(aEvent);

		if (aEvent == AnimationEvents.MELEE_ATTACK) {
			_player.combat.MeleeAttack ();
		}
		if (aEvent == AnimationEvents.COCK_SHOUT) {
			// Stun lands at once; the fear pass follows three seconds later.
			_player.combat.StunShout (3f, true);
		}
	}

	#endregion   
}
