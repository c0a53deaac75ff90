/*
 * Builds a leaderboard UI. Each spawned row is a prefab copy placed under content, which grows by
 * a fixed height per row, and each spawn adds both the data entry and its row to two lists. An
 * update merges a score by FacebookID, sorts the data list by score, then rewrites the existing
 * rows in rank order, so rows are reused rather than moved.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LeaderBoard : MonoBehaviour {

    #region public_variables
    public UITopEntry leaderBoardEntryPrefab;
    public RectTransform content;
    public List<UITopEntry> leaderboardEntries = new List<UITopEntry>();
    #endregion
    #region private_variables
    /// <summary>
    /// Height added to content for each row, so five rows raise it by 500.
    /// </summary>
    const int entrySize = 100;
    private List<LeaderboardFBEntry> leaderboard = new List<LeaderboardFBEntry>();
    #endregion

    #region public_methods

    public void InitializeLeaderBoard(List<LeaderboardFBEntry> list)
    {
        // A null list adds nothing; rows are added in list order with no sorting.
        if(list == null)
        {
            return;
        }

        for (int i = 0; i < list.Count; i++)
        {
            SpawnEntry(i, list[i]);
        }
    }

	public void UpdateLeaderboard(LeaderboardFBEntry newEntry)
	{
		// Matches on FacebookID; an existing entry takes only a higher score, so a lower or equal
		// one leaves it as it was.
		var existingEntry = leaderboard.Find(item=> item.FacebookID == newEntry.FacebookID);

		if(existingEntry != null)
		{
			if(newEntry.Score > existingEntry.Score)
			{
				existingEntry.UpdateScore(newEntry.Score);
			}
		}
		else
		{
			SpawnEntry(leaderboard.Count,newEntry);
		}

		// Sorting table
		leaderboard = leaderboard.OrderByDescending(item => item.Score).ToList();

		UpdateTopPlayers(leaderboard);
	}

    /// <summary>
    /// Writes the i-th entry into the i-th row; rows past the end of entries, or every row when
    /// entries is null, are hidden.
    /// </summary>
    public void UpdateTopPlayers(List<LeaderboardFBEntry> entries)
    {
        if(entries != null)
        {
            for (int i = 0; i < leaderboardEntries.Count; i++)
            {
                if (i < entries.Count)
                {
                    leaderboardEntries[i].UpdateEntry(entries[i]);
                }
                else
                {
                    leaderboardEntries[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
             for (int i = 0; i < leaderboardEntries.Count; i++)
             {
                leaderboardEntries[i].gameObject.SetActive(false);
             }
        }
    }
	#endregion
	#region private_methods
	void SpawnEntry(int index,LeaderboardFBEntry entry)
	{
		var clone = Instantiate(leaderBoardEntryPrefab);
		clone.transform.SetParent(content,false);
		clone.UpdateEntry(entry);

		Vector2 sizeDelta = content.sizeDelta;
		sizeDelta.y += entrySize;

		content.sizeDelta = sizeDelta;

		RectTransform trans = clone.transform as RectTransform;
		// Places the new row at that position among content's children.
		trans.SetSiblingIndex(index);

		leaderboard.Add(entry);
		leaderboardEntries.Add(clone);
	}

    #endregion
}
