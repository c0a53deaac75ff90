/*
 * Enemy ranged attack. Entry plays the Range Attack clip, and the ATTACK animation event throws
 * one pooled projectile along the enemy's facing. Control passes to ToState on ATTACK_END or after
 * attackDuration.
 */
using UnityEngine;
using System;

[System.Serializable]
public class EnemyRangeAttackState : State
{
    public float attackDuration = 1.5f;

    public EnemyThrowablePool projectilePool;
    public Transform shootPoint;
    public int damage;

    private EnemyBase _enemyBase;
    private float timer;

    public EnemyRangeAttackState()
    {

    }

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        this.Init(fsm);

        _enemyBase = (EnemyBase)enemy;
        ToState = toState;

        // Pool projectiles are given this state's damage once, at Init; without a pool this step
        // is skipped.
        if (projectilePool != null)
        {
            projectilePool.InitProjectiles(damage);
        }
    }

    public override void DoBefore()
    {
        timer = 0;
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
        switch (aEvent)
        {
            case AnimationEvents.ATTACK:
                RangeAttack();

                break;
            case AnimationEvents.ATTACK_END:
                ChangeState(ToState);
                break;
            default:
                break;
        }
    }

    private void RangeAttack()
    {
        ThrowingWeapon projectile = projectilePool.GetProjectile();
        AnalyticsHelper.lastHitEnemyName = _enemyBase.characterID.ToString();
        // Launched from shootPoint in the enemy's current Direction, with the enemy's position
        // also passed. The analytics name is set at throw time, before anything is hit.
        projectile.ThrowWeapon(_enemyBase.Direction, shootPoint.position, _enemyBase.transform.position);

    }

}
