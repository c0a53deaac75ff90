using System;
using UnityEngine;

/// <summary>
/// Static holder of the player's GameData, saved under FileNames.GameData; the first access loads
/// it, or starts from the defaults when there is no save yet.
/// </summary>
public class GameDataLoader
{
    #region Constants
    /// <summary>
    /// Hours between two rewarded videos of the video deal.
    /// </summary>
    private const int videoDealHours = 6;

    private const string skipMissionVideo = "skip_rewarded";
    private const string megaDealVideo = "megadeal_rewarded";
    #endregion

    #region Properties
    public delegate void UserSaveDelegate(UserSave save);
    /// <summary>
    /// Raised by SaveUserDataOnline with the save to upload; the online store listens to it.
    /// </summary>
    public static event UserSaveDelegate Event_SaveUserDataOnline;

    private static GameData _gameData;

    public static GameData GameData { get { ValidateDatabase(); return _gameData; } }

    /// <summary>
    /// The weapon names by slot; an empty slot is null or empty.
    /// </summary>
    public static string[] EquipedWeapons { get { return GameData.equipedWeapons; } }
    #endregion

    #region Public Methods
    public static void LoadDatabase()
    {
        ValidateDatabase();
    }

    /// <summary>
    /// The file keeps now as the last day played, while lastLoggedInDay in memory stays the day
    /// of the run before, so the other loaders' daily resets (challenges) still see a new day.
    /// </summary>
    public static void GameDataSave()
    {
        ValidateDatabase();
        DateTime lastDay = _gameData.lastLoggedInDay;
        _gameData.lastLoggedInDay = DateTime.UtcNow;
        MobileSaveLoadManager.SaveData(FileNames.GameData, _gameData);
        _gameData.lastLoggedInDay = lastDay;
    }

    /// <summary>
    /// Saves, then hands the save to the online store.
    /// </summary>
    public static void SaveUserDataOnline()
    {
        GameDataSave();
        if (Event_SaveUserDataOnline != null)
        {
            Event_SaveUserDataOnline(new UserSave { gameData = _gameData });
        }
    }

    /// <summary>
    /// The downloaded save replaces the local one; a download without data changes nothing.
    /// </summary>
    public static void DownloadedUserData(UserSave save)
    {
        if (save == null || save.gameData == null)
        {
            return;
        }
        _gameData = save.gameData;
        GameDataSave();
    }

    /// <summary>
    /// Adds the amount (a negative one spends) to the soft currency.
    /// </summary>
    public static void IllumiTopUp(int amount)
    {
        GameData.currentIllumi += amount;
        GameDataSave();
    }

    public static void EquipedWeapon(string weapon, int slot)
    {
        GameData.equipedWeapons[slot] = weapon;
        GameDataSave();
    }

    /// <summary>
    /// An empty name unequips the beast.
    /// </summary>
    public static void EquipedBeast(string beastName)
    {
        GameData.EquipedBeast = beastName;
        GameDataSave();
    }

    public static void SaveSettings(float sfxVolume, float musicVolume, bool rightHandedControls)
    {
        GameData.sfxVolume = sfxVolume;
        GameData.musicVolume = musicVolume;
        GameData.rightHandedControls = rightHandedControls;
        GameDataSave();
    }

    public static float GetSFXSourceVolume()
    {
        return GameData.sfxVolume;
    }

    public static float GetMusicSourceVolume()
    {
        return GameData.musicVolume;
    }

    public static void TutorialCompleted()
    {
        GameData.showTutorial = false;
        GameDataSave();
    }

    public static void FacebookPopUpShowed()
    {
        GameData.showFacebooKPopup = false;
        GameDataSave();
    }

    public static void UpdateGameDataHasShowedRate()
    {
        GameData.hasShowRateUs = true;
        GameDataSave();
    }

    /// <summary>
    /// Counts a rewarded video watched today by its tag; other tags are not counted.
    /// </summary>
    public static void VideoWatched(string tag)
    {
        if (tag == skipMissionVideo)
        {
            GameData.missionAdCounter++;
        }
        else if (tag == megaDealVideo)
        {
            GameData.megadealCounter++;
        }
        GameDataSave();
    }

    /// <summary>
    /// Starts the wait before the next video deal and returns when it ends.
    /// </summary>
    public static DateTime ResetWaitTimeOnVideoDeal()
    {
        GameData.watch_video_wait_time = DateTime.UtcNow.AddHours(videoDealHours);
        GameDataSave();
        return _gameData.watch_video_wait_time;
    }

    /// <summary>
    /// Starts the wait before the next free currency deal and returns when it ends.
    /// </summary>
    public static DateTime TopUpFreeIllumiDeal()
    {
        GameData.freeIllumiDateTime = DateTime.UtcNow.AddHours(ConfigurationLoader.Configuration.mega_deal_free_currency_frequency_hours);
        GameDataSave();
        return _gameData.freeIllumiDateTime;
    }

    /// <summary>
    /// Keeps the ads left today for an ad zone; the caps go back to the configured ones the next
    /// day.
    /// </summary>
    public static void SaveAdCap(string tag, int dailyCap)
    {
        if (GameData.mAdCaps == null)
        {
            _gameData.mAdCaps = new CustomDictionary<string, object>();
        }
        int index = _gameData.mAdCaps.keys.IndexOf(tag);
        if (index == -1)
        {
            _gameData.mAdCaps.Add(tag, dailyCap);
        }
        else
        {
            _gameData.mAdCaps.values[index] = dailyCap;
        }
        GameDataSave();
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Loads once; on the first run of a day the daily ad counters and caps start again.
    /// </summary>
    private static void ValidateDatabase()
    {
        if (_gameData != null)
        {
            return;
        }
        _gameData = MobileSaveLoadManager.LoadData<GameData>(FileNames.GameData) as GameData ?? new GameData();

        if (_gameData.hasAdayPassed || DateManager.DaysSince(_gameData.lastLoggedInDay) > 0)
        {
            _gameData.hasAdayPassed = false;
            _gameData.mAdCaps = null;
            _gameData.missionAdCounter = 0;
            _gameData.cardSwapAdCounter = 0;
            _gameData.slotAdCounter = 0;
            _gameData.megadealCounter = 0;
            GameDataSave();
        }
    }
    #endregion
}
