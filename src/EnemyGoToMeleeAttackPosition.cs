/*
 * Walks an enemy into melee range of the player while keeping it inside the camera area. Each
 * update recomputes borders 3 units in from the camera's Min and Max X. Between them, the enemy
 * closes in when farther than distanceForAttack. When closer than minDistance, it backs off to
 * distanceForAttack on its own side of the player. When more than 2.5 apart on Y it lines up
 * vertically, and otherwise it hands off to ToState. Outside the borders it walks toward the
 * player.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyGoToMeleeAttackPosition : State
{
	public float moveSpeed = 6f;

	public float distanceForAttack = 3.5f;

	public float minDistance = 3f;

	private float areaOffset = 3f;

	private EnemyBase _enemyBase;

	private Vector3 enemyPosition;

	private Vector3 playerPosition;

	private Vector3 leftCameraBorder;

	private Vector3 rightCameraBorder;

	public void Init(StateMachine fsm, Entity enemy, string toState)
	{
		base.Init(fsm);
		_enemyBase = enemy as EnemyBase;
		ToState = toState;
	}

	public override void DoBefore()
	{
		float distance = AIHelper.GetDistance(_enemyBase.transform.position, MonoSingleton<GameSceneManager>.Instance.Player.transform.position);
		if (distance > distanceForAttack)
		{
			_enemyBase.AnimatorBase.PlayAnimation("Walk");
		}
	}

	public override void UpdateState(float deltaTime)
	{
		enemyPosition = _enemyBase.transform.position;
		playerPosition = MonoSingleton<GameSceneManager>.Instance.Player.transform.position;
		leftCameraBorder = new Vector3(MonoSingleton<GameSceneManager>.Instance.CamFollow.Min.x + areaOffset, enemyPosition.y, enemyPosition.z);
		rightCameraBorder = new Vector3(MonoSingleton<GameSceneManager>.Instance.CamFollow.Max.x - areaOffset, enemyPosition.y, enemyPosition.z);
		if (enemyPosition.x > leftCameraBorder.x && enemyPosition.x < rightCameraBorder.x)
		{
			float distance = AIHelper.GetDistance(enemyPosition, playerPosition);
			if (distance > distanceForAttack)
			{
				AIHelper.MoveTowards(_enemyBase.transform, playerPosition, deltaTime, moveSpeed);
			}
			else if (distance < minDistance)
			{
				float distance2 = AIHelper.GetDistance(enemyPosition, leftCameraBorder);
				float distance3 = AIHelper.GetDistance(enemyPosition, rightCameraBorder);
				// Too close to the player and within minDistance of a border, there is no room to
				// back off, so the enemy stops repositioning and moves on to ToState.
				if (distance2 < minDistance || distance3 < minDistance)
				{
					ChangeState(ToState);
					return;
				}
				// Example: player at x 10 and enemy at x 12 give a target x of 13.5 with the
				// default 3.5.
				Vector2 end = playerPosition;
				if (playerPosition.x < enemyPosition.x)
				{
					end.x = playerPosition.x + distanceForAttack;
				}
				else
				{
					end.x = playerPosition.x - distanceForAttack;
				}
				AIHelper.MoveTowards(_enemyBase.transform, end, deltaTime, moveSpeed);
			}
			else if (!AIHelper.CheckYAxis(enemyPosition, playerPosition, 2.5f))
			{
				Vector3 v = new Vector3(enemyPosition.x, playerPosition.y);
				AIHelper.MoveTowards(_enemyBase.transform, v, deltaTime, moveSpeed);
			}
			else
			{
				ChangeState(ToState);
			}
		}
		else if (enemyPosition.x < leftCameraBorder.x || enemyPosition.x > rightCameraBorder.x)
		{
			AIHelper.MoveTowards(_enemyBase.transform, playerPosition, deltaTime, moveSpeed);
		}
		_enemyBase.CheckForFlip(playerPosition.x);
	}

	public override void DoAfter()
	{
	}
}
