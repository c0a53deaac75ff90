using System;
using UnityEngine;

/// <summary>
/// Shows one popup at a time from Resources, over everything else.
/// </summary>
public class PopUpManager : PrefabMonoSingleton<PopUpManager>
{
    const string popUpsPath = "Prefabs/UI/PopUps/";
    public static bool isPopUpOn { get; private set; }

    PopUp lastPopUp;

    /// <summary>
    /// Popup prefabs live under Resources, e.g. "Internet Error Popup" loads
    /// Prefabs/UI/PopUps/Internet Error Popup. The same popup already open stays, so one that is
    /// asked for every frame (a challenge failing on) keeps its buttons; another one replaces it,
    /// except the Force Update Popup, which stays.
    /// </summary>
    public void LoadPopUp(string popUpName, string title = "", string message = "", Action closeAction = null, Action yesAction = null)
    {
        if (lastPopUp != null && (lastPopUp.popup == popUpName || lastPopUp.popup == PopUpNames.FORCE_UPDATE))
        {
            return;
        }

        if (lastPopUp != null)
        {
            Destroy(lastPopUp.gameObject);
        }

        PopUp prefab = Resources.Load<PopUp>(popUpsPath + popUpName);
        if (prefab == null)
        {
            Debug.Log(popUpName + " could not be loaded");
            return;
        }

        lastPopUp = Instantiate(prefab);
        lastPopUp.Init(transform);
        isPopUpOn = true;
        lastPopUp.Open(popUpName, title, message, closeAction, yesAction);
    }

    public void ClosePopUp()
    {
        if (lastPopUp != null)
        {
            Destroy(lastPopUp.gameObject);
        }

        lastPopUp = null;
        isPopUpOn = false;
    }
}
