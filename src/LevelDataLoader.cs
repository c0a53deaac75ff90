using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static copy of the level list asset with the player's progress on it: the best score of each
/// completed round, saved under FileNames.Levels by scene name. A round is unlocked when the asset
/// says so or the round before it in the list is completed.
/// </summary>
public class LevelDataLoader
{
    #region Constants
    private const string levelsDataPath = "Levels/LevelList";
    private const string levelsImagesPath = "Levels/LevelListImages";
    private const string levelsResourcesPath = "Levels/LevelListResources";
    #endregion

    #region Properties
    private static List<LevelData> levelList;
    private static CustomDictionary<string, int> completedLevels;

    public static List<LevelData> LevelList { get { ValidateDatabase(); return levelList; } }
    #endregion

    #region Public Methods
    /// <summary>
    /// Null for a scene that is not a round (menus, arena, tutorials).
    /// </summary>
    public static LevelData GetLevelDetailsbySceneName(string sceneName)
    {
        return LevelList.Find(item => item.sceneName == sceneName);
    }

    /// <summary>
    /// Marks the round completed, keeps its best score and unlocks the next round.
    /// </summary>
    public static void RoundCompleted(string sceneName, int score)
    {
        int index = LevelList.FindIndex(item => item.sceneName == sceneName);
        if (index == -1)
        {
            return;
        }
        LevelData level = levelList[index];
        level.UpdateLevelData(true, true, Mathf.Max(level.playerScore, score));
        if (index + 1 < levelList.Count)
        {
            levelList[index + 1].unlocked = true;
        }

        int saved = completedLevels.keys.IndexOf(sceneName);
        if (saved == -1)
        {
            completedLevels.Add(sceneName, level.playerScore);
        }
        else
        {
            completedLevels.values[saved] = level.playerScore;
        }
        MobileSaveLoadManager.SaveData(FileNames.Levels, completedLevels);
    }

    public static List<LevelData> GetCompletedLevels()
    {
        return LevelList.FindAll(item => item.completed);
    }

    /// <summary>
    /// The furthest completed round in list order, or the first round when none is.
    /// </summary>
    public static LevelData GetLatestCompletedLevel()
    {
        LevelData latest = LevelList.FindLast(item => item.completed);
        return latest != null ? latest : levelList[0];
    }

    /// <summary>
    /// The images asset follows the order of the level list; null for an unknown scene.
    /// </summary>
    public static Sprite GetLevelImages(string sceneName)
    {
        int index = LevelList.FindIndex(item => item.sceneName == sceneName);
        LevelListImages images = Resources.Load<LevelListImages>(levelsImagesPath);
        if (index == -1 || images == null || index >= images.levelImages.Count)
        {
            return null;
        }
        return images.levelImages[index].roundImageBackground;
    }

    /// <summary>
    /// The round's enemies; the resources asset follows the order of the level list. Null for an
    /// unknown scene or a round with no entry.
    /// </summary>
    public static LevelDataResources GetLevelResources(string sceneName)
    {
        int index = LevelList.FindIndex(item => item.sceneName == sceneName);
        LevelListResources resources = Resources.Load<LevelListResources>(levelsResourcesPath);
        if (index == -1 || resources == null || index >= resources.resourcesList.Count)
        {
            return null;
        }
        return resources.resourcesList[index];
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Copies the asset's levels, so progress never changes the asset, and applies the save.
    /// </summary>
    private static void ValidateDatabase()
    {
        if (levelList != null)
        {
            return;
        }
        completedLevels = MobileSaveLoadManager.LoadData<CustomDictionary<string, int>>(FileNames.Levels) as CustomDictionary<string, int> ?? new CustomDictionary<string, int>();

        levelList = new List<LevelData>();
        bool previousCompleted = false;
        foreach (LevelData asset in Resources.Load<LevelList>(levelsDataPath).levelList)
        {
            LevelData level = Object.Instantiate(asset);
            int saved = completedLevels.keys.IndexOf(level.sceneName);
            bool completed = saved != -1;
            level.UpdateLevelData(completed, level.unlocked || completed || previousCompleted, completed ? completedLevels.values[saved] : 0);
            levelList.Add(level);
            previousCompleted = completed;
        }
    }
    #endregion
}
