/*
 * Opens a brief damage window for a boss shot: EnableCollider turns the BoxCollider2D on, and
 * Update shuts it again once time enabled exceeds 0.1 s. A Player touching it while
 * AIHelper.CheckYAxis passes for the chef's and player's positions takes damage, and the collider
 * closes. Init must run before any trigger fires.
 */
using UnityEngine;

public class MasterChefShootCollider : MonoBehaviour, ICanDamage
{
    public CanDamageID.ID _ownerId;
    public DamageType _damageType;

    public DamageType DamageType => _damageType;
    public CanDamageID.ID ownerId => _ownerId;

    /// <summary>
    /// Builds up only while enabled, e.g. at 0.03 s per frame: 0.09, then 0.12 closes it.
    /// </summary>
    private float timer;
    private BoxCollider2D boxCollider;
    private Transform masterChefTransform;

    public float damage = 5f;
    public float DamageValue => damage;
    private float rate = 0.1f;

    private void Awake() => boxCollider = GetComponent<BoxCollider2D>();

    /// <summary>
    /// Starts closed, so damage happens only after EnableCollider.
    /// </summary>
    private void Start() => boxCollider.enabled = false;

    private void Update()
    {
        if (boxCollider.enabled)
        {
            timer += Time.deltaTime;
            if (timer > rate)
            {
                boxCollider.enabled = false;
                timer = 0;
            }
        }
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player" && AIHelper.CheckYAxis(masterChefTransform.position, GameSceneManager.Instance.Player.transform.position, 2.5f))
        {
            IDamageable damageable = other.GetComponent(typeof(IDamageable)) as IDamageable;
            if (damageable != null)
            {
                damageable.OnHit(_ownerId, damage, _damageType, 0f, null);
                // Closing right after a hit stops one activation from damaging twice.
                boxCollider.enabled = false;
            }
        }
    }

    public void Init(MasterChefBrain brain) => masterChefTransform = brain.transform;

    public void EnableCollider() => boxCollider.enabled = true;

    private void DisableCollider() => boxCollider.enabled = false;
}
