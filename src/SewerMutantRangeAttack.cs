/*
 * Runs a sewer mutant's ranged attack, driven by animation events. Entry restarts a timer and
 * plays the attack animation. The ATTACK event damages the player only when they are within 2.5
 * units on Y. Either the ATTACK_END event or the attackDuration timeout moves to ToState.
 */
using System;
using UnityEngine;

[Serializable]
public class SewerMutantRangeAttack : State, ICanDamage
{
	public float attackDuration = 1.5f;

	public float damage = 10f;

	public DamageType _damageType;

	public CanDamageID.ID _ownerId;

	private EnemyBase _enemyBase;

	private float timer;

	public CanDamageID.ID ownerId
	{
		get
		{
			return _ownerId;
		}
	}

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

	public void Init(StateMachine fsm, Entity enemy, string toState)
	{
		base.Init(fsm);
		_enemyBase = enemy as EnemyBase;
		ToState = toState;
	}

	public override void DoBefore()
	{
		timer = 0f;
		_enemyBase.AnimatorBase.PlayAnimation("Range Attack");
	}

	public override void UpdateState(float deltaTime)
	{
		timer += deltaTime;
		if (timer > attackDuration)
		{
			ChangeState(ToState);
		}
	}

	public override void DoAfter()
	{
	}

	public override void OnAnimationTrigger(AnimationEvents aEvent)
	{
		// Other animation events are ignored.
		switch (aEvent)
		{
		case AnimationEvents.ATTACK:
			RangeAttack();
			break;
		case AnimationEvents.ATTACK_END:
			ChangeState(ToState);
			break;
		}
	}

	private void RangeAttack()
	{
		// No horizontal distance is tested here, only the Y alignment.
		if (AIHelper.CheckYAxis(_enemyBase.transform.position, MonoSingleton<GameSceneManager>.Instance.Player.transform.position, 2.5f))
		{
			IDamageable damageable = (IDamageable)MonoSingleton<GameSceneManager>.Instance.Player.GetComponent(typeof(IDamageable));
			if (damageable != null)
			{
				damageable.OnHit(_ownerId, damage, _damageType);
			}
		}
	}
}
