using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The asset files through the game's own loaders: every id the code names has its data, and the
/// lists read by a shared index keep one order. Then the progress of weapons, levels, missions,
/// beasts and challenges across runs, and the rules it rests on.
/// </summary>
public class DataTests : GameTest
{
    #region Asset files

    [Fact]
    public void EveryWeaponTheCodeNamesIsFoundWithItsIconAndResources()
    {
        string[] named = { "KATANA", "GUITAR", SpecialWeaponsStats.COCK_SOCK, "HESUS TOAST", "THAW'S HAMMER", "THE DWARF MAKER", SpecialWeaponsStats.PrincessSparklePurgeStick };
        foreach (string name in named.Concat(WeaponDataLoader.GetAllWeapons()))
        {
            WeaponItem weapon = WeaponDataLoader.GetWeaponData(name);
            Assert.Equal(name, weapon.weaponName);
            Assert.Equal(name, WeaponDataLoader.GetWeaponIcon(name).name);
            Assert.Equal(name, WeaponDataLoader.GetWeaponResources(name).weaponSprite.name);
            Assert.True(weapon.weaponRarety != Rarety.LEGENDARY || weapon.charges > 0, name);
        }
        foreach (Rarety rarety in Enum.GetValues(typeof(Rarety)))
        {
            Assert.NotEmpty(WeaponDataLoader.GetWeaponsBasedOnWeaponRarety(rarety));
        }
        foreach (WeaponType type in new[] { WeaponType.FIST, WeaponType.SHORT, WeaponType.MEDIUM, WeaponType.LONG, WeaponType.THROWABLE })
        {
            Assert.NotEmpty(WeaponDataLoader.GetWeaponsBasedOnWeaponType(type));
        }
    }

    [Fact]
    public void EveryBeastTypeHasItsBeast()
    {
        BeastsList list = Resources.Load<BeastsList>("Beasts/BeastsList");
        foreach (BeastType type in Enum.GetValues(typeof(BeastType)))
        {
            if (type != BeastType.NONE)
            {
                Assert.Equal(type, BeastsDataLoader.LoadBeast(list.list.Single(b => b.beastType == type).beastName).beastType);
            }
        }
    }

    [Fact]
    public void EveryChallengeHasItsCoreInfoAndBackgroundsInOneOrder()
    {
        List<string> ids = ChallengeDataLoader.GetIds();
        IEnumerable<string> challenges = typeof(DailyChallenge).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(DailyChallenge))).Select(t => t.Name);
        Assert.Subset(ids.ToHashSet(), challenges.ToHashSet());
        foreach (string id in ids)
        {
            Assert.NotNull(ChallengeDataLoader.GetChallenge(id));
            Assert.Equal(id, ChallengeDataLoader.GetCardChallengeInfo(id).image.name);
            Assert.Equal(id + " Left", ChallengeDataLoader.GetCardChallengeBackground(id).leftBackground.name);
        }
    }

    [Fact]
    public void EveryDialogIdHasItsDialogAndTheArenaAndTipsAreThere()
    {
        foreach (FieldInfo field in typeof(DialogIDs).GetFields())
        {
            string id = (string)field.GetValue(null);
            DialogItem dialog = DialogsDataLoader.LoadDialog(id);
            Assert.Equal(id, dialog.id);
            Assert.NotEmpty(dialog.dialogs);
        }
        Assert.NotEmpty(ArenaDataLoader.ArenaItemList);
        Assert.All(ArenaDataLoader.ArenaItemList, item => Assert.Equal(item.enemy.name, item.Name));
        Assert.NotEmpty(TipsDataLoader.TipList);
    }

    [Fact]
    public void EveryRoundSceneHasItsLevelAndImageAndEachStageTenRounds()
    {
        foreach (FieldInfo field in typeof(SceneName).GetFields().Where(f => f.Name.Contains("_Round_")))
        {
            string scene = (string)field.GetValue(null);
            LevelData level = LevelDataLoader.GetLevelDetailsbySceneName(scene);
            Assert.Equal(scene.EndsWith("_10"), level.isBossRound);
            Assert.Equal(scene, LevelDataLoader.GetLevelImages(scene).name);
        }
        foreach (string stage in new[] { "LABS", "SEWERS", "GAMES CONVENTION" })
        {
            Assert.Equal(10, LevelDataLoader.LevelList.FindAll(item => item.LevelName == stage).Count);
        }
        Assert.Null(LevelDataLoader.GetLevelDetailsbySceneName(SceneName.MainMenu));
    }

    [Fact]
    public void EveryMissionTheCodeChecksIsInTheMissionList()
    {
        string[] checkedIds = { "A1", "A2", "A3", "A4", "A5", "A6", "A9", "A10", "A12", "A15", "B4", "B14", "B18", "B28", "B35", "B41", "C5", "C16", "C29", "D4", "D14", "D27",
            "A7", "A8", "A11", "B1", "B2", "B3", "B5", "B6", "B7", "B8", "B9", "C1", "C3", "C6", "D1" };
        List<Mission> missions = Resources.Load<MissionList>("Missions/MissionList").missions;
        Assert.All(checkedIds, id => Assert.Contains(missions, m => m.reference == id && m.includeInTheBuild));
    }

    #endregion

    #region Progress

    [Fact]
    public void WeaponsLevelsMissionsBeastsAndChallengesWrittenInOneRunAreReadBackInTheNext()
    {
        WeaponDataLoader.SavePurchasedWeapons(new List<string> { "KATANA", "GUITAR" });
        LevelDataLoader.RoundCompleted("Lab_Round_1", 300);
        MissionDataLoader.CheckIfMissionIsCompleted("A1");
        MissionDataLoader.CheckIfMissionIsCompleted("A3");
        WeaponPointNode node = new GameObject("Rage Beast").AddComponent<WeaponPointNode>();
        node.UserData = new WeaponPointUserData { Name = "Rage Beast", ID = BeastType.RAGE, Points = 2, Unlocked = true };
        BeastsDataLoader.SaveUnlockBeast(node);
        ChallengeDataLoader.SaveTodaysChallenges(new List<string> { "BeastBash", "DodgeBall", "Plunge" });
        ChallengeDataLoader.ChallengeCompleted("DodgeBall");

        Restart();

        Assert.Equal(new[] { "KATANA", "GUITAR" }, WeaponDataLoader.PurchasedWeapon);
        Assert.Equal(new[] { "KATANA", "GUITAR" }, WeaponDataLoader.GetUnLockedWeapons(true));
        Assert.Equal(300, LevelDataLoader.GetLatestCompletedLevel().playerScore);
        Assert.Equal(new[] { true, true, false }, LevelDataLoader.LevelList.Take(3).Select(l => l.unlocked));
        Assert.Equal(new[] { "A1", "A2", "A3" }, MissionDataLoader.ActiveMissions.Select(m => m.reference));
        Assert.Equal(new[] { 1, 0, 1 }, MissionDataLoader.ActiveMissions.Select(m => m.Progress));
        Assert.Equal(1, MissionDataLoader.GetUnclaimedMissionsCount());
        Assert.Equal(BeastType.RAGE, BeastsDataLoader.LoadUnlockedBeasts().Single().beastType);
        Assert.Equal(2, BeastsDataLoader.GetBeastsProgress().Single().Points);
        Assert.True(ChallengeDataLoader.IsChallengeCompleted("DodgeBall"));
        Assert.Equal(3, ChallengeDataLoader.UncompletedChallenges());
    }

    [Fact]
    public void WithNoSaveWeaponsLevelsMissionsBeastsAndChallengesStartFromTheirDefaults()
    {
        Assert.Empty(WeaponDataLoader.GetUnLockedWeapons(true));
        Assert.Equal(new[] { "Lab_Round_1" }, LevelDataLoader.LevelList.Where(l => l.unlocked).Select(l => l.sceneName));
        Assert.Empty(LevelDataLoader.GetCompletedLevels());
        Assert.Equal(new[] { "A1", "A2", "A3" }, MissionDataLoader.ActiveMissions.Select(m => m.reference));
        Assert.False(MissionDataLoader.HasUnclaimedMissions);
        Assert.Empty(BeastsDataLoader.LoadUnlockedBeasts());
        Assert.False(ChallengeDataLoader.ChallengesHaveBeenSelected);
    }

    [Fact]
    public void ARoundKeepsItsBestScoreAndOpensTheNextRoundOnly()
    {
        LevelDataLoader.RoundCompleted("Lab_Round_10", 500);
        LevelDataLoader.RoundCompleted("Lab_Round_10", 200);
        LevelDataLoader.RoundCompleted("GamesCon_Round_10", 100);
        LevelDataLoader.RoundCompleted("Main Menu", 100);

        Assert.Equal(500, LevelDataLoader.GetLevelDetailsbySceneName("Lab_Round_10").playerScore);
        Assert.True(LevelDataLoader.GetLevelDetailsbySceneName("Sewers_Round_1").unlocked);
        Assert.False(LevelDataLoader.GetLevelDetailsbySceneName("Sewers_Round_2").unlocked);
        Assert.Equal("GamesCon_Round_10", LevelDataLoader.GetLatestCompletedLevel().sceneName);
        Assert.Equal(2, LevelDataLoader.GetCompletedLevels().Count);
    }

    /// <summary>
    /// Claims (or skips) the mission in the slot until the wanted one takes its place.
    /// </summary>
    private static void Activate(int slot, string reference)
    {
        while (MissionDataLoader.ActiveMissions[slot].reference != reference)
        {
            Mission mission = MissionDataLoader.ActiveMissions[slot];
            mission.completed = true;
            MissionDataLoader.MissionCompleted(mission);
        }
    }

    [Fact]
    public void OnlyCompletedMissionsAreClaimedOnceAndTheNextUnclaimedOneTakesTheirPlace()
    {
        Mission first = MissionDataLoader.ActiveMissions[0];
        MissionDataLoader.MissionClaimed(first);
        Assert.False(first.claimed);

        Assert.Equal("A4", MissionDataLoader.NewMission(first).reference);
        Assert.Equal(new[] { false, false, false, false, true, false }, Enumerable.Range(0, 6).Select(i => MissionDataLoader.CheckIfMissionIsCompleted("A2")));
        Mission next = MissionDataLoader.MissionCompleted(MissionDataLoader.ActiveMissions[1]);
        Assert.Equal("A1", next.reference);
        MissionDataLoader.MissionClaimed(next);
        Assert.False(next.claimed);
        Assert.Equal(0, MissionDataLoader.GetUnclaimedMissionsCount());

        Activate(1, "D27");
        Activate(1, "A1");
        Assert.Equal(new[] { "A4", "A1", "A3" }, MissionDataLoader.ActiveMissions.Select(m => m.reference));
    }

    [Fact]
    public void MissionManagerCountsKillsIntoTheirMissions()
    {
        Activate(0, "A7");
        Activate(1, "A11");
        for (int i = 0; i < 10; i++)
        {
            MissionManager.KillEnemies(i == 0 ? WeaponType.LONG : WeaponType.FIST);
        }
        Assert.False(MissionDataLoader.ActiveMissions[0].completed);
        MissionManager.KillEnemies(WeaponType.FIST);
        Assert.True(MissionDataLoader.ActiveMissions[0].completed);

        MissionManager.killedEnemyCounter = 1;
        MissionManager.SameTimeKilledEnemiesCheck();
        Assert.False(MissionDataLoader.ActiveMissions[1].completed);
        MissionManager.killedEnemyCounter = 2;
        MissionManager.SameTimeKilledEnemiesCheck();
        Assert.True(MissionDataLoader.ActiveMissions[1].completed);
    }

    [Fact]
    public void TodaysChallengesLastTheDayAndStartAgainOnTheNext()
    {
        var picks = new List<string> { "BeastBash", "DodgeBall", "Plunge" };
        ChallengeDataLoader.SaveTodaysChallenges(picks);
        GameData data = GameDataLoader.GameData;
        data.lastLoggedInDay = DateTime.UtcNow.AddDays(-1);
        MobileSaveLoadManager.SaveData(FileNames.GameData, data);
        Restart();
        Assert.False(ChallengeDataLoader.ChallengesHaveBeenSelected);

        ChallengeDataLoader.SaveTodaysChallenges(picks);
        Restart();
        Assert.True(ChallengeDataLoader.ChallengesHaveBeenSelected);
    }

    #endregion
}
