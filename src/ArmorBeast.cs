/*
 * Gives the player a damage reduction while this component is enabled and sets it back to zero
 * when disabled; the player is found once in Awake.
 */
using UnityEngine;

public class ArmorBeast : MonoBehaviour
{
	[Range(0, 100)]
	public float damageReductionPercentage;

	private Player player;

	#region IUnityMessages

	private void Awake()
	{
		if (player == null)
		{
			player = FindObjectOfType<Player>();
		}
	}

    /// <summary>
    /// Skipped when no Player was found in Awake, so a missing player leaves the component inert.
    /// </summary>
    private void OnEnable()
    {
		if (player != null)
		{
			player.SetDamageReduction(damageReductionPercentage);
		}
    }

    private void OnDisable()
    {
		if (player != null)
		{
			player.SetDamageReduction(0);
		}
    }

	#endregion
}
