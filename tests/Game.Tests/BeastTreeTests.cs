/*
 * Drives the beast unlock scene and the main menu with taps and engine time. It checks that points
 * spent on a node unlock its beast, stay spent across visits and restarts, and open its child
 * node. Every test starts from a save with 60 points, written by BeforeStart. Visit and
 * SpendAndLeave wrap the tap-then-wait steps that the scene changes need.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The beast unlock tree (the "WeaponPoints" scene) and the beast selection in the main
/// menu.
/// </summary>
public class BeastTreeTests : RoundTest
{
    protected override void BeforeStart()
    {
        // Every expected count below follows from this 60. Saving writes it to the save the scene
        // reads its points from.
        GameDataLoader.GameData.currentWeaponsPoints = 60;
        GameDataLoader.GameDataSave();
    }

    private static bool Shown(string name)
    {
        GameObject go = GameObject.Find(name);
        // GameObject.Find returns only active objects, so a missing object and an inactive one
        // both count as not shown.
        return go != null && go.activeInHierarchy;
    }

    [Fact]
    public void PointsSpentOnANodeUnlockItsBeastWhichStaysUnlockedAndCanBeEquippedFromTheMainMenu()
    {
        Tap("Beast Tree");
        EngineLoop.Run(2f);
        Assert.Equal("WeaponPoints", SceneManager.GetActiveScene().name);
        Assert.True(Shown("Rage Beast Button") && Shown("Armor Beast Button"));
        Assert.False(Shown("Damage Beast Button"));

        // Fifty taps match the Rage Beast node's total of 50, so 60 - 50 = 10 points are left.
        for (int i = 0; i < 50; i++)
        {
            Tap("Rage Beast Button");
        }
        Assert.Equal(10, WeaponPointsSystem.AvailablePoints);
        // The wait lets the full node swap buttons: its own button hides, and the child Damage
        // Beast button and the Unlocked mark appear.
        EngineLoop.Run(1.5f);
        Assert.False(Shown("Rage Beast Button"));
        Assert.True(Shown("Damage Beast Button") && Shown("Unlocked"));
        Assert.Equal("50/50", GameObject.Find("Rage Beast/Points").GetComponent<UnityEngine.UI.Text>().text);

        Tap("Exit");
        EngineLoop.Run(2f);
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
        // The card is a spawned clone, so it is found by its "(Clone)" name. Tapping it fills the
        // big card, which must name the beast just unlocked.
        Tap("Beast Card(Clone)");
        Assert.Equal("Rage Beast", GameObject.Find("Beasts/Big Beast Card/Card/Name").GetComponent<UnityEngine.UI.Text>().text);
        Tap("Equip");
        Assert.Equal("Rage Beast", GameDataLoader.GameData.EquipedBeast);

        // After the restart, the unlocked beasts, the remaining points and the equipped beast must
        // all come back from the save.
        Restart();
        Assert.Equal(new[] { "Beast", "Rage Beast" }, BeastsDataLoader.LoadUnlockedBeasts().Select(b => b.beastName));
        Assert.Equal(10, WeaponPointsSystem.AvailablePoints);
        Assert.Equal("Rage Beast", GameDataLoader.GameData.EquipedBeast);

        // The tree is reached again through the start screen and the menu, as after a fresh
        // launch, to show the child node stays open.
        StartGame();
        EngineLoop.Run(3f);
        Tap("Start Button");
        EngineLoop.Run(2f);
        Tap("Beast Tree");
        EngineLoop.Run(2f);
        Assert.True(Shown("Damage Beast Button"));
        Assert.False(Shown("Rage Beast Button"));
    }

    private static string TextOf(string path)
    {
        return GameObject.Find(path).GetComponent<UnityEngine.UI.Text>().text;
    }

    private static string PointsShown
    {
        get { return Object.FindObjectOfType<WeaponPointsSystemRenderer>().Label.text; }
    }

    private static void Visit()
    {
        Tap("Beast Tree");
        EngineLoop.Run(2f);
    }

    /// <summary>Points spent on the Rage Beast, then back to the main menu.</summary>
    private static void SpendAndLeave(int points)
    {
        for (int i = 0; i < points; i++)
        {
            Tap("Rage Beast Button");
        }
        // The wait lets the taps land before Exit leaves the scene.
        EngineLoop.Run(1.5f);
        Tap("Exit");
        EngineLoop.Run(2f);
    }

    [Fact]
    public void PointsSpentStaySpentOnEveryVisitAndAfterARestartWithOneRecordANode()
    {
        Visit();
        // Ten points now and forty on a later visit add up to the node's 50, so the sum spread
        // over visits must still fill it.
        SpendAndLeave(10);
        Visit();
        Assert.Equal("10/50", TextOf("Rage Beast/Points"));
        SpendAndLeave(40);
        Restart();
        StartGame();
        EngineLoop.Run(3f);
        Tap("Start Button");
        EngineLoop.Run(2f);
        Visit();
        Assert.Equal("50/50", TextOf("Rage Beast/Points"));
        Assert.True(Shown("Damage Beast Button"));
        // There is one saved progress record for each node in the scene, so repeated visits add no
        // duplicates.
        Assert.Equal(Object.FindObjectsOfType<WeaponPointNode>().Length, BeastsDataLoader.GetBeastsProgress().Count);
    }

    [Fact]
    public void ThePointsShownFollowTheWeaponBoxsPointsAndEachPointSpent()
    {
        WeaponDataLoader.SavePurchasedWeapons(WeaponDataLoader.GetAllWeapons());
        PrefabMonoSingleton<PanelManager>.Instance.LoadPanel("Weapon Box Panel", "GUITAR");
        EngineLoop.Run(0.5f);
        Tap("Close");
        // The label must show the seeded 60 plus what one common-rarity pull adds, then one less
        // after a single tap.
        int points = 60 + WeaponPointsSystem.GetPointsFromRarety(Rarety.COMMON);
        Visit();
        EngineLoop.Run(3f);
        Assert.Equal(points.ToString(), PointsShown);
        Tap("Rage Beast Button");
        EngineLoop.Run(1.5f);
        Assert.Equal((points - 1).ToString(), PointsShown);
    }

    [Fact]
    public void ANodeOpensOnceItsParentIsFullAndTakesNoPointWhenNoneIsLeft()
    {
        Tap("Beast Tree");
        EngineLoop.Run(2f);
        WeaponPointNode[] nodes = Object.FindObjectsOfType<WeaponPointNode>();
        System.Func<string, WeaponPointNode> node = name => nodes.Single(n => n.name == name);
        string[] branch = { "Beast", "Rage Beast", "Damage Beast", "Vampire Beast" };
        Assert.Equal(new[] { 1, 50, 100, 300 }, branch.Select(n => node(n).GetTotalPoints()));
        // Only Rage Beast takes points at the start. Damage Beast and Vampire Beast wait for their
        // parent nodes to fill.
        Assert.Equal(new[] { false, true, false, false }, branch.Select(n => node(n).IsActiveNode));

        // With one point, one tap spends it, and the first-level buttons hide. The direct award
        // and spend that follow must leave the node at 1 and the points at 0, not below.
        WeaponPointsSystem.AvailablePoints = 1;
        Tap("Rage Beast Button");
        Assert.False(Shown("Rage Beast Button") || Shown("Armor Beast Button"));
        node("Rage Beast").AwardPoint();
        WeaponPointsSystem.Spend();
        Assert.Equal((1, 0), (node("Rage Beast").UserData.Points, WeaponPointsSystem.AvailablePoints));
    }
}
