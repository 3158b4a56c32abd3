using System.Collections.Generic;
using UnityEngine;
using zoo;

/// <summary>
/// The dialog before a stage: the map's pre-game tools (use scene 1) with the player's counts; a tap
/// chooses a tool the player holds or lets it go. Start spends a heart and the chosen tools, leaves them
/// in zooGame.BeforeGameToolTypeList for the game and loads the game scene. Its back button is
/// MainSenceUI.OnItemsChoosedBackButtonClick.
/// </summary>
public class ItemsChoosedController : MonoBehaviour
{
    public List<ItemChoosedItem> ToolItemList = new List<ItemChoosedItem>();

    void OnEnable()
    {
        List<ChessToolType> toolTypeList = new List<ChessToolType>();
        for (ChessToolType type = ChessToolType.DISAPPEAR; type < ChessToolType.COUNT; type++)
        {
            if (ToolsConfigData.GetInstance().GetToolConfig(type).iUseScene == 1)
            {
                toolTypeList.Add(type);
            }
        }
        for (int i = 0; i < ToolItemList.Count; i++)
        {
            ToolItemList[i].gameObject.SetActive(i < toolTypeList.Count);
            if (i < toolTypeList.Count)
            {
                ToolItemList[i].Init(toolTypeList[i]);
                ToolItemList[i].ItemClickCallback = OnToolClick;
            }
        }
    }

    private void OnToolClick(ItemChoosedItem item)
    {
        if (item.Choosed || zooGame.Instance.CurrentPlayer.IsToolEnough(item.ToolType))
        {
            item.Choosed = !item.Choosed;
        }
    }

    public void StartGame()
    {
        // Too few hearts opens the store for hearts instead.
        zooGame.Instance.CheckBuy(ConsumeType.HEART, 1, delegate(bool enough)
        {
            if (!enough)
            {
                return;
            }
            List<ToolUseData> toolList = new List<ToolUseData>();
            foreach (ItemChoosedItem item in ToolItemList)
            {
                if (item.gameObject.activeSelf && item.Choosed && zooGame.Instance.CurrentPlayer.UseTool(item.ToolType))
                {
                    toolList.Add(new ToolUseData { mToolType = item.ToolType, mValue = 1 });
                }
            }
            zooGame.Instance.BeforeGameToolTypeList = toolList;
            FindObjectOfType<MainSenceUI>().DeductHeart(1);
            ZooUtils.PlayOk();
            SceneLoader.Instance.LoadGameScene();
        });
    }
}
