/*
 * Puts an enemy into a blocking stance while the player is near. On entry it marks the enemy
 * invisible, fires the block effect and animation, and spends one low-health behavior charge. It
 * also snaps the enemy along X opposite its facing. Each update keeps it facing the player and
 * hands off to ToState once the player is beyond changeDistance. Leaving clears IsInvisible.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyBlockState : State, ICanBlock
{
	public Animator blockEffect;

	public float changeDistance = 8f;

	public int lowHealth = 40;

	public int lowHealthBehaviorCounter = 1;

	private EnemyBase enemyBase;

	private SnapEntity snap = new SnapEntity();

	public bool IsInvisible { get; set; }

	public int LowHealthBehaviorCounter
	{
		get
		{
			return lowHealthBehaviorCounter;
		}
	}

	public int LowHealth
	{
		get
		{
			return lowHealth;
		}
	}

	public Animator BlockEffect
	{
		get
		{
			return blockEffect;
		}
	}

	public void Init(StateMachine fsm, Entity enemy, string toState)
	{
		base.Init(fsm);
		enemyBase = enemy as EnemyBase;
		ToState = toState;
	}

	public override void DoBefore()
	{
		IsInvisible = true;
		blockEffect.SetTrigger("Block");
		lowHealthBehaviorCounter--;
		enemyBase.AnimatorBase.PlayAnimation("Block");
		snap.Snap(enemyBase.transform, -enemyBase.Direction, SnapEntity.SnapAxis.X);
	}

	public override void UpdateState(float deltaTime)
	{
		float distance = AIHelper.GetDistance(enemyBase.transform.position, MonoSingleton<GameSceneManager>.Instance.Player.transform.position);
		// Strictly greater, so with the default of 8 a player exactly 8 units away keeps the enemy
		// blocking.
		if (distance > changeDistance)
		{
			ChangeState(ToState);
		}
		enemyBase.CheckForFlip(MonoSingleton<GameSceneManager>.Instance.Player.transform.position.x);
	}

	public override void DoAfter()
	{
		IsInvisible = false;
	}
}
