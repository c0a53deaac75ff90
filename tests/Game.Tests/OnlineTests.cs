/*
 * Boots the game against an HttpListener on the loopback address, so the internet check, the
 * remote configuration, geolocation and the Facebook account behave as the service settings file
 * says. Each test writes that file with Settings before StartGame. It then steps frames with its
 * own real-time RunUntil until a popup or button appears or a file is written under
 * persistentDataPath/parse. The listener serves for the test's life on a background task, and
 * Close stops it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>
/// Online: the Facebook login that keeps the save in the cloud and offers it back,
/// and the forced update, with the game online through a check address on this machine.
/// </summary>
public class OnlineTests : GameTest
{
    private const string Address = "http://127.0.0.1:18572/";
    private readonly HttpListener server = new HttpListener();

    public OnlineTests()
    {
        server.Prefixes.Add(Address);
        server.Start();
        // The loop answers one request at a time. GetContext blocks until a request arrives, and
        // once Close stops the listener it throws, so the catch ends the task.
        Task.Run(() =>
        {
            while (server.IsListening)
            {
                try
                {
                    HttpListenerContext context = server.GetContext();
                    // The geolocation service's answer, for the host mapped to this address.
                    if (context.Request.Url.AbsolutePath == "/json/")
                    {
                        byte[] body = System.Text.Encoding.UTF8.GetBytes("{\"ip\": \"10.0.0.7\", \"country_name\": \"Portugal\", \"longitude\": -9.1, \"latitude\": 38.7}");
                        context.Response.OutputStream.Write(body, 0, body.Length);
                    }
                    // Every other path, the internet check at the root included, gets an empty
                    // response with the listener's default status.
                    context.Response.Close();
                }
                catch (Exception) { return; }
            }
        });
    }

    protected override void Close()
    {
        server.Close();
    }

    private static void Settings(string json)
    {
        // The file is rewritten whole and reloaded at once, so a later StartGame or login reads
        // these values.
        File.WriteAllText(StandIns.ServiceSettings.FilePath, json);
        StandIns.ServiceSettings.Reload();
    }

    /// <summary>Runs frames, with the clock going on for the requests, until the condition holds.</summary>
    private static void RunUntil(Func<bool> condition)
    {
        // Uses a Stopwatch rather than frame time, because the requests finish on the listener's
        // thread by the wall clock; the limit is ten seconds of real time.
        Stopwatch clock = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(clock.Elapsed.TotalSeconds < 10, "timed out");
            EngineLoop.Step(0.05f);
            // A short sleep each frame gives the listener and the pending request time to
            // progress.
            System.Threading.Thread.Sleep(2);
        }
    }

    private static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    [Fact]
    public void ANewerVersionOnTheServerAsksForTheUpdateAndLetsThePlayerNoFurther()
    {
        // The test expects this remote version_code to trigger the forced update.
        Settings("{\"internetCheckUrl\": \"" + Address + "\", \"config\": {\"version_code\": 25}}");
        // The database is loaded and the tutorial marked done before the Restart, so the next run
        // starts as a player past the tutorial.
        GameDataLoader.LoadDatabase();
        GameDataLoader.TutorialCompleted();
        Restart();
        StartGame();

        RunUntil(() => Shown("Force Update Popup(Clone)"));
        EngineLoop.Run(3f);
        Assert.False(Shown("Facebook Popup(Clone)"));
        // Program.Tap returns false here because the start button can't be tapped while the update
        // popup stands, and three more seconds leave the title screen in place.
        Assert.False(Program.Tap("Start Button"));
        EngineLoop.Run(3f);
        Assert.Equal("Title Screen", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.True(Program.Tap("Update"));
    }

    [Fact]
    public void AFractionalConfigValueLoadsAndTheBootGoesOn()
    {
        // A fractional value must load into its float field without halting the boot, next to an
        // integer one.
        Settings("{\"internetCheckUrl\": \"" + Address + "\", \"config\": {\"gold_weapon_win_percentage_per_card\": 2.5, \"round_complete_illumi_reward\": 70}}");
        StartGame();

        RunUntil(() => Shown("Start Button"));
        Assert.Equal(2.5f, ConfigurationLoader.Configuration.gold_weapon_win_percentage_per_card);
        Assert.Equal(70, ConfigurationLoader.Configuration.round_complete_illumi_reward);
    }

    [Fact]
    public void AGeolocationAnsweredOnThisMachineLetsTheBootSubmitTheInitialData()
    {
        // The hosts entry sends the geolocation host's requests to this listener, whose /json/
        // answer supplies the country.
        Settings("{\"internetCheckUrl\": \"" + Address + "\", \"hosts\": {\"freegeoip.net\": \"127.0.0.1:18572\"}}");
        StartGame();

        string rows = Path.Combine(Application.persistentDataPath, "parse", "MonetizationAnalytics");
        // The boot's submitted data lands as files in this folder, and the first one must carry
        // the country from the answer.
        RunUntil(() => Directory.Exists(rows) && Directory.GetFiles(rows).Length > 0);
        Assert.Equal("Portugal", GeoLocation.Instance.GeoData.country);
        Assert.Contains("\"Country\":\"Portugal\"", File.ReadAllText(Directory.GetFiles(rows)[0]));
    }

    [Fact]
    public void FacebookLoginKeepsTheSaveOnlineAndALaterLoginOffersItBack()
    {
        Settings("{\"internetCheckUrl\": \"" + Address + "\", \"account\": {\"id\": \"7\", \"name\": \"Sam Example\", \"firstName\": \"Sam\"}}");
        GameDataLoader.LoadDatabase();
        GameDataLoader.TutorialCompleted();
        // 500 illumi are added before the login, so the online save holds a known, non-zero
        // balance.
        GameDataLoader.IllumiTopUp(500);
        Restart();
        StartGame();
        RunUntil(() => Shown("Facebook Popup(Clone)"));
        EngineLoop.Run(0.5f);
        Program.Tap("Connect");
        string saves = Path.Combine(Application.persistentDataPath, "parse", "UserSaves");
        // Waits until the save folder exists and the popup has closed, then expects exactly one
        // save file.
        RunUntil(() => Directory.Exists(saves) && !Shown("Facebook Popup(Clone)"));
        Assert.Single(Directory.GetFiles(saves));

        int illumi = GameDataLoader.GameData.currentIllumi;
        // The local balance is zeroed and saved, so only a load of the online save can bring the
        // recorded value back.
        GameDataLoader.GameData.currentIllumi = 0;
        GameDataLoader.GameDataSave();
        Restart();
        StartGame();
        RunUntil(() => Shown("Start Button"));
        Program.Tap("Start Button");
        RunUntil(() => Shown("Settings"));
        Program.Tap("Settings");
        Program.Tap("Facebook Button");
        // Logging in again from Settings finds the online save and offers it over the local one.
        RunUntil(() => Shown("Overwrite Data PopUp(Clone)"));
        EngineLoop.Run(0.5f);
        Program.Tap("Load");
        EngineLoop.Run(1f);
        // Load replaces the local data with the online save, restoring the balance recorded after
        // the first login.
        Assert.Equal(illumi, GameDataLoader.GameData.currentIllumi);
    }
}
