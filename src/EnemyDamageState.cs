/*
 * Hit-reaction state: entry resets the timer, fires the Hit trigger and snaps the enemy along X
 * against its facing. Once more than duration seconds of deltaTime have built up, it moves to
 * ToState.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyDamageState : State
{
	public float duration = 1f;

	private EnemyBase _enemyBase;

	private float _timer;

	private SnapEntity snap = new SnapEntity();

	public void Init(StateMachine fsm, Entity enemy, string toState)
	{
		base.Init(fsm);
		_enemyBase = enemy as EnemyBase;
		ToState = toState;
	}

	public override void DoBefore()
	{
		_timer = 0f;
		_enemyBase.AnimatorBase.SetTrigger("Hit");
		snap.Snap(_enemyBase.transform, -_enemyBase.Direction, SnapEntity.SnapAxis.X);
	}

	public override void UpdateState(float deltaTime)
	{
		_timer += deltaTime;
		if (_timer > duration)
		{
			ChangeState(ToState);
		}
	}

	public override void DoAfter()
	{
	}
}
