using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 用以显示背包物品的页面
/// </summary>
public class PackPage : MonoBehaviour {
	
	/// <summary>
	/// Max page number
	/// 单页最大显示数量
	/// </summary>
	private const int MAX_PAGE_NUMBER =  20;
	
	/// <summary>
	/// Slot controllers for this page, assigned in the inspector; PackUIController fills them in
	/// page order.
	/// </summary>
	public List<PackItemController> PackItemList = new List<PackItemController>();
	
	private List<PackItem> mChipDataList = new List<PackItem>();
	
	public UITable PackItemTable;
	
	/// <summary>
	/// Gets or sets the chip data list.
	/// </summary>
	/// <value>The chip data list.</value>
	public List<PackItem> ChipDataList {
		// Logs the count, so value must not be null.
		set {
			Debug.LogWarning("PackPage Set Data:" + value.Count);
			mChipDataList = value;
			UpdatePackPageData();
		} 
		get { return mChipDataList;}
	}
	
	/// <summary>
	/// Has no body, so setting the list only stores it.
	/// </summary>
	private void UpdatePackPageData(){
	}
}
