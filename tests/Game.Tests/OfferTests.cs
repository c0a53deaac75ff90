/*
 * Exercises the Gems tab's deals twice. Online, through OnlineTest, the free illumi and the
 * watched video each pay 100 once and then wait six hours. Offline, through RoundTest, the video
 * deal fails with an internet error and the page deals pay only when the app regains focus. Both
 * classes read the balance and the next-claim times from GameDataLoader.GameData, and each ends
 * with a Restart to check what the save keeps.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Online: the offers on the Gems tab, the free currency on its timer and a video watched
/// through the ad stand-in.
/// </summary>
public class OfferTests : OnlineTest
{
    private static int Illumi
    {
        get { return GameDataLoader.GameData.currentIllumi; }
    }

    [Fact]
    public void TheFreeCurrencyIsClaimedOnceAPeriodAndAWatchedVideoPaysItsReward()
    {
        Tap("Gems");
        // The deals are expected in this exact order, as FindObjectsOfType returns them.
        Assert.Equal(new[] { "Watch Video Deal(Clone)", "Free Illumi Deal(Clone)", "Facebook Deal(Clone)", "Twitter Deal(Clone)", "Custom Deal(Clone)" },
            Object.FindObjectsOfType<UIDeal>().Select(d => d.name));

        Tap("Free Illumi Deal(Clone)");
        Assert.Equal(100, Illumi);
        Assert.True(Shown("Free Illumi Deal(Clone)/Timer"));
        Assert.False(Shown("Free Illumi Deal(Clone)/Claim"));
        // The next free claim is due six hours on; the 5.9 lower bound leaves room for the time
        // that has passed since the tap.
        Assert.InRange(GameDataLoader.GameData.freeIllumiDateTime, DateTime.UtcNow.AddHours(5.9), DateTime.UtcNow.AddHours(6));
        // A second tap while the timer runs pays nothing.
        Tap("Free Illumi Deal(Clone)");
        Assert.Equal(100, Illumi);

        Tap("Watch Video Deal(Clone)");
        // The video pays through the ad flow over several frames, so the test waits for the
        // balance to reach 200, which is 100 on top of the free claim.
        RunUntil(() => Illumi == 200);
        Assert.True(Shown("Watch Video Deal(Clone)/Timer"));
        Assert.InRange(GameDataLoader.GameData.watch_video_wait_time, DateTime.UtcNow.AddHours(5.9), DateTime.UtcNow.AddHours(6));
        // Tapping the video deal during its wait pays nothing, even after a second of frames.
        Tap("Watch Video Deal(Clone)");
        EngineLoop.Run(1f);
        Assert.Equal(200, Illumi);

        Restart();
        Assert.Equal(200, Illumi);
        // The claim time was saved, so after the restart it still lies ahead.
        Assert.True(GameDataLoader.GameData.freeIllumiDateTime > DateTime.UtcNow);
    }
}

/// <summary>
/// Offline: the video offer needs the internet, the page offers pay when the player comes
/// back from the page, the custom offer opens its link and the free currency comes back after its
/// wait, the configured one (kept from an earlier run).
/// </summary>
public class OfflineOfferTests : RoundTest
{
    protected override void BeforeStart()
    {
        // These steps run before the boot. The top-up puts the free deal on its timer, as the Gems
        // tab then shows. The one-hour frequency is saved to the configuration file so that the
        // boot loads it.
        GameDataLoader.TopUpFreeIllumiDeal();
        ConfigurationLoader.Configuration.mega_deal_free_currency_frequency_hours = 1;
        MobileSaveLoadManager.SaveData<GameConfiguration>(FileNames.Configuration, ConfigurationLoader.Configuration);
    }

    [Fact]
    public void OfflineTheVideoIsNotShownThePageOffersPayOnReturnAndTheFreeCurrencyComesBackAfterItsWait()
    {
        Tap("Gems");
        Assert.True(GameObject.Find("Free Illumi Deal(Clone)/Timer").activeInHierarchy);
        DateTime videoWait = GameDataLoader.GameData.watch_video_wait_time;
        // Offline, the video tap only raises the internet error popup: the balance gets no illumi
        // and the wait time stays unchanged.
        Tap("Watch Video Deal(Clone)");
        Assert.NotNull(GameObject.Find("Internet Error Popup(Clone)"));
        Assert.Equal(0, GameDataLoader.GameData.currentIllumi);
        Assert.Equal(videoWait, GameDataLoader.GameData.watch_video_wait_time);
        Tap("Close");

        // Printed captures what the two taps write; each page opened shows up as an OpenURL line.
        string output = Printed(() =>
        {
            Tap("Facebook Deal(Clone)");
            Tap("Custom Deal(Clone)");
        });
        Assert.Contains("OpenURL https://www.facebook.com/ExampleGamePage", output);
        Assert.Contains("OpenURL " + ConfigurationLoader.Configuration.mega_deal_link_3, output);
        Assert.Equal(0, GameDataLoader.GameData.currentIllumi);
        // The balance is still 0 after the links open, and two returns of focus bring it to 100.
        EngineLoop.SendApplicationMessage("OnApplicationFocus", true);
        EngineLoop.SendApplicationMessage("OnApplicationFocus", true);
        Assert.Equal(100, GameDataLoader.GameData.currentIllumi);
        EngineLoop.Run(2f);
        // Two seconds later the Facebook deal is gone from the tab.
        Assert.Null(GameObject.Find("Facebook Deal(Clone)"));

        // Setting the next claim time to now makes the free deal due. Leaving for Fight and coming
        // back rebuilds the tab, so it shows Claim.
        GameDataLoader.GameData.freeIllumiDateTime = DateTime.UtcNow;
        Tap("Fight");
        Tap("Gems");
        Assert.True(GameObject.Find("Free Illumi Deal(Clone)/Claim").activeInHierarchy);
        Tap("Free Illumi Deal(Clone)");
        Assert.Equal(200, GameDataLoader.GameData.currentIllumi);
        // The new wait follows the configured one hour, not six.
        Assert.InRange(GameDataLoader.GameData.freeIllumiDateTime, DateTime.UtcNow.AddHours(0.9), DateTime.UtcNow.AddHours(1));

        Restart();
        // The like is kept in the save across the restart.
        Assert.True(GameDataLoader.GameData.facebookLiked);
    }
}
