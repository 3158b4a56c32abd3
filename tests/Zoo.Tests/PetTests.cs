/*
 * Drives the pet screens on the shared TestWorld. Each test sets the player's pets, diamonds,
 * coins or fruit level directly, opens a screen through the map or the choose-pet scene, and works
 * it by component calls, named clicks or typed drags. It then checks labels and player fields.
 * Tests that start the server first register a new account. Where the server must learn something,
 * they run frames in real time with TestWorld.Until and then fetch the server's copy again.
 */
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
    /// <summary>
    /// Read on each use rather than cached, so it always follows whatever player zooGame holds at
    /// that moment.
    /// </summary>
    private static zoo.Player Player { get { return zooGame.Instance.CurrentPlayer; } }

    private static void GivePets(params int[] petIds)
    {
        // Replaces the whole list. The first id given becomes the fighting pet, and GivePets()
        // with no ids leaves CurrentPetId at 0.
        Player.PetList.Clear();
        foreach (int id in petIds) Player.AddToPetList(new Pet(id, 0));
        Player.CurrentPetId = petIds.Length > 0 ? petIds[0] : 0;
    }

    /// <summary>The map, and the pet screens its pet button opens.</summary>
    private static PetMainController OpenPetContainer()
    {
        // Three frames let the map scene come up before its UI is looked up. The half second after
        // the button lets the pet container open before its controller is read.
        TestWorld.Load("MainScene").Step(3);
        var map = UnityEngine.Object.FindObjectOfType<MainSenceUI>();
        map.OnPetButtonClick();
        TestWorld.Host.Wait(0.5f);
        return map.PetGameObject.GetComponent<PetMainController>();
    }

    [Fact]
    public void HubShowsTheFightingPetAndTheFruit()
    {
        TestWorld.Start();
        GivePets(1, 3);
        // Pet 3 is made current after GivePets chose pet 1, so the hub's name, level and sprite
        // must follow pet 3.
        Player.CurrentPetId = 3;
        var hub = OpenPetContainer().PlayPetGameObject.GetComponent<PlayerPetController>();
        // This is pet 3's name in the pet table that tools/MakeData writes.
        Assert.Equal("小猴", hub.PetName.text);
        Assert.Equal("LV.1", hub.PetLeve.text);
        Assert.Equal("pet3", hub.PetSprite.spriteName);
        // The fruit slot's first child is a clone of the prefab named after the current fruit's
        // dwLevel2. At fruit level 1, MakeData gives (1 + 2) / 3 = 1, so the child is "1(Clone)".
        int kind = (int)FruitConfigDataLoader.GetInstance().GetCurrentFruitData().dwLevel2;
        Assert.Equal(kind + "(Clone)", hub.FruitContainerList[0].transform.GetChild(0).name);
    }

    [Fact]
    public void NestUnlocksAPetWithDiamondsReportsItAndSetsItToFight()
    {
        TestWorld.StartWithServer();
        TestWorld.NewAccount();
        GivePets(1);
        Player.DiamondNumber = 50;
        var main = OpenPetContainer();
        main.GotoPetPack();
        TestWorld.Host.Wait(0.1f);
        var nest = main.PetPackGameObject.GetComponent<PetNestUIController>();
        // A drag 200 points to the left moves the nest on to pet 2, which the player does not
        // hold, so its lock is shown.
        TestWorld.Host.Execute("drag 300 100 100 100");
        Assert.Equal("小兔", nest.CurrentPetName.text);
        Assert.True(nest.UnLockGameObject.activeSelf);
        // The pet table prices pet 2 at 40 × (2 − 1) = 40 diamonds, so UnlockPet takes the player
        // from 50 to 10.
        Assert.Equal("40", nest.UnLockDiamondNumber.text);
        nest.UnlockPet();
        Assert.Equal(10, Player.DiamondNumber);
        Assert.True(nest.SureGameObject.activeSelf);
        // Setting the unlocked pet to fight makes it current and refreshes the hub's name label.
        nest.SubmitFightPet();
        Assert.Equal(2, Player.CurrentPetId);
        Assert.Equal("小兔", main.PlayPetGameObject.GetComponent<PlayerPetController>().PetName.text);
        // The server knows the pet: a fresh pet list from it holds pet 2.
        TestWorld.Until(() => false, 2);
        // Clearing first means the check below can pass only on a list the server has sent back.
        Player.PetList.Clear();
        zoo.GameNetHandler.Instance.ReqGetPetList();
        Assert.True(TestWorld.Until(() => Player.PetList.Exists(p => p.PetId == 2)));
    }

    /// <summary>The player's pets, reported to the server.</summary>
    private static void GiveReportedPets(params int[] petIds)
    {
        GivePets(petIds);
        // Every pet given is also reported, so the server holds the same pets as the client. The
        // 1.2 real seconds let the reports leave.
        foreach (int id in petIds) zoo.GameNetHandler.Instance.ReqReportPet(id);
        TestWorld.Until(() => false, 1.2);
    }

    [Fact]
    public void DetailLevelsThePetUpByTheExperienceOfTheCardsChosen()
    {
        TestWorld.StartWithServer();
        TestWorld.NewAccount();
        GiveReportedPets(1);
        var main = OpenPetContainer();
        // Opens the detail page. Clicking Card1 then opens the chip picker, whose active items are
        // the cards held.
        main.PlayPetGameObject.GetComponent<PlayerPetController>().OnPetDetailClick();
        var host = TestWorld.Host;
        host.Wait(0.1f);
        host.Click("Card1");
        var picker = main.PetChipGameObject.GetComponent<PetChipUIController>();
        // Counts active items only, so cards that have been spent and hidden drop out.
        Func<int> cards = () => picker.ChipItemList.FindAll(item => item.gameObject.activeSelf).Count;
        int held = cards();
        // Picks two cards. OnSureClick hands them to the detail page, and OnUpgradePet sends the
        // level-up, whose reply sets TotalExp.
        host.Click("Chip1");
        host.Click("Chip2");
        picker.OnSureClick();
        var detail = main.PetDetailGameObject.GetComponent<PetDetailUIController>();
        detail.OnUpgradePet();
        var pet = Pet.GetCurrentPet();
        Assert.True(TestWorld.Until(() => pet.TotalExp > 0));
        // Two cards of 101 reach the experience level 1 asks for, and no further.
        int exp = 2 * zoo.GameConfig.Instance.GetChipConfig.GetChipData(101).ProvideExp;
        Assert.Equal(exp, pet.TotalExp);
        Assert.Equal(2, pet.CurrentLevel);
        Assert.Equal(exp - zoo.GameConfig.Instance.PetLevelDataConfig.GetLevelData(1).NextLevelNeedExp, pet.CurrentExperence);
        host.Wait(0.1f);
        Assert.Equal("LV.2", detail.PetLevel.text);
        host.Click("Card1");
        // The picker, reopened, shows two fewer active cards: the two that were spent.
        Assert.Equal(held - 2, cards());
    }

    [Fact]
    public void StarUpSpendsTheStarsChipsAndWithTooFewFailsAndSpendsNothing()
    {
        TestWorld.StartWithServer();
        TestWorld.NewAccount();
        GiveReportedPets(1);
        var main = OpenPetContainer();
        main.PlayPetGameObject.GetComponent<PlayerPetController>().OnPetDetailClick();
        TestWorld.Host.Wait(0.1f);
        var detail = main.PetDetailGameObject.GetComponent<PetDetailUIController>();
        var pet = Pet.GetCurrentPet();
        // The chip count and the star's chip need are read before the upgrade so the spend can be
        // checked. MakeData's star table sets NeedChipNum to 10 × (star − 1).
        int chips = pet.GetPetChipNumber();
        int need = pet.GetUpgradeStarTotlaChipNumber();
        detail.OnPetStarUpgradeClick();
        Assert.True(TestWorld.Until(() => pet.StarLevel == 2));
        TestWorld.Host.Wait(0.1f);
        // Two active star sprites show the new star level.
        Assert.Equal(2, detail.PetStarLevelList.FindAll(s => s.activeSelf).Count);
        Assert.Equal(chips - need, pet.GetPetChipNumber());
        var tips = UnityEngine.Object.FindObjectOfType<CommonTipsDialog>();
        Assert.Equal("小伙伴升星成功~", tips.ContentLabel.text);
        // The next star asks for more chips than are left.
        Assert.True(pet.GetUpgradeStarTotlaChipNumber() > pet.GetPetChipNumber());
        detail.OnPetStarUpgradeClick();
        // The failure appears on the same tips dialog once its reply has come through the frame
        // loop. The star level and chip count must stay as they were after the first upgrade.
        Assert.True(TestWorld.Until(() => tips.ContentLabel.text == "小伙伴升星失败，请重试~"));
        Assert.Equal(2, pet.StarLevel);
        Assert.Equal(chips - need, pet.GetPetChipNumber());
    }

    private static PetUIController OpenFruitPage()
    {
        var main = OpenPetContainer();
        main.PlayPetGameObject.GetComponent<PlayerPetController>().OnFruitDetailClick();
        TestWorld.Host.Wait(0.1f);
        return main.FruitDetailGameObject.GetComponent<PetUIController>();
    }

    [Fact]
    public void FruitUpgradeSpendsCoinsTooFewOpenTheStoreAndTheTopShowsNoNextLevel()
    {
        TestWorld.Start();
        GivePets(1);
        // The Fruit table's dwCost is 300 × (level − 1). Level 2 costs 300 of the 400 coins,
        // leaving 100, and level 3's 600 is shown as the next price.
        Player.FruitLevel = 1;
        Player.CoinNumber = 400;
        var fruit = OpenFruitPage();
        fruit.OnUpgradFruit();
        Assert.Equal(2, Player.FruitLevel);
        Assert.Equal(100, Player.CoinNumber);
        Assert.Equal("2", fruit.CurrentPetLevel.text);
        Assert.Equal("600", fruit.UpgradNextLevelCoin.text);
        // With 100 coins the second upgrade fails, and after a frame the store is open on coins.
        fruit.OnUpgradFruit();
        TestWorld.Host.Step();
        Assert.Equal(2, Player.FruitLevel);
        Assert.Equal(ConsumeType.COIN, UnityEngine.Object.FindObjectOfType<StoreUIController>().ConsumeType);

        // At the top level the page shows no next level.
        int top = FruitConfigDataLoader.GetInstance().GetFruitConfigCount();
        // One level below the top, the top container is still hidden. The upgrade then reaches the
        // top, which shows the top container and hides the next-level one.
        Player.FruitLevel = top - 1;
        Player.CoinNumber = 100000;
        // The page is reopened so that it reads the new fruit level.
        fruit = OpenFruitPage();
        Assert.False(fruit.TopLevelContainer.gameObject.activeSelf);
        fruit.OnUpgradFruit();
        Assert.Equal(top, Player.FruitLevel);
        Assert.True(FruitConfigDataLoader.GetInstance().IsMaxLevel(top));
        Assert.True(fruit.TopLevelContainer.gameObject.activeSelf);
        Assert.False(fruit.NextLevelContainer.gameObject.activeSelf);
    }

    private static string GuideText()
    {
        return UnityEngine.Object.FindObjectOfType<UIUserGuide>().GuideTextLabel.text;
    }

    [Fact]
    public void UnlockNeedsThePriceInDiamondsAndAFreePetIsNotSold()
    {
        TestWorld.Start();
        // The player holds only pet 2, so Next moves the nest to pet 3, priced at 40 × (3 − 1) =
        // 80 diamonds.
        GivePets(2);
        var main = OpenPetContainer();
        main.GotoPetPack();
        TestWorld.Host.Wait(0.1f);
        var nest = main.PetPackGameObject.GetComponent<PetNestUIController>();
        nest.Next();
        int price = new Pet(3, 0).GetUnlockDiamondNumber();
        // One diamond short: the unlock fails, nothing is spent, and the store opens on diamonds.
        Player.DiamondNumber = price - 1;
        nest.UnlockPet();
        TestWorld.Host.Step();
        Assert.False(new Pet(3, 0).IsActived());
        Assert.Equal(price - 1, Player.DiamondNumber);
        Assert.Equal(ConsumeType.DIAMOND, UnityEngine.Object.FindObjectOfType<StoreUIController>().ConsumeType);
        nest.Pre();
        nest.Pre();
        // Pet 1's price is 40 × 0 = 0. UnlockPet on it neither activates it nor spends a diamond.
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
        // Adds four cards, three of them id 101. The private grouping method is reached by
        // reflection and must give one entry per id, in first-seen order, each with its count.
        foreach (int id in new[] { 101, 102, 101, 101 })
            main.PetUpgradeDataList.Add(new PetUpgradeData(new zoo.PetChip { ChipId = id }));
        var grouped = (List<cspb.PetLevelUpChipInfo>)typeof(PetDetailUIController)
            .GetMethod("GetPetLevelUpChipList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .Invoke(main.PetDetailGameObject.GetComponent<PetDetailUIController>(), null);
        Assert.Equal(new[] { "101x3", "102x1" }, grouped.ConvertAll(c => c.chip_id + "x" + c.chip_num));
    }


    [Fact]
    public void NewPlayerChoosesFirstPetAndGoesToTheMap()
    {
        TestWorld.StartWithServer();
        TestWorld.NewAccount();
        // With no pets and no ChooseFirstPet guide record, the choose-pet scene starts with its
        // guide text showing.
        GivePets();
        Player.UserGuideList.RemoveAll(g => g.Stage == zooConst.UIUserGuide.ChooseFirstPet);
        var host = TestWorld.Load("ChoosePetScene");
        Assert.Equal("选择皓皓", GuideText());
        // Clicking the first pet makes DEFAULT_FREE_PET current, and within 0.2 game seconds
        // MainScene is loaded.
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
