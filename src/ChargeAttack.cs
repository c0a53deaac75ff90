using UnityEngine;

/// <summary>
/// A riding enemy's hitbox (a trigger collider of its own object). While enabled it knocks down
/// the player it runs into, then switches its object off, so one pass hits once; the rider turns
/// it on again for its next pass.
/// </summary>
public class ChargeAttack : MonoBehaviour, ICanDamage
{
    public float damage = 10f;
    public DamageType _damageType = DamageType.CHARGE_ATTACK;
    public CanDamageID.ID _ownerId = CanDamageID.ID.Enemy;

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

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (enabled && other.tag == "Player")
        {
            IDamageable damageable = other.GetComponent(typeof(IDamageable)) as IDamageable;
            if (damageable != null)
            {
                damageable.OnHit(_ownerId, damage, _damageType, 0f, null);
                gameObject.SetActive(false);
            }
        }
    }
}
