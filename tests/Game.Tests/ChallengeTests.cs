using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Today's challenges on the main menu's Challenges tab; Thug Life (both thugs down within
/// its 15 seconds) fought in the "Challenges" scene, won or lost on its timer; the card's reward and
/// the final card claimed.
/// </summary>
public class ChallengeTests : RoundTest
{
    /// <summary>Today's three were picked earlier today, and the last two were won then.</summary>
    protected override void BeforeStart()
    {
        ChallengeDataLoader.SaveTodaysChallenges(new List<string> { "ThugLife", "TimedOut", "FlipEmOff" });
        ChallengeDataLoader.ChallengeCompleted("TimedOut");
        ChallengeDataLoader.ChallengeCompleted("FlipEmOff");
    }

    private static string TimeLeft
    {
        get { return Object.FindObjectOfType<ChallengeTimer>().timerText.text; }
    }

    private static bool Shown(string name)
    {
        GameObject go = GameObject.Find(name);
        return go != null && go.activeInHierarchy;
    }

    /// <summary>The first card of the Challenges tab, into its scene, up to the challenge panel.</summary>
    private static void EnterChallenge()
    {
        Tap("Challenges");
        Tap("Card 1");
        EngineLoop.Run(1f);
        Assert.Equal("Challenges", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ThugLifeFromTheChallengesTabIsWonInTimeAndItsRewardAndTheFinalCardAreClaimed()
    {
        Tap("Challenges");
        Assert.Equal(new[] { "Thug Life", "Timed Out", "Flip Em Off" }, Object.FindObjectsOfType<ChallengeCard>().Select(c => c.titleComponent.text));
        Assert.False(GameObject.Find("Claim Gems").GetComponent<Button>().interactable);
        EnterChallenge();
        Assert.Equal("Thug Life", GameObject.Find("Title").GetComponent<Text>().text);

        Tap("Start");
        Assert.Equal(RoundState.GAME_STARTED, GameSceneManager.GameState);
        Assert.Equal(2, Swarm.ActiveEntities.OfType<EnemyBase>().Count(e => e.isActive));
        Fight(() => GameSceneManager.GameState == RoundState.ALL_ENEMIES_DIED, 15f);
        EngineLoop.Run(0.5f);
        Assert.NotNull(Object.FindObjectOfType<UIChallengeCompletedPopup>());
        Assert.True(ChallengeDataLoader.IsChallengeCompleted("ThugLife"));

        Tap("Close");
        EngineLoop.Run(2f);
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
        int illumi = GameDataLoader.GameData.currentIllumi;
        int gems = GameDataLoader.GameData.currentHardCurrency;
        Tap("Challenges");
        Tap("Card 1");
        Assert.Equal(illumi + 100, GameDataLoader.GameData.currentIllumi);
        Assert.False(Shown("Card 1"));
        // The final card waits for every card's reward.
        Tap("Claim Gems");
        Assert.Equal(gems, GameDataLoader.GameData.currentHardCurrency);
        Tap("Card 2");
        Tap("Card 3");
        Assert.Equal(illumi + 300, GameDataLoader.GameData.currentIllumi);
        Tap("Claim Gems");
        Assert.Equal(gems + 50, GameDataLoader.GameData.currentHardCurrency);
        Assert.False(Shown("Cards"));
        Assert.True(Shown("Final Text"));

        Restart();
        Assert.True(ChallengeDataLoader.IsChallengeClaimed("ThugLife"));
        Assert.True(ChallengeDataLoader.FinalCardHasBeenClaimed);
    }

    [Fact]
    public void TheTimerRunsOnlyInTheUnpausedFightAndRunningOutFailsTheChallengeThatRetryBringsBack()
    {
        EnterChallenge();
        EngineLoop.Run(3f);
        Assert.Equal("15", TimeLeft);

        Tap("Start");
        Fight(() => Swarm.ActiveEntities.OfType<EnemyBase>().Count(e => e.life > 0) == 1, 15f);
        // The last thug stands by, so the player is still alive when the time runs out.
        Swarm.ActiveEntities.OfType<EnemyBase>().Single(e => e.life > 0).isActive = false;
        Tap("Pause");
        string paused = TimeLeft;
        EngineLoop.Run(5f);
        Assert.Equal(paused, TimeLeft);
        Tap("Resume");
        RunUntil(() => Object.FindObjectOfType<UIChallengeFailPopup>() != null, 15f);
        Assert.Equal(RoundState.GAME_STARTED, GameSceneManager.GameState);
        Assert.Equal("0", TimeLeft);
        Assert.False(ChallengeDataLoader.IsChallengeCompleted("ThugLife"));

        Tap("Retry");
        EngineLoop.Run(2f);
        Assert.Equal("Challenges", SceneManager.GetActiveScene().name);
        Tap("Fight");
        EngineLoop.Run(0.5f);
        Tap("Start");
        Assert.Equal(RoundState.GAME_STARTED, GameSceneManager.GameState);
        EngineLoop.Run(1f);
        Assert.Equal("14", TimeLeft);
    }
}

/// <summary>
/// The day's picks, made by the Challenges tab for a player with none yet today.
/// </summary>
public class TodaysChallengesTests : GameTest
{
    [Fact]
    public void TheFirstLaunchOfADayPicksThreeDifferentChallengesAndTheNextLaunchesShowTheSame()
    {
        GameDataLoader.LoadDatabase();
        GameDataLoader.TutorialCompleted();
        string[] first = null;
        for (int run = 0; run < 2; run++)
        {
            Restart();
            StartGame();
            EngineLoop.Run(3f);
            Program.Tap("Start Button");
            EngineLoop.Run(2f);
            Program.Tap("Challenges");
            EngineLoop.Step(EngineLoop.FrameTime);
            string[] shown = Object.FindObjectsOfType<ChallengeCard>().Select(c => c.titleComponent.text).ToArray();
            Assert.Equal(3, shown.Distinct().Count());
            Assert.Equal(first ?? shown, shown);
            first = shown;
        }
    }
}
