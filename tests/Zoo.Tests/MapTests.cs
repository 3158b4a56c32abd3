/*
 * The tests drive the map scene the way a player would and then check both the dialogs and the
 * player's saved state. A test loads "MainScene" through TestWorld, then clicks buttons by name or
 * calls the handlers of MainSenceUI and its dialog controllers directly, and steps or waits frames
 * so that tweens and server answers can finish. The tests share one Player, so a test that changes
 * stage, hearts, keys, diamonds or guides sets them back at its end for the tests that follow.
 * Tests that go through the server call Until on a condition, and the test fails if the condition
 * does not come true within TestWorld's bound.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using zoo;
using Object = UnityEngine.Object;

/// <summary>
/// The map scene and its dialogs, as a player uses them; the game's requests go to a server stand-in of
/// the tests' own, so no other run's server answers them.
/// </summary>
public class MapTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so the world is started with its server before
    /// every test.
    /// </summary>
    public MapTests()
    {
        TestWorld.StartWithServer();
    }

    /// <summary>
    /// Every read calls TestWorld.Start first, so the static helpers such as Held get the current
    /// player even when no test code has run before them.
    /// </summary>
    private static Player Player { get { TestWorld.Start(); return zooGame.Instance.CurrentPlayer; } }

    /// <summary>The map loaded, its panels made (a frame after its Start).</summary>
    private static MainSenceUI Map()
    {
        TestWorld.Load("MainScene").Step(3);
        // FindObjectOfType returns the first active MainSenceUI, or null if the scene made none.
        return Object.FindObjectOfType<MainSenceUI>();
    }

    /// <summary>Frames until the server's answer has done its work.</summary>
    private static void Until(Func<bool> done)
    {
        // TestWorld.Until reports false once its bound of 15 is used up, and that fails the test.
        Assert.True(TestWorld.Until(done, 15));
    }

    private static string Text(GameObject parent, string name)
    {
        // GetComponentsInChildren skips inactive labels and also checks the parent itself. First
        // throws if no active label has that name.
        return parent.GetComponentsInChildren<UILabel>().First(label => label.name == name).text;
    }

    [Fact]
    public void StageButtonOpensThePopupOfItsStageAndLockedOnesDoNot()
    {
        MainSenceUI map = Map();
        int stage = Player.CurrentStage;
        // The stage after the current one is locked, so clicking it must leave the popup hidden.
        TestWorld.Host.Click((stage + 1).ToString());
        Assert.False(map.passStageConditionGameObject.activeSelf);
        TestWorld.Host.Click(stage.ToString());
        PassConditionController popup = map.passStageConditionGameObject.GetComponent<PassConditionController>();
        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal("第" + stage + "关", popup.currentStage.text);
        // The popup's first condition row shows the stage's Score1 threshold.
        Assert.Equal("达到" + popup.StageData.StageCondition.Score1 + "分", popup.passConditionContainer[0].GetComponentInChildren<UILabel>().text);
        bool noStar = Player.GetPassedLevelScoreStar(stage) == StageData.ScoreStar.ZERO_STAR;
        // The first empty-star sprite is shown exactly when the player has no stars on this stage.
        Assert.Equal(noStar, popup.mScoreStarUiController.UnScoreSpriteList[0].gameObject.activeSelf);
        // Opening stage 9 by its handler, without a click, must refresh the popup's condition text
        // for that stage's data.
        map.OnStageItemClick(9);
        Assert.True(popup.StageData.StageCondition.Score1 > 0 && popup.StageData.StageCondition.Step > 0);
        Assert.Equal("达到" + popup.StageData.StageCondition.Score1 + "分", popup.passConditionContainer[0].GetComponentInChildren<UILabel>().text);
        // Each boss stage's popup shows its own boss, not the one of the stage opened before it.
        string tables = Resources.Folder;
        // The stage tables are redirected to files written for stages 90 and 91, which have
        // different BOSSID values. The folder is restored before the assert, so a failure cannot
        // leave later tests reading these files.
        Resources.Folder = TestStage.Write(90, GameSceneTests.Layout(), "BOSSID|1", "PASS|(9,1)");
        TestStage.Write(91, GameSceneTests.Layout(), "BOSSID|3", "PASS|(9,1)");
        map.OnStageItemClick(90);
        map.OnStageItemClick(91);
        Resources.Folder = tables;
        // Stage 91 was opened last and its BOSSID is 3, so a popup still holding stage 90's boss
        // would show 1 here.
        Assert.Equal(3, popup.StageData.StageCondition.Monster);
    }

    [Fact]
    public void SideStagesOpenFromTheMapEachAfterTheOneBefore()
    {
        int stage = Player.CurrentStage;
        // Stage 21 is where the two side stages hang. Thirty hearts cover the heart that starting
        // a game spends.
        Player.CurrentStage = 21;
        Player.HeartNumber = 30;
        MainSenceUI map = Map();
        Assert.Equal(new[] { 21001, 21002 }, map.branchItemList.Select(item => item.StageId));
        Assert.True(map.branchItemList[0].StageItemData.mIsEnabled);
        // Only the first side stage is open at the start, and the second waits for it.
        Assert.False(map.branchItemList[1].StageItemData.mIsEnabled);
        TestWorld.Host.Click("21001");
        PassConditionController popup = map.passStageConditionGameObject.GetComponent<PassConditionController>();
        Assert.True(popup.gameObject.activeSelf);
        // The click stores the side stage's id as the game's current stage.
        Assert.Equal(21001, zooGame.CurrentStage);
        popup.StartGame();
        map.itemChoosedGameobject.GetComponent<ItemsChoosedController>().StartGame();
        TestWorld.Host.Step(3);
        // The popup's start opens the items dialog, and that dialog's start loads the game scene
        // within three frames.
        Assert.Equal("GameScene", EngineStandIn.LoadedLevelName);

        Player.AddPassedStageData(21001, new StageData(21001, 1000, StageData.ScoreStar.ONE_STAR));
        map = Map();
        // The lit and open states are checked after a wait of 1.5 seconds.
        TestWorld.Host.Wait(1.5f);
        // Once 21001 has a one-star pass, its item is lit and 21002 becomes open.
        Assert.True(map.branchItemList[0].StageItemData.mIsLighted);
        Assert.True(map.branchItemList[1].StageItemData.mIsEnabled);
        Player.CurrentStage = stage;
        Player.HeartNumber = 30;
    }

    [Fact]
    public void AWonStageWithTheNextChosenMovesTheMarkerOnceThenOpensTheNextPopup()
    {
        int stage = Player.CurrentStage;
        Player.CurrentStage = 5;
        // Stage 5 is passed with one star so that stage 6 is the next one.
        Player.StagePassed(5, StageData.ScoreStar.ONE_STAR, 1000);
        // What the result dialog's next-stage button sets before the map loads.
        zooGame.CurrentStage = 6;
        zooGame.Instance.NextStage = true;
        MainSenceUI map = Map();
        TestWorld.Host.Wait(0.7f);
        // The marker gets exactly one TweenPosition, which shows its walk to the next stage is not
        // started twice.
        Assert.Single(map.PlayerGameObject.GetComponents<TweenPosition>());
        TestWorld.Host.Wait(1);
        // Once the walk has ended, the popup opens on its own for stage 6.
        Assert.Equal("第6关", map.passStageConditionGameObject.GetComponent<PassConditionController>().currentStage.text);
        Player.CurrentStage = stage;
    }

    [Fact]
    public void ItemsDialogStartSpendsAHeartAndTheChosenToolAndLoadsTheGame()
    {
        MainSenceUI map = Map();
        // The hearts are set after the map loads and before the start, so the expected 29 is 30
        // less the one game.
        Player.HeartNumber = 30;
        Player.AddTool(ChessToolType.BEFORE_SPECIALGAS, 1);
        int tools = Player.GetToolCount(ChessToolType.BEFORE_SPECIALGAS);
        map.OnStageItemClick(1);
        map.passStageConditionGameObject.GetComponent<PassConditionController>().StartGame();
        // The button named "Tool2" is expected to select BEFORE_SPECIALGAS. The tool added above
        // makes sure at least one is held.
        TestWorld.Host.Click("Tool2");
        map.itemChoosedGameobject.GetComponent<ItemsChoosedController>().StartGame();
        Assert.Equal(29, Player.HeartNumber);
        Assert.Equal(tools - 1, Player.GetToolCount(ChessToolType.BEFORE_SPECIALGAS));
        // The chosen tool is both taken from the player and queued as the only pre-game tool.
        ToolUseData chosen = Assert.Single(zooGame.Instance.BeforeGameToolTypeList);
        Assert.Equal(ChessToolType.BEFORE_SPECIALGAS, chosen.mToolType);
        TestWorld.Host.Step(3);
        Assert.Equal("GameScene", EngineStandIn.LoadedLevelName);
        Player.HeartNumber = 30;
        // The queue is cleared so later games start with no pre-game tool.
        zooGame.Instance.BeforeGameToolTypeList.Clear();
    }

    [Fact]
    public void DailySignCreditsTodaysGoodsAndAReSignWithNoDayMissedIsRefused()
    {
        // A fresh account is used so that today is not yet signed.
        TestWorld.NewAccount();
        Map().OnDailyLoginClick();
        DailyLoginController daily = Object.FindObjectOfType<DailyLoginController>();
        TestWorld.Host.Step();
        int signed = Player.dailylogin.LoginDay;
        int coins = Player.CoinNumber;
        daily.DailySign();
        // Signing goes to the server, and the new LoginDay only appears when its answer arrives.
        Until(() => Player.dailylogin.LoginDay != signed);
        signed = Player.dailylogin.LoginDay;
        // The coins grow by the coin goods of the day just signed. For example, if that day gives
        // coin goods of 100 and 50, the coins go up by 150.
        Assert.Equal(coins + Credit(signed, 2), Player.CoinNumber);
        Assert.True(daily.m_CloseBtn.activeSelf);
        Assert.False(daily.m_SignBtn.activeSelf);
        // Days start at 1 and the item list starts at 0, hence signed - 1.
        Assert.True(daily.DayDailyLoginItemList[signed - 1].DailyLoginItemData.IsSigned);

        // With today signed there is no missed day: the re-sign charges nothing and signs no further day.
        int price = GameConfig.Instance.DailyLogin.GetData(signed).ReSignInDiamond;
        // The player is given exactly the re-sign price, so any charge would bring the diamonds
        // below it.
        Player.DiamondNumber = price;
        daily.Retroactive();
        // The check waits until no request is still waiting, since a refused re-sign changes no
        // value that could be polled.
        Until(() => TestWorld.Waiting().Count == 0);
        Assert.Equal(signed, Player.dailylogin.LoginDay);
        Assert.Equal(price, Player.DiamondNumber);
        // The diamonds go back to 50, the amount other tests restore.
        Player.DiamondNumber = 50;
    }

    /// <summary>What the day's goods give of a kind (1 diamonds, 2 coins).</summary>
    private static int Credit(int day, int type)
    {
        // Only goods of the given type are summed. A day with no goods of that type gives 0.
        return GameConfig.Instance.DailyLogin.GetData(day).GoodsList.Where(g => g.Type == type).Sum(g => g.Num);
    }

    [Fact]
    public void CheckInCalendarMarksTheSignedDaysAndOffersTheMissedOnes()
    {
        // With this daily info the calendar must show days one to three signed and day four
        // unsigned.
        Player.dailylogin.SetDailyInfo(5, 3, 0, 0);
        Map().OnDailyLoginClick();
        DailyLoginController daily = Object.FindObjectOfType<DailyLoginController>();
        TestWorld.Host.Step();
        Assert.Equal(new[] { true, true, true, false }, daily.DayDailyLoginItemList.Take(4).Select(d => d.DailyLoginItemData.IsSigned));
        // The white color marks the add button as usable while a missed day can still be signed.
        Assert.Equal(Color.white, daily.m_AddBtn.GetComponent<UISprite>().color);
        Assert.True(daily.m_SignBtn.activeSelf);
        // The server's yes to day 3 credits its goods, one hammer (tools/MakeData), and they are saved.
        int hammers = Player.GetToolCount(ChessToolType.DISAPPEAR);
        zooGame.Instance.EventManager.DailyLoginComplete.Fire(0);
        // The event is fired by hand as the server's answer, and Player.Init() is what the saved
        // count is read through.
        Assert.Equal(hammers + 1, Player.Init().GetToolCount(ChessToolType.DISAPPEAR));
    }

    [Fact]
    public void ChapterLockOpensWithBearPawsAndDiamondsForTheMissingOnes()
    {
        int stage = Player.CurrentStage;
        // Stage 20 is the last one before the chapter lock. A two-star pass on it lets the lock
        // dialog open.
        Player.CurrentStage = 20;
        Player.AddPassedStageData(20, new StageData(20, 1000, StageData.ScoreStar.TWO_STAR));
        // The paws are topped up to exactly 15, whatever the player held before.
        Player.AddOrUpdatePackItem(PackItemType.BearPaw, 15 - Player.GetBearCount());
        Player.DiamondNumber = 50;
        MainSenceUI map = Map();
        map.OnBigStage2LockClick();
        UnlockBigStageController dialog = Object.FindObjectOfType<UnlockBigStageController>();
        Assert.Equal("20", dialog.NeedBearCount.text);
        // Twenty paws are needed and 15 are held, so the other 5 are bought with diamonds.
        Assert.Equal("50", dialog.DiamondCount.text);
        dialog.UseBearToUnlock();
        TestWorld.Host.Wait(3);
        Assert.False(Player.IsStageLock(21));
        Assert.Equal(21, Player.CurrentStage);
        // The unlock spends all 15 paws and all 50 diamonds, and the player is moved on to stage
        // 21.
        Assert.Equal(0, Player.DiamondNumber);
        Assert.Equal(0, Player.GetBearCount());
        Assert.False(map.BigStageUnlockList[0].activeSelf);
        // The unlock and the stage are undone so other tests see the chapter locked again.
        Player.ClearUnlocks();
        Player.CurrentStage = stage;
        Player.DiamondNumber = 50;
    }

    [Fact]
    public void PackShowsTheKeysAndATapShowsTheirTooltip()
    {
        Player.GoldKey = 2;
        MainSenceUI map = Map();
        map.OnPackButtonClick();
        TestWorld.Host.Step();
        // The pack shows the count of gold keys.
        Assert.Equal("2", Text(map.PackGameObject, "Number"));
        TestWorld.Host.Click("Slot1");
        ZToolTip tip = Object.FindObjectOfType<ZToolTip>();
        Assert.Equal("金钥匙", Text(tip.ContentContainer, "Title"));
        // A second tap on the same slot hides the tooltip.
        TestWorld.Host.Click("Slot1");
        Assert.False(tip.gameObject.activeSelf);
        Player.GoldKey = 0;
    }

    /// <summary>How much the player holds of a good of the randomgoods table.</summary>
    private static int Held(deploy.RANDOMGOODS goods)
    {
        // The goods' ElementType chooses which count of the player holds that goods.
        switch (goods.ElementType)
        {
            case cspb.ElementType.rGold: return Player.CoinNumber;
            case cspb.ElementType.rDiamond: return Player.DiamondNumber;
            case cspb.ElementType.rFlower: return Player.HeartNumber;
            // For items, SubId is cast to a tool type.
            case cspb.ElementType.rItem: return Player.GetToolCount((ChessToolType)goods.SubId);
            // Chips are summed over every entry with that id, so a chip split over several entries
            // still counts in full.
            case cspb.ElementType.rChip: return Player.PetChipList.Where(c => c.ChipId == goods.SubId).Sum(c => c.ChipNum);
            // Any other kind counts the pets with that id.
            default: return Player.PetList.Count(p => p.PetId == goods.SubId);
        }
    }

    [Fact]
    public void KeysDrawOneOrSixFromTheirPoolAndCreditTheGoodsDrawn()
    {
        // A fresh account is used so that the key pools and held goods start from known values.
        TestWorld.NewAccount();
        Player.CopperKey = 1;
        Player.SilverKey = 6;
        Map().OnExchangeTooItemClick();
        ExchangeToolController exchange = Object.FindObjectOfType<ExchangeToolController>();
        // Opening the exchange requests the gold pool first. The tab switches only make sense once
        // that answer has arrived.
        Until(() => Player.GoldKeyPool != null);
        exchange.OnCopperTabClick();
        // Each key pool holds 16 goods ids once the server has answered.
        Until(() => Player.CopperKeyPool != null && Player.CopperKeyPool.Count == 16);
        var pool = Player.CopperKeyPool.Select(id => GameConfig.Instance.RandomGoodsDataConfig.GetRandomGoodsData(id)).ToList();
        var before = pool.Select(Held).ToList();
        var drawn = new System.Collections.Generic.List<int>();
        // The handler keeps the list of ids that the draw event carries. It is removed after the
        // draw because EventManager outlives this test.
        Action<object> onDraw = goods => drawn = (System.Collections.Generic.List<int>)goods;
        zooGame.Instance.EventManager.RandomKeyComplete += onDraw;
        exchange.ExchangedTool();
        // One copper key pays for one draw, which puts a single result in the single-result slot.
        Until(() => Player.CopperKey == 0 && exchange.SingleExchangedResult.transform.childCount == 1);
        zooGame.Instance.EventManager.RandomKeyComplete -= onDraw;
        // The draw must have picked exactly one id. Its place in the pool gives both the count
        // from before the draw and the amount added.
        int prize = pool.FindIndex(g => g.ElementId == Assert.Single(drawn));
        Assert.Equal(before[prize] + pool[prize].Num, Held(pool[prize]));
        exchange.CloseSixExchangedResult();
        exchange.OnSilverTabClick();
        Until(() => Player.SilverKeyPool != null && Player.SilverKeyPool.Count == 16);
        exchange.RefreshTool();
        // Six silver keys pay for the six-draw, and every one of the six result slots gets one
        // result.
        Until(() => Player.SilverKey == 0 && exchange.SixExchangedResulList.All(r => r.transform.childCount == 1));
    }

    [Fact]
    public void KeysMissingForADrawAreOfferedAtTheirKindsPriceInDiamondsAndTooFewOpenTheStore()
    {
        Player.GoldKey = 0;
        Player.SilverKey = 4;
        Player.CopperKey = 0;
        Player.DiamondNumber = 20;
        MainSenceUI map = Map();
        map.OnExchangeTooItemClick();
        ExchangeToolController exchange = Object.FindObjectOfType<ExchangeToolController>();
        PurchaseKeyController purchase = map.PurchaseKeyDialog.GetComponent<PurchaseKeyController>();
        // Each row is the keys missing and their diamond price. Gold is 1 key for 40, silver is 2
        // keys for 60 (6 needed, 4 held), and copper is 1 key for 20.
        int[][] expected = { new[] { 1, 40 }, new[] { 2, 60 }, new[] { 1, 20 } };
        Action[] tabs = { exchange.OnGoldTabClick, exchange.OnSilverTabClick, exchange.OnCopperTabClick };
        Action[] draws = { exchange.ExchangedTool, exchange.RefreshTool, exchange.ExchangedTool };
        for (int i = 0; i < 3; i++)
        {
            // Each tab's draw fails for lack of keys and fills the purchase dialog for that kind.
            tabs[i]();
            draws[i]();
            Assert.Equal(expected[i][0].ToString(), purchase.KeyNumber.text);
            Assert.Equal(expected[i][1].ToString(), purchase.DiamondNumber.text);
        }
        // The dialog was filled last by the copper draw, so 20 diamonds buy 1 copper key and none
        // are left.
        purchase.SurePurchase();
        Assert.Equal(1, Player.CopperKey);
        Assert.Equal(0, Player.DiamondNumber);
        exchange.OnSilverTabClick();
        // Silver again asks 60 diamonds, but none are left, so confirming buys nothing and opens
        // the store.
        exchange.RefreshTool();
        purchase.SurePurchase();
        Assert.Equal(4, Player.SilverKey);
        Assert.True(GameObject.Find("UI Root/Store").activeSelf);
        Player.CopperKey = 0;
        Player.SilverKey = 0;
        Player.DiamondNumber = 50;
    }

    [Fact]
    public void StoreCreditsDiamondsOnlyForAPaidPurchase()
    {
        Map().OnStoreItemClick();
        TestWorld.Host.Step();
        StoreUIController store = GameObject.Find("UI Root/Store").GetComponent<StoreUIController>();
        int diamonds = Player.DiamondNumber;
        // Without a paid purchase, the buy must credit nothing and show the failure dialog.
        store.Buy(ConsumeIdConfig.StoreDiamondTwo);
        TestWorld.Host.Step(2);
        Assert.Equal(diamonds, Player.DiamondNumber);
        Assert.Equal("购买失败，请重试", Text(GameObject.Find("UI Root/CommonDialog"), "ContentLabel"));
        // The next purchase pays, and that credits 125 diamonds for StoreDiamondTwo.
        AndroidJavaObject.PayNextPurchase = true;
        store.Buy(ConsumeIdConfig.StoreDiamondTwo);
        TestWorld.Host.Step(2);
        Assert.Equal(diamonds + 125, Player.DiamondNumber);
        Player.DiamondNumber = diamonds;
    }

    [Fact]
    public void HeartsComeBackOneEveryEightMinutesUpToTheCap()
    {
        MainSenceUI map = Map();
        // This leaves the player with 26 hearts.
        map.DeductHeart(Player.HeartNumber - 26);
        HeartCountDown countDown = HeartCountDown.Current;
        // The countdown reads its saved start time when it is enabled again. Disabling it first
        // lets the new time take effect.
        countDown.enabled = false;
        // A start 2 intervals of 480 seconds and 10 seconds ago gives back 2 hearts, and 470
        // seconds remain, shown as 07:50, or 07:49 once a second has passed.
        PlayerPrefs.SetInt("key_count_down", (int)zooGame.Instance.GetCurrentTime() - 2 * 480 - 10);
        countDown.enabled = true;
        Assert.Equal(28, Player.HeartNumber);
        TestWorld.Host.Step();
        Assert.Matches("^07:(50|49) 后\\+1$", map.GiftHeartCountDown.text);
        // Away for three intervals (the clock moves on): all three hearts come back and the countdown keeps its seconds.
        map.DeductHeart(3);
        // diff is the offset between game time and the local clock. It is used to put the server
        // time back afterwards.
        long diff = zooGame.Instance.GetCurrentTime() - ZooUtils.GetCurrentTimeSecondsIgnoreTimeZone();
        zooGame.Instance.ServerTime = zooGame.Instance.GetCurrentTime() + 3 * 480;
        TestWorld.Host.Step(4);
        // Three intervals gave back the 3 hearts taken, 25 to 28, and the time left did not
        // change.
        Assert.Equal(28, Player.HeartNumber);
        Assert.Matches("^07:(50|49) 后\\+1$", map.GiftHeartCountDown.text);
        zooGame.Instance.ServerTime = ZooUtils.GetCurrentTimeSecondsIgnoreTimeZone() + diff;
        countDown.enabled = false;
        // A start 3 intervals ago gives back enough hearts to reach the cap, and at the cap the
        // countdown is hidden.
        PlayerPrefs.SetInt("key_count_down", (int)zooGame.Instance.GetCurrentTime() - 3 * 480);
        countDown.enabled = true;
        Assert.Equal(Player.MAX_GIFT_HEART, Player.HeartNumber);
        Assert.False(map.GiftHeartCountDown.gameObject.activeSelf);
    }

    [Fact]
    public void AboutAndSettingsOpenTheirDialogs()
    {
        MainSenceUI map = Map();
        map.OnAboutClick();
        Assert.True(map.AboutDialog.activeSelf);
        map.OnSettingButtonClick();
        Assert.True(map.settingGameObject.activeSelf);
    }

    [Fact]
    public void MapCameraFitsTheScreenAndFollowsADragWithinItsBounds()
    {
        Map();
        DragObject drag = Object.FindObjectOfType<DragObject>();
        // The expected size scales 0.667 by 1280/720 and by 0.94, about 1.115, and is compared to
        // 3 decimals.
        Assert.Equal(0.667f / (720f / 1280f) * 0.94f, drag.currentCamera.orthographicSize, 3);
        TestWorld.Host.Execute("drag 300 600 300 400");
        // A drag of 200 pixels upward moves the camera to y = 1.
        Assert.Equal(1f, drag.currentCamera.transform.localPosition.y, 3);
        TestWorld.Host.Execute("drag 300 600 300 0");
        // A drag past the top bound is held SpringDistance beyond maxPosition.
        Assert.Equal(drag.maxPosition.y + drag.SpringDistance, drag.currentCamera.transform.localPosition.y, 3);
    }

    [Fact]
    public void MenuTutorialGivesAFreeGoldKeyDrawAndLeadsThroughThePetSteps()
    {
        int stage = Player.CurrentStage;
        var pets = Player.PetList.ToList();
        var guides = Player.UserGuideList.ToList();
        // Guide steps after Stage1ClickBack are removed so the menu tutorial plays again.
        Player.UserGuideList.RemoveAll(g => g.Stage > zooConst.UIUserGuide.Stage1ClickBack);
        Player.CurrentStage = 2;
        // With no gold key, the guided draw can only be free.
        Player.GoldKey = 0;
        MainSenceUI map = Map();
        UIUserGuide guide = Object.FindObjectOfType<UIUserGuide>();
        Assert.Equal(zooConst.UIUserGuide.NpcGoAway, guide.CurrentGuide);
        guide.OnBgClick();
        Assert.Equal(zooConst.UIUserGuide.ExchangeTool, Object.FindObjectOfType<UIUserGuide>().CurrentGuide);
        map.OnExchangeTooItemClick();
        TestWorld.Host.Wait(1);
        Assert.Equal(zooConst.UIUserGuide.ExchangeGoldKey, Object.FindObjectOfType<UIUserGuide>().CurrentGuide);
        ExchangeToolController exchange = Object.FindObjectOfType<ExchangeToolController>();
        exchange.ExchangedTool();
        TestWorld.Host.Wait(4);
        // The guided draw gives the default free pet, and no gold key is spent.
        Assert.Equal("pethead" + Pet.DEFAULT_FREE_PET, exchange.SingleExchangedResult.GetComponentInChildren<UISprite>().spriteName);
        Assert.Equal(0, Player.GoldKey);
        exchange.CloseSixExchangedResult();
        TestWorld.Host.Wait(1);
        Assert.Equal(zooConst.UIUserGuide.CloseExchange, Object.FindObjectOfType<UIUserGuide>().CurrentGuide);
        exchange.OnBackPressed();
        TestWorld.Host.Wait(1);
        Assert.Equal(zooConst.UIUserGuide.ClickPet, Object.FindObjectOfType<UIUserGuide>().CurrentGuide);
        map.OnPetButtonClick();
        // Opening the pets closes the menu guide, and the pet container starts its own guide half
        // a second later.
        Assert.Null(Object.FindObjectOfType<UIUserGuide>());
        // The pet container takes the guide on: change the pet, choose the free one, close the container.
        TestWorld.Host.Wait(0.5f);
        PetMainController container = map.PetGameObject.GetComponent<PetMainController>();
        Assert.Equal("点击更换伙伴", Object.FindObjectOfType<UIUserGuide>().GuideTextLabel.text);
        container.GotoPetPack();
        TestWorld.Host.Wait(0.3f);
        Assert.Equal("点击确定选择皓皓", Object.FindObjectOfType<UIUserGuide>().GuideTextLabel.text);
        container.PetPackGameObject.GetComponent<PetNestUIController>().OnSureButtoClick();
        TestWorld.Host.Wait(0.5f);
        Assert.Equal("点击关闭石屋", Object.FindObjectOfType<UIUserGuide>().GuideTextLabel.text);
        container.ExitPetPage();
        TestWorld.Host.Wait(0.5f);
        Assert.Null(Object.FindObjectOfType<UIUserGuide>());
        // Closing the container finishes the last guide step, and that is saved as finished.
        Assert.True(Player.UserGuideList.Exists(g => g.Stage == zooConst.UIUserGuide.ClosePlayerPet && g.Finished));
        Player.CurrentStage = stage;
        // The pet list and the guide list are restored from the copies taken at the start.
        Player.PetList = pets;
        Player.UserGuideList.Clear();
        Player.UserGuideList.AddRange(guides);
    }
}
