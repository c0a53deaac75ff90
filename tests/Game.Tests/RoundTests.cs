/*
 * Plays Lab_Round_1 through RoundTest's helpers. EnterRound taps from the main menu into the
 * round, Fight steers the player by Input toward illumi and enemies, and RunUntil or
 * EngineLoop.Run let time pass. The asserts read the round's state from GameSceneManager and the
 * enemies from its SwarmManager. Balance, energy and level progress come from the loaders. Two
 * tests restart the game or the round to check what persists or resets.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// From the loadout into Lab_Round_1, the fight to a win or a loss, the pause menu.
/// </summary>
public class RoundTests : RoundTest
{
    [Fact]
    public void FightFromTheMainMenuLoadoutSpendsEnergyAndStartsTheChosenRound()
    {
        // The energy before entering, since a Fight costs one unit.
        int energy = GameDataLoader.GameData.energy_system_units;

        EnterRound();

        Assert.Equal(Round, SceneManager.GetActiveScene().name);
        Assert.Equal(energy - 1, GameDataLoader.GameData.energy_system_units);
        Assert.Equal(RoundState.GAME_STARTED, GameSceneManager.GameState);
        Assert.True(Player.isActive);
        Assert.True(UIGamePlay.Instance.gameObject.activeSelf);
        // The round opens with two active enemies.
        Assert.Equal(2, Swarm.ActiveEntities.OfType<EnemyBase>().Count(e => e.isActive));
    }

    [Fact]
    public void BeatingEveryWaveWinsTheRoundWithItsIllumiRewardAndSavesIt()
    {
        EnterRound();
        Vector3 start = Player.transform.position;
        // Holding right while pressing Action must move the player from the start spot.
        Stick(1f, 0f);
        Press("Action");
        Stick(0f, 0f);
        Assert.NotEqual(start, Player.transform.position);

        EnemyBase first = Swarm.ActiveEntities.OfType<EnemyBase>().First();
        // Fights only until the first enemy drops under 30 life, then checks that it is still
        // alive, so one punch is not enough.
        Fight(() => first.life < 30, 20f);
        Assert.True(first.life > 0, "one punch does not down a thug");
        // Then fights for up to 60 seconds until every wave is down.
        Fight(() => GameSceneManager.GameState == RoundState.ALL_ENEMIES_DIED, 60f);
        Assert.Equal(RoundState.ALL_ENEMIES_DIED, GameSceneManager.GameState);
        Assert.False(first.gameObject.activeSelf);
        int picked = GameDataLoader.GameData.currentIllumi;
        Assert.True(picked > 0, "illumi picked up");

        // Four seconds after the last enemy the round completes and its reward is added to what
        // was picked up: for example, 40 picked up and a reward of 100 give 140.
        EngineLoop.Run(4f);
        Assert.Equal(RoundState.GAME_COMPLETED, GameSceneManager.GameState);
        Assert.True(Object.FindObjectOfType<LevelCompletePanel>() != null);
        Assert.Equal(picked + ConfigurationLoader.Configuration.round_complete_illumi_reward, GameDataLoader.GameData.currentIllumi);

        // After a restart the save must keep the completion, the unlocked next round, the balance
        // and one progress on A3.
        Restart();
        Assert.True(LevelDataLoader.GetLevelDetailsbySceneName(Round).completed);
        Assert.True(LevelDataLoader.GetLevelDetailsbySceneName("Lab_Round_2").unlocked);
        Assert.Equal(picked + ConfigurationLoader.Configuration.round_complete_illumi_reward, GameDataLoader.GameData.currentIllumi);
        Assert.Equal(1, MissionDataLoader.ActiveMissions.Single(m => m.reference == "A3").progress);
    }

    [Fact]
    public void LosingOffersOneContinueByAdThenGameOverGoesHome()
    {
        EnterRound();
        // Without input the player loses within 40 seconds and the retry popup appears.
        RunUntil(() => GameSceneManager.GameState == RoundState.GAME_LOST, 40f);
        Assert.True(Object.FindObjectOfType<RetryPopup>() != null);

        // Watching the ad continues the round with the player revived.
        Tap("Watch Video");
        EngineLoop.Run(2f);
        Assert.True(Object.FindObjectOfType<RetryPopup>() == null);
        Assert.True(Player.isActive);
        Assert.True(Player.LifeValue > 0);

        // Losing a second time goes straight to game over with no retry popup, so the continue is
        // offered once.
        RunUntil(() => Object.FindObjectOfType<UIGameOver>() != null, 40f);
        Assert.Null(Object.FindObjectOfType<RetryPopup>());
        Tap("Home");
        EngineLoop.Run(1f);
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PauseFreezesTheFightResumeGoesOnAndRestartReloadsToTheLoadout()
    {
        EnterRound();
        Tap("Pause");
        Assert.True(GameSceneManager.GameIsPaused);
        // Records every entity's position; a second of frames while paused must leave them all
        // unchanged.
        Vector3[] frozen = Swarm.ActiveEntities.Select(e => e.transform.position).ToArray();
        EngineLoop.Run(1f);
        Assert.Equal(frozen, Swarm.ActiveEntities.Select(e => e.transform.position).ToArray());

        Tap("Resume");
        EngineLoop.Run(1f);
        Assert.False(GameSceneManager.GameIsPaused);
        // After Resume the positions must change again.
        Assert.NotEqual(frozen, Swarm.ActiveEntities.Select(e => e.transform.position).ToArray());

        int energy = GameDataLoader.GameData.energy_system_units;
        Tap("Pause");
        // Restart reloads the same scene back to the weapon loadout, with no enemy active yet.
        Tap("Restart");
        EngineLoop.Run(1f);
        Assert.Equal(Round, SceneManager.GetActiveScene().name);
        Assert.True(Object.FindObjectOfType<UIWeaponEquip>() != null);
        Assert.DoesNotContain(Swarm.ActiveEntities.OfType<EnemyBase>(), e => e.isActive);

        Tap("Fight");
        EngineLoop.Run(0.5f);
        // The energy read before the pause must be one lower in all once the new Fight has started
        // every enemy.
        Assert.Equal(energy - 1, GameDataLoader.GameData.energy_system_units);
        Assert.Equal(RoundState.GAME_STARTED, GameSceneManager.GameState);
        Assert.True(Swarm.ActiveEntities.OfType<EnemyBase>().All(e => e.isActive));
    }
}
