/*
 * Tests round rules one at a time, each on the round that RoundTest enters or on a bare Combo. It
 * covers combo timing and multipliers, how SpawnEnemies splits waves and fills attack slots, the
 * dodge kick and held blast, a thrown weapon, pooled pickups, and taking a form off the screen.
 * Input goes in through Stick, Press and the Input buttons, with measured seconds of engine time
 * between steps.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the round rests on: the combo, the waves and attack slots, the player's special
/// moves, the pickups and the forms taken off the screen.
/// </summary>
public class FightRulesTests : RoundTest
{
    [Fact]
    public void ComboTimesOutOnceHitsHarderEveryThirdHitAndCountsItsAnimationsToTheMaximum()
    {
        var combo = new Combo();
        int failed = 0;
        combo.ComboFailed += () => failed++;

        combo.ComboIncrease();
        combo.ComboIncrease();
        Assert.Equal(10f, combo.ApplyDamageMultiplier(10f));
        combo.ComboIncrease();
        // The third hit multiplies damage by 1.2, so 10 becomes 12, while the first two hits leave
        // it at 10.
        Assert.Equal(12f, combo.ApplyDamageMultiplier(10f));
        Assert.Equal(3, combo.ComboCountForAnimation);

        EngineLoop.Run(1f);
        combo.ComboFailCheck();
        combo.ComboIncrease();
        // A check 1 s after the last hit keeps the combo, so the next hit makes 4.
        Assert.Equal(4, combo.ComboCount);
        EngineLoop.Run(2f);
        combo.ComboFailCheck();
        combo.ComboFailCheck();
        // After 2 s more without a hit, the first check resets both counts and raises ComboFailed.
        // The second check does not raise it again.
        Assert.Equal((0, 0, 1), (combo.ComboCount, combo.ComboCountForAnimation, failed));

        combo.SetMaxHitCombo(true, 2);
        var counts = new List<int>();
        for (int i = 0; i < 4; i++)
        {
            combo.ComboIncrease();
            counts.Add(combo.ComboCountForAnimation);
        }
        // With a maximum of 2, the animation count goes 1, 2 and then wraps to 0. With the maximum
        // off, it follows the full count again and reaches 5.
        Assert.Equal(new[] { 1, 2, 0, 1 }, counts);
        combo.SetMaxHitCombo(false, 0);
        combo.ComboIncrease();
        Assert.Equal(5, combo.ComboCountForAnimation);
    }

    [Fact]
    public void WavesComeInTurnTwoAttackAtOnceAndTheRoundEndsAfterTheLast()
    {
        EnterRound();
        Swarm.ClearScene();
        int removed = 0;
        SwarmManager.SwarmManagerDelegate count = enemy => removed++;
        SwarmManager.Event_EnemyRemovedFromSwarmManager += count;
        try
        {
            EnemyBase thug = Resources.Load<EnemyBase>("Prefabs/Enemies/Blue Thug");
            // The null splits the list into two waves: the first three thugs come in now, and the
            // last is held back inactive.
            List<EnemyBase> spawned = GameSceneManager.Instance.SpawnEnemies(new List<EnemyBase> { thug, thug, thug, null, thug });
            spawned.ForEach(e => { if (e != null) e.isActive = true; });
            EngineLoop.Step(EngineLoop.FrameTime);
            EnemyBase[] first = spawned.Take(3).ToArray();
            EnemyBase last = spawned[4];
            // There are two attack slots, so the first two thugs attack and the third swarms until
            // a slot frees.
            Assert.Equal(new[] { SwarmStatus.ATTACKING, SwarmStatus.ATTACKING, SwarmStatus.SWARMING }, first.Select(e => e.SwarmStatus));
            Assert.False(last.gameObject.activeSelf);

            first[0].TakeDamage(first[0].life, DamageType.NORMAL);
            RunUntil(() => removed == 1, 5f);
            Assert.False(first[0].gameObject.activeSelf);
            // Killing one attacker frees its slot, and the swarming thug takes it.
            Assert.Equal(SwarmStatus.ATTACKING, first[2].SwarmStatus);

            first[1].TakeDamage(100f, DamageType.NORMAL);
            first[2].TakeDamage(100f, DamageType.NORMAL);
            RunUntil(() => removed == 3, 5f);
            EngineLoop.Step(EngineLoop.FrameTime);
            // The second wave comes in only once all three first-wave thugs are removed, and the
            // round goes on.
            Assert.True(last.gameObject.activeSelf);
            Assert.Equal(RoundState.GAME_STARTED, GameSceneManager.GameState);

            last.TakeDamage(100f, DamageType.NORMAL);
            RunUntil(() => GameSceneManager.GameState == RoundState.ALL_ENEMIES_DIED, 5f);
            // The round completes within its roundEndDelay after all enemies die.
            RunUntil(() => GameSceneManager.GameState == RoundState.GAME_COMPLETED, GameSceneManager.LevelInfo.roundEndDelay + 0.1f);
        }
        finally
        {
            // The handler is taken off the static event even when an assertion fails.
            SwarmManager.Event_EnemyRemovedFromSwarmManager -= count;
        }
    }

    [Fact]
    public void HeldAttackChargesABlastAndAFlipKickOutOfADodgeHitsOnce()
    {
        EnterRound();
        EnemyBase[] thugs = Swarm.ActiveEntities.OfType<EnemyBase>().ToArray();
        RunUntil(() => thugs.Any(t => Vector2.Distance(t.transform.position, Player.transform.position) < 4f), 10f);
        EnemyBase near = thugs.OrderBy(t => Vector2.Distance(t.transform.position, Player.transform.position)).First();

        // Pushing the stick toward the nearest thug, then pressing Action and Attack in turn,
        // gives the flip kick out of the dodge.
        Stick(Mathf.Sign(near.transform.position.x - Player.transform.position.x), 0f);
        Press("Action");
        Press("Attack");
        Stick(0f, 0f);
        EngineLoop.Run(0.5f);
        // One kick, whose value is taken twice.
        Assert.Equal(10f, near.life);

        RunUntil(() => thugs.All(t => Vector2.Distance(t.transform.position, Player.transform.position) < 8f), 10f);
        UnityEngine.Input.SetButton("Attack", true);
        // Holding Attack for 3.8 s charges the blast. Releasing it leaves every thug at 0 life and
        // counts two charge-attack kills.
        EngineLoop.Run(3.8f);
        UnityEngine.Input.SetButton("Attack", false);
        EngineLoop.Run(0.2f);
        Assert.All(thugs, t => Assert.Equal(0f, t.life));
        Assert.Equal(2, MissionManager.chargeAttackKilledEnemyCounter);
    }

    [Fact]
    public void ASwappedInBrickIsThrownAndHitsTheFirstThugInItsLane()
    {
        GameDataLoader.EquipedWeapon("BRICK", 0);
        EnterRound();
        Press("Swap");
        Assert.Equal("BRICK", Player.weaponManager.CurrentWeapon.weaponName);

        EnemyBase[] thugs = Swarm.ActiveEntities.OfType<EnemyBase>().ToArray();
        System.Func<EnemyBase, bool> inLane = t => Mathf.Abs(t.transform.position.y - Player.transform.position.y) < 1f && Vector2.Distance(t.transform.position, Player.transform.position) < 12f;
        RunUntil(() => thugs.Any(inLane) && Player.CurrentState is PlayerMoveState, 10f);
        EnemyBase target = thugs.Where(inLane).OrderBy(t => Vector2.Distance(t.transform.position, Player.transform.position)).First();
        // A stick value of 0.05 for one frame turns the player toward the target with hardly any
        // step.
        Stick(Mathf.Sign(target.transform.position.x - Player.transform.position.x) * 0.05f, 0f);
        EngineLoop.Step(EngineLoop.FrameTime);
        Stick(0f, 0f);
        Press("Attack");
        // Only one thug is hit, the first in the lane, and it drops to 15.
        RunUntil(() => thugs.Any(t => t.life < 30f), 2f);
        Assert.Equal(15f, thugs.Single(t => t.life < 30f).life);
    }

    [Fact]
    public void PickupsGiveTheirValueUpToFullHealthAndGoBackToTheirPool()
    {
        EnterRound();
        PickableItemsManager items = GameSceneManager.Instance.pickUpItems;
        Player.TakeDamage(40f, DamageType.ELECTRICITY);
        int pooled = items.HealthPool.Queue.Count;

        for (int i = 0; i < 2; i++)
        {
            HealthPickUp health = items.HealthPool.Dequee;
            health.gameObject.SetActive(true);
            health.Init(Player.transform.position);
            EngineLoop.Step(EngineLoop.FrameTime);
            // Each pickup placed at the player's feet is taken the next frame and goes back to its
            // pool.
            Assert.False(health.gameObject.activeSelf);
        }
        // Two pickups after 40 damage bring life to 100 and no higher.
        Assert.Equal(100f, Player.LifeValue);
        Assert.Equal(pooled, items.HealthPool.Queue.Count);

        IllumiPickUp illumi = items.IllumiPool.Dequee;
        illumi.gameObject.SetActive(true);
        illumi.Init(new Vector3(15f, -4f));
        EngineLoop.Step(EngineLoop.FrameTime);
        Assert.True(illumi.gameObject.activeSelf);
        Eve.TriggerEvent(new E_AutopickUp());
        // The illumi pickup at (15, -4) stays out of reach until E_AutopickUp collects it, which
        // adds 1 illumi.
        Assert.False(illumi.gameObject.activeSelf);
        Assert.Equal(1, GameDataLoader.GameData.currentIllumi);
    }

    [Fact]
    public void AFormTakenOffTheScreenComesBackWhereItStoodUnlessPlacedMeanwhile()
    {
        EnterRound();
        Vector3 stood = Player.transform.position;
        Player.PlaceOffscreen();
        Player.PlaceOffscreen();
        Assert.NotEqual(stood, Player.transform.position);
        Player.PlaceOnscreen();
        // The second PlaceOffscreen does not overwrite the remembered spot, so the player comes
        // back to where it stood.
        Assert.Equal(stood, Player.transform.position);

        Player.PlaceOffscreen();
        Player.transform.position = new Vector3(5f, -3f);
        Player.PlaceOnscreen();
        // PlaceOnscreen keeps a position that was set while the player was offscreen.
        Assert.Equal(new Vector3(5f, -3f), Player.transform.position);
    }
}
