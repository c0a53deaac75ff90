using System.Collections.Generic;

/// <summary>
/// Queue of the scores made offline, saved under FileNames.Leaderboards until the online store
/// takes them. Each score is kept as its name, score, Facebook id and scene, since the entry's own
/// setters are private.
/// </summary>
public class LeaderboardTempSaveDataLoader
{
    #region Properties
    private static List<string[]> savedEntries;
    #endregion

    #region Public Methods
    public static void SaveLocally(LeaderboardFBEntry entry)
    {
        Load();
        savedEntries.Add(new string[] { entry.Name, entry.Score.ToString(), entry.FacebookID, entry.Scene });
        Save();
    }

    /// <summary>
    /// The queued scores, left in the queue until RemoveSubmitedEntry is told each one is in.
    /// </summary>
    public static List<LeaderboardFBEntry> LoadAndSubmit()
    {
        Load();
        var entries = new List<LeaderboardFBEntry>();
        foreach (string[] saved in savedEntries)
        {
            entries.Add(new LeaderboardFBEntry(saved[0], int.Parse(saved[1]), saved[2], saved[3]));
        }
        return entries;
    }

    /// <summary>
    /// Drops the first queued score equal to the entry.
    /// </summary>
    public static void RemoveSubmitedEntry(LeaderboardFBEntry entry)
    {
        Load();
        int index = savedEntries.FindIndex(saved => saved[0] == entry.Name && saved[1] == entry.Score.ToString() && saved[2] == entry.FacebookID && saved[3] == entry.Scene);
        if (index != -1)
        {
            savedEntries.RemoveAt(index);
            Save();
        }
    }
    #endregion

    #region Private Methods
    private static void Load()
    {
        if (savedEntries == null)
        {
            savedEntries = MobileSaveLoadManager.LoadData<List<string[]>>(FileNames.Leaderboards) as List<string[]> ?? new List<string[]>();
        }
    }

    private static void Save()
    {
        MobileSaveLoadManager.SaveData(FileNames.Leaderboards, savedEntries);
    }
    #endregion
}
