using UnityEngine;

/// <summary>
/// Deals a fixed 100 explosion damage, once per trigger entry, to any Player or Enemy with an
/// IDamageable. It does so only while canDamage is true and the target passes a 2.5 vertical check
/// against the train.
/// </summary>
public class TrainCollision : MonoBehaviour, ICanDamage
{
    public bool canDamage = false;
    public CanDamageID.ID _ownerId;
    public DamageType _damageType = DamageType.EXPLOSION;
    /// <summary>
    /// This is not exposed in the inspector; DamageValue reports the same number.
    /// </summary>
    private float damage = 100;

    public DamageType DamageType { get { return _damageType; } }
    public float DamageValue { get { return damage; } }
    public CanDamageID.ID ownerId { get { return _ownerId; } }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (canDamage)
        {
            if (other.tag == "Enemy" || other.tag == "Player")
            {
                // Targets that fail this vertical check against the train's position are ignored
                // even though their colliders overlap.
                if (AIHelper.CheckYAxis(transform.position, other.transform.position, 2.5f))
                {
                    var damageable = other.GetComponent(typeof(IDamageable)) as IDamageable;
                    if (damageable != null)
                    {
                        if (damageable != null)
                        {
                            damageable.OnHit(_ownerId, damage, _damageType, 0.0f, null);
                        }
                    }
                }
            }
        }
    }
}
