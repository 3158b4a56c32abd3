/*
 * Checks the game's start-up through the shared TestWorld. It covers the save file and loaded
 * tables, and player loading with its fallback to the PlayerPrefs backup. It also covers pause and
 * resume notifications, the tamper check in the crypto value types, scene music, the back key
 * during the splash, and a typed purchase callback that changes nothing.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using zoo;

public class StartUpTests
{
    [Fact]
    public void AwakeSavesThePlayerAndLoadsTheTables()
    {
        TestWorld.Start();
        Assert.NotNull(zooGame.Instance.CurrentPlayer);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "player.byte")));
        Assert.Equal(12, FruitConfigDataLoader.GetInstance().GetFruitConfigCount());
        Assert.Equal("127.0.0.1", GameConfig.Instance.ServerConfig.GetData(3).ServerIp);
    }

    [Fact]
    public void PlayerIsLoadedFromItsEncryptedFileOrItsBackup()
    {
        TestWorld.Start();
        Player saved = zooGame.Instance.CurrentPlayer;
        saved.CoinNumber = 1234;
        saved.SaveCurrentPlayer();
        string file = Path.Combine(Application.persistentDataPath, "player.byte");
        // The client id must not appear as readable text anywhere in the file.
        Assert.DoesNotContain(saved.Id_Client, File.ReadAllText(file));
        Player loaded = Player.Init();
        Assert.Equal(saved.Id_Client, loaded.Id_Client);
        Assert.Equal(1234, loaded.CoinNumber);
        // A damaged file is recovered from the backup, and so is a file that cannot be read.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "player.byte"), "damaged");
        Assert.Equal(saved.Id_Client, Player.Init().Id_Client);
        // FileShare.None makes every other open of the file fail while this handle lives, so Init
        // must take the unreadable path.
        using (File.Open(file, FileMode.Open, FileAccess.Read, FileShare.None))
        {
            Assert.Equal(saved.Id_Client, Player.Init().Id_Client);
        }
        // With the backup damaged too, the game starts with a new player.
        File.WriteAllText(file, "damaged");
        PlayerPrefs.SetString(zooConst.PlayerKey.GamePlayerBackup1, "damaged");
        // A different Id_Client shows that Init built a new player.
        Assert.NotEqual(saved.Id_Client, Player.Init().Id_Client);
        // Writes the original player back, so later tests in the shared world find a readable save
        // file again.
        saved.SaveCurrentPlayer();
    }

    [Fact]
    public void LeavingTheGameSetsAReminderAndComingBackSetsNone()
    {
        GameHost host = TestWorld.Start();
        TextWriter console = System.Console.Out;
        StringWriter shown = new StringWriter();
        // Console output is captured so that printed notifications can be searched. The original
        // writer is put back before the last check.
        System.Console.SetOut(shown);
        host.Execute("resume");
        host.Wait(11);
        Assert.DoesNotContain("快来参加奇妙的朋友", shown.ToString());
        // After the pause, 11 game seconds pass and the notification line must then be in the
        // output. After the resume above, the same wait produced none.
        host.Execute("pause");
        host.Wait(11);
        System.Console.SetOut(console);
        Assert.Contains("Notification: 快来参加奇妙的朋友", shown.ToString());
    }

    [Fact]
    public void ChangedCryptoBytesCallTheCrackHandler()
    {
        int cracks = 0;
        // The handler is static and shared, so the test counts its calls and clears it again at
        // the end.
        CryptoBase.crackHandler = () => cracks++;
        IntCrypto value = new IntCrypto(5);
        Assert.Equal(5, value.Value);
        FieldInfo inner = typeof(TCrypto<int>).GetField("InternalValue", BindingFlags.Instance | BindingFlags.NonPublic);
        // Adding one to InternalValue changes the stored value without going through the type. The
        // next read of Value then returns 0 and calls the handler exactly once.
        inner.SetValue(value, (long)inner.GetValue(value) + 1);
        Assert.Equal(0, value.Value);
        Assert.Equal(1, cracks);
        CryptoBase.crackHandler = null;
    }

    [Fact]
    public void LoginSceneStartsItsMusic()
    {
        GameHost host = TestWorld.Load("LoginUIScene");
        host.Wait(0.3f);
        AudioSource bgm = zooAudioManager.Instance.GetComponent<AudioSource>();
        Assert.Equal(BGStatus.BGS_LOGIN, zooAudioManager.BgStatus);
        Assert.Equal("bgm_login", bgm.clip.name);
        Assert.True(bgm.isPlaying);
    }

    [Fact]
    public void MapMusicPlaysAgainAfterAStage()
    {
        TestWorld.StartWithServer();
        GameHost host = TestWorld.Load("MainScene");
        host.Wait(0.5f);
        // A stage number is set before GameScene loads, and finishing the stage from the success
        // panel returns to MainScene within two game seconds.
        zooGame.CurrentStage = 1;
        TestWorld.Load("GameScene");
        Object.FindObjectOfType<GameScene>().GameUiController.gameSuccessGameObject.GetComponent<GameResultController>().FinishCurrentStage();
        host.Wait(2);
        AudioSource bgm = zooAudioManager.Instance.GetComponent<AudioSource>();
        Assert.Equal("MainScene", EngineStandIn.LoadedLevelName);
        Assert.Equal("bgm_game", bgm.clip.name);
        Assert.True(bgm.isPlaying);
    }

    [Fact]
    public void BackKeyDuringTheSplashShowsTheExitDialog()
    {
        EngineStandIn.Reset();
        GameHost host = TestWorld.Host;
        host.Start();
        // Escape during the splash opens the exit dialog under UI Root, and the loaded level stays
        // the splash.
        host.Execute("key escape");
        Assert.Equal("Splash", EngineStandIn.LoadedLevelName);
        Assert.NotNull(GameObject.Find("UI Root/ExitDialog"));
    }

    [Fact]
    public void TypedCommandCannotAnswerAPurchase()
    {
        GameHost host = TestWorld.Start();
        int diamonds = zooGame.Instance.CurrentPlayer.DiamondNumber;
        // The typed call names the store's diamond purchase and a value after the bar. An
        // unchanged diamond count shows the command had no effect.
        host.Execute("call AndroidInterfaceController BuyGoodsCallback " + ConsumeIdConfig.StoreDiamondTwo + "|1");
        Assert.Equal(diamonds, zooGame.Instance.CurrentPlayer.DiamondNumber);
    }
}
