using UnityEngine;

/// <summary>
/// The back button of the panels, shown while there is a panel to go back from.
/// </summary>
public class PanelBackButton : MonoSingleton<PanelBackButton>
{
    public GameObject button;

    public void Back()
    {
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.Negative);
        MonoSingleton<MainMenuPanelNavigation>.Instance.OpenPreviousPanel();
    }

    public void ActivateButton()
    {
        button.SetActive(true);
    }

    public void DeactivateButton()
    {
        button.SetActive(false);
    }
}
