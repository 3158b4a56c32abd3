using System.IO;
using System.Reflection;
using deploy;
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
    public void PlayerIsLoadedFromItsEncryptedFile()
    {
        TestWorld.Start();
        Player saved = zooGame.Instance.CurrentPlayer;
        saved.CoinNumber = 1234;
        saved.SaveCurrentPlayer();
        string file = Path.Combine(Application.persistentDataPath, "player.byte");
        Assert.DoesNotContain(saved.Id_Client, File.ReadAllText(file));
        Player loaded = Player.Init();
        Assert.Equal(saved.Id_Client, loaded.Id_Client);
        Assert.Equal(1234, loaded.CoinNumber);
    }

    [Fact]
    public void DamagedFileIsRecoveredFromTheBackup()
    {
        TestWorld.Start();
        Player saved = zooGame.Instance.CurrentPlayer;
        saved.SaveCurrentPlayer();
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "player.byte"), "damaged");
        Assert.Equal(saved.Id_Client, Player.Init().Id_Client);
    }

    [Fact]
    public void TablesAreReadThroughLocalConfigs()
    {
        TestWorld.Start();
        int records = 0;
        LocalConfigs.LoadConfig<Fruit>("Fruit", value => records++);
        Assert.Equal(12, records);
        Assert.Equal(9001, LocalConfigs.LoadPbConfig<IPLIST_ARRAY>("iplist").items.Find(row => row.ServerId == 3).ServerPort);
        int missing = 0;
        LocalConfigs.LoadConfig<Fruit>("NoSuchTable", value => missing++);
        Assert.Equal(0, missing);
        Assert.Null(LocalConfigs.LoadPbConfig<IPLIST_ARRAY>("NoSuchTable"));
    }

    [Fact]
    public void ChangedCryptoBytesCallTheCrackHandler()
    {
        int cracks = 0;
        CryptoBase.crackHandler = () => cracks++;
        IntCrypto value = new IntCrypto(5);
        Assert.Equal(5, value.Value);
        FieldInfo inner = typeof(TCrypto<int>).GetField("InternalValue", BindingFlags.Instance | BindingFlags.NonPublic);
        inner.SetValue(value, (long)inner.GetValue(value) + 1);
        Assert.Equal(0, value.Value);
        Assert.Equal(1, cracks);
        CryptoBase.crackHandler = null;
    }

    [Fact]
    public void ZooTweenMovesInFrameRateTimesTimeFrames()
    {
        GameHost host = TestWorld.Start();
        zooTween tween = new GameObject("tweened").AddComponent<zooTween>();
        host.Step();
        tween.MoveTo(new Vector3(3, 0, 0), 0.1f);
        host.Step(2);
        Assert.Equal(2f, tween.transform.position.x, 3);
        host.Step();
        Assert.Equal(3f, tween.transform.position.x, 3);
        host.Step(2);
        Assert.Equal(3f, tween.transform.position.x, 3);
        Object.DestroyImmediate(tween.gameObject);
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
    public void ButtonSoundPlaysOnceAtATime()
    {
        GameHost host = TestWorld.Start();
        SoundPlayer button = new GameObject("button").AddComponent<SoundPlayer>();
        button.MSoundType = SoundPlayer.SoundType.Cancel;
        EngineStandIn.SendMessage(button.gameObject, "OnClick");
        Assert.True(zooAudioManager.Instance.IsVoicePlaying(VoiceType.UI_cancel));
        host.Wait(1.1f);
        Assert.False(zooAudioManager.Instance.IsVoicePlaying(VoiceType.UI_cancel));
        Object.DestroyImmediate(button.gameObject);
    }
}
