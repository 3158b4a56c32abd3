/*
 * Decides which tutorials still need showing and drives them. Board guides run through a
 * GameUserGuide prefab created by InitGuide, which must exist before Match or FinishGuide is
 * called. Menu guides run one at a time through a UIUserGuide overlay and share a pointing hand.
 * Finished states for both kinds live in the player's UserGuideList, matched by the Stage field,
 * so stage numbers and UI guide indexes share one key space.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using zoo;

/// <summary>
/// Stage holds either a board stage number or a UI guide index.
/// </summary>
[Serializable]
public class UserGuideStatus
{
    public int Stage;
    public bool Finished;
}

public class UserGuideController : MonoBehaviour
{
    private BaseUserGuide mCurrentUserGuide;

    /// <summary>
    /// 需要展示引导的关卡
    /// </summary>
    readonly List<int> mNeedShowUserGuideStages;

    private GameObject mCurrentHand;
    private UIUserGuide mCurrentUIGuide;
    /// <summary>
    /// Position in the UI guide sequence; FinishUIGuide advances it and EndUIGuide resets it to 0.
    /// </summary>
    private int mCurrentUIGuideIndex;
    private GameObject mCurrentHandTarget;

    public int CurrentUiGuideIndex
    {
        get
        {
            return mCurrentUIGuideIndex;
        }
    }

    public UserGuideController()
    {
        // These stages match the cases in GameUserGuide.InitChessList. A stage added only here
        // would show a guide with no layout; a stage added only there would never be checked.
        mNeedShowUserGuideStages = new List<int>();

        mNeedShowUserGuideStages.Add(1);
        mNeedShowUserGuideStages.Add(2);
        mNeedShowUserGuideStages.Add(3);
        mNeedShowUserGuideStages.Add(4);
        mNeedShowUserGuideStages.Add(6);
        mNeedShowUserGuideStages.Add(8);
        mNeedShowUserGuideStages.Add(5);
        mNeedShowUserGuideStages.Add(7);
        mNeedShowUserGuideStages.Add(12);
    }
    
    // Use this for initialization
    void Start()
    {

    }
    
    // Update is called once per frame
    void Update()
    {

    }

    public void InitGuide()
    {
        GameObject go = ZooUtils.GetInstance("Prefabs/UserGuide/GameUserGuide");
        go.transform.parent = GameObject.FindObjectOfType<UIRoot>().transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = new Vector3(1, 1, 1);
        mCurrentUserGuide = go.GetComponent<BaseUserGuide>();
    }

    public bool NeedShowUserGuideInGame()
    {
        // Checks the stage being played. A null or empty list, or a stage with no record, counts
        // as not finished; if records repeat, the first one decides.
        if (!mNeedShowUserGuideStages.Contains(zooGame.CurrentStage))
        {
            return false;
        }

        List<UserGuideStatus> statusList = zooGame.Instance.CurrentPlayer.UserGuideList;

        if (statusList == null || statusList.Count == 0)
        {
            return true;
        }

        foreach (UserGuideStatus userGudeStatus in statusList)
        {
            if (userGudeStatus.Stage == zooGame.CurrentStage)
            {
                return !userGudeStatus.Finished;
            }
        }

        return true;
    }

    public bool NeedShowUserGuide(int stage = 0)
    {
        // Checks the player's CurrentStage instead. A positive stage below it returns false, for
        // example stage 1 when the player has reached 3; a stage of 0 skips this test.
        if (stage > 0 && stage < zooGame.Instance.CurrentPlayer.CurrentStage)
        {
            return false;
        }

        if (!mNeedShowUserGuideStages.Contains(zooGame.Instance.CurrentPlayer.CurrentStage))
        {
            return false;
        }

        List<UserGuideStatus> statusList = zooGame.Instance.CurrentPlayer.UserGuideList;

        if (statusList == null || statusList.Count == 0)
        {
            return true;
        }

        foreach (UserGuideStatus userGudeStatus in statusList)
        {
            if (userGudeStatus.Stage == zooGame.Instance.CurrentPlayer.CurrentStage)
            {
                return !userGudeStatus.Finished;
            }
        }

        return true;
    }

    public bool Match(Chess firstChess, Chess secondChess)
    {
        return mCurrentUserGuide.Match(firstChess, secondChess);
    }
		
    public void FinishGuide()
    {
        // The stage is recorded as finished at once, while hiding the board guide is queued
        // through Loom with a 0.1 delay.
        zooGame.Instance.CurrentPlayer.FinishUserGuide(zooGame.CurrentStage);
			
		Loom.QueueOnMainThread(() => {
            mCurrentUserGuide.Hide();

        }, 0.1f);
    }

    public void ShowHand(GameObject gameObject, int stage = 0)
    {
        // Only players whose CurrentStage is at most 1 see the hand.
        if (zooGame.Instance.CurrentPlayer.CurrentStage > 1)
        {
            return;
        }

        if (!NeedShowUserGuide(stage))
        {
            return;
        }

        ShowHandUI(gameObject);
    }

    private void ShowHandUI(GameObject targetGo)
    {
        // An existing hand is reused; after several calls within the delay, the hand ends on the
        // last target.
        if (mCurrentHand == null)
        {
            mCurrentHand = ZooUtils.GetInstance("Prefabs/UserGuide/Hand");
        }

        mCurrentHandTarget = targetGo;

        StartCoroutine(LaterShowHand());
    }

    IEnumerator LaterShowHand()
    {
        yield return new WaitForSeconds(0.5f);

        // Both fields are read again after the wait, so a HideHand during the wait leaves them
        // null and nothing is shown.
        if (mCurrentHand != null && mCurrentHandTarget != null)
        {
            mCurrentHand.transform.position = mCurrentHandTarget.transform.position;
            mCurrentHand.transform.localScale = new Vector2(1, 1);
            mCurrentHand.SetActive(true);
        }
    }

    public void HideHand()
    {
        if (mCurrentHand != null)
        {
            GameObject.DestroyImmediate(mCurrentHand);
        }
        mCurrentHand = null;
        mCurrentHandTarget = null;
    }

    public bool NeedShowUIGuide(int guideIndex)
    {
        // Same lookup as the stage checks, keyed by guideIndex.
        List<UserGuideStatus> statusList = zooGame.Instance.CurrentPlayer.UserGuideList;

        if (statusList == null || statusList.Count == 0)
        {
            return true;
        }

        foreach (UserGuideStatus userGudeStatus in statusList)
        {
            if (userGudeStatus.Stage == guideIndex)
            {
                return !userGudeStatus.Finished;
            }
        }

        return true;
    }

    public void InitUIGuide(int guideIndex, GameObject targetGo = null)
    {
        // Ignored while an overlay is still open, even for a different index; the caller's index
        // and target are then dropped.
        if (this.mCurrentUIGuide != null)
        {
            return;
        }

        mCurrentUIGuideIndex = guideIndex;
        GameObject go = ZooUtils.GetInstance("Prefabs/UserGuide/UIUserGuide");
        mCurrentUIGuide = go.GetComponent<UIUserGuide>();
        mCurrentUIGuide.CurrentButton = targetGo;
        mCurrentUIGuide.CurrentGuide = guideIndex;
    }

    public void FinishUIGuide(int guideIndex)
    {
        // The index advances before the overlay check, so it moves even when no overlay is open.
        // Landing on ConfirmExchange skips it, so an index one below it advances by two.
        mCurrentUIGuideIndex++;

        if (mCurrentUIGuideIndex == zooConst.UIUserGuide.ConfirmExchange)
        {
            mCurrentUIGuideIndex++;
        }

        if (mCurrentUIGuide == null)
        {
            return;
        }

        UIUserGuide userGuide = mCurrentUIGuide;

        // ExchangeGoldKey marks the whole exchange group done and CloseChoosePet the whole pet
        // group; other indexes record nothing but still close the overlay.
        if (guideIndex == zooConst.UIUserGuide.ExchangeGoldKey)
        {
            zooGame.Instance.CurrentPlayer.FinishUserGuide(zooConst.UIUserGuide.ExchangeTool);
            zooGame.Instance.CurrentPlayer.FinishUserGuide(zooConst.UIUserGuide.ExchangeGoldKey);
            zooGame.Instance.CurrentPlayer.FinishUserGuide(zooConst.UIUserGuide.ConfirmExchange);
            zooGame.Instance.CurrentPlayer.FinishUserGuide(zooConst.UIUserGuide.CloseExchange);
        }

        else if (guideIndex == zooConst.UIUserGuide.CloseChoosePet)
        {
            zooGame.Instance.CurrentPlayer.FinishUserGuide(zooConst.UIUserGuide.ClickPet);
            zooGame.Instance.CurrentPlayer.FinishUserGuide(zooConst.UIUserGuide.ChoosePetButton);
            zooGame.Instance.CurrentPlayer.FinishUserGuide(zooConst.UIUserGuide.ChooseFirstPet);
            zooGame.Instance.CurrentPlayer.FinishUserGuide(zooConst.UIUserGuide.CloseChoosePet);
            zooGame.Instance.CurrentPlayer.FinishUserGuide(zooConst.UIUserGuide.ClosePlayerPet);
        }

        else if (guideIndex == zooConst.UIUserGuide.Stage1ClickBack ||
            guideIndex == zooConst.UIUserGuide.NpcGoAway)
        {
            zooGame.Instance.CurrentPlayer.FinishUserGuide(guideIndex);
        }

        // EndUserGuide runs before the destroy so that its copied button goes too. Clearing
        // mCurrentUIGuide lets InitUIGuide open the next overlay.
        userGuide.EndUserGuide();
        GameObject.DestroyImmediate(userGuide.gameObject);
        HideHand();
        mCurrentUIGuide = null;
    }

    /// <summary>
    /// ui引导执行序列完成
    /// </summary>
    public void EndUIGuide()
    {
        mCurrentUIGuideIndex = 0;
    }

    /// <summary>
    /// 重新打开显示最后的引导
    /// </summary>
    public void ShowLastUIGuide()
    {
        // Only an overlay not yet finished can be shown again; each ShowGuide makes a new copy of
        // its target button.
        if (mCurrentUIGuide == null)
        {
            return;
        }

        mCurrentUIGuide.ShowGuide();
        ShowHandUI(mCurrentUIGuide.CurrentButton);
    }

    public void Reposition()
    {
        // Without both a hand and a target, the hand is left where it is.
        if (mCurrentHandTarget == null || mCurrentHand == null)
        {
            return;
        }

        mCurrentHand.transform.position = mCurrentHandTarget.transform.position;
    }
}
