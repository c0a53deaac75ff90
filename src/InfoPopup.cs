/*
 * When unpauseOnClose is set, this popup pauses the game while shown by raising E_GameIsPaused on
 * enable and its reverse on disable. Close shuts it through PopUpManager, then reports its id to
 * Event_InfoPopupClosed listeners.
 */
using UnityEngine;

public class InfoPopup : PopUp
{
    public delegate void ClosedInfoPopupDelegate(string id);
    public static event ClosedInfoPopupDelegate Event_InfoPopupClosed;

    public bool unpauseOnClose = true; 
    private void OnEnable()
    {
        if(unpauseOnClose)
          Eve.TriggerEvent(new E_GameIsPaused(true, true));
    }

    private void OnDisable()
    {
        if (unpauseOnClose)
            Eve.TriggerEvent(new E_GameIsPaused(false, false));
    }

    public void Close()
    {
        PrefabMonoSingleton<PopUpManager>.Instance.ClosePopUp();

        if (Event_InfoPopupClosed != null)
            Event_InfoPopupClosed(popup);

    }
}
