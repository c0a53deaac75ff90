using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 22 and 24 online: the Facebook login that keeps the save in the cloud and offers it back,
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
        Task.Run(() =>
        {
            while (server.IsListening)
            {
                try { server.GetContext().Response.Close(); } catch (Exception) { return; }
            }
        });
    }

    protected override void Close()
    {
        server.Close();
    }

    private static void Settings(string json)
    {
        File.WriteAllText(StandIns.ServiceSettings.FilePath, json);
        StandIns.ServiceSettings.Reload();
    }

    /// <summary>Runs frames, with the clock going on for the requests, until the object is shown.</summary>
    private static void RunUntilShown(string name)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (GameObject.Find(name) == null)
        {
            Assert.True(clock.Elapsed.TotalSeconds < 10, "never shown: " + name);
            EngineLoop.Step(0.05f);
            System.Threading.Thread.Sleep(2);
        }
        EngineLoop.Run(0.5f);
    }

    [Fact]
    public void ANewerVersionOnTheServerAsksForTheUpdate()
    {
        Settings("{\"internetCheckUrl\": \"" + Address + "\", \"config\": {\"version_code\": 99}}");
        StartGame();

        RunUntilShown("Force Update Popup(Clone)");
        Assert.True(Program.Tap("Update"));
    }

    [Fact]
    public void FacebookLoginKeepsTheSaveOnlineAndALaterLoginOffersItBack()
    {
        Settings("{\"internetCheckUrl\": \"" + Address + "\", \"account\": {\"id\": \"7\", \"name\": \"Sam Example\", \"firstName\": \"Sam\"}}");
        GameDataLoader.LoadDatabase();
        GameDataLoader.TutorialCompleted();
        GameDataLoader.IllumiTopUp(500);
        Restart();
        StartGame();
        RunUntilShown("Facebook Popup(Clone)");
        Program.Tap("Connect");
        string saves = Path.Combine(Application.persistentDataPath, "parse", "UserSaves");
        for (int i = 0; i < 200 && !Directory.Exists(saves); i++) EngineLoop.Step(0.05f);
        Assert.Single(Directory.GetFiles(saves));

        int illumi = GameDataLoader.GameData.currentIllumi;
        GameDataLoader.GameData.currentIllumi = 0;
        GameDataLoader.GameDataSave();
        Restart();
        StartGame();
        EngineLoop.Run(3f);
        Program.Tap("Start Button");
        EngineLoop.Run(2f);
        Program.Tap("Settings");
        Program.Tap("Facebook Button");
        RunUntilShown("Overwrite Data PopUp(Clone)");
        Program.Tap("Load");
        EngineLoop.Run(1f);
        Assert.Equal(illumi, GameDataLoader.GameData.currentIllumi);
    }
}
