/*
 * Grants the player a resurrection that restores a percentage of initial health.
 */
using UnityEngine;

public class ResurrectionBeast : MonoBehaviour
{
	[Range(0, 100)]
	public float healthPercentage;

	private Player player;
	private float playerHitPoints;

	#region IUnityMessages

	private void Awake()
	{
		if (player == null)
		{
			player = FindObjectOfType<Player>();
		}

		// With initialHealth 200 and healthPercentage 25, the player comes back with 50 points.
		playerHitPoints = player.initialHealth * healthPercentage / 100f;
	}

	private void Start ()
	{
        // The player is fetched again through the scene manager, replacing the one found in Awake.
        player = MonoSingleton<GameSceneManager>.Instance.Player as Player;
		player.PlayerCanResurect(playerHitPoints);
	}

	#endregion
}
