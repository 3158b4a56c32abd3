/*
 * Backpack dialog. It gathers every PackItemController from its pages into one flat list, then
 * builds PackItems from the current player's keys, pet chips and selected stored items. It fills
 * the controllers in order and clears the rest, on both Start and OnEnable. When UICenterOnChild
 * centers a page, the matching page toggle is switched on. Close plays a sound, hides the dialog
 * and fires the return-to-map event.
 */
using UnityEngine;
using System.Collections.Generic;
using zoo;

public class PackUIController : CommonAnimationDialog {

	public List<PackPage> PackPageList = new List<PackPage>();
	
	public UICenterOnChild CenterOnChild;
	
	public List<UIToggle> PageNumberToggleList = new List<UIToggle>();
	
	private int currentPageIndex = 0;
	
	// 如果切换皮肤，则需要重新计算Item
	private readonly List<PackItemController> packItemControllerList = new List<PackItemController>(); 
	
	// Use this for initialization
	void Start () {
		
		InitPackDataList();
		
		// The centered object is mapped back to a page index by linear search; an object that is
		// not a page changes nothing.
		CenterOnChild.onCenter = delegate(GameObject centeredObject) {
			
			int count = PackPageList.Count;
			for(int i = 0; i < count; i++){
				if (PackPageList[i].gameObject == centeredObject){
					UpdatePageNumber(i);
					break;
				}
			}
		};
	}
	
	private void InitPackDataList(){
		//初始化所有物品背包的子物品控制器
		packItemControllerList.Clear();
		// Slot order is page order, then each page's own item order, so the first page is filled
		// first.
		foreach (PackPage pack in PackPageList) {
			packItemControllerList.AddRange(pack.PackItemList);
		}
		
		//加载数据
		List<PackItem> packItemList = LoadChipDataList();

		// The player's data is read afresh on each call.
		UpdatePackData(packItemList);
	}
	
    public override void OnEnable()
    {
		base.OnEnable();
        zooGame.Instance.UserGuideController.HideHand();
        ZooUtils.PlayPopup();
		InitPackDataList();
	}
    private void OnDisable()
    {
    }
	
	private void UpdatePageNumber(int index){
		// currentPageIndex starts at 0, so centering the first page before any other sets no
		// toggle.
		if(index == currentPageIndex){
			return;
		}
		
		currentPageIndex = index;
		
		// The index comes from PackPageList, so the toggle list needs at least as many entries as
		// there are pages.
		PageNumberToggleList[index].value = true;
	}
	
	private List<PackItem> LoadChipDataList(){
		
		List<PackItem> packItemList = new List<PackItem>();
		
		//碎片
        zoo.Player player = zooGame.Instance.CurrentPlayer;
		// Keys are added gold, silver, copper with sub ids 1, 2 and 3, each only when the player
		// holds at least one.
		if(player.GoldKey > 0){
			packItemList.Add(new PackItem(PackItemType.Key, 1, player.GoldKey));
		}
		if(player.SilverKey > 0){
			packItemList.Add(new PackItem(PackItemType.Key, 2, player.SilverKey));
		}
		if(player.CopperKey > 0){
			packItemList.Add(new PackItem(PackItemType.Key, 3, player.CopperKey));
		}
		
		int chipCount = player.PetChipList.Count;
		if(chipCount > 0){
			foreach(zoo.PetChip chip in player.PetChipList){
				// Pet chips of the experience-card type become ExpChip entries and all others
				// PetChip, keeping id and count; these are added without a count check.
				if(chip.ChipType == (int)cspb.PetChipType.PET_CHIP_TYPE_EXP_CARD){
					packItemList.Add(new PackItem(PackItemType.ExpChip, chip.ChipId, chip.ChipNum));
				}else {
					packItemList.Add(new PackItem(PackItemType.PetChip, chip.ChipId, chip.ChipNum));
				}
			}
		}
        //道具
        foreach (PackItem item in zooGame.Instance.CurrentPlayer.PackItemList)
        {
            if (item.PackItemType == PackItemType.Item)
            {
                ToolConfig tool = ToolsConfigData.GetInstance().GetToolConfig(item.PackItemSubType);
                if (tool.iUseScene != 1) continue;//只显示地图道具
                if (item.PackItemNumber > 0)
                {
                    // The player's own PackItem object is added to the list rather than a new one.
                    packItemList.Add(item);
                }
            }
            else if (item.PackItemType == PackItemType.Gift ||
                    item.PackItemType == PackItemType.BearPaw)
            {
                if (item.PackItemNumber > 0)
                {
                    packItemList.Add(item);
                }
            }
        }

        return packItemList;
	}
	
	/**
	 * 按时切分数据给每一页
	 */
	private void UpdatePackData(List<PackItem> packItemList){
		//用以分页切分数据
		int itemCount = packItemControllerList.Count;
		int subCount = packItemList.Count;
		// Example: with 40 controllers and 25 items, controllers 0 to 24 receive items and 25 to
		// 39 get null and hide; items beyond the controller count are not shown.
		for(int i = 0; i < itemCount; i++){
			if(i < subCount){
				packItemControllerList[i].PackItem = packItemList[i];
			}else {
				packItemControllerList[i].PackItem = null;
			}
		}
	}
	
	public void Close(){
        ZooUtils.PlayCancel();
		OnHideDialog();
        zooGame.Instance.EventManager.BackToMainMap.Fire();
	}
}
