/*
 * Handles the title screen: starting the game, opening external social pages, platform sign-in and
 * leaderboards, and muting music or sound effects. StartGame plays the start button's exit
 * animation. After a short delay, DoStart loads either the main menu or the next unfinished
 * tutorial part, depending on saved game and tutorial data. Start also refreshes an existing
 * social login and sends the title screen view event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UI = UnityEngine.UI;
using NormenoFacebook;

public class UITitleScreenPanel : MonoBehaviour
{
    #region PUBLIC_VARIABLES

    public UI.Button googleButton;

    public UI.Button gameCenterButton;

    public UI.Button sfxButton;

    public UI.Button musicButton;

    public Animator startButtonAnimator;

    #endregion

    #region UNITY_METHODS

    void Awake()
    {
        // The Google button starts shown and the game center button hidden; no platform check is
        // made here.
        googleButton.gameObject.SetActive(true);
        gameCenterButton.gameObject.SetActive(false);
    }

    void Start()
    {
        if (FacebookManager.IsLoggedIn)
        {
            FacebookManager.AlreadyLoggedIn();
        }
        EventBuilder.Build(ScreenNames.IS.TITLE_SCREEN);
    }
    #endregion

    #region PUBLIC_METHODS

    public void ActivatePanel()
    {
        gameObject.SetActive(true);
    }

    public void StartGame()
    {
        EventBuilder.Build(AdCategories.IS.TITLE_SCREEN, AdActions.IS.START);
        startButtonAnimator.SetBool("exit", true);
        StartCoroutine(DoStart());
    }

    public void OpenFacebook()
    {
        Application.OpenURL("https://www.facebook.com/ExampleBrawlerGame");
    }
    public void OpenTwitter()
    {
        Application.OpenURL("https://twitter.com/examplebrawlergame");
    }

    public void GameCenter()
    {
        // Signing in comes first; only a player who is already signed in is shown the leaderboard.
        if (!PlatformsSystem.isSignedIn)
        {
            PlatformsSystem.Login(AdCategories.IS.TITLE_SCREEN);
        }
        else
        {
            PlatformsSystem.Show(PlatformLeaderboardsId.obrotra_leaderboard_1);
        }
    }

    public void GooglePlayServices()
    {
        if (!PlatformsSystem.isSignedIn)
        {
            PlatformsSystem.Login(AdCategories.IS.TITLE_SCREEN);
        }
        else
        {
            PlatformsSystem.Show(PlatformLeaderboardsId.obrotra_leaderboard_1);
        }
    }

    public void Achievements()
    {
        PlatformsSystem.Show(PlatformLeaderboardsId.obrotra_leaderboard_1);
    }

    public void ToggleMusic()
    {
        bool type = MonoSingleton<SoundManager>.Instance.ToggleMuteMusic();

        ChangeSprite(type, musicButton);
    }

    public void ToggleSFX()
    {
        bool type = MonoSingleton<SoundManager>.Instance.ToggleMuteSFX();

        ChangeSprite(type, sfxButton);
    }

    #endregion

    #region PRIVATE_METHODS

    IEnumerator DoStart()
    {
        // The delay lets the exit animation triggered in StartGame play before the scene changes.
        yield return new WaitForSeconds(0.5f);

        if (GameDataLoader.GameData.showTutorial)
        {
            // The checks run from the latest part down. With part two done, part three loads
            // regardless of the part one flag; with neither done, part one loads.
            if (TutorialDataLoader.TutorialData.tutorialPartTwoCompleted)
            {
                LoadingManager.LoadScene("Tutorial Part 3");
            }
            else if (TutorialDataLoader.TutorialData.tutorialPartOneCompleted)
            {
                LoadingManager.LoadScene("Tutorial Part 2");
            }
            else
            {
                LoadingManager.LoadScene("Tutorial Part 1");
            }
        }
        else
        {
            LoadingManager.LoadScene("Main Menu");
        }
    }

    private void ChangeSprite(bool state, UI.Button button)
    {
        // The button's own sprite-state slots serve as the two icons: the disabled sprite when the
        // toggle returns true, the pressed sprite otherwise.
        if (state)
        {
            button.image.sprite = button.spriteState.disabledSprite;
        }
        else
        {
            button.image.sprite = button.spriteState.pressedSprite;
        }
    }

    #endregion
}
