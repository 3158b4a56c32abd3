/*
 * Builds and drives the main map screen. On Start it instantiates the stage and star containers
 * from prefabs, sorts their children by numeric name, and styles each stage from the player's
 * progress. It then places the player marker, centres the scroll view and, a frame later, creates
 * the side panels. The zooGame flags JustPassedCurrentStage, RetryStage and NextStage decide, on
 * arrival, whether the marker tweens forward, the item chooser reopens, or a stage popup or unlock
 * dialog appears; the handlers clear the flags they consume. Events subscribed in OnEnable keep
 * the heart countdown, pet head and key dot current, and stage clicks resolve to a level id
 * (branch ids are big stage × 1000 + branch) that opens the pass-condition panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using deploy;
using UnityEngine;
using zoo;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class MainSenceUI : MonoBehaviour
{
    public GameObject passStageConditionGameObject;
    public GameObject itemChoosedGameobject;
    public GameObject settingGameObject;
    public GameObject tipsDialogGameObject;
    public GameObject StoreGameObject;
    public GameObject BuyConsumeGameObject;
    public GameObject PackGameObject;
    public GameObject DailyLoginGameObject;
    public GameObject PetGameObject;
    public GameObject ExchangedToolGameObject;
    public GameObject ExchangeToolButton;
    public UIWidget PetButton;
    public GameObject MoreGameObject;
    public GameObject AboutGameObject;
    public GameObject AboutDialog;
    public GameObject UnlockBigStageDialog;
    public GameObject PurchaseKeyDialog;

    public UICenterOnChild StageCenterOnChild;

    public UILabel GiftHeartCountDown;
    public GameObject PlayerGameObject;
    public UISprite PetHeadSprite;
    public UIScrollView MapScrollView;
    public UISprite KeyRedPoint;

    private int heartNumber;

    private int coinNumber;

    private int diamondNumber;

    /// <summary>
    /// Rebuilt in LoadStages and sorted by StageId; ids below 1000 go to stageItemList, all others
    /// to branchItemList.
    /// </summary>
    public List<StageItem> stageItemList = new List<StageItem>();
    public List<StageItem> branchItemList = new List<StageItem>();

    /// <summary>
    /// Lock overlays, indexed by the values of mBigStageGameObjectDic.
    /// </summary>
    public List<GameObject> BigStageUnlockList = new List<GameObject>(3);

    /// <summary>
    /// Levels above this value open the tips dialog instead of loading stage data.
    /// </summary>
    private int MAX_LEVEL = 1000000;

    public List<StageStarItemList> StarItemList = new List<StageStarItemList>();

    /// <summary>
    /// Maps the first stage of each locked big stage (21, 41, 61) to its overlay index in
    /// BigStageUnlockList; OnLockClick's 20, 40 and 60 plus one land on these keys.
    /// </summary>
    private readonly Dictionary<int, int> mBigStageGameObjectDic = new Dictionary<int, int>();

    /// <summary>
    /// Set by setupStageItemList to the GameObject of the stage equal to the current stage; the
    /// guide hand points at it.
    /// </summary>
    public GameObject CurrentStageItem { get; private set; }

    private void Awake()
    {
        // Starts the game BGM after 0.3 s through Loom only when another BGM status is active, so
        // returning from a level with the map music playing does not restart it.
        if (zooAudioManager.BgStatus != BGStatus.BGS_GAME)
        {
            zoo.Loom.QueueOnMainThread(() =>
            {
                zooAudioManager.PlayBGM(BGStatus.BGS_GAME, true);
            }, 0.3f);
        }



        if (AndroidInterfaceController.Current.IsShowAbout())
        {
            AboutGameObject.SetActive(true);
        }
        if (AndroidInterfaceController.Current.IsShowMoreGame())
        {
            MoreGameObject.SetActive(true);
        }

        // Filled here rather than in Start because InitBigStageUnlocks in Start iterates it; Add
        // throws on a duplicate key, which is safe only because Awake runs once per instance.
        mBigStageGameObjectDic.Add(21, 0);
        mBigStageGameObjectDic.Add(41, 1);
        mBigStageGameObjectDic.Add(61, 2);
    }

    private void Start()
    {
        // Callbacks are wired before LoadStages, because LoadStages can immediately open the
        // pass-condition panel or the store path through them.
        PassConditionController passConditionController = passStageConditionGameObject.GetComponent<PassConditionController>();
        passConditionController.showItemsDialogCallback = () => { itemChoosedGameobject.gameObject.SetActive(true); };

        ConsumeUIController consumeUIController = BuyConsumeGameObject.GetComponent<ConsumeUIController>();
        consumeUIController.mConsumePayClick = (type) => { DisplayStore(type); };
        MapScrollView.onDragStarted = onDragStarted;
        MapScrollView.onStoppedMoving = onDragFinished;
        // Hides overlays for already unlocked big stages before the stage items are styled.
        InitBigStageUnlocks();
        LoadStages();
        StartCoroutine(LaterLoadPanels());
    }

    /// <summary>
    /// Instantiates the side panels at the end of the frame and replaces the inspector references
    /// with the new instances, then waits one more frame before reparenting them under the UIRoot.
    /// </summary>
    private IEnumerator LaterLoadPanels()
    {
        yield return new WaitForEndOfFrame();
        UIRoot uiRoot = FindObjectOfType<UIRoot>();
        GameObject petContainer = ZooUtils.GetInstance("Prefabs/Main/PetContainer");
        PetGameObject = petContainer;
        GameObject pack = ZooUtils.GetInstance("Prefabs/Main/Pack");
        PackGameObject = pack;
        GameObject exchangeTool = ZooUtils.GetInstance("Prefabs/Main/ExchangeTool");
        ExchangedToolGameObject = exchangeTool;
        GameObject store = ZooUtils.GetInstance("Prefabs/Main/Store");
        StoreGameObject = store;
        GameObject dailyLogin = ZooUtils.GetInstance("Prefabs/Main/DailyLoginDialog");
        DailyLoginGameObject = dailyLogin;
        yield return new WaitForEndOfFrame();
        ResetPos(petContainer, uiRoot);
        ResetPos(pack, uiRoot);
        ResetPos(exchangeTool, uiRoot);
        ResetPos(store, uiRoot);
        ResetPos(dailyLogin, uiRoot);
    }

    /// <summary>
    /// Setting transform.parent keeps the world transform, so scale and local position are reset
    /// afterwards to sit the panel at the UIRoot origin at scale 1.
    /// </summary>
    private static void ResetPos(GameObject panel, UIRoot uiRoot)
    {
        panel.transform.parent = uiRoot.transform;
        panel.transform.localScale = new Vector3(1, 1, 1);
        panel.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Children of the stage container are named by stage number; int.TryParse leaves 0 for a name
    /// that does not parse, so those children and the "Player" child are skipped as stages.
    /// </summary>
    private void LoadStages()
    {
        GameObject stageContainerPrefab = ZooUtils.GetInstance("Prefabs/Main/StageContainer");
        GameObject stageContainer = GameObject.Find("StageContainer");
        ZooUtils.AttachParent(stageContainerPrefab, stageContainer);
        stageItemList = new List<StageItem>();
        branchItemList = new List<StageItem>();
        foreach (Transform childTransform in stageContainerPrefab.transform)
        {
            if (childTransform.name == "Player")
            {
                PlayerGameObject = childTransform.gameObject;
                PetHeadSprite = ZooUtils.FindChild(PlayerGameObject, "Logo").GetComponent<UISprite>();
                continue;
            }
            int stageId = 0;
            int.TryParse(childTransform.name, out stageId);
            if (stageId == 0) continue;
            StageItem stageItem = childTransform.gameObject.GetComponent<StageItem>();
            stageItem.StageId = stageId;
            // Main stages use plain numbers such as 25; branch stages use combined ids such as
            // 2003, so the 1000 threshold splits the two lists.
            if (stageId < 1000)
            {
                stageItemList.Add(stageItem);
            }
            else
            {
                branchItemList.Add(stageItem);
            }
        }
        // setupStageItemList relies on this order: after sorting, index i must hold stage i + 1.
        stageItemList.Sort((left, right) => left.StageId.CompareTo(right.StageId));
        branchItemList.Sort((left, right) => left.StageId.CompareTo(right.StageId));


        GameObject starContainerPrefab = ZooUtils.GetInstance("Prefabs/Main/StarContainer");
        GameObject starContainer = GameObject.Find("StarContainer");
        ZooUtils.AttachParent(starContainerPrefab, starContainer);
        StarItemList = new List<StageStarItemList>();
        foreach (Transform childTransform in starContainerPrefab.transform)
        {
            int stageId = 0;
            int.TryParse(childTransform.name, out stageId);
            if (stageId == 0) continue;
            StageStarItemList stageItem = childTransform.gameObject.GetComponent<StageStarItemList>();
            stageItem.StageId = stageId;
            StarItemList.Add(stageItem);
        }
        // Star groups are sorted the same way so UpdateStageStarState can highlight by position.
        StarItemList.Sort((left, right) => left.StageId.CompareTo(right.StageId));


        InitStageItemListData();

        InitPetHead();
        InitKeyRedPoint();

        // Assigned with = rather than +=, so this object replaces any earlier countdown callback.
        HeartCountDown.Current.CountDown = time => { UpdateCountDownText(time); };

        // The countdown label is shown only while hearts are not full; CosumeGoodChanged updates
        // it on later heart changes.
        GiftHeartCountDown.gameObject.SetActive(!zooGame.Instance.CurrentPlayer.IsHeartFull());
    }

    private void onDragStarted()
    {
        // The guide hand is hidden during a drag and shown again on CurrentStageItem once the
        // scroll stops moving.
        zooGame.Instance.UserGuideController.HideHand();
    }

    private void onDragFinished()
    {
        zooGame.Instance.UserGuideController.ShowHand(CurrentStageItem);
    }

    private void InitPetHead()
    {
        // With no current pet the head sprite keeps its prefab value.
        var pet = Pet.GetCurrentPet();
        if (pet == null)
        {
            return;
        }
        PetHeadSprite.spriteName = ZooUtils.ToPetHeadSpriteName(pet.PetId);
    }

    private void InitKeyRedPoint()
    {
        // The red dot shows when the combined gold, copper and silver key count is above zero.
        int keyNumber = zooGame.Instance.CurrentPlayer.GoldKey + zooGame.Instance.CurrentPlayer.CopperKey + zooGame.Instance.CurrentPlayer.SilverKey;
        KeyRedPoint.gameObject.SetActive(keyNumber > 0);
    }

    private void OnEnable()
    {
        // Each subscription here is removed in OnDisable, so handlers do not fire on a disabled or
        // destroyed map.
        zooGame.Instance.EventManager.UserConsumeGoodChanged += CosumeGoodChanged;
        zooGame.Instance.EventManager.BackToMainMap += BackToMainMap;
        zooGame.Instance.EventManager.CurrentPetChanged += this.OnPetChanged;
        zooGame.Instance.EventManager.UserKeyChanged += OnUserKeyChanged;
    }
    

    void OnPetChanged()
        {
            InitPetHead();
        }

    void OnUserKeyChanged()
    {
        InitKeyRedPoint();
    }

    void BackToMainMap()
    {
        // Event handler for returning to the map: stage 2 continues the UI guide chain, and stage
        // 1 only points the hand at the current stage.
        if (zooGame.Instance.CurrentPlayer.CurrentStage == 2)
        {
            CheckStage2UserGuide();
        }else if (zooGame.Instance.CurrentPlayer.CurrentStage == 1)
        {
            zooGame.Instance.UserGuideController.ShowHand(CurrentStageItem);
        }
    }

    void CosumeGoodChanged(System.Object arg1, System.Object arg2)
    {
        // arg1 is unboxed to int and then cast to ConsumeType; only heart changes affect this
        // screen.
        ConsumeType type = (ConsumeType) (int) arg1;
        switch (type)
        {
            case ConsumeType.HEART:
                GiftHeartCountDown.gameObject.SetActive(!zooGame.Instance.CurrentPlayer.IsHeartFull());
                break;
        }
    }

    void OnDisable()
    {
        zooGame.Instance.EventManager.UserConsumeGoodChanged -= CosumeGoodChanged;
        zooGame.Instance.EventManager.BackToMainMap -= BackToMainMap;
        zooGame.Instance.EventManager.CurrentPetChanged -= this.OnPetChanged;
        zooGame.Instance.EventManager.UserKeyChanged -= OnUserKeyChanged;
    }

    /// <summary>
    /// Formats seconds as zero-padded mm:ss followed by a fixed suffix, e.g. 125 → minute 2, second
    /// 5 → "02:05"; 3600 gives "60:00", since minutes are not capped.
    /// </summary>
    private void UpdateCountDownText(int leftTime)
    {
        int minute = leftTime/60;
        int second = leftTime%60;
        string minuteStr = minute + string.Empty;
        if (minute < 10)
        {
            minuteStr = "0" + minuteStr;
        }
        string secondStr = second + string.Empty;
        if (second < 10)
        {
            secondStr = "0" + secondStr;
        }
        GiftHeartCountDown.text = minuteStr + ":" + secondStr + " 后+1";
    }

    /// <summary>
    /// Highlights the first level entries of the sorted star list and clears the rest; level 3
    /// lights indices 0, 1 and 2.
    /// </summary>
    private void UpdateStageStarState(int level)
    {
        for (int i = 0; i < StarItemList.Count; ++i)
        {
            if (i < level)
            {
                StarItemList[i].IsHightLight = true;
            }
            else
            {
                StarItemList[i].IsHightLight = false;
            }
        }
    }

    /// <summary>
    /// Decides the arrival behaviour from the zooGame flags. A just-passed stage animates the
    /// marker from the previous stage; otherwise everything snaps to the current stage. The
    /// RetryStage and NextStage checks run afterwards, independently.
    /// </summary>
    private void InitStageItemListData()
    {
        if (stageItemList.Count <= 0) return;
        if (zooGame.Instance.JustPassedCurrentStage)
        {
            // With the next stage chosen and open, this move also opens its popup, and the move below
            // is not started a second time.
            StartCoroutine(MoveToNextStage(zooGame.Instance.NextStage && !zooGame.Instance.CurrentPlayer.IsStageLock(zooGame.CurrentStage)
                && zooGame.CurrentStage == zooGame.Instance.CurrentPlayer.CurrentStage));
        }
        else
        {
            int currentStage = zooGame.Instance.CurrentPlayer.CurrentStage;
            setupStageItemList(currentStage);
            setupBranchStageItemList(currentStage);
            StartCoroutine(CenterOnStage());
            InitPlayerPosition(currentStage);
            StartCoroutine(LaterInitUserGuide1());
        }
        if (zooGame.Instance.RetryStage)
        {
            StartCoroutine(ShowoItemChoosedLater());
        }

        // For a chosen next stage: a locked one opens the unlock dialog after 0.5 s; the player's
        // own current stage gets the animated move with a popup (skipped if the branch above
        // already started it); any other stage opens its popup directly.
        if (zooGame.Instance.NextStage)
        {
            if (zooGame.Instance.CurrentPlayer.IsStageLock(zooGame.CurrentStage))
            {
                StartCoroutine(LaterShowBigStageUnlock());
            }
            else if (zooGame.CurrentStage == zooGame.Instance.CurrentPlayer.CurrentStage)
            {
                if (!zooGame.Instance.JustPassedCurrentStage)
                {
                    StartCoroutine(MoveToNextStage(true));
                }
            }
            else
            {
                StartCoroutine(ShowStagePopupIfNeed());
            }
        }
    }


    /// <summary>
    /// Waits one frame so the panel opens after the map is built, then clears RetryStage so it
    /// fires once.
    /// </summary>
    private IEnumerator ShowoItemChoosedLater()
    {
        yield return new WaitForEndOfFrame();
        itemChoosedGameobject.gameObject.SetActive(true);
        zooGame.Instance.RetryStage = false;
    }

    private IEnumerator LaterShowBigStageUnlock()
    {
        yield return new WaitForSeconds(0.5f);
        ShowUnlockBigStageDialog(zooGame.CurrentStage);
    }

    /// <summary>
    /// During the first two stages the pet and exchange buttons are disabled; stage 2 re-enables
    /// the exchange button and runs the guide chain, and stage 1 only shows the hand.
    /// </summary>
    private IEnumerator LaterInitUserGuide1()
    {
        yield return new WaitForEndOfFrame();
        int level = zooGame.Instance.CurrentPlayer.CurrentStage;
        if (level <= 2)
        {
            ZooUtils.MarkDisable(PetButton);
            ZooUtils.MarkDisable(ExchangeToolButton.GetComponent<UIWidget>());
        }
        if (level == 2)
        {
            ZooUtils.MarkEnable(ExchangeToolButton.GetComponent<UIWidget>());
            CheckStage2UserGuide();
        }else if (level == 1)
        {
            zooGame.Instance.UserGuideController.ShowHand(CurrentStageItem);
        }
        
    }

    /// <summary>
    /// Shows at most one guide per call, in a fixed order: NpcGoAway, then ExchangeTool, then
    /// ClickPet, otherwise the hand. The pet button is re-enabled only once the first two guides
    /// are done.
    /// </summary>
    void CheckStage2UserGuide()
    {
        if (zooGame.Instance.UserGuideController.NeedShowUIGuide(zooConst.UIUserGuide.NpcGoAway))
        {
            zooGame.Instance.UserGuideController.InitUIGuide(zooConst.UIUserGuide.NpcGoAway);
            zooGame.Instance.UserGuideController.ShowLastUIGuide();

            // For the NpcGoAway step the pet list is reset to a single default free pet, which is
            // then selected.
            zooGame.Instance.CurrentPlayer.PetList.Clear();
            var petItem = Pet.CreateDefaultFreePet();
            zooGame.Instance.CurrentPlayer.AddToPetList(petItem);
            zooGame.Instance.CurrentPlayer.CurrentPetId = Pet.DEFAULT_FREE_PET;
        }
        else if(zooGame.Instance.UserGuideController.NeedShowUIGuide(zooConst.UIUserGuide.ExchangeTool))
        {
            zooGame.Instance.UserGuideController.InitUIGuide(zooConst.UIUserGuide.ExchangeTool, ExchangeToolButton);
            zooGame.Instance.UserGuideController.ShowLastUIGuide();
        }else
        {
            ZooUtils.MarkEnable(PetButton);
            if (zooGame.Instance.UserGuideController.NeedShowUIGuide(zooConst.UIUserGuide.ClickPet))
            {
                zooGame.Instance.UserGuideController.InitUIGuide(zooConst.UIUserGuide.ClickPet,PetButton.gameObject);
                zooGame.Instance.UserGuideController.ShowLastUIGuide();
            }
            else{
                zooGame.Instance.UserGuideController.ShowHand(CurrentStageItem);
            }

           
        }
    }

    /// <summary>
    /// Styles the map as if the player were still on the stage before the current one and places
    /// the marker there. After 0.6 s it tweens to the current stage.
    /// </summary>
    private IEnumerator MoveToNextStage(bool showStagePopup)
    {
        int currentStage = zooGame.Instance.CurrentPlayer.CurrentStage - 1;
        InitPlayerPosition(currentStage);
        setupStageItemList(currentStage);
        setupBranchStageItemList(currentStage);
        StartCoroutine(CenterOnStage());
        yield return new WaitForSeconds(0.6f);
        TweenCurrentStageToNextStage(showStagePopup);
    }

    void CheckBigStageUnlock()
    {
        
    }



    /// <summary>
    /// Tweens the marker over 0.6 s from the previous stage's anchor to the current one. Unlocking
    /// 21 moves it from stage 20's anchor to stage 21's.
    /// </summary>
    private void TweenCurrentStageToNextStage(bool showStagePopup)
    {
        int currentStage = zooGame.Instance.CurrentPlayer.CurrentStage;
        Vector2 startPos = GetPlayerPosition(currentStage - 1);
        Vector2 targetPos = GetPlayerPosition(currentStage);
        TweenPosition tweenPosition = PlayerGameObject.AddComponent<TweenPosition>();
        tweenPosition.from = startPos;
        tweenPosition.to = targetPos;
        tweenPosition.duration = 0.6f;
        tweenPosition.AddOnFinished((() =>
        {
            // The tween component is destroyed on finish so each move adds a fresh TweenPosition,
            // instead of finding an old one on the marker.
            DestroyImmediate(tweenPosition);
            // Re-styles with the real current stage so the new stage becomes CurrentStageItem at
            // scale 1.2, then clears JustPassedCurrentStage so the move is not repeated.
            setupStageItemList(zooGame.Instance.CurrentPlayer.CurrentStage);
            setupBranchStageItemList(zooGame.Instance.CurrentPlayer.CurrentStage);
            StartCoroutine(CenterOnStage());
            zooGame.Instance.JustPassedCurrentStage = false;
            if (showStagePopup)
            {
                StartCoroutine(ShowStagePopupIfNeed());
            }
            else
            {
                zooGame.Instance.UserGuideController.ShowHand(CurrentStageItem);
            }
            if (zooGame.Instance.CurrentPlayer.CurrentStage == 2)
            {
                CheckStage2UserGuide();
            }
            
        }));
        tweenPosition.PlayForward();
    }

    /// <summary>
    /// Runs only while NextStage is set, waits 0.2 s, opens the pass-condition panel for
    /// zooGame.CurrentStage, and clears NextStage.
    /// </summary>
    private IEnumerator ShowStagePopupIfNeed()
    {
        if (!zooGame.Instance.NextStage)
        {
            yield break;
        }

        yield return new WaitForSeconds(0.2f);

        int currentLevel = zooGame.CurrentStage;
        // Splits a branch id into big stage and branch, e.g. 2003 → big 2, branch 3. When no
        // branch config exists, the selection falls back to main stage big + 1, so 2003 becomes 3.
        if (currentLevel > 1000)
        {
            int big = currentLevel / 1000;
            int branch = currentLevel % 10;
            BRANCHSTAGEUNLOCK branchstage = GameConfig.Instance.BranchStageUnlock.GetData(big, branch);
            if (branchstage == null)
            {
                currentLevel = big + 1;
                zooGame.CurrentStage = currentLevel;
            }
        }
        passStageConditionGameObject.SetActive(true);
        passStageConditionGameObject.GetComponent<PassConditionController>().StageData =
            StageDataLoader.GetInstance().LoadStageData(currentLevel);
        zooGame.Instance.NextStage = false;

    }

    /// <summary>
    /// Assigns each sorted main stage its data by position: earlier stages are passed with their
    /// saved stars and clickable. The current stage is clickable and enlarged to 1.2, and later
    /// stages show zero stars and get no click handler.
    /// </summary>
    private void setupStageItemList(int currentStage)
    {
        var stageItemCount = stageItemList.Count;
        for (int i = 0; i < stageItemCount; i++)
        {
            int stageId = i + 1;

            //已经通关的，高亮显示
            if (stageId < currentStage)
            {
                StageData.ScoreStar scoreStar = zooGame.Instance.CurrentPlayer.GetPassedLevelScoreStar(stageId);
                StageItemData stageData = new StageItemData(stageId, true, false,scoreStar);
                stageItemList[i].StageItemData = stageData;
                stageItemList[i].transform.localScale = new Vector3(1, 1);
                UIEventListener.Get(stageItemList[i].gameObject).onClick = OnStageClick;
            }
            else if (stageId == currentStage)
            {
                CurrentStageItem = stageItemList[i].gameObject;
                bool isCurrentStagePass = zooGame.Instance.CurrentPlayer.IsStagePass(stageId);
                StageItemData stageData = new StageItemData(stageId, isCurrentStagePass, true,zooGame.Instance.CurrentPlayer.GetPassedLevelScoreStar(stageId));
                stageItemList[i].StageItemData = stageData;
                stageItemList[i].transform.localScale = new Vector3(1.2f, 1.2f);
                UIEventListener.Get(stageItemList[i].gameObject).onClick = OnStageClick;
             
            }
            else
            {
                StageItemData stageData = new StageItemData(stageId,false, false,StageData.ScoreStar.ZERO_STAR);
                stageItemList[i].StageItemData = stageData;
                stageItemList[i].transform.localScale = new Vector3(1, 1);
            }
        }
        UpdateStageStarState(currentStage);
    }

    /// <summary>
    /// A combined branch id is reduced to its big stage number, e.g. 3002 → 3, before comparing
    /// with each config row's BigStageId.
    /// </summary>
    private void setupBranchStageItemList(int curStageId)
    {
        if (curStageId > 1000)
            curStageId /= 1000;
        var branchItemCount = branchItemList.Count;
        for (int i = 0; i < branchItemCount; ++i)
        {
            // Pairs config row i with the i-th sorted branch item, so both must be in the same
            // order.
            BRANCHSTAGEUNLOCK data = GameConfig.Instance.BranchStageUnlock.GetDataByIndex(i);
            if (data != null)
            {
                if (data.BigStageId <= curStageId)
                {
                    // Builds the combined id, e.g. BigStageId 2 and StageId 3 → 2003, for the
                    // progress lookups below.
                    int stageId = data.BigStageId * 1000 + data.StageId;
                    bool isEnabled = false;
                    bool isLighted = false;
                    // A passed branch is lit but not enabled. An unpassed branch is enabled when
                    // it is the first of its big stage or the previous branch (2002 for 2003) is
                    // passed.
                    if (zooGame.Instance.CurrentPlayer.IsStagePass(stageId))
                    {
                        isLighted = true;
                        isEnabled = false;
                    }
                    else
                    {
                        if (data.StageId == 1)
                        {
                            isEnabled = true;
                        }
                        else
                        {
                            if (zooGame.Instance.CurrentPlayer.IsStagePass(stageId - 1))
                            {
                                isEnabled = true;
                            }
                        }
                    }
                    var scoreStar = zooGame.Instance.CurrentPlayer.GetPassedLevelScoreStar(stageId);
                    StageItemData stageData = new StageItemData(data.BigStageId,data.StageId, isLighted, isEnabled, scoreStar);
                    branchItemList[i].StageItemData = stageData;
                    branchItemList[i].transform.localScale = new Vector3(1.2f, 1.2f);
                    UIEventListener.Get(branchItemList[i].gameObject).onClick = OnStageClick;
                }
                else
                {
                    StageItemData stageData = new StageItemData(data.BigStageId, data.StageId, false, false, StageData.ScoreStar.ZERO_STAR);
                    branchItemList[i].StageItemData = stageData;
                    branchItemList[i].transform.localScale = new Vector3(1f, 1f);
                }

            }
        }
    }

    /// <summary>
    /// Defers placement to the end of the frame through MovePlayerPosition.
    /// </summary>
    private void InitPlayerPosition(int stage)
    {
        StartCoroutine(MovePlayerPosition(stage));
    }

    private IEnumerator MovePlayerPosition(int stage)
    {
        yield return new WaitForEndOfFrame();
        PlayerGameObject.transform.localPosition = GetPlayerPosition(stage);
    }

    /// <summary>
    /// The marker sits above the stage widget: stage y plus the widget height plus 30, at the same
    /// x. A branch id uses the config's 1-based Index into branchItemList; with no config it
    /// returns (-1, -1).
    /// </summary>
    private Vector2 GetPlayerPosition(int stage)
    {
        GameObject parent = null;
        if (stage > 1000)
        {
            int big = stage / 1000;
            // Only the last digit of the combined id is taken as the branch number: 2003 → 3.
            int branch = stage % 10;
            BRANCHSTAGEUNLOCK branchunlock = GameConfig.Instance.BranchStageUnlock.GetData(big, branch);
            if (branchunlock != null)
            {
                parent = branchItemList[branchunlock.Index - 1].gameObject;
            }
        }
        else
        {
            parent = stageItemList[stage - 1].gameObject;
        }
        if (parent != null)
        {
            var parentTrans = parent.transform;
            float y = parentTrans.localPosition.y + parent.GetComponent<UIWidget>().height + 30;
            return new Vector2(parent.transform.localPosition.x, y);
        }
        return new Vector2(-1, -1);
    }

    private IEnumerator CenterOnStage()
    {
        yield return new WaitForEndOfFrame();
        ScrollToCurrentStage();
    }

    /// <summary>
    /// Stages 1–3 need no scrolling, so the centring object is deactivated without a CenterOn call.
    /// Main stages at 77 or above centre on stage 77.
    /// </summary>
    private void ScrollToCurrentStage()
    {
        int currentStage = zooGame.Instance.CurrentPlayer.CurrentStage;
        if (currentStage <= 3)
        {
            StageCenterOnChild.gameObject.SetActive(false);
            return;
        }

        if (currentStage > 1000)
        {
            int big = currentStage / 1000;
            int branch = currentStage % 10;
            BRANCHSTAGEUNLOCK branchunlock = GameConfig.Instance.BranchStageUnlock.GetData(big, branch);
            if (branchunlock != null)
            {
                StageCenterOnChild.CenterOn(branchItemList[branchunlock.Index - 1].transform);
            }
        }
        else
        {
            if (currentStage >= 77)
            {
                currentStage = 77;
            }
            StageCenterOnChild.CenterOn(stageItemList[currentStage - 1].transform);
        }
        // The centring object is deactivated once CenterOn has run, so centring happens only
        // through this method.
        StageCenterOnChild.gameObject.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the level id from the clicked item's data: mStageNumber times 1000 plus
    /// mBranchStageId when a branch id is set, e.g. 2 and 3 → 2003; main stages keep mStageNumber.
    /// </summary>
    void OnStageClick(GameObject go)
    {
        zooGame.Instance.UserGuideController.HideHand();
        StageItem stageItem = go.GetComponent<StageItem>();
        if (stageItem == null)
        {
            return;
        }
        int stageId = stageItem.StageItemData.mStageNumber;
        int branchStageId = stageItem.StageItemData.mBranchStageId;
        if (branchStageId != 0)
        {
            stageId *= 1000;
            stageId += branchStageId;
        }
        OnStageItemClick(stageId);
    }

    public void OnStageItemClick(int level)
    {
        if (level > MAX_LEVEL)
        {
            tipsDialogGameObject.SetActive(true);
            CommonTipsDialogWithoutButton dialogWithoutButton =
                tipsDialogGameObject.GetComponent<CommonTipsDialogWithoutButton>();
            CommonTipsData commonTipsData = new CommonTipsData();
            commonTipsData.title = "提示";
            commonTipsData.content = "玩命开发中!";
            dialogWithoutButton.CommonTipsData = commonTipsData;
        }
        else
        {
            // The static CurrentStage is what ShowStagePopupIfNeed and the unlock checks read
            // later.
            zooGame.CurrentStage = level;
            passStageConditionGameObject.SetActive(true);
            passStageConditionGameObject.GetComponent<PassConditionController>().StageData =
                StageDataLoader.GetInstance().LoadStageData(level);
        }
    }

    public void OnSettingButtonClick()
    {
        if (settingGameObject != null)
        {
            settingGameObject.SetActive(true);
        }
    }

    public void OnPetButtonClick()
    {
        // Clicking the pet button completes the ClickPet guide only when that guide is the active
        // one.
        if (zooGame.Instance.UserGuideController.CurrentUiGuideIndex == zooConst.UIUserGuide.ClickPet)
        {
            zooGame.Instance.UserGuideController.FinishUIGuide(zooConst.UIUserGuide.ClickPet);
        }
        PetGameObject.SetActive(true);
    }

    public void OnMailButtonClick()
    {
    }

    public void OnPackButtonClick()
    {
        if (PackGameObject != null)
        {
            PackGameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The consume type is set before activation, so the store opens on the requested tab.
    /// </summary>
    private void DisplayStore(ConsumeType consumeType)
    {
        StoreUIController storeUiController = StoreGameObject.GetComponent<StoreUIController>();
        storeUiController.ConsumeType = consumeType;
        StoreGameObject.SetActive(true);
    }

    public void DeductHeart(int number)
    {
        // Firing UserConsumeGoodChanged with HEART makes CosumeGoodChanged refresh the countdown
        // label's visibility.
        zooGame.Instance.CurrentPlayer.HeartNumber -= number;
        zooGame.Instance.EventManager.UserConsumeGoodChanged.Fire(ConsumeType.HEART, zooGame.Instance.CurrentPlayer.HeartNumber);
    }

    public void OnDeductHeartAnimationFinished()
    {
    
    }

    public void OnItemsChoosedBackButtonClick()
    {
        // Going back from the item chooser returns to the pass-condition panel for the same stage.
        itemChoosedGameobject.SetActive(false);
        passStageConditionGameObject.SetActive(true);
    }

    public void OnDailyLoginClick()
    {
        if (DailyLoginGameObject != null)
        {
            DailyLoginGameObject.SetActive(true);
        }
    }

    public void OnStoreItemClick()
    {
        zooGame.Instance.ShowStore(ConsumeType.DIAMOND);
    }

    public void OnExchangeTooItemClick()
    {
        UserGuideController controller = zooGame.Instance.UserGuideController;
        // Finishing the ExchangeTool guide also sets IsGuard on the panel's controller before it
        // opens.
        if (controller.CurrentUiGuideIndex == zooConst.UIUserGuide.ExchangeTool)
        {
            controller.FinishUIGuide(zooConst.UIUserGuide.ExchangeTool);
            ExchangedToolGameObject.GetComponent<ExchangeToolController>().IsGuard = true;
        }
        if (ExchangedToolGameObject != null)
        {
            ExchangedToolGameObject.SetActive(true);
        }
    }

    public void OnMoreGameClick()
    {
        AndroidInterfaceController.Current.ViewMoreGames();
    }

    public void OnAboutClick()
    {
        AboutDialog.SetActive(true);
    }

    public void OnBigStage2LockClick()
    {
        OnLockClick(20);
    }

    /// <summary>
    /// Acts only when the player sits exactly on the last stage of the previous big stage and has
    /// passed it. If the next stage is already unlocked, nothing happens; otherwise the unlock
    /// dialog opens. In every other case the lock shakes, if this object has an Animator.
    /// </summary>
    void OnLockClick(int stageId)
    {
        if (zooGame.Instance.CurrentPlayer.CurrentStage == stageId &&
            zooGame.Instance.CurrentPlayer.IsStagePass(stageId))
        {
            int nextStage = stageId + 1;
            if (!zooGame.Instance.CurrentPlayer.IsStageLock(nextStage))
            {
                return;
            }
            ShowUnlockBigStageDialog(nextStage);
        }
        else
        {
            Animator stageLockAnimator = GetComponent<Animator>();
            if (stageLockAnimator)
            {
                stageLockAnimator.Play("ToolLockShake");
            }
        }
    }

    /// <summary>
    /// Hands this instance to the dialog so it can call UnlockBigStageSuccess with UnlockStage
    /// after a successful unlock.
    /// </summary>
    void ShowUnlockBigStageDialog(int nextStage)
    {
        UnlockBigStageController unlockBigStageController = UnlockBigStageDialog.GetComponent<UnlockBigStageController>();
        unlockBigStageController.MainSenceUi = this;
        unlockBigStageController.UnlockStage = nextStage;
        unlockBigStageController.gameObject.SetActive(true);
    }

    public void OnBigStage3LockClick()
    {
        OnLockClick(40);
    }

    public void OnBigStage4LockClick()
    {
        OnLockClick(60);
    }

    /// <summary>
    /// Moves both the player's current stage and the static selection to the unlocked stage.
    /// NextStage is set so the stage popup opens after the move.
    /// </summary>
    public void UnlockBigStageSuccess(int unlockStage)
    {
        zooGame.Instance.CurrentPlayer.CurrentStage = unlockStage;
        zooGame.CurrentStage = unlockStage;
        zooGame.Instance.NextStage = true;
        StartCoroutine(LaterUnlock(unlockStage));
        
    }

    private IEnumerator LaterUnlock(int unlockStage)
    {
        yield return new WaitForSeconds(0.2f);
        // unlockStage must be a key of mBigStageGameObjectDic (21, 41 or 61); any other value
        // throws KeyNotFoundException.
        int index = mBigStageGameObjectDic[unlockStage];
        GameObject bigStageUnlock = BigStageUnlockList[index];
        TweenAlpha tweenAlpha = bigStageUnlock.GetComponent<TweenAlpha>();
        if (tweenAlpha != null)
        {
            tweenAlpha.PlayForward();
        }
        // The overlay fades for 1 s and is then deactivated; the marker then moves from stage
        // unlockStage − 1 with a popup.
        yield return new WaitForSeconds(1f);
        bigStageUnlock.SetActive(false);

        StartCoroutine(MoveToNextStage(true));
    }

    /// <summary>
    /// An overlay is hidden when its big stage's first stage is no longer locked; locked ones keep
    /// their prefab state.
    /// </summary>
    void InitBigStageUnlocks()
    {
        foreach (var pair in mBigStageGameObjectDic)
        {
            if (!zooGame.Instance.CurrentPlayer.IsStageLock(pair.Key))
            {
                BigStageUnlockList[pair.Value].SetActive(false);
            }
        }
    }

    public void ShowPurchaseKeyDialog(PurchaseKeyData purchaseKeyData)
    {
        // Nothing opens when either the data or the dialog reference is null; the dialog is
        // activated before its data is assigned.
        if (purchaseKeyData == null || PurchaseKeyDialog == null)
        {
            return;
        }
        PurchaseKeyDialog.SetActive(true);
        PurchaseKeyController purchaseKeyController = PurchaseKeyDialog.GetComponent<PurchaseKeyController>();
        purchaseKeyController.PurchaseKeyData = purchaseKeyData;
    }

    public bool IsDialogShowing()
    {
        return false;
    }
}
