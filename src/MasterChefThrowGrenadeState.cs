using System;
using UnityEngine;

/// <summary>
/// The chef lobs a grenade at the spot where the player stands: it lands flightTime later and blows
/// up there, hurting the player if he is still within blastRadius of it. A chef hit before it
/// lands drops the throw (DoAfter hides the grenade).
/// </summary>
[Serializable]
public class MasterChefThrowGrenadeState : State, ICanDamage
{
    public Transform grenade;
    public float flightTime = 1f;
    public float blastRadius = 2.5f;
    public float damage = 15f;
    public DamageType _damageType = DamageType.EXPLOSION;
    public CanDamageID.ID _ownerId = CanDamageID.ID.Enemy;

    private EnemyBase _enemyBase;
    private Vector3 start;
    private Vector3 target;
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
        start = _enemyBase.transform.position;
        target = MonoSingleton<GameSceneManager>.Instance.Player.transform.position;
        _enemyBase.CheckForFlip(target.x);
        _enemyBase.AnimatorBase.PlayAnimation("Throw Grenade");
        grenade.position = start;
        grenade.gameObject.SetActive(true);
    }

    public override void UpdateState(float deltaTime)
    {
        timer += deltaTime;
        grenade.position = Vector3.Lerp(start, target, timer / flightTime);

        if (timer >= flightTime)
        {
            Blast();
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {
        grenade.gameObject.SetActive(false);
    }

    private void Blast()
    {
        PlayerBase player = MonoSingleton<GameSceneManager>.Instance.Player;
        if (AIHelper.GetDistance(target, player.transform.position) <= blastRadius)
        {
            IDamageable damageable = player.GetComponent(typeof(IDamageable)) as IDamageable;
            if (damageable != null)
            {
                AnalyticsHelper.lastHitEnemyName = _enemyBase.characterID.ToString();
                damageable.OnHit(_ownerId, damage, _damageType, 0f, null);
            }
        }
    }
}
