/*
 * Animation event handler that starts the round, showing the defeat-enemies tutorial popup only
 * the first time.
 */
using UnityEngine;

public class OBROTRAEscapeTank : MonoBehaviour {

    private void Animation_Event_OBROTRA_Escaped()
    {
        if (!TutorialDataLoader.TutorialData.hasShowedLabTutorial)
        {
            Eve.TriggerEvent(new E_RoundState(RoundState.GAME_STARTED));
            PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Tutorial Defeat enemies Popup", string.Empty, string.Empty, null, null);
            // The flag is saved after the popup, so later escapes only raise the start event.
            TutorialDataLoader.HasShowedLabTutorial();
        }
        else
        {
            Eve.TriggerEvent(new E_RoundState(RoundState.GAME_STARTED));
        }
    }

}
