using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Each challenge's own rule, lost and then won. Three challenges of a kind are today's
/// picks; each is played from its card of the Challenges tab, into the "Challenges" scene, by the
/// challenge panel's Start; a loss is retried from the fail popup, a win closes back to the menu.
/// </summary>
public abstract class ChallengeRulesTest : FormsTest
{
    protected abstract string[] Picks { get; }

    protected override void BeforeStart()
    {
        ChallengeDataLoader.SaveTodaysChallenges(Picks.ToList());
    }

    protected static bool Failed
    {
        get { return Object.FindObjectOfType<UIChallengeFailPopup>() != null; }
    }

    protected static bool Completed
    {
        get { return Object.FindObjectOfType<UIChallengeCompletedPopup>() != null; }
    }

    protected static EnemyBase[] Enemies
    {
        get { return Swarm.ActiveEntities.OfType<EnemyBase>().Where(e => e.life > 0).ToArray(); }
    }

    protected static T Prop<T>() where T : Component
    {
        return Object.FindObjectOfType<T>();
    }

    /// <summary>From the main menu: the pick's card, its scene and the panel's Start.</summary>
    protected void Play(string id)
    {
        Tap("Challenges");
        Tap("Card " + (Array.IndexOf(Picks, id) + 1));
        EngineLoop.Run(1f);
        Assert.Equal("Challenges", SceneManager.GetActiveScene().name);
        Tap("Start");
        Assert.Equal(RoundState.GAME_STARTED, GameSceneManager.GameState);
    }

    /// <summary>Lost: the fail popup, nothing saved; its Retry, the loadout's Fight and the panel's Start fight it again.</summary>
    protected static void Retry(string id)
    {
        Assert.True(Failed);
        Assert.False(ChallengeDataLoader.IsChallengeCompleted(id));
        Tap("Retry");
        EngineLoop.Run(2f);
        Tap("Fight");
        EngineLoop.Run(0.5f);
        Tap("Start");
        Assert.False(Failed);
    }

    /// <summary>Won, once the last enemy's body is gone: the completed popup and the save; its Close goes back to the main menu.</summary>
    protected static void Won(string id)
    {
        RunUntil(() => Completed, 4f);
        Assert.False(Failed);
        Assert.True(ChallengeDataLoader.IsChallengeCompleted(id));
        Tap("Close");
        EngineLoop.Run(2f);
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
    }

    /// <summary>A blow of the player's on an enemy or a prop.</summary>
    protected static void Hit(IDamageable target, float damage, DamageType type = DamageType.NORMAL)
    {
        target.OnHit(CanDamageID.ID.Weapon, damage, type, 0f, null);
    }

    protected static void Stand(Vector3 at, params EnemyBase[] enemies)
    {
        foreach (EnemyBase enemy in enemies)
        {
            enemy.transform.position = at;
        }
    }

    /// <summary>Fights until every enemy is down.</summary>
    protected static void BeatThemAll()
    {
        Fight(() => GameSceneManager.GameState == RoundState.ALL_ENEMIES_DIED, 30f);
    }

    /// <summary>
    /// Keeps out of the lanes of the shots flying at the player, for the given time: the player
    /// stands high or low in the area, at the height farther from the lane of a shot coming at it.
    /// </summary>
    protected static void Evade(float seconds)
    {
        var last = new System.Collections.Generic.Dictionary<ThrowingWeapon, float>();
        float goal = 0.6f;
        for (float t = 0f; t < seconds && !Failed && !Completed; t += EngineLoop.FrameTime)
        {
            Vector3 me = Player.transform.position;
            foreach (ThrowingWeapon shot in Object.FindObjectsOfType<ThrowingWeapon>().Where(s => s.isActive))
            {
                float x = shot.transform.position.x;
                bool coming = !last.ContainsKey(shot) || Mathf.Abs(x - me.x) < Mathf.Abs(last[shot] - me.x);
                float y = shot.transform.position.y;
                if (coming && Mathf.Abs(y - goal) < 2.55f)
                {
                    goal = y > -2f ? -4.6f : 0.6f;
                }
                last[shot] = x;
            }
            Stick(0f, Mathf.Abs(goal - me.y) < 0.2f ? 0f : Mathf.Sign(goal - me.y));
            EngineLoop.Step(EngineLoop.FrameTime);
        }
        Stick(0f, 0f);
    }
}

/// <summary>Beat every enemy before the challenge's timer runs out; Feeling Sluggish walks at half speed.</summary>
public class TimedChallengeTests : ChallengeRulesTest
{
    protected override string[] Picks
    {
        get { return new[] { "TimedOut", "ChickenDinner", "FeelingSluggish" }; }
    }

    [Fact]
    public void EachIsLostWhenItsTimeRunsOutAndWonByBeatingEveryEnemyInTime()
    {
        foreach (string id in Picks)
        {
            Play(id);
            float x = Player.transform.position.x;
            Stick(1f, 0f);
            EngineLoop.Run(0.5f);
            Stick(0f, 0f);
            Assert.Equal(id == "FeelingSluggish" ? 2f : 4f, Player.transform.position.x - x, 1);

            // The enemies stand by, so the player lives until the time is out.
            Array.ForEach(Enemies, e => e.isActive = false);
            RunUntil(() => Failed, 15.1f);
            Assert.Equal("0", Prop<ChallengeTimer>().timerText.text);
            Retry(id);
            BeatThemAll();
            Won(id);
        }
    }
}

/// <summary>
/// Beat every enemy untouched: any hit fails Cant Touch This and Creeper Kite (a creeper blows up
/// when hit, so it is hit and left behind); only a football from the cannon fails Dodge Ball.
/// </summary>
public class NoHitChallengeTests : ChallengeRulesTest
{
    protected override string[] Picks
    {
        get { return new[] { "CantTouchThis", "CreeperKite", "DodgeBall" }; }
    }

    [Fact]
    public void CantTouchThisAndCreeperKiteAreLostByAnyHitAndWonUntouched()
    {
        Play("CantTouchThis");
        RunUntil(() => Failed, 10f);
        Retry("CantTouchThis");
        BeatThemAll();
        Assert.Equal(100f, Player.LifeValue);
        Won("CantTouchThis");

        Play("CreeperKite");
        RunUntil(() => Failed, 10f);
        Assert.True(Player.LifeValue < 100f);
        Retry("CreeperKite");
        while (Enemies.Length > 0)
        {
            EnemyBase creeper = Enemies.OrderBy(e => Vector2.Distance(e.transform.position, Player.transform.position)).First();
            StrikeWith(Player, creeper);
            Stick(Mathf.Sign(Player.transform.position.x - creeper.transform.position.x), 0f);
            EngineLoop.Run(1.2f);
            Stick(0f, 0f);
        }
        Won("CreeperKite");
    }

    [Fact]
    public void DodgeBallIsLostUnderTheCannonsFootballsAndWonByBeatingTheFootballersAwayFromThem()
    {
        Play("DodgeBall");
        FootBallCannon cannon = Prop<FootBallCannon>();
        Stick(1f, 0f);
        RunUntil(() => Player.transform.position.x > cannon.transform.position.x, 3f);
        Stick(0f, 0f);
        float life = Player.LifeValue;
        RunUntil(() => Failed, 3f);
        Assert.Equal(life - 10f, Player.LifeValue);
        Retry("DodgeBall");
        BeatThemAll();
        Won("DodgeBall");
    }
}

/// <summary>
/// Last out the timer: Rocket Rampage is lost only by dying to its rockets, Spit Balling by any
/// fireball; Such A Drain drains the player's health with its time, so the enemies must fall first.
/// </summary>
public class SurvivalChallengeTests : ChallengeRulesTest
{
    protected override string[] Picks
    {
        get { return new[] { "RocketRampage", "SpitBalling", "SuchADrain" }; }
    }

    [Fact]
    public void RocketsAndFireballsAreOutlivedByWalkingOutOfTheirLanes()
    {
        Play("RocketRampage");
        RunUntil(() => Player.LifeValue < 100f, 3f);
        Assert.False(Failed);
        RunUntil(() => Failed, 10f);
        Assert.Equal(RoundState.GAME_LOST, GameSceneManager.GameState);
        Retry("RocketRampage");
        Evade(16f);
        Won("RocketRampage");

        Play("SpitBalling");
        RunUntil(() => Failed, 10f);
        Retry("SpitBalling");
        Evade(16f);
        Assert.Equal(100f, Player.LifeValue);
        Won("SpitBalling");
    }

    [Fact]
    public void SuchADrainTakesTheHealthAwayWithItsTimeAndIsWonByBeatingTheEnemiesFirst()
    {
        Play("SuchADrain");
        Array.ForEach(Enemies, e => e.isActive = false);
        EngineLoop.Run(15f);
        Assert.Equal(50f, Player.LifeValue, 0);
        RunUntil(() => Failed, 15.1f);
        Retry("SuchADrain");
        BeatThemAll();
        Won("SuchADrain");
    }
}

/// <summary>
/// Every kill by one move: a flip kick out of a dodge (Flip Em Off), the charged blast (Tear Gas),
/// a weapon in hand, the katana the challenge gives (Weapon Finisher); a punch kill fails each.
/// </summary>
public class MoveKillChallengeTests : ChallengeRulesTest
{
    protected override string[] Picks
    {
        get { return new[] { "FlipEmOff", "TearGas", "WeaponFinisher" }; }
    }

    [Fact]
    public void APunchKillFailsEachAndTheirOwnMoveWinsThem()
    {
        foreach (string id in Picks)
        {
            Play(id);
            Fight(() => Failed, 20f);
            Assert.Single(Enemies);
            Retry(id);
            switch (id)
            {
                case "FlipEmOff":
                    while (Enemies.Length > 0)
                    {
                        EnemyBase thug = Enemies[0];
                        Approach(Player, thug, 2.5f);
                        Stick(Mathf.Sign(thug.transform.position.x - Player.transform.position.x), 0f);
                        Press("Action");
                        Press("Attack");
                        Stick(0f, 0f);
                        EngineLoop.Run(0.6f);
                    }
                    break;
                case "TearGas":
                    RunUntil(() => Enemies.All(t => Vector2.Distance(t.transform.position, Player.transform.position) < 8f), 10f);
                    UnityEngine.Input.SetButton("Attack", true);
                    EngineLoop.Run(3.8f);
                    UnityEngine.Input.SetButton("Attack", false);
                    break;
                default:
                    Press("Swap");
                    Assert.Equal("KATANA", Player.weaponManager.CurrentWeapon.weaponName);
                    BeatThemAll();
                    break;
            }
            Won(id);
        }
    }

    [Fact]
    public void AFailedChallengeStaysFailedWhenTheRestFallByItsOwnMove()
    {
        Play("TearGas");
        EnemyBase[] thugs = Enemies;
        Hit(thugs[0], 30f);
        Assert.True(Failed);
        Hit(thugs[1], 30f, DamageType.CHARGE_ATTACK);
        RunUntil(() => GameSceneManager.GameState == RoundState.ALL_ENEMIES_DIED, 4f);
        EngineLoop.Run(2f);
        Assert.False(Completed);
        Assert.False(ChallengeDataLoader.IsChallengeCompleted("TearGas"));
    }
}

/// <summary>
/// Every kill by a prop of the challenge: its electric puddles, its barrels' blasts, the water
/// under its bridge; a punch kill fails each.
/// </summary>
public class PropKillChallengeTests : ChallengeRulesTest
{
    protected override string[] Picks
    {
        get { return new[] { "ShockingPerformance", "BarrelBlast", "Plunge" }; }
    }

    [Fact]
    public void APunchKillFailsEachAndThePropsKillsWinThem()
    {
        foreach (string id in Picks)
        {
            Play(id);
            Fight(() => Failed, 20f);
            Retry(id);
            EnemyBase[] thugs = Enemies;
            switch (id)
            {
                case "ShockingPerformance":
                    // Each walks into a puddle.
                    Stand(Prop<ElectricPuddle>().transform.position, thugs);
                    break;
                case "BarrelBlast":
                    // Beaten down, they come by a barrel the player has lit.
                    ExplodingBarrel barrel = Prop<ExplodingBarrel>();
                    Array.ForEach(thugs, t => Hit(t, 20f));
                    Hit(barrel, 10f);
                    EngineLoop.Run(1.9f);
                    Stand(barrel.transform.position + Vector3.right, thugs);
                    RunUntil(() => Enemies.Length == 0, 0.5f);
                    Assert.Equal(3, Object.FindObjectsOfType<ExplodingBarrel>().Count(b => b.GetComponent<BoxCollider2D>().enabled));
                    break;
                default:
                    // The bridge opens as the fight starts, and again within five seconds of closing.
                    Bridge bridge = Prop<Bridge>();
                    Assert.True(bridge.IsBridgeActive);
                    RunUntil(() => !bridge.IsBridgeActive, 3.1f);
                    // The thugs stand by on it while it is closed.
                    Stand(bridge.transform.position, thugs);
                    Array.ForEach(thugs, t => t.isActive = false);
                    EngineLoop.Run(1f);
                    Assert.Equal(2, Enemies.Length);
                    RunUntil(() => bridge.IsBridgeActive, 4.1f);
                    Array.ForEach(thugs, t => t.isActive = true);
                    break;
            }
            Won(id);
        }
    }
}

/// <summary>
/// The other props: Face Ball is won only by the cannon's footballs' kills, What A Drip lost only
/// by standing in its acid, Smashy Smashy won by breaking all its crates before its time is out.
/// </summary>
public class PropChallengeTests : ChallengeRulesTest
{
    protected override string[] Picks
    {
        get { return new[] { "FaceBall", "WhatADrip", "SmashySmashy" }; }
    }

    /// <summary>Walks the player until its x passes the given one.</summary>
    private static void WalkTo(float x)
    {
        float side = Mathf.Sign(x - Player.transform.position.x);
        Stick(side, 0f);
        RunUntil(() => (Player.transform.position.x - x) * side > 0f, 3f);
        Stick(0f, 0f);
    }

    [Fact]
    public void FaceBallIsWonByTheCannonsFootballsAndWhatADripLostInItsAcid()
    {
        Play("FaceBall");
        Fight(() => Failed, 20f);
        Retry("FaceBall");
        // Beaten down, the thugs come under the cannon, which shoots while the player is near.
        FootBallCannon cannon = Prop<FootBallCannon>();
        WalkTo(cannon.transform.position.x + 3f);
        EnemyBase[] thugs = Enemies;
        Array.ForEach(thugs, t => Hit(t, 20f));
        Stand(new Vector3(cannon.transform.position.x, -2f), thugs);
        RunUntil(() => Enemies.Length == 0, 6f);
        Won("FaceBall");

        Play("WhatADrip");
        WalkTo(Prop<FloorTrap>().transform.position.x);
        float life = Player.LifeValue;
        RunUntil(() => Failed, 1.5f);
        Assert.Equal(life - 5f, Player.LifeValue);
        Retry("WhatADrip");
        BeatThemAll();
        Won("WhatADrip");
    }

    [Fact]
    public void SmashySmashyIsLostWhenItsTimeRunsOutAndWonByBreakingEveryCrate()
    {
        Play("SmashySmashy");
        Assert.Equal(4, Swarm.ActiveEntities.Count);
        RunUntil(() => Failed, 20f);
        Retry("SmashySmashy");
        foreach (LevelItem crate in Swarm.ActiveEntities.OfType<LevelItem>().ToArray())
        {
            Assert.False(Completed);
            Hit(crate, 10f);
        }
        Won("SmashySmashy");
    }
}

/// <summary>
/// Which enemies fall and when: all but the monkey (Dont Spank The Monkey), each within a second
/// of the last (Double Damage), each doctor within its window after it teleports (Docs Away).
/// </summary>
public class KillOrderChallengeTests : ChallengeRulesTest
{
    protected override string[] Picks
    {
        get { return new[] { "DontSpankTheMonkey", "DoubleDamage", "DocsAway" }; }
    }

    private static EnemyBase[] Named(string name)
    {
        return Enemies.Where(e => e.Name == name).ToArray();
    }

    [Fact]
    public void EachIsLostByTheWrongKillAndWonByTheRightOnes()
    {
        Play("DontSpankTheMonkey");
        EnemyBase monkey = Named("Makeup Monkey").Single();
        Hit(monkey, monkey.life);
        Assert.True(Failed);
        Retry("DontSpankTheMonkey");
        Array.ForEach(Named("Blue Thug"), t => Hit(t, 30f));
        Assert.True(Named("Makeup Monkey").Single().life > 0f);
        Won("DontSpankTheMonkey");

        // The pause panel's Home leaves it; then a second with no kill after the first fails it,
        // and two kills within a second win it.
        Play("DoubleDamage");
        Tap("Pause");
        Tap("Home");
        EngineLoop.Run(2f);
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
        Play("DoubleDamage");
        EnemyBase[] thugs = Enemies;
        Hit(thugs[0], 30f);
        EngineLoop.Run(0.9f);
        Assert.False(Failed);
        RunUntil(() => Failed, 0.2f);
        Retry("DoubleDamage");
        thugs = Enemies;
        Hit(thugs[0], 30f);
        EngineLoop.Run(0.9f);
        Hit(thugs[1], 30f);
        Assert.False(Failed);
        Won("DoubleDamage");

        // A doctor that lives through a hit teleports, and must be finished within four seconds.
        Play("DocsAway");
        EnemyBase doctor = Enemies[0];
        Hit(doctor, 10f);
        RunUntil(() => doctor.CurrentState is EvilDoctorTeleport, 1f);
        RunUntil(() => Failed, 5f);
        Assert.True(doctor.life > 0f);
        Retry("DocsAway");
        foreach (EnemyBase doc in Enemies)
        {
            Vector3 was = doc.transform.position;
            Hit(doc, 10f);
            RunUntil(() => doc.transform.position != was && !(doc.CurrentState is EvilDoctorTeleport), 1f);
            EngineLoop.Run(3f);
            Hit(doc, 10f);
        }
        Won("DocsAway");
    }
}

/// <summary>
/// Beast Bash is won only by the beast's kills; Joust Missed by knocking the jouster off in time; Cant
/// Dodge This hides the action button and is lost only by dying.
/// </summary>
public class StartAndControlsChallengeTests : ChallengeRulesTest
{
    protected override string[] Picks
    {
        get { return new[] { "BeastBash", "JoustMissed", "CantDodgeThis" }; }
    }

    [Fact]
    public void EachRuleFromTheStartToItsEnd()
    {
        // Not won by the start: a kill outside beast mode fails it. Punches that kill nothing fill
        // the bar (it fills for each enemy struck, a blocking one too); the beast's blows win it.
        Play("BeastBash");
        EngineLoop.Run(1f);
        Assert.False(Completed);
        Hit(Enemies[0], Enemies[0].life);
        Assert.True(Failed);
        Retry("BeastBash");
        Fight(() => BeastButton.activeSelf, 30f, e => e.life <= 10f);
        Assert.False(Failed);
        Tap("Beast Button");
        EngineLoop.Run(2f);
        Assert.False(Completed);
        while (Enemies.Length > 0)
        {
            StrikeWith(Form<Beast>(), Enemies[0]);
        }
        Won("BeastBash");

        Play("JoustMissed");
        Array.ForEach(Enemies, e => e.isActive = false);
        RunUntil(() => Failed, 15.1f);
        Retry("JoustMissed");
        Hit(Enemies.Single(e => e is HoboBrain), 10f);
        Won("JoustMissed");

        Play("CantDodgeThis");
        Assert.False(UIControlsManager.Instance.CurrentControls.action.enabled);
        RunUntil(() => Failed, 60f);
        Assert.Equal(RoundState.GAME_LOST, GameSceneManager.GameState);
        Retry("CantDodgeThis");
        Array.ForEach(Enemies, e => Hit(e, e.life));
        Won("CantDodgeThis");
    }
}
