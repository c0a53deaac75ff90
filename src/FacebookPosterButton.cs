/*
 * Button that hides itself when the player is already logged into Facebook and otherwise listens
 * for login results while enabled. Connect shows a soft loader popup, checks connectivity, and
 * then either starts the login or shows an internet error popup. On either login result it logs
 * analytics under the stored category, hides the button and closes a popup through the popup
 * manager.
 */
using NormenoFacebook;
using UnityEngine;

public class FacebookPosterButton : MonoBehaviour
{
    private void OnEnable()
    {
        if (FacebookManager.IsLoggedIn)
        {
            gameObject.SetActive(false);
        }
        else
        {
            FacebookManager.Event_LoginSuccessful += LoginSuccessfull;
            FacebookManager.Event_LoginFailed += LoginFailed;
        }
    }

    private void OnDisable()
    {
        // Removing a handler that was never added, as on the logged-in path, does nothing for a C#
        // event.
        FacebookManager.Event_LoginSuccessful -= LoginSuccessfull;
        FacebookManager.Event_LoginFailed -= LoginFailed;
    }

    public void Connect()
    {
        PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Soft loader Popup", string.Empty, string.Empty);
        InternetCheck.CheckForInternet("Facebook : connect", HasInternet, NoInternet);
        MonoSingleton<OverWriteHandler>.Instance.Init();
    }

    private void HasInternet()
    {
        FacebookManager.Login();
    }

    private void NoInternet()
    {
        PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Internet Error Popup", string.Empty, string.Empty);
    }

    private void LoginSuccessfull()
    {
        EventBuilder.Build(AnalyticsHelper.FacebookLoginCategory, AdActions.IS.SUCCESS, AdLabels.IS.LOGIN, AdValues.IS.DEFAULT);
        gameObject.SetActive(false);
        PrefabMonoSingleton<PopUpManager>.Instance.ClosePopUp();
    }

    private void LoginFailed(string error)
    {
        EventBuilder.Build(AnalyticsHelper.FacebookLoginCategory, AdActions.IS.FAIL, AdLabels.IS.LOGIN, AdValues.IS.DEFAULT);
        gameObject.SetActive(false);
        PrefabMonoSingleton<PopUpManager>.Instance.ClosePopUp();
    }
}
