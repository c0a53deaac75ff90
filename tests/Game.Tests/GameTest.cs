using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh run of the program: no objects, no listeners, an empty save folder.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataFolder;

    protected GameTest()
    {
        EngineLoop.Reset();
        Eve.ClearAll();
        dataFolder = Path.Combine(Path.GetTempPath(), "brawler-tests", Guid.NewGuid().ToString("N"));
        Application.DataRoot = dataFolder;
        PlayerPrefs.Reload();
        UnityEngine.Random.InitState(1);
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        Eve.ClearAll();
        if (Directory.Exists(dataFolder)) Directory.Delete(dataFolder, true);
    }
}
