/*
 * Boosts beast-bar gains from fists and weapon hits and the beast mode duration by set percentages
 * while this component is enabled. Awake computes each bonus once from the base values; OnEnable
 * adds them and OnDisable subtracts the same amounts.
 */
using UnityEngine;

public class RageBeast : MonoBehaviour
{
	[Range(0, 100)]
	public float beastBarDurationIncreasePercentage;

	[Range(0, 100)]
	public float beastBarHitPercentageIncrease;

	private float beastBarDurationIncrease;
	private float beastFistsHitIncrease;
	private float beastWeaponHitIncrease;

	private Player player;

	#region IUnityMessages

	private void Awake()
	{
		if (player == null)
		{
			player = FindObjectOfType<Player>();
		}

		float beastFistsHit = player.combat.beastBarIncreaseFists;
		float beastWeaponHit = player.combat.beastBarIncreaseWeapon;

		// Computed from the values at Awake, so fists gain 10 with 50% gives a bonus of 5.
		beastFistsHitIncrease = beastFistsHit * beastBarHitPercentageIncrease / 100f;
		beastWeaponHitIncrease = beastWeaponHit * beastBarHitPercentageIncrease / 100f;

		float beastBarDuration = MonoSingleton<UIController>.Instance.GameplayPanel.healthAndBeast.beastModeDuration;
		beastBarDurationIncrease = beastBarDuration * beastBarDurationIncreasePercentage / 100f;
	}

	private void OnEnable()
	{
		player.combat.beastBarIncreaseFists += beastFistsHitIncrease;
		player.combat.beastBarIncreaseWeapon += beastWeaponHitIncrease;

		// Relies on UIController and its gameplay panel already existing when this component is
		// enabled.
		MonoSingleton<UIController>.Instance.GameplayPanel.healthAndBeast.beastModeDuration += beastBarDurationIncrease;
	}

	private void OnDisable()
	{
		// Subtracting the stored amounts, not recomputing them, makes enable and disable cancel
		// out exactly.
		player.combat.beastBarIncreaseFists -= beastFistsHitIncrease;
		player.combat.beastBarIncreaseWeapon -= beastWeaponHitIncrease;

		// Only the UI part is guarded, so no error occurs when the controller is already gone.
		if (MonoSingleton<UIController>.Instance != null) {
			MonoSingleton<UIController>.Instance.GameplayPanel.healthAndBeast.beastModeDuration -= beastBarDurationIncrease;
		}
	}

	#endregion
}
