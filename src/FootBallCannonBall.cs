using UnityEngine;

/// <summary>
/// A pooled falling ball. Awake records its start position. Each activation replays the Start
/// animation and re-enables the collider. While not paused, it moves downward each frame until it
/// drops below the camera's lower bound minus offset. It then jumps back to its start and
/// deactivates so the cannon can reuse it. On hitting a damageable Player or Enemy, it plays Hit,
/// deals its damage and disables its collider, so each activation hits at most once.
/// </summary>
public class FootBallCannonBall : MonoBehaviour, ICanDamage {

	public float speed;
	public float offset;
	public float _damageValue = 5f;
	public CanDamageID.ID _ownerId;
	public DamageType _damageType = DamageType.FOOTBALL;
	
	private const string start = "Start";
	private const string hit = "Hit";
	
	private bool isPaused;
	private Vector3 dir = Vector3.down;
	private Vector3 initialPosition;
	private Animator animator;
	private CircleCollider2D ballCollider;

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
	
	private void Awake() {
		initialPosition = transform.position;
		animator = GetComponent<Animator>();
		ballCollider = GetComponent<CircleCollider2D>();
	}
	
	private void OnEnable() {
		animator.Play(start);
		ballCollider.enabled = true;
	}
	
	private void Update() {
		if (!isPaused) {
			// Example: with CamFollow.Min.y of -5 and offset 2, the ball keeps falling until y
			// reaches -7, then resets.
			if (transform.position.y > GameSceneManager.Instance.CamFollow.Min.y - offset) {
				// The target is always one unit below the current position, so only speed and
				// deltaTime govern the step.
				AIHelper.MoveTowards(transform, transform.position + dir, Time.deltaTime, speed);
			} else {
				ResetBall();
			}
		}
	}
	
	private void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Player" || other.tag == "Enemy") {
			var damageable = other.GetComponent(typeof(IDamageable)) as IDamageable;
			if (damageable != null) {
				animator.SetTrigger(hit);
				damageable.OnHit(_ownerId, _damageValue, _damageType, 0.0f, null);
				ballCollider.enabled = false;
			}
		}
	}
	
	public void Pause(bool paused) {
		if (paused) {
			animator.speed = 0;
		} else {
			animator.speed = 1;
		}
		// Update checks this flag to halt movement, while animator speed 0 freezes the animation.
		isPaused = paused;
	}
	
	private void ResetBall() {
		transform.position = initialPosition;
		gameObject.SetActive(false);
	}
}
