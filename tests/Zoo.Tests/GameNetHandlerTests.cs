using System;
using System.Diagnostics;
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
    }

    [Fact]
    public void NewPlayerRegistersAndIsSaved()
    {
        Player player = zooGame.Instance.CurrentPlayer;
        player.Id_Server = string.Empty;
        GameNetHandler.Instance.ReqRegister();
        Assert.True(TestWorld.Until(() => player.Id_Server.Length > 0, 5));
        Assert.Equal(player.Id_Server, Player.Init().Id_Server);
    }

    [Fact]
    public void SignInNotifyReachesThePlayer()
    {
        Player player = zooGame.Instance.CurrentPlayer;
        player.dailylogin.SetDailyInfo(0, 0, 0, 0);
        GameNetHandler.Instance.ReqDailyLogin(0);
        Assert.True(TestWorld.Until(() => player.dailylogin.CurDay > 0, 5));
    }

    [Fact]
    public void ServerTimeSetsTheOffset()
    {
        PlayerPrefs.DeleteKey(zooConst.PlayerKey.ServerTimeDiff);
        GameNetHandler.Instance.ReqServerTime();
        Assert.True(TestWorld.Until(() => PlayerPrefs.HasKey(zooConst.PlayerKey.ServerTimeDiff), 5));
        Assert.InRange(zooGame.Instance.GetCurrentTime() - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -2, 2);
    }

    [Fact]
    public void SilentServerTimesOutAfterTenSeconds()
    {
        // Requests still waiting from earlier tests would time out first.
        var waiting = (System.Collections.IDictionary)typeof(GameNetHandler).GetField("m_RequestInfoMap",
            System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(GameNetHandler.Instance);
        Assert.True(TestWorld.Until(() => waiting.Count == 0, 12));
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
