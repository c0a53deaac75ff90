/*
 * Damages the player only after they have stood on the trap for delay seconds, then again every
 * delay seconds. The player's scene position must also pass a 2.5 vertical check against the trap.
 */
using UnityEngine;

public class FloorTrap : MonoBehaviour, ICanDamage {

	public CanDamageID.ID _ownerId;
	public float destroyTime = 7f;
	public float delay = 3f;
	public bool canBeDestroyed = true;
	public float _damageValue = 5f;
	public DamageType _damageType;

	private float startTime;

	public DamageType DamageType {
		get {
			return _damageType;
		}
	}

	public CanDamageID.ID ownerId {
		get {
			return _ownerId;
		}
	}

	public float DamageValue {
		get {
			return _damageValue;
		}
	}

	private void Start() {
		if (canBeDestroyed) {
			// Detaching first lets the trap outlive its parent until the timed Destroy removes it
			// after destroyTime.
			transform.SetParent(null);
			Destroy (gameObject, destroyTime);
		}
	}

	private void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Player") {
			startTime = Time.time;
		}
	}

	private void OnTriggerStay2D(Collider2D other) {
		// The vertical check uses the scene's player object, not the collider that touched the
		// trap.
		if (other.tag == "Player" && Time.time - startTime >= delay && AIHelper.CheckYAxis(transform.position, GameSceneManager.Instance.Player.transform.position, 2.5f)) {

			var playerHealth = other.GetComponent(typeof(IDamageable)) as IDamageable;
			if (playerHealth != null) {
				playerHealth.OnHit(_ownerId, _damageValue, _damageType, 0.0f, null);
				// Restarting the clock spaces hits by delay: with delay 3, hits land at 3 s, 6 s,
				// 9 s of continuous contact.
				startTime = Time.time;
			}
		}
	}


}
