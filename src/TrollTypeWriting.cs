using System;
using UnityEngine;

/// <summary>
/// The troll stops to type a hateful comment: once typingTime is over the comment hurts the
/// player wherever he is. A hit on the troll meanwhile takes it out of this state, so the comment
/// is never sent.
/// </summary>
[Serializable]
public class TrollTypeWriting : State, ICanDamage
{
    public float typingTime = 3f;
    public float damage = 10f;
    public DamageType _damageType = DamageType.NORMAL;
    public CanDamageID.ID _ownerId = CanDamageID.ID.Enemy;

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
        _enemyBase.AnimatorBase.PlayAnimation("Type Writing");
    }

    public override void UpdateState(float deltaTime)
    {
        timer += deltaTime;
        PlayerBase player = MonoSingleton<GameSceneManager>.Instance.Player;
        _enemyBase.CheckForFlip(player.transform.position.x);

        if (timer > typingTime)
        {
            IDamageable damageable = player.GetComponent(typeof(IDamageable)) as IDamageable;
            if (damageable != null)
            {
                AnalyticsHelper.lastHitEnemyName = _enemyBase.characterID.ToString();
                damageable.OnHit(_ownerId, damage, _damageType, 0f, null);
            }

            ChangeState(ToState);
        }
    }
}
