/*
 * Raises the player's move speed by a percentage while enabled.
 */
using UnityEngine;

public class SpeedBeast : MonoBehaviour
{
	[Range(0, 100)]
	public float speedIncreasePercentage;

	private Player player;
	private float playerMoveIncrease;

	#region IUnityMessages

	private void Awake()
	{
		if (player == null)
		{
			player = FindObjectOfType<Player>();
		}

		float playerMoveSpeed = player.moveState.moveSpeed;
		// Computed once: with moveSpeed 4 and 25%, the bonus is 1, so 1 is added on enable and 1
		// removed on disable.
		playerMoveIncrease = playerMoveSpeed * speedIncreasePercentage / 100f;
	}

	private void OnEnable()
	{
		player.moveState.moveSpeed += playerMoveIncrease;
	}

	private void OnDisable()
	{
		player.moveState.moveSpeed -= playerMoveIncrease;
	}

	#endregion
}
