/*
 * Bridges the game to Android-side purchase and channel features and credits purchased goods.
 * Awake publishes the instance through Current and may mute audio. BuyGoods starts a payment
 * either through APaymentHelper, when usingYJ is set, or through the activity's Java "buy" method.
 * BuyGoodsCallback receives the result, shows a dialog and, on success, passes a consume id to
 * HanlePayGoodsResult, which maps it to fixed amounts of diamonds, hearts, coins or tools for the
 * current player. The channel name from GetChanelName decides exit, about and more-games
 * behaviour.
 */
using UnityEngine;

public class AndroidInterfaceController : MonoBehaviour {
	
	private string mItemCode = string.Empty;
		
	private static AndroidInterfaceController current = null;
	
	public static AndroidInterfaceController Current {
		get {
			return current;	
		}
	}
	
	private static bool initialized = false;
	
	private static bool usingYJ = false;
	
	/// <summary>
	/// Sets Current to this instance; when IsMusicEnabled reports false, both background music and
	/// sound effects are switched off.
	/// </summary>
	void Awake ()
	{
		current = this;
		if (!IsMusicEnabled ()) {
			zooAudioManager.Instance.EnableBGM = false;
			zooAudioManager.Instance.EnableSfx = false;
		}
	}

	/// <summary>
	/// Under usingYJ this asks the current Unity activity for its channel name through JNI.
	/// Otherwise it returns the fixed name "mm", which matches none of the channel checks below, so
	/// those checks fall through to their defaults.
	/// </summary>
	public string GetChanelName ()
	{
		if (usingYJ) {
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			string chanel_name = jo.Call<string> ("getChanelName");
			return chanel_name;
		}
		return "mm";
	}
	
	public void BuyGoods (string itemCode, int number)
	{
		Debug.LogWarning ("BuyGoods");
		
		if (usingYJ) {
			Debug.LogWarning ("BuyGoods:" + itemCode);
			// The item code is kept here because this path's callback receives only a result
			// value, not the item; BuyGoodsCallback reads it and clears it on success.
			mItemCode = itemCode;
			// The third argument matches the name of BuyGoodsCallback below.
			APaymentHelper.Instance.Pay (itemCode, "SingletonGameObject", "BuyGoodsCallback", "0", "0");
		} else {
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");		
			// The Java side gets both the item code and the count; BuyGoodsCallback expects this
			// path's result as a "consumeId|resultCode" string.
			jo.Call ("buy", new object[2]{itemCode, number});
		}
	}
	
	public void BuyGoodsCallback (string payResult)
	{
		Debug.LogWarning ("BuyGoodsCallback Result:" + payResult);
				
		// Success credits the item remembered in mItemCode. Failure and any other result only show
		// a dialog and leave mItemCode as it was.
		if (usingYJ) {
			if (payResult == APaymentHelper.PayResult.SUCCESS) {
				zooGame.Instance.ShowCommonDialog (new CommonTipsData ("提示", "购买成功~"));
				HanlePayGoodsResult (mItemCode);
				mItemCode = string.Empty;					
			} else if (payResult == APaymentHelper.PayResult.FAILURE) {
				zooGame.Instance.ShowCommonDialog (new CommonTipsData ("提示", "购买失败，请重试~"));
			} else {
				zooGame.Instance.ShowCommonDialog (new CommonTipsData ("提示", "购买取消，请重试~"));
			}
		} else {
			if (string.IsNullOrEmpty (payResult)) {
				zooGame.Instance.ShowCommonDialog (new CommonTipsData ("提示", "购买失败，请重试~"));
				return;
			}		

			// Example: "X|1" credits X, "X|0" fails, and "X" alone splits into one field and
			// fails; any fields after the second are ignored.
			string[] str = payResult.Split ('|');
			if (str == null || str.Length < 2) {
				zooGame.Instance.ShowCommonDialog (new CommonTipsData ("提示", "购买失败,请重试~"));
				return;
			}		
			
			string comsumeId = str [0];
			string resultCode = str [1];	
			
			// Only the exact string "1" counts as success.
			bool result = resultCode == "1";
			if (!result) {
				zooGame.Instance.ShowCommonDialog (new CommonTipsData ("提示", "购买失败，请重试"));
				return;
			}
		
			zooGame.Instance.ShowCommonDialog (new CommonTipsData ("提示", "购买成功！"));
		
			HanlePayGoodsResult (comsumeId);
		}
			
	}
	
	/// <summary>
	/// Each id grants fixed amounts no matter what number was passed to BuyGoods, and an id
	/// matching none of the branches grants nothing. String == compares by value.
	/// </summary>
	private void HanlePayGoodsResult (string comsumeId)
	{
		if (comsumeId == ConsumeIdConfig.StoreDiamondOne) {
			BuyDiamond (62);
		} else if (comsumeId == ConsumeIdConfig.StoreDiamondTwo) { //直接购买125钻
			BuyDiamond (125);
		} else if (comsumeId == ConsumeIdConfig.StoreDiamondThree) { //直接购买190钻
			BuyDiamond (190);
		} else if (comsumeId == ConsumeIdConfig.StoreDiamondFour) { //直接购买300钻
			BuyDiamond (300);
		} else if (comsumeId == ConsumeIdConfig.StoreGiftOne) { //礼包一
			BuyDiamond (30);
			BuyHeart (5);
			
			// Records that gift one was bought and fires its completion event; no other gift sets
			// a flag.
			PlayerPrefs.SetInt(zooConst.PlayerKey.BuyGiftOne, 1 );			
			zooGame.Instance.EventManager.BuyGiftOneComplete.Fire();
			
		} else if (comsumeId == ConsumeIdConfig.StoreGiftTwo) { //礼包二
			BuyDiamond (30);
			BuyHeart (5);
			BuyGold (2500);
		} else if (comsumeId == ConsumeIdConfig.StoreGiftThree) { //礼包三
			BuyDiamond (50);
			BuyHeart (8);
			BuyGold (2700);
		} else if (comsumeId == ConsumeIdConfig.StoreGiftFour) { //礼包四
			BuyDiamond (120);
			BuyHeart (10);
			BuyGold (10000);
			zooGame.Instance.CurrentPlayer.AddTool(zoo.ChessToolType.ADDGLASSES, 1);
		} else if (comsumeId == ConsumeIdConfig.StoreGiftFive) { //礼包五
			BuyDiamond (200);
			BuyHeart (20);
			BuyGold (11000);
			zooGame.Instance.CurrentPlayer.AddTool(zoo.ChessToolType.BEFORE_SPECIALGAS, 1);
			zooGame.Instance.CurrentPlayer.AddTool(zoo.ChessToolType.RANDOMITEM, 1);
		} else if (comsumeId == ConsumeIdConfig.ItemAdd5Steps) {
			zooGame.Instance.CurrentPlayer.AddTool (zoo.ChessToolType.ADD5STEPS, 1);
		} else if (comsumeId == ConsumeIdConfig.ItemDisappear) {
			zooGame.Instance.CurrentPlayer.AddTool (zoo.ChessToolType.DISAPPEAR, 1);
		} else if (comsumeId == ConsumeIdConfig.ItemRearrange) {
			zooGame.Instance.CurrentPlayer.AddTool (zoo.ChessToolType.REARRANGE, 1);
		} else if (comsumeId == ConsumeIdConfig.ItemExchange) {
			zooGame.Instance.CurrentPlayer.AddTool (zoo.ChessToolType.EXCHANGE, 1);
		} else if (comsumeId == ConsumeIdConfig.ItemAddGlasses) {
			zooGame.Instance.CurrentPlayer.AddTool (zoo.ChessToolType.ADDGLASSES, 1);
		}
	}
	
	/// <summary>
	/// Adds to the player's diamond count, then fires the change event with the new total; for
	/// example, 100 held plus 62 fires DIAMOND with 162. BuyHeart and BuyGold follow the same
	/// pattern.
	/// </summary>
	private void BuyDiamond (int diamondNumner)
	{
		zooGame.Instance.CurrentPlayer.DiamondNumber += diamondNumner;		
		zooGame.Instance.EventManager.UserConsumeGoodChanged.Fire (ConsumeType.DIAMOND, zooGame.Instance.CurrentPlayer.DiamondNumber);
	}
	
	private void BuyHeart (int heartNumber)
	{
		zooGame.Instance.CurrentPlayer.HeartNumber += heartNumber;
		zooGame.Instance.EventManager.UserConsumeGoodChanged.Fire (ConsumeType.HEART, zooGame.Instance.CurrentPlayer.HeartNumber);
	}
	
	private void BuyGold (int coinNumber)
	{
		zooGame.Instance.CurrentPlayer.CoinNumber += coinNumber;		
		zooGame.Instance.EventManager.UserConsumeGoodChanged.Fire (ConsumeType.COIN, zooGame.Instance.CurrentPlayer.CoinNumber);
	}
	
	public void YJViewMoreGame ()
	{
	}
	
	public void YJIsMusicEnabled ()
	{
	}
	
	public void OnInit ()
	{
		if (usingYJ) {
			APaymentHelper.Instance.Init();
		}
	}
	
	/// <summary>
	/// Only the egame and cmcc channels hand exit to APaymentHelper; every other case, including
	/// the non-usingYJ path, shows the game's own exit dialog.
	/// </summary>
	public void Exit() {
		if(usingYJ) {
			
			string chanelName = GetChanelName();
			Debug.LogWarning("Chanel:" + chanelName);
			
			if(chanelName == "egame" || chanelName == "cmcc") {
				Debug.LogWarning("Using YJ Exit");				
				APaymentHelper.Instance.Exit();
				return;
			} else {
				zooGame.Instance.ShowExitDialog();
				return;
			}
		} else {
			zooGame.Instance.ShowExitDialog();
			return;
		}
	}
	
	/// <summary>
	/// Only cmcc under usingYJ consults the helper; every other case reports music enabled, so
	/// Awake leaves audio on.
	/// </summary>
	public bool IsMusicEnabled() {
		if(usingYJ && GetChanelName() == "cmcc") {
			return APaymentHelper.Instance.IsMusicEnabled ();
		}
		
		return true;
	}
	
	/// <summary>
	/// True only for egame under usingYJ.
	/// </summary>
	public bool IsShowAbout() {
		string chanelName = GetChanelName();
		if(usingYJ && chanelName == "egame") {
			return true;	
		}
		
		return false;
	}
	
	/// <summary>
	/// True for egame or cmcc under usingYJ. ViewMoreGames checks the same condition, so showing
	/// the entry and opening the games stay in step.
	/// </summary>
	public bool IsShowMoreGame() {
		
		string chanelName = GetChanelName();
		if(usingYJ) {
			if(chanelName == "egame" || chanelName == "cmcc") {
				return true;
			}			
		}
		
		return false;
	}
	
	public void ViewMoreGames() {
		
		string chaneName = GetChanelName();
		if(usingYJ) {
			if(chaneName == "egame" || chaneName == "cmcc") {
				APaymentHelper.Instance.ViewMoreGames();	
			}
		}
	}
	
}
