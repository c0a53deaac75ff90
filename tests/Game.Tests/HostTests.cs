/*
 * Drives the game's start program from scripted console input and checks what it prints and saves:
 * leaving, returning and quitting are expected to schedule, cancel and reschedule the energy
 * reminder, and tapping the page offer pays its reward. The second test turns the cheat menu on in
 * its prefab, taps each of its buttons once and checks the totals the buttons change. RunTheStart
 * swaps Console.In for the scripted actions and always restores it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The host's part (the start): what a phone tells the app; and the cheat menu offered from the title.
/// </summary>
public class HostTests : GameTest
{
    /// <summary>Runs the start with the user's actions as its input; gives what it printed.</summary>
    private static string RunTheStart(string actions)
    {
        // The original reader is kept so the finally block can put it back even when Main throws.
        TextReader input = Console.In;
        Console.SetIn(new StringReader(actions));
        try
        {
            // Main gets no arguments and reads one action per line from the StringReader; Printed
            // gives back whatever it wrote to the console.
            return Printed(() => Program.Main(new string[0]));
        }
        finally
        {
            Console.SetIn(input);
        }
    }

    [Fact]
    public void LeavingAndReturningAndQuittingTellTheGameWhichSchedulesItsRemindersAndPaysThePageOffer()
    {
        // The tutorial is marked done and energy is set to zero units, last used now, then saved
        // before Restart so the scripted run starts from that state.
        GameDataLoader.LoadDatabase();
        GameDataLoader.TutorialCompleted();
        GameDataLoader.GameData.energy_system_units = 0;
        GameDataLoader.GameData.energy_system_LastUse = DateTime.UtcNow;
        GameDataLoader.GameDataSave();
        Restart();

        string printed = RunTheStart("wait 3\ntap Start Button\nwait 1\ntap Gems\ntap Facebook Deal(Clone)\nleave\nreturn\nwait 1\nquit\n");
        // "[LocalNotification]" is 19 characters, so Substring(20) drops the tag and the character
        // after it, leaving the action and its arguments.
        string[] reminders = printed.Split('\n').Where(l => l.StartsWith("[LocalNotification]")).Select(l => l.Substring(20).Trim()).ToArray();
        // Lines before the first schedule are skipped and only the first two words are compared,
        // so the order leave, return, quit must give schedule, cancel, schedule.
        Assert.Equal(new[] { "schedule ENERGY", "cancel ENERGY", "schedule ENERGY" },
            reminders.SkipWhile(l => !l.StartsWith("schedule")).Select(l => string.Join(" ", l.Split(' ').Take(2))));
        Assert.Equal(ConfigurationLoader.Configuration.mega_deal_facebook_reward, GameDataLoader.GameData.currentIllumi);
    }

    [Fact]
    public void TheCheatMenuTurnedOnOffersAButtonForEachOfItsActionsAndEachActs()
    {
        // What a tester sets in the prefab; the game ships it off.
        Resources.Load<GameObject>("Prefabs/CheatMenu").GetComponent<UICheatMenuController>().EnableCheatMenuButton = true;
        StartGame();
        EngineLoop.Run(3f);
        Transform menu = GameObject.Find("CheatMenu(Clone)").transform.Find("Menu");
        Assert.False(menu.gameObject.activeSelf);
        Assert.True(Program.Tap("Cheat Menu"));
        Assert.True(menu.gameObject.activeSelf);

        // The expected button count is the controller's own public instance methods minus
        // ToggleVisible.
        string[] actions = typeof(UICheatMenuController).GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)
            .Select(m => m.Name).Where(m => m != "ToggleVisible").ToArray();
        Assert.Equal(actions.Length, menu.childCount);
        int illumi = GameDataLoader.GameData.currentIllumi, hc = HCSystem.AvailableHC, wp = WeaponPointsSystem.AvailablePoints;
        // ToArray takes the children first, so a tap cannot change the sequence being walked.
        foreach (Transform button in menu.Cast<Transform>().ToArray())
        {
            Assert.True(Program.Tap(button.name));
            EngineLoop.Run(1f);
        }
        // After every button is tapped once: 1000 more gems, HC unchanged, 99 more weapon points,
        // arena score 1000, and the main menu active.
        Assert.Equal(illumi + 1000, GameDataLoader.GameData.currentIllumi);
        Assert.Equal(hc, HCSystem.AvailableHC);
        Assert.Equal(wp + 99, WeaponPointsSystem.AvailablePoints);
        Assert.Equal(1000, GameDataLoader.GameData.arenaScore);
        Assert.Equal("Main Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
