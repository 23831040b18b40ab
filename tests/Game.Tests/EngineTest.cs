using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, as Unity's is: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: a fresh engine, and a data folder of the test's own.
/// </summary>
public abstract class EngineTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected EngineTest()
    {
        EngineLoop.Reset();
        Directory.CreateDirectory(dataPath);
        Application.persistentDataPath = dataPath;
    }

    /// <summary>
    /// A cloud backup that the game set going is let finish first: its state is static, as in the game.
    /// </summary>
    public void Dispose()
    {
        EngineLoop.RunUntil(() => !OnlineSaveManager.IsUploading, 300);
        EngineLoop.Reset();
        Directory.Delete(dataPath, true);
    }

    /// <summary>
    /// Adds a component the way a prefab does: its fields are set before Awake runs.
    /// </summary>
    protected static T AddInactive<T>(string name, out GameObject go) where T : Component
    {
        go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }
}
