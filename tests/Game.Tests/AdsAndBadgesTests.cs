/*
 * Drives the main menu through its mission cards, tab badges and taps, and checks rewarded-ad
 * caps, the ad_watcher push tag, badge counts and the analytics lines printed. Every test class
 * derives from MenuMissionsTest, which finds cards and shown objects and reopens the program on
 * the same save. Some classes override BeforeStart to write config, a cap or currency first. After
 * a press the tests run the engine loop for a while so its effect lands before they assert.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// In the main menu: a rewarded ad zone's daily cap (the remote config's, kept from an
/// earlier run, then what is left of it in the save), the push tag of the ads watched, and the
/// badges on the tabs.
/// </summary>
public abstract class MenuMissionsTest : RoundTest
{
    /// <summary>
    /// Sorted by descending anchored y, so index 0 is the topmost card and later indexes go down
    /// the list.
    /// </summary>
    protected static UIMission[] Cards
    {
        get { return UnityEngine.Object.FindObjectsOfType<UIMission>().OrderByDescending(c => c.rectTrans.anchoredPosition.y).ToArray(); }
    }

    /// <summary>
    /// False both when nothing has that name and when the object exists but an ancestor or itself
    /// is inactive.
    /// </summary>
    protected static bool Shown(string name)
    {
        GameObject go = GameObject.Find(name);
        return go != null && go.activeInHierarchy;
    }

    /// <summary>A new run of the program, on the same save, to the main menu.</summary>
    protected static void Reopen()
    {
        // The two three-second runs let the start screen and then the menu build before Cards or
        // the zones are read.
        Restart();
        StartGame();
        EngineLoop.Run(3f);
        Tap("Start Button");
        EngineLoop.Run(3f);
    }
}

public class AdCapTests : MenuMissionsTest
{
    protected override void BeforeStart()
    {
        // The skip zone's cap of 2 is written into the saved config so the run started afterwards
        // reads it.
        ConfigurationLoader.Configuration.skip_mission_rewarded = 2;
        MobileSaveLoadManager.SaveData<GameConfiguration>(FileNames.Configuration, ConfigurationLoader.Configuration);
        // A continue was watched earlier today.
        GameDataLoader.SaveAdCap("continue_rewarded", 4);
    }

    [Fact]
    public void TheSkipAdZoneRefusesAfterItsDailyCapAlsoAfterARestartAndAllowsAgainTheNextDay()
    {
        // Each zone reads its own cap: the daily bonus keeps the config's.
        Assert.Equal(4, AdsConfig.continueAdzone.dailyCap);
        Assert.Equal(ConfigurationLoader.Configuration.daily_bonus_rewarded, AdsConfig.dailyBonusAdzone.dailyCap);
        EngineLoop.Run(1f);
        // Two presses, on cards 1 and 2, use both watches the skip zone allows; after them every
        // card hides its video button and the tag counts two ads.
        Cards[1].watchVideo.GetComponent<Button>().Press();
        EngineLoop.Run(1f);
        Assert.True(Cards[2].watchVideo.activeSelf);
        Cards[2].watchVideo.GetComponent<Button>().Press();
        EngineLoop.Run(1f);
        Assert.True(Cards.All(c => !c.watchVideo.activeSelf));
        Dictionary<string, object> tags = null;
        OneSignal.GetTags(t => tags = t);
        Assert.Equal("2", tags["ad_watcher"]);

        // With the cap reached, showAd calls OnCapReached and never the reward callback.
        bool rewarded = false, refused = false;
        AdsConfig.skipMissionAdzone.OnCapReached = () => refused = true;
        AdsConfig.skipMissionAdzone.showAd(() => rewarded = true);
        Assert.True(refused && !rewarded);

        Reopen();
        Assert.False(AdsConfig.skipMissionAdzone.IsAvailable);
        Assert.True(Cards.All(c => !c.watchVideo.activeSelf));

        // The save's last day played becomes yesterday: the caps start again.
        GameData save = GameDataLoader.GameData;
        // Moving the last day played back one day makes the next run count as a new day, so the
        // caps are set again.
        save.lastLoggedInDay = DateTime.UtcNow.AddDays(-1);
        MobileSaveLoadManager.SaveData<GameData>(FileNames.GameData, save);
        Reopen();
        Assert.Equal(2, AdsConfig.skipMissionAdzone.dailyCap);
        // Each card offers its video exactly when its mission is not completed.
        Assert.True(Cards.All(c => c.watchVideo.activeSelf != c.Mission.completed));
        Cards[2].watchVideo.GetComponent<Button>().Press();
        EngineLoop.Run(1f);
        OneSignal.GetTags(t => tags = t);
        // The tag keeps counting across days: 2 before, 3 after one more watch.
        Assert.Equal("3", tags["ad_watcher"]);
    }
}

public class BadgeTests : MenuMissionsTest
{
    private const string FightBadge = "Tab Bar/Fight/Badge";

    [Fact]
    public void AMissionDoneShowsOnTheFightTabsBadgeUntilItIsClaimed()
    {
        EngineLoop.Run(1f);
        Assert.False(Shown(FightBadge));
        // "Watch a video" is done once its video has been watched.
        Cards[0].watchVideo.GetComponent<Button>().Press();
        // The mission is not completed at the press itself, only after the engine runs.
        Assert.False(Cards[0].Mission.completed);
        EngineLoop.Run(1f);
        Assert.Equal("1 / 1", Cards[0].remaining.text);
        Assert.True(Cards[0].Mission.completed);

        // Back in the menu from a round.
        EnterRound();
        Tap("Pause");
        Tap("Home");
        EngineLoop.Run(2f);
        Assert.True(Shown(FightBadge));
        Assert.Equal("1", GameObject.Find(FightBadge + "/Count").GetComponent<Text>().text);
        Cards[0].claimVideo.GetComponent<Button>().Press();
        // Claiming hides the badge at once, with no engine run between.
        Assert.False(Shown(FightBadge));
    }
}

public class AdEventTests : MenuMissionsTest
{
    [Fact]
    public void ARewardedAdLogsItsSuccessOnceAndTheFightInterstitialLogsItsAction()
    {
        EngineLoop.Run(1f);
        string output = Printed(() =>
        {
            Cards[1].watchVideo.GetComponent<Button>().Press();
            EngineLoop.Run(1f);
            EnterRound();
        });
        // Two ad flows happen here, yet exactly one printed line holds _ad_success.
        Assert.Single(output.Split('\n'), l => l.Contains("_ad_success"));
        Assert.Contains("wep_slot_unlock_mm / weapon_select_fight_int_ad / round#1", output);
    }
}

public class BadgeCountTests : MenuMissionsTest
{
    protected override void BeforeStart()
    {
        // Currency added before the start, so the menu opens with something waiting on the Gems
        // tab.
        GameDataLoader.IllumiTopUp(2000);
    }

    private static string Badge(string tab)
    {
        // An empty string stands for a hidden badge, as asserted at the end.
        return Shown("Tab Bar/" + tab + "/Badge") ? GameObject.Find("Tab Bar/" + tab + "/Badge/Count").GetComponent<Text>().text : "";
    }

    [Fact]
    public void ABadgeCountsWhatIsWaitingNow()
    {
        Assert.Equal("2", Badge("Gems"));
        Tap("Gems");
        Tap("Free Illumi Deal(Clone)");
        Assert.Equal("1", Badge("Gems"));

        Tap("Weapons");
        Assert.Equal("1", Badge("Weapons"));
        Tap("Weapon Box");
        Tap("Close");
        // After one box is opened the badge still shows 1; only the second opening clears it.
        Assert.Equal("1", Badge("Weapons"));
        Tap("Weapon Box");
        Tap("Close");
        Assert.Equal("", Badge("Weapons"));
    }
}

public class ScreenLogTests : MenuMissionsTest
{
    [Fact]
    public void TheMenuTabsAndPanelsLogTheirScreensAndTheirEventsCarryThem()
    {
        string output = Printed(() =>
        {
            Tap("Weapons");
            Tap("Weapon Shop");
        });
        // Substring(12) drops the 11 characters of "[Analytics]" plus the following space.
        Assert.Equal(new[] { "screen weapons_tab_mm", "event weapons_tab_mm / weapons_shop / - / 1", "screen weapons_shop_mm" },
            output.Split('\n').Where(l => l.StartsWith("[Analytics]")).Select(l => l.Substring(12).Trim()));
    }
}
