/*
 * Applies a life-steal percentage to the player's combat while enabled and resets it to zero when
 * disabled.
 */
using UnityEngine;

public class VampireBeast : MonoBehaviour
{
	[Range(0, 100)]
	public float lifeStealPercentages;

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
		player.combat.SetLifestealPercentage(lifeStealPercentages);
    }

    private void OnDisable()
    {
		player.combat.SetLifestealPercentage(0);
    }

	#endregion
}
