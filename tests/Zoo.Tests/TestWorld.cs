using System;
using System.IO;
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
        if (UnityEngine.Object.FindObjectOfType<zooGame>() == null)
        {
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
