using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The pet screens: the first pet of a new player, and the pet container the map opens (hub, nest, detail,
/// chip picker, fruit page); the server stand-in, when a test needs it, on a loopback port of its own.
/// </summary>
public class PetTests
{
    private static zoo.Player Player { get { return zooGame.Instance.CurrentPlayer; } }

    /// <summary>The game started and the client talking to a server stand-in of this test's own; the first
    /// reply names the player's account when it has none yet.</summary>
    private void StartWithServer()
    {
        TestWorld.StartWithServer();
        if (Player.Id_Server.Length == 0)
        {
            zoo.GameNetHandler.Instance.ReqServerTime();
            Assert.True(TestWorld.Until(() => Player.Id_Server.Length > 0));
        }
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
        TestWorld.Until(() => false, 2);
        Player.PetList.Clear();
        zoo.GameNetHandler.Instance.ReqGetPetList();
        Assert.True(TestWorld.Until(() => Player.PetList.Exists(p => p.PetId == 2)));
    }

    /// <summary>The player's pets, reported to the server, then as the server has them.</summary>
    private static void GiveReportedPets(params int[] petIds)
    {
        GivePets(petIds);
        foreach (int id in petIds) zoo.GameNetHandler.Instance.ReqReportPet(id);
        TestWorld.Until(() => false, 1.2);
        zoo.GameNetHandler.Instance.ReqGetPetList();
        TestWorld.Until(() => false, 1.2);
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
        Assert.True(TestWorld.Until(() => pet.CurrentLevel == level + 1));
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
        Assert.True(TestWorld.Until(() => pet.StarLevel == star + 1));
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
    public void UnlockNeedsThePriceInDiamondsAndAFreePetIsNotSold()
    {
        TestWorld.Start();
        GivePets(2);
        var main = OpenPetContainer();
        main.GotoPetPack();
        TestWorld.Host.Wait(0.1f);
        var nest = main.PetPackGameObject.GetComponent<PetNestUIController>();
        nest.Next();
        int price = new Pet(3, 0).GetUnlockDiamondNumber();
        Player.DiamondNumber = price - 1;
        nest.UnlockPet();
        TestWorld.Host.Step();
        Assert.False(new Pet(3, 0).IsActived());
        Assert.Equal(price - 1, Player.DiamondNumber);
        Assert.Equal(ConsumeType.DIAMOND, UnityEngine.Object.FindObjectOfType<StoreUIController>().ConsumeType);
        nest.Pre();
        nest.Pre();
        Assert.Equal(0, new Pet(1, 0).GetUnlockDiamondNumber());
        nest.UnlockPet();
        Assert.False(new Pet(1, 0).IsActived());
        Assert.Equal(price - 1, Player.DiamondNumber);
    }

    [Fact]
    public void LevelUpSendsEachChipOnceWithItsCount()
    {
        TestWorld.Start();
        GivePets(1);
        var main = OpenPetContainer();
        foreach (int id in new[] { 101, 102, 101, 101 })
            main.PetUpgradeDataList.Add(new PetUpgradeData(new zoo.PetChip { ChipId = id }));
        var grouped = (List<cspb.PetLevelUpChipInfo>)typeof(PetDetailUIController)
            .GetMethod("GetPetLevelUpChipList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .Invoke(main.PetDetailGameObject.GetComponent<PetDetailUIController>(), null);
        Assert.Equal(new[] { "101x3", "102x1" }, grouped.ConvertAll(c => c.chip_id + "x" + c.chip_num));
    }

    [Fact]
    public void FruitAtTheTopLevelShowsNoNextLevel()
    {
        TestWorld.Start();
        int top = FruitConfigDataLoader.GetInstance().GetFruitConfigCount();
        Player.FruitLevel = top - 1;
        Player.CoinNumber = 100000;
        var fruit = OpenFruitPage();
        Assert.False(fruit.TopLevelContainer.gameObject.activeSelf);
        fruit.OnUpgradFruit();
        Assert.Equal(top, Player.FruitLevel);
        Assert.True(FruitConfigDataLoader.GetInstance().IsMaxLevel(top));
        Assert.True(fruit.TopLevelContainer.gameObject.activeSelf);
        Assert.False(fruit.NextLevelContainer.gameObject.activeSelf);
    }

    [Fact]
    public void NewPlayerChoosesFirstPetAndGoesToTheMap()
    {
        StartWithServer();
        GivePets();
        Player.UserGuideList.RemoveAll(g => g.Stage == zooConst.UIUserGuide.ChooseFirstPet);
        var host = TestWorld.Load("ChoosePetScene");
        Assert.Equal("选择皓皓", GuideText());
        host.Click("Pet1(Clone)");
        Assert.Equal(Pet.DEFAULT_FREE_PET, Player.CurrentPetId);
        Assert.Equal(Pet.DEFAULT_FREE_PET, Pet.GetCurrentPet().PetId);
        host.Wait(0.2f);
        Assert.Equal("MainScene", EngineStandIn.LoadedLevelName);
        // The server knows the pet: a fresh pet list from it holds it.
        TestWorld.Until(() => false, 2);
        Player.PetList.Clear();
        zoo.GameNetHandler.Instance.ReqGetPetList();
        Assert.True(TestWorld.Until(() => Player.PetList.Exists(p => p.PetId == Pet.DEFAULT_FREE_PET)));
    }
}
