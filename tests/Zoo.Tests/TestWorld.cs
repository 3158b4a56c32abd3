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
        string save = Path.Combine(Path.GetTempPath(), "zoo-tests-" + Guid.NewGuid().ToString("N"));
        Application.persistentDataPath = save;
        AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
        {
            if (Directory.Exists(save)) Directory.Delete(save, true);
        };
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

    private static Uri sServer;

    /// <summary>The game started, its requests going to a server stand-in of the run's own on a loopback port.</summary>
    public static GameHost StartWithServer()
    {
        Start();
        if (sServer == null)
        {
            sServer = Serve(new GameServer());
        }
        zoo.GameNetHandler.Instance.m_uri = sServer;
        return Host;
    }

    /// <summary>Starts the server stand-in on a free loopback port, keeping its accounts in the file if one is given.</summary>
    public static Uri Serve(GameServer server, string file = null)
    {
        var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        probe.Start();
        int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server.Start(port, file);
        return new Uri("http://127.0.0.1:" + port + "/");
    }

    /// <summary>A new player registered on the server the game now talks to, as LoginUIScene registers one, with no key
    /// pools yet: the sign-in day and the first chips that the registration brings have arrived.</summary>
    public static void NewAccount()
    {
        zoo.Player player = zooGame.Instance.CurrentPlayer;
        player.Id_Server = string.Empty;
        player.CopperKeyPool = player.SilverKeyPool = player.GoldKeyPool = null;
        player.dailylogin.SetDailyInfo(0, 0, 0, 0);
        player.PetChipList.Clear();
        zoo.GameNetHandler.Instance.ReqRegister();
        Xunit.Assert.True(Until(() => player.dailylogin.CurDay > 0 && player.PetChipList.Count > 0, 15));
    }

    /// <summary>The client's requests waiting for their replies.</summary>
    public static IDictionary Waiting()
    {
        return (IDictionary)typeof(zoo.GameNetHandler).GetField("m_RequestInfoMap", BindingFlags.Instance | BindingFlags.NonPublic)
            .GetValue(zoo.GameNetHandler.Instance);
    }

    /// <summary>Runs frames in real time until the condition holds or the time is up (requests leave once a
    /// second; replies arrive on the frame loop).</summary>
    public static bool Until(Func<bool> done, double seconds = 8)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (!done() && clock.Elapsed.TotalSeconds < seconds)
        {
            Host.Step();
            System.Threading.Thread.Sleep(10);
        }
        return done();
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
