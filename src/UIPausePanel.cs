/*
 * Pause panel that, on enable, announces the pause, logs collected currency and mutes both sound
 * sources after saving their mute flags, which OnDisable puts back. Resume unpauses and closes the
 * panel, and Settings swaps to the settings panel. Restart and Home log analytics and hand off to
 * the UI controller, and Home also loads a scene.
 */
using UnityEngine;
using NormenoFacebook;

public class UIPausePanel : Panel
{

    /// <summary>
    /// Captured in OnEnable before mute is forced on, and read back in OnDisable.
    /// </summary>
    private bool musicMuted;
    private bool sfxMuted;

    /// <summary>
    /// Pausing mutes music and SFX; the panel gives back the player's own mute when it goes.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        Eve.TriggerEvent(new E_GameIsPaused(true,true));


        //analytics
        AnalyticsHelper.LogIllumiesCollected(AdCategories.IS.PAUSE_GP);
        musicMuted = MonoSingleton<SoundManager>.Instance.musicSource.mute;
        sfxMuted = MonoSingleton<SoundManager>.Instance.efxSource.mute;
        // This must follow the two reads above, or OnDisable would put back true.
        MonoSingleton<SoundManager>.Instance.musicSource.mute = MonoSingleton<SoundManager>.Instance.efxSource.mute = true;
    }

    private void OnDisable()
    {
        MonoSingleton<SoundManager>.Instance.musicSource.mute = musicMuted;
        MonoSingleton<SoundManager>.Instance.efxSource.mute = sfxMuted;
    }

    public void Resume()
    {
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.General);
        Eve.TriggerEvent(new E_GameIsPaused(false, false));
        PrefabMonoSingleton<PanelManager>.Instance.ClosePanel();
    }

    public void Settings()
    {
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.General);
        // If this is the manager's current panel, LoadPanel destroys it, which runs OnDisable and
        // restores the saved mute flags while settings is open.
        PrefabMonoSingleton<PanelManager>.Instance.LoadPanel("Settings Panel");
    }

    public void Restart()
    {
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.General);

        EventBuilder.Build(AdCategories.IS.PAUSE_GP, AdActions.IS.GAMEPLAY_RETRY, AdLabels.IS.ROUND, AdValues.IS.DEFAULT);
        MonoSingleton<UIController>.Instance.Retry(true);
    }

    public void Home()
    {
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.General);

        EventBuilder.Build(AdCategories.IS.PAUSE_GP, AdActions.IS.HOME, AdLabels.IS.ROUND, AdValues.IS.DEFAULT);

        
        // The scene name is read before Home runs, so the check below sees the scene the player
        // paused in.
        string scene = LoadingManager.ActiveScene;

        MonoSingleton<UIController>.Instance.Home();
        // The Battle Lab reloads itself onto its pick; any other scene, the SlaughterHouse too (its
        // own Home), goes to the main menu.
        if (scene == "Battlelab")
        {
            LoadingManager.LoadScene(scene);
        }
        else
        {
            LoadingManager.LoadScene("Main Menu");
        }
        
    }
}
