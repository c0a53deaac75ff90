/*
 * Damage hitbox for the football boss, which its states switch on and off with SetActive. Each
 * activation re-enables the collider and can hurt the player once. A hit counts only if
 * AIHelper.CheckYAxis passes with a 2.5 threshold.
 */
using UnityEngine;

public class CaptainFootBallDamageCollider : MonoBehaviour, ICanDamage
{
    public CanDamageID.ID _ownerId;
    public DamageType _damageType;

    public float _damageValue = 5;
    public DamageType DamageType { get { return _damageType; } }
    public CanDamageID.ID ownerId { get { return _ownerId; } }
    public float DamageValue { get { return _damageValue; } }

    private Collider2D myCollider;

    private void Awake()
    {
        myCollider = GetComponent<Collider2D>();
    }

    private void OnEnable()
    {
        // This re-arms the hitbox, since a hit turns the collider off below.
        myCollider.enabled = true;
    }

    private void OnDisable()
    {
        myCollider.enabled = false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            if (AIHelper.CheckYAxis(other.transform.position, transform.position, 2.5f))
            {
                IDamageable target = other.GetComponent(typeof(IDamageable)) as IDamageable;
                if (target != null)
                {
                    target.OnHit(_ownerId, _damageValue, _damageType);
                    // Turning the collider off stops further triggers, so one activation damages
                    // at most once until OnEnable runs again.
                    myCollider.enabled = false;
                }
            }    
        }
    }
}
