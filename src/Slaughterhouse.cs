/*
 * Runs the arena leaderboard panel. It shows the player's best arena score and rank, fills the
 * global and friends boards, and attaches Facebook profile pictures to their entries. Data cached
 * in ParseLeaderboardsManager is used at Awake. When the player is logged out, OnEnable subscribes
 * to login, user, friends and leaderboard events so boards and pictures fill in as each arrives,
 * and most handlers unsubscribe after their first useful call. On return from the arena scene,
 * Start runs ScoreCheck, which updates the boards and either submits the new entry or saves it,
 * depending on an internet check.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using System;
using System.Collections.Generic;
using LorbeNia;
using NormenoFacebook;

public class Slaughterhouse : Panel, EventListener
{
    public UIArenaPlayerHighScore playerHighScore;

	public LeaderBoard globalLeaderBoard;
	public LeaderBoard friendsLeaderboard;

    public Button facebookButton;
    public Button inviteButton;

    LeaderboardFBEntry entry;

    protected void Awake()
    {
        // Without a current access token the player is treated as not on the board.
        LeaderboardFBEntry player = ParseLeaderboardsManager.ArenaGlobalLeaderboard.Find(item => AccessToken.CurrentAccessToken != null && item.FacebookID == AccessToken.CurrentAccessToken.UserId);

        if (player != null)
        {
            // The player's rank is their place in the global list, counted from one.
            int indexPosition = ParseLeaderboardsManager.ArenaGlobalLeaderboard.IndexOf(player) + 1;
            playerHighScore.SetPlayerHighScore(player.Score, indexPosition);
        }
        else
        {
            // When the player is not on the board, the saved arena score is shown with no rank.
            playerHighScore.SetPlayerHighScore(GameDataLoader.GameData.arenaScore, 0);
        }

        // Boards are filled from the cache only when logged in; otherwise SetGlobalLeaderboards
        // and SetFriendsLeaderboards fill them when the lists arrive.
        if (FB.IsLoggedIn)
        {
            globalLeaderBoard.InitializeLeaderBoard(ParseLeaderboardsManager.ArenaGlobalLeaderboard);
            friendsLeaderboard.InitializeLeaderBoard(ParseLeaderboardsManager.ArenaFriendsLeaderboard);
        }

    }

    /// <summary>
    /// Back from an arena run, the arena's high score is checked on the boards.
    /// </summary>
    private void Start()
    {
        // LoadScene below is what sends the player into SlaughterHouse, so this matches a return
        // from an arena run.
        if (LoadingManager.PreviousScene == "SlaughterHouse")
        {
            ScoreCheck(GameDataLoader.GameData.arenaScore);
        }
    }

    protected override void OnEnable()
	{
        base.OnEnable();


        // While logged out, the panel listens for the whole login chain: login result, user data,
        // friend list and both leaderboards. When already logged in, only the cached pictures are
        // applied.
        if (!FB.IsLoggedIn)
        {
            FacebookManager.Event_LoginSuccessful += LoginSuccesfull;
            FacebookManager.Event_LoginFailed += LoginFailed;
            FacebookManager.Event_UserRetrievedSuccessful += FacebookUserRecieved;
            FacebookManager.Event_FriendsRecievedSuccessful += FriendsRecieved;
            ParseLeaderboardsManager.Event_GlobalArenaLeaderboardsRecieved += SetGlobalLeaderboards;
            ParseLeaderboardsManager.Event_FriendsArenaLeaderboardsRecieved += SetFriendsLeaderboards;

            facebookButton.gameObject.SetActive(true);
            inviteButton.gameObject.SetActive(false);
        }
        else
        {
            facebookButton.gameObject.SetActive(false);
            inviteButton.gameObject.SetActive(true);
            SetProfilePictures();
        }
        
        EventBuilder.Build( ScreenNames.IS.SLAUGHTERHOUSE_MM );
    }

    void OnDisable()
    {
        // Removes the OnEnable subscriptions when still logged out; removing a handler that is not
        // attached has no effect.
        if (!FB.IsLoggedIn)
        {
            FacebookManager.Event_LoginSuccessful -= LoginSuccesfull;
            FacebookManager.Event_LoginFailed -= LoginFailed;
            FacebookManager.Event_UserRetrievedSuccessful -= FacebookUserRecieved;
            FacebookManager.Event_FriendsRecievedSuccessful -= FriendsRecieved;
            ParseLeaderboardsManager.Event_GlobalArenaLeaderboardsRecieved -= SetGlobalLeaderboards;
            ParseLeaderboardsManager.Event_FriendsArenaLeaderboardsRecieved -= SetFriendsLeaderboards;
        }
    
    }

    public void LoadScene()
    {
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.Positive, false);

        LoadingManager.LoadScene ("SlaughterHouse");
	}

    public void LoginOnFacebook()
    {
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.General, false);

        PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Soft loader Popup", string.Empty, string.Empty);

        // Removing before adding keeps exactly one LoginFailed subscription, however many times
        // the button is pressed.
        FacebookManager.Event_LoginFailed -= LoginFailed;
        FacebookManager.Event_LoginFailed += LoginFailed;

        // The soft loader opened above is closed by LoginSuccesfull or LoginFailed; without
        // internet, NoInternet opens the error popup instead of logging in.
        InternetCheck.CheckForInternet("slaugterhouse : facebook", HasInternet, NoInternet);
    }

    void HasInternet()
    {
        FacebookManager.Login();
    }

    public void InviteFriends()
    {
        FacebookManager.InviteFriends();
    }

    public void FindMe()
    {
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.General, false);
	}

	public void ShowInfo()
	{
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.General, false);
	}

    public void NoInternet()
    {
        PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Internet Error Popup", string.Empty, string.Empty);
    }

    /// <summary>
    /// For each entry on both boards, uses the user's own picture when the ID matches, otherwise a
    /// cached friend's picture; entries matching neither keep their current picture.
    /// </summary>
    void SetProfilePictures()
    {

        foreach (UITopEntry entry in globalLeaderBoard.leaderboardEntries)
        {
            if (entry.Entry.FacebookID == FacebookManager.FacebookUser.Id)
            {
                entry.SetPicture(FacebookManager.FacebookUser.ProfilePicture);
            }
            else
            {
                FacebookFriendData friend = FacebookManager.FacebookFriends.Find(item => item.Id == entry.Entry.FacebookID);
                if (friend != null)
                {
                    entry.SetPicture(friend.ProfilePicture);
                }
            }
        }

        foreach (UITopEntry entry in friendsLeaderboard.leaderboardEntries)
        {
            if (entry.Entry.FacebookID == FacebookManager.FacebookUser.Id)
            {
                entry.SetPicture(FacebookManager.FacebookUser.ProfilePicture);
            }
            else
            {
                FacebookFriendData friend = FacebookManager.FacebookFriends.Find(item => item.Id == entry.Entry.FacebookID);
                if (friend != null)
                {
                    entry.SetPicture(friend.ProfilePicture);
                }
            }
        }
    

    }



    /// <summary>
    /// Applies the user's picture to every matching entry on both boards, then unsubscribes so
    /// later user events are ignored. The leaderboard handlers also call it directly after
    /// rebuilding a board, when the unsubscribe removes nothing.
    /// </summary>
    void FacebookUserRecieved(FacebookUser user)
    {
        foreach (UITopEntry entry in globalLeaderBoard.leaderboardEntries)
        {
            if (entry.Entry.FacebookID == user.Id)
            {
                entry.SetPicture(user.ProfilePicture);
            }

        }

        foreach (UITopEntry entry in friendsLeaderboard.leaderboardEntries)
        {
            if (entry.Entry.FacebookID == user.Id)
            {
                entry.SetPicture(user.ProfilePicture);
            }
        }

        FacebookManager.Event_UserRetrievedSuccessful -= FacebookUserRecieved;
    }

    /// <summary>
    /// A null or empty list only unsubscribes. Otherwise every friend is checked against every
    /// entry on both boards, so the work grows with friends times entries.
    /// </summary>
    void FriendsRecieved(List<FacebookFriendData> friends)
    {
        if (friends != null && friends.Count > 0)
        {
            foreach (FacebookFriendData friend in friends)
            {
                if (globalLeaderBoard.leaderboardEntries != null && globalLeaderBoard.leaderboardEntries.Count > 0)
                {
                    foreach (UITopEntry entry in globalLeaderBoard.leaderboardEntries)
                    {
                        if (entry.Entry.FacebookID == friend.Id)
                        {
                            entry.SetPicture(friend.ProfilePicture);
                        }
                    }
                }           

                if (friendsLeaderboard.leaderboardEntries != null && friendsLeaderboard.leaderboardEntries.Count > 0)
                {
                    foreach (UITopEntry entry in friendsLeaderboard.leaderboardEntries)
                    {
                        if (entry.Entry.FacebookID == friend.Id)
                        {
                            entry.SetPicture(friend.ProfilePicture);
                        }
                    }
                }
            }

        }

        FacebookManager.Event_FriendsRecievedSuccessful -= FriendsRecieved;
    }

    /// <summary>
    /// Only lists for the SlaughterHouse scene are handled; lists for other scenes leave the
    /// handler subscribed for the next event. The rank is worked out as in Awake: a match at index
    /// 4 shows rank 5, and a missing player shows the saved score with rank 0. Pictures are then
    /// reapplied to the rebuilt board.
    /// </summary>
    void SetGlobalLeaderboards(string scene, List<LeaderboardFBEntry> list)
    {
        if (scene == "SlaughterHouse")
        {
            LeaderboardFBEntry player = list.Find(item => item.FacebookID == AccessToken.CurrentAccessToken.UserId);

            if (player != null)
            {
                int indexPosition = list.IndexOf(player) + 1;
                playerHighScore.SetPlayerHighScore(player.Score, indexPosition);
            }
            else
            {
                playerHighScore.SetPlayerHighScore(GameDataLoader.GameData.arenaScore, 0);
            }

            globalLeaderBoard.InitializeLeaderBoard(list);
            FacebookUserRecieved(FacebookManager.FacebookUser);
            FriendsRecieved(FacebookManager.FacebookFriends);
            ParseLeaderboardsManager.Event_GlobalArenaLeaderboardsRecieved -= SetGlobalLeaderboards;
        }
    }

    /// <summary>
    /// Same scene filter as the global handler; it rebuilds the friends board, reapplies pictures
    /// and unsubscribes.
    /// </summary>
    void SetFriendsLeaderboards(string scene, List<LeaderboardFBEntry> list)
    {
        if (scene == "SlaughterHouse")
        {
            friendsLeaderboard.InitializeLeaderBoard(list);
            FacebookUserRecieved(FacebookManager.FacebookUser);
            FriendsRecieved(FacebookManager.FacebookFriends);
            ParseLeaderboardsManager.Event_FriendsArenaLeaderboardsRecieved -= SetFriendsLeaderboards;
        }
    }

    /// <summary>
    /// When logged in, builds an entry for this score and keeps it in the entry field, where the
    /// internet-check callbacks read it to submit it or save it locally. Both boards are updated
    /// with the entry right after the check starts, whichever callback runs. The high-score display
    /// is set to the new score with rank 0 in every case.
    /// </summary>
    void ScoreCheck(int playerScore)
    {
        if (FB.IsLoggedIn)
        {
            entry = new LeaderboardFBEntry(FacebookManager.FacebookUser.FirstName, playerScore, AccessToken.CurrentAccessToken.UserId, "SlaughterHouse");
            entry.SetPicture(FacebookManager.FacebookUser.ProfilePicture);

            InternetCheck.CheckForInternet("slaugterhouse : score check",InternetIsOnSubmit,InternetIsOffSaveLocally );
			
            globalLeaderBoard.UpdateLeaderboard(entry);
            friendsLeaderboard.UpdateLeaderboard(entry);
        }
        playerHighScore.SetPlayerHighScore(playerScore, 0);
	}

    void InternetIsOnSubmit()
    {
        ParseLeaderboardsManager.Instance.SubmitScore(entry);
    }

    void InternetIsOffSaveLocally()
    {
        LeaderboardTempSaveDataLoader.SaveLocally(entry);
    }

    /// <summary>
    /// Only the login events are removed here; the user, friends and leaderboard handlers stay
    /// subscribed to receive the data that follows.
    /// </summary>
    void LoginSuccesfull()
    {
        FacebookManager.Event_LoginSuccessful -= LoginSuccesfull;
        FacebookManager.Event_LoginFailed -= LoginFailed;
        facebookButton.gameObject.SetActive(false);
        inviteButton.gameObject.SetActive(true);

        PrefabMonoSingleton<PopUpManager>.Instance.ClosePopUp();
    }

    /// <summary>
    /// The next LoginOnFacebook call subscribes this handler again.
    /// </summary>
    void LoginFailed(string error)
    {
        FacebookManager.Event_LoginFailed -= LoginFailed;

        PrefabMonoSingleton<PopUpManager>.Instance.ClosePopUp();
    }
}
