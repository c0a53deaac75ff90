using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A ranged enemy's projectiles, made once and thrown in turn.
/// </summary>
[System.Serializable]
public class EnemyThrowablePool
{
    public ThrowingWeapon projectilePrefab;
    public int count = 3;

    private List<ThrowingWeapon> projectiles = new List<ThrowingWeapon>();
    private int next;

    /// <summary>
    /// Makes the projectiles, inactive, each dealing the given damage as the enemy's.
    /// </summary>
    public void InitProjectiles(int damage)
    {
        if (projectilePrefab == null)
        {
            return;
        }

        for (int i = 0; i < count; i++)
        {
            ThrowingWeapon projectile = Object.Instantiate(projectilePrefab);
            projectile._ownerId = CanDamageID.ID.Enemy;
            projectile.damage = damage;
            projectile.gameObject.SetActive(false);
            projectiles.Add(projectile);
        }
    }

    /// <summary>
    /// The next projectile in turn; null when there are none.
    /// </summary>
    public ThrowingWeapon GetProjectile()
    {
        if (projectiles.Count == 0)
        {
            return null;
        }

        ThrowingWeapon projectile = projectiles[next];
        next = (next + 1) % projectiles.Count;
        return projectile;
    }

    public void DestroyPoolAndProjectiles()
    {
        foreach (ThrowingWeapon projectile in projectiles)
        {
            if (projectile != null)
            {
                Object.Destroy(projectile.gameObject);
            }
        }

        projectiles.Clear();
    }
}
