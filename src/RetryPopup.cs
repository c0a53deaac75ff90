/*
 * Offers a rewarded video to continue the round while a fill bar counts down from full to empty
 * over retryTime seconds. A timeout animates the popup out, logs the timeout, closes it and loads
 * the game over panel. A finished ad resurrects the player instead, and a failed ad loads the game
 * over panel. Pause events shift the start time so that paused seconds do not count.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RetryPopup : PopUp, EventListener
{
    public float retryTime = 5f;

    public Image fillBar;

    public PopUpAnimation popUpAnimation;

    float startTime = 0;
    float pauseTime = 0;

    bool isActive = false;

    private void Awake()
    {
        Eve.Listen<E_GameIsPaused>(GameIsPaused, this);
    }

    private void Start()
    {
        startTime = UnityEngine.Time.time;
        isActive = true;

        popUpAnimation.AnimationIn();
    }

    private void Update()
    {
        if (isActive && !GameSceneManager.GameIsPaused)
        {
            // Example with retryTime 5: after 2 seconds the fill is Lerp(1, 0, 0.4) = 0.6, and at
            // 5 seconds the else branch closes the popup.
            if (UnityEngine.Time.time - startTime < retryTime)
            {
                fillBar.fillAmount = Mathf.Lerp(1, 0, (UnityEngine.Time.time - startTime) / retryTime);
            }
            else
            {
                // Cleared first, so Close and its out animation start only once.
                isActive = false;
                Close();
            }
        }

    }

    public void WatchVideo()
    {
        if (AdsConfig.continueAdzone != null)
        {
            EventBuilder.Build(AdCategories.IS.CONTINUE_POPUP, AdActions.IS.CONTINUE_REWARDED);
            AdsConfig.continueAdzone.OnAdFailed += LoadGameOverPanel;
            AdsConfig.continueAdzone.showAd(Retry);
        }
        // Cleared whether or not an ad zone exists, so the countdown can no longer close the
        // popup.
        isActive = false;
            
    }

    public void Close()
    {
        popUpAnimation.AnimationOut(ClosePopUp);
    }
    

    /// <summary>
    /// The round is in play again without a new start, which would replay its banner and intro.
    /// </summary>
    private void Retry()
    {
        GameSceneManager.GameState = RoundState.GAME_STARTED;
        Eve.TriggerEvent(new E_RessurectPlayer());
        PrefabMonoSingleton<PopUpManager>.Instance.ClosePopUp();
    }

    private void LoadGameOverPanel()
    {
        PrefabMonoSingleton<PanelManager>.Instance.LoadPanel("Game Over Panel");
    }

    private void ClosePopUp()
    {
        EventBuilder.Build(AdCategories.IS.CONTINUE_POPUP, AdActions.IS.TIME_OUT);
        PrefabMonoSingleton<PopUpManager>.Instance.ClosePopUp();
        PrefabMonoSingleton<PanelManager>.Instance.LoadPanel("Game Over Panel");
    }

    private void OnDestroy()
    {
        Eve.CancelListener(this, "RetryPopup");
    }

    private void GameIsPaused(BaseEvent bEvent)
    {
        E_GameIsPaused temp = bEvent as E_GameIsPaused;

        if (temp.PauseGame)
        {
            pauseTime = Time.time;
        }
        else
        {
            // Moves the start forward by the paused span. Start 10, pause at 12 and resume at 15
            // give a start of 13, so the elapsed time picks up again at 2.
            startTime += Time.time - pauseTime;
        }
    }
}
