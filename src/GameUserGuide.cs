/*
 * Sets up the in-game tutorial for the current stage. It chooses a board layout, a guide text and
 * a text position by zooGame.CurrentStage. For the tool stages 5, 7 and 12 it also grants one tool
 * before the game and lays a copy of that tool's button, with a pointing hand, over the real
 * button. The tool-step events then move the guide on: each step removes the copy and the hand,
 * raises the next cell to tap and swaps in the next text.
 */
using UnityEngine;

using zoo;

public class GameUserGuide : BaseUserGuide
{
    /// <summary>
    /// Hand pointing at the copied tool button; only the tool stages create it, and DestroyItems
    /// removes it on the first tool step.
    /// </summary>
    private GameObject mToolHand;
    private GameObject mClonedToolItem;

    protected override void InitChessList()
    {
        ZooUtils.InitNpcSprite(PetSprite);

        // Stages 1 to 8 and 12 each have a case, the same values the controller's stage list
        // holds; any other stage gets only the InitNpcSprite call above.
        switch (zooGame.CurrentStage)
        {
            case 1:
                InitStage1();
                break;
            case 2:
                InitStage2();
                break;
            case 3:
                InitStage3();
                break;
			case 4:
				InitStage4();
				break;
            case 6:
                InitStage6();
                break;
            case 8:
                InitStage8();
                break;
            case 5:
                InitStage5();
                break;
            case 7:
                InitStage7();
                break;
            case 12:
                InitStage12();
                break;
        }
    }

    /// <summary>
    /// The layout stages pass two neighbouring cells with true and the rest with false; the false
    /// cells share an index with the second true cell and form a line with it. Here (4,4), (4,5)
    /// and (4,6) make a run of three on first index 4.
    /// </summary>
    private void InitStage1()
    {
        UpLayer(3, 4, true);
        UpLayer(4, 4, true);

        UpLayer(4, 5, false);
        UpLayer(4, 6, false);

        GuideTextLabel.text = "跟着手势滑动产生一次三消，每成功消除一次，就会减少一步";
        GuideContainer.transform.localPosition = new Vector3(0, -280);
    }

    /// <summary>
    /// (5,2), (5,3), (5,4) and (5,5) run from 2 to 5 on first index 5, four cells for the
    /// four-match text.
    /// </summary>
    private void InitStage2()
    {
        UpLayer(4, 4, true);
        UpLayer(5, 4, true);

        UpLayer(5, 3, false);
        UpLayer(5, 2, false);
        UpLayer(5, 5, false);

        GuideTextLabel.text = "跟着手势滑动产生一次四消，获得一个【旋风射线】";
        GuideContainer.transform.localPosition = new Vector3(0, 50);
    }

    /// <summary>
    /// (4,2) through (4,6) cover five cells on first index 4.
    /// </summary>
    private void InitStage3()
    {
        UpLayer(3, 4, true);
        UpLayer(4, 4, true);

        UpLayer(4, 3, false);
        UpLayer(4, 2, false);
        UpLayer(4, 5, false);
        UpLayer(4, 6, false);

        GuideTextLabel.text = "跟着手势滑动产生一次五消，获得一个【奇妙幽灵】";
        GuideContainer.transform.localPosition = new Vector3(0, -320);
    }

	/// <summary>
	/// Two lines meet at (3,4): (3,4), (4,4) and (5,4) along the first index, and (3,4), (3,5) and
	/// (3,6) along the second, giving the L shape.
	/// </summary>
	private void InitStage4()
	{
		UpLayer(2, 4, true);
		UpLayer(3, 4, true);
		
		UpLayer(4, 4, false);
		UpLayer(5, 4, false);
		UpLayer(3, 5, false);
		UpLayer(3, 6, false);
		
		GuideTextLabel.text = "达成T型或者L型消除，会获得一个【奇妙飓风】";
		GuideContainer.transform.localPosition = new Vector3(0,-320);
	}

    /// <summary>
    /// Stages 6 and 8 raise only the two neighbouring cells to swap, with no false cells.
    /// </summary>
    private void InitStage6()
    {
        UpLayer(3, 3, true);
        UpLayer(3, 4, true);

        GuideTextLabel.text = "把两个【旋风射线】交换，会产生一次十字爆炸效果";
        GuideContainer.transform.localPosition = new Vector3(0, -280);
    }

    private void InitStage8()
    {
        UpLayer(1, 6, true);
        UpLayer(1, 7, true);

        GuideTextLabel.text = "把【奇妙幽灵】与任意动物交换，会消除所有同色的动物";
        GuideContainer.transform.localPosition = new Vector3(0, -100);
    }

    /// <summary>
    /// The copy's world position is set after AttachToButtonPanel zeroes its local position; in the
    /// other order it would sit at the panel origin. The hand is placed last so that it takes the
    /// copy's final position.
    /// </summary>
    private void InitStage5()
    {
        mGameScene.ToolUseManager.AddBeforeGameTool(ChessToolType.DISAPPEAR, 1);

        GuideTextLabel.text = "用这个快速消除可以消除任何一个动物哦！";
        GuideContainer.transform.localPosition = new Vector3(0, -200);

        mToolHand = ZooUtils.GetInstance("Prefabs/UserGuide/HandTool");

        GameObject go = GameObject.Find("DisappearToolItem");
        mClonedToolItem = (GameObject)GameObject.Instantiate(go);
        AttachToButtonPanel(mClonedToolItem);
        mClonedToolItem.transform.position = go.transform.position;

        mToolHand.transform.position = mClonedToolItem.transform.position;
    }

    /// <summary>
    /// Same steps as InitStage5, for EXCHANGE and ExchangeToolItem.
    /// </summary>
    private void InitStage7()
    {
        mGameScene.ToolUseManager.AddBeforeGameTool(ChessToolType.EXCHANGE, 1);

        GuideTextLabel.text = "现在看看一个奇妙的道具，它能交换两个动物的位置";
        GuideContainer.transform.localPosition = new Vector3(0, -200);

        mToolHand = ZooUtils.GetInstance("Prefabs/UserGuide/HandTool");

        GameObject go = GameObject.Find("ExchangeToolItem");
        mClonedToolItem = (GameObject)GameObject.Instantiate(go);
        AttachToButtonPanel(mClonedToolItem);
        mClonedToolItem.transform.position = go.transform.position;

        mToolHand.transform.position = mClonedToolItem.transform.position;
    }
    /// <summary>
    /// Same steps again, for ADDGLASSES and GlassesToolItem.
    /// </summary>
    private void InitStage12()
    {
        mGameScene.ToolUseManager.AddBeforeGameTool(ChessToolType.ADDGLASSES, 1);

        GuideTextLabel.text = "如果有时候觉得四消机会不够多，可以使用该道具把普通动物变成【旋风射线】";
        GuideContainer.transform.localPosition = new Vector3(0, -200);

        mToolHand = ZooUtils.GetInstance("Prefabs/UserGuide/HandTool");

        GameObject go = GameObject.Find("GlassesToolItem");
        mClonedToolItem = (GameObject)GameObject.Instantiate(go);
        AttachToButtonPanel(mClonedToolItem);
        mClonedToolItem.transform.position = go.transform.position;

        mToolHand.transform.position = mClonedToolItem.transform.position;
    }

    /// <summary>
    /// Resets local position and scale, so callers must set any world position afterwards.
    /// </summary>
    private void AttachToButtonPanel(GameObject go)
    {
        go.transform.parent = ButtonPanel.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Each handler added here is removed in OnDisable, so enabling the guide again does not
    /// subscribe twice.
    /// </summary>
    void OnEnable()
    {
        zooGame.Instance.EventManager.ToolUseStep1Complete += ToolUseStep1Complete;
        zooGame.Instance.EventManager.ToolUseStep2Complete += ToolUseStep2Complete;
        zooGame.Instance.EventManager.ToolUseStep3Complete += ToolUseStep3Complete;
    }

    /// <summary>
    /// First tool step: after clearing the copy and the hand, it raises the cell to tap, (5,4) for
    /// DISAPPEAR and (5,2) for EXCHANGE and ADDGLASSES. Other tool types leave the guide unchanged.
    /// </summary>
    private void ToolUseStep1Complete(object o)
    {
        ChessToolType toolType = (ChessToolType)(int)o;

        if (toolType == ChessToolType.DISAPPEAR)
        {
            DestroyItems();
            UpLayer(5, 4, true);
            GuideTextLabel.text = "现在请点击该动物，将它快速消除";
            GuideContainer.transform.localPosition = new Vector3(0, 0);
        }
        else if (toolType == ChessToolType.EXCHANGE)
        {
            DestroyItems();
            UpLayer(5, 2, true);
            GuideTextLabel.text = "现在请点击该动物，准备把它换个位置";
            GuideContainer.transform.localPosition = new Vector3(0, 0);
        }
        else if (toolType == ChessToolType.ADDGLASSES)
        {
            DestroyItems();
            UpLayer(5, 2, true);
            GuideTextLabel.text = "选定一个想要变成【旋风射线】的动物";
            GuideContainer.transform.localPosition = new Vector3(0, 0);
        }
    }

    /// <summary>
    /// Second step is handled only for EXCHANGE, which raises the swap partner (5,4), and for
    /// ADDGLASSES, which raises no cell and moves the text up to 150.
    /// </summary>
    private void ToolUseStep2Complete(object o)
    {
        ChessToolType toolType = (ChessToolType)(int)o;

        if (toolType == ChessToolType.EXCHANGE)
        {
            DestroyItems();
            UpLayer(5, 4, true);
            GuideTextLabel.text = "点击右边这个动物，让它们交换位置";
            GuideContainer.transform.localPosition = new Vector3(0, 0);
        }
        else if (toolType == ChessToolType.ADDGLASSES)
        {
            DestroyItems();
            GuideTextLabel.text = "做得好！再来选择是要把这个动物变成横向还是竖向？";

            GuideContainer.transform.localPosition = new Vector3(0, 150);
        }
    }

    private void ToolUseStep3Complete(object o)
    {
        ChessToolType toolType = (ChessToolType)(int)o;
    }

    /// <summary>
    /// Unity's null comparison is also true for an object already destroyed, so a second step, or a
    /// stage with no tool, skips both destroys.
    /// </summary>
    private void DestroyItems()
    {
        if (mClonedToolItem != null)
        {
            GameObject.DestroyImmediate(mClonedToolItem);
        }

        if (mToolHand != null)
        {
            GameObject.DestroyImmediate(mToolHand);
        }
    }

    void OnDisable()
    {
        zooGame.Instance.EventManager.ToolUseStep1Complete -= ToolUseStep1Complete;
        zooGame.Instance.EventManager.ToolUseStep2Complete -= ToolUseStep2Complete;
        zooGame.Instance.EventManager.ToolUseStep3Complete -= ToolUseStep3Complete;
    }
}
