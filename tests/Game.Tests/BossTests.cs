using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Jobs 9 and 10: the boss rounds (Prof. Probe in Lab_Round_10, Capt.Anime in GamesCon_Round_10),
/// a round with several bosses, and a train in a story round.
/// </summary>
public class BossTests : RoundTest
{
    private const string BossRound = "GamesCon_Round_10";

    private static CaptainSailorMoon Boss
    {
        get { return Object.FindObjectOfType<CaptainSailorMoon>(); }
    }

    /// <summary>
    /// From the main menu into a boss round of a player who has beaten every round up to it, so
    /// its intro is skipped.
    /// </summary>
    private static void EnterBossRound(string stage, string round)
    {
        foreach (LevelData level in LevelDataLoader.LevelList.ToArray())
        {
            LevelDataLoader.RoundCompleted(level.sceneName, 0);
            if (level.sceneName == round)
            {
                break;
            }
        }

        Tap(stage);
        EngineLoop.Run(1f);
        Tap(round);
        EngineLoop.Run(0.5f);
        Tap("Fight");
        EngineLoop.Run(0.5f);
    }

    /// <summary>
    /// Keeps to the boss's height and within reach of it, turns to it and punches when it is
    /// close, until done or the time is up.
    /// </summary>
    private static void FightBoss(BossBase boss, Func<bool> done, float seconds)
    {
        float end = Time.time + seconds;
        while (!done() && Time.time < end)
        {
            Vector3 to = boss.transform.position - Player.transform.position;
            if (Mathf.Abs(to.x) < 1f)
            {
                Stick(Player.transform.position.x > 0f ? -1f : 1f, 0f);
                EngineLoop.Run(0.2f);
            }
            else if (Mathf.Abs(to.x) > 6f || Mathf.Abs(to.y) > 0.5f)
            {
                Stick(Mathf.Abs(to.x) > 6f ? Mathf.Sign(to.x) : 0f, Mathf.Clamp(to.y, -1f, 1f));
                EngineLoop.Step(EngineLoop.FrameTime);
            }
            else
            {
                Stick(Mathf.Sign(to.x) * 0.05f, 0f);
                EngineLoop.Step(EngineLoop.FrameTime);
                Stick(0f, 0f);
                if (Mathf.Abs(to.x) < 2.5f)
                {
                    Press("Attack");
                    EngineLoop.Run(0.3f);
                }
            }
        }

        Stick(0f, 0f);
    }

    [Fact]
    public void CaptAnimeFightsInItsRoundAndBeatingItWinsTheRound()
    {
        EnterBossRound("GAMES CONVENTION", BossRound);
        Assert.Equal(BossRound, SceneManager.GetActiveScene().name);
        Assert.Equal(RoundState.GAME_STARTED, GameSceneManager.GameState);
        CaptainSailorMoon boss = Boss;
        Assert.True(boss.isActive);
        Assert.Contains(boss, Swarm.ActiveEntities);

        FightBoss(boss, () => boss.life <= 0, 120f);
        Assert.True(boss.life <= 0);
        Assert.True(Player.LifeValue < 100, "the boss hits back");
        Assert.IsType<CaptainCosplayDead>(boss.CurrentState);
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        EngineLoop.Run(4f);
        Console.SetOut(console);
        Assert.Equal(RoundState.GAME_COMPLETED, GameSceneManager.GameState);
        Assert.True(Object.FindObjectOfType<LevelCompletePanel>() != null);
        Assert.Contains("AppsFlyer: event gamecomplete_round30", log.ToString());
    }

    [Fact]
    public void CaptAnimeTakesOnlyThePlayersHitsInItsOpeningsAndEachQuarterLostBringsASpecialMove()
    {
        EnterBossRound("GAMES CONVENTION", BossRound);
        CaptainSailorMoon boss = Boss;
        Assert.IsType<CaptainAnimeGoToAttack>(boss.CurrentState);
        boss.OnHit(CanDamageID.ID.Trap, 10f, DamageType.NORMAL, 0f, null);
        Assert.Equal(100f, boss.life);
        boss.OnHit(CanDamageID.ID.PLAYER, 10f, DamageType.NORMAL, 50f, new[] { CharacterID.BLUE_THUG });
        Assert.Equal(90f, boss.life);
        boss.OnHit(CanDamageID.ID.PLAYER, 10f, DamageType.NORMAL, 50f, new[] { CharacterID.BOSSES });
        Assert.Equal(75f, boss.life);

        // A quarter lost: the tentacle, and no hits while it is summoned.
        Assert.IsType<CaptainAnimeSummonTentacle>(boss.CurrentState);
        boss.OnHit(CanDamageID.ID.PLAYER, 10f, DamageType.NORMAL, 0f, null);
        Assert.Equal(75f, boss.life);
        RunUntil(() => !(boss.CurrentState is CaptainAnimeSummonTentacle), 2f);
        CaptainTentacle tentacle = Object.FindObjectsOfType<CaptainTentacle>().Single();
        Assert.IsType<CaptainAnimeGoToAttack>(boss.CurrentState);

        // Half lost: the bubble, then a dash at where the player stood, then the attack.
        boss.OnHit(CanDamageID.ID.PLAYER, 25f, DamageType.NORMAL, 0f, null);
        Assert.IsType<CaptainAnimeBlowBubble>(boss.CurrentState);
        Assert.False(boss.CanBeDamaged);
        RunUntil(() => !(boss.CurrentState is CaptainAnimeBlowBubble), 2f);
        Assert.IsType<CaptainAnimeDash>(boss.CurrentState);
        Vector3 stood = Player.transform.position;
        Stick(-1f, 0f);
        RunUntil(() => boss.CurrentState is CaptainAnimeAttack, 2f);
        Stick(0f, 0f);
        Assert.True(Vector2.Distance(boss.transform.position, stood) <= boss.DashState.playerDistance + 0.5f);
        Assert.True(boss.CanBeDamaged);
    }

    [Fact]
    public void ProfProbeRidesOutAndBackDroppingBarrelsAndBeatingItWinsTheRound()
    {
        EnterBossRound("LABS", "Lab_Round_10");
        ProffesorProbe probe = Object.FindObjectOfType<ProffesorProbe>();
        Assert.Contains(probe, Swarm.ActiveEntities);
        Stick(0f, 1f);
        EngineLoop.Run(0.3f);
        Stick(0f, 0f);

        // Out past the right of the view, then back toward the player at the player's height.
        RunUntil(() => probe.Direction == Vector3.left, 5f);
        Assert.Equal(Player.transform.position.y, probe.transform.position.y, 3);
        ExplodingBarrel barrel = Object.FindObjectsOfType<ExplodingBarrel>().Single();
        Assert.InRange(barrel.transform.position.x, 0f, GameSceneManager.Instance.CamFollow.Max.x);
        float life = Player.LifeValue;
        RunUntil(() => probe.transform.position.x < Player.transform.position.x - 3f, 5f);
        Assert.Equal(life - 10f, Player.LifeValue);

        FightBoss(probe, () => probe.life <= 0, 120f);
        Assert.False(probe.isActive);
        EngineLoop.Run(4f);
        Assert.Equal(RoundState.GAME_COMPLETED, GameSceneManager.GameState);
    }
    [Fact]
    public void WithABossManagerTheRoundIsWonOnlyOnceEveryBossHasDied()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "Lab_Round_10")
            {
                BossManager manager = Scenes.Root("Boss Manager", typeof(BossManager)).GetComponent<BossManager>();
                manager.bosses = new BossBase[] { Object.FindObjectOfType<ProffesorProbe>(), Scenes.Place("Prefabs/Game/Boss/Capt.Anime").GetComponent<BossBase>() };
            }
        };
        EnterBossRound("LABS", "Lab_Round_10");
        ProffesorProbe probe = Object.FindObjectOfType<ProffesorProbe>();
        CaptainSailorMoon anime = Boss;

        anime.OnHit(CanDamageID.ID.PLAYER, 80f, DamageType.NORMAL, 0f, null);
        RunUntil(() => anime.CanBeDamaged, 3f);
        anime.OnHit(CanDamageID.ID.PLAYER, 20f, DamageType.NORMAL, 0f, null);
        Assert.IsType<CaptainCosplayDead>(anime.CurrentState);
        // Hit again while down, it reports its death again: it still counts once.
        anime.OnHit(CanDamageID.ID.PLAYER, 10f, DamageType.NORMAL, 0f, null);
        EngineLoop.Run(4f);
        Assert.Equal(RoundState.GAME_STARTED, GameSceneManager.GameState);

        probe.OnHit(CanDamageID.ID.PLAYER, 60f, DamageType.NORMAL, 0f, null);
        EngineLoop.Run(4f);
        Assert.Equal(RoundState.GAME_COMPLETED, GameSceneManager.GameState);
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
