/*
 * Drives the 30-day sign-in dialog. Start reads the player's CurDay and LoginDay, builds one data
 * entry per configured day, pushes those entries into the day views and picks which buttons show.
 * DailySign and Retroactive send sign requests. When the DailyLoginComplete event fires, the
 * handler marks days signed, credits that day's rewards to the player, saves, and broadcasts the
 * new balances. The event subscription lasts only from OnEnable to OnDisable.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using zoo;
using deploy;

public class DailyLoginController : CommonAnimationDialog {
    
    private int CurrentSignedDay;
    private int RetroactiveDay;
    public GameObject m_CloseBtn;
    public GameObject m_SignBtn;
    public GameObject m_AddBtn;

    /// <summary>
    /// Day views set in the scene; each one is paired by index with an entry of
    /// mDailyLoginItemDataList.
    /// </summary>
    public List<DailyLoginItem> DayDailyLoginItemList = new List<DailyLoginItem>();
    private List<DailyLoginItemData> mDailyLoginItemDataList = new List<DailyLoginItemData>();
    
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable means only an enabled dialog reacts to
    /// DailyLoginComplete.
    /// </summary>
    public override void OnEnable() {
        base.OnEnable();
        zooGame.Instance.EventManager.DailyLoginComplete += OnDailyLoginComplete;
    }
    
    private void OnDisable() {
        zooGame.Instance.EventManager.DailyLoginComplete -= OnDailyLoginComplete;
    }
    
    private void Start() {
        // Without a player nothing is built, and the buttons keep their scene defaults.
        if (zooGame.Instance.CurrentPlayer == null) {
            return;
        }
        // LoginDay is the count of days already signed, and the difference from CurDay is how many
        // days can still be made up, e.g. CurDay 5 and LoginDay 3 leave 2.
        int SignDay = zooGame.Instance.CurrentPlayer.dailylogin.CurDay;
        int LoginDay = zooGame.Instance.CurrentPlayer.dailylogin.LoginDay;
        RetroactiveDay = SignDay - LoginDay;        
        CurrentSignedDay = SignDay;

        mDailyLoginItemDataList = LoadDailyLoginDataList();
        UpdateDailyLoginList(LoginDay);

        // Equal values mean no day is missed, so the make-up button is greyed; its active state is
        // still set below.
        if (SignDay==LoginDay)
        {
            ZooUtils.MarkGrey(m_AddBtn.GetComponent<UISprite>());
        }
        else
        {
            ZooUtils.MarkHighlight(m_AddBtn.GetComponent<UISprite>());
        }
        // Seconds since 1970-01-01, taken from local DateTime.Now. Before the player's FreeTime
        // the sign button is swapped for close and make-up; otherwise only the sign button shows.
        DateTime dtStart = DateTime.Parse("1970-1-1");
        TimeSpan toNow = new TimeSpan(DateTime.Now.Ticks - dtStart.Ticks);
        long seconds = (long)toNow.TotalMilliseconds / 1000;
        Debug.Log(string.Format("daily current seconds = {0}", seconds));
        m_CloseBtn.SetActive(false);
        m_SignBtn.SetActive(true);
        m_AddBtn.SetActive(false);
        Debug.Log(string.Format("second = {0} freetime = {1}", seconds, zooGame.Instance.CurrentPlayer.dailylogin.FreeTime));
        Debug.Log("Seconds:"+seconds+" FreeTime :"+zooGame.Instance.CurrentPlayer.dailylogin.FreeTime);
        if (seconds < zooGame.Instance.CurrentPlayer.dailylogin.FreeTime) {
            m_CloseBtn.SetActive(true);
            m_SignBtn.SetActive(false);
            m_AddBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Adds to the first Item-type pack entry whose subtype matches. If the player owns no such
    /// entry, the reward is dropped and no entry is created.
    /// </summary>
    private void AddItem(int subType, int itemcount)
    {
        foreach (PackItem item in zooGame.Instance.CurrentPlayer.PackItemList)
        {
            if (item.PackItemType != PackItemType.Item)
                continue;
            if ((int)item.PackItemSubType == subType)
            {

                item.PackItemNumber += itemcount;
                break;
            }

        }
    }
    
    /// <summary>
    /// LoginDay after the update is both the count of signed days and the config key of the reward
    /// credited, e.g. LoginDay 4 marks days 1 to 4 signed and grants day 4's goods.
    /// </summary>
    private void OnDailyLoginComplete(object o) {

        int SignDay = zooGame.Instance.CurrentPlayer.dailylogin.LoginDay;
        UpdateDailyLoginList(SignDay);

        int CurDay = zooGame.Instance.CurrentPlayer.dailylogin.CurDay;
        int LoginDay = zooGame.Instance.CurrentPlayer.dailylogin.LoginDay;
        if (CurDay == LoginDay)
        {
            ZooUtils.MarkGrey(m_AddBtn.GetComponent<UISprite>());
        }
        else
        {
            ZooUtils.MarkHighlight(m_AddBtn.GetComponent<UISprite>());
        }

        DAILYLOGIN data = GameConfig.Instance.DailyLogin.GetData(SignDay);
        if (data != null) {
           
           // Only ITEM, FLOWER, COIN and DIAMOND goods change the player here; other types match
           // no branch.
           foreach (DAILYLOGIN.Goods goods in data.GoodsList) {
               if (goods.Type == (int)DailyLoginItemData.DailyItemType.ITEM)
               {
                   AddItem(goods.SubType, goods.Num);
               }
               else if (goods.Type == (int)DailyLoginItemData.DailyItemType.FLOWER)
               {
                   zooGame.Instance.CurrentPlayer.HeartNumber += goods.Num;
               }
               else if (goods.Type == (int)DailyLoginItemData.DailyItemType.COIN)
               {
                    zooGame.Instance.CurrentPlayer.CoinNumber += goods.Num;
               }
               else if (goods.Type == (int)DailyLoginItemData.DailyItemType.DIAMOND)
               {
                   zooGame.Instance.CurrentPlayer.DiamondNumber += goods.Num;
               }
           }            
           zooGame.Instance.CurrentPlayer.SaveCurrentPlayer();
        }
         
        // Balances are broadcast even when the day has no config, so listeners refresh after every
        // event.
        zooGame.Instance.EventManager.UserConsumeGoodChanged(ConsumeType.COIN, zooGame.Instance.CurrentPlayer.CoinNumber);
        zooGame.Instance.EventManager.UserConsumeGoodChanged(ConsumeType.DIAMOND, zooGame.Instance.CurrentPlayer.DiamondNumber);
        zooGame.Instance.EventManager.UserConsumeGoodChanged(ConsumeType.HEART, zooGame.Instance.CurrentPlayer.HeartNumber);
    }
    
    /// <summary>
    /// Entries with index below signedIndex are signed, e.g. signedIndex 3 signs days 1 to 3. The
    /// loop stops at the shorter list, so extra views or data are left untouched, and each
    /// assignment makes that view redraw.
    /// </summary>
    private void UpdateDailyLoginList(int signedIndex) {
        int size = Math.Min(mDailyLoginItemDataList.Count, DayDailyLoginItemList.Count);
        for (int i = 0; i < size; i++) {
            if (i < signedIndex) {
                mDailyLoginItemDataList[i].IsSigned = true;
            } else {
                mDailyLoginItemDataList[i].IsSigned = false;
            }
            DayDailyLoginItemList[i].DailyLoginItemData = mDailyLoginItemDataList[i];
        }
    }
    
    /// <summary>
    /// Builds days 1 to 30 from config, all unsigned. Each config entry must be non-null because
    /// the DailyLoginItemData constructor reads its GoodsList.
    /// </summary>
    private List<DailyLoginItemData> LoadDailyLoginDataList() {
        int len =30;
        List<DailyLoginItemData> dataList = new List<DailyLoginItemData>();
        for (int i = 0; i < len; i++) {
            DAILYLOGIN data = GameConfig.Instance.DailyLogin.GetData(i+1);
            dataList.Add(new DailyLoginItemData(i+1, false, data));
        }
        return dataList;
    }
    
    /// <summary>
    /// Without network a default tips dialog is shown and nothing is sent. Otherwise the buttons
    /// switch to close and make-up right after the request, without waiting for DailyLoginComplete.
    /// </summary>
    public void DailySign() {
        ZooUtils.PlayOk();

        bool isNetwork = ZooUtils.HasNetwork();
        if (!isNetwork)
        {
            CommonTipsData data = new CommonTipsData();         
            zooGame.Instance.ShowCommonDialog(data);
            return;
        }
        
        GameNetHandler.Instance.ReqDailyLogin (1);
        
        m_CloseBtn.SetActive(true);
        m_SignBtn.SetActive(false);
        m_AddBtn.SetActive(true);
    }
    
    public void Retroactive() {
        ZooUtils.PlayOk();
        bool isNetwork = ZooUtils.HasNetwork();
        // Unlike DailySign, a missing network returns silently.
        if (!isNetwork)
        {
            return;
        }
        int SignDay = zooGame.Instance.CurrentPlayer.dailylogin.LoginDay;
        // With every day up to CurDay signed there is no missed day to buy.
        if (zooGame.Instance.CurrentPlayer.dailylogin.CurDay == SignDay)
        {
            return;
        }
        // The diamond price comes from the config entry keyed by the current LoginDay.
        DAILYLOGIN data = GameConfig.Instance.DailyLogin.GetData(SignDay);
        int costDiamond = data.ReSignInDiamond;
        // A successful purchase sends the same sign request as DailySign, then refreshes the list
        // from LoginDay as read right after sending. A failed purchase changes nothing here.
        zooGame.Instance.Buy(ConsumeType.DIAMOND, costDiamond, delegate(bool result) {
            if (result) {
                GameNetHandler.Instance.ReqDailyLogin(1);
                int SignDay2 = zooGame.Instance.CurrentPlayer.dailylogin.LoginDay;
                UpdateDailyLoginList(SignDay2);
            }
        });
    }
    
    public void Close()
    {
        ZooUtils.PlayCancel();
        OnHideDialog();
    }
    
}
