using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh run of the program: no objects, no listeners, the game's static
/// state as a new process has it, an empty save folder.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataFolder;

    /// <summary>
    /// What the game's scripts threw during the test (the engine logs it and goes on, as Unity does).
    /// </summary>
    protected readonly List<Exception> exceptions = new List<Exception>();

    protected GameTest()
    {
        Debug.ExceptionLogged += exceptions.Add;
        dataFolder = Path.Combine(Path.GetTempPath(), "brawler-tests", Guid.NewGuid().ToString("N"));
        Application.DataRoot = dataFolder;
        Restart();
        UnityEngine.Random.InitState(1);
    }

    /// <summary>What a test holds beyond the run (a server) is let go first.</summary>
    protected virtual void Close()
    {
    }

    public void Dispose()
    {
        Close();
        Debug.ExceptionLogged -= exceptions.Add;
        EngineLoop.Reset();
        ForgetStatics();
        if (Directory.Exists(dataFolder)) Directory.Delete(dataFolder, true);
        Assert.True(exceptions.Count == 0, "the game threw: " + string.Join("\n", exceptions));
    }

    /// <summary>
    /// Ends the run and starts a new one on the same save folder: no objects, no loaded assets,
    /// no loaded data.
    /// </summary>
    protected static void Restart()
    {
        EngineLoop.Reset();
        // The sign-in stand-ins keep their session in memory only: a new run starts signed out.
        if (NormenoFacebook.FacebookManager.IsLoggedIn) NormenoFacebook.FacebookManager.LogOut();
        if (PlatformsSystem.isSignedIn) PlatformsSystem.Logout();
        PlayerPrefs.Reload();
        StandIns.ServiceSettings.Reload();
        ForgetStatics();
    }

    /// <summary>What the game prints (its log) while the user does this.</summary>
    protected static string Printed(Action act)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            act();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// Starts the program as the start does: each scene is built when it loads, beginning with the
    /// title screen.
    /// </summary>
    protected static void StartGame()
    {
        SceneManager.sceneLoaded += (scene, mode) => Scenes.Build(scene.name);
        SceneManager.LoadScene("Title Screen");
        EngineLoop.Step(EngineLoop.FrameTime);
    }

    /// <summary>
    /// Puts the static fields of the game's classes back to their first values, as a new process
    /// has them.
    /// </summary>
    private static void ForgetStatics()
    {
        foreach (Type type in typeof(GameDataLoader).Assembly.GetTypes())
        {
            if (type.ContainsGenericParameters || type.IsEnum || type.IsInterface)
            {
                continue;
            }
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
            }
            if (type.TypeInitializer != null)
            {
                // The runtime runs a static constructor once; a call through IL runs it again.
                DynamicMethod rerun = new DynamicMethod("Rerun", null, Type.EmptyTypes, type.Module, true);
                ILGenerator il = rerun.GetILGenerator();
                il.Emit(OpCodes.Call, type.TypeInitializer);
                il.Emit(OpCodes.Ret);
                rerun.Invoke(null, null);
            }
        }
    }
}
