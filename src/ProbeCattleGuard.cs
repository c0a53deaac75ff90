using UnityEngine;

/// <summary>
/// The guard at the front of the professor's ride: while its collider is on, it hurts the player
/// it runs into.
/// </summary>
public class ProbeCattleGuard : MonoBehaviour, ICanDamage
{
    public CanDamageID.ID _ownerId = CanDamageID.ID.Boss;
    public DamageType _damageType = DamageType.PUSH;
    public float _damageValue = 10;

    private Collider2D myCollider;

    public DamageType DamageType { get { return _damageType; } }
    public CanDamageID.ID ownerId { get { return _ownerId; } }
    public float DamageValue { get { return _damageValue; } }

    private void Awake()
    {
        myCollider = GetComponent<Collider2D>();
    }

    public void ToggleColliderOn(bool on)
    {
        myCollider.enabled = on;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player" && AIHelper.CheckYAxis(other.transform.position, transform.position, 2.5f))
        {
            IDamageable target = other.GetComponent(typeof(IDamageable)) as IDamageable;
            if (target != null)
            {
                target.OnHit(_ownerId, _damageValue, _damageType);
            }
        }
    }
}
