/*
 * Drives the score bar and three star markers. Setting StageConditionData places the markers along
 * the widget width, and setting currentScore moves the slider and lights each star reached. The
 * bar's full length stands for 1.1 times the three-star score, so the third star sits short of the
 * end. Stars start grey in Awake and are never greyed again here.
 */
using UnityEngine;

public class ScoreProgressController : MonoBehaviour {
	public GameObject OneStarContainer;
	public GameObject TwoStarContainer;
	public GameObject ThreeStarContainer;
    public UISlider ProgresSlider;
    private UISprite OneStarSprite;
    private UISprite TwoStarSprite;
    private UISprite ThreeStarSprite;
	private StageConditionData mStageConditionData;

    private int mCurrentScore;
	//进度条长度与三星分数的比
	private float MAX_LENGTH_FACTOR = 1.1f;

	/// <summary>
	/// This must be set before currentScore, since UpdateProgress reads its thresholds.
	/// </summary>
	public StageConditionData StageConditionData {
		get {
			return mStageConditionData;
		}
		set {
			mStageConditionData = value;
			UpdateStarContainerPosition();
		}
	}

	public int currentScore
	{
		get {
			return mCurrentScore;
		}
		set {
			mCurrentScore = value;
			UpdateProgress();
		}
	}

	void Awake(){
		OneStarSprite = OneStarContainer.GetComponentInChildren<UISprite>();
		TwoStarSprite = TwoStarContainer.GetComponentInChildren<UISprite>();
		ThreeStarSprite = ThreeStarContainer.GetComponentInChildren<UISprite>();

		ZooUtils.MarkGrey(OneStarSprite);
		ZooUtils.MarkGrey(TwoStarSprite);
		ZooUtils.MarkGrey(ThreeStarSprite);
	}
	
	private void UpdateStarContainerPosition(){
		int lenth = gameObject.GetComponent<UIWidget>().width;
		// Pixels per point: width 330 and a three-star score of 1000 give 0.3, placing a one-star
		// score of 500 at x 150 and three stars at x 300.
		float lenthAvg =  lenth / (mStageConditionData.Score3 * MAX_LENGTH_FACTOR);
		UpdateGameobjectPosition(OneStarContainer,mStageConditionData.Score1 * lenthAvg);
		UpdateGameobjectPosition(TwoStarContainer,mStageConditionData.Score2 * lenthAvg);
		UpdateGameobjectPosition(ThreeStarContainer,mStageConditionData.Score3 * lenthAvg);
	}

	private void UpdateGameobjectPosition(GameObject starContainer, float x){
		Vector3 old = starContainer.transform.localPosition;
		old.x = x;
		starContainer.transform.localPosition = old;
	}
	
	private void UpdateProgress(){
		// The factor makes this float division: score 550 against 1000 gives 0.5; the result is
		// capped at 1.
		float progress = currentScore / (( StageConditionData.Score3 ) * MAX_LENGTH_FACTOR);
		progress = progress >= 1? 1 : progress;
		ProgresSlider.value = progress;
		
		if(currentScore >= StageConditionData.Score1){
			ZooUtils.MarkHighlight(OneStarSprite);
		}
		
		if(currentScore >=  StageConditionData.Score2){
			ZooUtils.MarkHighlight(TwoStarSprite);
		}
		
		if(currentScore >=  StageConditionData.Score3){
			ZooUtils.MarkHighlight(ThreeStarSprite);
		}
	}
}
