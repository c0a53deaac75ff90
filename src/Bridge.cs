using UnityEngine;

/// <summary>
/// A bridge over the water that opens when activated: for openTime seconds an enemy that steps on
/// it falls in and drowns, then it closes again until the next activation.
/// </summary>
public class Bridge : MonoBehaviour, ICanDamage
{
    private const string Open = "Open";
    private const string Close = "Close";

    public float openTime = 3;
    public CanDamageID.ID _ownerId = CanDamageID.ID.Trap;
    public DamageType _damageType = DamageType.DROWN;

    private Animator animator;
    private float timer;

    public bool IsBridgeActive { get; private set; }

    public DamageType DamageType { get { return _damageType; } }
    public CanDamageID.ID ownerId { get { return _ownerId; } }
    public float DamageValue { get { return 0; } }

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    private void Update()
    {
        if (IsBridgeActive && !GameSceneManager.GameIsPaused)
        {
            timer += Time.deltaTime;
            if (timer > openTime)
            {
                IsBridgeActive = false;
                animator.Play(Close);
            }
        }
    }

    public void ActivateBridge()
    {
        IsBridgeActive = true;
        timer = 0;
        animator.Play(Open);
    }

    /// <summary>
    /// Drowning takes all the life the enemy has left.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        if (IsBridgeActive && other.tag == "Enemy")
        {
            IDamageable enemy = other.GetComponent(typeof(IDamageable)) as IDamageable;
            if (enemy != null && enemy.LifeValue > 0)
            {
                enemy.OnHit(_ownerId, enemy.LifeValue, _damageType, 0.0f, null);
            }
        }
    }
}
