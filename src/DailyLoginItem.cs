/*
 * Shows one day cell of the sign-in grid. Assigning its data redraws the signed mark and swaps in
 * a reward model loaded from Resources. A click lists that day's rewards in a tooltip titled with
 * the day number.
 */
using UnityEngine;
using System.Collections.Generic;
using deploy;

public class DailyLoginItem : MonoBehaviour {

    public UISprite SignedSprite;
    public UISprite ItemBackground;
    public GameObject Container;
    public UILabel Number;
    
    private DailyLoginItemData mDailyLoginItemData;
    
    /// <summary>
    /// The setter redraws at once, so replacing the data is enough to refresh the cell.
    /// </summary>
    public DailyLoginItemData DailyLoginItemData {
        get { 
            return mDailyLoginItemData;
        }
        set { 
            mDailyLoginItemData = value;
            UpdateView();
        }
    }
    
    void Start () {
    }
    
    private void UpdateView() {
        
        if (mDailyLoginItemData == null) {
            return;
        }
        
        // The signed mark is set first and stays only when no prefab is shown. An empty path (coin
        // or no goods) or a failed load returns here, while a loaded prefab hides both the mark
        // and the background.
        SignedSprite.gameObject.SetActive(mDailyLoginItemData.IsSigned);
        string            path   = mDailyLoginItemData.GetDailyItemPrefabPath();
        if (string.IsNullOrEmpty(path))
        {
            
            return;
        }
        GameObject prefab = Resources.Load<GameObject>(path);
        if (prefab == null) {
            return;
        }
        SignedSprite.gameObject.SetActive(false);
        ItemBackground.gameObject.SetActive(false);
        GameObject child  = Instantiate(prefab);
        // Old children are cleared first, so repeated assignments do not stack models; the new one
        // is shown at 0.6 scale.
        ZooUtils.RemoveChildren(Container);
        ZooUtils.AttachParent(child, Container);
        child.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        
    }
    
    /// <summary>
    /// Handles the UI click message and builds one tooltip entry per goods whose count is positive.
    /// </summary>
    private void OnClick() {
        if (mDailyLoginItemData == null) {
            return;
        }
        List<PackItem> packItemList = new List<PackItem>();
        DAILYLOGIN     data         = mDailyLoginItemData.Dailylogin;
        foreach (DAILYLOGIN.Goods goods in data.GoodsList) {
            if (goods.Num <= 0) {
                continue;
            }
            PackItemType type = PackItemType.None;
            if (goods.Type == (int)DailyLoginItemData.DailyItemType.ITEM)
            {
                type = PackItemType.Item;
            }
            else if (goods.Type == (int)DailyLoginItemData.DailyItemType.FLOWER)
            {
                type = PackItemType.Flower;
            }
            else if (goods.Type == (int)DailyLoginItemData.DailyItemType.COIN)
            {
                type = PackItemType.Gold;
            }
            else if (goods.Type == (int)DailyLoginItemData.DailyItemType.DIAMOND)
            {
                type = PackItemType.Diamond;
            }
            else if (goods.Type == (int)DailyLoginItemData.DailyItemType.COPPER_KEY)
            {
                type = PackItemType.CopperKey;
            }
            else if (goods.Type == (int)DailyLoginItemData.DailyItemType.SILVER_KEY)
            {
                type = PackItemType.SilverKey;
            }
            else if (goods.Type == (int)DailyLoginItemData.DailyItemType.GOLD_KEY)
            {
                type = PackItemType.GoldKey;
            }
            // Types with no branch, such as GIFT or NULL, leave type at None and are skipped. A
            // day holding only such goods therefore shows no tooltip.
            if (type != PackItemType.None) {
                packItemList.Add(new PackItem(type, 0, goods.Num));
            }
            
        }
        if (packItemList.Count > 0) {
            ZToolTip.GetInstance().AddToolTipItems(packItemList, gameObject, string.Format("第{0}天", mDailyLoginItemData.DayIndex));
        }
    }
}
