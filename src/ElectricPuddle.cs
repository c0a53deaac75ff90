/*
 * Runs an electric trap whose on/off state is simply whether its collider is enabled. ActivateTrap
 * toggles the collider and the visual effect together. An enemy takes damageToEnemies once as it
 * enters. The player standing inside takes damageToPlayer each time the accumulated stay time
 * passes playerDamageRate, and this timer does not advance while the game is paused.
 */
using UnityEngine;

public class ElectricPuddle : MonoBehaviour, ICanDamage
{
	public CanDamageID.ID _ownerId;
	public GameObject effect;
	public float damageToPlayer = 2f;
	public float damageToEnemies = 2f;
	public float playerDamageRate = 1.0f;
	public DamageType _damageType = DamageType.ELECTRICITY;	
	private float timer = 0f;	
	private Collider2D trapCollider;
	
	public bool IsTrapActive
	{
		// The switch reads this to decide whether it may fire again.
		get { return trapCollider.enabled; }
	}

	public DamageType DamageType {
		get {
			return _damageType;
		}
	}

	public float DamageValue {
		get {
			// Only the player amount is reported here, even though enemies are hit with
			// damageToEnemies.
			return damageToPlayer;
		}
	}

	public CanDamageID.ID ownerId {
		get {
			return _ownerId;
		}
	}

	private void Awake() 
	{
		trapCollider = GetComponent<Collider2D> ();
	}

	private void OnTriggerEnter2D(Collider2D other) 
	{		
		if (other.tag == "Enemy")
		{
			ApplyElectricity(other);			
		}
	}
	
	private void OnTriggerStay2D(Collider2D other) 
	{
		if (!GameSceneManager.GameIsPaused && other.tag == "Player") 
		{
			// The timer is not reset on exit, so leftover time carries into the next visit. With a
			// rate of 1.0 at 60 fps, the first hit comes on about the 61st frame, because the test
			// is a strict greater-than.
			timer += Time.deltaTime;
			if (timer > playerDamageRate)
			{
				ApplyElectricity(other);
				timer = 0f;				
			}
		}
	}

	public void ActivateTrap(bool state)
	{
		trapCollider.enabled = state;
		effect.SetActive(state);
	}

	private void ApplyElectricity(Collider2D other)
	{
		var damageable = other.GetComponent(typeof(IDamageable)) as IDamageable;
		
		if (damageable != null)
		{
			if (damageable != null)
			{
				if (other.tag == "Player")
				{
					damageable.OnHit (_ownerId, damageToPlayer, _damageType, 0.0f, null);
				} else {
					damageable.OnHit (_ownerId, damageToEnemies, _damageType, 0.0f, null);
				}
			}
		}
	}

}
