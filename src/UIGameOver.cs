/*
 * Game-over panel that starts HCSystem when it starts. Retry and Home each show their ad zone when
 * one is configured, log the choice and hand off to the UI controller.
 */
using UnityEngine;

public class UIGameOver : Panel
{
    // Use this for initialization
    void Start()
    {
        HCSystem.Init();
        HCSystem.Show();
    }

    public void Retry()
    {
        if (AdsConfig.gameOverRetryAdzone != null)
        {
            AdsConfig.gameOverRetryAdzone.showAd();
        }

        EventBuilder.Build(AnalyticsHelper.GetGameOverCategory(), AdActions.IS.RETRY, AdLabels.IS.ROUND, AdValues.IS.DEFAULT);
        // Passes false here; the pause panel's restart passes true.
        MonoSingleton<UIController>.Instance.Retry(false);
    }

    public void Home()
    {
        if (AdsConfig.gameOverHomeAdzone != null)
        {
            AdsConfig.gameOverHomeAdzone.showAd();
        }

        EventBuilder.Build(AnalyticsHelper.GetGameOverCategory(), AdActions.IS.HOME, AdLabels.IS.ROUND, AdValues.IS.DEFAULT);
        MonoSingleton<UIController>.Instance.Home();
    }
}
