using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Jobs 9 and 10: the Capt.Anime fight of GamesCon_Round_10, and the hazards in a round.
/// </summary>
public class BossTests : RoundTest
{
    private const string BossRound = "GamesCon_Round_10";

    public BossTests()
    {
        // The boss round's own objects, until the start builds them itself.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == BossRound && Object.FindObjectOfType<BossBase>() == null)
            {
                Scenes.BossObjects(scene.name);
            }
        };
    }

    private static CaptainSailorMoon Boss
    {
        get { return Object.FindObjectOfType<CaptainSailorMoon>(); }
    }

    /// <summary>
    /// From the main menu into the boss round of a player who has beaten it before, so its intro
    /// is skipped.
    /// </summary>
    private static void EnterBossRound()
    {
        LevelDataLoader.RoundCompleted("Sewers_Round_10", 0);
        LevelDataLoader.RoundCompleted("GamesCon_Round_9", 0);
        LevelDataLoader.RoundCompleted(BossRound, 0);
        Tap("GAMES CONVENTION");
        EngineLoop.Run(1f);
        Tap(BossRound);
        EngineLoop.Run(0.5f);
        Tap("Fight");
        EngineLoop.Run(0.5f);
    }

    /// <summary>Walks up to the boss, turns to it and punches, until done or the time is up.</summary>
    private static void FightBoss(Func<bool> done, float seconds)
    {
        float end = Time.time + seconds;
        while (!done() && Time.time < end)
        {
            Vector3 to = Boss.transform.position - Player.transform.position;
            if (Mathf.Abs(to.x) < 1f)
            {
                Stick(Player.transform.position.x > 0f ? -1f : 1f, 0f);
                EngineLoop.Run(0.2f);
            }
            else if (Mathf.Abs(to.x) > 2.5f || Mathf.Abs(to.y) > 1f)
            {
                Stick(Mathf.Clamp(to.x, -1f, 1f), Mathf.Clamp(to.y, -1f, 1f));
                EngineLoop.Step(EngineLoop.FrameTime);
            }
            else
            {
                Stick(Mathf.Sign(to.x) * 0.05f, 0f);
                EngineLoop.Step(EngineLoop.FrameTime);
                Stick(0f, 0f);
                Press("Attack");
                EngineLoop.Run(0.3f);
            }
        }

        Stick(0f, 0f);
    }

    [Fact]
    public void CaptAnimeFightsInItsRoundAndBeatingItWinsTheRound()
    {
        EnterBossRound();
        Assert.Equal(BossRound, SceneManager.GetActiveScene().name);
        Assert.Equal(RoundState.GAME_STARTED, GameSceneManager.GameState);
        CaptainSailorMoon boss = Boss;
        Assert.True(boss.isActive);
        Assert.Contains(boss, Swarm.ActiveEntities);

        FightBoss(() => boss.life <= 0, 120f);
        Assert.True(boss.life <= 0);
        EngineLoop.Run(4f);
        Assert.Equal(RoundState.GAME_COMPLETED, GameSceneManager.GameState);
        Assert.True(Object.FindObjectOfType<LevelCompletePanel>() != null);
    }

    [Fact]
    public void ATrainComesThreeSecondsAfterItsCornerSignAndRunsDownWhoIsInItsLane()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == Round)
            {
                Scenes.Place("Prefabs/Game/Trains");
            }
        };
        EnterRound();

        TrainController trains = Object.FindObjectOfType<TrainController>();
        TrainWarning warning = trains.trainWarningSign;
        WarningCountDown[] signs = { warning.topLeftWarning, warning.topRightWarning, warning.bottomLeftWarning, warning.bottomRightWarning };
        WarningCountDown sign = signs.Single(s => s.gameObject.activeSelf);
        bool top = sign == warning.topLeftWarning || sign == warning.topRightWarning;
        bool fromRight = sign == warning.topRightWarning || sign == warning.bottomRightWarning;
        Train train = top ? trains.upperTrain : trains.lowerTrain;
        Assert.Equal(fromRight ? GameSceneManager.Instance.CamFollow.Max.x - 2 : GameSceneManager.Instance.CamFollow.Min.x + 2, sign.transform.position.x, 2);

        Vector3 parked = train.transform.position;
        EngineLoop.Run(2f);
        Assert.Equal("1", sign.timerText.text);
        Assert.Equal(parked, train.transform.position);
        Assert.True(Player.LifeValue > 0);

        RunUntil(() => !sign.gameObject.activeSelf, 1.5f);
        EngineLoop.Run(1f);
        Assert.True(fromRight ? train.transform.position.x < Player.transform.position.x : train.transform.position.x > Player.transform.position.x);
        Assert.Equal(0, Player.LifeValue);
        RunUntil(() => GameSceneManager.GameState == RoundState.GAME_LOST, 5f);
    }
}
