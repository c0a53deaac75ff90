/*
 * Tutorial UI controller that runs the usual start sequence, then hides the HUD's health and beast
 * bar, currency, wheel, score and settings. It also turns off the attack, action and weapon-swap
 * buttons.
 */
using UnityEngine;

public class UITutorialController : UIController
{

	protected override void Start()
	{
        base.Start();

		TutorialDisabler ();

        
	}

	void TutorialDisabler()
	{
		// Each part is null-checked, so a HUD prefab without one of them still has the others
		// hidden.
		if (GameplayPanel.healthAndBeast != null) {
			GameplayPanel.healthAndBeast.gameObject.SetActive (false);	
		}

		if (GameplayPanel.uiIllumi != null) {
			GameplayPanel.uiIllumi.gameObject.SetActive (false);
		}

		if (GameplayPanel.uiWheel != null) {
			GameplayPanel.uiWheel.gameObject.SetActive (false);
		}

		if (GameplayPanel.score != null) {
			GameplayPanel.score.gameObject.SetActive (false);
		}

		if (GameplayPanel.settings != null) {
			GameplayPanel.settings.SetActive (false);
		}

		if (GameplayPanel.controlsManager != null) {
			GameplayPanel.controlsManager.ActivateAttackButton (false);
			GameplayPanel.controlsManager.ActivateActionButton (false);
			GameplayPanel.controlsManager.ActivateWeaponSwapButton (false);
		}
	}

}
