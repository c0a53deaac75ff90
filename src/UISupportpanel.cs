/*
 * Support menu buttons. Each one plays a UI sound, then opens an external page, another panel or a
 * prefilled support email. Where Close goes depends on the active scene.
 */
using UnityEngine;

public class UISupportpanel : MonoBehaviour
{
    public void FAQ()
    {
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.General, false);
        Application.OpenURL("http://www.game.example/faq/");
    }

    public void Close()
    {
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.Negative, false);
        // Back to the pause panel in a fight, to the menu in the main menu.
        if (LoadingManager.ActiveScene == "Main Menu")
        {
            PrefabMonoSingleton<PanelManager>.Instance.ClosePanel();
        }
        else
        {
            PrefabMonoSingleton<PanelManager>.Instance.LoadPanel("Pause Panel");
        }
    }

    public void PrivacyPolicy()
    {
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.General, false);
        Application.OpenURL("http://www.game.example/privacy-policy/");
    }

    public void Credits()
    {
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.General, false);
        PrefabMonoSingleton<PanelManager>.Instance.LoadPanel("Credits Panel");
    }

    public void TAndG()
    {
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.General, false);
        Application.OpenURL("http://www.game.example/terms-of-use/");
    }

    public void ContactUs()
    {
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.General, false);
        // The analytics event is logged before the mail client opens.
        EventBuilder.Build(AdCategories.IS.SUPPORT_MM, AdActions.IS.CONTACT_US);
        SendSupportEmail();
    }

    private void SendSupportEmail()
    {
        string email = "support@game.example";

        // Title
        string strTitle = WWW.EscapeURL("Game Support").Replace("+", "%20");
        // Body
        string strBody;
        strBody = FeedbackDeviceInfo.GetInfo();

        Application.OpenURL("mailto:" + email + "?subject=" + strTitle + "&body=" + strBody);
    }

}
