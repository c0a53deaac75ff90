/*
 * Sends an enemy off screen away from the player. Entry plays Walk and picks left when the enemy
 * is left of the player and right when it is right of them, turning to face the matching camera
 * edge. Each update moves it that way and switches to ToState once it is 7 units past the active
 * area's camera bounds.
 */
using System;
using UnityEngine;

[Serializable]
public class GoOutOfTheScreen : State
{
	public float speed = 15f;

	private float offset = 7f;

	private EnemyBase _enemyBase;

	private Vector3 dir;

	public void Init(StateMachine fsm, Entity enemy, string toState)
	{
		base.Init(fsm);
		_enemyBase = enemy as EnemyBase;
		ToState = toState;
	}

	public override void DoBefore()
	{
		_enemyBase.AnimatorBase.PlayAnimation("Walk");
		SetDirection();
	}

	public override void UpdateState(float deltaTime)
	{
		AIHelper.MoveTowards(_enemyBase.transform, _enemyBase.transform.position + dir, deltaTime, speed);
		if (dir == Vector3.left)
		{
			if (_enemyBase.transform.position.x < MonoSingleton<GameSceneManager>.Instance.ActiveArea.CameraBounds.min.x - offset)
			{
				ChangeState(ToState);
			}
		}
		else if (_enemyBase.transform.position.x > MonoSingleton<GameSceneManager>.Instance.ActiveArea.CameraBounds.max.x + offset)
		{
			ChangeState(ToState);
		}
	}

	public override void DoAfter()
	{
	}

	private void SetDirection()
	{
		Transform transform = MonoSingleton<GameSceneManager>.Instance.Player.transform;
		// When both X positions are equal, neither branch runs and dir keeps its value from
		// before.
		if (_enemyBase.transform.position.x < transform.position.x)
		{
			dir = Vector3.left;
			_enemyBase.CheckForFlip(MonoSingleton<GameSceneManager>.Instance.CamFollow.Min.x);
		}
		else if (_enemyBase.transform.position.x > transform.position.x)
		{
			dir = Vector3.right;
			_enemyBase.CheckForFlip(MonoSingleton<GameSceneManager>.Instance.CamFollow.Max.x);
		}
	}
}
