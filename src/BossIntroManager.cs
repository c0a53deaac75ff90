/*
 * While enabled, this component listens for finished dialogs. When the dialog whose id equals
 * finalId completes, it raises a GAME_STARTED round state.
 */
using UnityEngine;

public class BossIntroManager : MonoBehaviour
{
    public string finalId;

    void OnEnable()
    {
        UIDialogs.Event_DialogWithIdCompleted += UIDialogs_Event_DialogWithIdCompleted;
    }

    void OnDisable()
    {
        UIDialogs.Event_DialogWithIdCompleted -= UIDialogs_Event_DialogWithIdCompleted;
    }

    void UIDialogs_Event_DialogWithIdCompleted(string id)
    {
        if (finalId == id)
            Eve.TriggerEvent(new E_RoundState(RoundState.GAME_STARTED));
    }
}
