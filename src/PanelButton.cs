/*
 * A menu button that plays a click, logs the panel and its lock state, and opens the panel with a
 * history entry and its transition.
 */
using UnityEngine;

/// <summary>
/// Opens a main menu panel; a locked one shows its lock.
/// </summary>
public class PanelButton : MonoBehaviour
{
    public MainMenuPanelNavigation.PanelID panel;
    public string parameter;
    public MainMenuPanelNavigation.TransitionID transition;
    public GameObject lockImage;

    private bool isLocked;

    public void SetLockState(bool unlocked)
    {
        isLocked = !unlocked;
        lockImage.SetActive(isLocked);
    }

    public void OpenPanel()
    {
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.General);
        // The lock is only logged here; the panel opens either way.
        AnalyticsHelper.LogPanelEvent(panel, isLocked);
        MonoSingleton<MainMenuPanelNavigation>.Instance.OpenPanel(panel, parameter, true, transition);
    }
}
