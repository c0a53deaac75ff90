/*
 * OnlineTest boots the game online for a player past the tutorial. A local HttpListener answers
 * the check address, and a service-settings file points the game at it. The run waits until
 * billing is available and the start button shows, then taps through to the main menu.
 * GemStoreTests buys packs from the Gems tab through billing, while MonthlyPackTests, on the
 * offline RoundTest run, checks the monthly pack's payout and the offline refusal.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Xunit;

/// <summary>
/// The program from its start to the main menu online, for a player past the tutorial: the check
/// address answers on this machine, so the boot starts billing (the stand-in, which takes no
/// payment) and the ads. Frames run at the pace of the clock while the address answers.
/// </summary>
public abstract class OnlineTest : GameTest, IDisposable
{
    private const string Address = "http://127.0.0.1:18572/";
    private readonly HttpListener server = new HttpListener();

    protected OnlineTest()
    {
        server.Prefixes.Add(Address);
        server.Start();
        // Closing each request's response answers it with an empty reply. The catch also swallows
        // the exception GetContext throws once Close stops the listener.
        Task.Run(() =>
        {
            while (server.IsListening)
            {
                try { server.GetContext().Response.Close(); } catch (Exception) { }
            }
        });
        GameDataLoader.LoadDatabase();
        GameDataLoader.TutorialCompleted();
        File.WriteAllText(StandIns.ServiceSettings.FilePath, "{\"internetCheckUrl\": \"" + Address + "\"}");
        // Restart reloads the settings file written just above, so the game reads the local check
        // address.
        Restart();
        StartGame();
        RunUntil(() => InAppOBROTRAManager.isAvailable && Shown("Start Button"));
        Tap("Start Button");
        RunUntil(() => SceneManager.GetActiveScene().name == "Main Menu");
        EngineLoop.Run(1f);
    }

    /// <summary>
    /// OnlineTest lists IDisposable again, so the interface maps to this method. It switches
    /// billing's test success back off and closes the server before GameTest's own checks run.
    /// </summary>
    public new void Dispose()
    {
        GoogleIAB.SucceedPurchasesForTests(false);
        server.Close();
        base.Dispose();
    }

    protected static void RunUntil(Func<bool> done)
    {
        // Runs up to 1500 frames with a 2 ms sleep each, so frames keep roughly to the clock while
        // the server and billing answer.
        for (int i = 0; i < 1500 && !done(); i++)
        {
            EngineLoop.Step(EngineLoop.FrameTime);
            Thread.Sleep(2);
        }
        Assert.True(done(), "timed out");
    }

    protected static void Tap(string name)
    {
        Assert.True(Program.Tap(name), "no button " + name);
        EngineLoop.Step(EngineLoop.FrameTime);
    }

    protected static bool Shown(string name)
    {
        GameObject go = GameObject.Find(name);
        return go != null && go.activeInHierarchy;
    }

    protected static int Gems
    {
        get { return GameDataLoader.GameData.currentHardCurrency; }
    }
}

/// <summary>
/// The gem packs on the Gems tab, bought through billing.
/// </summary>
public class GemStoreTests : OnlineTest
{
    /// <summary>Taps a pack and waits for billing's answer.</summary>
    private static void Buy(HCShopItemType type)
    {
        bool answered = false;
        // One handler sits on both events, so the wait ends on either answer, success or failure.
        InAppOBROTRAManager.PurchaseDelegate answer = id => answered = true;
        InAppOBROTRAManager.Event_Purchase_Failed += answer;
        InAppOBROTRAManager.Event_Purchase_Success += answer;
        Object.FindObjectsOfType<HCShopItemRenderer>().Single(p => p.ID == type).GetComponent<Button>().Press();
        RunUntil(() => answered);
        InAppOBROTRAManager.Event_Purchase_Failed -= answer;
        InAppOBROTRAManager.Event_Purchase_Success -= answer;
        EngineLoop.Step(EngineLoop.FrameTime);
    }

    [Fact]
    public void BillingRefusesAnUnpaidPackAndOnlyAPurchaseItLetsThroughCreditsThePack()
    {
        Tap("Gems");
        HCShopItemRenderer[] packs = Object.FindObjectsOfType<HCShopItemRenderer>();
        Assert.Equal(new[] { "Pile of Gems", "Pouch of Gems", "Bag of Gems", "Box of Gems", "Chest of Gems", "Vault of Gems", "Starter Pack" }, packs.Select(p => p.ItemName.text));
        // The first pack shows 25 gems, 200 illumi and 5 energy, the same amounts credited below.
        Assert.Equal(new[] { "25", "200", "5" }, new[] { packs[0].HCAmmount.text, packs[0].SCAmmount.text, packs[0].EnergyAmmount.text });
        int energy = EnergySystemManager.Instance.CurrentUnits;

        Buy(HCShopItemType.HC_PACK_1);
        Assert.Equal(25, Gems);
        Assert.Equal(0, GameDataLoader.GameData.currentIllumi);
        // Without the test switch, billing refuses the purchase: gems stay at 25, no illumi is
        // added and no popup shows.
        Assert.False(Shown("Purchase Succeed Popup(Clone)"));

        GoogleIAB.SucceedPurchasesForTests(true);
        // Once purchases succeed, the log line names the pack, its id and its price. The pack then
        // adds 25 gems, 200 illumi and 5 energy.
        Assert.Contains(" / IAP / Pile of Gems / pack1 / 1.49", Printed(() => Buy(HCShopItemType.HC_PACK_1)));
        Assert.Equal(50, Gems);
        Assert.Equal(200, GameDataLoader.GameData.currentIllumi);
        Assert.Equal(energy + 5, EnergySystemManager.Instance.CurrentUnits);
        Assert.True(Shown("Purchase Succeed Popup(Clone)"));
        Tap("Close");

        Buy(HCShopItemType.MONTHLY);
        Assert.Equal(50, Gems);
        Tap("Collect");
        Assert.DoesNotContain(HCShopItemType.MONTHLY, Object.FindObjectsOfType<HCShopItemRenderer>().Select(p => p.ID));
        // Buying the monthly pack credits nothing at first. Collect removes it from the list and
        // pays 300 gems and 1000 illumi, with 31 days on the counter.
        Assert.Equal(350, Gems);
        Assert.Equal(1200, GameDataLoader.GameData.currentIllumi);
        Assert.Equal(31, GameDataLoader.GameData.monthlyHCCounter);

        Restart();
        Assert.Equal(350, Gems);
        // The gems and the active monthly pack are still there after a restart.
        Assert.Equal(HCShopItemType.MONTHLY, GameDataLoader.GameData.monthlyHCActive.ID);
    }
}

/// <summary>
/// Offline, for a player who bought the monthly pack two days ago: the Gems tab pays the
/// days since, and its packs cannot be bought without the internet.
/// </summary>
public class MonthlyPackTests : RoundTest
{
    protected override void BeforeStart()
    {
        // The save starts with the monthly pack active, 31 days left and the last reward two days
        // back.
        GameDataLoader.GameData.monthlyHCActive = new HCShopItemConfigData { ID = HCShopItemType.MONTHLY, ItemName = "Starter Pack", HCAmmount = 300, SCAmmount = 1000 };
        GameDataLoader.GameData.monthlyHCCounter = 31;
        GameDataLoader.GameData.lastMonthlyHCAwarded = DateTime.UtcNow.AddDays(-2);
        GameDataLoader.GameDataSave();
    }

    [Fact]
    public void TheMonthlyPackPaysTheDaysSinceItsLastRewardAndOfflineAPackAnswersWithTheInternetError()
    {
        Tap("Gems");
        EngineLoop.Run(1.5f);
        Tap("Collect");
        Assert.DoesNotContain(HCShopItemType.MONTHLY, Object.FindObjectsOfType<HCShopItemRenderer>().Select(p => p.ID));
        Assert.Equal(325, GameDataLoader.GameData.currentHardCurrency);
        Assert.Equal(1000, GameDataLoader.GameData.currentIllumi);
        // Collect pays for the two days since the last reward, so the counter drops from 31 to 29
        // and the reward date moves to today.
        Assert.Equal(29, GameDataLoader.GameData.monthlyHCCounter);
        Assert.Equal(DateTime.UtcNow.Date, GameDataLoader.GameData.lastMonthlyHCAwarded.Date);
        Assert.Null(GameObject.Find("MonthlyHC(Clone)"));

        Object.FindObjectsOfType<HCShopItemRenderer>().First().GetComponent<Button>().Press();
        EngineLoop.Run(0.5f);
        Assert.NotNull(GameObject.Find("Internet Error Popup(Clone)"));
        // Offline, pressing a pack shows the internet error and leaves gems at 325.
        Assert.Equal(325, GameDataLoader.GameData.currentHardCurrency);

        Restart();
        // The counter of 29 was saved and survives the restart.
        Assert.Equal(29, GameDataLoader.GameData.monthlyHCCounter);
    }
}
