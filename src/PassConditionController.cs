/*
 * Stage-start dialog. Assigning StageData sets the stage label, has a StageConditionManager build
 * the pass-condition rows, sets the score stars, and shows the boss sprite only for stages with a
 * monster condition. Start loads the current stage's data when none was assigned. OnEnable plays
 * the show animation and, at the end of the frame, points the guide hand at the start button. Back
 * hides the hand and deactivates after the hide animation; StartGame deactivates at once and calls
 * the items-dialog callback.
 */
using UnityEngine;
using System.Collections;
using zoo;
using System.Collections.Generic;

public class PassCondition {
	
	public int currentStage;
	
	public int stageScore;
	
	public string passCondition;

}

public class PassConditionController : ScaleAnimationPage {
	
	public List<UIWidget> passConditionContainer = new List<UIWidget>();

	public UILabel currentStage;
	
	public UILabel currentBranchStage;
	
	public UISprite currentStageLeft;
	
	public UISprite currentStageRight;
	
	public UISprite scoreSprite;
	
	public UILabel stagePassCondition;
	
	private StageData mStageData;
	
	public GameObject StartGameButton;

    public UISprite BossSprite;

	private readonly StageConditionManager mStageConditionManager = new StageConditionManager();
	
	public StageData StageData {
		set {
			
			// The value is read right away, so it must not be null, and mScoreStarUiController
			// must be assigned.
			mStageData = value;
			
			ZooUtils.InitStageText(currentStage, value.currentStage);
			
			mStageConditionManager.InitConditions(mStageData.StageCondition, passConditionContainer);
			
			mScoreStarUiController.ScoreStar = value.GetStageScoreStar();

            if (value.StageCondition.Monster > 0)
            {
                BossSprite.gameObject.SetActive(true);
                // The boss sprite name comes from the Monster id through the boss loader's style
                // id; its height is then fitted.
                BossSprite.spriteName = ZooUtils.ToPetSpriteName(StageBossDataLoader.GetInstance().GetBossStyleId(value.StageCondition.Monster));
                ZooUtils.FitSpriteHeight(BossSprite);
            }
            else 
            {
                BossSprite.gameObject.SetActive(false);
            }
		}
		get { return mStageData;}
	}

    void Start()
    {
        // Data assigned before Start is kept; only a dialog with no data loads the stage in
        // zooGame.CurrentStage.
        if (StageData == null)
        {
            StageData = StageDataLoader.GetInstance().LoadStageData(zooGame.CurrentStage);
        }
    }

    void OnEnable()
    {
        Show(null);
		ZooUtils.PlayPopup();

        StartCoroutine(LaterShowHand());
    }
    private IEnumerator LaterShowHand()
    {
        // The hand is placed only after the frame in which the dialog was enabled has finished.
        yield return new WaitForEndOfFrame();

        zooGame.Instance.UserGuideController.ShowHand(StartGameButton, zooGame.CurrentStage);
    }


    private void OnDisable()
    {
        zooGame.Instance.UserGuideController.HideHand();

    }

    // Update is called once per frame
	void Update () {
	}
	
	public void OnBackPressed(){
        zooGame.Instance.UserGuideController.HideHand();
        // Deactivation waits for the hide animation's completion callback, while the cancel sound
        // plays at once.
        Hide(delegate() {
            gameObject.SetActive(false);
        });
		ZooUtils.PlayCancel();
	}
	
	public void StartGame(){
        zooGame.Instance.UserGuideController.HideHand();
		gameObject.SetActive(false);
		if(showItemsDialogCallback != null){
			showItemsDialogCallback();
		}
		ZooUtils.PlayOk();
	}
	
	public OnShowItemsDialogCallback showItemsDialogCallback;
	
	public ScoreStarUIController mScoreStarUiController;
	
	public delegate void OnShowItemsDialogCallback();
}
