/*
 * Renders one round of a level as a card and routes its button presses. Init must run first: it
 * stores the LevelData that SceneName, OpenLeaderBoard and OpenPoster read, and sets the lock
 * visuals. It shows the leaderboard only for unlocked, completed rounds and always ends with the
 * leaderboard closed. OpenPoster records the chosen scene with MainMenuManager before opening the
 * next panel, or shows the unlock popup for a locked round.
 */
using System.Collections.Generic;
using UnityEngine;
using UI = UnityEngine.UI;

public class UIRoundCard : MonoBehaviour
{
    #region PUBLIC_VARIABLES

    public UI.Image roundBackground;

    public UI.Text buttonText;

    public UILeaderboard leaderboard;

    public UIRoundCompleteBanner completeBanner;

    public GameObject lockedImage;

    public PanelButton button;

    public GameObject leaderboardCloseButton;

    #endregion

    #region PRIVATE_VARIABLES

    private LevelData levelData;

    #endregion

    public string SceneName
    {
        get
        {
            return levelData.sceneName;
        }
    }

    public void Init(LevelData roundInfo)
    {
        levelData = roundInfo;

        name = roundInfo.sceneName;

        buttonText.text = roundInfo.roundName;

        button.SetLockState(roundInfo.unlocked);

        if (roundInfo.unlocked)
        {
            roundBackground.sprite = LevelDataLoader.GetLevelImages(roundInfo.sceneName);

            if (roundInfo.completed)
            {
                leaderboard.Init(roundInfo);
                leaderboard.gameObject.SetActive(true);
            }
            else
            {
                leaderboard.gameObject.SetActive(false);
            }

            lockedImage.SetActive(false);
        }
        else
        {
            lockedImage.SetActive(true);
            leaderboard.gameObject.SetActive(false);
        }

        completeBanner.Init(roundInfo);

        // Runs last so a freshly initialised card never starts with its leaderboard or close
        // button open, whatever the branches above enabled.
        CloseLeaderboard();
    }

    public void OpenLeaderBoard()
    {
        EventBuilder.Build(AnalyticsHelper.GetRoundSelectCategory(levelData.roundName), AdActions.IS.LEADERBOARD_ROUND);

        leaderboard.OpenLeaderboard();
        leaderboardCloseButton.gameObject.SetActive(true);
    }

    public void CloseLeaderboard()
    {
        leaderboard.CloseLeaderboard();
        leaderboardCloseButton.gameObject.SetActive(false);
    }

    public void OpenPoster()   
    {
        if (levelData.unlocked)
        {
            // The scene is stored first; UIWeaponEquip.DoStart later loads
            // MainMenuManager.SceneToLoad when the fight starts from the main menu.
            SelectRound();
            button.OpenPanel();
        }
        else
        {
            PopUpManager.Instance.LoadPopUp("Unlock This By Popup", levelData.LevelName, levelData.roundName);
        }
    }

    private void SelectRound()
    {
        EventBuilder.Build(AnalyticsHelper.GetRoundSelectCategory(levelData.sceneName), AdActions.IS.SELECT_ROUND, new Dictionary<string, object>
        {
            {"scene-name", levelData.sceneName }
        });

        MonoSingleton<MainMenuManager>.Instance.SetSceneToLoad(levelData.sceneName);
    }
}
