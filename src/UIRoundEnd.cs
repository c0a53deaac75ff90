/*
 * Round-end panel. On Start it reads the round's score and fills the score, best score and title.
 * For a player logged in to Facebook it also submits the score online or saves it locally, and
 * merges it into the cached leaderboard that topPlayers shows. When logged out it shows a login
 * button and listens for login results, closing the current popup on either outcome. Next and
 * Replay first show a forward or retry ad when one is configured, then leave or reload the round.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using LorbeNia;
using Facebook.Unity;
using NormenoFacebook;

public class UIRoundEnd : Panel
{
    public Text titleComponent;
    public Text score;
    public Text highScore;
    public UITopPlayers topPlayers;
    public Button facebookLoginButton;
    public float vanDuration = 5f;

    /// <summary>
    /// Scene the leaderboard belongs to; ScoreCheck or SetLeaderboard sets it, and SubmitScore
    /// reuses it.
    /// </summary>
    private string sceneName = string.Empty;
    /// <summary>
    /// Player entry built in ScoreCheck and read later by the internet-check callbacks to submit or
    /// save it.
    /// </summary>
    private LeaderboardFBEntry entry;


    private void Start()
    {
        ScoreCheck();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if (FB.IsLoggedIn)
        {
            topPlayers.ShowLeaderBoardUI(true);
            facebookLoginButton.image.enabled = false;
        }
        else
        {
            topPlayers.ShowLeaderBoardUI(false);
            facebookLoginButton.image.enabled = true;
            FacebookManager.Event_LoginSuccessful += LoginSuccesfull;
            FacebookManager.Event_LoginFailed += LoginFailed;
        }        
    }

    private void OnDisable()
    {
        // When login succeeded through LoginSuccesfull, both handlers were already removed there,
        // so only a logged-out panel unsubscribes here.
        if (!FB.IsLoggedIn)
        {
            FacebookManager.Event_LoginSuccessful -= LoginSuccesfull;
            FacebookManager.Event_LoginFailed -= LoginFailed;
        } 
        
    }

    /// <summary>
    /// Merges the player's entry into the cached round leaderboard: an existing entry is raised
    /// only if the new score is higher, a new one is inserted before the first lower score, or
    /// last.
    /// </summary>
    public void SetLeaderboard(LeaderboardFBEntry myEntry)
    {
        List<LeaderboardFBEntry> list = new List<LeaderboardFBEntry>();

        sceneName = myEntry.Scene;

        topPlayers.SetSceneName(sceneName);

        if (ParseLeaderboardsManager.RoundsLeaderboard.ContainsKey(sceneName))
        {
            // The cached list itself, so the merge below changes the stored leaderboard in place.
            list = ParseLeaderboardsManager.RoundsLeaderboard[sceneName];

            LeaderboardFBEntry entry = list.Find(item => item.FacebookID == myEntry.FacebookID);

            if (entry != null)
            {
                if (myEntry.Score > entry.Score)
                {
                    entry.UpdateScore(myEntry.Score);
                }
            }
            else
            {
                // A new score goes before the first lower score, or last when none is lower.
                int index = list.FindIndex(item => myEntry.Score > item.Score);
                // Example with scores 900, 500, 300: a new 600 goes in at index 1. A new 500 is
                // not greater than the existing 500, so it lands at index 2. A new 100 finds no
                // index and is appended.
                list.Insert(index != -1 ? index : list.Count, myEntry);
            }
        }
        else
        {
            // An uncached scene gets a fresh list holding only this entry; it is shown but not
            // stored in RoundsLeaderboard.
            list.Add(myEntry);
        }

        

        topPlayers.UpdateTopPlayers(list);
		topPlayers.SetProfilePictures();
    }


    public void Next()
    {
        if (AdsConfig.gameCompleteForwardAdzone != null)
            AdsConfig.gameCompleteForwardAdzone.showAd();
        // Every round except the finale hides the screen and gameplay UI, raises the pause event
        // and goes back to the main menu, where the next round is picked; the finale opens the
        // what's-next popup instead.
        if (LoadingManager.ActiveScene != "GamesCon_Round_10")
        {
            gameObject.SetActive(false);
            MonoSingleton<UIGamePlay>.Instance.gameObject.SetActive(false);
            Eve.TriggerEvent(new E_GameIsPaused(true, true));
            LoadingManager.LoadScene("Main Menu");
        }
        else
        {
            PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Whats next Popup");
        }
        
    }

    public void Replay()
    {
        if (AdsConfig.gameCompleteRetryAdzone != null)
            AdsConfig.gameCompleteRetryAdzone.showAd();
        LoadingManager.LoadScene(LoadingManager.ActiveScene);
    }

    public void UpdateScoreAndTitle(int Score, int highSCore, string roundName)
    {
        score.text = Score.ToString();
        highScore.text = highSCore.ToString();
        // Two spaces separate the round name from COMPLETE.
        titleComponent.text = roundName + "  COMPLETE";
    }

    public void LastMinuteLoginAndSaveScore()
    {
        // SubmitScore removes itself after submitting, so only the next retrieved user's score is
        // sent, and only once.
        FacebookManager.Event_UserRetrievedSuccessful += SubmitScore;
    }
    
    public void FacebookLogin()
    {
        PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Soft loader Popup");

        // Removing before adding keeps this handler from being subscribed twice when OnEnable
        // already added it.
        FacebookManager.Event_LoginFailed -= LoginFailed;
        FacebookManager.Event_LoginFailed += LoginFailed;

        InternetCheck.CheckForInternet("UIRoundEnd : facebook", HasInternet, NoInternet);
    }

    private void HasInternet()
    {
        FacebookManager.Login();
    }

    private void NoInternet()
    {
        PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Internet Error Popup");
    }

    private void SubmitScore(FacebookUser user)
    {
        int score = MonoSingleton<UIGamePlay>.Instance.GetScore();
        // Uses the live gameplay score and sceneName as last set by ScoreCheck or SetLeaderboard.
        LeaderboardFBEntry newEntry = new LeaderboardFBEntry(user.FirstName, score, user.Id, sceneName);

        ParseLeaderboardsManager.Instance.SubmitScore(newEntry);

        FacebookManager.Event_UserRetrievedSuccessful -= SubmitScore;
    }

    private void ScoreCheck()
    {
        int score = MonoSingleton<UIGamePlay>.Instance.GetScore();

		// A negative score skips the leaderboard work and leaves the score texts as they are.
		if(score > -1)
        {
		    LevelData levelDetails = LevelDataLoader.GetLevelDetailsbySceneName (LoadingManager.ActiveScene);
            sceneName = levelDetails.sceneName;
            topPlayers.SetSceneName(sceneName);

            if (FB.IsLoggedIn)
            {
                entry = new LeaderboardFBEntry(FacebookManager.FacebookUser.FirstName,
                                                              score,
                                                              AccessToken.CurrentAccessToken.UserId,
                                                              levelDetails.sceneName);
                entry.SetPicture(FacebookManager.FacebookUser.ProfilePicture);
                // The entry field is set just above, since both callbacks read it.
                InternetCheck.CheckForInternet("UIRoundEnd : score check", InternetIsOnSubmit, InternetIsOffSaveLocally);
                SetLeaderboard(entry);
            }

			UpdateScoreAndTitle(score, levelDetails.playerScore, levelDetails.roundName);
        }
    }

    private void LoginSuccesfull()
    {
        FacebookManager.Event_LoginSuccessful -= LoginSuccesfull;
        FacebookManager.Event_LoginFailed -= LoginFailed;
        facebookLoginButton.image.enabled = false;

        // Closes the current popup through PopUpManager; FacebookLogin loads a loader popup before
        // it starts the login.
        PrefabMonoSingleton<PopUpManager>.Instance.ClosePopUp();
    }

    private void LoginFailed(string error)
    {
        // Only the failure handler is removed, so LoginSuccesfull stays subscribed for a later
        // attempt.
        FacebookManager.Event_LoginFailed -= LoginFailed;

        PrefabMonoSingleton<PopUpManager>.Instance.ClosePopUp();
    }

    private void InternetIsOnSubmit()
    {
        ParseLeaderboardsManager.Instance.SubmitScore(entry);
    }
    private void InternetIsOffSaveLocally()
    {
        LeaderboardTempSaveDataLoader.SaveLocally(entry);
    }
}
