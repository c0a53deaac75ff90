using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A test in a story round, reached as the program reaches it: the boot's persistent services
/// (ad zones, the analytics object), then from the main menu through the Loading scene into
/// Lab_Round_1, built by the start's round scene. The user plays through Input, as the start
/// feeds it.
/// </summary>
public abstract class RoundTest : GameTest
{
    protected const string Round = "Lab_Round_1";

    /// <summary>The program from its start to the main menu, for a player past the tutorial.</summary>
    protected RoundTest()
    {
        GameDataLoader.LoadDatabase();
        GameDataLoader.TutorialCompleted();
        // The fight's first-time infos (a charging enemy, a full beast bar) pause it until closed:
        // this player has seen them.
        TutorialDataLoader.EnemiesChargeInfoShowed();
        TutorialDataLoader.BeastUnleashedInfoShowed();
        BeforeStart();
        Restart();
        StartGame();
        EngineLoop.Run(3f);
        Tap("Start Button");
        EngineLoop.Run(2f);
    }

    /// <summary>What the player's earlier runs left in the save, written before the program starts.</summary>
    protected virtual void BeforeStart()
    {
    }

    protected static Player Player
    {
        get { return GameSceneManager.Instance.Player as Player; }
    }

    protected static SwarmManager Swarm
    {
        get { return GameSceneManager.Instance.SwarmManager; }
    }

    /// <summary>From the main menu: Labs, round 1, the loadout, and into the round.</summary>
    protected static void EnterRound()
    {
        Tap("LABS");
        EngineLoop.Run(1f);
        Tap(Round);
        EngineLoop.Run(0.5f);
        Tap("Fight");
        EngineLoop.Run(1f);
    }

    /// <summary>
    /// From the main menu into a round of a stage, as a player who has beaten every round before
    /// it, and the round itself for a replay (a boss round's intro is then skipped).
    /// </summary>
    protected static void EnterRound(string stage, string round, bool replay = false)
    {
        foreach (LevelData level in LevelDataLoader.LevelList.ToArray())
        {
            if (level.sceneName == round && !replay)
            {
                break;
            }
            LevelDataLoader.RoundCompleted(level.sceneName, 0);
            if (level.sceneName == round)
            {
                break;
            }
        }

        Tap(stage);
        EngineLoop.Run(1f);
        Tap(round);
        EngineLoop.Run(0.5f);
        Tap("Fight");
        EngineLoop.Run(0.5f);
    }

    /// <summary>Makes a fresh copy of the listed mission of that reference the active one in that slot.</summary>
    protected static void SetActiveMission(int slot, string reference)
    {
        MissionDataLoader.ActiveMissions[slot] = UnityEngine.Object.Instantiate(Resources.Load<MissionList>("Missions/MissionList").missions.Find(m => m.reference == reference));
    }

    /// <summary>Runs frames until the condition holds, and fails if it does not within the time.</summary>
    protected static void RunUntil(Func<bool> condition, float seconds)
    {
        for (float t = 0f; !condition(); t += EngineLoop.FrameTime)
        {
            Assert.True(t < seconds, "timed out");
            EngineLoop.Step(EngineLoop.FrameTime);
        }
    }

    /// <summary>Taps the active button of that name made last, as the start's "tap" does.</summary>
    protected static void Tap(string name)
    {
        Button button = UnityEngine.Object.FindObjectsOfType<Button>().LastOrDefault(b => b.name == name);
        Assert.True(button != null, "no button " + name);
        button.Press();
        EngineLoop.Step(EngineLoop.FrameTime);
    }

    /// <summary>Presses and releases a button over two frames.</summary>
    protected static void Press(string name)
    {
        UnityEngine.Input.SetButton(name, true);
        EngineLoop.Step(EngineLoop.FrameTime);
        UnityEngine.Input.SetButton(name, false);
        EngineLoop.Step(EngineLoop.FrameTime);
    }

    protected static void Stick(float x, float y)
    {
        UnityEngine.Input.SetAxis("Horizontal", x);
        UnityEngine.Input.SetAxis("Vertical", y);
    }

    /// <summary>
    /// Plays as a user would: walks onto dropped illumi, else up to the nearest enemy, turns to it
    /// and punches, until done or the time is up; it walks up to no enemy it spares, and throws no
    /// punch while one is within reach.
    /// </summary>
    protected static void Fight(Func<bool> done, float seconds, Func<EnemyBase, bool> spare = null)
    {
        spare = spare ?? (e => false);
        float end = Time.time + seconds;
        while (!done() && Time.time < end)
        {
            Vector3 me = Player.transform.position;
            IllumiPickUp illumi = UnityEngine.Object.FindObjectsOfType<IllumiPickUp>().FirstOrDefault();
            EnemyBase enemy = Swarm.ActiveEntities.OfType<EnemyBase>().Where(e => e.life > 0 && !spare(e))
                .OrderBy(e => Vector2.Distance(e.transform.position, me)).FirstOrDefault();
            Component goal = illumi != null ? (Component)illumi : enemy;
            if (goal == null)
            {
                EngineLoop.Run(0.2f);
                continue;
            }

            Vector3 to = goal.transform.position - me;
            if (goal == enemy && Mathf.Abs(to.x) < 1f)
            {
                // Too close to turn to it: a step toward the middle of the area first.
                Stick(me.x > 0f ? -1f : 1f, 0f);
                EngineLoop.Run(0.2f);
                continue;
            }

            bool close = goal == enemy ? Mathf.Abs(to.x) < 3f && Mathf.Abs(to.y) < 1f : to.magnitude < 0.5f;
            if (!close)
            {
                Stick(Mathf.Clamp(to.x, -1f, 1f), Mathf.Clamp(to.y, -1f, 1f));
                EngineLoop.Step(EngineLoop.FrameTime);
                continue;
            }

            Stick(Mathf.Sign(to.x) * 0.05f, 0f);
            EngineLoop.Step(EngineLoop.FrameTime);
            Stick(0f, 0f);
            if (!Swarm.ActiveEntities.OfType<EnemyBase>().Any(e => spare(e) && Vector2.Distance(e.transform.position, me) < 6f))
            {
                Press("Attack");
            }
            EngineLoop.Run(0.4f);
        }

        Stick(0f, 0f);
    }
}
