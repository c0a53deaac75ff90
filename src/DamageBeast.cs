/*
 * Gives the player's combat a damage increase while this component is enabled and resets it to
 * zero when disabled.
 */
using UnityEngine;

public class DamageBeast : MonoBehaviour 
{
	[Range(0, 100)]
	public float damageIncreasePercentage;

	private Player player;

	#region IUnityMessages

	private void Awake()
	{
		if (player == null)
		{
			player = FindObjectOfType<Player>();
		}
	}

	private void OnEnable()
	{
		// Uses the Player found in Awake without a null check.
		player.combat.SetDamageIncrease(damageIncreasePercentage);
	}

	private void OnDisable()
	{
		player.combat.SetDamageIncrease(0);
	}

	#endregion
}
