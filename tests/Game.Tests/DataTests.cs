/*
 * Tests the progress rules through the game's static loaders. LevelDataLoader keeps round scores
 * and unlocks. MissionDataLoader fills three active mission slots and swaps in a new mission as
 * one is completed. MissionManager turns kill counts into mission completion, and
 * ChallengeDataLoader keeps the day's challenge picks across a restart. Each test starts on an
 * empty save folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// The rules the progress of levels, missions and challenges rests on, through the game's own
/// loaders.
/// </summary>
public class DataTests : GameTest
{
    #region Progress

    [Fact]
    public void ARoundKeepsItsBestScoreAndOpensTheNextRoundOnly()
    {
        // Lab_Round_10 is completed at 500 and then at 200, so a kept score of 500 shows the lower
        // result does not replace it. The Main Menu call adds no completed level, so the count
        // stays at two.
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
        // Each pass relies on MissionCompleted putting a new mission into the same slot, and the
        // loop ends once the slot holds the wanted reference.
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
        // Claiming a mission that is not yet marked completed leaves it unclaimed.
        Assert.False(first.claimed);

        Assert.Equal("A4", MissionDataLoader.NewMission(first).reference);
        // The range only repeats the same call six times, and only the fifth check of A2 reports
        // it completed.
        Assert.Equal(new[] { false, false, false, false, true, false }, Enumerable.Range(0, 6).Select(i => MissionDataLoader.CheckIfMissionIsCompleted("A2")));
        Mission next = MissionDataLoader.MissionCompleted(MissionDataLoader.ActiveMissions[1]);
        Assert.Equal("A1", next.reference);
        MissionDataLoader.MissionClaimed(next);
        Assert.False(next.claimed);
        Assert.Equal(0, MissionDataLoader.GetUnclaimedMissionsCount());

        Activate(1, "D27");
        Activate(1, "A1");
        // NewMission put A4 in slot 0, and slot 2 was never touched. Slot 1 went past D27 and
        // round again to A1.
        Assert.Equal(new[] { "A4", "A1", "A3" }, MissionDataLoader.ActiveMissions.Select(m => m.reference));
    }

    [Fact]
    public void MissionManagerCountsKillsIntoTheirMissions()
    {
        Activate(1, "A11");
        MissionManager.killedEnemyCounter = 1;
        MissionManager.SameTimeKilledEnemiesCheck();
        Assert.False(MissionDataLoader.ActiveMissions[1].completed);
        // One kill leaves A11 open, while two counted at the same time complete it.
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
        // A last login one day back makes the restart drop the saved picks. Picks saved on the
        // same day survive the restart.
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
