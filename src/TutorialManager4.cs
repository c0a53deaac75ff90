/*
 * Holds two small components for the fourth tutorial part. One switches the tutorial overlay to
 * its LABS phase in Awake. The other starts a dialog in Start and loads a popup when a matching
 * dialog completes.
 */
using UnityEngine;

#region Tutorial Part 4

public class TutorialManagerPart4 : MonoBehaviour
{
    public TutorialOverlayBehavior overlayManager;
	
    void Awake () 
    {
        overlayManager.SelectPhase(TutorialOverlayBehavior.OverlayID.LABS);
	}
		
}

/// <summary>
/// Opens part 4 on OBROTRA's lines, dialogue 8, and shows the free-weapon popup once they complete.
/// </summary>
public class TutorialPart4 : MonoBehaviour
{
    void Start()
    {
        PrefabMonoSingleton<UIDialogs>.Instance.StartDialog(DialogIDs.TutorialPart8);
    }

    void OnEnable()
    {
        // Subscribed while enabled and removed in OnDisable, since the event is static.
        UIDialogs.Event_DialogWithIdCompleted += UIDialogs_Event_DialogWithIdCompleted;
    }

    void OnDisable()
    {
        UIDialogs.Event_DialogWithIdCompleted -= UIDialogs_Event_DialogWithIdCompleted;
    }

    void UIDialogs_Event_DialogWithIdCompleted(string id)
    {
        switch (id)
        {
            // Other completed dialog ids are ignored.
            case "TUTORIAL_DIALOGUE_8":
                PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Tutorial Free Weapon Popup", string.Empty, string.Empty, null, null);
                break;
        }
    }
}

#endregion
