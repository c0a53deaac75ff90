using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The save through the game's own loaders: what one run writes the next run reads, encrypted at
/// rest under persistentDataPath/Data; without a save each loader starts from its defaults.
/// </summary>
public class SaveTests : GameTest
{
    private static string SaveFile(string key)
    {
        return Path.Combine(Application.persistentDataPath, "Data", key + ".obrotra");
    }

    [Fact]
    public void ProgressWrittenInOneRunIsReadBackInTheNext()
    {
        GameDataLoader.IllumiTopUp(150);
        GameDataLoader.EquipedWeapon("KATANA", 1);
        GameDataLoader.EquipedBeast("Rage Beast");
        GameDataLoader.SaveSettings(0.25f, 0.5f, false);
        TutorialDataLoader.TutorialPartOneCompleted();
        LeaderboardTempSaveDataLoader.SaveLocally(new LeaderboardFBEntry("Ann", 70, "fb1", "Lab_Round_2"));
        LeaderboardTempSaveDataLoader.SaveLocally(new LeaderboardFBEntry("Ann", 90, "fb1", "SlaughterHouse"));

        Restart();

        Assert.Equal(150, GameDataLoader.GameData.currentIllumi);
        Assert.Equal(new[] { null, "KATANA", null }, GameDataLoader.EquipedWeapons);
        Assert.Equal("Rage Beast", GameDataLoader.GameData.EquipedBeast);
        Assert.Equal(0.25f, GameDataLoader.GetSFXSourceVolume());
        Assert.Equal(0.5f, GameDataLoader.GetMusicSourceVolume());
        Assert.False(GameDataLoader.GameData.rightHandedControls);
        Assert.True(TutorialDataLoader.TutorialData.tutorialPartOneCompleted);
        Assert.False(TutorialDataLoader.TutorialData.tutorialPartTwoCompleted);
        var queued = LeaderboardTempSaveDataLoader.LoadAndSubmit();
        Assert.Equal(new[] { 70, 90 }, queued.Select(e => e.Score));

        LeaderboardTempSaveDataLoader.RemoveSubmitedEntry(queued[0]);
        Restart();
        var left = LeaderboardTempSaveDataLoader.LoadAndSubmit().Single();
        Assert.Equal(("Ann", 90, "fb1", "SlaughterHouse"), (left.Name, left.Score, left.FacebookID, left.Scene));

        byte[] file = File.ReadAllBytes(SaveFile(FileNames.GameData));
        Assert.DoesNotContain("KATANA", System.Text.Encoding.UTF8.GetString(file));
    }

    [Fact]
    public void WithNoSaveTheLoadersStartFromTheirDefaults()
    {
        Assert.Equal(25, GameDataLoader.GameData.currentHardCurrency);
        Assert.Equal(0, GameDataLoader.GameData.currentIllumi);
        Assert.Equal(new string[3], GameDataLoader.EquipedWeapons);
        Assert.True(GameDataLoader.GameData.showTutorial);
        Assert.False(TutorialDataLoader.TutorialData.tutorialPartOneCompleted);
        Assert.Empty(LeaderboardTempSaveDataLoader.LoadAndSubmit());
    }

    [Fact]
    public void ADamagedSaveIsReadAsNoSave()
    {
        GameDataLoader.IllumiTopUp(10);
        File.WriteAllBytes(SaveFile(FileNames.GameData), new byte[64]);
        File.WriteAllText(SaveFile(FileNames.TutorialData), "<TutorialData />");

        Restart();

        Assert.Equal(0, GameDataLoader.GameData.currentIllumi);
        Assert.False(TutorialDataLoader.TutorialData.tutorialPartOneCompleted);
        Assert.Null(EncryptedXmlSerializer.ByteArrayToObject(new byte[] { 1, 2, 3 }));
    }

    [Fact]
    public void DailyAdCountersAndCapsStartAgainOnANewDayOnly()
    {
        GameDataLoader.SaveAdCap("skip_mission_rewarded", 2);
        GameDataLoader.SaveAdCap("skip_mission_rewarded", 1);
        GameDataLoader.VideoWatched("skip_rewarded");
        Restart();
        Assert.Equal(1, GameDataLoader.GameData.mAdCaps.GetValue("skip_mission_rewarded"));
        Assert.Equal(1, GameDataLoader.GameData.missionAdCounter);

        DateTime yesterday = DateTime.UtcNow.AddDays(-1);
        GameData old = GameDataLoader.GameData;
        old.lastLoggedInDay = yesterday;
        MobileSaveLoadManager.SaveData(FileNames.GameData, old);
        Restart();

        Assert.Null(GameDataLoader.GameData.mAdCaps);
        Assert.Equal(0, GameDataLoader.GameData.missionAdCounter);
        Assert.Equal(yesterday.Date, GameDataLoader.GameData.lastLoggedInDay.Date);

        GameDataLoader.VideoWatched("skip_rewarded");
        Restart();
        Assert.Equal(1, GameDataLoader.GameData.missionAdCounter);
        Assert.Equal(DateTime.UtcNow.Date, GameDataLoader.GameData.lastLoggedInDay.Date);
    }
}
