/*
 * Deals periodic area damage to swarm enemies near the player. Each frame a timer accumulates;
 * once it passes rate, every active swarm entity within range of the player's position is hit
 * through its IDamageable component. The damage type, owner id and amount are exposed through
 * ICanDamage.
 */
using UnityEngine;

public class DotDamageBeast : MonoBehaviour, ICanDamage
{
    public CanDamageID.ID _ownerId;
    public DamageType _damageType;
    public float range = 1f;
    public float rate = 0.5f;
    public float damage = 1f;

    private Player player;
    private float timer;

    public DamageType DamageType { get { return this._damageType; } }
    public CanDamageID.ID ownerId { get { return this._ownerId; } }
    public float DamageValue { get { return damage; } }

    #region IUnityMessages

    private void Awake()
    {
        if (player == null)
        {
            player = FindObjectOfType<Player>();
        }
    }

    private void Update()
    {
        timer += Time.deltaTime;

        if (timer > rate)
        {
            // Distance is measured from the player, not from this beast, so the damage area
            // follows the player.
            for (int i = 0; i < MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities.Count; i++)
            {
                Entity enemy = MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities[i];
                float distance = AIHelper.GetDistance(enemy.transform.position, player.transform.position);

                if (distance < range)
                {
                    // Entities without an IDamageable component are skipped and do not reset the
                    // timer.
                    IDamageable damageable = enemy.GetComponent(typeof(IDamageable)) as IDamageable;

                    if (damageable != null)
                    {
                        // All enemies in range are hit in the same pass because the loop keeps
                        // going after a hit.
                        damageable.OnHit(this._ownerId, damage, this._damageType, 0, null);
                        // The timer resets only when something was hit; with no enemy in range the
                        // check repeats every frame until one enters.
                        timer = 0;
                    }
                }
            }
        }
    }

    private void OnDrawGizmosSelected()
    {
        if (player != null)
        {
            Gizmos.color = Color.white;
            // Draws the damage radius around the player in the editor to help tune range.
            Gizmos.DrawWireSphere(player.transform.position, range);
        }
    }

    #endregion
}
