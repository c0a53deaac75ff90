/*
 * Tests the story rounds' enemies one rule at a time. The Spawn helper enters Lab_Round_1, clears
 * its enemies and brings in the named prefabs at set points. Each test then forces a state on an
 * enemy and runs the engine for measured seconds, checking the player's life, the enemy's state
 * and the swarm lists. The round-six test instead taps through the menus and fights until its
 * second wave arrives and the round is won.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The story rounds' other enemies: the rounds that send them in, and each one's own rule in a
/// round (the charges, the guard's ride, the creeper's blast, the troll's comment, the chef's shot
/// and grenade).
/// </summary>
public class EnemyTests : RoundTest
{
    /// <summary>
    /// In Lab_Round_1 with its own enemies cleared: the prefabs brought in as one wave, active,
    /// standing at the points given and facing the player at (0, -2).
    /// </summary>
    private static EnemyBase[] Spawn(params (string prefab, float x, float y)[] enemies)
    {
        EnterRound();
        // The seed is set again after EnterRound, so the spawn and the enemies' rolls start from
        // the same state on each run.
        UnityEngine.Random.InitState(1);
        Swarm.ClearScene();
        List<EnemyBase> spawned = GameSceneManager.Instance.SpawnEnemies(enemies.Select(e => Resources.Load<EnemyBase>("Prefabs/Enemies/" + e.prefab)).ToList());
        spawned.ForEach(e => e.isActive = true);
        // One frame lets the spawn take effect before the enemies are moved. CheckForFlip then
        // turns each enemy to match its new position.
        EngineLoop.Step(EngineLoop.FrameTime);
        for (int i = 0; i < enemies.Length; i++)
        {
            spawned[i].transform.position = new Vector3(enemies[i].x, enemies[i].y);
            spawned[i].CheckForFlip(0f);
        }
        Player.transform.position = new Vector3(0f, -2f);
        return spawned.ToArray();
    }

    [Fact]
    public void LabRoundSixSendsFootballersThenTheChefWithCreepersAndIsWonByBeatingThem()
    {
        // Completing rounds one to five with a score of 1 opens round six for the menu taps.
        for (int i = 1; i < 6; i++)
        {
            LevelDataLoader.RoundCompleted("Lab_Round_" + i, 1);
        }
        Tap("LABS");
        EngineLoop.Run(1f);
        Tap("Lab_Round_6");
        EngineLoop.Run(0.5f);
        Tap("Fight");
        EngineLoop.Run(1f);

        Assert.Equal("Lab_Round_6", SceneManager.GetActiveScene().name);
        EnemyBase[] on = Swarm.ActiveEntities.OfType<EnemyBase>().Where(e => e.gameObject.activeSelf).ToArray();
        Assert.Equal(2, on.Count(e => e is FootBallerBrain && e.isActive));
        Assert.Equal(2, on.Length);
        // Fighting on until creepers appear brings in the second wave: one chef and two creepers.
        Fight(() => Object.FindObjectsOfType<CreeperBrain>().Length > 0, 30f);
        Assert.Single(Object.FindObjectsOfType<MasterChefBrain>());
        Assert.Equal(2, Object.FindObjectsOfType<CreeperBrain>().Length);

        Fight(() => GameSceneManager.GameState == RoundState.ALL_ENEMIES_DIED, 60f);
        Assert.Equal(RoundState.ALL_ENEMIES_DIED, GameSceneManager.GameState);
        Assert.Empty(Object.FindObjectsOfType<CreeperBrain>());
    }

    [Fact]
    public void AfterTheWindUpTheApeAndTheFootballerRunThroughTheirLaneHittingThePlayerOnlyInIt()
    {
        EnemyBase[] chargers = Spawn(("Makeup Monkey", -6f, -2f), ("FootBaller", 6f, 1f));
        foreach (EnemyBase charger in chargers)
        {
            charger.StateMachine.ChangeState<EnemyChargingState>();
        }
        Assert.Equal(2, Swarm.ChargingEnemies.Count);

        // After the 5 s wind-up, both enemies have left the charging list and moved on to their
        // own charge states without touching the player yet.
        EngineLoop.Run(5.1f);
        Assert.IsType<ApeChargeState>(chargers[0].CurrentState);
        Assert.IsType<FootBallerChargeAttack>(chargers[1].CurrentState);
        Assert.Empty(Swarm.ChargingEnemies);
        Assert.Equal(100f, Player.LifeValue);

        RunUntil(() => Player.LifeValue < 100f, 1f);
        // Only the ape shares the player's lane at y = -2, so the 20 damage is its hit, and the
        // footballer at y = 1 passes without harm. Each charger ends at the mirror of its start:
        // the ape goes from -6 to 6 and the footballer from 6 to -6.
        Assert.Equal(80f, Player.LifeValue);
        Assert.IsType<PlayerDamageState>(Player.CurrentState);
        RunUntil(() => chargers.All(c => !(c.CurrentState is ApeChargeState)), 1f);
        Assert.Equal(80f, Player.LifeValue);
        Assert.Equal(6f, chargers[0].transform.position.x, 2);
        Assert.Equal(-6f, chargers[1].transform.position.x, 2);
        Assert.IsType<EnemyIdleState>(chargers[0].CurrentState);

        chargers[1].StateMachine.ChangeState<EnemyChargingState>();
        EngineLoop.Run(1f);
        // A hit one second into the wind-up keeps the footballer from charging, even 5 s later.
        chargers[1].OnHit(CanDamageID.ID.Weapon, 5f, DamageType.NORMAL, 0f, null);
        EngineLoop.Run(5f);
        Assert.False(chargers[1].CurrentState is FootBallerChargeAttack, "a hit wind-up does not charge");
        chargers[0].OnHit(CanDamageID.ID.Weapon, 5f, DamageType.NORMAL, 0f, null);
        Assert.Equal(55f, chargers[0].life);
    }

    [Fact]
    public void ASwarmerThatRollsAChargeChargesOnlyWhileNobodyElseIsCharging()
    {
        EnemyBase[] enemies = Spawn(("Makeup Monkey", -6f, -2f), ("FootBaller", 10f, -2f));
        ApeBrain winder = (ApeBrain)enemies[0];
        EnemyBase swarmer = enemies[1];
        // No attack slot, so the winder's death calls nobody to the attack. The swarmer rolls a
        // charge within each wait (with the tests' seed it rolls in the first minute, and the
        // second wait's roll comes inside the view).
        Swarm.maxAttackingEnemies = 0;
        Eve.TriggerEvent(new E_EnemyRequestsAgro(swarmer, Aggro.LEAVE));
        // A charging time of 1000 s keeps the winder in its wind-up for the whole 65 s loop. That
        // way every frame checks the swarmer while another enemy is charging.
        winder.ChargingState.chargingTime = 1000f;
        winder.StateMachine.ChangeState<EnemyChargingState>();
        for (float t = 0f; t < 65f; t += EngineLoop.FrameTime)
        {
            EngineLoop.Step(EngineLoop.FrameTime);
            Assert.False(swarmer.CurrentState is EnemyChargingState, "charged beside a charging enemy");
        }
        Assert.Equal(SwarmStatus.SWARMING, swarmer.SwarmStatus);

        winder.TakeDamage(winder.life, DamageType.NORMAL);
        // Once the winder dies, the swarmer's next roll lets it charge. Leaving the swarming list
        // marks that moment, and its status turns to ATTACKING.
        RunUntil(() => !Swarm.SwarmingEnemies.Contains(swarmer), 300f);
        Assert.IsType<EnemyChargingState>(swarmer.CurrentState);
        Assert.Equal("Start Charge", swarmer.GetComponent<Animator>().CurrentStateName);
        Assert.Equal(SwarmStatus.ATTACKING, swarmer.SwarmStatus);
    }

    [Fact]
    public void TheGuardRidesIntoThePlayerOncePerPassAndStopsOnceItHasPassedLongEnough()
    {
        SecurityGuardBrain guard = (SecurityGuardBrain)Spawn(("Security Guard", -8f, -2f))[0];
        ChargeAttack attack = guard.GetComponentInChildren<ChargeAttack>(true);
        guard.StateMachine.ChangeState<SecurityGuardRide>();
        Assert.True(attack.enabled);
        // The ride enables the charge attack and turns off the guard's body collider. The stop
        // turns both back.
        Assert.False(guard.GetComponent<BoxCollider2D>().enabled);

        RunUntil(() => guard.transform.position.x > 3f, 2f);
        // Riding from -8 past x = 3 crosses the player at 0 once, for a single 10-point hit. After
        // the hit, the attack object stays off until the guard turns left for the next pass.
        Assert.Equal(90f, Player.LifeValue);
        Assert.False(attack.gameObject.activeSelf);
        RunUntil(() => guard.Direction == Vector3.left, 2f);
        Assert.True(attack.gameObject.activeSelf);

        // A passing time of 0.1 s lets the guard stop after its next pass instead of riding on.
        guard.RideState.passingTime = 0.1f;
        RunUntil(() => guard.CurrentState is SecurityGuardStop, 10f);
        Assert.False(attack.enabled);
        Assert.True(guard.GetComponent<BoxCollider2D>().enabled);
        Vector3 stopped = guard.transform.position;
        EngineLoop.Run(2.9f);
        // The guard holds still through 2.9 s of the stop and rides again within 0.3 s after that,
        // so the stop lasts between 2.9 and 3.2 s.
        Assert.Equal(stopped, guard.transform.position);
        RunUntil(() => guard.CurrentState is SecurityGuardRide, 0.3f);
    }

    [Fact]
    public void ACreeperBlowsUpNextToThePlayerAndAHitLightsAFuseThatNoHitResets()
    {
        EnemyBase[] creepers = Spawn(("Cosplay Creeper", -10f, -2f), ("Cosplay Creeper", 14f, 1f));
        EnemyBase near = creepers[0], far = creepers[1];
        far.OnHit(CanDamageID.ID.Weapon, 5f, DamageType.NORMAL, 0f, null);
        // A hit on the far creeper lights its fuse at once.
        Assert.IsType<CreeperExplosion>(far.CurrentState);
        EngineLoop.Run(0.5f);
        far.OnHit(CanDamageID.ID.Weapon, 5f, DamageType.NORMAL, 0f, null);
        EngineLoop.Run(0.55f);
        // The second hit at 0.5 s does not restart the fuse, so the creeper is gone 1.05 s after
        // the first hit. At (14, 1) its blast misses the player.
        Assert.False(far.gameObject.activeSelf);
        Assert.Equal(100f, Player.LifeValue);
        Assert.IsType<CreeperGoToExplode>(near.CurrentState);

        RunUntil(() => near.CurrentState is CreeperExplosion, 2f);
        // The near creeper walks to within 2 units of the player before its fuse starts, then
        // blows within 1.1 s for 20 damage. With both creepers gone, the round counts all enemies
        // dead.
        Assert.True(Vector2.Distance(near.transform.position, Player.transform.position) <= 2f);
        RunUntil(() => !near.gameObject.activeSelf, 1.1f);
        Assert.Equal(80f, Player.LifeValue);
        Assert.IsType<PlayerDamageState>(Player.CurrentState);
        Assert.Equal(RoundState.ALL_ENEMIES_DIED, GameSceneManager.GameState);
    }

    [Fact]
    public void AMutantsGrabInReachOfTheBeastAfterASlamNeitherEndsNorCounts()
    {
        EnemyBase mutant = Spawn(("Sewer Mutant", -5f, -2f))[0];
        mutant.StateMachine.ChangeState<SewerMutantTentacleGrab>();
        // ChargeAttacks is a static count of grabs, read before and after the beast form.
        RunUntil(() => SewerMutantTentacleGrab.ChargeAttacks == 1, 2f);

        UIGamePlay.Instance.healthAndBeast.UpdateBeastBar(100f);
        Tap("Beast Button");
        RunUntil(() => TransformationController.IsTransformationOn, 2f);
        // With the beast form on and the player 4 units from the mutant, a new grab runs for 2 s
        // without ending or adding to the count.
        GameSceneManager.Instance.Player.transform.position = mutant.transform.position + new Vector3(4f, 0f);
        int grabs = SewerMutantTentacleGrab.ChargeAttacks;
        mutant.StateMachine.ChangeState<SewerMutantTentacleGrab>();
        EngineLoop.Run(2f);
        Assert.Equal(grabs, SewerMutantTentacleGrab.ChargeAttacks);
        Assert.IsType<SewerMutantTentacleGrab>(mutant.CurrentState);
    }

    [Fact]
    public void ATrollLeftTypingHurtsThePlayerFromAfarAndAHitStopsItsComment()
    {
        EnemyBase troll = Spawn(("Internet Troll", -19f, -2f))[0];
        troll.StateMachine.ChangeState<TrollTypeWriting>();
        EngineLoop.Run(2.9f);
        Assert.Equal(100f, Player.LifeValue);
        // At x = -19 the troll's comment lands between 2.9 and 3.1 s after it starts typing, for
        // 10 damage.
        RunUntil(() => Player.LifeValue == 90f, 0.2f);
        Assert.IsType<PlayerDamageState>(Player.CurrentState);

        troll.StateMachine.ChangeState<TrollTypeWriting>();
        EngineLoop.Run(1f);
        troll.OnHit(CanDamageID.ID.Weapon, 5f, DamageType.NORMAL, 0f, null);
        Assert.IsType<EnemyDamageState>(troll.CurrentState);
        Assert.Equal(45f, troll.life);
        // A hit one second in puts the troll in its damage state. 2.2 s later, past the point
        // where the first comment landed, the player has taken nothing more.
        EngineLoop.Run(2.2f);
        Assert.Equal(90f, Player.LifeValue);
    }

    [Fact]
    public void TheChefsShotHitsALevelPlayerAndHisGrenadeThePlayerWhoStaysWhereItLands()
    {
        EnemyBase chef = Spawn(("Master Chef", -10f, -2f))[0];
        Player.transform.position = new Vector3(0f, 1f);
        chef.StateMachine.ChangeState<MasterChefRangeAttack>();
        EngineLoop.Run(0.6f);
        // With the player at y = 1 and the chef at y = -2, the shot misses. At the same height it
        // deals 5.
        Assert.Equal(100f, Player.LifeValue);
        Player.transform.position = new Vector3(0f, -2f);
        chef.StateMachine.ChangeState<MasterChefRangeAttack>();
        EngineLoop.Run(0.6f);
        Assert.Equal(95f, Player.LifeValue);

        chef.StateMachine.ChangeState<MasterChefThrowGrenadeState>();
        EngineLoop.Run(1.05f);
        // The grenade deals 15 to a player who stays put for 1.05 s.
        Assert.Equal(80f, Player.LifeValue);
        chef.StateMachine.ChangeState<MasterChefThrowGrenadeState>();
        Stick(1f, 0f);
        EngineLoop.Run(1.05f);
        Stick(0f, 0f);
        // Walking right at full stick while the grenade is in the air leaves life at 80.
        Assert.Equal(80f, Player.LifeValue);
    }
}
