using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using zoo;

/// <summary>
/// The client's requests against the game server stand-in, started here on a loopback port.
/// </summary>
public class GameNetHandlerTests
{
    public GameNetHandlerTests()
    {
        TestWorld.StartWithServer();
        // No reply to an earlier test's request reaches this one.
        TestWorld.Waiting().Clear();
    }

    [Fact]
    public void ServerTimeSetsTheOffsetAndLoginRegistersTheNewPlayer()
    {
        Player player = zooGame.Instance.CurrentPlayer;
        player.Id_Server = string.Empty;
        PlayerPrefs.DeleteKey(zooConst.PlayerKey.ServerTimeDiff);
        GameNetHandler.Instance.ReqServerTime();
        Assert.True(TestWorld.Until(() => PlayerPrefs.HasKey(zooConst.PlayerKey.ServerTimeDiff), 5));
        Assert.InRange(zooGame.Instance.GetCurrentTime() - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -2, 2);
        // The time's reply names no account, so the login registers one.
        Assert.Equal(string.Empty, player.Id_Server);
        TestWorld.Load("LoginUIScene");
        UnityEngine.Object.FindObjectOfType<LoginUIScene>().OnLogin();
        Assert.True(TestWorld.Until(() => player.Id_Server.Length > 0, 5));
        Assert.Equal(player.Id_Server, Player.Init().Id_Server);
    }

    [Fact]
    public void ARestartedServerKnowsThePlayersPetsSignInAndKeyPool()
    {
        Player player = zooGame.Instance.CurrentPlayer;
        string account = player.Id_Server;
        long uid = player.UID;
        string file = Path.Combine(Path.GetTempPath(), "zoo-accounts-" + Guid.NewGuid().ToString("N"));
        object upgraded = null;
        Action<object> onUpgrade = ok => upgraded = ok;
        zooGame.Instance.EventManager.PetUpgradeComplete += onUpgrade;
        GameServer server = new GameServer();
        GameNetHandler.Instance.m_uri = TestWorld.Serve(server, file);
        try
        {
            TestWorld.NewAccount();
            GameNetHandler.Instance.ReqReportPet(1);
            GameNetHandler.Instance.ReqDailyLogin(1);
            GameNetHandler.Instance.ReqKeyRandom(cspb.KeyRandomType.rCopperKeyPool);
            Assert.True(TestWorld.Until(() => TestWorld.Waiting().Count == 0));
            List<int> pool = player.CopperKeyPool;
            server.Stop();
            server = new GameServer();
            GameNetHandler.Instance.m_uri = TestWorld.Serve(server, file);
            player.CopperKeyPool = null;
            player.dailylogin.SetDailyInfo(0, 0, 0, 0);
            GameNetHandler.Instance.ReqDailyLogin(0);
            GameNetHandler.Instance.ReqKeyRandom(cspb.KeyRandomType.rCopperKeyPool);
            GameNetHandler.Instance.ReqPetLevelUp(1, new List<cspb.PetLevelUpChipInfo> { new cspb.PetLevelUpChipInfo { chip_id = 101, chip_num = 1 } });
            Assert.True(TestWorld.Until(() => TestWorld.Waiting().Count == 0));
            Assert.Equal(true, upgraded);
            Assert.Equal(1, player.dailylogin.LoginDay);
            Assert.NotEqual(0, player.dailylogin.FreeTime);
            Assert.Equal(pool, player.CopperKeyPool);
        }
        finally
        {
            zooGame.Instance.EventManager.PetUpgradeComplete -= onUpgrade;
            server.Stop();
            File.Delete(file);
            player.Id_Server = account;
            player.UID = uid;
            TestWorld.StartWithServer();
        }
    }

    [Fact]
    public void SilentServerTimesOutAfterTenSeconds()
    {
        TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        GameNetHandler.Instance.m_uri = new Uri("http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/");
        int timedOut = 0;
        Action<object> onTimeOut = cmd => timedOut = (int)cmd;
        zooGame.Instance.EventManager.NetTimeOutHandler += onTimeOut;
        try
        {
            TestWorld.Load("LoginUIScene");
            zooGame.Instance.ShowLoadingDialog();
            GameObject dialog = GameObject.Find("LoadingDialog");
            Stopwatch clock = Stopwatch.StartNew();
            GameNetHandler.Instance.ReqServerTime();
            Assert.True(TestWorld.Until(() => timedOut != 0, 13));
            Assert.InRange(clock.Elapsed.TotalSeconds, 9.5, 13);
            Assert.Equal((int)cspb.Command.kServerTimeReq, timedOut);
            Assert.False(dialog.activeSelf);
        }
        finally
        {
            zooGame.Instance.EventManager.NetTimeOutHandler -= onTimeOut;
            silent.Stop();
            TestWorld.StartWithServer();
        }
    }
}
