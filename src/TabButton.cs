using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tab bar's button for one tab: tapping it opens the tab; it cannot be tapped while its tab
/// is open.
/// </summary>
public class TabButton : MonoBehaviour
{
    public MainMenuTabNavigation.TabID ID;
    public Button button;

    public void OpenTab()
    {
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.General);
        MonoSingleton<MainMenuTabNavigation>.Instance.OpenTab(ID);
    }

    public void ActivateTab()
    {
        button.interactable = false;
    }

    public void ResetTab()
    {
        button.interactable = true;
    }
}
