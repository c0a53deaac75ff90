using System;
using UnityEngine;

/// <summary>
/// The run that follows a wound-up charge: the enemy rushes along its own lane through the
/// player's place to chargeDistance past it, and knocks the player down once if he stands in the
/// lane as it goes by. A player out of the lane is missed.
/// </summary>
[Serializable]
public class ApeChargeState : State, ICanDamage
{
    public float speed = 16f;
    public float chargeDistance = 6f;
    public float hitDistance = 1.5f;
    public float damage = 20f;
    public DamageType _damageType = DamageType.CHARGE_ATTACK;
    public CanDamageID.ID _ownerId = CanDamageID.ID.Enemy;

    private EnemyBase _enemyBase;
    private Vector3 endPoint;
    private bool hasHit;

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

    /// <summary>
    /// The run ends past the player's x, kept on the floor, at the enemy's own height.
    /// </summary>
    public override void DoBefore()
    {
        Vector3 player = MonoSingleton<GameSceneManager>.Instance.Player.transform.position;
        Bounds floor = MonoSingleton<GameSceneManager>.Instance.ActiveArea.PlayerBounds;

        _enemyBase.CheckForFlip(player.x);
        float x = Mathf.Clamp(player.x + _enemyBase.Direction.x * chargeDistance, floor.min.x, floor.max.x);
        endPoint = new Vector3(x, _enemyBase.transform.position.y, _enemyBase.transform.position.z);
        hasHit = false;
        _enemyBase.AnimatorBase.PlayAnimation("Charge");
    }

    public override void UpdateState(float deltaTime)
    {
        AIHelper.MoveTowards(_enemyBase.transform, endPoint, deltaTime, speed);

        PlayerBase player = MonoSingleton<GameSceneManager>.Instance.Player;
        if (!hasHit && Mathf.Abs(player.transform.position.x - _enemyBase.transform.position.x) <= hitDistance &&
            AIHelper.CheckYAxis(_enemyBase.transform.position, player.transform.position, 2.5f))
        {
            hasHit = true;
            IDamageable damageable = player.GetComponent(typeof(IDamageable)) as IDamageable;
            if (damageable != null)
            {
                AnalyticsHelper.lastHitEnemyName = _enemyBase.characterID.ToString();
                damageable.OnHit(_ownerId, damage, _damageType, 0f, null);
            }
        }

        if (AIHelper.GetDistance(_enemyBase.transform.position, endPoint) < 0.01f)
        {
            ChangeState(ToState);
        }
    }
}
