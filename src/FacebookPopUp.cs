/*
 * Popup that animates in on start and offers a Facebook login, listening for the manager's login
 * success and failure events while enabled. Connect starts the login, logs an analytics event and
 * records this popup's category so the result events are logged under it. Either outcome logs
 * again and closes through the out animation, whose callback marks the popup as shown and removes
 * it via the popup manager.
 */
using NormenoFacebook;
using UnityEngine;

public class FacebookPopUp : PopUp
{
    public PopUpAnimation popUpAnimation;

    private void Start()
    {
        popUpAnimation.AnimationIn();
    }

    private void OnEnable()
    {
        // Paired with the removal in OnDisable so a disabled popup stops reacting to login
        // results.
        FacebookManager.Event_LoginSuccessful += FacebookManager_Event_LoginSuccessful;
        FacebookManager.Event_LoginFailed += FacebookManager_Event_LoginFailed;
    }

    private void OnDisable()
    {
        FacebookManager.Event_LoginSuccessful -= FacebookManager_Event_LoginSuccessful;
        FacebookManager.Event_LoginFailed -= FacebookManager_Event_LoginFailed;
    }

    public void Connect()
    {
        FacebookManager.Login();
        EventBuilder.Build(AdCategories.IS.FB_LOGIN_POPUP, AdActions.IS.FACEBOOK_LOGIN, AdLabels.IS.LOGIN, AdValues.IS.DEFAULT);
        AnalyticsHelper.FacebookLoginCategory = AdCategories.IS.FB_LOGIN_POPUP;
        MonoSingleton<OverWriteHandler>.Instance.Init();
    }

    public void Close()
    {
        popUpAnimation.AnimationOut(ClosePopUp);
    }

    private void ClosePopUp()
    {
        GameDataLoader.FacebookPopUpShowed();
        PrefabMonoSingleton<PopUpManager>.Instance.ClosePopUp();
    }

    private void FacebookManager_Event_LoginSuccessful()
    {
        EventBuilder.Build(AnalyticsHelper.FacebookLoginCategory, AdActions.IS.SUCCESS, AdLabels.IS.LOGIN, AdValues.IS.DEFAULT);
        Close();
    }

    private void FacebookManager_Event_LoginFailed(string error)
    {
        EventBuilder.Build(AnalyticsHelper.FacebookLoginCategory, AdActions.IS.FAIL, AdLabels.IS.LOGIN, AdValues.IS.DEFAULT);
        Close();
    }
}
