/*
 * A breakable level item that explodes. A player hit lights it, and after burnDuration it plays
 * the explosion and runs the inherited break without flipping. damageRate seconds later it damages
 * everything with an IDamageable in a circle around it. Update drives these steps as a small state
 * machine timed with Time.time.
 */
using UnityEngine;

public class ExplodingBarrel : LevelItem, ICanDamage
{
    private enum BarrelState
    {
        NONE,
        BURN,
        BREAK
    }

    private const string explode = "Explode";

    public float radius = 1;
    public float yOffset = 2;
    public float damage = 10;
    public float burnDuration = 2;
    public CanDamageID.ID _ownerId;
    public DamageType _damageType;

    private float damageRate = 0.2f;
    private BarrelState breakBarrel;
    private float initTime;

    public DamageType DamageType
    {

        get
        {
            return _damageType;
        }
        set
        {
            _damageType = value;
        }
    }

    public CanDamageID.ID ownerId
    {
        get
        {
            return _ownerId;
        }
    }

    public float DamageValue
    {
        get
        {
            return damage;
        }
    }

    protected override void Start()
    {
        base.Start();
    }

    void Update()
    {

        switch (breakBarrel)
        {
            // With the defaults the blast lands 2 + 0.2 = 2.2 s after the lighting hit.
            case BarrelState.BURN:
                if (Time.time - initTime > burnDuration)
                {
                    breakBarrel = BarrelState.BREAK;
                    initTime = Time.time;

                    ItemAnimator.SetTrigger(explode);
                    BreakItem(false);
                }
                break;
            case BarrelState.BREAK:
                if (Time.time - initTime > damageRate)
                {
                    ExplosionShake();
                    // Returning to NONE makes the blast a single event.
                    breakBarrel = BarrelState.NONE;
                }
            break;
            default:
            break;
        }
    }

    void ExplosionShake()
    {
        // Each collider inside radius is checked, and every one whose object has an IDamageable
        // takes the full damage with no modifier.
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(new Vector2(transform.position.x, transform.position.y), radius);

        foreach (var hit in hitColliders)
        {
            IDamageable damageable = hit.transform.GetComponent(typeof(IDamageable)) as IDamageable;

            if (damageable != null)
            {
                damageable.OnHit(_ownerId, damage, _damageType, 0f, null);
            }
        }
    }


    public override void OnHit(CanDamageID.ID ID, float DamageValue, DamageType DamageType, float DamageModifier, CharacterID[] ModifierTarget)
    {
        if (ID == CanDamageID.ID.Player)
        {
            ItemAnimator.SetTrigger(Break);
            // Another player hit before the blast sets BURN again and restarts the fuse from now.
            breakBarrel = BarrelState.BURN;
            initTime = Time.time;
            MissionDataLoader.CheckIfMissionIsCompleted("A12");
        }
    }
}
