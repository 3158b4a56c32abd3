using System;
using System.Diagnostics;
using System.Net;
using UnityEngine;
using Xunit;

/// <summary>
/// The pet screens: the first pet of a new player, and the pet container the map opens (hub, nest, detail,
/// chip picker, fruit page), with the server stand-in answering on the iplist address.
/// </summary>
public class PetTests
{
    private static GameServer sServer;

    private static zoo.Player Player { get { return zooGame.Instance.CurrentPlayer; } }

    /// <summary>The server stand-in on 127.0.0.1:9001, unless one already answers there.</summary>
    private static void EnsureServer()
    {
        if (sServer != null) return;
        sServer = new GameServer();
        try { sServer.Start(9001); }
        catch (HttpListenerException) { }
    }

    /// <summary>Runs frames until the condition holds (network replies arrive on the frame loop).</summary>
    private static void WaitFor(Func<bool> done)
    {
        var clock = Stopwatch.StartNew();
        while (!done() && clock.ElapsedMilliseconds < 8000)
        {
            TestWorld.Host.Step();
            System.Threading.Thread.Sleep(10);
        }
        Assert.True(done());
    }

    private static void GivePets(params int[] petIds)
    {
        Player.PetList.Clear();
        foreach (int id in petIds) Player.AddToPetList(new Pet(id, 0));
        Player.CurrentPetId = petIds.Length > 0 ? petIds[0] : 0;
    }

    [Fact]
    public void NewPlayerChoosesFirstPetAndGoesToTheMap()
    {
        TestWorld.Start();
        GivePets();
        var host = TestWorld.Load("ChoosePetScene");
        host.Click("Pet2");
        Assert.Equal(2, Player.CurrentPetId);
        Assert.Equal(2, Pet.GetCurrentPet().PetId);
        host.Wait(0.2f);
        Assert.Equal("MainScene", EngineStandIn.LoadedLevelName);
    }
}
