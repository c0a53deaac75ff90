/*
 * Plays an enemy's death sequence and recycles it. Entry removes the enemy from the swarm's active
 * list, makes it invulnerable, reports the kill time, plays a death animation, turns colliders off
 * and can spawn Illumi. Updates hide the enemy UI after half a second and wait 1.5 s. They then
 * blink the body for another 1.5 s by swapping its position. After that they resurrect the enemy
 * and raise E_EnemyDied.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyDeadState : State
{
	public bool spawnIllumi = true;

	public float blinkDelay = 0.1f;

	protected EnemyBase _enemyBase;

	private bool doFlash;

	private bool isShowingBody;

	private float startTime;

	private float lastBlink;

	private float disableUITime = 0.5f;

	private Vector3 currentPosition;

	public void Init(StateMachine fsm, Entity enemy, string toState)
	{
		base.Init(fsm);
		_enemyBase = enemy as EnemyBase;
		ToState = toState;
	}

	public override void DoBefore()
	{
		if (MonoSingleton<GameSceneManager>.Instance.SwarmManager != null && MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities.Contains(_enemyBase))
		{
			MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities.Remove(_enemyBase);
		}
		_enemyBase.IsInvulnerable = true;
		MissionManager.KillEnemiesTimerCheck(_enemyBase.Name, Time.time);
		_enemyBase.AnimatorBase.PlayAnimation("Dead", "Dead 2");
		startTime = Time.time;
		_enemyBase.ToggleColliders(false);
		if (spawnIllumi)
		{
			MonoSingleton<GameSceneManager>.Instance.SpawnIllumi(_enemyBase);
		}
	}

	public override void UpdateState(float deltaTime)
	{
		if (_enemyBase.enemyUI != null && _enemyBase.enemyUI.gameObject.activeSelf && Time.time - startTime > disableUITime && _enemyBase.enemyUI != null)
		{
			_enemyBase.enemyUI.ActivateUI(false);
		}
		if (!doFlash)
		{
			if (Time.time - startTime > 1.5f)
			{
				doFlash = true;
				lastBlink = Time.time;
				// Restarting startTime makes the second 1.5 s window time the blink phase rather
				// than the time since death.
				startTime = Time.time;
				currentPosition = _enemyBase.transform.position;
			}
		}
		else
		{
			if (Time.time - lastBlink > blinkDelay)
			{
				lastBlink = Time.time;
				Flashing();
			}
			if (Time.time - startTime > 1.5f)
			{
				ShowBody(false);
				_enemyBase.Resurrect();
				Eve.TriggerEvent(new E_EnemyDied(_enemyBase));
			}
		}
	}

	public override void DoAfter()
	{
		doFlash = false;
		isShowingBody = false;
		_enemyBase.ToggleColliders(true);
	}

	private void Flashing()
	{
		ShowBody(!isShowingBody);
	}

	private void ShowBody(bool show)
	{
		if (show && !isShowingBody)
		{
			// Showing moves the enemy to InitialPosition and hiding puts it back at the saved
			// death position; a call that doesn't change isShowingBody leaves the position alone.
			_enemyBase.transform.position = _enemyBase.InitialPosition;
		}
		else if (!show && isShowingBody)
		{
			_enemyBase.transform.position = currentPosition;
		}
		isShowingBody = show;
	}
}
