/*
 * Fills a fixed list of leaderboard rows with the top players of one scene and gives them Facebook
 * profile pictures. When enabled without a Facebook login, it subscribes to leaderboard, user and
 * friends events. Each handler unsubscribes itself after handling once, and OnDisable removes
 * whatever is left. A leaderboard for the scene given to SetSceneName fills the rows and then
 * applies the cached user and friends.
 */
using System.Collections.Generic;
using UnityEngine;
using LorbeNia;
using NormenoFacebook;
using Facebook.Unity;
public class UITopPlayers : MonoBehaviour
{
    public List<UITopEntry> topEntries;

    private string sceneName;
    private void OnEnable()
    {
        if (!FB.IsLoggedIn)
        {
            ParseLeaderboardsManager.Event_RoundsLeaderboardsRecieved += LeaderBoardRecieved;
            FacebookManager.Event_UserRetrievedSuccessful += FacebookUserRecieved;
            FacebookManager.Event_FriendsRecievedSuccessful += FriendsRecieved;
        }
    }

    private void OnDisable()
    {
        if (!FB.IsLoggedIn)
        {
            ParseLeaderboardsManager.Event_RoundsLeaderboardsRecieved -= LeaderBoardRecieved;
            FacebookManager.Event_UserRetrievedSuccessful -= FacebookUserRecieved;
            FacebookManager.Event_FriendsRecievedSuccessful -= FriendsRecieved;
        }
    }

    public void SetSceneName(string scene)
    {
        this.sceneName = scene;
    }

    /// <summary>
    /// Rows past the entry count are hidden and a null list hides all of them; five rows and three
    /// entries fill rows 0 to 2 and hide rows 3 and 4.
    /// </summary>
    public void UpdateTopPlayers(List<LeaderboardFBEntry> entries)
    {
        if (entries != null)
        {
            for (int index = 0; index < topEntries.Count; index++)
            {
                if (index < entries.Count)
                {
                    topEntries[index].UpdateEntry(entries[index]);
                }
                else
                {
                    topEntries[index].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            for (int index = 0; index < topEntries.Count; index++)
            {
                topEntries[index].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Each filled row takes the logged-in user's picture when the IDs match, otherwise the first
    /// cached friend with its ID; rows with no match keep their picture.
    /// </summary>
    public void SetProfilePictures()
    {
        if (topEntries != null && topEntries.Count > 0)
        {
            UITopEntry entry = null;
            for (int i = 0; i < topEntries.Count; i++)
            {
                entry = topEntries[i];
                if (entry != null && entry.Entry != null)
                {
                    if (entry.Entry.FacebookID == FacebookManager.FacebookUser.Id)
                    {
                        entry.SetPicture(FacebookManager.FacebookUser.ProfilePicture);
                    }
                    else
                    {
                        FacebookFriendData friendEntry = FacebookManager.FacebookFriends.Find(item => item.Id == entry.Entry.FacebookID);
                        if (friendEntry != null)
                        {
                            entry.SetPicture(friendEntry.ProfilePicture);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows or hides every row, whether filled or not.
    /// </summary>
    public void ShowLeaderBoardUI(bool enable)
    {
        foreach(UITopEntry entry in topEntries)
        {
            entry.gameObject.SetActive(enable);
        }
    }
    private void FacebookUserRecieved(FacebookUser user)
    {
        foreach (UITopEntry entry in topEntries)
        {
            if (entry != null && entry.Entry != null && entry.Entry.FacebookID == user.Id)
            {
                entry.SetPicture(user.ProfilePicture);
            }
        }
        // Unsubscribes after one call, including the direct call from LeaderBoardRecieved.
        FacebookManager.Event_UserRetrievedSuccessful -= FacebookUserRecieved;
    }

    private void FriendsRecieved(List<FacebookFriendData> friends)
    {
        if (friends != null && friends.Count > 0)
        {
            foreach(FacebookFriendData f in friends)
            {
                if (topEntries != null && topEntries.Count > 0)
                {
                    foreach (UITopEntry entry in topEntries)
                    {
                        if (entry != null && entry.Entry != null && entry.Entry.FacebookID == f.Id)
                        {
                            entry.SetPicture(f.ProfilePicture);
                        }
                    }
                }
            }
        }
        // Stops listening after one call, like the user handler.
        FacebookManager.Event_FriendsRecievedSuccessful -= FriendsRecieved;
    }

    private void LeaderBoardRecieved(string scene, List<LeaderboardFBEntry> list)
    {
        // Leaderboards for other scenes are ignored and keep the subscription. Applying the cached
        // user and friends here covers user and friend events that arrived before the rows had
        // entries; these direct calls also end those two subscriptions.
        if (string.Equals(scene, sceneName))
        {
            UpdateTopPlayers(list);
            FacebookUserRecieved(FacebookManager.FacebookUser);
            FriendsRecieved(FacebookManager.FacebookFriends);
            ParseLeaderboardsManager.Event_RoundsLeaderboardsRecieved -= LeaderBoardRecieved;
        }
    }
}
