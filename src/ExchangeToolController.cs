/*
 * Drives a reward-exchange dialog where keys of three tiers are spent on random rewards, shown in
 * a grid of ExchangeToolItem slots. A tab click picks the tier, then fills the grid from the
 * player's cached pool or asks the server for one. The exchange buttons send a single or
 * six-result request, or open the purchase dialog when keys are short. Server replies arrive
 * through RandonKeyComplete, which routes them by list size either to refill the grid or to start
 * a spin that steps a highlight around the grid and stops on the first result id. When the spin
 * ends, the single or six-result panel is filled with prefabs built by GetExchangeItemById.
 * MaskGameObject blocks input from each request until the spin ends, an empty reply arrives or the
 * request times out, and tutorial mode (IsGuard) produces data and results locally.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using cspb;
using zoo;

/// <summary>
/// 对话框------兑换工具箱
/// </summary>
public class ExchangeToolController : CommonAnimationDialog
{
    #region 属性字段

    /// <summary>
    /// Base delay in seconds between spin steps; each step waits this plus a share of it that grows
    /// with the step index.
    /// </summary>
    private const float BASE_ANIMATION_DURATION = 0.04f;

    private const float ANIMATION_MAX_DURATION = 0.08f;

    private const int DEFAULT_MOVE_CYCLE = 2;

    /// <summary>
    /// Number of highlight moves in the current spin, set by UpdateToolChoosedResult to two full
    /// laps plus the steps needed to reach the chosen slot.
    /// </summary>
    private int mTotalMoveStep;

    /// <summary>
    /// Reward ids currently shown in the grid, in slot order; the spin target's slot index is
    /// looked up here.
    /// </summary>
    private List<int> mToolIdList = new List<int>();

    /// <summary>
    /// Reward id the spin must stop on: the single result, or the first id of a six-result batch.
    /// </summary>
    private int mChoosedToolId;

    /// <summary>
    /// Ids of the last six-result batch; they are shown one by one in the six-result panel and used
    /// to clear its slots on close.
    /// </summary>
    private List<int> mSixExchangeIdList = new List<int>();

    public List<ExchangeToolItem> ToolItemList = new List<ExchangeToolItem>();

    /// <summary>
    /// True while the spin coroutine runs; StartToolChoosedAnimation starts no new spin until it is
    /// cleared.
    /// </summary>
    private bool mIsPlaying = false;

    public UISprite CurrentTabMark;

    public UIToggle GoldTabToggle;

    public UIToggle SilverTabToggle;

    public UIToggle CopperTabToggle;

    /// <summary>
    /// Selected tier; it decides which key count is checked, which request type is sent and which
    /// cached pool is shown.
    /// </summary>
    private ToolTab mCurrentToolTab = ToolTab.Gold;

    public UILabel GoldKeyNumber;

    public UILabel SilverKeyNumber;

    public UILabel CopperKeyNumber;

    public GameObject ExchangeTooButton;

    public GameObject SixExchangeButton;

    public GameObject ExchangeOnceMidBackground;
    #endregion

    /// <summary>
    /// Tutorial flag; when set, grid data and exchange results are produced locally instead of
    /// through server requests.
    /// </summary>
    private bool isGuard = false;

    /// <summary>
    /// 是否为新手引导
    /// </summary>
    public bool IsGuard
    {
        get { return isGuard; }
        set { isGuard = value; }
    }

    /// <summary>
    /// Tween on the selection background; it is disabled during a spin, re-enabled when the spin
    /// ends, and disabled again in OnDisable.
    /// </summary>
    public TweenRotation ChooseToolBackgroundTween;


    //结果容器·
    public UIWidget ExchangedToolResultContainer;

    /// <summary>
    /// Root of the result panels; it is shown when a spin ends and hidden by
    /// CloseSixExchangedResult.
    /// </summary>
    public UIWidget ExchangedResultContainer;

    public GameObject ExchangeSixResultContainer;

    public GameObject SingleExchangeResultContainer;

    public GameObject SingleExchangedResult;

    public GameObject SingleExchangeReusltNumber;

    /// <summary>
    /// This list and SixExchangedResultContainer are indexed by position in mSixExchangeIdList, so
    /// each needs at least as many entries as a batch has ids.
    /// </summary>
    public List<GameObject> SixExchangedResulList = new List<GameObject>();

    public List<GameObject> SixExchangedResultContainer = new List<GameObject>();

    public List<UILabel> SixExchangedResultNumberList = new List<UILabel>();


    /// <summary>
    /// Unless in tutorial mode, selects the gold tier at once, which may send a pool request;
    /// ResetData then repeats the tab setup after the frame ends and fills the key labels. The
    /// handlers added here are removed in OnDisable, so the two must stay paired or handlers pile
    /// up across re-enables.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        if(!IsGuard)
			OnGoldTabClick();
        MaskGameObject.SetActive(false);
        StartCoroutine(ResetData());
        zooGame.Instance.EventManager.RandomKeyComplete += RandonKeyComplete;
        zooGame.Instance.EventManager.UserConsumeGoodChanged += OnConsumeGoodsChanged;
        zooGame.Instance.EventManager.NetTimeOutHandler += OnNetTimeOut;
    }

    /// <summary>
    /// Only a timeout of the key random request hides the mask, letting the player act again; other
    /// commands are ignored. The argument is unboxed as a command number.
    /// </summary>
    private void OnNetTimeOut(object arg1)
    {
        int cmd = (int)arg1;
        if (cmd == (int)Command.kKeyRandomReq)
        {
            MaskGameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 重新设置数据
    /// </summary>
    private IEnumerator ResetData()
    {
        yield return new WaitForEndOfFrame();

        if (!IsGuard)
        {
            GoldTabToggle.value = true;
            mCurrentToolTab = ToolTab.Gold;
            MoveTabMarkToTarget(GoldTabToggle.gameObject);
            int goldKeyNumber = zooGame.Instance.CurrentPlayer.GoldKey;
            UpdateExchangeButtonPosition();
            GoldKeyNumber.text = zooGame.Instance.CurrentPlayer.GoldKey + "";
            SilverKeyNumber.text = zooGame.Instance.CurrentPlayer.SilverKey + "";
            CopperKeyNumber.text = zooGame.Instance.CurrentPlayer.CopperKey + "";
        }
        else
        {
            // Tutorial mode builds one id per grid slot, cycling 1 to 12: with 16 slots the ids
            // are 1..12 then 1..4. The list goes through RandonKeyComplete, so it is routed by
            // size like a server reply and fills the grid only when there are 16 slots.
            List<int> randList = new List<int>();
            for (int i = 0; i < ToolItemList.Count; i++)
            {
                randList.Add(i % 12 + 1);
            }

            RandonKeyComplete(randList);
        }
    }

    /// <summary>
    /// Once the dialog has finished showing, starts the gold-key exchange guide step on the
    /// single-exchange button if the guide controller says it is due.
    /// </summary>
    protected override void OnShowFinished()
    {
        //新手引导
        if (zooGame.Instance.UserGuideController.NeedShowUIGuide(zooConst.UIUserGuide.ExchangeGoldKey))
        {
            zooGame.Instance.UserGuideController.InitUIGuide(zooConst.UIUserGuide.ExchangeGoldKey, ExchangeOnceButton);
            zooGame.Instance.UserGuideController.ShowLastUIGuide();
        }
    }

    /// <summary>
    /// 根据点击的Toggle 变化位置
    /// </summary>
    private void UpdateExchangeButtonPosition()
    {
        // The copper tier has no six-result exchange, so only ExchangeOnceMiddlerButton is shown;
        // the other tiers show the single and six-result buttons.
        if (mCurrentToolTab == ExchangeToolController.ToolTab.Copper)
        {
            SixExchangeButton.SetActive(false);
            ExchangeOnceButton.SetActive(false);
            ExchangeOnceMiddlerButton.SetActive(true);
        }
        else
        {
            SixExchangeButton.SetActive(true);
            ExchangeOnceButton.SetActive(true);
            ExchangeOnceMiddlerButton.SetActive(false);
        }
    }


    #region 请求兑换奖品结果

    /// <summary>
    /// Routes a key random reply by list length: 1 id is a single result, 16 ids are a new grid
    /// pool and 6 ids are a six-result batch. Any other non-empty length is ignored and leaves the
    /// mask as it is; an empty list hides the mask.
    /// </summary>
    private void RandonKeyComplete(object arg1)
    {
        List<int> resultList = (List<int>)arg1;
        if (ZooUtils.IsListEmpty(resultList))
        {
           MaskGameObject .SetActive (false);
            return;
        }
        int size = resultList.Count;
        if (size == 1)
        {
            HandleSingleKeyResult(resultList);
        }
        else if (size == 16)
        {
            HandlerRandonKeyPoolResult(resultList);
        }
        else if (size == 6)
        {
            string oldd = string.Empty;
            for (int i = 0; i < resultList.Count; i++)
            {
                oldd = oldd + "," + resultList[i];
            }
            HandlerRandomSixKeyPoolResult(resultList);
        }
    }


    /// <summary>
    /// Keeps the six ids for the result panel and spins to the first of them; the other five appear
    /// only in the panel after the spin.
    /// </summary>
    private void HandlerRandomSixKeyPoolResult(List<int> resultList)
    {
        mSixExchangeIdList.Clear();
        mSixExchangeIdList = resultList;
        int singleResultToolId = resultList[0];
        mChoosedToolId = singleResultToolId;
        UpdateToolChoosedResult(false);
    }

    /// <summary>
    /// Fills the six-result slots in order, 0.2 seconds apart; slot i gets a fresh prefab for
    /// mSixExchangeIdList[i], scaled to 0.8, replacing any previous child.
    /// </summary>
    private IEnumerator ShowSixExchangedResultDialog()
    {
        yield return new WaitForEndOfFrame();
        for (int i = 0; i < mSixExchangeIdList.Count; i++)
        {
            SixExchangedResultContainer[i].SetActive(true);
            GameObject resultItem = GetExchangeItemById(mSixExchangeIdList[i]);
            ZooUtils.RemoveChildren(SixExchangedResulList[i].gameObject);
            ZooUtils.AttachParent(resultItem, SixExchangedResulList[i].gameObject);
            resultItem.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            yield return new WaitForSeconds(0.2f);
        }
    }
    /// <summary>
    /// Passes a 16-id pool on to UpdateRandomToolList so the grid is refilled.
    /// </summary>
    private void HandlerRandonKeyPoolResult(List<int> resultList)
    {
        if (IsGuard)
        {
            UpdateRandomToolList(resultList);
        }
        else
        {
            UpdateRandomToolList(resultList);
        }
    }

    /// <summary>
    /// Spins to the single result id; the single-result panel is shown when the spin ends.
    /// </summary>
    private void HandleSingleKeyResult(List<int> resultList)
    {
        int singleResultToolId = resultList[0];
        mChoosedToolId = singleResultToolId;
        UpdateToolChoosedResult(true);
    }
    #endregion

    /// <summary>
    /// Refreshes all three key labels from the player whenever consumable goods change.
    /// </summary>
    private void OnConsumeGoodsChanged(object arg1, object arg2)
    {
        GoldKeyNumber.text = zooGame.Instance.CurrentPlayer.GoldKey + "";
        SilverKeyNumber.text = zooGame.Instance.CurrentPlayer.SilverKey + "";
        CopperKeyNumber.text = zooGame.Instance.CurrentPlayer.CopperKey + "";
    }

    /// <summary>
    /// Removes the handlers added in OnEnable, stops the background tween and then calls
    /// ToolCloseCallback if one is set.
    /// </summary>
    private void OnDisable()
    {
        zooGame.Instance.EventManager.RandomKeyComplete -= RandonKeyComplete;
        zooGame.Instance.EventManager.UserConsumeGoodChanged -= OnConsumeGoodsChanged;
        zooGame.Instance.EventManager.NetTimeOutHandler -= OnNetTimeOut;
        ChooseToolBackgroundTween.enabled = false;

        if (ToolCloseCallback != null)
        {
            ToolCloseCallback();
        }
    }


    /// <summary>
    /// Stores the list as the grid's id order and gives each slot its id. Only the shorter of the
    /// two lengths is used, so extra ids are dropped, and when the list is shorter the remaining
    /// slots keep their previous ids.
    /// </summary>
    private void UpdateRandomToolList(List<int> randomToolList)
    {
        mToolIdList = randomToolList;
        int listDataSize = mToolIdList.Count;
        int listUiSize = ToolItemList.Count;
        int minSize = Math.Min(listDataSize, listUiSize);

        for (int i = 0; i < minSize; i++)
        {
            ToolItemList[i].SetToolId(randomToolList[i]);
        }
    }

    #region 底部Tab页切换

    /// <summary>
    /// Every tab handler follows one pattern: select the tier, slide the tab mark, set the buttons,
    /// then show the player's cached pool, or request one when it is empty; the reply reaches the
    /// grid through RandonKeyComplete.
    /// </summary>
    public void OnGoldTabClick()
    {
        mCurrentToolTab = ToolTab.Gold;
        MoveTabMarkToTarget(GoldTabToggle.gameObject);
        int goldKeyNumber = zooGame.Instance.CurrentPlayer.GoldKey;
        UpdateExchangeButtonPosition();
        List<int> goldKeyPool = zooGame.Instance.CurrentPlayer.GoldKeyPool;
        if (ZooUtils.IsListEmpty(goldKeyPool))
        {
            zoo.GameNetHandler.Instance.ReqKeyRandom(cspb.KeyRandomType.rGoldKeyPool);
        }
        else
        {
            UpdateRandomToolList(goldKeyPool);
        }
    }

    public void OnSilverTabClick()
    {
        mCurrentToolTab = ToolTab.Silver;
        MoveTabMarkToTarget(SilverTabToggle.gameObject);
        int silverKeyNumber = zooGame.Instance.CurrentPlayer.SilverKey;
        UpdateExchangeButtonPosition();
        List<int> silverKeyPool = zooGame.Instance.CurrentPlayer.SilverKeyPool;
        if (ZooUtils.IsListEmpty(silverKeyPool))
        {
            zoo.GameNetHandler.Instance.ReqKeyRandom(cspb.KeyRandomType.rSilverKeyPool);
        }
        else
        {
            UpdateRandomToolList(silverKeyPool);
        }
    }

    public void OnCopperTabClick()
    {
        mCurrentToolTab = ToolTab.Copper;
        MoveTabMarkToTarget(CopperTabToggle.gameObject);
        UpdateExchangeButtonPosition();
        List<int> copperKeyPool = zooGame.Instance.CurrentPlayer.CopperKeyPool;
        if (ZooUtils.IsListEmpty(copperKeyPool))
        {
            zoo.GameNetHandler.Instance.ReqKeyRandom(cspb.KeyRandomType.rCopperKeyPool);
        }
        else
        {
            UpdateRandomToolList(copperKeyPool);
        }

    }
    #endregion

    #region 一次兑换

    /// <summary>
    /// In tutorial mode the result is produced locally as Pet.DEFAULT_FREE_PET without a request,
    /// and the gold-key guide step is finished. Otherwise the tier's key count is checked, gold by
    /// default: with none left the purchase dialog opens for one key; otherwise the request is sent
    /// and the mask blocks input until the spin ends or the request times out.
    /// </summary>
    public void ExchangedTool()
    {
        if (IsGuard)
        {
            MaskGameObject.SetActive(true);
            List<int> oneIdList = new List<int>();
            oneIdList.Add(Pet.DEFAULT_FREE_PET);
            HandleSingleKeyResult(oneIdList);
            UserGuideController guideController = zooGame.Instance.UserGuideController;
            if (guideController.CurrentUiGuideIndex == zooConst.UIUserGuide.ExchangeGoldKey)
            {
                guideController.FinishUIGuide(zooConst.UIUserGuide.ExchangeGoldKey);
            }
            return;
        }

        int keyNumber = zooGame.Instance.CurrentPlayer.GoldKey;
        cspb.KeyRandomType exchangeType = cspb.KeyRandomType.rGoldKey;
        if (mCurrentToolTab == ToolTab.Copper)
        {
            exchangeType = cspb.KeyRandomType.rCopperKey;
            keyNumber = zooGame.Instance.CurrentPlayer.CopperKey;
        }
        else if (mCurrentToolTab == ToolTab.Silver)
        {
            exchangeType = cspb.KeyRandomType.rSilverKey;
            keyNumber = zooGame.Instance.CurrentPlayer.SilverKey;
        }

        if (keyNumber < 1)
        {
            GotoPurchaseKey(1, keyNumber);
            return;
        }

        zoo.GameNetHandler.Instance.ReqKeyRandom(exchangeType);
        MaskGameObject.SetActive(true);
    }

    /// <summary>
    /// The spin length is two full laps plus the target index plus one. Example: 16 slots and a
    /// target at index 5 give 2*16+5+1 = 38 steps, and the last step, i = 37, lands on 37 % 16 = 5.
    /// </summary>
    private void UpdateToolChoosedResult(bool singleResult)
    {
        int toolIndex = GetChoosedToolIndex(mChoosedToolId);
        mTotalMoveStep = 2 * ToolItemList.Count + toolIndex + 1;

        StartToolChoosedAnimation(singleResult);
    }

    /// <summary>
    /// Returns the first slot whose id matches, so with duplicate ids the spin stops at the
    /// earliest one; an id that is not in the grid gives 0, so the spin ends on the first slot.
    /// </summary>
    private int GetChoosedToolIndex(int choosedToolId)
    {
        int choosedIndex = 0;
        for (int i = 0; i < mToolIdList.Count; i++)
        {
            if (choosedToolId == mToolIdList[i])
            {
                choosedIndex = i;
                break;
            }
        }
        return choosedIndex;
    }

    /// <summary>
    /// 六连抽
    /// </summary>
    public void RefreshTool()
    {
        // The six-result exchange is not offered for copper. It needs six keys of the tier (gold
        // unless silver is selected); with fewer, the purchase dialog asks for the shortfall, so
        // holding 2 keys means 4 to buy.
        if (mCurrentToolTab == ExchangeToolController.ToolTab.Copper)
        {
            return;
        }
        cspb.KeyRandomType exchangeType = cspb.KeyRandomType.rGoldKeyBatch;
        int keyNumber = zooGame.Instance.CurrentPlayer.GoldKey;
        if (mCurrentToolTab == ToolTab.Silver)
        {
            exchangeType = cspb.KeyRandomType.rSilverKeyBatch;
            keyNumber = zooGame.Instance.CurrentPlayer.SilverKey;
        }

        if (keyNumber < 6)
        {
            GotoPurchaseKey(6, keyNumber);
            return;
        }
        zoo.GameNetHandler.Instance.ReqKeyRandom(exchangeType);
        MaskGameObject.SetActive(true);
    }
    #endregion
    #region 跳转到购买锦囊
    /// <summary>
    /// Opens the purchase dialog for the current tier's key, asking for totalNumber minus hasNumber
    /// keys; does nothing when no MainSenceUI is found in the scene.
    /// </summary>
    private void GotoPurchaseKey(int totalNumber, int hasNumber)
    {
        MainSenceUI mainSenceUI = GameObject.FindObjectOfType<MainSenceUI>();
        if (mainSenceUI == null)
        {
            return;
        }
        PurchaseKeyData purchaseData = new PurchaseKeyData();
        if (mCurrentToolTab == ToolTab.Silver)
        {
            purchaseData.MKeyType = KeyType.SilverKey;
        }
        else if (mCurrentToolTab == ToolTab.Gold)
        {
            purchaseData.MKeyType = KeyType.GoldKey;
        }
        else if (mCurrentToolTab == ToolTab.Copper)
        {
            purchaseData.MKeyType = KeyType.CopperKey;
        }
        purchaseData.Number = totalNumber - hasNumber;
        mainSenceUI.ShowPurchaseKeyDialog(purchaseData);
    }
    #endregion

    /// <summary>
    /// 移动标签点
    /// </summary>
    /// <param name="target"></param>
    private void MoveTabMarkToTarget(GameObject target)
    {
        Vector2 toPosition = GetCurrentTabMarkToPosition(target);
        MoveTabMark(toPosition);
    }


    /// <summary>
    /// Adds a new TweenPosition on each call, which destroys itself when finished, sliding the mark
    /// over 0.3 seconds from its current position.
    /// </summary>
    private void MoveTabMark(Vector2 toPosition)
    {
        Vector2 fromPosition = CurrentTabMark.transform.localPosition;
        TweenPosition tweenPosition = CurrentTabMark.gameObject.AddComponent<TweenPosition>();
        tweenPosition.from = fromPosition;
        tweenPosition.to = toPosition;
        tweenPosition.duration = 0.3f;
        tweenPosition.AddOnFinished(delegate { UnityEngine.GameObject.DestroyImmediate(tweenPosition); });
        tweenPosition.PlayForward();
    }

    /// <summary>
    /// 计算坐标
    /// </summary>
    /// <param name="targetGameObject"></param>
    /// <returns></returns>
    private Vector2 GetCurrentTabMarkToPosition(GameObject targetGameObject)
    {
        // Keeps the mark's own y and takes only the target tab's x, so the mark slides
        // horizontally.
        return new Vector2(targetGameObject.transform.localPosition.x, CurrentTabMark.transform.localPosition.y);
    }

    #region 第一次选中动画

    /// <summary>
    /// Does nothing with an empty grid or while a spin is running, so a result that arrives
    /// mid-spin starts no second spin.
    /// </summary>
    private void StartToolChoosedAnimation(bool singleResult)
    {
        if (ToolItemList == null || ToolItemList.Count <= 0)
        {
            return;
        }

        if (mIsPlaying)
        {
            return;
        }

        mIsPlaying = true;

        // The background tween is turned off before the spin starts and on again when it ends.
        ChooseToolBackgroundTween.enabled = false;
        StartCoroutine(ToolChoosedAnimation(singleResult));
    }

    /// <summary>
    /// Steps the highlight once per move, wrapping around the grid and playing a switch sound, with
    /// each wait growing from 0.04 s toward 0.08 s. With 38 steps, step 0 waits 0.04 s and step 37
    /// waits 0.04 + 0.04*37/38, about 0.079 s. At the end it clears the preview and the busy flag,
    /// hides the mask and shows the single or six-result panel.
    /// </summary>
    private IEnumerator ToolChoosedAnimation(bool singleResult)
    {
        yield return new WaitForSeconds(BASE_ANIMATION_DURATION);
        int tempResult = 0;
        for (int i = 0; i < mTotalMoveStep; i++)
        {
            tempResult = i % ToolItemList.Count;
            SetCurrentChoosedItem(tempResult);
            ZooUtils.PlaySwitch();
            yield return new WaitForSeconds(GetAnimationDuration(i));
        }
        ChooseToolBackgroundTween.enabled = true;
        ZooUtils.RemoveChildren(ExchangedToolResultContainer.gameObject);
        mIsPlaying = false;
        MaskGameObject.SetActive(false);
        if (singleResult)
        {
            ShowSingleResultDialog();
        }
        else
        {
            ExchangedResultContainer.gameObject.SetActive(true);
            ExchangeSixResultContainer.gameObject.SetActive(true);
            SingleExchangeResultContainer.gameObject.SetActive(false);
            StartCoroutine(ShowSixExchangedResultDialog());
        }
    }

    /// <summary>
    /// 显示一次耳结果
    /// </summary>
    private void ShowSingleResultDialog()
    {
        // Shows the single-result panel with a fresh prefab of the chosen id at 1.2 scale,
        // replacing any previous child.
        ExchangedResultContainer.gameObject.SetActive(true);
        ExchangeSixResultContainer.gameObject.SetActive(false);
        SingleExchangeResultContainer.gameObject.SetActive(true);
        GameObject resultItem = GetExchangeItemById(mChoosedToolId);
        ZooUtils.RemoveChildren(SingleExchangedResult);
        ZooUtils.AttachParent(resultItem, SingleExchangedResult);
        resultItem.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
    }

    /// <summary>
    /// The delay after a step is the base plus the base times index divided by the step total, so
    /// it rises linearly over one spin.
    /// </summary>
    private float GetAnimationDuration(int index)
    {
        if (index < 0)
        {
            return mTotalMoveStep;
        }
        return BASE_ANIMATION_DURATION + (BASE_ANIMATION_DURATION * index / mTotalMoveStep);
    }

    /// <summary>
    /// Highlights only the slot at index and rebuilds the preview from that slot's id, destroying
    /// the previous preview, so a new prefab is instantiated on every step. Indices outside the
    /// grid are ignored; mToolIdList needs an entry for the index.
    /// </summary>
    private void SetCurrentChoosedItem(int index)
    {
        if (index < 0 || index >= ToolItemList.Count)
        {

            return;
        }
        int size = ToolItemList.Count;
        for (int i = 0; i < size; i++)
        {
            ToolItemList[i].SetItemToggle(i == index);
            if (i == index)
            {
                int toolId = mToolIdList[i];
                GameObject resultItem = GetExchangeItemById(toolId);
                ZooUtils.RemoveChildren(ExchangedToolResultContainer.gameObject);
                ZooUtils.AttachParent(resultItem, ExchangedToolResultContainer.gameObject);
                resultItem.transform.localScale = new Vector3(1, 1, 1);
            }
        }
    }
    #endregion

    #region Button事件
    /// <summary>
    /// Fires UserKeyChanged so other screens can refresh key counts, hides the dialog, leaves
    /// tutorial mode and completes the close-exchange guide step if it is the current one.
    /// </summary>
    public void OnBackPressed()
    {
        zooGame.Instance.EventManager.UserKeyChanged.Fire();
        OnHideDialog();
        this.isGuard = false;

        if (zooGame.Instance.UserGuideController.CurrentUiGuideIndex == zooConst.UIUserGuide.CloseExchange)
        {
            zooGame.Instance.UserGuideController.FinishUIGuide(zooConst.UIUserGuide.CloseExchange);
        }
    }

    /// <summary>
    /// Empties and hides the used six-result slots and the result panel, then schedules the close
    /// guide; outside tutorial mode the grid is refilled from the player's current pool for the
    /// tier.
    /// </summary>
    public void CloseSixExchangedResult()
    {
        for (int i = 0; i < mSixExchangeIdList.Count; i++)
        {
            ZooUtils.RemoveChildren(SixExchangedResulList[i].gameObject);
            SixExchangedResultContainer[i].SetActive(false);
        }
        ExchangedResultContainer.gameObject.SetActive(false);
        StartCoroutine(LaterShowCloseGuide());
        if (!IsGuard)
        {
            RefreshKeyPool();
        }

    }

    /// <summary>
    /// Picks the cached pool that matches the tier; an empty pool is still passed on, and then
    /// UpdateRandomToolList changes no slot.
    /// </summary>
    private void RefreshKeyPool()
    {
        List<int> keyPool = new List<int>();
        Player currentPlayer = zooGame.Instance.CurrentPlayer;
        if (mCurrentToolTab == ToolTab.Copper)
        {
            keyPool = currentPlayer.CopperKeyPool;
        }
        else if (mCurrentToolTab == ToolTab.Gold)
        {
            keyPool = currentPlayer.GoldKeyPool;
        }
        else if (mCurrentToolTab == ToolTab.Silver)
        {
            keyPool = currentPlayer.SilverKeyPool;
        }
        HandlerRandonKeyPoolResult(keyPool);
    }

    /// <summary>
    /// Hides the close button and shows it again a frame later, then after another frame attaches
    /// the close guide to it if that step is current; the guide is shown 0.2 seconds later on the
    /// main thread through Loom.
    /// </summary>
    private IEnumerator LaterShowCloseGuide()
    {
        CloseButton.SetActive(false);
        yield return new WaitForEndOfFrame();
        CloseButton.SetActive(true);
        yield return new WaitForEndOfFrame();
        //新手引导
        if (zooGame.Instance.UserGuideController.CurrentUiGuideIndex == zooConst.UIUserGuide.CloseExchange)
        {
            zooGame.Instance.UserGuideController.InitUIGuide(zooConst.UIUserGuide.CloseExchange, CloseButton);
            zoo.Loom.QueueOnMainThread(() => {zooGame.Instance.UserGuideController.ShowLastUIGuide(); }, 0.2f);
        }
    }
    #endregion

    #region Button


    public enum ToolTab
    {
        /// <summary>
        /// 金色
        /// </summary>
        Gold,
        /// <summary>
        /// 银色
        /// </summary>
        Silver,
        /// <summary>
        /// 铜色
        /// </summary>
        Copper,
    }

    #endregion


    #region 获取显示的物体

    /// <summary>
    /// Builds the display prefab for a reward id from its RANDOMGOODS config. Pets and items use
    /// SubId; chips use SubId and become an experience card or a pet chip depending on chip type;
    /// diamond, gold and flower use Num as the shown amount. Other element types return null.
    /// </summary>
    private GameObject GetExchangeItemById(int itemId)
    {
        GameObject exchangeItem = null;
        deploy.RANDOMGOODS  randomGoodConfig = zoo.GameConfig.Instance.RandomGoodsDataConfig.GetRandomGoodsData(itemId);
        switch (randomGoodConfig.ElementType)
        {
            case ElementType.rPet:
                exchangeItem = GetPetItem(randomGoodConfig.SubId);
                break;
            case ElementType.rChip:
                deploy.CHIP chipConfig = zoo.GameConfig.Instance.GetChipConfig.GetChipData(randomGoodConfig.SubId);
                if (chipConfig.ChipType == (int)PetChipType.PET_CHIP_TYPE_EXP_CARD)
                {
                    exchangeItem = GetExpChipItem(randomGoodConfig.SubId);
                }
                else
                {
                    exchangeItem = GetPetChipItem(randomGoodConfig.SubId);
                }
                break;

            case ElementType.rDiamond:
                exchangeItem = GetDiamondItem(randomGoodConfig.Num);
                break;
            case ElementType.rGold:
                exchangeItem = GetGoldItem(randomGoodConfig.Num);
                break;
            case ElementType.rFlower:
                exchangeItem = GetFlowerItem(randomGoodConfig.Num);
                break;
            case ElementType.rItem:
                exchangeItem = GetToolItem(randomGoodConfig.SubId);
                break;
        }
        return exchangeItem;
    }

    #region 获取奖品图片

    /// <summary>
    /// Each builder loads a prefab from Resources, instantiates it and sets the id or amount on its
    /// component when that component is present.
    /// </summary>
    private GameObject GetPetItem(int petId)
    {
        GameObject prefab = Instantiate(Resources.Load("Prefabs/ExchangedGoods/Pet/PetItem")) as GameObject;
        ExchangePetItem petItem = prefab.GetComponent<ExchangePetItem>();
        if (petItem != null)
        {
            petItem.SetPetId(petId);
        }
        return prefab;
    }

    private GameObject GetPetChipItem(int chipId)
    {
        Debug.LogWarning("GetPetChipItem:" + chipId);
        GameObject prefab = Instantiate(Resources.Load("Prefabs/PackItem/PetChip/PetChip")) as GameObject;
        PetChipController chipController = prefab.GetComponent<PetChipController>();
        if (chipController != null)
        {
            chipController.PetChipId = chipId;
        }
        return prefab;
    }

    private GameObject GetExpChipItem(int expId)
    {
        GameObject itemPrefab = Instantiate(Resources.Load("Prefabs/PackItem/ExpChip/ExperenceCard")) as GameObject;
        ExperienceCard experienceCard = itemPrefab.GetComponent<ExperienceCard>();
        if (experienceCard != null)
        {
            experienceCard.ExperienceCardId = expId;
        }
        return itemPrefab;
    }

    private GameObject GetGoldItem(int number)
    {
        GameObject goldPrefab = Instantiate(Resources.Load("Prefabs/ExchangedGoods/Gold/Gold")) as GameObject;
        ExchangeConsumeItem consumeItem = goldPrefab.GetComponent<ExchangeConsumeItem>();
        if (consumeItem != null)
        {
            consumeItem.ConsumeNumber = number;
        }
        return goldPrefab;
    }

    private GameObject GetFlowerItem(int number)
    {
        GameObject resultPrefab = Instantiate(Resources.Load("Prefabs/ExchangedGoods/Flower/Flower")) as GameObject;
        ExchangeConsumeItem consumeItem = resultPrefab.GetComponent<ExchangeConsumeItem>();
        if (consumeItem != null)
        {
            consumeItem.ConsumeNumber = number;
        }
        return resultPrefab;
    }

    private GameObject GetDiamondItem(int number)
    {
        GameObject diamondPrefab = Instantiate(Resources.Load("Prefabs/ExchangedGoods/Diamond/Diamond")) as GameObject;
        ExchangeConsumeItem consumeItem = diamondPrefab.GetComponent<ExchangeConsumeItem>();
        if (consumeItem != null)
        {
            consumeItem.ConsumeNumber = number;
        }
        return diamondPrefab;
    }

    private GameObject GetToolItem(int toolId)
    {
        // Item prefabs are found by id, so each item id needs a prefab of that name under
        // Prefabs/ExchangedGoods/Item.
        GameObject resultPrefab = Instantiate(Resources.Load("Prefabs/ExchangedGoods/Item/" + toolId)) as GameObject;
        return resultPrefab;
    }


    #endregion
    public delegate void CloseCallback();

    /// <summary>
    /// Called from OnDisable, if set, each time the dialog is disabled.
    /// </summary>
    public CloseCallback ToolCloseCallback;

    #endregion



    public GameObject ExchangeOnceButton;

    /// <summary>
    /// 关闭
    /// </summary>
    public GameObject CloseButton;

    public GameObject ExchangeOnceMiddlerButton;

    public GameObject ExchangeSixTimeButton;


    /// <summary>
    /// Input blocker shown from an exchange request until its reply has been handled.
    /// </summary>
    public GameObject MaskGameObject;
}
