using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A test of the static data loaders: each test, and each Restart in it, is a new run of the
/// program on the same save folder, so the loaders forget what they hold and read it again.
/// </summary>
public abstract class LoaderTest : GameTest, IDisposable
{
    protected LoaderTest()
    {
        ForgetLoaders();
    }

    void IDisposable.Dispose()
    {
        ForgetLoaders();
        Dispose();
    }

    /// <summary>
    /// Ends the run and starts a new one: no objects, no loaded assets, no loaded data.
    /// </summary>
    protected static void Restart()
    {
        EngineLoop.Reset();
        Eve.ClearAll();
        PlayerPrefs.Reload();
        ForgetLoaders();
    }

    /// <summary>
    /// Puts the static fields of every loader (and the mission counters) back to their first
    /// values, as a new process would have them.
    /// </summary>
    private static void ForgetLoaders()
    {
        foreach (Type type in typeof(GameDataLoader).Assembly.GetTypes())
        {
            if (!type.Name.EndsWith("DataLoader") && type.Name != "MissionManager")
            {
                continue;
            }
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
            }
            type.TypeInitializer?.Invoke(null, null);
        }
    }
}
