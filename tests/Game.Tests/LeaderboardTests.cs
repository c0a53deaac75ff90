/*
 * Checks the arena and round-end leaderboards against the Parse store that acts as the game
 * server, with account 1001 signed in from the arena panel. The constructor picks a free loopback
 * port for an HttpListener and writes service settings naming it as the internet check address, so
 * Online(true) and Online(false) decide whether the game finds itself connected. Board seeds rows
 * on a level's Leaderboard relation and ServerBoard reads them back best first. RunReal steps
 * frames while sleeping so the listener's answers arrive between frames; each test seeds, goes
 * online, signs in, plays, then compares panels with the server.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using LorbeNia;
using NormenoFacebook;
using Parse;
using UnityEngine;
using Xunit;

/// <summary>
/// The arena and round-end leaderboards and the offline score queue, with the
/// local account Sam (1001, friend of Alex, 1002) signed in through the arena panel. The game server
/// is the Parse stand-in's store, with the level rows it starts with and the scores a test puts on
/// them; the address InternetCheck asks is answered on this machine while the test keeps it up.
/// </summary>
public class LeaderboardTests : ArenaTest, IDisposable
{
    private readonly HttpListener checkServer = new HttpListener();

    public LeaderboardTests()
    {
        // Port 0 lets the system choose a free port; only its number is kept before the probe
        // stops.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        checkServer.Prefixes.Add(url);
        // Written once the program runs, so its boot stays offline (and asks no outside address).
        File.WriteAllText(StandIns.ServiceSettings.FilePath, "{\"account\": {\"id\": \"1001\", \"name\": \"Sam Example\", \"firstName\": \"Sam\"}, "
            + "\"friends\": [{\"id\": \"1002\", \"name\": \"Alex\"}], \"internetCheckUrl\": \"" + url + "\"}");
        // Reload after writing so the account, its friend and the check address are read from the
        // new file.
        StandIns.ServiceSettings.Reload();
    }

    /// <summary>
    /// Declared new, it hides the base Dispose; base.Dispose runs last, after the session is logged
    /// out and the listener closed.
    /// </summary>
    public new void Dispose()
    {
        // The sign-in stand-in's session outlives a run, unlike the game's own state.
        FacebookManager.LogOut();
        checkServer.Close();
        base.Dispose();
    }

    private void Online(bool up)
    {
        // Offline only stops the listener, so requests to the check address get no answer from it.
        if (!up)
        {
            checkServer.Stop();
            return;
        }
        checkServer.Start();
        // Answers each request with an empty response until the listener stops, when
        // GetContextAsync throws and the loop ends quietly; the task is never awaited.
        Task.Run(async () =>
        {
            try
            {
                while (true) (await checkServer.GetContextAsync()).Response.Close();
            }
            catch (Exception)
            {
            }
        });
    }

    /// <summary>Runs frames at the pace of the clock, for the answers of the check address.</summary>
    private static void RunReal(Func<bool> done, float seconds = 2f)
    {
        // With the default 2 seconds this is at most 200 frames, each followed by 10 ms of real
        // sleep, ending early once done() holds.
        for (int i = 0; i < seconds * 100 && !done(); i++)
        {
            EngineLoop.Step(EngineLoop.FrameTime);
            Thread.Sleep(10);
        }
    }

    private static void Done(Task task)
    {
        // Steps the engine for up to a second while the Parse task runs; reading Result afterwards
        // blocks if it has still not finished.
        RunUntil(() => task.IsCompleted, 1f);
    }

    /// <summary>The level's row on the server, one of those the server starts with.</summary>
    private static ParseObject Level(string level)
    {
        // Single throws unless exactly one Levels row has this name, so every level a test uses
        // must already exist once on the server.
        Task<System.Collections.Generic.IEnumerable<ParseObject>> levels = ParseObject.GetQuery("Levels").WhereEqualTo("Name", level).FindAsync();
        Done(levels);
        return levels.Result.Single();
    }

    /// <summary>Rows on a level's board on the server: (name, score, Facebook id, the ids that see it as a friend's).</summary>
    private static void Board(string level, params (string name, int score, string id, string[] friends)[] rows)
    {
        // Each row is saved before it joins the relation, then the level row is saved once to
        // store the new members.
        ParseObject levelRow = Level(level);
        ParseRelation<ParseObject> board = levelRow.GetRelation<ParseObject>("Leaderboard");
        foreach (var r in rows)
        {
            ParseObject row = new ParseObject("Leaderboard");
            row["UserID"] = r.name;
            row["Score"] = r.score;
            row["FacebookID"] = r.id;
            row["RoundName"] = level;
            // Stored as a list; the queued-score test later reads it back as a sequence of objects
            // and looks for 1002.
            row["FacebookFriends"] = r.friends.ToList();
            Done(row.SaveAsync());
            board.Add(row);
        }
        Done(levelRow.SaveAsync());
    }

    /// <summary>The rows of the level's board on the server, best first, as (name, score).</summary>
    private static (string, int)[] ServerBoard(string level)
    {
        // Sorted by Score descending by the query itself, so the returned array is best first.
        var rows = Level(level).GetRelation<ParseObject>("Leaderboard").Query.OrderByDescending("Score").FindAsync();
        Done(rows);
        return rows.Result.Select(r => (r.Get<string>("UserID"), r.Get<int>("Score"))).ToArray();
    }

    private static string[] Rows(LeaderBoard board)
    {
        // Each shown entry becomes its name text, a space, then its score text, for example "Zed
        // 900".
        return board.leaderboardEntries.Select(e => e.entryName.text + " " + e.entryScore.text).ToArray();
    }

    private void SignInOnTheArenaPanel()
    {
        // Waits in real time up to two seconds for the login, then runs half a second of frames.
        Tap("SLAUGHTERHOUSE");
        Tap("Facebook");
        RunReal(() => FacebookManager.IsLoggedIn);
        EngineLoop.Run(0.5f);
    }

    private void WinTheRound()
    {
        EnterRound();
        // The round is won once every enemy has died; Next leaves the level-complete panel.
        Fight(() => GameSceneManager.GameState == RoundState.ALL_ENEMIES_DIED, 60f);
        RunUntil(() => Find<LevelCompletePanel>() != null, 5f);
        Tap("Next");
    }

    [Fact]
    public void SigningInOnTheArenaPanelFillsTheGlobalBoardToItsLimitTheFriendsBoardAndTheOwnRank()
    {
        // Four rows: the global board expects the best three (900, 700, 500), the friends board
        // keeps the two rows whose friend lists hold 1001, and the own 700 ranks #2.
        Board("SlaughterHouse", ("Zed", 900, "9", new[] { "9" }), ("Alex", 500, "1002", new[] { "1001", "1002" }),
            ("Sam", 700, "1001", new[] { "1002", "1001" }), ("Kim", 300, "8", new[] { "8" }));
        Online(true);
        SignInOnTheArenaPanel();

        Slaughterhouse panel = Find<Slaughterhouse>();
        Assert.Equal(new[] { "Zed 900", "Sam 700", "Alex 500" }, Rows(panel.globalLeaderBoard));
        Assert.Equal(new[] { "Sam 700", "Alex 500" }, Rows(panel.friendsLeaderboard));
        Assert.Equal(("700", "#2"), (panel.playerHighScore.playerScore.text, panel.playerHighScore.playerPosition.text));
        Assert.False(panel.facebookButton.gameObject.activeSelf);
        Assert.True(panel.inviteButton.gameObject.activeSelf);
    }

    [Fact]
    public void AnArenaRunsScoreBecomesTheArenaHighScoreAndGoesOnTheArenaBoards()
    {
        // The seeded 900000 keeps the new arena score second on both boards whatever the run
        // earns.
        Board("SlaughterHouse", ("Zed", 900000, "9", new[] { "9" }));
        Online(true);
        SignInOnTheArenaPanel();
        Tap("Play");
        EngineLoop.Run(0.5f);
        Tap("Fight");
        EngineLoop.Run(1f);
        // A condition that is never true makes this fight the full 10 seconds.
        Fight(() => false, 10f);
        int score = 0;
        // Keeps the largest score read on any frame, and waits up to 90 seconds for a positive
        // score and the game-over panel.
        RunUntil(() => (score = Math.Max(score, UIGamePlay.Instance.GetScore())) > 0 && Find<UIGameOver>() != null, 90f);
        Assert.Equal(score, GameDataLoader.GameData.arenaScore);
        Tap("Home");
        EngineLoop.Run(1f);

        Tap("SLAUGHTERHOUSE");
        // The board is polled until the new row joins the seeded one.
        RunReal(() => ServerBoard("SlaughterHouse").Length == 2);
        Slaughterhouse panel = Find<Slaughterhouse>();
        Assert.Equal(score.ToString(), panel.playerHighScore.playerScore.text);
        Assert.Equal(new[] { "Zed 900000", "Sam " + score }, Rows(panel.globalLeaderBoard));
        Assert.Equal(new[] { ("Zed", 900000), ("Sam", score) }, ServerBoard("SlaughterHouse"));
    }

    [Fact]
    public void TheRoundEndSubmitsASignedInPlayersScoreAndShowsItAmongFriends()
    {
        // The 90000 row lists 1001 as a friend and the 900 row does not, so only the former
        // appears beside the player on the round end.
        Board(Round, ("Zed", 900, "9", new[] { "9" }), ("Alex", 90000, "1002", new[] { "1001", "1002" }));
        Online(true);
        SignInOnTheArenaPanel();
        Tap("Close");
        WinTheRound();
        // Three rows means the round's score joined the two seeded ones.
        RunReal(() => ServerBoard(Round).Length == 3);

        int score = UIGamePlay.Instance.GetScore();
        UIRoundEnd end = Find<UIRoundEnd>();
        Assert.Equal(score.ToString(), end.score.text);
        // Two spaces between the round's name and COMPLETE are expected exactly.
        Assert.Equal("Lab Round 1  COMPLETE", end.titleComponent.text);
        Assert.Equal(new[] { "Alex", "Sam" }, Find<UITopPlayers>().topEntries.Where(e => e.gameObject.activeSelf).Select(e => e.entryName.text));
        Assert.Equal(new[] { ("Alex", 90000), ("Zed", 900), ("Sam", score) }, ServerBoard(Round));
    }

    [Fact]
    public void OfflineScoresAreQueuedAndTheNextSignInSubmitsEachOnceInTurnWithFriends()
    {
        // Lab_Round_2 already holds 5000 for this account, above the 100 queued there later.
        Board(Round, ("Zed", 900, "9", new[] { "9" }));
        Board("Lab_Round_2", ("Sam", 5000, "1001", new[] { "1001" }));
        Online(true);
        SignInOnTheArenaPanel();
        Tap("Close");
        // Offline after sign-in, the round-end score is expected in the local queue, not on the
        // server.
        Online(false);
        WinTheRound();
        int score = UIGamePlay.Instance.GetScore();
        RunReal(() => LeaderboardTempSaveDataLoader.LoadAndSubmit().Count > 0);
        LeaderboardFBEntry queued = LeaderboardTempSaveDataLoader.LoadAndSubmit().Single();
        Assert.Equal(("Sam", score, "1001", Round), (queued.Name, queued.Score, queued.FacebookID, queued.Scene));
        // Still only the seeded row: nothing reached the server while offline.
        Assert.Single(ServerBoard(Round));
        // An earlier, lower score of the same round, and one that the server already beats.
        LeaderboardTempSaveDataLoader.SaveLocally(new LeaderboardFBEntry("Sam", 1, "1001", Round));
        // The queue now holds three entries: the won score and 1 for this round, and 100 for
        // Lab_Round_2.
        LeaderboardTempSaveDataLoader.SaveLocally(new LeaderboardFBEntry("Sam", 100, "1001", "Lab_Round_2"));

        // The next start online submits the queue once the player has signed in.
        Online(true);
        // Boots again online with the saved queue; passing the title and waiting two seconds must
        // submit nothing before sign-in.
        Restart();
        StartGame();
        RunReal(() => GameObject.Find("Start Button") != null, 10f);
        Tap("Start Button");
        RunReal(() => false);
        Assert.Single(ServerBoard(Round));
        SignInOnTheArenaPanel();
        // After sign-in the queue must empty; this round keeps only the best queued score, the 1
        // is dropped, and Lab_Round_2 keeps 5000.
        RunReal(() => LeaderboardTempSaveDataLoader.LoadAndSubmit().Count == 0);
        Assert.Empty(LeaderboardTempSaveDataLoader.LoadAndSubmit());
        Assert.Equal(new[] { ("Zed", 900), ("Sam", score) }, ServerBoard(Round));
        Assert.Equal(new[] { ("Sam", 5000) }, ServerBoard("Lab_Round_2"));
        var rows = ParseObject.GetQuery("Leaderboard").WhereEqualTo("FacebookID", "1001").FindAsync();
        Done(rows);
        // Exactly two rows for account 1001, one per round, so no submission added a second row
        // for a round.
        Assert.Equal(2, rows.Result.Count());
        // The submitted row carries the signed-in friend list, which includes 1002.
        Assert.Contains("1002", (System.Collections.Generic.IEnumerable<object>)rows.Result.Single(r => r.Get<string>("RoundName") == Round)["FacebookFriends"]);
    }

    [Fact]
    public void TheServerKeepsEachPlayersBestScore()
    {
        // Submitting 200 under an existing 300 leaves 300; submitting 400 replaces it, still as a
        // single row.
        Board(Round, ("Sam", 300, "1001", new[] { "1001" }));
        ParseLeaderboardsManager.Instance.SubmitScore(new LeaderboardFBEntry("Sam", 200, "1001", Round));
        EngineLoop.Run(0.5f);
        Assert.Equal(new[] { ("Sam", 300) }, ServerBoard(Round));
        ParseLeaderboardsManager.Instance.SubmitScore(new LeaderboardFBEntry("Sam", 400, "1001", Round));
        EngineLoop.Run(0.5f);
        Assert.Equal(new[] { ("Sam", 400) }, ServerBoard(Round));
    }

    [Fact]
    public void EachRefusedSignInClosesItsLoaderOnTheArenaPanelAndOnTheRoundEnd()
    {
        // The full settings are kept to restore the account later in this test.
        string settings = File.ReadAllText(StandIns.ServiceSettings.FilePath);
        // No account to sign in with: every sign-in is refused.
        File.WriteAllText(StandIns.ServiceSettings.FilePath, "{\"internetCheckUrl\": \"" + StandIns.ServiceSettings.InternetCheckUrl + "\"}");
        StandIns.ServiceSettings.Reload();
        Online(true);
        Tap("SLAUGHTERHOUSE");
        // Two taps in a row check that a refused attempt closes its loader and leaves the button
        // usable again.
        for (int i = 0; i < 2; i++)
        {
            Tap("Facebook");
            RunReal(() => Find<UISoftLoader>() == null);
            Assert.Null(Find<UISoftLoader>());
        }
        Tap("Close");
        WinTheRound();
        EngineLoop.Run(0.5f);
        for (int i = 0; i < 2; i++)
        {
            Tap("Facebook");
            RunReal(() => Find<UISoftLoader>() == null);
            Assert.Null(Find<UISoftLoader>());
        }
        // The account is back: the next tap signs in.
        File.WriteAllText(StandIns.ServiceSettings.FilePath, settings);
        // With the account restored, the next tap on the round end signs in and its loader must
        // still close.
        StandIns.ServiceSettings.Reload();
        Tap("Facebook");
        RunReal(() => FacebookManager.IsLoggedIn && Find<UISoftLoader>() == null);
        Assert.Null(Find<UISoftLoader>());
    }

    [Fact]
    public void SigningInOnTheRoundEndSubmitsTheRoundsScoreAndShowsTheRoundsBoard()
    {
        Board(Round, ("Alex", 90000, "1002", new[] { "1001", "1002" }));
        Online(true);
        WinTheRound();
        EngineLoop.Run(0.5f);
        // Before sign-in the round end shows its sign-in button; after it the button's image is
        // disabled.
        Assert.True(Find<UIRoundEnd>().facebookLoginButton.image.enabled);
        Tap("Facebook");
        // Signing in here submits the round's score, so the board grows from one row to two.
        RunReal(() => ServerBoard(Round).Length == 2);
        EngineLoop.Run(0.5f);
        Assert.Equal(new[] { ("Alex", 90000), ("Sam", UIGamePlay.Instance.GetScore()) }, ServerBoard(Round));
        Assert.False(Find<UIRoundEnd>().facebookLoginButton.image.enabled);
        Assert.Contains("Alex", Find<UITopPlayers>().topEntries.Where(e => e.gameObject.activeSelf).Select(e => e.entryName.text));
    }
}
