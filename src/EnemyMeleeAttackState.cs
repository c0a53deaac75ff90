/*
 * Enemy melee attack state that also serves as the damage source for its hit. Entry plays the
 * Attack clip. The ATTACK animation event checks whether the player is level, in front and within
 * meleeDistance, and if so deals damage through the player's IDamageable. The state hands over to
 * ToState on the ATTACK_END event or once attackDuration runs out, whichever comes first.
 */
using UnityEngine;
using System;

[System.Serializable]
public class EnemyMeleeAttackState : State, ICanDamage
{
    public float attackDuration = 1f;
    public float meleeDistance = 3.5f;
    public float damage = 10;
    public DamageType _damageType;
    public CanDamageID.ID _ownerId;

    /// <summary>
    /// Counts hits landed by AttackAction; nothing in this state resets it.
    /// </summary>
    private int hitCounter;

    private EnemyBase _enemyBase;
    private float timer;

    public int HitCounter
    {
        get
        {
            return hitCounter;
        }

        set
        {
            hitCounter = value;
        }
    }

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

    public EnemyMeleeAttackState()
    {
    }

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        this.Init(fsm);

        // Replaces whatever owner id the field held, so hits from this state carry the enemy id.
        _ownerId = CanDamageID.ID.Enemy;
        _enemyBase = (EnemyBase)enemy;
        ToState = toState;
    }

    public override void DoBefore()
    {
        timer = 0;
        _enemyBase.AnimatorBase.PlayAnimation("Attack");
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
                AttackAction();

                break;
            case AnimationEvents.ATTACK_END:
                ChangeState(ToState);
                break;
            default:
                break;
        }
    }

    private void AttackAction()
    {
        PlayerBase player = GameSceneManager.Instance.Player;

        // Three checks in order: the Y check with tolerance 2.5, the side the enemy faces, then
        // meleeDistance (3.5 by default).
        if (AIHelper.CheckYAxis(_enemyBase.transform.position, player.transform.position, 2.5f))
        {
            // on the facing side
            if ((_enemyBase.Direction == Vector3.right && player.transform.position.x > _enemyBase.transform.position.x) ||
                (_enemyBase.Direction == Vector3.left && player.transform.position.x < _enemyBase.transform.position.x))
            {
                float distance = AIHelper.GetDistance(_enemyBase.transform.position, player.transform.position);

                // in range for the attack
                if (distance <= meleeDistance)
                {
                    IDamageable damageable = player.GetComponent(typeof(IDamageable)) as IDamageable;

                    if (damageable != null)
                    {
                        // The attacker's name is recorded before OnHit, which gets no damage
                        // modifier and no modifier targets.
                        AnalyticsHelper.lastHitEnemyName = _enemyBase.characterID.ToString();
                        damageable.OnHit(_ownerId, damage, _damageType, 0f, null);
                        hitCounter++;
                    }
                }
            }
        }

    }
}
