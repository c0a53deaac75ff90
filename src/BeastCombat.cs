/*
 * Deals the beast's blows to the swarm's active entities. MeleeAttack hits those ahead of the
 * beast, in its lane and within attackDistance, with its own damage and type; CausePanic sends
 * every active EnemyBase a FEAR hit with no damage. Both go through Hit.
 */
using UnityEngine;

/// <summary>
/// The beast's blows: hits the enemies in front of it, and its coming panics every enemy.
/// </summary>
public class BeastCombat : MonoBehaviour, ICanDamage
{
    public Beast beast;
    public CanDamageID.ID _ownerId = CanDamageID.ID.Weapon;
    public DamageType _damageType;
    public float damage = 25f;
    public float attackDistance = 8f;

    public CanDamageID.ID ownerId { get { return _ownerId; } }
    public float DamageValue { get { return damage; } }
    public DamageType DamageType { get { return _damageType; } }

    public void MeleeAttack()
    {
        // Iterates an array copy, so a hit that changes the active list doesn't break the loop.
        foreach (Entity entity in MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities.ToArray())
        {
            // Ahead means strictly past the beast on x in its facing: facing left at x 10, an
            // entity at x 3 is ahead, one at exactly 10 never is.
            bool inFront = (beast.Direction == Vector3.right && entity.transform.position.x > beast.transform.position.x)
                || (beast.Direction == Vector3.left && entity.transform.position.x < beast.transform.position.x);

            if (inFront && AIHelper.CheckYAxis(beast.transform.position, entity.transform.position, 2.5f)
                && AIHelper.GetDistance(beast.transform.position, entity.transform.position) <= attackDistance)
            {
                Hit(entity, damage, _damageType);
            }
        }
    }

    /// <summary>
    /// A zero-damage FEAR hit to every active enemy.
    /// </summary>
    public void CausePanic()
    {
        foreach (Entity entity in MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities.ToArray())
        {
            if (entity is EnemyBase)
            {
                Hit(entity, 0f, DamageType.FEAR);
            }
        }
    }

    /// <summary>
    /// Entities without an IDamageable component are skipped silently.
    /// </summary>
    private void Hit(Entity entity, float value, DamageType type)
    {
        IDamageable damageable = entity.GetComponent(typeof(IDamageable)) as IDamageable;
        if (damageable != null)
        {
            damageable.OnHit(_ownerId, value, type, 0f, null);
        }
    }
}
