/*
 * Base for breakable props. On creation it finds its animator and colliders, on Start it joins the
 * swarm manager's active entities, and a player hit breaks it. Breaking removes it from that list,
 * runs mission checks, raises the static Event_Item_Broke, plays the Break trigger and disables
 * its colliders. If canBeDestroyed is set, it also drops a random pickup and destroys the object
 * after destroyTime.
 */
using UnityEngine;

public class LevelItem : Entity, IDamageable
{
    protected const string Break = "Break";

    public bool canBeDestroyed;
    public float destroyTime = 2;

    protected Animator animator;
    protected BoxCollider2D mycollider;
    protected CircleCollider2D obstacleCollider;

    public delegate void ItemDelegate(LevelItem item);

    /// <summary>
    /// Static, so one subscriber list serves every item; handlers receive the item that broke.
    /// </summary>
    public static event ItemDelegate Event_Item_Broke;

    public float LifeValue
    {
        get
        {
            // Props report no health.
            return 0;
        }
    }

    public Animator ItemAnimator
    {
        get
        {
            return animator;
        }
    }

    /// <summary>
    /// The parts are looked up when the prop is made, so a hit in its first frame, before Start,
    /// finds them.
    /// </summary>
    protected virtual void Awake()
    {
        animator = GetComponent<Animator>();
        mycollider = GetComponent<BoxCollider2D>();
        obstacleCollider = GetComponentInChildren<CircleCollider2D>();

        // Falls back to an Animator in children, then in parents. It may still end up null, which
        // BreakItem allows for.
        if (animator == null)
        {
            animator = GetComponentInChildren<Animator>();

            if (animator == null)
            {
                animator = GetComponentInParent<Animator>();
            }
        }
    }

    protected virtual void Start()
    {
        // The Contains check keeps the item from being listed twice.
        if (!GameSceneManager.Instance.SwarmManager.ActiveEntities.Contains(this))
        {
            GameSceneManager.Instance.SwarmManager.ActiveEntities.Add(this);
        }

    }

    public virtual void OnHit(CanDamageID.ID ID, float DamageValue, DamageType DamageType, float DamageModifier, CharacterID[] ModifierTarget)
    {
        if (ID == CanDamageID.ID.Player)
        {
            BreakItem(true);
        }
    }

    protected virtual void BreakItem(bool shouldFlip)
    {
        if(shouldFlip)
        {
            // Mirrors the prop on x when the player stands to its right.
            if(GameSceneManager.Instance.Player.transform.position.x > transform.position.x)
            {
                Vector3 scale = transform.localScale;
                scale.x *= -1;
                transform.localScale = scale;
            }
        }

        if (GameSceneManager.Instance.SwarmManager.ActiveEntities.Contains(this))
        {
            GameSceneManager.Instance.SwarmManager.ActiveEntities.Remove(this);
        }
        MissionDataLoader.CheckIfMissionIsCompleted("A6");
        MissionDataLoader.CheckIfMissionIsCompleted("B14");
        MissionDataLoader.CheckIfMissionIsCompleted("C16");
        MissionDataLoader.CheckIfMissionIsCompleted("D14");

        // The null check skips the raise when no handler is subscribed.
        if (Event_Item_Broke != null)
        {
            Event_Item_Broke(this);
        }

        if (animator != null)
        {
            animator.SetTrigger(Break);
        }

        if (mycollider != null)
        {
            mycollider.enabled = false;
        }

        if (obstacleCollider != null)
        {
            obstacleCollider.enabled = false;
        }

        if (canBeDestroyed)
        {
            DropItem();
            Destroy(gameObject, destroyTime);
        }
    }

    private void DropItem()
    {

        // Integer Range excludes the upper bound, so i is 0 or 1: an even chance of an illumi or a
        // health pickup.
        int i = UnityEngine.Random.Range(0, 2);
        
        if( i == 0)
        {
            IllumiPickUp illumi = GameSceneManager.Instance.pickUpItems.IllumiPool.Dequee;

            // If the pool returns null, nothing drops.
            if (illumi != null)
            {
                illumi.gameObject.SetActive(true);

                illumi.Init(transform.position);
            }
        }
        else if(i == 1)
        {
            HealthPickUp health = GameSceneManager.Instance.pickUpItems.HealthPool.Dequee;

            if (health != null)
            {
                health.gameObject.SetActive(true);

                health.Init(transform.position);
            }
        }
    }

}
