/*
 * Applies the cock's damage to enemies tracked by the swarm manager. MeleeAttack hits each active
 * entity on the side the cock faces that also passes AIHelper.CheckYAxis with tolerance 5 and lies
 * within 15 units. StunShout sends a zero-damage STUN hit to every active EnemyBase and can start
 * CausePanic, which after a delay sends a zero-damage FEAR hit the same way. The ICanDamage
 * properties expose the serialized owner id, damage type and damage.
 */
using UnityEngine;
using System.Collections;

#pragma warning disable 0649
public class CockCombat : MonoBehaviour, ICanDamage {

	#region Public Data Members
	public GiantCock player;
	public CanDamageID.ID _ownerId;
	public DamageType _damageType;
	public float damage = 10f;

	#endregion

	#region Private Data Members
	/// <summary>
	/// Maximum AIHelper.GetDistance for a melee hit; an enemy exactly 15 units away is still hit
	/// because the check is &lt;=.
	/// </summary>
	const float cockAttackDistance = 15f;
	/// <summary>
	/// Default delay for StunShout; it only times the fear pass, since the STUN hit itself carries
	/// no duration.
	/// </summary>
	const float STUN_TIME = 3f;
	#endregion

	#region Public Member Functions

	public DamageType DamageType {
		get {
			return _damageType;
		}		
	}

	public float DamageValue {
		get {
			return damage;
		}
	}

	public CanDamageID.ID ownerId {
		get {
			return _ownerId;
		}
	}

	#endregion

	/// <summary>
	/// Re-reads ActiveEntities after the wait, so enemies added during the delay are frightened too
	/// and removed ones are skipped.
	/// </summary>
	private IEnumerator CausePanic(float time){
		yield return new WaitForSeconds(time);

		for (int i = 0; i < GameSceneManager.Instance.SwarmManager.ActiveEntities.Count; i++)
		{
			EnemyBase enemy = GameSceneManager.Instance.SwarmManager.ActiveEntities [i] as EnemyBase;

			if (enemy != null) {
				IDamageable damageable = enemy.GetComponent(typeof(IDamageable)) as IDamageable;

				if (damageable != null) {
					damageable.OnHit(_ownerId, 0, DamageType.FEAR, 0, null);
				}
			}
		}
	}

	/// <summary>
	/// Example: StunShout(3f, true) stuns every enemy now and frightens them three seconds later;
	/// StartCoroutine needs this component active.
	/// </summary>
	public void StunShout(float stunDuration = STUN_TIME, bool causeFear = false)
	{
		for (int i = 0; i < GameSceneManager.Instance.SwarmManager.ActiveEntities.Count; i++)
		{
			EnemyBase enemy = GameSceneManager.Instance.SwarmManager.ActiveEntities [i] as EnemyBase;

			if (enemy != null) {
				IDamageable damageable = enemy.GetComponent(typeof(IDamageable)) as IDamageable;

				if (damageable != null) {
					damageable.OnHit(_ownerId, 0, DamageType.STUN, 0, null);
				}
			}
		}

		if (causeFear) {
			StartCoroutine(CausePanic(stunDuration));
		}
	}

    #region Private Member Functions


    /// <summary>
    /// Example: facing right at x=0, an enemy at x=10 within the height tolerance and range is hit,
    /// one at x=-10 is skipped whatever its distance, and one at the same x is never hit.
    /// </summary>
    public void MeleeAttack()
	{
		if (GameSceneManager.Instance.SwarmManager != null)
		{
			for (int i = 0; i < GameSceneManager.Instance.SwarmManager.ActiveEntities.Count; i++)
			{
				Entity entity = GameSceneManager.Instance.SwarmManager.ActiveEntities [i];

				// Check that the entity is not null in the first place
				if (entity != null) {

					// Check that the enemy is also into the player's face
					if ((player.Direction == Vector3.right && entity.transform.position.x > player.transform.position.x)
						|| (player.Direction == Vector3.left && entity.transform.position.x < player.transform.position.x)) {

                        // Check that the enemey is on the correct height
                        if (AIHelper.CheckYAxis(player.transform.position, entity.transform.position, 5f))
                        {
                            // Check that the enemy is close
                            float enemyDistance = AIHelper.GetDistance(player.transform.position, entity.transform.position);

                            if (enemyDistance <= cockAttackDistance)
                            {
                                // Entities without an IDamageable component are skipped.
                                IDamageable damageable = entity.GetComponent(typeof(IDamageable)) as IDamageable;

                                if (damageable != null)
                                {
                                    // Passes the serialized damage and type with a zero modifier
                                    // and no modifier targets.
                                    damageable.OnHit(_ownerId, damage, _damageType, 0f, null);
                                }
                            }
                        }
	
					}
				}
			}
		}
	}

    #endregion
}
