/*
 * Plays rounds and arenas through ArenaTest's helpers and steps the EngineLoop by hand, asserting
 * on scene names, UI objects, sound sources and saved data. Die, BeatTheRound and Punch shortcut
 * combat. Die takes away the player's whole life in one hit, BeatTheRound hits every live enemy
 * each frame until the round state reports that all enemies died, and Punch turns the player and
 * then attacks. Each wait goes through RunUntil with a time limit, so a stalled state fails the
 * test instead of hanging it. FlipKickTests uses ChallengeRulesTest's challenge helpers instead.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Rounds and arenas to their ends: what a won round leads to and what it banks, the continue
/// offer under a pause, the punch's damage and score, the charge, the pause's mute, the effects
/// volume; the arenas' Game Over.
/// </summary>
public class StoryRoundTests : ArenaTest
{
    private static void Die()
    {
        // The damage equals the current life, so life lands exactly at zero.
        Player.TakeDamage(Player.LifeValue, DamageType.ELECTRICITY);
    }

    /// <summary>Takes every enemy on down with one blow each until the round is won, leaving their illumi on the floor.</summary>
    private static void BeatTheRound()
    {
        RunUntil(() =>
        {
            // ToArray snapshots the enemies, so deaths during the loop do not change the sequence
            // being walked. Enemies still arriving are hit on later frames, and the whole run is
            // limited to 30 s.
            foreach (EnemyBase enemy in Swarm.ActiveEntities.OfType<EnemyBase>().Where(e => e.isActive && e.life > 0).ToArray())
            {
                enemy.OnHit(CanDamageID.ID.Weapon, 100f, DamageType.NORMAL, 0f, null);
            }
            return GameSceneManager.GameState == RoundState.ALL_ENEMIES_DIED;
        }, 30f);
    }

    /// <summary>A punch to the side the player faces, stick tipped that way.</summary>
    private static void Punch(float side)
    {
        // A 0.05 tilt for one frame turns the player toward that side. The stick is centred before
        // Attack, and 0.4 s lets the punch land.
        Stick(side * 0.05f, 0f);
        EngineLoop.Step(EngineLoop.FrameTime);
        Stick(0f, 0f);
        Press("Attack");
        EngineLoop.Run(0.4f);
    }

    [Fact]
    public void AWonRoundPlaysThePlayersVoiceLineBanksTheIllumiLeftOnTheFloorAndItsNextGoesBackToTheMainMenu()
    {
        EnterRound();
        BeatTheRound();
        Assert.Equal("VO_10", MonoSingleton<SoundManager>.Instance.efxSource.clip.name);
        RunUntil(() => Find<LevelCompletePanel>() != null, 5f);
        EngineLoop.Run(4f);
        // The banked illumi exceeds the round's reward alone, so the illumi left on the floor was
        // added to it.
        Assert.True(GameDataLoader.GameData.currentIllumi > ConfigurationLoader.Configuration.round_complete_illumi_reward);
        Assert.Equal(GameDataLoader.GameData.currentIllumi.ToString(), UIGamePlay.Instance.uiIllumi.illumisText.text);

        Tap("Next");
        Tap("Next");
        EngineLoop.Run(1f);
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
        // Finishing the first lab round unlocks Lab_Round_2.
        Assert.True(LevelDataLoader.GetLevelDetailsbySceneName("Lab_Round_2").unlocked);
    }

    [Fact]
    public void APauseStopsTheContinueOffersCountdown()
    {
        EnterRound();
        Die();
        RunUntil(() => Find<RetryPopup>() != null, 5f);
        Tap("Pause");
        // The popup stays after 7 s paused plus 3 s running, then Game Over follows within 3 more
        // seconds. So the countdown only advanced while the game ran; had it run during the pause,
        // its time would have expired long before.
        EngineLoop.Run(7f);
        Tap("Resume");
        EngineLoop.Run(3f);
        Assert.NotNull(Find<RetryPopup>());
        Assert.Null(Find<UIGameOver>());
        RunUntil(() => Find<UIGameOver>() != null, 3f);
    }

    [Fact]
    public void EveryPunchDealsItsOwnDamageAndScoresItsComboWhileAMissScoresNothing()
    {
        EnterRound();
        // Only the two spawned thugs remain, and the wait ends once both have left their fall
        // state.
        Swarm.ClearScene();
        EnemyBase prefab = Resources.Load<EnemyBase>("Prefabs/Enemies/Blue Thug");
        List<EnemyBase> thugs = GameSceneManager.Instance.SpawnEnemies(new List<EnemyBase> { prefab, prefab });
        thugs.ForEach(t => t.isActive = true);
        RunUntil(() => thugs.All(t => t.StateMachine != null && !(t.CurrentState is FallState)), 2f);
        Player.transform.position = new Vector3(0f, -2f);

        // Three in a combo, the third boosted, then one more on the other thug.
        var taken = new List<float>();
        for (int i = 0; i < 4; i++)
        {
            // i / 3 gives thug 0 for i = 0, 1, 2 and thug 1 for i = 3.
            EnemyBase thug = thugs[i / 3];
            // Each target is placed 1.5 units to the player's right, inside punch range.
            thug.transform.position = Player.transform.position + new Vector3(1.5f, 0f);
            float life = thug.life;
            Punch(1f);
            taken.Add(life - thug.life);
        }
        // The third, boosted punch still deals 10, like the others.
        Assert.Equal(new[] { 10f, 10f, 10f, 10f }, taken);
        // Each punch scores 10 times its place in the combo: 10 × (1 + 2 + 3 + 4) = 100.
        Assert.Equal(10 * (1 + 2 + 3 + 4), UIGamePlay.Instance.GetScore());

        Punch(-1f);
        // A punch to the left hits nobody and leaves the score at 100.
        Assert.Equal(100, UIGamePlay.Instance.GetScore());
    }

    [Fact]
    public void AChargeLetGoTooSoonLeavesThePlayerOpenToPickups()
    {
        EnterRound();
        Swarm.ClearScene();
        UnityEngine.Input.SetButton("Attack", true);
        EngineLoop.Run(1f);
        // Holding Attack for a second puts the player into the charging state, and releasing it
        // early returns to the move state.
        Assert.IsType<PlayerChargingState>(Player.CurrentState);
        UnityEngine.Input.SetButton("Attack", false);
        EngineLoop.Run(0.2f);
        Assert.IsType<PlayerMoveState>(Player.CurrentState);

        IllumiPickUp illumi = GameSceneManager.Instance.pickUpItems.IllumiPool.Dequee;
        illumi.gameObject.SetActive(true);
        // One pooled pickup is placed on the player, and the next frame collects it.
        illumi.Init(Player.transform.position);
        EngineLoop.Step(EngineLoop.FrameTime);
        Assert.False(illumi.gameObject.activeSelf);
    }

    [Fact]
    public void APauseMutesTheSoundAndEachWayOutGivesBackThePlayersOwn()
    {
        SoundManager sound = MonoSingleton<SoundManager>.Instance;
        // The title screen's toggles turned the effects off.
        sound.ToggleMuteSFX();
        EnterRound();
        Tap("Pause");
        // Pausing mutes both sources. Resume and Restart each unmute the music only, because the
        // player had muted the effects.
        Assert.True(sound.musicSource.mute && sound.efxSource.mute);
        Tap("Resume");
        Assert.True(!sound.musicSource.mute && sound.efxSource.mute);

        Tap("Pause");
        Tap("Restart");
        EngineLoop.Run(1f);
        Assert.True(!sound.musicSource.mute && sound.efxSource.mute);
    }

    [Fact]
    public void OpeningAndClosingTheSettingsKeepsTheEffectsVolume()
    {
        float volume = GameDataLoader.GetSFXSourceVolume();
        for (int i = 0; i < 2; i++)
        {
            Tap("Settings");
            Tap("Close");
        }
        // Two open-and-close cycles are compared to 4 decimal places, so any drift per cycle would
        // show.
        Assert.Equal(volume, GameDataLoader.GetSFXSourceVolume(), 4);
    }

    [Fact]
    public void InTheFinaleOnlyACreeperDropsTheWizardsComicWhereItBlewUp()
    {
        EnterRound("GAMES CONVENTION", "GamesCon_Round_10", true);
        ComicBook comic = Find<CaptainWizard>().spawner.comicBook;
        Bounds area = GameSceneManager.Instance.ActiveArea.PlayerBounds;
        // Checks x and y within the player area, bounds included, and ignores z.
        System.Func<Vector3, bool> inArea = p => area.min.x <= p.x && p.x <= area.max.x && area.min.y <= p.y && p.y <= area.max.y;
        // The footballers are beaten as they come; a creeper is blown up once in the area.
        int footballers = 0;
        RunUntil(() =>
        {
            // Each footballer that is up and has a state machine is hit for 100 and counted.
            foreach (FootBallerBrain footballer in Object.FindObjectsOfType<FootBallerBrain>().Where(f => f.isActive && f.StateMachine != null && f.life > 0))
            {
                footballer.OnHit(CanDamageID.ID.Weapon, 100f, DamageType.NORMAL, 0f, null);
                footballers++;
            }
            // A creeper is hit for 1 only once it is inside the area and not already exploding, so
            // it blows up where the comic can land in reach.
            foreach (CreeperBrain creeper in Object.FindObjectsOfType<CreeperBrain>().Where(c => c.isActive && c.StateMachine != null && !(c.CurrentState is CreeperExplosion) && inArea(c.transform.position)))
            {
                creeper.OnHit(CanDamageID.ID.Weapon, 1f, DamageType.NORMAL, 0f, null);
            }
            return comic.comicIsDropped;
        }, 120f);
        // At least two footballers were beaten, and the comic dropped inside the area.
        Assert.True(footballers >= 2);
        Assert.True(inArea(comic.transform.position));
    }

    [Fact]
    public void BattleLabsGameOverRetriesThePickOrGivesUpToANewPickWhichLeadsBackToTheMainMenu()
    {
        Tap("BATTLE LAB");
        EngineLoop.Run(0.5f);
        Tap("Fight");
        EngineLoop.Run(1f);
        Tap("Add");
        Tap("Next");
        EngineLoop.Run(0.5f);
        // The enemy names picked for this fight, compared after each retry and restart.
        string[] picked = EnemyNames();
        Assert.NotEmpty(picked);

        Die();
        RunUntil(() => Find<UIGameOver>() != null, 5f);
        Tap("Retry");
        EngineLoop.Run(0.5f);
        Tap("Fight");
        EngineLoop.Run(1f);
        // Retry brings back the same pick with the player alive.
        Assert.Equal(picked, EnemyNames());
        Assert.True(Player.LifeValue > 0);

        // Given up (Game Over's Home, or the pause's): the lab anew, its pick full.
        Die();
        RunUntil(() => Find<UIGameOver>() != null, 5f);
        Tap("Home");
        EngineLoop.Run(1.5f);
        // Home goes back to the Battlelab scene, where the pick is still stored, and adding again
        // gives the same enemies.
        Assert.Equal("Battlelab", SceneManager.GetActiveScene().name);
        Assert.NotEmpty(ArenaDataLoader.EnemiesList);
        Tap("Add");
        Tap("Next");
        EngineLoop.Run(0.5f);
        Assert.Equal(picked, EnemyNames());

        Tap("Pause");
        Tap("Home");
        EngineLoop.Run(1.5f);
        Tap("Main Menu");
        EngineLoop.Run(1f);
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheSlaughterHousesGameOverRetryFightsTheArenaAgain()
    {
        EnterSlaughterHouse();
        Die();
        RunUntil(() => Find<UIGameOver>() != null, 5f);
        Tap("Retry");
        EngineLoop.Run(0.5f);
        Tap("Fight");
        EngineLoop.Run(1f);
        // The slaughterhouse fights every arena item; both lists are compared by name in sorted
        // order.
        Assert.Equal(ArenaDataLoader.ArenaItemList.Select(a => a.Name).OrderBy(n => n), EnemyNames());
        Assert.True(Player.LifeValue > 0);
    }

    [Fact]
    public void EachWaveShowsItsNumberOnABannerInAStoryRoundAndInTheSlaughterHouse()
    {
        EnterRound();
        Text banner = Find<UIWaveCount>().roundText;
        RunUntil(() => banner.gameObject.activeInHierarchy, 3f);
        // A story round's banner shows the wave out of the total, while the slaughterhouse shows
        // the wave number alone.
        Assert.Equal("WAVE 1/2", banner.text);
        RunUntil(() => !banner.gameObject.activeInHierarchy, 2f);

        Tap("Pause");
        Tap("Home");
        EngineLoop.Run(1.5f);
        EnterSlaughterHouse();
        banner = Find<UIWaveCount>().roundText;
        RunUntil(() => banner.gameObject.activeInHierarchy, 3f);
        Assert.Equal("WAVE 1", banner.text);
    }
}

/// <summary>
/// A kill by a flip kick's second take: Flip Em Off, whose every kill is a flip kick, and "Kill 2
/// enemies with one hit" (A11) for a kick whose second take finishes two thugs punches started on.
/// </summary>
public class FlipKickTests : ChallengeRulesTest
{
    protected override string[] Picks
    {
        // Only the Flip Em Off challenge is picked.
        get { return new[] { "FlipEmOff" }; }
    }

    [Fact]
    public void AFlipKickWhoseSecondTakeKillsTwoThugsCountsForFlipEmOffAndForA11()
    {
        Play("FlipEmOff");
        SetActiveMission(0, "A11");
        EnemyBase[] thugs = Enemies;
        // Each thug first takes 10 damage, so the kick's second take finishes them.
        System.Array.ForEach(thugs, t => Hit(t, 10f));
        // Both thugs stand 2 units ahead in the direction the player faces.
        Stand(Player.transform.position + Player.Direction * 2f, thugs);
        // Stick toward the facing side, then Action followed by Attack, gives the flip kick; 0.5 s
        // lets both takes land.
        Stick(Player.Direction.x, 0f);
        Press("Action");
        Press("Attack");
        Stick(0f, 0f);
        EngineLoop.Run(0.5f);
        Assert.Equal(new[] { 0f, 0f }, thugs.Select(t => t.life));
        // Mission slot 0, set to A11, completes from the double kill.
        Assert.True(MissionDataLoader.ActiveMissions[0].completed);
        Won("FlipEmOff");
    }
}
