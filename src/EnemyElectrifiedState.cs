/*
 * Keeps an enemy electrified for three seconds, damaging it at a fixed rate and chaining damage to
 * nearby enemies. Entry plays the animation. Only if no electrocution is running does it show the
 * electrified object and reset the timer, so re-entering does not extend the three seconds. Each
 * update adds deltaTime to three timers. The main timer ends the effect after 3 s, the damage
 * timer hits this enemy every damageRate seconds, and the chain timer hits other active swarm
 * enemies within 4 units once per second.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyElectrifiedState : State, ICanDamage
{
	private const float chainRateCheck = 1f;

	private const float lightningDuration = 3f;

	private const float lightningRange = 4f;

	public float damageRate = 0.25f;

	public int damage = 1;

	public GameObject electrified;

	public CanDamageID.ID _ownerId = CanDamageID.ID.Enemy;

	public DamageType _damageType = DamageType.ELECTRICITY;

	private bool startElectrocution;

	private float timer;

	private float damageTimer;

	private float chainTimer;

	private EnemyBase enemy;

	public DamageType DamageType
	{
		get
		{
			return _damageType;
		}
	}

	public float DamageValue
	{
		get
		{
			return damage;
		}
	}

	public CanDamageID.ID ownerId
	{
		get
		{
			return _ownerId;
		}
	}

	public void Init(StateMachine fsm, Entity Enemy, string toState)
	{
		base.Init(fsm);
		enemy = Enemy as EnemyBase;
		ToState = toState;
	}

	public override void DoBefore()
	{
		enemy.AnimatorBase.PlayAnimation("Electrified");
		if (!startElectrocution)
		{
			electrified.SetActive(true);
			startElectrocution = true;
			timer = 0f;
		}
		MissionDataLoader.CheckIfMissionIsCompleted("B28");
		MissionDataLoader.CheckIfMissionIsCompleted("C29");
		MissionDataLoader.CheckIfMissionIsCompleted("D27");
	}

	public override void UpdateState(float deltaTime)
	{
		// This state never changes state itself; after the three seconds it simply does nothing
		// until something else moves the machine on.
		if (!startElectrocution)
		{
			return;
		}
		timer += deltaTime;
		if (timer > 3f)
		{
			startElectrocution = false;
			damageTimer = 0f;
			chainTimer = 0f;
			electrified.SetActive(false);
			return;
		}
		damageTimer += deltaTime;
		if (damageTimer > damageRate)
		{
			// The enemy itself takes NORMAL damage, while chained enemies receive _damageType.
			enemy.TakeDamage(damage, DamageType.NORMAL);
			damageTimer = 0f;
		}
		chainTimer += deltaTime;
		if (chainTimer > 1f)
		{
			LoopThroughtTheEnemies();
			chainTimer = 0f;
		}
	}

	public override void DoAfter()
	{
		electrified.SetActive(false);
	}

	private void LoopThroughtTheEnemies()
	{
		for (int i = 0; i < MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities.Count; i++)
		{
			EnemyBase enemyBase = MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities[i] as EnemyBase;
			if (enemyBase != null && enemyBase != enemy)
			{
				float distance = AIHelper.GetDistance(enemy.transform.position, enemyBase.transform.position);
				if (distance < 4f)
				{
					IDamageable damageable = (IDamageable)enemyBase.GetComponent(typeof(IDamageable));
					if (damageable != null)
					{
						damageable.OnHit(_ownerId, damage, _damageType);
					}
				}
			}
		}
	}
}
