/*
 * Runs the HUD during a stage. Between OnEnable and OnDisable it handles EventManager events for
 * steps, score, tool counts, the final bonus phase, result tips and stage completion, and updates
 * labels, tool buttons and the monster display. GameLogicManager must be assigned first, because
 * Computer, GoldCompute and the stage conditions all come from it. When the stage completes it
 * opens the success or failure dialog and fills its GameResultController. On a pass it also works
 * out every reward, credits it to the current player and gives the dialog the same totals to show.
 */
using System.Collections.Generic;
using UnityEngine;
using zoo;

/**
 * 游戏过程中UI界面控制器
 */
public class GameUIController : MonoBehaviour
{

    /**
     * 游戏中间的操作分页
     */
    public GameObject gameOperationDialog;


    /**
     * 游戏成功
     */
    public GameObject gameSuccessGameObject;

    /**
     * 游戏失败
     */
    public GameObject gameFailedOGameObject;

    /**
     * 最后一炮
     */
    public GameObject lastPangGameObject;

    /// <summary>
    /// Shown for the StepReward phase and hidden again after
    /// zooConst.LaterTimes.WaitStepRewardTime, when the pet takes its place.
    /// </summary>
    public GameObject lastPangStepRewardGameObject;

    /// <summary>
    /// Appears after the step-reward banner. Any other last-pang value slides it up and off, then
    /// resets it to its local origin.
    /// </summary>
    public GameObject stepRewardPetGameObject;

    public GameObject stepRewardPetBubbleGameObject;


    /**
     * 购买游戏工具
     */
    public GameObject BuyFiveStepWhenFinishedDialog;


    /// <summary>
    /// Opened in Start, when the stage begins.
    /// </summary>
    public GameObject GamePassedConditionDialog;

    /**
     * 排列提示
     */
    public GameObject RearrageTipGameObject;

    /**
     * 消除分数的进度
     */
    public ScoreProgressController mScoreProgressController;

    /**
     * 怪物怒气控制器
     */
    public PetFightMonsterController mPetFightMonsterController;


    /// <summary>
    /// BuyTool opens it, and IsShowDialog counts it as an open dialog.
    /// </summary>
    public BuyGameToolController BuyToolController;


    /// <summary>
    /// Its sprite is dimmed by either result tip.
    /// </summary>
    public UIButton PauseButton;

    public GameObject GameSuccessTipObject;
    public GameObject GameFailTipObject;

    /// <summary>
    /// Set by InitStageCondition; Score1 from it feeds the monster display and the star rating.
    /// </summary>
    StageConditionData mCurrentStageConditionData;

    NumberTween mNumberTween;

    /// <summary>
    /// Reads through mGameLogicManager, so it fails until the GameLogicManager setter has run.
    /// </summary>
    public Compute Computer
    {
        get { return mGameLogicManager.Computer; }
    }

    public GoldComputer GoldCompute { get; set; }

    public PetFightMonsterController PetFightMonsterController
    {
        get
        {
            return mPetFightMonsterController;
        }
    }

    /// <summary>
    /// 剩余的步数
    /// </summary>
    int mLeftStep = 0;
    /// <summary>
    /// The setter passes the old and new values before storing, so the step label can tween from
    /// the previous count.
    /// </summary>
    int LeftStep
    {
        get { return mLeftStep; }
        set
        {
            UpdateStepCount(mLeftStep, value);
            mLeftStep = value;
        }
    }

    /// <summary>
    /// 当前关卡
    /// </summary>
    public UILabel stageLabel;

    /// <summary>
    /// 剩余步数的文本
    /// </summary>
    public UILabel leftStepLabel;

    /// <summary>
    /// 分数
    /// </summary>
    public UILabel scoreLabel;

    /// <summary>
    /// 游戏通关条件
    /// </summary>
    public UILabel stagePassedCondition;

    /// <summary>
    /// 主要用于支持消除一次道具的像素字体显示
    /// </summary>
    public UILabel disappearOnceLabel;


    /// <summary>
    /// 游戏工具列表
    /// </summary>
    public GameToolItem[] GameToolList;


    GameLogicManager mGameLogicManager;


    public GameObject ToolHint;

    /**
     * 消除单个棋子的动画
     */
    public GameObject DisappearToolAnim;


    /// <summary>
    /// Maps each tool type to its slot in GameToolList. Awake fills it with five types at indices 0
    /// to 4, so GameToolList needs at least five entries. The indexer throws KeyNotFoundException
    /// for any other type.
    /// </summary>
    readonly Dictionary<ChessToolType, int> mToolIndexDic = new Dictionary<ChessToolType, int>();


    public GameLogicManager GameLogicManager
    {
        set
        {
            // InitStageCondition runs first and sets the starting step count. GoldCompute is taken
            // afterwards, so it is still unset during that call.
            mGameLogicManager = value;
            InitStageCondition(mGameLogicManager.GetStageConditionData());

            GoldCompute = mGameLogicManager.GoldCompute;
        }
    }

    void OnEnable()
    {
        // Each subscription is removed in OnDisable, so a handler added here must also be removed
        // there.
        zooGame.Instance.EventManager.StepsUpdated += StepsUpdated;
        zooGame.Instance.EventManager.ScoreUpdated += ScoreUpdated;
        zooGame.Instance.EventManager.StageComplete += StageComplete;

        zooGame.Instance.EventManager.LastPangStart += LastPangStart;

        zooGame.Instance.EventManager.GameSuccessTip += GameSuccessTip;
        zooGame.Instance.EventManager.GameFailTip += GameFailTip;

        zooGame.Instance.EventManager.GameToolCountUpdated += GameToolCountUpdated;
    }

    void GameToolCountUpdated(object o)
    {
        // The payload arrives boxed as an int; any other boxed type throws InvalidCastException
        // when unboxed.
        ChessToolType chessTool = (ChessToolType)((int)o);

        UpdateToolCount(chessTool);
    }

    void GameFailTip()
    {
        UISprite pauseBtn = PauseButton.gameObject.GetComponent<UISprite>();

        // GetComponent may find no sprite, and then the dimming is skipped.
        if (pauseBtn)
            ZooUtils.MarkDisable(pauseBtn);

        zooGame.Instance.EventManager.SoundEvents.PlaySound.Fire(VoiceType.UI_stagewin);
        GameFailTipObject.SetActive(true);
    }

    void GameSuccessTip()
    {
        //pause
        UISprite pauseBtn = PauseButton.gameObject.GetComponent<UISprite>();

        if (pauseBtn)
            ZooUtils.MarkDisable(pauseBtn);

        zooGame.Instance.EventManager.SoundEvents.PlaySound.Fire(VoiceType.UI_stagewin);
        GameSuccessTipObject.SetActive(true);
    }

    void LastPangStart(object o)
    {
        // The payload is a boxed int giving a LastPangType.
        zooConst.LastPangType lastPangType = (zooConst.LastPangType)((int)o);

        // There are three outcomes: SingleLastPang shows its banner; StepReward shows its banner
        // and then swaps to the pet, adding the bubble 0.7 later; any other value dismisses the
        // pet.
        if (lastPangType == zooConst.LastPangType.SingleLastPang)
        {
            lastPangGameObject.SetActive(true);
        }
        else if (lastPangType == zooConst.LastPangType.StepReward)
        {
            lastPangStepRewardGameObject.SetActive(true);


            Loom.QueueOnMainThread(() =>
            {
                lastPangStepRewardGameObject.SetActive(false);

                stepRewardPetGameObject.SetActive(true);

                Loom.QueueOnMainThread(() =>
                {
                    stepRewardPetBubbleGameObject.SetActive(true);
                }, 0.7f);
            }, zooConst.LaterTimes.WaitStepRewardTime);
        }
        else
        {
            stepRewardPetBubbleGameObject.SetActive(false);

            // Moves the pet to local Y 623 over 0.5 s with easeInBack, then hides it and puts it
            // back at zero, so the next StepReward starts from the same place.
            LeanTween.moveLocalY(stepRewardPetGameObject, 623f, 0.5f).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
            {
                stepRewardPetGameObject.SetActive(false);

                stepRewardPetGameObject.transform.localPosition = Vector3.zero;
            });
        }
    }

    void OnDisable()
    {
        zooGame.Instance.EventManager.StepsUpdated -= StepsUpdated;
        zooGame.Instance.EventManager.ScoreUpdated -= ScoreUpdated;
        zooGame.Instance.EventManager.StageComplete -= StageComplete;


        zooGame.Instance.EventManager.LastPangStart -= LastPangStart;

        zooGame.Instance.EventManager.GameSuccessTip -= GameSuccessTip;
        zooGame.Instance.EventManager.GameFailTip -= GameFailTip;

        zooGame.Instance.EventManager.GameToolCountUpdated -= GameToolCountUpdated;
    }

    // Use this for initialization
    void Start()
    {

        // The add-five-steps tool starts disabled; StepsUpdated enables it once five or fewer
        // steps remain.
        GameToolList[mToolIndexDic[ChessToolType.ADD5STEPS]].MarkDisable();

        GamePassedConditionDialog.SetActive(true);
    }

    //初始化UI信息
    void Awake()
    {
        mNumberTween = gameObject.AddComponent<NumberTween>();

        ZooUtils.InitStageText(stageLabel, zooGame.CurrentStage);
        //各种工具初始化

        mToolIndexDic.Add(ChessToolType.DISAPPEAR, 0);
        // These indices must match the order of the buttons in GameToolList.
        mToolIndexDic.Add(ChessToolType.REARRANGE, 1);
        mToolIndexDic.Add(ChessToolType.EXCHANGE, 2);
        mToolIndexDic.Add(ChessToolType.ADDGLASSES, 3);
        mToolIndexDic.Add(ChessToolType.ADD5STEPS, 4);

        // Runs only after the dictionary is filled, because UpdateToolCount looks every tool up in
        // it.
        UpdateToolCounts();
    }

    public void UpdateToolCount(ChessToolType toolType)
    {
        GameToolList[mToolIndexDic[toolType]].UpdateToolInfo(toolType);
    }

    public void UpdateToolCounts()
    {
        foreach (KeyValuePair<ChessToolType, int> pair in mToolIndexDic)
        {
            UpdateToolCount(pair.Key);
        }
    }

    //关卡完成
    void StageComplete(object o)
    {
        // The payload is a boxed bool: true opens the success dialog, false opens the failure
        // dialog.
        bool success = (bool)o;

        if (success)
        {
            PassStageSuccess();
        }
        else
        {
            PassStageFailed();
        }
    }

    void ScoreUpdated(object o)
    {
        int score = (int)o;

        UpdateCurrentScore(score);
    }

    /**
     * 更新当前分数
     */
    public void UpdateCurrentScore(int score)
    {
        // The old score is read before it is overwritten, so the label tweens from old to new; for
        // example, 1200 to 1500 over 0.5 s.
        int oldScore = mScoreProgressController.currentScore;
        mNumberTween.Tween(oldScore, score, (s) => { scoreLabel.text = s.ToString(); }, 0.5f);

        mScoreProgressController.currentScore = score;

        //更新怪物怒气值
        mPetFightMonsterController.FruitAttackBoss(Computer.GetFruitAttachCount(mCurrentStageConditionData.Score1));
        // The fruit attack count comes from Computer relative to Score1, while the anger value
        // uses the current score truncated to an int.
        mPetFightMonsterController.UpdatePetAngryData((int)Computer.GetScore());
    }


    /**
     * 更新步数
     */
    public void StepsUpdated()
    {
        LeftStep = Computer.GetRemainStep();

        //更换UI
        if (LeftStep <= 5)
        {
            // At five or fewer steps, the add-five-steps button is enabled on every update. The
            // step label's Animator is started only outside the step-reward phase.
            GameToolList[mToolIndexDic[ChessToolType.ADD5STEPS]].MarkEnable();

            if (!IsStepReward())
            {
                ZooUtils.EnableAnimator(leftStepLabel);
            }
        }
    }


    /**
     * 更新剩余步数
     */
    void UpdateStepCount(int oldValue, int latestValue)
    {
        // Negative values are ignored, so the label keeps the last non-negative count.
        if (latestValue >= 0)
        {
            //涉及奖励的都显示动画
            if (IsStepReward())
            {
                // During the step reward, the count tweens over 1 s; otherwise the label jumps
                // straight to the new value.
                mNumberTween.Tween(oldValue, latestValue, (value) => { leftStepLabel.text = value.ToString(); }, 1f);
            }
            else
            {
                leftStepLabel.text = latestValue.ToString();
            }
        }
    }

    /**
    * 关卡失败
    */
    public void PassStageFailed()
    {
        gameFailedOGameObject.SetActive(true);

        GameResultController resutController = gameFailedOGameObject.GetComponent<GameResultController>();
        // The dialog is activated first, and Compute is set before GameResultData, because the
        // setter builds the failure text at once.
        resutController.Compute = Computer;

        // The value the dialog shows is GoldCompute's pet score for the truncated raw score, not
        // the raw score.
        int petScore = GoldCompute.GetPetScoreAdd((int)Computer.GetScore());

        // Passes Computer's list itself, not a copy.
        resutController.GameResultData = new GameResultData(petScore, Computer.FailedPassInfoList);


        zooGame.Instance.JustPassedCurrentStage = false;
    }


    /**
     * 关卡成功过
     */
    public void PassStageSuccess()
    {

        gameSuccessGameObject.SetActive(true);

        GameResultController resutController = gameSuccessGameObject.GetComponent<GameResultController>();
        resutController.Compute = Computer;

        int petScore = GoldCompute.GetPetScoreAdd((int)Computer.GetScore());

        StageData.ScoreStar scoreStar = Computer.ComputeScoreStar(mCurrentStageConditionData);

        // The data is set before rewards are computed, so the dialog's Start refresh is what
        // displays the rewards.
        resutController.GameResultData = new GameResultData(petScore, scoreStar);

        GameData.Instance.SetStar((int)scoreStar);

        // ComputeDropDatas compares against the player's stored record for this stage, which it
        // reads before StagePassed is called.
        ComputeDropDatas(scoreStar, resutController);

        zooGame.Instance.CurrentPlayer.StagePassed(zooGame.CurrentStage, scoreStar, petScore);
    }

    void ComputeDropDatas(StageData.ScoreStar computeScoreStar, GameResultController resutController)
    {
        int currntStage = zooGame.CurrentStage;


        Dictionary<PackItemType, int> dropDatas = new Dictionary<PackItemType, int>();

        StageData currentStageData = zooGame.Instance.CurrentPlayer.GetPassedStageData(currntStage);


        // First-pass rewards are paid only when the new rating compares greater than the stored
        // one.
        if (currentStageData.scoreStar < computeScoreStar)
        {
            //只有第一次通关的时候才会有首次通关的奖励
            StageFirstPass stageFirstPass = zoo.GameConfig.Instance.FirstPassDrop;

            deploy.FIRSTPASS firstpassData = stageFirstPass.GetData(currntStage);

            foreach (deploy.FIRSTPASS.FirstBonus bonus in firstpassData.FirstBonusList)
            {
                int count = 0;

                int oneStartCount = 0;
                int twoStartCount = 0;
                int threeStarCount = 0;

                oneStartCount = bonus.OneStar;
                twoStartCount = bonus.TwoStar;
                threeStarCount = bonus.ThreeStar;

                // Only the tiers between the old and new ratings are paid. With OneStar 2, TwoStar
                // 3 and ThreeStar 5, going from one star to three pays 3 + 5 = 8, and going from
                // none to two pays 2 + 3 = 5.
                if (currentStageData.scoreStar == StageData.ScoreStar.ZERO_STAR)
                {
                    //之前没有通关
                    if (computeScoreStar == StageData.ScoreStar.ONE_STAR)
                    {
                        count += oneStartCount;
                    }
                    else if (computeScoreStar == StageData.ScoreStar.TWO_STAR)
                    {
                        count += oneStartCount;
                        count += twoStartCount;
                    }
                    else if (computeScoreStar == StageData.ScoreStar.THREE_STAR)
                    {
                        count += oneStartCount;
                        count += twoStartCount;
                        count += threeStarCount;
                    }
                }
                else if (currentStageData.scoreStar == StageData.ScoreStar.ONE_STAR)
                {
                    if (computeScoreStar == StageData.ScoreStar.TWO_STAR)
                    {
                        count += twoStartCount;
                    }
                    else if (computeScoreStar == StageData.ScoreStar.THREE_STAR)
                    {
                        count += twoStartCount;
                        count += threeStarCount;
                    }
                }
                else if (currentStageData.scoreStar == StageData.ScoreStar.TWO_STAR)
                {
                    if (computeScoreStar == StageData.ScoreStar.THREE_STAR)
                    {
                        count += threeStarCount;
                    }
                }

                // Passing true means gold bonuses in the first-pass table are credited.
                AddDropData(ref dropDatas, bonus.BonusId, count, true);
            }
        }

        //通关后给的钱
        int oneStar = GoldCompute.GetGold(currntStage, StageData.ScoreStar.ONE_STAR);
        // Gold is paid on every pass, summed up to the achieved rating without regard to the
        // stored record. With tiers of 10, 20 and 30, a two-star pass pays 30.
        int twoStar = GoldCompute.GetGold(currntStage, StageData.ScoreStar.TWO_STAR);
        int threeStar = GoldCompute.GetGold(currntStage, StageData.ScoreStar.THREE_STAR);

        int goldCount = 0;

        if (computeScoreStar == StageData.ScoreStar.ONE_STAR)
        {
            goldCount += oneStar;
        }
        else if (computeScoreStar == StageData.ScoreStar.TWO_STAR)
        {
            goldCount += oneStar;
            goldCount += twoStar;
        }
        else if (computeScoreStar == StageData.ScoreStar.THREE_STAR)
        {
            goldCount += oneStar;
            goldCount += twoStar;
            goldCount += threeStar;
        }

        // Gold is credited to the player directly and also listed under Gold for display.
        zooGame.Instance.CurrentPlayer.CoinNumber += goldCount;

        Add2DropDataByType(ref dropDatas, PackItemType.Gold, goldCount);


        //基础配置
        StageBaseConfig stageBaseConfig = zoo.GameConfig.Instance.BaseDropConfig;

        deploy.STAGEBASE stageBaseData = stageBaseConfig.GetData(currntStage);

        foreach (deploy.STAGEBASE.Bonus stageBaseBonus in stageBaseData.BonusList)
        {
            int count = 0;
            if (computeScoreStar == StageData.ScoreStar.ONE_STAR)
            {
                count = stageBaseBonus.OneStar;
            }
            else if (computeScoreStar == StageData.ScoreStar.TWO_STAR)
            {
                count = stageBaseBonus.OneStar;
                count += stageBaseBonus.TwoStar;
            }
            else if (computeScoreStar == StageData.ScoreStar.THREE_STAR)
            {
                count = stageBaseBonus.OneStar;
                count += stageBaseBonus.TwoStar;
                count += stageBaseBonus.ThreeStar;
            }

            // Base rewards are paid on every pass, summed up to the achieved rating. Passing false
            // makes AddDropData ignore BonusId 7 here, so those entries are neither listed nor
            // credited.
            AddDropData(ref dropDatas, stageBaseBonus.BonusId, count, false);
        }


        // The dialog receives this dictionary itself, not a copy.
        resutController.AddDropDatas(dropDatas);
    }



    /// <summary>
    /// Sums into an existing key, so per-star gold and first-pass gold end up in one Gold entry;
    /// for example, 30 plus 50 gives 80.
    /// </summary>
    void Add2DropDataByType(ref Dictionary<PackItemType, int> dropDatas, PackItemType type, int count)
    {
        if (dropDatas.ContainsKey(type))
        {
            dropDatas[type] += count;
        }
        else
        {
            dropDatas.Add(type, count);
        }
    }

    void AddDropData(ref Dictionary<PackItemType, int> dropDatas, int BonusId, int count, bool bNeedGold)
    {

        // Each handled id both records a display entry and credits the matching player counter.
        // Any other id, and 7 when bNeedGold is false, does nothing. A count of zero still adds a
        // key with 0, which UpdateDropKeys then skips.
        if (BonusId == 8)
        {
            //本关奖励
            //奖励花
            Add2DropDataByType(ref dropDatas, PackItemType.Flower, count);

            zooGame.Instance.CurrentPlayer.HeartNumber += count;
        }
        else if (BonusId == 7 && bNeedGold)
        {
            //金币奖励
            Add2DropDataByType(ref dropDatas, PackItemType.Gold, count);

            zooGame.Instance.CurrentPlayer.CoinNumber += count;
        }
        else if (BonusId == 6)
        {
            //钻石奖励
            Add2DropDataByType(ref dropDatas, PackItemType.Diamond, count);

            zooGame.Instance.CurrentPlayer.DiamondNumber += count;
        }
        else if (BonusId == 5)
        {
            //奖励熊掌
            Add2DropDataByType(ref dropDatas, PackItemType.BearPaw, count);

            //熊掌交换需要加进去
            zooGame.Instance.CurrentPlayer.AddOrUpdatePackItem(PackItemType.BearPaw, count);
        }
        else if (BonusId == 11)
        {
            //获得铜钥匙
            Add2DropDataByType(ref dropDatas, PackItemType.CopperKey, count);

            zooGame.Instance.CurrentPlayer.CopperKey += count;
        }
        else if (BonusId == 10)
        {
            //银钥匙
            Add2DropDataByType(ref dropDatas, PackItemType.SilverKey, count);

            zooGame.Instance.CurrentPlayer.SilverKey += count;
        }
        else if (BonusId == 9)
        {
            //金钥匙
            Add2DropDataByType(ref dropDatas, PackItemType.GoldKey, count);

            zooGame.Instance.CurrentPlayer.GoldKey += count;
        }
    }

    void AddCommonDropData()
    {

    }

    bool IsStepReward()
    {
        // Reads the flag through zooGame's current scene rather than through mGameLogicManager.
        return zooGame.Instance.CurrentGameScene.GameLogicManager.IsStepReward;
    }

    bool IsLastPang()
    {
        return zooGame.Instance.CurrentGameScene.GameLogicManager.IsLastPang;
    }

    /**
     * 点击游戏过程中的操作按钮
     */
    public void OnGameOperationButtonClick()
    {
        if (gameOperationDialog == null)
        {
            return;
        }

        gameOperationDialog.SetActive(true);
    }


    /// <summary>
    /// 当前有没有显示游戏中的界面
    /// 购买，通关界面..
    /// </summary>
    /// <returns></returns>
    public bool IsShowDialog()
    {
        // True if any of these five objects is itself active. The condition dialog and the tip
        // objects are not counted.
        return gameOperationDialog.active || gameSuccessGameObject.active || gameFailedOGameObject.active || BuyToolController.gameObject.active || BuyFiveStepWhenFinishedDialog.active;
    }

    /**
     * 初始化过关条件
     */
    public void InitStageCondition(StageConditionData stageConditionData)
    {
        mCurrentStageConditionData = stageConditionData;
        mScoreProgressController.StageConditionData = stageConditionData;

        //初始化步数
        LeftStep = stageConditionData.Step;

        //初始化怪物信息
        mPetFightMonsterController.Reset();
        // The monster is reset before the new boss and anger threshold are set, with Score1 as the
        // threshold.
        mPetFightMonsterController.InitBoss(stageConditionData.Monster);
        mPetFightMonsterController.InitAngerValue(stageConditionData.Score1);


        //初始化过关条件
        FindObjectOfType<StageConditionDisplayController>().InitCondition(stageConditionData);
    }

    /**
     * 消除单个
     */
    public void UseDisappearTool()
    {
        // Tool buttons only fire events; the effect and the count changes happen in whatever
        // handles them.
        zooGame.Instance.EventManager.UseDisappearTool.Fire();
    }

    public void UseRearrangeTool()
    {
        zooGame.Instance.EventManager.UseRearrangeTool.Fire();
    }

    public void UseExchangeTool()
    {
        zooGame.Instance.EventManager.UseExchangeTool.Fire();
    }

    public void UseAddGlassesTool()
    {
        zooGame.Instance.EventManager.UseAddGlassesTool.Fire();
    }

    public void UseAdd5StepsTool()
    {
        zooGame.Instance.EventManager.UseAdd5StepsTool.Fire();
    }

    public void BuyTool(ChessToolType chessToolType)
    {
        if (BuyToolController == null)
        {
            return;
        }
        // The buy dialog is activated before its tool type is set.
        NGUITools.SetActive(BuyToolController.gameObject, true);

        BuyToolController.CurrentChessToolType = chessToolType;
    }

    public void ShowBuy5StepWhenFinishedDialog()
    {
        if (BuyFiveStepWhenFinishedDialog != null)
        {
            BuyFiveStepWhenFinishedDialog.SetActive(true);
        }
    }


    public void UpdateUseOnceToolCount(Dictionary<ChessToolType, int> gameOnceTools)
    {
        foreach (KeyValuePair<ChessToolType, int> pair in gameOnceTools)
        {
            // Every key must be one of the five mapped tools, or the lookup throws.
            GameToolList[mToolIndexDic[pair.Key]].UpdateOnceToolInfo(pair.Key, pair.Value);
        }
    }

    public void UseToolSuccess(ChessToolType chessToolType)
    {
        GameToolList[mToolIndexDic[chessToolType]].PlayEffect();
    }

    public void UsingTool(ChessToolType chessToolType, bool show = true)
    {

        // Hidden first, so an unmapped type, or show set to false, leaves the hint hidden.
        ToolHint.SetActive(false);

        if (!mToolIndexDic.ContainsKey(chessToolType))
        {
            return;
        }

        ToolHint.SetActive(show);
        // The hint is placed over the chosen tool's button.
        ToolHint.transform.position = GameToolList[mToolIndexDic[chessToolType]].gameObject.transform.position;
    }

    public void PlayDisappearAnim(Vector3 chessPos)
    {
        DisappearToolAnim.transform.position = ZooUtils.ToNGUIPos(chessPos);
        DisappearToolAnim.SetActive(true);
        // Playing "wang" from time 0 on layer 0 restarts the animation, so repeated uses replay it
        // from the beginning.
        DisappearToolAnim.GetComponentInChildren<Animator>().Play("wang", 0, 0);
    }

    public void EnablePause(bool enable)
    {
    }

    public void Disable5Steps()
    {
        GameToolItem gameToolItem = GameToolList[mToolIndexDic[ChessToolType.ADD5STEPS]];
        // Sets the tool's Disable flag and stops the step label's Animator that StepsUpdated may
        // have started.
        gameToolItem.Disable = true;
        ZooUtils.DisableAnimator(leftStepLabel);
    }
}
