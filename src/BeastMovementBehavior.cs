/*
 * Moves this beast toward a scene object tagged "Beast Point" and mirrors it so it faces the same
 * way as the player. The point is looked up lazily inside Update, and the player comes from the
 * GameSceneManager singleton in Start.
 */
using UnityEngine;

public class BeastMovementBehavior : MonoBehaviour
{
	public float speed = 5f;
	public float flipDelay = 0.5f;

	/// <summary>
	/// Tracks which way the sprite faces; Flip keeps it in step with the sign of localScale.x.
	/// </summary>
	private Vector3 direction = Vector3.right;

	private Transform point;
	private PlayerBase player;

	#region IUnityMessages

	private void Start ()
	{
		player = MonoSingleton<GameSceneManager>.Instance.Player as PlayerBase;
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if (point == null)
		{
			// On a frame where the point is still unset, only the lookup happens and the beast
			// does not move until the next frame.
			point = GameObject.FindGameObjectWithTag("Beast Point").transform;
		}
		else
		{
			float distance = AIHelper.GetDistance(transform.position, point.position);
			
			// A 0.1 unit dead zone stops the beast from jittering once it has reached the point.
			if (distance > 0.1f)
			{
				AIHelper.MoveTowards(transform, point.position, Time.deltaTime, speed);
			}
			
			CheckForFlip();
		}
	}
	#endregion

	/// <summary>
	/// Flips only when the beast faces the opposite way to the player, so repeated calls while they
	/// match change nothing.
	/// </summary>
	private void CheckForFlip()
	{
		if (direction == Vector3.right && player.Direction == Vector3.left)
		{
			Flip();
		}
		else if (direction == Vector3.left && player.Direction == Vector3.right)
		{
			Flip();
		}
	}

	private void Flip()
	{
		if (direction == Vector3.right)
		{
			direction = Vector3.left;
		}
		else
		{
			direction = Vector3.right;
		}

		Vector3 escala = transform.localScale;
		// Negating the x scale mirrors the whole transform, children included.
		escala.x *= -1;
		transform.localScale = escala;
	}
}
