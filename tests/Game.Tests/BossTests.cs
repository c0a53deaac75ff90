using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Jobs 9 and 10: the boss rounds (Prof. Probe in Lab_Round_10; Capt.Anime, Capt.Football and
/// Capt.Wizard in the Games Convention finale, GamesCon_Round_10, under its boss manager), the
/// finale to its end, the rules of each captain's phases in it, and a train in a story round.
/// </summary>
public class BossTests : RoundTest, EventListener
{
    private const string BossRound = "GamesCon_Round_10";

    private static CaptainSailorMoon Boss
    {
        get { return Object.FindObjectOfType<CaptainSailorMoon>(); }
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
            Punch(boss.transform.position - Player.transform.position, 2.5f, 6f);
        }

        Stick(0f, 0f);
    }

    /// <summary>
    /// One move at what lies at "to" from the player: a step aside when too close to turn to it,
    /// a walk into its lane and within "far", else a punch when within "reach".
    /// </summary>
    private static void Punch(Vector3 to, float reach, float far)
    {
        if (Mathf.Abs(to.x) < 1f)
        {
            Stick(Player.transform.position.x > 0f ? -1f : 1f, 0f);
            EngineLoop.Run(0.2f);
        }
        else if (Mathf.Abs(to.x) > far || Mathf.Abs(to.y) > 0.5f)
        {
            Walk(new Vector3(Mathf.Abs(to.x) > far ? to.x : 0f, to.y));
        }
        else
        {
            Stick(Mathf.Sign(to.x) * 0.05f, 0f);
            EngineLoop.Step(EngineLoop.FrameTime);
            Stick(0f, 0f);
            if (Mathf.Abs(to.x) < reach)
            {
                Press("Attack");
                EngineLoop.Run(0.3f);
            }
        }
    }

    private static void Walk(Vector3 to)
    {
        Stick(Mathf.Abs(to.x) > 0.2f ? Mathf.Clamp(to.x, -1f, 1f) : 0f, Mathf.Abs(to.y) > 0.2f ? Mathf.Clamp(to.y, -1f, 1f) : 0f);
        EngineLoop.Step(EngineLoop.FrameTime);
    }

    /// <summary>
    /// Beats the footballers that come up to the player and blows up the creepers from afar, which
    /// come on after their captain is down.
    /// </summary>
    private static bool Defend()
    {
        foreach (FootBallerBrain footballer in Object.FindObjectsOfType<FootBallerBrain>().Where(f => f.isActive && f.life > 0 && Vector2.Distance(f.transform.position, Player.transform.position) < 6f))
        {
            footballer.OnHit(CanDamageID.ID.Weapon, 100f, DamageType.NORMAL, 0f, null);
        }
        foreach (CreeperBrain creeper in Object.FindObjectsOfType<CreeperBrain>().Where(c => c.isActive && c.StateMachine != null && !(c.CurrentState is CreeperExplosion)))
        {
            if (Vector2.Distance(creeper.transform.position, Player.transform.position) < 8f)
            {
                creeper.OnHit(CanDamageID.ID.Weapon, 1f, DamageType.NORMAL, 0f, null);
            }
        }
        return false;
    }

    /// <summary>A captain of the finale left alone, the other two taken down in their first openings.</summary>
    private static T Alone<T>() where T : BossBase
    {
        EnterRound("GAMES CONVENTION", BossRound, true);
        T captain = Object.FindObjectOfType<T>();
        foreach (BossBase other in BossManager.Instance.bosses.Where(b => b != captain))
        {
            if (other is CaptainWizard)
            {
                ((CaptainWizard)other).ComicOnFire();
            }
            RunUntil(() => ((IBossDamageable)other).CanBeDamaged, 10f);
            ((IDamageable)other).OnHit(CanDamageID.ID.PLAYER, 100f, DamageType.NORMAL, 0f, null);
        }
        return captain;
    }

    [Fact]
    public void AFirstBossFightOpensOnTheBossLinesAndStartsWhenTheyEnd()
    {
        EnterRound("LABS", "Lab_Round_10");
        Assert.NotEqual(RoundState.GAME_STARTED, GameSceneManager.GameState);

        for (int i = 0; i < 10 && GameSceneManager.GameState != RoundState.GAME_STARTED; i++)
        {
            Tap("Next");
            EngineLoop.Run(1f);
        }
        Assert.Equal(RoundState.GAME_STARTED, GameSceneManager.GameState);
    }

    [Fact]
    public void TheGamesConFinaleHoldsTheThreeCaptainsAndIsWonOnlyOnceAllThreeAreDownItsControlsOffOnlyThen()
    {
        EnterRound("GAMES CONVENTION", BossRound, true);
        Assert.Equal(RoundState.GAME_STARTED, GameSceneManager.GameState);
        var controls = new System.Collections.Generic.List<Controls>();
        Eve.Listen<E_ChangeControls>(e => controls.Add(((E_ChangeControls)e).Controls), this);
        CaptainSailorMoon anime = Boss;
        CaptainFootball football = Object.FindObjectOfType<CaptainFootball>();
        CaptainWizard wizard = Object.FindObjectOfType<CaptainWizard>();
        BossBase[] captains = { anime, football, wizard };
        Assert.Equal(captains, BossManager.Instance.bosses);
        Assert.All(captains, c => Assert.True(c.isActive && Swarm.ActiveEntities.Contains(c)));

        anime.OnHit(CanDamageID.ID.PLAYER, 100f, DamageType.NORMAL, 0f, null);
        Assert.IsType<CaptainCosplayDead>(anime.CurrentState);
        // Down, it takes no more hits.
        anime.OnHit(CanDamageID.ID.PLAYER, 10f, DamageType.NORMAL, 0f, null);
        Assert.Equal(0f, anime.life);
        RunUntil(() => football.CanBeDamaged, 5f);
        football.OnHit(CanDamageID.ID.PLAYER, 100f, DamageType.NORMAL, 0f, null);
        Assert.IsType<CaptainCosplayDead>(football.CurrentState);
        EngineLoop.Run(4f);
        Assert.Equal(RoundState.GAME_STARTED, GameSceneManager.GameState);
        Assert.Empty(controls);

        // The wizard opens up once its comic burns at its feet.
        wizard.ComicOnFire();
        wizard.OnHit(CanDamageID.ID.PLAYER, 100f, DamageType.NORMAL, 0f, null);
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        EngineLoop.Run(4f);
        Console.SetOut(console);
        Assert.Equal(RoundState.GAME_COMPLETED, GameSceneManager.GameState);
        Assert.True(Object.FindObjectOfType<LevelCompletePanel>() != null);
        Assert.Contains("AppsFlyer: event gamecomplete_round30", log.ToString());
        Assert.Equal(Controls.CONTROLS_OFF, controls[0]);

        // The story's end: what's next, the SlaughterHouse.
        Tap("Next");
        Tap("Next");
        EngineLoop.Run(0.5f);
        Tap("Whats Next");
        EngineLoop.Run(1f);
        Assert.Equal("SlaughterHouse", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CaptFootballRollsOffTheAreasEdgesThenRestsOpenUnderItsCountdownAndEachQuarterLostSwitchesRollAndBounce()
    {
        CaptainFootball football = Alone<CaptainFootball>();
        Bounds area = GameSceneManager.Instance.ActiveArea.PlayerBounds;
        // Its footballers, two at a time, are beaten as they come up to the player.
        int most = 0;
        Func<bool> defend = () =>
        {
            most = Math.Max(most, Object.FindObjectsOfType<FootBallerBrain>().Count(f => f.isActive && f.life > 0));
            return Defend();
        };
        Assert.IsType<CaptainFootBallRoll>(football.CurrentState);
        Assert.True(football.attack.gameObject.activeSelf);
        football.OnHit(CanDamageID.ID.PLAYER, 10f, DamageType.NORMAL, 0f, null);
        Assert.Equal(100f, football.life);
        RunUntil(() =>
        {
            Vector3 at = football.transform.position;
            Assert.InRange(at.x, area.min.x, area.max.x);
            Assert.InRange(at.y, area.min.y, area.max.y);
            return defend() || football.CurrentState is CaptainFootBallIdle;
        }, 10f);

        // At rest: open to the player's hits only, with the seconds left in the bottom right corner.
        WarningCountDown sign = football.warningCountDown;
        EngineLoop.Step(EngineLoop.FrameTime);
        Assert.True(football.CanBeDamaged && sign.gameObject.activeSelf && !football.attack.gameObject.activeSelf);
        Assert.Equal("5", sign.timerText.text);
        Assert.Equal(new Vector3(GameSceneManager.Instance.CamFollow.Max.x - 2, GameSceneManager.Instance.CamFollow.Min.y + 2), sign.transform.position);
        football.OnHit(CanDamageID.ID.Trap, 10f, DamageType.NORMAL, 0f, null);
        football.OnHit(CanDamageID.ID.PLAYER, 10f, DamageType.NORMAL, 0f, null);
        Assert.Equal(90f, football.life);
        RunUntil(() => defend() || !(football.CurrentState is CaptainFootBallIdle), 5.5f);
        Assert.IsType<CaptainFootBallRoll>(football.CurrentState);
        Assert.False(football.CanBeDamaged || sign.gameObject.activeSelf);

        // A quarter lost: it bounces at once, its body out of reach, and bounces again after its rest.
        RunUntil(() => defend() || football.CanBeDamaged, 10f);
        football.OnHit(CanDamageID.ID.PLAYER, 20f, DamageType.NORMAL, 0f, null);
        Assert.IsType<CaptainFootBallBounce>(football.CurrentState);
        Assert.False(football.CanBeDamaged || football.CircleCollider.enabled);
        RunUntil(() => defend() || football.CurrentState is CaptainFootBallIdle, 15f);
        Assert.True(football.CircleCollider.enabled);
        RunUntil(() => defend() || !(football.CurrentState is CaptainFootBallIdle), 5.5f);
        Assert.IsType<CaptainFootBallBounce>(football.CurrentState);
        Assert.Equal(2, most);
        Assert.True(Object.FindObjectsOfType<FootBallerBrain>().Length > 2);
        Assert.True(Player.LifeValue > 0);
    }

    [Fact]
    public void CaptWizardOpensOnlyToTheComicThrownAtItAndAfterItsFrostWhichOnlyTheBurningBarrelHoldsOff()
    {
        CaptainWizard wizard = Alone<CaptainWizard>();
        CreeperSpawner spawner = wizard.spawner;
        ComicBook comic = spawner.comicBook;
        wizard.OnHit(CanDamageID.ID.PLAYER, 10f, DamageType.NORMAL, 0f, null);
        Assert.Equal(100f, wizard.life);

        // The creepers come every three seconds and are blown up from afar; one blown up in a fire
        // phase may drop the comic, and none comes while the comic lies there.
        Func<bool> defend = Defend;
        RunUntil(() => defend() || comic.comicIsDropped, 60f);
        int creepers = Object.FindObjectsOfType<CreeperBrain>().Length;
        EngineLoop.Run(4f);
        Assert.Equal(creepers, Object.FindObjectsOfType<CreeperBrain>().Length);

        // Thrown (B) from where it lies, it burns at the wizard's feet: a four second opening.
        while (Vector2.Distance(comic.transform.position, Player.transform.position) > 0.5f)
        {
            Walk(comic.transform.position - Player.transform.position);
        }
        Stick(0f, 0f);
        EngineLoop.Step(EngineLoop.FrameTime);
        Press("Action");
        RunUntil(() => wizard.CurrentState is WizardTurnFireOff, 3f);
        Assert.True(wizard.CanBeDamaged && wizard.warning.gameObject.activeSelf);
        Assert.Equal(wizard.transform.Find("Drop Point").position, comic.transform.position);
        RunUntil(() => !comic.gameObject.activeSelf, 2f);
        Assert.True(comic.transform.parent == spawner.transform && !comic.comicIsDropped && spawner.isActive);

        // A quarter lost: the frost, its three barrels dropped with one on fire. The frost creeps
        // over the screen, winds back by the fire and creeps on once the player leaves it.
        wizard.OnHit(CanDamageID.ID.PLAYER, 30f, DamageType.NORMAL, 0f, null);
        Assert.IsType<WizardFrost>(wizard.CurrentState);
        Assert.False(wizard.CanBeDamaged);
        BlackfireStudio.Frost frost = Object.FindObjectOfType<BlackfireStudio.Frost>();
        WizardBarrel[] barrels = wizard.frostState.barrelManager.barrels;
        RunUntil(() => defend() || frost.coverage > 0.25f, 1.2f);
        Assert.All(barrels, b => Assert.True(b.gameObject.activeSelf));
        WizardBarrel fire = barrels.Single(b => b.GetComponent<Animator>().CurrentStateName == "Fire");
        float covered = frost.coverage;
        Player.transform.position = fire.transform.position;
        EngineLoop.Run(0.5f);
        Assert.True(frost.coverage < covered);
        covered = frost.coverage;
        Player.transform.position = new Vector3(fire.transform.position.x >= 0f ? -4f : 4f, fire.transform.position.y);
        EngineLoop.Run(0.5f);
        Assert.True(frost.coverage > covered);

        // Then a five second opening, and in a frost phase the frost again, which goes on from
        // where the last one stopped: away from the fire the player freezes.
        RunUntil(() => defend() || wizard.CurrentState is WizardDefrost, 4f);
        Assert.True(wizard.CanBeDamaged);
        Assert.All(barrels, b => Assert.False(b.gameObject.activeSelf));
        RunUntil(() => defend() || !(wizard.CurrentState is WizardDefrost), 5.5f);
        Assert.IsType<WizardFrost>(wizard.CurrentState);
        RunUntil(() => defend() || GameSceneManager.GameState == RoundState.GAME_LOST, 6f);
        Assert.True(frost.coverage >= 1f);
    }

    [Fact]
    public void CaptAnimeTakesOnlyThePlayersHitsInItsOpeningsAndEachQuarterLostBringsASpecialMove()
    {
        EnterRound("GAMES CONVENTION", BossRound, true);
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
        EnterRound("LABS", "Lab_Round_10", true);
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
    public void ATrainComesThreeSecondsAfterItsCornerSignAndRunsDownWhoIsInItsLane()
    {
        EnterRound("SEWERS", "Sewers_Round_6");
        Swarm.ClearScene();

        TrainController trains = Object.FindObjectOfType<TrainController>();
        TrainWarning warning = trains.trainWarningSign;
        WarningCountDown[] signs = { warning.topLeftWarning, warning.topRightWarning, warning.bottomLeftWarning, warning.bottomRightWarning };
        WarningCountDown sign = signs.Single(s => s.gameObject.activeSelf);
        bool top = sign == warning.topLeftWarning || sign == warning.topRightWarning;
        bool fromRight = sign == warning.topRightWarning || sign == warning.bottomRightWarning;
        Train train = top ? trains.upperTrain : trains.lowerTrain;
        Player.transform.position = new Vector3(0f, train.transform.position.y);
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
