/*
 * Shows one backpack slot. Assigning PackItem redraws the slot: a null item hides the content
 * widget; otherwise the count label is set, the chip container is cleared, and the item's prefab
 * is loaded from Resources. The new instance then gets experience-card or pet-chip ids and is
 * parented and scaled. A click forwards the item to the optional callback and, when an item is
 * set, adds it to the shared tooltip.
 */
using UnityEngine;
using zoo;

public class PackItemController : MonoBehaviour {

	public UILabel ChipNumber;
	
	public UIWidget ContentWidget;
	
	public UIWidget ChipContainer;
	
	private PackItem mPackItem;
	
	public OnPackItemClickCallback PackItemClickCallback;
	
	public PackItem PackItem {
		get { return mPackItem;}
		// Every assignment redraws the slot, even when the same item is assigned again.
		set { 
			mPackItem = value;
			UpdatePackItemView();
		}
	}
	
	private void UpdatePackItemView(){
		if(mPackItem == null){
			ContentWidget.gameObject.SetActive(false);
			return;
		}else {
			ContentWidget.gameObject.SetActive(true);
		}
		
		ChipNumber.text = mPackItem.PackItemNumber + "";
		// The old item goes first, so an item with no prefab leaves the slot empty, not showing it.
		ZooUtils.RemoveChildren(ChipContainer.gameObject);
		
		string prefabPath = mPackItem.GetPackItemPrefabPath();
		if(string.IsNullOrEmpty(prefabPath)){
			return;
		}
		
		GameObject prefab = Resources.Load<GameObject> (prefabPath);
		if (prefab == null) {
			return;
		}
        // The new instance gets its ids set before it is attached, so the slot holds one item.
        GameObject instance = Instantiate (prefab);
		
		//初始化某些特殊物品的数据
		InitItemDataSpecially(instance);
		
        ZooUtils.AttachParent(instance, ChipContainer.gameObject);
		instance.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
	}
	
	/**
	 * 初始化某些特殊物品数据
	 */
	private void InitItemDataSpecially(GameObject item){
		// Only ExpChip and PetChip items get an id; other types keep their prefab defaults, and a
		// prefab missing the expected component is left as is.
		if(mPackItem.PackItemType == PackItemType.ExpChip){

			ExperienceCard experience = item.GetComponent<ExperienceCard>();
			if(experience == null){
				return;
			}
			
			experience.ExperienceCardId = mPackItem.PackItemId;
		}
		else if (mPackItem.PackItemType == PackItemType.PetChip) {
			
			PetChipController chip = item.GetComponent<PetChipController>();
			if(chip != null){
				chip.PetChipId = mPackItem.PackItemId;
			}
		}
	}
	
	private void OnClick(){
		// The callback is invoked even for an empty slot, with null as the item.
		if(PackItemClickCallback != null){
			PackItemClickCallback(this.PackItem);
		}
		if(this.PackItem != null){
			ZToolTip.GetInstance().AddToolTipItem(this.PackItem, this.gameObject);
		}
	}

	public delegate void OnPackItemClickCallback(PackItem packItem);
}
