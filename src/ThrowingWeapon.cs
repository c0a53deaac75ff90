using UnityEngine;

/// <summary>
/// A thrown weapon or projectile: flies straight along its direction and hits the first target
/// in its lane (the player for an enemy's throw, else the fight's entities), or is reset after
/// range units. A special weapon on the same object handles its own hits.
/// </summary>
public class ThrowingWeapon : MonoBehaviour, ICanDamage
{
    public delegate void ThrowingWeaponDelegate();
    public event ThrowingWeaponDelegate ThwrowableWeaponReseted;

    public CanDamageID.ID _ownerId = CanDamageID.ID.Weapon;
    public DamageType _damageType;
    public float damage = 10f;
    public float speed = 20f;
    public float range = 25f;
    public float hitDistance = 1.5f;

    public bool isActive;

    private Vector3 direction;
    private Vector3 startPosition;
    private float laneY;

    public CanDamageID.ID ownerId { get { return _ownerId; } }
    public float DamageValue { get { return damage; } }
    public DamageType DamageType { get { return _damageType; } }

    /// <summary>
    /// Starts the flight at the hand; the thrower's body gives the lane it flies in.
    /// </summary>
    public void ThrowWeapon(Vector3 dir, Vector3 start, Vector3 owner)
    {
        direction = dir;
        startPosition = start;
        laneY = owner.y;
        transform.position = start;
        isActive = true;
        gameObject.SetActive(true);
    }

    void Update()
    {
        if (!isActive || GameSceneManager.GameIsPaused)
        {
            return;
        }

        transform.position += direction * speed * Time.deltaTime;

        if (_ownerId == CanDamageID.ID.Enemy)
        {
            PlayerBase player = MonoSingleton<GameSceneManager>.Instance.Player;
            if (player != null && InLane(player.transform.position))
            {
                Hit(player, null);
            }
        }
        else
        {
            foreach (Entity entity in MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities.ToArray())
            {
                if (entity != null && isActive && InLane(entity.transform.position))
                {
                    Hit(entity, entity as EnemyBase);
                }
            }
        }

        if (isActive && Mathf.Abs(transform.position.x - startPosition.x) > range)
        {
            ResetWeapon();
        }
    }

    private bool InLane(Vector3 target)
    {
        return Mathf.Abs(target.x - transform.position.x) <= hitDistance && AIHelper.CheckYAxis(new Vector3(0f, laneY), target, 2.5f);
    }

    private void Hit(Component target, EnemyBase enemy)
    {
        IDamageable damageable = target.GetComponent(typeof(IDamageable)) as IDamageable;
        if (damageable == null)
        {
            return;
        }

        SpecialWeapons special = GetComponent<SpecialWeapons>();
        if (special != null)
        {
            if (enemy != null)
            {
                special.RangedWeaponCollision(enemy, damageable);
            }

            return;
        }

        damageable.OnHit(_ownerId, damage, _damageType, 0f, null);
        ResetWeapon();
    }

    private void ResetWeapon()
    {
        isActive = false;

        if (ThwrowableWeaponReseted != null)
        {
            ThwrowableWeaponReseted();
        }

        gameObject.SetActive(false);
    }
}
