/*
 * Plays the tutorial through its four parts with its own tap, stick, press and run helpers on top
 * of GameTest, advancing time only by stepping EngineLoop frames. Most tests seed progress through
 * TutorialDataLoader, WeaponDataLoader or GameDataLoader, then call Restart and Start, so the
 * title screen's Start leads to the part the save points at. Fight is a small bot: it picks the
 * nearest living enemy, steps away when too close on x, walks in until in range, then punches.
 * Dialogs are identified by the text of "Left Text", and popups and panels by their object names.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The tutorial, parts 1 to 4, from the title screen's Start as a new player (or one who
/// left during the tutorial) reaches it, played through the dialogs', popups' and overlay's buttons
/// and the pad.
/// </summary>
public class TutorialTests : GameTest
{
    /// <summary>The program from its start to the tutorial part the save leads to.</summary>
    private void Start()
    {
        // 3 s for the title screen to come up and 2 s for the scene chosen by Start to load.
        StartGame();
        EngineLoop.Run(3f);
        Tap("Start Button");
        EngineLoop.Run(2f);
    }

    private static void Tap(string name)
    {
        // Program.Tap returns false when no shown button has that name, which fails with the name
        // given; one frame lets the tap take effect.
        Assert.True(Program.Tap(name), "no button " + name);
        EngineLoop.Step(EngineLoop.FrameTime);
    }

    private static bool Shown(string name)
    {
        GameObject go = GameObject.Find(name);
        return go != null && go.activeInHierarchy;
    }

    /// <summary>The text of that object, when it is shown and its text is enabled.</summary>
    private static string Text(string name)
    {
        GameObject go = GameObject.Find(name);
        Text text = go != null ? go.GetComponent<Text>() : null;
        // Null for a missing object, a missing Text component or disabled text, so comparisons
        // fail instead of throwing.
        return text != null && text.enabled ? text.text : null;
    }

    /// <summary>The control layout the player sees.</summary>
    private static UIMobileControls Controls
    {
        get { return UIControlsManager.Instance.CurrentControls; }
    }

    private static void RunUntil(Func<bool> condition, float seconds)
    {
        // t counts simulated time in frame steps. The condition is checked before each step, so a
        // condition that is already true returns at once.
        for (float t = 0f; !condition(); t += EngineLoop.FrameTime)
        {
            Assert.True(t < seconds, "timed out");
            EngineLoop.Step(EngineLoop.FrameTime);
        }
    }

    /// <summary>
    /// Null if the scene's player is not a Player.
    /// </summary>
    private static Player Player { get { return GameSceneManager.Instance.Player as Player; } }

    private static string Scene { get { return SceneManager.GetActiveScene().name; } }

    /// <summary>Taps the tutorial's overlay once it has moved onto its next target.</summary>
    private static void TapOverlay()
    {
        // The fixed 1.1 s wait comes before every overlay tap that these tests make through this
        // helper.
        EngineLoop.Run(1.1f);
        Tap("Overlay");
    }

    private static void Stick(float x, float y)
    {
        // The axes stay set until changed again, so callers centre the stick themselves.
        UnityEngine.Input.SetAxis("Horizontal", x);
        UnityEngine.Input.SetAxis("Vertical", y);
    }

    private static void Press(string name)
    {
        // The button is held for one frame and released for one frame, so a press counts once.
        UnityEngine.Input.SetButton(name, true);
        EngineLoop.Step(EngineLoop.FrameTime);
        UnityEngine.Input.SetButton(name, false);
        EngineLoop.Step(EngineLoop.FrameTime);
    }

    private static void WalkTo(Vector3 point)
    {
        // Steers each axis toward the point, clamped to -1..1, until within 0.5 units, failing
        // after 5 s; it ends with the stick centred for a frame.
        for (float t = 0f; Vector2.Distance(Player.transform.position, point) > 0.5f; t += EngineLoop.FrameTime)
        {
            Assert.True(t < 5f, "did not get there");
            Vector3 to = point - Player.transform.position;
            Stick(Mathf.Clamp(to.x, -1f, 1f), Mathf.Clamp(to.y, -1f, 1f));
            EngineLoop.Step(EngineLoop.FrameTime);
        }
        Stick(0f, 0f);
        EngineLoop.Step(EngineLoop.FrameTime);
    }

    private static void Fight(Func<bool> done, float seconds)
    {
        // The limit is measured in game time from Time.time.
        float end = Time.time + seconds;
        while (!done() && Time.time < end)
        {
            Vector3 me = Player.transform.position;
            EnemyBase enemy = Object.FindObjectsOfType<EnemyBase>().Where(e => e.life > 0 && e.isActive)
                .OrderBy(e => Vector2.Distance(e.transform.position, me)).FirstOrDefault();
            if (enemy == null)
            {
                // With no living active enemy, it waits 0.2 s for the next one.
                EngineLoop.Run(0.2f);
                continue;
            }
            Vector3 to = enemy.transform.position - me;
            if (Mathf.Abs(to.x) < 1f)
            {
                // Too close on x to punch, the player moves away from the centre: at x = 2 it
                // holds left for 0.2 s.
                Stick(me.x > 0f ? -1f : 1f, 0f);
                EngineLoop.Run(0.2f);
                continue;
            }
            // The punch box is less than 3 on x and less than 1 on y; outside it, the player walks
            // toward the enemy for one frame.
            if (!(Mathf.Abs(to.x) < 3f && Mathf.Abs(to.y) < 1f))
            {
                Stick(Mathf.Clamp(to.x, -1f, 1f), Mathf.Clamp(to.y, -1f, 1f));
                EngineLoop.Step(EngineLoop.FrameTime);
                continue;
            }
            // Turns toward the enemy with a tiny tilt and punches, like Punch in the story tests.
            Stick(Mathf.Sign(to.x) * 0.05f, 0f);
            EngineLoop.Step(EngineLoop.FrameTime);
            Stick(0f, 0f);
            Press("Attack");
            EngineLoop.Run(0.4f);
        }
        Stick(0f, 0f);
    }

    [Fact]
    public void ANewPlayerLearnsToMoveAndFightThenEntersTheShopAndARestartResumesAtPartTwo()
    {
        Start();
        Assert.Equal("Tutorial Part 1", SceneManager.GetActiveScene().name);
        Assert.Equal("Tutorial, part 2.", Text("Left Text"));
        Tap("Next");
        Assert.True(Shown("Tutorial Joystick use Popup(Clone)"));
        // Part one starts with only the joystick enabled.
        Assert.True(Controls.joystick.enabled);
        Assert.False(Controls.attack.enabled);

        // Walking closes the joystick hint; crossing into the street brings the green thug.
        Stick(1f, 0f);
        RunUntil(() => !Controls.joystick.enabled, 3f);
        Stick(0f, 0f);
        Assert.False(Shown("Tutorial Joystick use Popup(Clone)"));
        RunUntil(() => Text("Left Text") == "Tutorial, part 3.", 3f);
        Tap("Next");

        // The thug's first hit shows the health info, whose closing hands over the fight controls.
        RunUntil(() => Shown("Tutorial Health info Popup(Clone)"), 5f);
        // The thug's hit took life below 100, and the health popup paused the game until OK.
        Assert.True(Player.LifeValue < 100f);
        Assert.True(GameSceneManager.GameIsPaused);
        Tap("OK");
        Assert.False(GameSceneManager.GameIsPaused);
        Assert.True(Controls.attack.enabled && Controls.action.enabled && Controls.joystick.enabled);

        // The green thug, then three waves of four; then the shop opens and dialogue 4 follows.
        int downed = 0;
        // Counts every enemy death from damage during the fight.
        EnemyBase.Event_Enemy_Died_By_Damage_Type += (enemy, damage) => downed++;
        Fight(() => Shown("Shop"), 150f);
        Assert.True(Shown("Shop"));
        Assert.True(GameObject.Find("Shop").GetComponent<Animator>().enabled);
        // One green thug plus three waves of four: 1 + 3 × 4 = 13.
        Assert.Equal(13, downed);
        RunUntil(() => Text("Left Text") == "Tutorial, part 4.", 3f);
        Tap("Next");
        // The wave's last removals start dialogue 4 once only.
        EngineLoop.Run(3f);
        Assert.NotEqual("Tutorial, part 4.", Text("Left Text"));
        // Part one is not completed until the player enters the shop.
        Assert.False(TutorialDataLoader.TutorialData.tutorialPartOneCompleted);

        WalkTo(GameObject.Find("Shop").transform.position);
        // Standing on the shop puts the player in its tutorial area, where Action enters it.
        Assert.Equal(InteractableAreas.CHICKEN_SHOP_TUTORIAL, Player.IsInInteractableArea);
        Press("Action");
        EngineLoop.Run(2f);
        Assert.Equal("Tutorial Part 2", SceneManager.GetActiveScene().name);
        Assert.True(TutorialDataLoader.TutorialData.tutorialPartOneCompleted);

        Restart();
        // After a reload, Start leads straight to part two.
        Start();
        Assert.Equal("Tutorial Part 2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheGreenThugWalksToItsPlaceWhateverTheDrawsAndAHiddenNextTakesNoTap()
    {
        foreach (int seed in new[] { 1, 3 })
        {
            Restart();
            // Each seed is set after Restart and before Start, so both runs draw differently.
            UnityEngine.Random.InitState(seed);
            Start();
            Tap("Next");
            // After the first Next the button is hidden, so a second tap finds nothing.
            Assert.False(Program.Tap("Next"));
            Stick(1f, 0f);
            RunUntil(() => !Controls.joystick.enabled, 3f);
            Stick(0f, 0f);
            TutorialThugBrain thug = GameObject.Find("Green Thug").GetComponent<TutorialThugBrain>();
            RunUntil(() => thug.CurrentState is TutorialEnemyWaitAtPosition, 4f);
            // Whatever the draws, the thug waits at (5, -2, 0).
            Assert.Equal(new Vector3(5f, -2f, 0f), thug.transform.position);
            Assert.Equal("Tutorial, part 3.", Text("Left Text"));
        }
    }

    [Fact]
    public void PartThreeWearsOutTheGuitarThenTheSpecialWeaponRapturesItsVictimsAndTheAssassinsEndItInPartFour()
    {
        // Parts one and two are marked done, so Start leads to part three.
        TutorialDataLoader.TutorialPartOneCompleted();
        TutorialDataLoader.TutorialPartTwoCompleted();
        Restart();
        Start();
        Assert.Equal("Tutorial Part 3", SceneManager.GetActiveScene().name);
        EngineLoop.Run(0.5f);
        Assert.Equal("GUITAR", Player.weaponManager.CurrentWeapon.weaponName);
        Assert.True(Controls.attack.enabled && !Controls.weaponSwap.enabled);

        // Thugs keep coming while the guitar wears out: a warning at 3 hits left, then it breaks.
        Fight(() => Shown("OK"), 60f);
        Assert.True(Shown("Tutorial Weapon durability Popup(Clone)"));
        Tap("OK");
        Fight(() => Shown("OK"), 30f);
        Assert.True(Shown("Tutorial Weapon broken Popup(Clone)"));
        Tap("OK");
        Assert.DoesNotContain(Object.FindObjectsOfType<TutorialThugBrain>(), thug => thug.life > 0);
        // The thug count stays the same for 5 s, so no more come once the guitar is broken.
        int thugs = Object.FindObjectsOfType<TutorialThugBrain>().Length;
        EngineLoop.Run(5f);
        Assert.Equal(thugs, Object.FindObjectsOfType<TutorialThugBrain>().Length);

        // The special weapon lands by the player, who swaps to it; its victims come in and attack.
        Assert.True(Shown("Tutorial Special weapon Popup(Clone)"));
        Tap("OK");
        Assert.False(Shown("Dwarf Maker"));
        Assert.True(Controls.weaponSwap.enabled);
        // The weapon swap is enabled only after the special weapon popup, and Swap equips the
        // toast.
        Press("Swap");
        Assert.Equal("HESUS TOAST", Player.weaponManager.CurrentWeapon.weaponName);
        Tap("OK");
        Tap("OK");
        Tap("OK");
        TutorialThugBrain victim = GameObject.Find("Victim 1").GetComponent<TutorialThugBrain>();
        TutorialThugBrain[] victims = { victim, GameObject.Find("Victim 2").GetComponent<TutorialThugBrain>() };
        EngineLoop.Run(2f);
        Assert.False(victim.CurrentState is TutorialEnemyWaitAtPosition);
        // The victim has left its wait state and its starting position of (10, -2, 0).
        Assert.NotEqual(new Vector3(10f, -2f, 0f), victim.transform.position);

        // Holding attack unleashes the toast: the game stops while the player throws it up, and
        // its rapture takes the victims as the game goes on.
        UnityEngine.Input.SetButton("Attack", true);
        // The game pauses while the toast is thrown, and the victims are in rapture once play goes
        // on.
        RunUntil(() => GameSceneManager.GameIsPaused, 2f);
        UnityEngine.Input.SetButton("Attack", false);
        Assert.IsType<PlayerSpecialWeaponAttackState>(Player.CurrentState);
        RunUntil(() => !GameSceneManager.GameIsPaused, 3f);
        Assert.All(victims, v => Assert.IsType<RaptureState>(v.CurrentState));

        // The cart brings the assassins: they fall in from above and shoot the player down: part 4.
        RunUntil(() => Text("Left Text") == "Tutorial, part 7.", 10f);
        Tap("Next");
        AssasinBrain[] assassins = Object.FindObjectsOfType<AssasinBrain>();
        Assert.Equal(2, assassins.Length);
        Assert.All(assassins, a => Assert.IsType<FallState>(a.CurrentState));
        // Both assassins start falling from above y = 1 and stop falling at or below it.
        Assert.All(assassins, a => Assert.True(a.transform.position.y > 1f, "above the floor"));
        float life = Player.LifeValue;
        RunUntil(() => assassins.All(a => !(a.CurrentState is FallState)), 2f);
        Assert.All(assassins, a => Assert.True(a.transform.position.y <= 1f, "on the floor"));
        RunUntil(() => Player.LifeValue < life, 5f);
        // The first shot takes exactly 50 life, from further than 3 units away.
        Assert.Equal(life - 50f, Player.LifeValue);
        Assert.All(assassins, a => Assert.True(Vector2.Distance(a.transform.position, Player.transform.position) > 3f, "a shot from afar"));
        RunUntil(() => Scene == "Tutorial Part 4", 30f);
    }

    [Fact]
    public void DyingInPartOneStartsItOverWithNothingSaved()
    {
        Start();
        Tap("Next");
        Stick(1f, 0f);
        RunUntil(() => !Controls.joystick.enabled, 3f);
        Stick(0f, 0f);
        // Waits for the dialog after the street crossing, then the OK of the health popup.
        RunUntil(() => Shown("Next") && Text("Left Text") != null, 3f);
        Tap("Next");
        RunUntil(() => Shown("OK"), 5f);
        Tap("OK");
        var scenes = new System.Collections.Generic.List<string>();
        // Subscribed after OK, so only the loads caused by the death are recorded: Loading, then
        // part one.
        SceneManager.sceneLoaded += (scene, mode) => scenes.Add(scene.name);
        RunUntil(() => scenes.Contains("Tutorial Part 1"), 60f);
        Assert.Equal(new[] { "Loading", "Tutorial Part 1" }, scenes);
        // Nothing was saved, and part one begins again at its first dialog.
        Assert.False(TutorialDataLoader.TutorialData.tutorialPartOneCompleted);
        Assert.Equal("Tutorial, part 2.", Text("Left Text"));
    }

    [Fact]
    public void PartTwoGivesTheGuitarInTheBoxAndTheKatanaForTheGrantedGemsAndARestartResumesAtPartThree()
    {
        TutorialDataLoader.TutorialPartOneCompleted();
        GameDataLoader.LoadDatabase();
        // The gem balance is zeroed, so the amount asserted below is exactly what part two grants.
        GameDataLoader.GameData.currentHardCurrency = 0;
        GameDataLoader.GameDataSave();
        Restart();
        Start();
        Assert.Equal("Tutorial Part 2", Scene);
        // Part two grants exactly one common weapon's price.
        Assert.Equal(HCSystem.HCCostFromRarity(Rarety.COMMON), GameDataLoader.GameData.currentHardCurrency);
        Assert.True(Shown("Chat Background"));
        Assert.False(Shown("Main Menu"));
        Assert.Equal("Tutorial, part 5.", Text("Left Text"));

        Tap("Next");
        EngineLoop.Run(1f);
        Assert.True(Shown("Main Menu"));
        Assert.False(Shown("Chat Background"));
        // The first overlay tap opens the Weapons tab.
        Tap("Overlay");
        Assert.True(Shown("Weapons Tab"));
        Assert.False(Shown("Fight Tab"));
        // Once on the box, the overlay covers the rest of the screen: a tap beside it takes nothing.
        EngineLoop.Run(1.1f);
        Assert.False(Program.Tap("Gems"));

        // The box on the Weapons tab holds the guitar, free.
        TapOverlay();
        Assert.Equal("GUITAR", Text("Weapon Box Panel(Clone)/Card/Name"));
        Assert.Equal(new[] { "GUITAR" }, WeaponDataLoader.PurchasedWeapon);
        Tap("Close");
        Assert.Equal("Tutorial, part 9.", Text("Left Text"));
        Tap("Next");

        // Today's shop has the katana, bought with the granted gems.
        TapOverlay();
        Assert.True(Shown("Weapon Shop Panel"));
        TapOverlay();
        Assert.Equal("KATANA", Text("Big Card/Data/Name"));
        TapOverlay();
        // The katana is common, so buying it spends exactly the granted gems, which leaves 0.
        Assert.Equal(0, GameDataLoader.GameData.currentHardCurrency);
        Assert.Equal(new[] { "GUITAR", "KATANA" }, WeaponDataLoader.PurchasedWeapon);
        RunUntil(() => Text("Left Text") == "Tutorial, part 6.", 3f);
        Tap("Next");
        EngineLoop.Run(2f);
        Assert.Equal("Tutorial Part 3", Scene);
        Assert.True(TutorialDataLoader.TutorialData.tutorialPartTwoCompleted);

        Restart();
        Start();
        // After part two is done, a reload resumes at part three.
        Assert.Equal("Tutorial Part 3", Scene);
    }

    [Fact]
    public void PartFourEquipsTheGuitarAndTheKatanaForTheFirstRoundWhichEndsTheTutorial()
    {
        TutorialDataLoader.TutorialPartOneCompleted();
        TutorialDataLoader.TutorialPartTwoCompleted();
        // The two weapons from part two are marked as owned, so part four can equip them.
        WeaponDataLoader.SavePurchasedWeapons(new System.Collections.Generic.List<string> { "GUITAR", "KATANA" });
        Restart();
        Start();
        // Part 3 ends in part 4 once the assassins have beaten the player.
        LoadingManager.LoadScene("Tutorial Part 4");
        EngineLoop.Run(3f);
        Assert.Equal("Tutorial Part 4", Scene);
        // It opens on dialogue 8, which brings the free weapon popup.
        Assert.Equal("Tutorial, part 8.", Text("Left Text"));
        Tap("Next");
        Assert.True(Shown("Tutorial Free Weapon Popup(Clone)"));
        Tap("OK");
        TapOverlay();
        Assert.True(Shown("Round Selection"));
        TapOverlay();
        Assert.True(Shown("Weapon equip Panel"));
        TapOverlay();
        Assert.True(Shown("Weapon Selection Panel"));

        // The guitar, then the katana, each picked and equipped from the weapon list.
        TapOverlay();
        Assert.Equal("GUITAR", Text("Weapon Selection Panel/Big Card/Data/Name"));
        TapOverlay();
        Assert.False(Shown("WS GUITAR"));
        TapOverlay();
        Assert.Equal("KATANA", Text("Weapon Selection Panel/Big Card/Data/Name"));
        TapOverlay();
        // There are three equip slots, and the third stays empty.
        Assert.Equal(new[] { "GUITAR", "KATANA", null }, GameDataLoader.EquipedWeapons);
        TapOverlay();
        Assert.True(Shown("Weapon equip Panel"));
        Assert.Equal("KATANA", Text("Slot 2/Name"));

        System.Collections.Generic.Dictionary<string, object> tags = null;
        TapOverlay();
        EngineLoop.Run(3f);
        Assert.Equal("Lab_Round_1", Scene);
        // Entering the first round ends the tutorial: showTutorial is cleared and the
        // tutorial_complete tag reads "true".
        Assert.False(GameDataLoader.GameData.showTutorial);
        // The callback stores the tags, which are read right after.
        OneSignal.GetTags(t => tags = t);
        Assert.Equal("true", tags["tutorial_complete"]);
        Restart();
        Start();
        // With the tutorial done, Start leads to the main menu.
        Assert.Equal("Main Menu", Scene);
    }
}
