/*
 * Dialog for buying keys with diamonds. Assigning PurchaseKeyData fills the key sprite names and
 * shows the key icon, count and diamond cost. SurePurchase asks zooGame to charge that cost. On
 * success it adds the count to the matching key on the current player, fires a changed event with
 * the new total, and hides the dialog; on failure nothing changes.
 */
using UnityEngine;
using System.Collections.Generic;
using zoo;


/// <summary>
/// 购买钥匙
/// </summary>
public class PurchaseKeyController : CommonAnimationDialog {

	public UILabel DiamondNumber;
	
	public UILabel KeyNumber;
	
	public UISprite KeySprite;
	
	private PurchaseKeyData mPurchaseKeyData;
	
	private readonly List<string> mKeySpriteName = new List<string>();

	public PurchaseKeyData PurchaseKeyData {
		get { return mPurchaseKeyData; }
		set { 
			mPurchaseKeyData = value;
			UpdateView();
		}
	}
	
	private void UpdateView(){
		// Filling the names here lets the setter work even when it runs before Start.
		InitKeySprieName();
		
		// The KeyType value is used as a list index, so gold, silver and copper must convert to 0,
		// 1 and 2 to match the list order.
		KeySprite.spriteName = mKeySpriteName[(int)mPurchaseKeyData.MKeyType];
		KeyNumber.text =  mPurchaseKeyData.Number + "";
		DiamondNumber.text =  mPurchaseKeyData.GetDiamondCost() + "";
	}
	
	// Use this for initialization
	void Start () {
		InitKeySprieName();
	}
	
	private void InitKeySprieName(){
		// The list is cleared first, so repeated calls keep exactly three entries.
		mKeySpriteName.Clear();
		mKeySpriteName.Add("道具兑换_金钥匙");
		mKeySpriteName.Add("道具兑换_银钥匙");
		mKeySpriteName.Add("道具兑换_铜钥匙");
	}

    public void SurePurchase()
    {
        // The cost is taken again from the current data, so buying 3 silver keys charges 3 * 30 =
        // 90 diamonds.
        zooGame.Instance.Buy(ConsumeType.DIAMOND, mPurchaseKeyData.GetDiamondCost(), (result) =>
        {
            if (result)
            {
                if (mPurchaseKeyData.MKeyType == KeyType.GoldKey)
                {
                    zooGame.Instance.CurrentPlayer.GoldKey = zooGame.Instance.CurrentPlayer.GoldKey + mPurchaseKeyData.Number;
                    zooGame.Instance.EventManager.UserConsumeGoodChanged.Fire(ConsumeType.GOLDKEY, zooGame.Instance.CurrentPlayer.GoldKey);
                }
                else if (mPurchaseKeyData.MKeyType == KeyType.CopperKey)
                {
                    zooGame.Instance.CurrentPlayer.CopperKey = zooGame.Instance.CurrentPlayer.CopperKey + mPurchaseKeyData.Number;
                    zooGame.Instance.EventManager.UserConsumeGoodChanged.Fire(ConsumeType.COPPERKEY, zooGame.Instance.CurrentPlayer.CopperKey);
                }
                else if (mPurchaseKeyData.MKeyType == KeyType.SilverKey)
                {
                    zooGame.Instance.CurrentPlayer.SilverKey = zooGame.Instance.CurrentPlayer.SilverKey + mPurchaseKeyData.Number;
                    zooGame.Instance.EventManager.UserConsumeGoodChanged.Fire(ConsumeType.SILVERKEY, zooGame.Instance.CurrentPlayer.SilverKey);
                }

                OnHideDialog();
            }
        });
    }
}
