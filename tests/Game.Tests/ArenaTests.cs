/*
 * Drives the game from its main menu into the Battle Lab and SlaughterHouse scenes and checks what
 * the player pays, sees and keeps there. ArenaTest adds to RoundTest a lookup of an object of a
 * type, the tap sequence into the SlaughterHouse with engine time run between taps, and a sorted
 * list of the enemy names among Swarm.ActiveEntities so tests compare them whatever the spawn
 * order. ArenaTests enters the Battle Lab the same way and asserts on scene names, energy units,
 * the pick list's rows, the Next button and the Illumi total.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// A test that may go from the main menu into the arena scenes, which start/ArenaScene.cs builds.
/// </summary>
public abstract class ArenaTest : RoundTest
{
    protected static T Find<T>() where T : Object
    {
        // Returns null when no object of T exists, which the tests use both to read a screen and
        // to assert that it is gone.
        return Object.FindObjectOfType<T>();
    }

    /// <summary>From the main menu: the fight tab's SlaughterHouse, its Play, the loadout, and into the arena.</summary>
    protected static void EnterSlaughterHouse()
    {
        Tap("SLAUGHTERHOUSE");
        // Engine time runs between taps so a screen that opens after a transition is up before its
        // buttons are tapped.
        EngineLoop.Run(0.5f);
        Tap("Play");
        EngineLoop.Run(0.5f);
        Tap("Fight");
        EngineLoop.Run(1f);
    }

    protected static string[] EnemyNames()
    {
        // Sorted, so two lists of the same enemies compare equal whatever order they spawned in.
        return Swarm.ActiveEntities.OfType<EnemyBase>().Select(e => e.Name).OrderBy(n => n).ToArray();
    }
}

/// <summary>
/// From the program's start: the fight tab's Battle Lab and SlaughterHouse, through
/// the loadout into their scenes, as a user taps and fights.
/// </summary>
public class ArenaTests : ArenaTest
{
    private void EnterBattleLab()
    {
        Tap("BATTLE LAB");
        EngineLoop.Run(0.5f);
        Tap("Fight");
        EngineLoop.Run(1f);
    }

    [Fact]
    public void BattleLabFightsThePickedEnemiesAndOffersANewPickAfterTheWinCreditingTheIllumiLeftOnTheFloorOnce()
    {
        int energy = GameDataLoader.GameData.energy_system_units;
        int illumi = GameDataLoader.GameData.currentIllumi;
        EnterBattleLab();
        Assert.Equal("Battlelab", SceneManager.GetActiveScene().name);
        // Entering costs exactly one energy unit, and with nothing picked Next stays hidden.
        Assert.Equal(energy - 1, GameDataLoader.GameData.energy_system_units);
        Assert.False(Find<BattleLab>().nextButton.gameObject.activeSelf);

        for (int fight = 0; fight < 2; fight++)
        {
            // Two Rights from the first enemy land on Blue Thug, and two Adds give one row that
            // counts x 2.
            Tap("Right");
            Tap("Right");
            Assert.Equal("Blue Thug", Find<BattleLab>().nameText.text);
            Tap("Add");
            Tap("Add");
            UIEnemyEntry row = Find<UIEnemyEntry>();
            Assert.Equal(("Blue Thug", "x 2"), (row.EnemyName, row.countText.text));

            Tap("Next");
            EngineLoop.Run(0.5f);
            Assert.Null(Find<BattleLab>());
            Assert.Equal(new[] { "Blue Thug", "Blue Thug" }, EnemyNames());
            // Illumi still on the floor at the win is credited and taken off, so the next fight's
            // walk does not credit it again: each thug's drop counts once.
            Fight(() => !Swarm.ActiveEntities.OfType<EnemyBase>().Any(e => e.life > 0), 60f);
            RunUntil(() => GameSceneManager.GameState == RoundState.GAME_COMPLETED, 10f);
            Assert.Empty(Object.FindObjectsOfType<IllumiPickUp>());
            EngineLoop.Run(0.5f);
            Assert.NotNull(Find<BattleLab>());
            Assert.Null(Find<UIEnemyEntry>());
        }

        // Four thugs over the two fights, each drop credited once, make exactly 4; a drop credited
        // twice would show as more.
        Assert.Equal(illumi + 4, GameDataLoader.GameData.currentIllumi);
    }

    [Fact]
    public void BattleLabTakesAtMostFifteenAndRemoveOrClearEmptiesThePick()
    {
        EnterBattleLab();
        // Sixteen Adds go one past the cap, and the Add after Left must not lift the shown count
        // above 15 either.
        for (int i = 0; i < 16; i++)
        {
            Tap("Add");
        }
        Tap("Left");
        Tap("Add");
        Assert.Equal("x 15", Find<UIEnemyEntry>().countText.text);

        Tap("Clear");
        Assert.Null(Find<UIEnemyEntry>());
        Assert.False(Find<BattleLab>().nextButton.gameObject.activeSelf);

        Tap("Add");
        Tap("Right");
        Tap("Add");
        // Two rows, one per enemy; each Remove takes one away, and the short run lets the removed
        // row go before counting.
        Tap("Remove");
        EngineLoop.Run(0.1f);
        Assert.Single(Object.FindObjectsOfType<UIEnemyEntry>());
        Tap("Remove");
        EngineLoop.Run(0.1f);
        Assert.Null(Find<UIEnemyEntry>());
        Assert.False(Find<BattleLab>().nextButton.gameObject.activeSelf);
    }

    [Fact]
    public void SlaughterHouseSpendsEnergySendsInTheArenaAndScoresUntilThePlayerFalls()
    {
        int energy = GameDataLoader.GameData.energy_system_units;
        EnterSlaughterHouse();
        Assert.Equal("SlaughterHouse", SceneManager.GetActiveScene().name);
        Assert.Equal(energy - 1, GameDataLoader.GameData.energy_system_units);
        Assert.Equal(ArenaDataLoader.ArenaItemList.Select(a => a.Name).OrderBy(n => n), EnemyNames());

        // A condition that never holds fights the full ten seconds, long enough for hits to score
        // while the player still lives.
        Fight(() => false, 10f);
        Assert.True(UIGamePlay.Instance.GetScore() > 0, "hits score");
        Assert.True(Player.LifeValue > 0);
        // The arena keeps fighting until the player falls and the game-over screen comes up,
        // within 90 seconds.
        RunUntil(() => Find<UIGameOver>() != null, 90f);
        Assert.Equal(RoundState.GAME_LOST, GameSceneManager.GameState);
        Tap("Home");
        EngineLoop.Run(1f);
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheSlaughterHousesPauseHomeLeadsBackToTheMainMenu()
    {
        EnterSlaughterHouse();
        Tap("Pause");
        Tap("Home");
        EngineLoop.Run(1.5f);
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WithoutEnergyTheArenaIsNotEntered()
    {
        GameDataLoader.GameData.energy_system_units = 0;
        // The last use is set to the present so the count is still 0 at the end, as the final
        // assert expects.
        GameDataLoader.GameData.energy_system_LastUse = System.DateTime.UtcNow;
        Tap("SLAUGHTERHOUSE");
        Tap("Play");
        // The loadout still opens without energy; only Fight is refused, leaving the main menu as
        // the active scene.
        Assert.True(Find<UIWeaponEquip>().gameObject.activeInHierarchy);
        Tap("Fight");
        EngineLoop.Run(1f);
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(0, GameDataLoader.GameData.energy_system_units);
    }
}
