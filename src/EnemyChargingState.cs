/*
 * Runs an enemy's charge wind-up and tracks charging enemies through the swarm manager's shared
 * ChargingEnemies list. Entry goes straight to ToState when a transformation is active, when the
 * list is too full, or when the enemy is outside the camera's X range. Otherwise it plays the
 * start-charge animation and warning UI and stamps the start time. The charge ends on timeout or
 * once Interupted is set from elsewhere. Exit either plays the break warning and runs mission
 * checks, or clears the shared AllEnemiesInterupted flag; then it removes the enemy from the list.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyChargingState : State
{
	public bool Interupted;

	public float chargingTime = 5f;

	/// <summary>
	/// Static, so every charging state shares it; it starts true and is cleared the first time any
	/// charge exits without being interrupted.
	/// </summary>
	public static bool AllEnemiesInterupted = true;

	private EnemyBase _enemyBase;

	private float _startTime;

	public void Init(StateMachine fsm, Entity enemy, string toState)
	{
		base.Init(fsm);
		_enemyBase = enemy as EnemyBase;
		ToState = toState;
	}

	public override void DoBefore()
	{
		if (!TutorialDataLoader.TutorialData.enemiesHasFirstTimeCharged)
		{
			PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Info First time enemy charges Popup");
			TutorialDataLoader.EnemiesChargeInfoShowed();
		}
		// With the test at Count > 1, a second enemy may still start charging while one already
		// is; a third bails out.
		if (TransformationController.IsTransformationOn || MonoSingleton<GameSceneManager>.Instance.SwarmManager.ChargingEnemies.Count > 1)
		{
			ChangeState(ToState);
			return;
		}
		// The enemy is listed before the camera check, so an off-screen enemy that bails still
		// sits in the list until DoAfter removes it.
		if (!MonoSingleton<GameSceneManager>.Instance.SwarmManager.ChargingEnemies.Contains(_enemyBase))
		{
			MonoSingleton<GameSceneManager>.Instance.SwarmManager.ChargingEnemies.Add(_enemyBase);
		}
		if (_enemyBase.transform.position.x < MonoSingleton<GameSceneManager>.Instance.CamFollow.Min.x || _enemyBase.transform.position.x > MonoSingleton<GameSceneManager>.Instance.CamFollow.Max.x)
		{
			ChangeState(ToState);
			return;
		}
		_enemyBase.AnimatorBase.PlayAnimation("Start Charge");
		if (_enemyBase.enemyUI != null)
		{
			_enemyBase.enemyUI.chargeWarning.ActivateChargingAnimation(UIEnemyCharge.ChargeStates.START);
		}
		_startTime = Time.time;
	}

	public override void UpdateState(float deltaTime)
	{
		if (!Interupted)
		{
			if (Time.time - _startTime > chargingTime)
			{
				ChangeState(ToState);
			}
			else if (MonoSingleton<GameSceneManager>.Instance.Player != null && _enemyBase != null)
			{
				_enemyBase.CheckForFlip(MonoSingleton<GameSceneManager>.Instance.Player.transform.position.x);
			}
		}
		else
		{
			ChangeState(ToState);
		}
	}

	public override void DoAfter()
	{
		if (Interupted)
		{
			if (_enemyBase.enemyUI != null)
			{
				_enemyBase.enemyUI.chargeWarning.ActivateChargingAnimation(UIEnemyCharge.ChargeStates.BREAK);
			}
			Interupted = false;
			MissionDataLoader.CheckIfMissionIsCompleted("B4");
			MissionDataLoader.CheckIfMissionIsCompleted("C5");
			MissionDataLoader.CheckIfMissionIsCompleted("D4");
		}
		else
		{
			AllEnemiesInterupted = false;
		}
		if (MonoSingleton<GameSceneManager>.Instance.SwarmManager.ChargingEnemies.Contains(_enemyBase))
		{
			MonoSingleton<GameSceneManager>.Instance.SwarmManager.ChargingEnemies.Remove(_enemyBase);
		}
	}
}
