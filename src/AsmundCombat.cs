/*
 * Carries out the ghost's axe swing and its return to the body. MeleeAttack hits, once per call,
 * each active swarm entity ahead of the ghost, in its lane and within attackDistance; BackToNormal
 * lifts the player's fake death.
 */
using UnityEngine;

/// <summary>
/// Asmund's axe: hits the enemies in front of the ghost. When the ghost leaves, the player's
/// body, lying in its fake death, gets back up.
/// </summary>
public class AsmundCombat : MonoBehaviour, ICanDamage
{
    public Asmund asmund;
    public CanDamageID.ID _ownerId = CanDamageID.ID.Weapon;
    public DamageType _damageType;
    public float damage = 20f;
    public float attackDistance = 6f;

    public CanDamageID.ID ownerId { get { return _ownerId; } }
    public float DamageValue { get { return damage; } }
    public DamageType DamageType { get { return _damageType; } }

    public void MeleeAttack()
    {
        // Loops over an array copy of the active entities, so changes to the list made during a
        // hit don't disturb the loop.
        foreach (Entity entity in MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities.ToArray())
        {
            // Ahead means strictly past the ghost on x in its facing: facing right at x 0, an
            // entity at x 4 counts, one at 0 or -4 does not.
            bool inFront = (asmund.Direction == Vector3.right && entity.transform.position.x > asmund.transform.position.x)
                || (asmund.Direction == Vector3.left && entity.transform.position.x < asmund.transform.position.x);

            if (inFront && AIHelper.CheckYAxis(asmund.transform.position, entity.transform.position, 2.5f)
                && AIHelper.GetDistance(asmund.transform.position, entity.transform.position) <= attackDistance)
            {
                IDamageable damageable = entity.GetComponent(typeof(IDamageable)) as IDamageable;
                if (damageable != null)
                {
                    damageable.OnHit(_ownerId, damage, _damageType, 0f, null);
                }
            }
        }
    }

    public void BackToNormal()
    {
        Player player = MonoSingleton<GameSceneManager>.Instance.Player as Player;
        // Only a Player still lying in the fake death is raised; otherwise nothing happens.
        if (player != null && player.CurrentState is PlayerFakeDeathState)
        {
            player.ActivateFakeDeath(false);
        }
    }
}
