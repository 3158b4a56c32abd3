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

    /// <summary>The game started, the server stand-in on 127.0.0.1:9001 (unless one already answers there) and the
    /// player's account on it: the first replies name the account, then it stays.</summary>
    private static void StartWithServer()
    {
        if (sServer == null)
        {
            sServer = new GameServer();
            try { sServer.Start(9001); }
            catch (HttpListenerException) { }
        }
        TestWorld.Start();
        if (Player.Id_Server.Length == 0)
        {
            zoo.GameNetHandler.Instance.ReqServerTime();
            Assert.True(RunUntil(() => Player.Id_Server.Length > 0));
            RunUntil(() => false, 1500);
        }
    }

    /// <summary>Runs frames in real time until the condition holds or the time is up (requests leave once a
    /// second; replies arrive on the frame loop).</summary>
    private static bool RunUntil(Func<bool> done, int milliseconds = 8000)
    {
        var clock = Stopwatch.StartNew();
        while (!done() && clock.ElapsedMilliseconds < milliseconds)
        {
            TestWorld.Host.Step();
            System.Threading.Thread.Sleep(10);
        }
        return done();
    }

    private static void GivePets(params int[] petIds)
    {
        Player.PetList.Clear();
        foreach (int id in petIds) Player.AddToPetList(new Pet(id, 0));
        Player.CurrentPetId = petIds.Length > 0 ? petIds[0] : 0;
    }

    /// <summary>The pet container as the map makes it (MainSenceUI.LaterLoadPanels) and opens it (its pet button).</summary>
    private static PetMainController OpenPetContainer()
    {
        TestWorld.Load("LoginUIScene");
        return ShowPetContainer();
    }

    private static PetMainController ShowPetContainer()
    {
        var host = TestWorld.Host;
        var container = ZooUtils.GetInstance("Prefabs/Main/PetContainer");
        container.transform.parent = UnityEngine.Object.FindObjectOfType<UIRoot>().transform;
        container.SetActive(true);
        host.Wait(0.5f);
        return container.GetComponent<PetMainController>();
    }

    [Fact]
    public void HubShowsTheFightingPetAndTheFruit()
    {
        TestWorld.Start();
        GivePets(1, 3);
        Player.CurrentPetId = 3;
        var hub = OpenPetContainer().PlayPetGameObject.GetComponent<PlayerPetController>();
        Assert.Equal("小猴", hub.PetName.text);
        Assert.Equal("LV.1", hub.PetLeve.text);
        Assert.Equal("pet3", hub.PetSprite.spriteName);
        int kind = (int)FruitConfigDataLoader.GetInstance().GetCurrentFruitData().dwLevel2;
        Assert.Equal(kind + "(Clone)", hub.FruitContainerList[0].transform.GetChild(0).name);
    }

    [Fact]
    public void NestUnlocksAPetWithDiamondsReportsItAndSetsItToFight()
    {
        StartWithServer();
        GivePets(1);
        Player.DiamondNumber = 50;
        var main = OpenPetContainer();
        main.GotoPetPack();
        TestWorld.Host.Wait(0.1f);
        var nest = main.PetPackGameObject.GetComponent<PetNestUIController>();
        TestWorld.Host.Execute("drag 300 100 100 100");
        Assert.Equal("小兔", nest.CurrentPetName.text);
        Assert.True(nest.UnLockGameObject.activeSelf);
        Assert.Equal("40", nest.UnLockDiamondNumber.text);
        nest.UnlockPet();
        Assert.Equal(10, Player.DiamondNumber);
        Assert.True(nest.SureGameObject.activeSelf);
        nest.SubmitFightPet();
        Assert.Equal(2, Player.CurrentPetId);
        Assert.Equal("小兔", main.PlayPetGameObject.GetComponent<PlayerPetController>().PetName.text);
        // The server knows the pet: a fresh pet list from it holds pet 2.
        RunUntil(() => false, 2000);
        Player.PetList.Clear();
        zoo.GameNetHandler.Instance.ReqGetPetList();
        Assert.True(RunUntil(() => Player.PetList.Exists(p => p.PetId == 2)));
    }

    /// <summary>The player's pets, reported to the server, then as the server has them.</summary>
    private static void GiveReportedPets(params int[] petIds)
    {
        GivePets(petIds);
        foreach (int id in petIds) zoo.GameNetHandler.Instance.ReqReportPet(id);
        RunUntil(() => false, 1200);
        zoo.GameNetHandler.Instance.ReqGetPetList();
        RunUntil(() => false, 1200);
    }

    private static void GiveCards(params int[] chipIds)
    {
        Player.PetChipList.Clear();
        foreach (int id in chipIds)
        {
            var chip = Player.PetChipList.Find(c => c.ChipId == id);
            if (chip == null) Player.PetChipList.Add(chip = new zoo.PetChip { ChipId = id, ChipType = (int)cspb.PetChipType.PET_CHIP_TYPE_EXP_CARD });
            chip.ChipNum++;
        }
    }

    [Fact]
    public void DetailLevelsThePetUpWithTheCardsChosen()
    {
        StartWithServer();
        GiveReportedPets(1);
        GiveCards(101, 101, 102);
        var main = OpenPetContainer();
        main.PlayPetGameObject.GetComponent<PlayerPetController>().OnPetDetailClick();
        var host = TestWorld.Host;
        host.Wait(0.1f);
        host.Click("Card1");
        host.Click("Chip1");
        host.Click("Chip3");
        main.PetChipGameObject.GetComponent<PetChipUIController>().OnSureClick();
        var detail = main.PetDetailGameObject.GetComponent<PetDetailUIController>();
        Assert.Equal("expcard102", detail.ExperienceCardList[1].CardSprite.spriteName);
        detail.OnUpgradePet();
        var pet = Pet.GetCurrentPet();
        int level = pet.CurrentLevel;
        Assert.True(RunUntil(() => pet.CurrentLevel == level + 1));
        host.Wait(0.1f);
        Assert.Equal("LV." + pet.CurrentLevel, detail.PetLevel.text);
        Assert.Empty(main.PetUpgradeDataList);
    }

    [Fact]
    public void StarUpShowsTheNewStarAndSaysSo()
    {
        StartWithServer();
        GiveReportedPets(1);
        var main = OpenPetContainer();
        main.PlayPetGameObject.GetComponent<PlayerPetController>().OnPetDetailClick();
        TestWorld.Host.Wait(0.1f);
        var detail = main.PetDetailGameObject.GetComponent<PetDetailUIController>();
        var pet = Pet.GetCurrentPet();
        int star = pet.StarLevel;
        detail.OnPetStarUpgradeClick();
        Assert.True(RunUntil(() => pet.StarLevel == star + 1));
        TestWorld.Host.Wait(0.1f);
        Assert.Equal(pet.StarLevel, detail.PetStarLevelList.FindAll(s => s.activeSelf).Count);
        Assert.Equal("小伙伴升星成功~", UnityEngine.Object.FindObjectOfType<CommonTipsDialog>().ContentLabel.text);
    }

    private static PetUIController OpenFruitPage()
    {
        var main = OpenPetContainer();
        main.PlayPetGameObject.GetComponent<PlayerPetController>().OnFruitDetailClick();
        TestWorld.Host.Wait(0.1f);
        return main.FruitDetailGameObject.GetComponent<PetUIController>();
    }

    [Fact]
    public void FruitUpgradeSpendsCoinsAndTooFewOpenTheStore()
    {
        TestWorld.Start();
        GivePets(1);
        Player.FruitLevel = 1;
        Player.CoinNumber = 400;
        var fruit = OpenFruitPage();
        fruit.OnUpgradFruit();
        Assert.Equal(2, Player.FruitLevel);
        Assert.Equal(100, Player.CoinNumber);
        Assert.Equal("2", fruit.CurrentPetLevel.text);
        Assert.Equal("600", fruit.UpgradNextLevelCoin.text);
        fruit.OnUpgradFruit();
        TestWorld.Host.Step();
        Assert.Equal(2, Player.FruitLevel);
        Assert.Equal(ConsumeType.COIN, UnityEngine.Object.FindObjectOfType<StoreUIController>().ConsumeType);
    }

    private static string GuideText()
    {
        return UnityEngine.Object.FindObjectOfType<UIUserGuide>().GuideTextLabel.text;
    }

    [Fact]
    public void MenuGuideLeadsThroughThePetSteps()
    {
        TestWorld.Start();
        GivePets(1);
        Player.UserGuideList.RemoveAll(g => g.Stage >= zooConst.UIUserGuide.ClickPet && g.Stage <= zooConst.UIUserGuide.ClosePlayerPet);
        var host = TestWorld.Load("LoginUIScene");
        var guide = zooGame.Instance.UserGuideController;
        // The map's pet button under its guide (MainSenceUI.CheckStage2UserGuide, OnPetButtonClick).
        guide.InitUIGuide(zooConst.UIUserGuide.ClickPet, new GameObject("PetButton"));
        guide.ShowLastUIGuide();
        Assert.Equal("点击进入石屋，寻找我刚获得的小伙伴", GuideText());
        guide.FinishUIGuide(zooConst.UIUserGuide.ClickPet);
        var main = ShowPetContainer();
        Assert.Equal("点击更换伙伴", GuideText());
        main.GotoPetPack();
        host.Wait(0.3f);
        Assert.Equal("点击确定选择皓皓", GuideText());
        main.PetPackGameObject.GetComponent<PetNestUIController>().OnSureButtoClick();
        Assert.True(Player.UserGuideList.Exists(g => g.Stage == zooConst.UIUserGuide.ClosePlayerPet && g.Finished));
        host.Wait(0.5f);
        Assert.Equal("点击关闭石屋", GuideText());
        main.ExitPetPage();
        host.Wait(0.5f);
        Assert.Null(UnityEngine.Object.FindObjectOfType<UIUserGuide>());
        Assert.False(main.gameObject.activeSelf);
    }

    [Fact]
    public void NewPlayerChoosesFirstPetAndGoesToTheMap()
    {
        TestWorld.Start();
        GivePets();
        Player.UserGuideList.RemoveAll(g => g.Stage == zooConst.UIUserGuide.ChooseFirstPet);
        var host = TestWorld.Load("ChoosePetScene");
        Assert.Equal("选择皓皓", GuideText());
        host.Click("Pet1(Clone)");
        Assert.Equal(Pet.DEFAULT_FREE_PET, Player.CurrentPetId);
        Assert.Equal(Pet.DEFAULT_FREE_PET, Pet.GetCurrentPet().PetId);
        host.Wait(0.2f);
        Assert.Equal("MainScene", EngineStandIn.LoadedLevelName);
    }
}
