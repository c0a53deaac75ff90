/*
 * Walks the menus and in-round screens from the main menu that RoundTest reaches, checking which
 * popup or panel each tap opens or closes and what the texts, bars and music show. Small helpers
 * read the screen: Shown<T> for a visible component, TextOf for a named Text and BarOnScreen for a
 * percentage in Program.Look's text. WinRound and EndTheStory bring a test to the round's end or
 * to the finale. Several tests first change the save, the configuration or tutorial flags, then
 * enter a round and wait with RunUntil or Fight for the screen under test.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The popups and panels that the code loads by name, the views and controls that the
/// screens place and bind, and where Settings and Support close to.
/// </summary>
public class ScreensTests : RoundTest
{
    /// <summary>
    /// True only when an instance is found and its object is active in the hierarchy, and false
    /// when none is found.
    /// </summary>
    private static bool Shown<T>() where T : Component
    {
        T found = Object.FindObjectOfType<T>();
        return found != null && found.gameObject.activeInHierarchy;
    }

    [Fact]
    public void SettingsAndSupportCloseToTheMainMenuOrInAFightToThePausePanel()
    {
        // From the main menu, closing Settings or Support must leave neither the panel nor a pause
        // panel open.
        Tap("Settings");
        Tap("Close");
        Assert.False(Shown<Settings>());
        Assert.False(Shown<UIPausePanel>());

        Tap("Settings");
        Tap("Support Button");
        Tap("Close");
        Assert.False(Shown<UISupportpanel>());
        Assert.False(Shown<UIPausePanel>());

        // In a fight, the same Close must return to the pause panel that Settings was opened from.
        EnterRound();
        Tap("Pause");
        Tap("Settings");
        Tap("Close");
        Assert.False(Shown<Settings>());
        Assert.True(Shown<UIPausePanel>());
    }

    private static string TextOf(string name)
    {
        // Throws when no active object has that name, since GameObject.Find then returns null.
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    [Fact]
    public void TheWalletShowsTheEnergyAndOutOfEnergyTheFightOffersTheGemRefill()
    {
        EngineLoop.Run(1f);
        Assert.Equal("10/10", TextOf("Energy Count"));
        // Spends all ten units, then sets 60 gems for the refill below.
        for (int i = 0; i < 10; i++)
        {
            EnergySystemManager.Instance.Spend();
        }
        HCSystem.AvailableHC = 60;
        EngineLoop.Run(1f);
        Assert.Equal("0/10", TextOf("Energy Count"));
        // With 0 of 10 units the wallet shows a countdown in the 9:5x range, and the popup later
        // shows the same countdown as 0:9:5x.
        Assert.Matches("^9:5[0-9]$", TextOf("Energy Time"));

        EnterRound();
        OutOfChickenPopUp popUp = Object.FindObjectOfType<OutOfChickenPopUp>();
        Assert.Equal("Out Of Energy Popup", popUp.popup);
        Assert.Equal("0/10", popUp.chickenCounter.text);
        Assert.Matches("^0:9:5[0-9]$", popUp.timerTextComponent.text);
        // The refill restores all 10 units for 50 gems, leaving 10 of the 60, and closes the
        // popup.
        Tap("Refill");
        Assert.Equal(10, GameDataLoader.GameData.energy_system_units);
        Assert.Equal(10, HCSystem.AvailableHC);
        Assert.Null(Object.FindObjectOfType<OutOfChickenPopUp>());

        // With only 10 gems left, a refill from the Add Energy popup changes nothing and opens the
        // not-enough-gems popup.
        Tap("Add Energy");
        Assert.Equal("Buy Chicken Popup", Object.FindObjectOfType<OutOfChickenPopUp>().popup);
        Tap("Refill");
        Assert.Equal(10, HCSystem.AvailableHC);
        Assert.True(Object.FindObjectOfType<NotEnoughGemsPopUp>() != null);
    }

    /// <summary>
    /// Wins Lab_Round_1 by fighting, then waits up to five seconds for the complete panel.
    /// </summary>
    private static void WinRound()
    {
        EnterRound();
        Fight(() => GameSceneManager.GameState == RoundState.ALL_ENEMIES_DIED, 60f);
        RunUntil(() => Object.FindObjectOfType<LevelCompletePanel>() != null, 5f);
    }

    [Fact]
    public void AWonRoundAsksForARatingAndWithAMissionToClaimShowsTheMissionsThenTheLeaderBoard()
    {
        // Marking A1 completed gives the missions panel a claim to show, and listing this round in
        // rate_us_round makes the win ask for a rating.
        MissionDataLoader.CheckIfMissionIsCompleted("A1");
        ConfigurationLoader.Configuration.rate_us_round = new List<object> { Round };
        WinRound();
        Assert.Equal("Rate us Popup", Object.FindObjectOfType<InfoPopup>().popup);
        Tap("Close");
        Assert.Null(Object.FindObjectOfType<InfoPopup>());
        // Next after the rating opens the missions panel, where A1's claim pays 50 illumi.
        Tap("Next");
        Assert.True(Shown<MissionsPanel>());
        UIMission done = Object.FindObjectsOfType<UIMission>().Single(m => m.Mission.reference == "A1");
        Assert.True(done.claimVideo.activeSelf);
        int illumi = GameDataLoader.GameData.currentIllumi;
        done.claimVideo.GetComponent<Button>().Press();
        Assert.Equal(illumi + 50, GameDataLoader.GameData.currentIllumi);

        // A second Next leaves the missions panel for the round end.
        Tap("Next");
        Assert.False(Shown<MissionsPanel>());
        Assert.True(Shown<UIRoundEnd>());
    }

    /// <summary>Into the finale, won as its boss manager ends it, on to its LeaderBoard's Next.</summary>
    private static void EndTheStory()
    {
        // A replay of the finale, so every round up to it is completed and the boss intro is
        // skipped.
        EnterRound("GAMES CONVENTION", "GamesCon_Round_10", true);
        // The completed state is raised directly through Eve, so no fight takes place.
        Eve.TriggerEvent(new E_RoundState(RoundState.GAME_COMPLETED));
        EngineLoop.Run(0.5f);
        // Two Nexts step through the round end to the end-of-story panel.
        Tap("Next");
        Tap("Next");
        Assert.True(Shown<EndOfStory>());
    }

    [Fact]
    public void TheFinalesLeaderBoardAsksWhatsNextLeadingToTheSlaughterHouseOrHome()
    {
        // Runs twice, since each choice leaves the finale: Home leads to the Main Menu and Whats
        // Next to the SlaughterHouse scene.
        EndTheStory();
        Tap("Home");
        EngineLoop.Run(2f);
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);

        EndTheStory();
        Tap("Whats Next");
        EngineLoop.Run(2f);
        Assert.Equal("SlaughterHouse", SceneManager.GetActiveScene().name);
    }

    /// <summary>The info popup shows and pauses the fight; OK closes it and the fight goes on.</summary>
    private static void InfoPausesUntilClosed(string popUp)
    {
        Assert.Equal(popUp, Object.FindObjectOfType<InfoPopup>().popup);
        Assert.True(GameSceneManager.GameIsPaused);
        Tap("OK");
        Assert.Null(Object.FindObjectOfType<InfoPopup>());
        Assert.False(GameSceneManager.GameIsPaused);
    }

    [Fact]
    public void TheFirstChargeOfAnEnemyPausesTheFightOnItsInfo()
    {
        // Resets the first-charge flag that the constructor set, so Lab_Round_6's first charge
        // shows its info within 30 seconds.
        TutorialDataLoader.TutorialData.enemiesHasFirstTimeCharged = false;
        EnterRound("LABS", "Lab_Round_6");
        RunUntil(() => Object.FindObjectOfType<InfoPopup>() != null, 30f);
        InfoPausesUntilClosed("Info First time enemy charges Popup");
    }

    [Fact]
    public void TheFirstFullBeastBarPausesTheFightOnItsInfo()
    {
        // Resets the beast-bar flag; with brass knuckles swapped in, fighting for up to 40 seconds
        // must fill the bar and show its info.
        TutorialDataLoader.TutorialData.hasShowUnleashedBarInfo = false;
        GameDataLoader.EquipedWeapon("BRASS KNUCKLES", 0);
        EnterRound();
        Press("Swap");
        Fight(() => Object.FindObjectOfType<InfoPopup>() != null, 40f);
        InfoPausesUntilClosed("Tutorial Beast Unleashed button Popup");
    }

    [Fact]
    public void AFilledLoadoutSlotIsEmptiedByItsWeaponAndPickedAgainOrAllAtRandom()
    {
        string[] equipped = { "GUITAR", "KATANA" };
        // Both weapons are bought and equipped in the first two slots before the loadout opens, so
        // the first slot has no pick button.
        WeaponDataLoader.SavePurchasedWeapons(equipped.ToList());
        GameDataLoader.EquipedWeapon("GUITAR", 0);
        GameDataLoader.EquipedWeapon("KATANA", 1);
        Tap("LABS");
        EngineLoop.Run(1f);
        Tap(Round);
        Assert.Null(GameObject.Find("Pick Weapon 1"));

        // Tapping the filled slot's weapon empties that slot, and its pick button then leads
        // through the weapon list to Equip.
        Tap("Weapon 1");
        Assert.Null(GameDataLoader.EquipedWeapons[0]);
        Tap("Pick Weapon 1");
        Tap("WS " + equipped[0]);
        Tap("Equip");
        Tap("Back");
        // Back on the loadout, the slot shows the weapon's name and both slots hold the original
        // pair again.
        Assert.Equal(equipped[0], TextOf("Slot 1/Name"));
        Assert.Equal(equipped, GameDataLoader.EquipedWeapons.Take(2));

        Tap("Weapon 2");
        // Random may place the owned weapons in either slot, so the pair is compared in sorted
        // order.
        Tap("Random");
        Assert.Equal(equipped.OrderBy(w => w), GameDataLoader.EquipedWeapons.Take(2).OrderBy(w => w));
    }

    /// <summary>The value that look shows for the bar under that object.</summary>
    private static int BarOnScreen(string owner)
    {
        // Matches the owner's line, then as few indented lines as needed up to an indented Health
        // [N%] line, and captures N; the lazy repeat keeps the match on the first bar under the
        // owner.
        Match bar = Regex.Match(Program.Look(), Regex.Escape(owner) + @"\n(?:\s+.*\n)*?\s+Health \[(\d+)%\]");
        Assert.True(bar.Success, "no bar under " + owner);
        return int.Parse(bar.Groups[1].Value);
    }

    [Fact]
    public void ThePlayersAndTheBossesBarsShowTheirValues()
    {
        // A replay of Lab_Round_10, so the boss intro is skipped and both bars are on screen: the
        // player's at 100 and the boss bar at 0.
        EnterRound("LABS", "Lab_Round_10", true);
        Assert.Equal(100, BarOnScreen("Health And Beast"));
        Assert.Equal(0, BarOnScreen("Boss Health(Clone)"));

        RunUntil(() => Player.LifeValue < 100f, 10f);
        // The player's bar is expected at 0.7 of the life plus 21, rounded, so a life of 80 reads
        // 77.
        Assert.Equal(Mathf.RoundToInt(Player.LifeValue * 0.7f + 21f), BarOnScreen("Health And Beast"));
        ProffesorProbe probe = Object.FindObjectOfType<ProffesorProbe>();
        float life = probe.life;
        // A hit for a quarter of the probe's life is expected to read 25 on the boss bar.
        probe.OnHit(CanDamageID.ID.PLAYER, life / 4f, DamageType.NORMAL, 0f, null);
        Assert.Equal(25, BarOnScreen("Boss Health(Clone)"));
    }

    [Fact]
    public void ASignedInPlayersCompletedRoundCardShowsItsFriendsBoard()
    {
        // Signs in with the account from the service settings and records a 700 score for the
        // round, then fills in the round's board with two entries.
        File.WriteAllText(StandIns.ServiceSettings.FilePath, "{\"account\": {\"id\": \"1001\", \"firstName\": \"Sam\"}}");
        StandIns.ServiceSettings.Reload();
        NormenoFacebook.FacebookManager.Login();
        LevelDataLoader.RoundCompleted(Round, 700);
        // The round's board as the game server answered it.
        LorbeNia.ParseLeaderboardsManager.RoundsLeaderboard[Round] = new List<LeaderboardFBEntry>
        {
            new LeaderboardFBEntry("Sam", 700, "1001", Round), new LeaderboardFBEntry("Alex", 500, "1002", Round)
        };

        Tap("LABS");
        EngineLoop.Run(1f);
        GameObject.Find(Round + "/Open Leaderboard").GetComponent<Button>().Press();
        // The frames are expected with the 500 entry first and the signed-in player's 700 second.
        Assert.Equal(new[] { "Alex", "Sam" }, Object.FindObjectsOfType<UIRoundLeaderBoardFrame>().Select(f => f.GetComponent<UITopEntry>().entryName.text));
    }

    [Fact]
    public void AFirstBossFightPlaysTheIntroThemeThenTheBossThemeOnceTheBossLinesEnd()
    {
        // Entered without a replay, so the boss intro plays with its theme.
        EnterRound("LABS", "Lab_Round_10");
        AudioSource music = MonoSingleton<SoundManager>.Instance.musicSource;
        Assert.Equal("Boss Intro", music.clip.name);

        // Taps Next through the boss lines, at most ten times, until the fight starts; the theme
        // must then be a looping Boss Fight clip.
        for (int i = 0; i < 10 && GameSceneManager.GameState != RoundState.GAME_STARTED; i++)
        {
            Tap("Next");
            EngineLoop.Run(1f);
        }
        Assert.Equal(("Boss Fight", true), (music.clip.name, music.loop));
    }

    [Fact]
    public void TheChallengePanelTellsTheChallengesRuleAndTheFinalCardLeavesAWord()
    {
        // Both the challenges' final text and the first card's description must be filled.
        Tap("Challenges");
        Assert.NotEmpty(Object.FindObjectOfType<ChallengesManager>().finalText.text);
        Tap("Card 1");
        EngineLoop.Run(1f);
        Assert.NotEmpty(Object.FindObjectOfType<UIChallengePanel>().description.text);
    }

    [Fact]
    public void CaptAnimesBlownBubbleTrapsThePlayerNearIt()
    {
        // The first 25-point hit must send the boss into its go-to-attack state within three
        // seconds.
        EnterRound("GAMES CONVENTION", "GamesCon_Round_10", true);
        CaptainSailorMoon boss = Object.FindObjectOfType<CaptainSailorMoon>();
        boss.OnHit(CanDamageID.ID.PLAYER, 25f, DamageType.NORMAL, 0f, null);
        RunUntil(() => boss.CurrentState is CaptainAnimeGoToAttack, 3f);

        // With the player two units to its right, the next hit makes the boss blow a bubble at
        // once, and within a second the bubble holds the player.
        Player.transform.position = boss.transform.position + Vector3.right * 2f;
        boss.OnHit(CanDamageID.ID.PLAYER, 25f, DamageType.NORMAL, 0f, null);
        Assert.IsType<CaptainAnimeBlowBubble>(boss.CurrentState);
        RunUntil(() => Player.CurrentState is PlayerBubbleState, 1f);
        Assert.True(CaptainSailorMoon.BubbleIsOn);
    }
}
