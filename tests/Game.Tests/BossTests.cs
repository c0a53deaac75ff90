using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The boss rounds (Prof. Probe in Lab_Round_10; Capt.Anime, Capt.Football and
/// Capt.Wizard in the Games Convention finale, GamesCon_Round_10, under its boss manager), the
/// finale played to its win through the controls, the rules of each captain's phases in it, and a
/// train in a story round.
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
    private static bool Defend(bool creepers = true)
    {
        foreach (FootBallerBrain footballer in Object.FindObjectsOfType<FootBallerBrain>().Where(f => f.isActive && f.life > 0 && Vector2.Distance(f.transform.position, Player.transform.position) < 6f))
        {
            footballer.OnHit(CanDamageID.ID.Weapon, 100f, DamageType.NORMAL, 0f, null);
        }
        foreach (CreeperBrain creeper in Object.FindObjectsOfType<CreeperBrain>().Where(c => creepers && c.isActive && c.StateMachine != null && !(c.CurrentState is CreeperExplosion)))
        {
            if (Vector2.Distance(creeper.transform.position, Player.transform.position) < 8f)
            {
                creeper.OnHit(CanDamageID.ID.Weapon, 1f, DamageType.NORMAL, 0f, null);
            }
        }
        return false;
    }

    private static Bounds Floor
    {
        get { return GameSceneManager.Instance.ActiveArea.PlayerBounds; }
    }

    /// <summary>Where the player is, in whatever form.</summary>
    private static Vector3 Me
    {
        get { return GameSceneManager.Instance.Player.transform.position; }
    }

    private static bool Down(BossBase captain)
    {
        return ((IDamageable)captain).LifeValue <= 0;
    }

    /// <summary>The fighters of a kind that are in the fight and on the floor.</summary>
    private static List<T> OnFloor<T>() where T : EnemyBase
    {
        return Object.FindObjectsOfType<T>().Where(e => e.isActive && e.life > 0 && e.StateMachine != null
            && e.transform.position.x > Floor.min.x && e.transform.position.x < Floor.max.x && e.transform.position.y < Floor.max.y + 0.5f).ToList();
    }

    private static void WalkTo(Vector3 at)
    {
        Vector3 to = new Vector3(Mathf.Clamp(at.x, Floor.min.x + 0.2f, Floor.max.x - 0.2f), Mathf.Clamp(at.y, Floor.min.y + 0.2f, Floor.max.y - 0.2f)) - Me;
        Stick(Mathf.Abs(to.x) > 0.15f ? Mathf.Clamp(to.x * 2f, -1f, 1f) : 0f, Mathf.Abs(to.y) > 0.15f ? Mathf.Clamp(to.y * 2f, -1f, 1f) : 0f);
        EngineLoop.Step(EngineLoop.FrameTime);
    }

    private static bool InReach(Vector3 at, float min, float max)
    {
        return Mathf.Abs(at.x - Me.x) >= min && Mathf.Abs(at.x - Me.x) <= max && Mathf.Abs(at.y - Me.y) <= 1f;
    }

    /// <summary>Once the last move is over, turns to that side and punches.</summary>
    private static void PunchTo(float side)
    {
        for (int i = 0; i < 40 && Player != null && !(Player.CurrentState is PlayerMoveState); i++)
        {
            EngineLoop.Step(EngineLoop.FrameTime);
        }
        if (GameSceneManager.Instance.Player.Direction.x != Mathf.Sign(side))
        {
            Stick(Mathf.Sign(side) * 0.05f, 0f);
            EngineLoop.Step(EngineLoop.FrameTime);
        }
        Stick(0f, 0f);
        Press("Attack");
        EngineLoop.Run(Player != null ? 0.3f : 0.1f);
    }

    /// <summary>The dropped barrel that burns in the wizard's frost, if any.</summary>
    private static WizardBarrel Lit(CaptainWizard wizard)
    {
        return wizard.frostState.barrelManager.barrels.FirstOrDefault(b => b.gameObject.activeSelf && b.GetComponent<Animator>().CurrentStateName == "Fire");
    }

    /// <summary>A spot at the burning barrel's height, on the other side of the floor, out of its warmth.</summary>
    private static Vector3 AwayFrom(WizardBarrel fire)
    {
        return new Vector3(fire.transform.position.x >= 0f ? -4f : 4f, fire.transform.position.y);
    }

    /// <summary>
    /// A punch at what stands at "at" from between min and max away, else a step toward there, on
    /// the player's side of it or the given one.
    /// </summary>
    private static void GoPunch(Vector3 at, float min, float max, float side = 0f)
    {
        if (InReach(at, min, max))
        {
            PunchTo(at.x - Me.x);
            return;
        }
        float x = at.x + (side != 0f ? side : Me.x >= at.x ? 1f : -1f) * (min + max) / 2f;
        WalkTo(new Vector3(x > Floor.max.x - 0.3f || x < Floor.min.x + 0.3f ? 2f * at.x - x : x, at.y));
    }

    /// <summary>
    /// One move of a user playing the finale with the stick and the buttons: unleashes the beast on
    /// Capt.Anime and Capt.Football, or on the wizard opened after its frost; stands by the burning
    /// barrel in a frost; keeps out of a lit creeper's blast and a footballer's run; punches the open
    /// wizard from the barrels' side, else what is in reach: footballers, creepers from afar,
    /// captains open to hits; once the other two are down throws the comic (B) at the wizard.
    /// </summary>
    private static void PlayFinale(CaptainSailorMoon anime, CaptainFootball football, CaptainWizard wizard)
    {
        Vector3 me = Me;
        List<FootBallerBrain> footballers = OnFloor<FootBallerBrain>();
        List<CreeperBrain> creepers = OnFloor<CreeperBrain>();
        List<Vector3> walking = creepers.Where(c => !(c.CurrentState is CreeperExplosion)).Select(c => c.transform.position).ToList();
        Vector3 creeper = walking.OrderBy(c => Vector2.Distance(c, me)).FirstOrDefault();
        ComicBook comic = wizard.spawner.comicBook;
        bool open = !Down(wizard) && wizard.CanBeDamaged;
        bool frostPhase = !Down(wizard) && (wizard.CurrentPhase == BossBase.BossPhases.PHASE_2 || wizard.CurrentPhase == BossBase.BossPhases.PHASE_4);
        Button beast = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == "Beast Button");
        WizardBarrel fire = Lit(wizard);
        FootBallerBrain run = Object.FindObjectsOfType<FootBallerBrain>().FirstOrDefault(f => f.isActive && f.StateMachine != null && f.CurrentState is FootBallerChargeAttack
            && Mathf.Abs(f.transform.position.y - me.y) <= 2.6f && Mathf.Sign(me.x - f.transform.position.x) == f.Direction.x);
        List<Vector3> inReach = footballers.Select(f => f.transform.position).Where(v => InReach(v, 1f, 5.2f))
            .Concat(new BossBase[] { anime, football }.Where(b => !Down(b) && ((IBossDamageable)b).CanBeDamaged && InReach(b.transform.position, 1f, 5.2f)).Select(b => b.transform.position))
            .Concat(walking.Where(v => InReach(v, 3.9f, 5.3f))).ToList();
        bool creeperClose = walking.Any(c => Vector2.Distance(c, me) < 3.8f);
        if (!GameSceneManager.Instance.Player.isActive)
        {
            Stick(0f, 0f);
            EngineLoop.Step(EngineLoop.FrameTime);
        }
        else if (beast != null && Player != null && ((!frostPhase && !open && !comic.comicIsDropped && !(Down(anime) && Down(football))) || wizard.CurrentState is WizardDefrost))
        {
            beast.Press();
            EngineLoop.Step(EngineLoop.FrameTime);
        }
        else if (Player == null)
        {
            // The beast, which cannot warm by a barrel, keeps to the captains open to hits and the footballers.
            Component prey = open ? wizard : !Down(anime) && anime.CanBeDamaged ? anime : !Down(football) && football.CanBeDamaged ? (Component)football : footballers.FirstOrDefault();
            if (prey != null)
            {
                GoPunch(prey.transform.position, 1f, 7f);
            }
            else
            {
                WalkTo(me);
            }
        }
        else if (wizard.CurrentState is WizardFrost && fire != null)
        {
            List<Vector3> near = inReach.Where(v => InReach(v, 1f, 4.5f)).ToList();
            if (Mathf.Abs(fire.transform.position.x - me.x) <= 1.2f && Mathf.Abs(fire.transform.position.y - me.y) <= 0.8f && near.Count > 0)
            {
                PunchTo(near.Count(v => v.x > me.x) * 2 >= near.Count ? 1f : -1f);
            }
            else
            {
                WalkTo(fire.transform.position);
            }
        }
        else if (creepers.Any(c => c.CurrentState is CreeperExplosion && Vector2.Distance(c.transform.position, me) < 3.8f))
        {
            Vector3 away = creepers.Where(c => c.CurrentState is CreeperExplosion).Aggregate(Vector3.zero, (sum, c) => sum + (me - c.transform.position).normalized / Mathf.Max(0.1f, Vector2.Distance(c.transform.position, me)));
            WalkTo(me + away.normalized * 3f);
        }
        else if (run != null)
        {
            float up = run.transform.position.y + 2.8f, down = run.transform.position.y - 2.8f;
            WalkTo(new Vector3(me.x, up > Floor.max.y ? down : down < Floor.min.y ? up : Mathf.Abs(up - me.y) < Mathf.Abs(down - me.y) ? up : down));
        }
        else if (open && !creeperClose)
        {
            GoPunch(wizard.transform.position, 3.5f, 5.2f, -1f);
        }
        else if (inReach.Count > 0 && !creeperClose)
        {
            PunchTo(inReach.Count(v => v.x > me.x) * 2 >= inReach.Count ? 1f : -1f);
        }
        else if (walking.Count > 0 && Vector2.Distance(creeper, me) < 7f)
        {
            GoPunch(creeper, 3.9f, 5.3f);
        }
        else if (Down(anime) && Down(football) && comic.comicIsDropped && comic.gameObject.activeSelf && !footballers.Any(f => Vector2.Distance(f.transform.position, me) < 3f))
        {
            if (Vector2.Distance(comic.transform.position, me) > 0.3f)
            {
                WalkTo(comic.transform.position);
            }
            else
            {
                WalkTo(me);
                Press("Action");
            }
        }
        else
        {
            // Capt.Football at rest, the nearest footballer, Capt.Anime, else the wizard's side.
            FootBallerBrain footballer = footballers.OrderBy(f => Vector2.Distance(f.transform.position, me)).FirstOrDefault();
            if (!Down(football) && football.CanBeDamaged)
            {
                GoPunch(football.transform.position, 1.5f, 5f);
            }
            else if (footballer != null && (Vector2.Distance(footballer.transform.position, me) < 7f || Down(anime) || !anime.CanBeDamaged))
            {
                GoPunch(footballer.transform.position, 3.6f, 5.2f);
            }
            else if (!Down(anime) && anime.CanBeDamaged)
            {
                GoPunch(anime.transform.position, 3.3f, 5.2f);
            }
            else
            {
                WalkTo(Down(wizard) ? me : wizard.transform.position + new Vector3(-6f, 0f));
            }
        }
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
    public void TheGamesConFinaleFirstPlayedOpensOnItsTourAndIntroLinesThenStartsOnceWithThePlayerOnTheFloor()
    {
        EnterRound("GAMES CONVENTION", BossRound);
        int started = 0;
        Eve.Listen<E_RoundState>(e => started += ((E_RoundState)e).State == RoundState.GAME_STARTED ? 1 : 0, this);
        CameraFollow camera = GameSceneManager.Instance.CamFollow;
        // The tour opens on Capt.Anime and goes on to the intro's lines.
        Assert.Same(Boss.transform, camera.Target);
        RunUntil(() => Object.FindObjectOfType<UIDialogs>() != null && Object.FindObjectOfType<UIDialogs>().id == DialogIDs.GamesConIntro, 5f);

        // The lines tapped through, the camera turns to the fake player, then to the player.
        Transform fakePlayer = Object.FindObjectOfType<GamesConIntro>().fakePlayer;
        for (int i = 0; i < 10 && camera.Target != fakePlayer; i++)
        {
            Assert.Equal(0, started);
            Tap("Next");
            EngineLoop.Run(0.5f);
        }
        Assert.Same(fakePlayer, camera.Target);
        RunUntil(() => started > 0, 5f);
        EngineLoop.Run(2f);
        Assert.Equal(1, started);
        Assert.Same(Player.transform, camera.Target);
        Assert.True(Player.isActive && AIHelper.IsInsidePlayerArea(Player.transform));
        Assert.True(UIControlsManager.Instance.CurrentControls.gameObject.activeSelf);
    }

    [Fact]
    public void TheGamesConFinaleIsWonAsAUserPlaysItTheControlsShownUntilTheLastOfItsThreeCaptainsIsDown()
    {
        EnterRound("GAMES CONVENTION", BossRound, true);
        Assert.Equal(RoundState.GAME_STARTED, GameSceneManager.GameState);
        var shown = new List<bool>();
        BossBase.BossDelegate died = id => shown.Add(UIControlsManager.Instance.CurrentControls.gameObject.activeSelf);
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);

        try
        {
            // A lost fight is fought again from the Game Over panel, as a user would, while the
            // energy of a new save lasts.
            for (int fight = 1; GameSceneManager.GameState != RoundState.GAME_COMPLETED; fight++)
            {
                Assert.True(fight <= 10, "ten fights lost");
                BossBase[] captains = { Boss, Object.FindObjectOfType<CaptainFootball>(), Object.FindObjectOfType<CaptainWizard>() };
                Assert.Equal(captains, BossManager.Instance.bosses);
                shown.Clear();
                // Told after the boss manager, which turns the controls off at the last.
                BossBase.Event_BossDied -= died;
                BossBase.Event_BossDied += died;
                float end = Time.time + 240f;
                while (GameSceneManager.GameState != RoundState.GAME_COMPLETED && Object.FindObjectOfType<UIGameOver>() == null)
                {
                    Assert.True(Time.time < end, "the fight went on for four minutes");
                    PlayFinale((CaptainSailorMoon)captains[0], (CaptainFootball)captains[1], (CaptainWizard)captains[2]);
                }
                Stick(0f, 0f);
                if (GameSceneManager.GameState != RoundState.GAME_COMPLETED)
                {
                    Tap("Retry");
                    EngineLoop.Run(1f);
                    Tap("Fight");
                    EngineLoop.Run(0.5f);
                }
            }
        }
        finally
        {
            Console.SetOut(console);
        }

        // Won once all three were down, each once, the controls off only at the last.
        Assert.Equal(new[] { true, true, false }, shown);
        Assert.All(BossManager.Instance.bosses, c => Assert.True(((IDamageable)c).LifeValue <= 0));
        // Down, a captain takes no more hits.
        float life = Boss.life;
        Boss.OnHit(CanDamageID.ID.PLAYER, 10f, DamageType.NORMAL, 0f, null);
        Assert.Equal(life, Boss.life);
        EngineLoop.Run(1f);
        Assert.True(Object.FindObjectOfType<LevelCompletePanel>() != null);
        Assert.Contains("AppsFlyer: event gamecomplete_round30", log.ToString());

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
        // phase may drop the comic, on the floor where the player can stand in it: the first ones,
        // blown up as they come in from the side or from above, drop none. None comes while the
        // comic lies there.
        Bounds floor = GameSceneManager.Instance.ActiveArea.PlayerBounds;
        int comers = 0;
        Func<bool> defend = () => Defend();
        RunUntil(() =>
        {
            foreach (CreeperBrain comer in Object.FindObjectsOfType<CreeperBrain>().Where(c => comers < 6 && c.isActive && c.StateMachine != null
                && !(c.CurrentState is CreeperExplosion) && (Mathf.Abs(c.transform.position.x) > floor.max.x || c.transform.position.y > floor.max.y)))
            {
                comer.OnHit(CanDamageID.ID.Weapon, 1f, DamageType.NORMAL, 0f, null);
                comers++;
            }
            return defend() || comic.comicIsDropped;
        }, 60f);
        Assert.Equal(6, comers);
        Assert.True(Mathf.Abs(comic.transform.position.x) <= floor.max.x && comic.transform.position.y <= floor.max.y);
        int creepers = Object.FindObjectsOfType<CreeperBrain>().Length;
        EngineLoop.Run(4f);
        Assert.Equal(creepers, Object.FindObjectsOfType<CreeperBrain>().Length);

        // Thrown (B) from where it lies, it burns at the wizard's feet: a four second opening.
        for (float t = 0f; Vector2.Distance(comic.transform.position, Player.transform.position) > 0.5f; t += EngineLoop.FrameTime)
        {
            Assert.True(t < 5f, "timed out");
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
        Player.transform.position = wizard.transform.position + new Vector3(4f, 0f);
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
        Player.transform.position = AwayFrom(fire);
        EngineLoop.Run(0.5f);
        Assert.True(frost.coverage > covered);

        // Then a five second opening, and in a frost phase the frost again, which goes on from
        // where the last one stopped: full with the beast on, it clears and kills nobody.
        int deaths = 0;
        Eve.Listen<E_PlayerDied>(e => deaths++, this);
        RunUntil(() => defend() || wizard.CurrentState is WizardDefrost, 4f);
        Assert.True(wizard.CanBeDamaged);
        Assert.All(barrels, b => Assert.False(b.gameObject.activeSelf));
        UIGamePlay.Instance.healthAndBeast.UpdateBeastBar(100f);
        Tap("Beast Button");
        RunUntil(() => wizard.CurrentState is WizardFrost, 8f);
        RunUntil(() => frost.coverage == 0f, 4f);
        EngineLoop.Run(1f);
        Assert.IsType<Beast>(GameSceneManager.Instance.Player);
        Assert.Equal(0, deaths);

        // Killed by a hit before the next frost, the player lies dead while it fills on through the
        // continue's offer: full, it kills him no second time.
        RunUntil(() => Player != null && wizard.CurrentState is WizardDefrost, 10f);
        float hit = Time.time + 2.5f;
        RunUntil(() => defend() || Time.time > hit, 3f);
        Player.TakeDamage(200f, DamageType.NORMAL);
        RunUntil(() => GameSceneManager.GameState == RoundState.GAME_LOST, 6f);
        RunUntil(() => frost.coverage > 0.9f, 4f);
        RunUntil(() => frost.coverage == 0f, 1f);
        Assert.Equal(1, deaths);

        // The continue by video: the player fights on, the round in play again, and new creepers come.
        CreeperBrain[] standing = Object.FindObjectsOfType<CreeperBrain>();
        Tap("Watch Video");
        EngineLoop.Run(3f);
        Assert.Equal(1, deaths);
        Assert.True(Player.isActive && Player.LifeValue > 0);
        Assert.Null(Object.FindObjectOfType<UIGameOver>());
        Assert.Equal(RoundState.GAME_STARTED, GameSceneManager.GameState);
        RunUntil(() => defend() || Object.FindObjectsOfType<CreeperBrain>().Except(standing).Any(), 4f);

        // Away from the fire the player freezes and dies, once, and the round is lost with
        // nothing won after it.
        RunUntil(() =>
        {
            WizardBarrel lit = Lit(wizard);
            if (lit != null && Player.isActive)
            {
                Player.transform.position = AwayFrom(lit);
            }
            return defend() || deaths > 1;
        }, 25f);
        Assert.False(Player.isActive);
        Assert.Equal(0f, Player.LifeValue);
        RunUntil(() => GameSceneManager.GameState == RoundState.GAME_LOST, 3f);
        EngineLoop.Run(1f);
        Assert.Equal(2, deaths);
        Assert.Equal(RoundState.GAME_LOST, GameSceneManager.GameState);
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
    public void ABarrelProfProbeDropsTakesABlastInTheFrameItIsDroppedAndBurnsThenBlowsUp()
    {
        EnterRound("LABS", "Lab_Round_10", true);
        Object.FindObjectOfType<ProffesorProbe>().goOutOfTheScreenState.barrelLauncher.DropBarrel();
        ExplodingBarrel barrel = Object.FindObjectsOfType<ExplodingBarrel>().Single();

        // Before its first frame, as by a lit barrel's blast beside it.
        barrel.OnHit(CanDamageID.ID.Player, 10f, DamageType.EXPLOSION, 0f, null);
        RunUntil(() => !barrel.GetComponent<BoxCollider2D>().enabled, 3f);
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
