/*
 * Hurts the player while they stand in this trigger. Entering starts a clock. Each time delay
 * seconds pass while the player stays inside and within 2.5 units vertically, it deals
 * _damageValue through the player's IDamageable, with no modifier, and restarts the clock.
 */
using UnityEngine;

public class Firenado : MonoBehaviour, ICanDamage
{
	public float _damageValue = 5.0f;
	public CanDamageID.ID _ownerId;
	public DamageType _damageType;

    public float delay = 3.0f;
    private float startTime;

    public DamageType DamageType
    {
        get
        {
            return _damageType;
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
            return _damageValue;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            startTime = Time.time;
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            // With delay 3, a player who enters at time 10 is first hit at 13 if still inside and
            // level, then again at 16.
            if (Time.time - startTime >= delay)
            {
                if (AIHelper.CheckYAxis(transform.position, GameSceneManager.Instance.Player.transform.position, 2.5f))
                {
                    var target = other.GetComponent(typeof(IDamageable)) as IDamageable;
                    if (target != null)
                    {
                        target.OnHit(_ownerId, _damageValue, _damageType, 0f, null);
                        startTime = Time.time;
                    }
                }
            }
        }
    }
}
