/*
 * Drives a security guard back and forth across the screen until passingTime runs out. While
 * riding, the guard's colliders are off and the ChargeAttack is enabled; exit reverses both. When
 * the guard passes the camera range by more than offset, SetDirection turns it toward the player.
 * It also drops the guard at a random height inside the player bounds and activates the attack
 * object. Time only counts while the guard is well inside the camera range.
 */
using System;
using UnityEngine;

[Serializable]
public class SecurityGuardRide : State
{
	public ChargeAttack attack;

	public float speed = 20f;

	public float passingTime = 10f;

	public float timeOffset = 1f;

	private float offset = 7f;

	private SecurityGuardBrain guard;

	private Vector3 dir;

	private float timer;

	public void Init(StateMachine fsm, Entity enemy, string toState)
	{
		base.Init(fsm);
		// With the default 10 s, one Init leaves passingTime between 10 and 20 s; each further
		// Init adds to it again.
		passingTime += UnityEngine.Random.Range(0f, passingTime);
		guard = enemy as SecurityGuardBrain;
		ToState = toState;
	}

	public override void DoBefore()
	{
		if (guard.transform.position.x < MonoSingleton<GameSceneManager>.Instance.CamFollow.Min.x - offset || guard.transform.position.x > MonoSingleton<GameSceneManager>.Instance.CamFollow.Max.x + offset)
		{
			SetDirection();
		}
		else
		{
			// Already on screen, the guard heads toward the player without being moved vertically.
			dir = ((!(guard.transform.position.x > MonoSingleton<GameSceneManager>.Instance.Player.transform.position.x)) ? Vector3.right : Vector3.left);
			guard.CheckForFlip(MonoSingleton<GameSceneManager>.Instance.Player.transform.position.x);
		}
		guard.AnimatorBase.PlayAnimation("Walk");
		RideState(true);
	}

	public override void UpdateState(float deltaTime)
	{
		if (guard.transform.position.x > MonoSingleton<GameSceneManager>.Instance.CamFollow.Min.x + offset && guard.transform.position.x < MonoSingleton<GameSceneManager>.Instance.CamFollow.Max.x - offset)
		{
			timer += deltaTime;
		}
		if (timer > passingTime)
		{
			ChangeState(ToState);
			// The timer is reset only here, so time left from an exit by other means carries into
			// the next entry.
			timer = 0f;
		}
		else if (dir == Vector3.left)
		{
			if (guard.transform.position.x < MonoSingleton<GameSceneManager>.Instance.CamFollow.Min.x - offset)
			{
				SetDirection();
			}
		}
		else if (guard.transform.position.x > MonoSingleton<GameSceneManager>.Instance.CamFollow.Max.x + offset)
		{
			SetDirection();
		}
		AIHelper.MoveTowards(guard.transform, guard.transform.position + dir, deltaTime, speed);
	}

	public override void DoAfter()
	{
		RideState(false);
	}

	private void SetDirection()
	{
		dir = ((!(guard.transform.position.x > MonoSingleton<GameSceneManager>.Instance.Player.transform.position.x)) ? Vector3.right : Vector3.left);
		float num = UnityEngine.Random.Range(MonoSingleton<GameSceneManager>.Instance.ActiveArea.PlayerBounds.min.y, MonoSingleton<GameSceneManager>.Instance.ActiveArea.PlayerBounds.max.y);
		Vector3 position = guard.transform.position;
		position.y = num;
		guard.transform.position = position;
		attack.gameObject.SetActive(true);
		guard.CheckForFlip(MonoSingleton<GameSceneManager>.Instance.Player.transform.position.x);
	}

	private void RideState(bool state)
	{
		Collider2D[] colliders = guard.Colliders;
		foreach (Collider2D collider2D in colliders)
		{
			collider2D.enabled = !state;
		}
		attack.enabled = state;
	}
}
