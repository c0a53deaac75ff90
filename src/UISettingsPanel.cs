/*
 * Drives the settings panel's Google Play sign-in button and hides both that button and support
 * outside the main menu scene. GooglePlay toggles the sign-in state. UpdateGoogleButtonText sets
 * the label to login or log out, and it detaches itself from PlatformsSystem.OnActivationComplete
 * each time it runs, so each subscription fires at most once.
 */
using UnityEngine;
using UI = UnityEngine.UI;

public class UISettingsPanel : MonoBehaviour
{
    #region PUBLIC_VARIABLES

    public UI.Button googlePlayButton;

    public UI.Button facebookButton;

    public UI.Button supportButton;

    #endregion

    #region PRIVATE_VARIABLES

    private const string login = "Login";

    private const string logout = "Log out";

    #endregion

    void Awake()
    {
        googlePlayButton.gameObject.SetActive(true);

        if (LoadingManager.ActiveScene != "Main Menu")
        {
            googlePlayButton.gameObject.SetActive(false);
            supportButton.gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        UpdateGoogleButtonText();
    }

    public void GooglePlay()
    {
        bool signingIn = !PlatformsSystem.isSignedIn;

        if (signingIn)
        {
            // Subscribing before Login lets a completion that arrives after this method returns
            // relabel the button.
            PlatformsSystem.OnActivationComplete += UpdateGoogleButtonText;

            PlatformsSystem.Login(AdCategories.IS.SETTINGS_MM);
        }
        else
        {
            PlatformsSystem.Logout();
        }

        EventBuilder.Build(AdCategories.IS.SETTINGS_MM, AdActions.IS.GOOGLE_PLAY_LOGIN, AdLabels.IS.LOGIN,AdValues.IS.DEFAULT);

        UpdateGoogleButtonText();

        // The direct call above drops the handler, so it is added back while a login is still pending.
        if (signingIn && !PlatformsSystem.isSignedIn)
        {
            PlatformsSystem.OnActivationComplete += UpdateGoogleButtonText;
        }
    }

    private void UpdateGoogleButtonText(bool active = false)
    {
        // Removing a handler that is not attached does nothing in C#, so direct calls pass through
        // this line harmlessly.
        PlatformsSystem.OnActivationComplete -= UpdateGoogleButtonText;

        if (googlePlayButton == null)
        {
            return;
        }

        UI.Text googlePlayText = googlePlayButton.GetComponentInChildren<UI.Text>();

        if (googlePlayText == null)
        {
            return;
        }

        // A true argument forces the log out label without consulting isSignedIn. Direct calls use
        // the false default and fall through to the sign-in check.
        if (active)
        {
            googlePlayText.text = logout;
            return;
        }

        if (!PlatformsSystem.isSignedIn)
        {
            googlePlayText.text = login;
        }
        else
        {
            googlePlayText.text = logout;
        }
    }
}
