using UnityEngine;

/// <summary>
/// Makes its animator shoot while the player is inside its trigger. The trigger collider is enabled
/// only between Init and Finish. ShootBall launches a ball by activating the next pooled one in
/// round-robin order. Pause freezes the animator and every ball that is currently active.
/// </summary>
public class FootBallCannon : MonoBehaviour {

	public float shootRate = 3.0f;
	public FootBallCannonBall[] balls;
	
	private const string shoot = "Shoot";
	
	private int index;
	
	private Animator animator;
	private BoxCollider2D boxCollider;
	
	private void Awake() {
		animator = GetComponent<Animator>();
		boxCollider = GetComponent<BoxCollider2D>();
	}
	
	private void Start() {
		// Starting disabled means a player already standing there does nothing until Init runs.
		boxCollider.enabled = false;
	}
	
	private void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Player") {
			animator.SetBool(shoot, true);
		}
	}

	private void OnTriggerExit2D(Collider2D other) {
		if (other.tag == "Player") {
			animator.SetBool(shoot, false);
		}
	}

	public void Init() {
		boxCollider.enabled = true;
	}
	
	public void Finish() {
		boxCollider.enabled = false;
	}
	
	public void Pause(bool pause) {
		if (pause) {
			animator.speed = 0;
		} else {
			animator.speed = 1;
		}
		
		foreach (FootBallCannonBall ball in balls) {
			if (ball != null) {
				if (ball.gameObject.activeSelf) {
					ball.Pause(pause);
				}
			}
		}
	}
	
	private void ShootBall() {
		// With 3 balls, index goes 0, 1, 2, then wraps to 0 on the fourth shot. A ball that is
		// still active is simply left active.
		if (index == balls.Length) {
			index = 0;
		}
		
		balls[index++].gameObject.SetActive(true);
	}

} // FootBallCannon class
