using UnityEngine;
using NormenoFacebook;

public class UIPausePanel : Panel
{

    /// <summary>
    /// Pausing toggles music and SFX; every exit path must toggle them back or sound stays flipped.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        Eve.TriggerEvent(new E_GameIsPaused(true,true));


        //analytics
        AnalyticsHelper.LogIllumiesCollected(AdCategories.IS.PAUSE_GP);
        MonoSingleton<SoundManager>.Instance.ToggleMuteMusic();
        MonoSingleton<SoundManager>.Instance.ToggleMuteSFX();
    }

    public void Resume()
    {
        MonoSingleton<SoundManager>.Instance.ToggleMuteMusic();
        MonoSingleton<SoundManager>.Instance.ToggleMuteSFX();
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.General);
        Eve.TriggerEvent(new E_GameIsPaused(false, false));
        PrefabMonoSingleton<PanelManager>.Instance.ClosePanel();
    }

    public void Settings()
    {
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.General);
        PrefabMonoSingleton<PanelManager>.Instance.LoadPanel("Settings Panel");
    }

    /// <summary>
    /// No toggle here, unlike Resume and Home.
    /// </summary>
    public void Restart()
    {
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.General);

        EventBuilder.Build(AdCategories.IS.PAUSE_GP, AdActions.IS.GAMEPLAY_RETRY, AdLabels.IS.ROUND, AdValues.IS.DEFAULT);
        MonoSingleton<UIController>.Instance.Retry(true);
    }

    public void Home()
    {
        MonoSingleton<SoundManager>.Instance.ToggleMuteMusic();
        MonoSingleton<SoundManager>.Instance.ToggleMuteSFX();
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.General);

        EventBuilder.Build(AdCategories.IS.PAUSE_GP, AdActions.IS.HOME, AdLabels.IS.ROUND, AdValues.IS.DEFAULT);

        
        // Read before Home() is called, so the scene being left is what gets checked.
        string scene = LoadingManager.ActiveScene;

        MonoSingleton<UIController>.Instance.Home();
        // These two scenes reload themselves; any other goes to the main menu.
        if (scene == "SlaughterHouse" || scene == "Battlelab")
        {
            LoadingManager.LoadScene(scene);
        }
        else
        {
            LoadingManager.LoadScene("Main Menu");
        }
        
    }
}
