/*
 * Dialog for unlocking a big stage with bear paws. On enable it reads the unlock config for
 * UnlockStage and shows the owned and needed paw counts. When the player is short, it also shows
 * the diamond cost of the missing paws, at 10 diamonds each. UseBearToUnlock checks the lock state
 * and config again. It then spends the needed paws, or pays diamonds for the shortfall and spends
 * all paws held, or, if diamonds are also short, opens the diamond store. A successful unlock
 * hides the dialog and notifies MainSenceUi, when it is set.
 */
using UnityEngine;
using deploy;


/// <summary>
/// 通关大关解锁
/// </summary>
public class UnlockBigStageController : CommonAnimationDialog {

    private const int BEAR_TO_DIAMOND = 10;
	
	public GameObject UseButton;
	
	public UILabel NeedBearCount;
	
	public UILabel CurrentBearCount;
	
	public GameObject DiamondContainer;
	
	public UILabel DiamondCount;
	
	public Color NormalColor;
	
	public Color SpecialColor;
	
	public UISprite TipBg;
	
	public UISprite MyPetSprite;

    public int UnlockStage { get; set; }

    public MainSenceUI MainSenceUi { get; set; }

    public override void OnEnable()
    {
        base.OnEnable();
        InitData();
        ZooUtils.InitPetSprite(MyPetSprite);
    }
	
	private void InitData(){
		BIGSTAGEUNLOCK stageUnLock = zoo.GameConfig.Instance.BigStageUnlock.GetData(UnlockStage);
		if(stageUnLock == null){
			return;
		}

		int needBearPawCount = stageUnLock.BearPaw;
		// A missing config or a zero or negative paw count leaves the labels as they were.
		if(needBearPawCount <= 0){
			return;
		}
		
		int currentBearCount = zooGame.Instance.CurrentPlayer.GetBearCount();

		CurrentBearCount.text = currentBearCount.ToString();
		NeedBearCount.text = string.Format("{0}", needBearPawCount);
		if(needBearPawCount > currentBearCount){
			NeedBearCount.color = SpecialColor;
			DiamondContainer.SetActive(true);
			// Example: need 30 and hold 12, so the label shows 18 * 10 = 180 and the tip grows to
			// height 120.
			DiamondCount.text = ((needBearPawCount - currentBearCount) * BEAR_TO_DIAMOND).ToString();
			TipBg.height = 120;
		}else {
			NeedBearCount.color = NormalColor;
			DiamondContainer.SetActive(false);
			TipBg.height = 80;
		}
	}

	public void UseBearToUnlock(){
        zoo.Player player = zooGame.Instance.CurrentPlayer;

        // A stage that is already unlocked is left alone.
        if (!player.IsStageLock(UnlockStage))
        {
			return;
		}

		BIGSTAGEUNLOCK stageUnLock = zoo.GameConfig.Instance.BigStageUnlock.GetData(UnlockStage);
		if(stageUnLock == null){
			return;
		}

		if(stageUnLock.BearPaw <= 0){
			return;
		}
		
		int currentBearCount = player.GetBearCount();
		
		if(currentBearCount < stageUnLock.BearPaw){
			int diffCount = stageUnLock.BearPaw - currentBearCount;
			int diamondNeed = diffCount * BEAR_TO_DIAMOND;
			// Example: need 30, hold 12 and have 200 diamonds; 180 are deducted, leaving 20, and
			// the 12 paws held are spent.
			if(player.DiamondNumber >= diamondNeed){
                player.DiamondNumber = player.DiamondNumber - diamondNeed;
				UseBearPaw(stageUnLock.StageId, currentBearCount);
                zooGame.Instance.EventManager.UserConsumeGoodChanged.Fire(ConsumeType.DIAMOND, player.DiamondNumber);
			}else {
				zooGame.Instance.ShowStore(ConsumeType.DIAMOND);
			}
		}else {
			UseBearPaw(stageUnLock.StageId, stageUnLock.BearPaw);
		}
	}
	
	private void UseBearPaw(int stageid, int bearPawCount){
		zooGame.Instance.CurrentPlayer.UseBearToUnlock(stageid, bearPawCount);
		// The dialog hides and the map is told only when MainSenceUi is set; the player's unlock
		// above happens either way.
		if(MainSenceUi != null){
			OnHideDialog();
			MainSenceUi.UnlockBigStageSuccess(UnlockStage);
		}
	}
	
	
	
	public void Close(){
		OnHideDialog();
	}
}
