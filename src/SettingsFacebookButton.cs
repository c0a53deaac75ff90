/*
 * Drives the Facebook button in settings. Its label follows the login state, and a press shows a
 * loader popup, checks for internet, then logs in or out. Results arrive through FacebookManager
 * events, which the button subscribes to only while it is enabled. Each handler closes the popup
 * and logs analytics, and the login-success and logout handlers also change the label.
 */
using NormenoFacebook;
using UnityEngine;
using UnityEngine.UI;

public class SettingsFacebookButton : MonoBehaviour
{
    public Text title;

    void OnEnable()
    {
        if (!FacebookManager.IsLoggedIn)
        {
            title.text = "CONNECT";
        }
        else
        {

            title.text = "LOG OUT";
        }

        // Handlers are added on every enable and removed in OnDisable, so each add has a matching
        // removal.
        FacebookManager.Event_LoginSuccessful += LoginSuccessfull;
        FacebookManager.Event_LoginFailed += LoginFailed;
        FacebookManager.Event_LogOutSuccessful += FacebookManager_Event_LogOutSuccessful;
    }

    void OnDisable()
    {
        FacebookManager.Event_LoginSuccessful -= LoginSuccessfull;
        FacebookManager.Event_LoginFailed -= LoginFailed;
        FacebookManager.Event_LogOutSuccessful -= FacebookManager_Event_LogOutSuccessful;
    }

    public void Connect()
    {
        MonoSingleton<OverWriteHandler>.Instance.Init();
        // The loader popup is closed by the login, failure and logout handlers.
        PopUpManager.Instance.LoadPopUp("Soft loader Popup");

        if (!FacebookManager.IsLoggedIn)
        {
            InternetCheck.CheckForInternet("SettingsFB : connect", HasInternet, NoInternet);
        }
        else
        {
            InternetCheck.CheckForInternet("SettingsFB : logout", FacebookManager.LogOut, NoInternet);
        }
    }

    void HasInternet()
    {
        FacebookManager.Login();
        EventBuilder.Build(AdCategories.IS.SETTINGS_MM, AdActions.IS.FACEBOOK_LOGIN, AdLabels.IS.LOGIN, AdValues.IS.DEFAULT, null);
        // Later success and failure events report this category.
        AnalyticsHelper.FacebookLoginCategory = AdCategories.IS.SETTINGS_MM; //Setting the facebook login category to Settings MM
    }

    void NoInternet()
    {
        PopUpManager.Instance.LoadPopUp("Internet Error Popup");
    }

    #region EventHandlers
    void LoginSuccessfull()
    {
        PopUpManager.Instance.ClosePopUp();
        EventBuilder.Build(AnalyticsHelper.FacebookLoginCategory, AdActions.IS.SUCCESS, AdLabels.IS.LOGIN, AdValues.IS.DEFAULT, null);
        title.text = "LOG OUT";
    }

    /// <summary>
    /// The label is left as it was, since no login took place.
    /// </summary>
    void LoginFailed(string error)
    {
        EventBuilder.Build(AnalyticsHelper.FacebookLoginCategory, AdActions.IS.FAIL, AdLabels.IS.LOGIN, AdValues.IS.DEFAULT, null);
        PopUpManager.Instance.ClosePopUp();
    }

    void FacebookManager_Event_LogOutSuccessful()
    {
        EventBuilder.Build(AdCategories.IS.SETTINGS_MM, AdActions.IS.FACEBOOK_LOGOUT, null);

        PopUpManager.Instance.ClosePopUp();
        title.text = "CONNECT";
    }
    #endregion
}
