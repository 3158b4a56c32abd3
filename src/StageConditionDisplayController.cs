/*
 * Shows the stage's goal and keeps its remaining counts current. InitCondition hides every goal
 * widget and shows just one, chosen in order: ice, animals, collect items, toys, else the score
 * goal. While the component is enabled, count events carry the amount cleared so far, and each
 * handler shows the target minus that amount. The step-end event replaces the score text.
 */
using UnityEngine;

public class StageConditionDisplayController : MonoBehaviour {
	public UITable ConditionTable;
	public UITable AnimalConditionTable;
	public GameObject ChessCountsGameObject;
	public EachChessCondition ScoreCondition;
	public EachChessCondition IceCondition;
	public EachChessCondition BearCondition;
	public EachChessCondition Collect1Condition;
	public EachChessCondition[] ChessConditions;
    //任何一个值最后一步骤都没更新，所以需要做一个缓存
    private StageConditionData mStageConditionData = new StageConditionData();

	void OnEnable(){
        zooGame.Instance.EventManager.IceCountChanged += IceCountChanged;
        zooGame.Instance.EventManager.Collect1CountChanged += Collect1CountChanged;
        zooGame.Instance.EventManager.AnimalCountChanged += AnimalCountChanged;
        zooGame.Instance.EventManager.ToyCountChanged += ToyCountChanged;
		zooGame.Instance.EventManager.WaitForStepsEnd += WaitForStepsEnd;
	}

	void WaitForStepsEnd(){
		// Replaces the score goal's text with a fixed message.
		ScoreCondition.UpdateText("已达到一星! 请完成步数");
	}

	void ToyCountChanged(object o){
		int count = (int)o;
		// A target of 10 with 3 reported shows 7 remaining.
		BearCondition.UpdateCount(mStageConditionData.Toy - count);
	}

	/// <summary>
	/// Element i of the event matches ChessConditions[i] and ChessCounts[i], so both arrays need at
	/// least as many entries as ChessConditions.
	/// </summary>
	void AnimalCountChanged(params object[] chessCounts){
		for(int i = 0; i < ChessConditions.Length ; i++){
			EachChessCondition chessCondition = ChessConditions[i];
			chessCondition.UpdateCount(mStageConditionData.ChessCounts[i] - (int)chessCounts[i]);
		}
	}

	void Collect1CountChanged(object o){
        int count = (int)o;
		Collect1Condition.UpdateCount(mStageConditionData.Collect - count);
	}

	void IceCountChanged(object o){
		int count = (int)o;
		IceCondition.UpdateCount(mStageConditionData.Ice - count);
	}
	
	void OnDisable(){
        zooGame.Instance.EventManager.IceCountChanged -= IceCountChanged;
        zooGame.Instance.EventManager.Collect1CountChanged -= Collect1CountChanged;
        zooGame.Instance.EventManager.AnimalCountChanged -= AnimalCountChanged;
        zooGame.Instance.EventManager.ToyCountChanged -= ToyCountChanged;
		zooGame.Instance.EventManager.WaitForStepsEnd -= WaitForStepsEnd;
	}


	public void InitCondition(StageConditionData stageConditionData){
		// Replaces the data the count handlers subtract from, so it has to happen before the
		// stage's first count event.
		mStageConditionData = stageConditionData;
		ScoreCondition.gameObject.SetActive(false);
		IceCondition.gameObject.SetActive(false);
		BearCondition.gameObject.SetActive(false);
		Collect1Condition.gameObject.SetActive(false);
		ChessCountsGameObject.SetActive(false);

        // Only one goal shows: a stage with both ice and toys displays only ice.
        if (stageConditionData.Ice > 0)
        {
            IceCondition.gameObject.SetActive(true);
            IceCondition.Init(stageConditionData.Ice);
        }
		else if(stageConditionData.Animal){
			ChessCountsGameObject.SetActive(true);
			InitAnimals(stageConditionData);
		}
        else if (stageConditionData.Collect > 0)
        {
			Collect1Condition.gameObject.SetActive(true);
			Collect1Condition.Init(stageConditionData.Collect);
		}
        else if (stageConditionData.Toy > 0)
        {
            BearCondition.gameObject.SetActive(true);
            BearCondition.Init(stageConditionData.Toy);
        }
        else
        {
			ScoreCondition.gameObject.SetActive(true);
			ScoreCondition.Init(stageConditionData.Score1);
		}

		ConditionTable.columns = 1;
	}

	/// <summary>
	/// Every animal entry is initialised, even with count 0, but only positive counts add a column;
	/// counts 5, 0, 3 give two columns.
	/// </summary>
	void InitAnimals(StageConditionData data){
		int count = 0;
		for(int i = 0; i < ChessConditions.Length ; i++){
			EachChessCondition chessCondition = ChessConditions[i];
			int chessCount = data.ChessCounts[i];
			chessCondition.Init(chessCount);
			if(chessCount > 0){
				count ++;
			}
		}
		AnimalConditionTable.columns = count;
		// Lays the table out again after its column count changes.
		AnimalConditionTable.Reposition();
	}
}
