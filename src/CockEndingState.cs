/*
 * Final state of the summoned cock: on entry it plays the final shout, stuns enemies, and aims 20
 * units past whichever edge of the active area's player bounds is nearer. A coroutine on the
 * GiantCock waits two seconds, turns him toward that edge, then lets UpdateState walk him there at
 * moveSpeed; within 1 unit it raises the event that disables the cock.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

#pragma warning disable 0649
[System.Serializable]
public class CockEndingState : State
{
	#region Public Data Members
	public float moveSpeed = 10;
	#endregion

	#region Private Data Members
	private GiantCock _player;
	private Vector3 _targetPosition;
	/// <summary>
	/// Sign of the walk, +1 toward max x and -1 toward min x, passed to CheckForFlip.
	/// </summary>
	private int _direction = 1;
	private bool _finishedShouting;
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
		_player.Animator.FinalShout();
		_player.combat.StunShout(10f, false);

		// Get the distance of the player from transitioning to new area
		float distanceFromRight = Mathf.Abs (_player.transform.position.x - GameSceneManager.Instance.ActiveArea.PlayerBounds.max.x);
		float distanceFromLeft = Mathf.Abs (_player.transform.position.x - GameSceneManager.Instance.ActiveArea.PlayerBounds.min.x);

		// Get the closest one to the player
		if (distanceFromRight <= distanceFromLeft) {
			_targetPosition = new Vector3(GameSceneManager.Instance.ActiveArea.PlayerBounds.max.x + 20f, _player.transform.position.y, _player.transform.position.z);
			_direction = 1;
		} else {
			_targetPosition = new Vector3(GameSceneManager.Instance.ActiveArea.PlayerBounds.min.x - 20f, _player.transform.position.y, _player.transform.position.z);
			_direction = -1;
		}

		_finishedShouting = false;
		_player.StartCoroutine(WalkAway());
	}

	public override void UpdateState(float deltaTime)
	{
		if (_finishedShouting) {
			AIHelper.MoveTowards(_player.transform, _targetPosition, deltaTime, moveSpeed);
			float distance = Vector3.Distance(_player.transform.position, _targetPosition);
			if (distance <= 1f) {
				// Cleared so the disable event fires once rather than on every later frame.
				_finishedShouting = false;
				Eve.TriggerEvent(new E_TransformToBeastMode(OBROTRAState.DISABLE_COCK));
			}
		}
	}

	public override void DoAfter()
	{

	}
	#endregion

	IEnumerator WalkAway()
	{
		yield return new WaitForSeconds(2f);
		_player.CheckForFlip(_direction);
		_finishedShouting = true;
	}
}
