/*
 * A short melee state for the summoned cock: entering fires the "Attack" trigger and resets a
 * timer, a MELEE_ATTACK animation event deals the hit through the combat component, and once more
 * than 0.3 seconds pass it returns to CockMoveState.
 */
using System;
using UnityEngine;

#pragma warning disable 0649
[System.Serializable]
public class CockAttackState : State
{
	#region Public Data Members
	#endregion

	#region Private Data Members
	private float _timer;
	private float _attackDuration = .3f;

	private GiantCock _player;

	#endregion

	#region Public Member Functions

	public void Init( StateMachine fsm, Entity entity)
	{
		base.Init( fsm);
		// The cast leaves _player null unless the entity is a GiantCock, and every override
		// dereferences it.
		_player = entity as GiantCock;
	}

	#endregion

	#region State Overrides

	public override void DoBefore()
	{
		_player.Animator.SetTrigger ("Attack");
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
	}

	#endregion   
}
