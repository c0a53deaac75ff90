using System;
using UnityEngine;

/// <summary>
/// The creeper's lit fuse: no hit can stop it. After fuseTime it blows up, hurting the player if
/// he is within blastRadius, and is gone from the fight; brought back, it walks at the player
/// again (ToState).
/// </summary>
[Serializable]
public class CreeperExplosion : State, ICanDamage
{
    public float fuseTime = 1f;
    public float blastRadius = 3f;
    public float damage = 20f;
    public DamageType _damageType = DamageType.EXPLOSION;
    public CanDamageID.ID _ownerId = CanDamageID.ID.Enemy;

    private CreeperBrain creeper;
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
        creeper = enemy as CreeperBrain;
        ToState = toState;
    }

    public override void DoBefore()
    {
        timer = 0f;
        creeper.IsInvulnerable = true;
        creeper.AnimatorBase.PlayAnimation("Explode");
    }

    public override void UpdateState(float deltaTime)
    {
        timer += deltaTime;
        if (timer > fuseTime)
        {
            Blast();
            ChangeState(ToState);
            creeper.Kill();
            creeper.gameObject.SetActive(false);
        }
    }

    private void Blast()
    {
        PlayerBase player = MonoSingleton<GameSceneManager>.Instance.Player;
        if (AIHelper.GetDistance(creeper.transform.position, player.transform.position) <= blastRadius)
        {
            IDamageable damageable = player.GetComponent(typeof(IDamageable)) as IDamageable;
            if (damageable != null)
            {
                AnalyticsHelper.lastHitEnemyName = creeper.characterID.ToString();
                damageable.OnHit(_ownerId, damage, _damageType, 0f, null);
            }
        }
    }
}
