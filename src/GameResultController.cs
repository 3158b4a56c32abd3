/*
 * Drives the dialog that shows a finished stage's result. GameUIController activates it, sets
 * Compute, then assigns GameResultData; on a pass it next supplies rewards through AddDropDatas.
 * Each assignment of GameResultData refreshes the labels and, on a pass, rebuilds the reward
 * slots, and Start runs that refresh again once the object is live. When the base dialog calls
 * mOnFinished, a passed result counts the score up, lights the stars and reveals the reward icons
 * one at a time. Each navigation method returns to the main scene, differing only in what it sets
 * on zooGame beforehand.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using zoo;

public class GameResultController : CommonAnimationDialog
{

    /// <summary>
    /// Filled in Start from zooGame.CurrentStage through ZooUtils.InitStageText.
    /// </summary>
    public UILabel currentStageLable;

    /**
     * 关之内小关
     */
    public UILabel currentBranchLable;


    public UISprite currentStageLeft;
    public UISprite currentStageRight;

    /**
     * 分数
     */
    public UILabel scoreLabel;

    /**
     * 金币奖励
     */
    public UILabel coinLabel;

    /**
     * 失败原因
     */
    public UILabel faildReasonLabel;

    public ScoreStarUIController mScoreStarUiController;


    /// <summary>
    /// Three star objects at indices 0 to 2. ComputeStars also enables an Animator on each star's
    /// parent, so every star needs a parent that carries one.
    /// </summary>
    public GameObject[] Stars;

    /// <summary>
    /// Parent of the reward slots. UpdateDropKeys empties it and refills it with at least five
    /// children.
    /// </summary>
    public UITable DropKeyTable;
    /// <summary>
    /// Used for real rewards and for empty placeholders alike. It must carry a DropKey component
    /// and a first child, which is the part ShowDropKeys activates.
    /// </summary>
    public GameObject DropKeyPrefab;

    public UISprite PetSprite;

    /// <summary>
    /// Stays null until the GameResultData setter runs. While it is null, UpdateGameData and
    /// OnShowFinished do nothing.
    /// </summary>
    private GameResultData gameResultData;

    public GameObject BackButton;

    /// <summary>
    /// Must be assigned before a failed result, because the setter builds the failure text from it
    /// immediately.
    /// </summary>
    public Compute Compute { get; set; }

    public GameResultData GameResultData
    {
        set
        {
            gameResultData = value;
            UpdateGameData();
        }
    }

    NumberTween mNumberTween;


    void Awake()
    {
        mNumberTween = gameObject.AddComponent<NumberTween>();


        // mOnFinished comes from the base dialog, so the count-up and stars run only when the base
        // class invokes this callback.
        mOnFinished = OnShowFinished;

        // Blank until data arrives, so no stale score shows during the opening animation.
        if (scoreLabel != null)
            scoreLabel.text = string.Empty;
    }

    void OnShowFinished()
    {
        // Failed results get no animation here; their only content is the failure text set in
        // UpdateGameData.
        if (gameResultData != null && gameResultData.IsStagePassed)
        {
            // Counts from 0 up to the stored score over 0.5 s, writing each value into scoreLabel.
            mNumberTween.Tween(0, gameResultData.score, (x) => { scoreLabel.text = x.ToString(); }, 0.5f);
            ComputeStars(gameResultData.ScoreStar);

            StartCoroutine(ShowDropKeys());

            // The last UI guide is queued with a 2.5 delay, so it appears after the stars and
            // reward icons.
            Loom.QueueOnMainThread(() =>
            {
                zooGame.Instance.UserGuideController.ShowLastUIGuide();

            }, 2.5f);
        }

    }

    /// <summary>
    /// Waits 0.5 s and then activates each recorded reward child 0.2 s apart. With three rewards
    /// they appear at 0.5, 0.7 and 0.9 s. Placeholders are never in dropKeyList, so they are not
    /// touched here.
    /// </summary>
    IEnumerator ShowDropKeys()
    {
        yield return new WaitForSeconds(0.5f);
        foreach (GameObject dropKeyGo in dropKeyList)
        {
            dropKeyGo.SetActive(true);
            yield return new WaitForSeconds(0.2f);
        }
    }

    // Use this for initialization
    void Start()
    {
        ZooUtils.InitStageText(currentStageLable, zooGame.CurrentStage);
        // This second refresh is what builds the reward slots on a pass. When the setter ran,
        // AddDropDatas had not yet been called, so that rebuild saw an empty dictionary.
        UpdateGameData();

        StartCoroutine(LaterInitUserGuide());
    }

    IEnumerator LaterInitUserGuide()
    {
        // Runs after the first frame, by which time Start and the setter refresh have both
        // finished.
        yield return new WaitForEndOfFrame();

        if (zooGame.Instance.UserGuideController.NeedShowUIGuide(zooConst.UIUserGuide.Stage1ClickBack))
        {
            zooGame.Instance.UserGuideController.InitUIGuide(zooConst.UIUserGuide.Stage1ClickBack, BackButton);
        }
    }

    /**
     * 更新UI上的数据，如分数，掉落
     */
    void UpdateGameData()
    {
        if (gameResultData == null)
        {
            return;
        }

        ZooUtils.InitPetHeadSprite(PetSprite);

        if (gameResultData.IsStagePassed)
        {
            zooGame.Instance.EventManager.SoundEvents.PlaySound.Fire(VoiceType.UI_win);

            // Starts at the same value the count-up later starts from.
            if (scoreLabel != null)
                scoreLabel.text = "0";

            if (coinLabel != null)
                coinLabel.text = "123";

            // UpdateDropKeys never waits, so it runs to completion inside this call.
            StartCoroutine(UpdateDropKeys());
        }
        else
        {
            zooGame.Instance.EventManager.SoundEvents.PlaySound.Fire(VoiceType.UI_fail);
            // With no failed conditions, the reason label is blanked instead of left showing old
            // text.
            if (faildReasonLabel == null || gameResultData.IsFailedPassListEmpty())
            {
                if (faildReasonLabel != null)
                    faildReasonLabel.text = string.Empty;
                return;
            }

            string reason = gameResultData.GetFailedStringResult(Compute);

            if (faildReasonLabel != null && !string.IsNullOrEmpty(reason))
                faildReasonLabel.text = reason;
        }
    }


    /// <summary>
    /// Holds only the first children of real reward slots; it is cleared on every rebuild.
    /// </summary>
    readonly List<GameObject> dropKeyList = new List<GameObject>();


    /**
     * 更新星级显示
     */
    void ComputeStars(StageData.ScoreStar scoreStar)
    {
        // Each higher rating shows one more star, in index order, and starts its parent's
        // Animator; stars above the rating are hidden. A value matching none of the four cases
        // leaves the stars as they were.
        if (scoreStar == StageData.ScoreStar.ZERO_STAR)
        {
            Stars[0].SetActive(false);
            Stars[1].SetActive(false);
            Stars[2].SetActive(false);
        }
        else if (scoreStar == StageData.ScoreStar.ONE_STAR)
        {

            Stars[0].SetActive(true);
            Stars[0].transform.parent.GetComponent<Animator>().enabled = true;
            Stars[1].SetActive(false);
            Stars[2].SetActive(false);
        }
        else if (scoreStar == StageData.ScoreStar.TWO_STAR)
        {
            Stars[0].SetActive(true);
            Stars[0].transform.parent.GetComponent<Animator>().enabled = true;

            Stars[1].SetActive(true);
            Stars[1].transform.parent.GetComponent<Animator>().enabled = true;

            Stars[2].SetActive(false);
        }
        else if (scoreStar == StageData.ScoreStar.THREE_STAR)
        {
            Stars[0].SetActive(true);
            Stars[0].transform.parent.GetComponent<Animator>().enabled = true;

            Stars[1].SetActive(true);
            Stars[1].transform.parent.GetComponent<Animator>().enabled = true;

            Stars[2].SetActive(true);
            Stars[2].transform.parent.GetComponent<Animator>().enabled = true;
        }
    }


    /**
     * 进入下一关
     */
    public void GotoNextStage()
    {
        // The stage number is advanced before the main scene loads, so that scene sees the next
        // stage.
        zooGame.CurrentStage++;
        zooGame.Instance.NextStage = true;
        SceneLoader.Instance.LoadMainScene();

        zooAudioManager.Instance.FadeOutBGM();
    }

    /**
     * 当前关已经完成
     */
    public void FinishCurrentStage()
    {
        // Closes the Stage1ClickBack guide, which LaterInitUserGuide attached to BackButton.
        zooGame.Instance.UserGuideController.FinishUIGuide(zooConst.UIUserGuide.Stage1ClickBack);
        SceneLoader.Instance.LoadMainScene();
        zooAudioManager.Instance.FadeOutBGM();
    }

    /**
     * 重玩当前关
     */
    public void ReplayCurrentStage()
    {
        zooGame.Instance.RetryStage = true;
        SceneLoader.Instance.LoadMainScene();

        zooAudioManager.Instance.FadeOutBGM();
    }

    /**
     * 去钥匙交换
     */
    public void GotoKeyExchange()
    {
        // Unlike the other exits, it sets no flag and leaves the music playing.
        SceneLoader.Instance.LoadMainScene();
    }

    /**
     * 显示掉落东西
     */
    IEnumerator UpdateDropKeys()
    {
        // Clearing both the list and the table's children lets repeated calls rebuild without
        // stacking slots.
        dropKeyList.Clear();

        ZooUtils.RemoveChildren(DropKeyTable.gameObject);

        // An empty dictionary leaves the table with no slots at all, not even placeholders.
        if (mDropKeys.Count == 0)
        {
            yield break;
        }


        int dropCount = 0;

        foreach (KeyValuePair<PackItemType, int> pair in mDropKeys)
        {
            // Entries with a count of zero or below get no slot.
            if (pair.Value > 0)
            {
                GameObject dropKeyGo = (GameObject)Instantiate(DropKeyPrefab);
                DropKey dropKey = dropKeyGo.GetComponent<DropKey>();
                dropKey.UpdateData(pair);
                dropKeyGo.AttachParent(DropKeyTable.gameObject);


                // Only the first child is recorded, and ShowDropKeys activates it later.
                dropKeyList.Add(dropKeyGo.transform.GetChild(0).gameObject);

                dropCount++;
            }
        }

        // Pads the table to five slots. Two rewards add three placeholders; five or more rewards
        // add none.
        for (int i = 0; i < 5 - dropCount; i++)
        {
            GameObject empty = (GameObject)Instantiate(DropKeyPrefab);
            DropKey emptyDropKey = empty.GetComponent<DropKey>();
            empty.AttachParent(DropKeyTable.gameObject);
            emptyDropKey.ResetEmpty();
        }

        DropKeyTable.Reposition();
    }


    /// <summary>
    /// AddDropDatas stores the caller's dictionary itself, not a copy.
    /// </summary>
    private Dictionary<PackItemType, int> mDropKeys = new Dictionary<PackItemType, int>();

    public void AddDropDatas(Dictionary<PackItemType, int> dropKeys)
    {
        mDropKeys = dropKeys;
    }

}
