using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game as the host starts it, shared by the tests: a save folder of the run's own, the splash,
/// zooGame awake, then the login scene. Frames run unpaced unless a test needs the clock.
/// </summary>
public static class TestWorld
{
    public static readonly GameHost Host = new GameHost { Paced = false };

    static TestWorld()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "zoo-tests-" + Guid.NewGuid().ToString("N"));
    }

    public static GameHost Start()
    {
        // A test that reset the engine destroyed the game, or restarted it with the table loaders already filled:
        // their Init throws on rows they hold, which cuts the game's Awake short. The loaders start empty.
        if (UnityEngine.Object.FindObjectOfType<zooGame>() == null || zooGame.Instance.PoolManager == null)
        {
            foreach (object loader in new object[] { FruitConfigDataLoader.GetInstance(), StageBossDataLoader.GetInstance(), ToolsConfigData.GetInstance() })
                foreach (var field in loader.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                    (field.GetValue(loader) as IDictionary)?.Clear();
            EngineStandIn.Reset();
            Host.Start();
            Host.Wait(0.6f);
        }
        return Host;
    }

    /// <summary>Loads a scene of the build as the loading scene would, and runs its first frame.</summary>
    public static GameHost Load(string scene)
    {
        Start();
        EngineStandIn.LoadNow(scene);
        Host.Step();
        return Host;
    }
}
