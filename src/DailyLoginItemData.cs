/*
 * Holds one day of the sign-in calendar: its 1-based day number, signed flag, config row and the
 * first goods in that row. The item kind is derived from the row, with a gift taking priority over
 * goods. That kind is mapped to the Resources prefab path the day cell loads.
 */
using UnityEngine;
using deploy;

public class DailyLoginItemData {
    
    private int         mDayIndex;
    private bool        mIsSinged;
    private DAILYLOGIN  mDailylogin;
    private DAILYLOGIN.Goods mDailyGoods;
    
    /// <summary>
    /// Config goods types are cast straight to this enum, so declaration order is the numeric
    /// mapping: GIFT 0, DIAMOND 1, COIN 2, and so on up to NULL 8. Reordering members changes how
    /// every row is read.
    /// </summary>
    public enum DailyItemType
    {
        
        GIFT,
        DIAMOND,
        COIN,
        FLOWER,//心
        ITEM,//道具
        COPPER_KEY,//铜钥匙
        SILVER_KEY,//银钥匙
        GOLD_KEY,//金钥匙
        NULL
    }
    
    /// <summary>
    /// Only the first goods is cached, and dailylogin must not be null because its GoodsList is
    /// read here.
    /// </summary>
    public DailyLoginItemData(int dayIndex, bool isSigned, DAILYLOGIN dailylogin) {
        this.DayIndex = dayIndex;
        this.IsSigned = isSigned;
        this.Dailylogin = dailylogin;
        if (!ZooUtils.IsListEmpty(dailylogin.GoodsList)) {
            mDailyGoods = dailylogin.GoodsList[0];
        }
    }
    
    public int DayIndex {
        get {
            return mDayIndex;
        }
        set {
            mDayIndex = value;
        }
    }
    
    public bool IsSigned {
        get {
            return mIsSinged;
        }
        set {
            mIsSinged = value;
        }
    }
    
    public DAILYLOGIN Dailylogin {
        get {
            return mDailylogin;
        }
        set {
            mDailylogin = value;
        }
    }
    
    public DAILYLOGIN.Goods GetDailyGoods() {
        return mDailyGoods;
    }
    
    /// <summary>
    /// A positive GiftId wins even when goods exist; with neither a gift nor goods the type is
    /// NULL.
    /// </summary>
    public DailyItemType GetDailyItemType() {
        if (this.IsGift()) {
            return DailyItemType.GIFT;
        }
        if (mDailyGoods == null) {
            return DailyItemType.NULL;
        }
        
        return (DailyItemType)mDailyGoods.Type;
    }
    
    public bool IsGift() {
        if (Dailylogin == null) {
            return false;
        }
        return Dailylogin.GiftId > 0;
    }
    
    
    /// <summary>
    /// Coin, NULL and unlisted values give an empty string, which the day cell treats as no prefab.
    /// An ITEM with SubType 12 gives Prefabs/Items/12.
    /// </summary>
    public string GetDailyItemPrefabPath() {
        DailyItemType type = GetDailyItemType();
        
        
        if (type == DailyItemType.GIFT) {
            return "Prefabs/DailyLogin/Gift/" + Dailylogin.GiftId;
        }
        else if (type == DailyItemType.DIAMOND) {
            return "Prefabs/DailyLogin/Diamond";
        }
        else if (type == DailyItemType.COIN) {
            return string.Empty;
        }
        else if (type == DailyItemType.FLOWER) {
            return "Prefabs/DailyLogin/Flower";
        }
        else if (type == DailyItemType.ITEM) {
            int itemId = mDailyGoods.SubType;
            return "Prefabs/Items/" + itemId;
        }
        else if (type == DailyItemType.COPPER_KEY)
        {
            return "Prefabs/DailyLogin/KeyCopper";
        }
        else if (type == DailyItemType.SILVER_KEY)
        {
            return "Prefabs/DailyLogin/KeySilver";
        }
        else if (type == DailyItemType.GOLD_KEY)
        {
            return "Prefabs/DailyLogin/KeyGold";
        }

        return string.Empty;
    }
}
