/*
 * Boots the game and follows the scenes it loads (title screen, Loading, then the tutorial or the
 * main menu), then checks the main menu's tabs, round selection, a locked stage and the settings
 * panel. Boot optionally saves a finished tutorial and restarts, records every loaded scene name
 * through SceneManager.sceneLoaded, and runs three seconds of frames. Tap fails the test when no
 * button has that name, then runs frames so whatever it opens is present before the next check.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Boot, the title screen, the Loading scene and the main menu, as the start runs them.
/// </summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// Scene names in load order, added by the sceneLoaded handler Boot registers.
    /// </summary>
    private readonly List<string> scenes = new List<string>();

    private void Boot(bool tutorialDone)
    {
        if (tutorialDone)
        {
            GameDataLoader.LoadDatabase();
            GameDataLoader.TutorialCompleted();
            Restart();
        }
        SceneManager.sceneLoaded += (scene, mode) => scenes.Add(scene.name);
        StartGame();
        EngineLoop.Run(3f);
    }

    private static bool Shown(string name)
    {
        GameObject go = GameObject.Find(name);
        // Null when no active object has the name; an object must also be active in its hierarchy
        // to count.
        return go != null && go.activeInHierarchy;
    }

    private static void Tap(string button, float seconds = 0.5f)
    {
        Assert.True(Program.Tap(button), "no button " + button);
        EngineLoop.Run(seconds);
    }

    [Fact]
    public void BootShowsTheTitleScreenOffline()
    {
        Boot(false);

        Assert.Equal("Title Screen", SceneManager.GetActiveScene().name);
        Assert.True(Shown("Start Button"));
        Assert.False(Shown("Loading Bar"));
        Assert.False(Shown("Facebook Popup"));
    }

    [Fact]
    public void StartGoesThroughLoadingToTheTutorialOrTheMainMenu()
    {
        Boot(false);
        Tap("Start Button", 2f);
        // Without a finished tutorial, Start leads from Loading to the first tutorial scene.
        Assert.Equal(new[] { "Title Screen", "Loading", "Tutorial Part 1" }, scenes);

        // Restart and clearing the list make the second boot's loads the only ones compared.
        Restart();
        scenes.Clear();
        Boot(true);
        Tap("Start Button", 2f);
        Assert.Equal(new[] { "Title Screen", "Loading", "Main Menu" }, scenes);
    }

    [Fact]
    public void TabsOpenTheirPanelsAndBackReturns()
    {
        Boot(true);
        Tap("Start Button", 2f);

        Assert.True(Shown("Fight Tab"));
        Tap("Weapons");
        Assert.True(Shown("Weapons Tab"));
        Assert.False(Shown("Fight Tab"));
        // The open tab's own button is expected non-interactable.
        Assert.False(GameObject.Find("Weapons").GetComponent<Button>().interactable);

        Tap("Fight");
        Tap("LABS", 1f);
        // Opening the stage must leave the collected exceptions list empty.
        Assert.Empty(exceptions);
        Assert.True(Shown("Round Selection"));
        Assert.True(Shown("Lab_Round_1"));
        Assert.True(Shown("Lab_Round_10"));

        Tap("Back", 1f);
        Assert.False(Shown("Round Selection"));
        Assert.False(Shown("Back"));

        Tap("SEWERS");
        // SEWERS is locked on this save, so tapping it shows the unlock popup instead of round
        // selection.
        Assert.True(Shown("Unlock This By Popup(Clone)"));
        Tap("Close");
        Assert.False(Shown("Unlock This By Popup(Clone)"));
    }

    [Fact]
    public void SettingsKeepTheVolumesAndControlSideAndOpenSupportAndCredits()
    {
        Boot(true);
        Tap("Start Button", 2f);
        bool rightHanded = GameDataLoader.GameData.rightHandedControls;

        Tap("Settings");
        Tap("Support Button");
        Assert.True(Shown("Support Panel(Clone)"));
        Tap("Credits");
        Assert.True(Shown("Credits Panel(Clone)"));
        Tap("Back");
        Assert.False(Shown("Credits Panel(Clone)"));

        Tap("Settings");
        // The slider is set to 5.5; after the reload the saved music volume is expected to read
        // back as 0.5.
        Object.FindObjectOfType<Settings>().musicSlider.value = 5.5f;
        // Taps the side that is not current so the saved choice must flip.
        Tap(rightHanded ? "Left" : "Right");
        Tap("Close");
        Assert.Empty(exceptions);

        // Reloading the database after Restart shows whether Close saved the changed settings.
        Restart();
        GameDataLoader.LoadDatabase();
        Assert.Equal(0.5f, GameDataLoader.GetMusicSourceVolume());
        Assert.NotEqual(rightHanded, GameDataLoader.GameData.rightHandedControls);
    }
}
