/*
 * Shows the top three Facebook leaderboard entries for one level, puts a crown on first place and
 * sets profile pictures matched from the Facebook user and friends. Init uses any cached board for
 * the level's scene; otherwise the board arrives later through the received event. Each handler
 * removes itself once it has done its work, so later deliveries don't rebuild the board until the
 * next enable subscribes again.
 */
using System.Collections.Generic;
using System.Linq;
using NormenoFacebook;
using LorbeNia;
using UnityEngine;

public class UILeaderboard : MonoBehaviour
{
    public UITopEntry prefab;
    public RectTransform content;
    List<UITopEntry> UiLeaderboardEntries = new List<UITopEntry>();
    private string sceneName;
    private string levelName;

    #region LifeCycle Functions

    void OnEnable()
    {
        ParseLeaderboardsManager.Event_RoundsLeaderboardsRecieved += LeaderBoardRecieved;
        FacebookManager.Event_UserRetrievedSuccessful += FacebookUserRecieved;
        FacebookManager.Event_FriendsRecievedSuccessful += FriendsRecieved;
    }

    void OnDisable()
    {

        ParseLeaderboardsManager.Event_RoundsLeaderboardsRecieved -= LeaderBoardRecieved;
        FacebookManager.Event_UserRetrievedSuccessful -= FacebookUserRecieved;
        FacebookManager.Event_FriendsRecievedSuccessful -= FriendsRecieved;
    }

    #endregion

    #region PUBLIC API


    /// <summary>
    /// When logged out, nothing is shown. When logged in, a missing or empty cached board is
    /// ignored by the handler and the event is awaited instead.
    /// </summary>
    public void Init(LevelData levelData)
    {
        sceneName = levelData.sceneName;
        levelName = levelData.LevelName;

        if (FacebookManager.IsLoggedIn)
        {
            List<LeaderboardFBEntry> list = new List<LeaderboardFBEntry>();

            if (ParseLeaderboardsManager.RoundsLeaderboard.ContainsKey(sceneName))
            {
                 list = ParseLeaderboardsManager.RoundsLeaderboard[sceneName];
            }


            LeaderBoardRecieved(sceneName, list);
        }
    }

    public void OpenLeaderboard()
    {
        content.gameObject.SetActive(true);

    }

    public void CloseLeaderboard()
    {
        content.gameObject.SetActive(false);
    }

    #endregion

    #region  Private  API

    void InitializeLeaderBoard(List<LeaderboardFBEntry> list)
    {
        int count = 3;

        // Caps the count at 3, e.g. a list of 2 shows 2.
        if (list.Count < count)
        {
            count = list.Count;
        }

        foreach (UITopEntry oldEntry in UiLeaderboardEntries)
        {
            Destroy(oldEntry.gameObject);
        }
        UiLeaderboardEntries.Clear();

        // Reversed so the best entry spawns last, e.g. ranks 1, 2, 3 spawn as 3, 2, 1. Each
        // spawned entry becomes the last sibling, so first place ends up as the last child and
        // last in the list.
        List<LeaderboardFBEntry> range = list.GetRange(0, count);
        range.Reverse();

        for (int i = 0; i < range.Count; i++)
        {
            SpawnEntry(i, range[i]);
        }

        //Show crown in 1 place
        UITopEntry topEntry = UiLeaderboardEntries.Last();
        // Callers pass only non-empty lists, so Last always finds an entry.
        topEntry.EnableCrown();
    }

    void SpawnEntry(int index, LeaderboardFBEntry entry)
    {
        UITopEntry newEntry = Instantiate(prefab);
        newEntry.transform.SetParent(content, false);

        RectTransform rectTransform = (RectTransform)newEntry.transform;
        rectTransform.SetAsLastSibling();
        newEntry.UpdateEntry(entry);

        UiLeaderboardEntries.Add(newEntry);

        ChangeFrame(newEntry.transform);
    }

    void ChangeFrame(Transform tab)
    {
        // The prefab must carry a UIRoundLeaderBoardFrame; otherwise GetComponent returns null and
        // Init throws.
        UIRoundLeaderBoardFrame frame = tab.GetComponent<UIRoundLeaderBoardFrame>();
        frame.Init(levelName);
    }
    #endregion
    #region EventListeners

    private void LeaderBoardRecieved(string scene, List<LeaderboardFBEntry> list)
    {
        // Boards for other scenes and empty boards are ignored, so Init's empty fallback leaves
        // the subscription waiting.
        if (string.Equals(scene, sceneName) && list != null && list.Count > 0)
        {
            InitializeLeaderBoard(list);
            // Applies pictures FacebookManager already holds, since their events may have fired
            // before the board existed.
            FriendsRecieved(FacebookManager.FacebookFriends);
            FacebookUserRecieved(FacebookManager.FacebookUser);

            ParseLeaderboardsManager.Event_RoundsLeaderboardsRecieved -= LeaderBoardRecieved;

        }
    }

    private void FacebookUserRecieved(FacebookUser user)
    {
       foreach (UITopEntry topEntry in UiLeaderboardEntries)
        {
            if (topEntry.Entry.FacebookID == user.Id)
            {
                topEntry.SetPicture(user.ProfilePicture);
                // Unsubscribes only after a match, so a user event with no matching entry keeps
                // the handler listening.
                FacebookManager.Event_UserRetrievedSuccessful -= FacebookUserRecieved;
            }
        }
    }

    private void FriendsRecieved(List<FacebookFriendData> friends)
    {
        if (friends != null && friends.Count > 0)
        {
            foreach (FacebookFriendData friend in friends)
            {
                if (UiLeaderboardEntries != null && UiLeaderboardEntries.Count > 0)
                {
                    foreach (UITopEntry topEntry in UiLeaderboardEntries)
                    {
                        if (topEntry.Entry.FacebookID == friend.Id)
                        {
                            topEntry.SetPicture(friend.ProfilePicture);

                        }
                    }
                }
            }

            // Unsubscribes after the first non-empty friends list, whether or not any entry
            // matched.
            FacebookManager.Event_FriendsRecievedSuccessful -= FriendsRecieved;

        }
    }

    #endregion
}
