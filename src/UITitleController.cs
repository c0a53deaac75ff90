/*
 * Drives the title screen from boot progress. The loading bar fills as BootManager reports steps.
 * Once boot completes, with or without internet, the bar is hidden and the intro animation starts.
 * When that animation finishes, the title panel is activated and, half a second later, the
 * Facebook popup may appear. Handlers are added in OnEnable and removed in OnDisable, so events
 * raised while disabled are missed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NormenoFacebook;
using System.Xml.Serialization;

public class UITitleController : MonoBehaviour
{
	public InitializationLoading loadingBar;
	public UITitleScreenAnimator introAnimation;
	public UITitleScreenPanel panel;

	void Awake()
	{

		// Creates the cheat menu when its prefab enables it; Init skips creation if a menu already
		// exists.
		UICheatMenuController.Init();

	}

	void OnEnable()
	{
		BootManager.Event_Initialized_Data += BootManager_Event_Initialized_Data;
		BootManager.Event_Initialization_Completed += BootManager_Event_Initialization_Completed;
		BootManager.Event_Initialization_Completed_Without_Internet += BootManager_Event_Initialization_Completed_Without_Internet;

		UITitleScreenAnimator.Event_AnimationCompleted += UITitleScreenAnimator_Event_AnimationCompleted;


	}
	void OnDisable()
	{
		BootManager.Event_Initialized_Data -= BootManager_Event_Initialized_Data;
		BootManager.Event_Initialization_Completed -= BootManager_Event_Initialization_Completed;
		BootManager.Event_Initialization_Completed_Without_Internet -= BootManager_Event_Initialization_Completed_Without_Internet;

		UITitleScreenAnimator.Event_AnimationCompleted -= UITitleScreenAnimator_Event_AnimationCompleted;
	}

	void BootManager_Event_Initialized_Data(int initializationCounter, int total)
	{
		loadingBar.UpdateFillBar(initializationCounter, total);
	}

	void BootManager_Event_Initialization_Completed()
	{		
		loadingBar.Disable();
		introAnimation.StartAnimation();
	}
	void BootManager_Event_Initialization_Completed_Without_Internet()
	{
		loadingBar.Disable();
		introAnimation.StartAnimation();
	}

	void UITitleScreenAnimator_Event_AnimationCompleted()
	{
		panel.ActivatePanel();
        StartCoroutine(ShowFacebookPopUP());
	}

    IEnumerator ShowFacebookPopUP()
    {
        yield return new WaitForSeconds(0.5f);
        // The popup appears only when the player is not logged in, the tutorial flag is off and
        // the popup flag is on.
        if (!FacebookManager.IsLoggedIn && !GameDataLoader.GameData.showTutorial && GameDataLoader.GameData.showFacebooKPopup)
        {
            PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Facebook Popup", string.Empty, string.Empty, null, null);
        }
    }
}
