/*
 * Holds one stage's number, score and star rating, plus pass lists and condition data that
 * StageDataLoader fills in. It turns the condition data into display lines for the stage's goals
 * and can report the player's current star rating for the stage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class StageData
{
	/// <summary>
	/// 当前关卡
	/// </summary>
	public int currentStage;

	public int currentStageScore;

	/// <summary>
	/// Fields marked NonSerialized are left out of serialization, so a saved StageData keeps only
	/// currentStage, currentStageScore and scoreStar.
	/// </summary>
	[System.NonSerialized]
	public StageConditionData StageCondition;

	public ScoreStar scoreStar;

	[System.NonSerialized]
	public List<zoo.StagePass> passCondtionList = new List<zoo.StagePass> ();

	[System.NonSerialized]
	public List<zoo.StageLevel> passLevelList = new List<zoo.StageLevel> ();

	[System.NonSerialized]
	public List<uint> passScoreList = new List<uint> ();


	[System.Serializable]
	public enum ScoreStar
	{
		ZERO_STAR,
		ONE_STAR,
		TWO_STAR,
		THREE_STAR
	}

	public StageData ()
	{			
	}

	public StageData (int currentStage, int score, ScoreStar scoreStar)
	{
		this.currentStage = currentStage;
		this.currentStageScore = score;
		this.scoreStar = scoreStar;
	}
	
	/// <summary>
	/// Reads the live rating from the current player rather than the scoreStar field; with no
	/// player it reports ZERO_STAR.
	/// </summary>
	public ScoreStar GetStageScoreStar ()
	{
		zoo.Player player = zooGame.Instance.CurrentPlayer;
		if (player == null) {
			return ScoreStar.ZERO_STAR;
		}
		return player.GetPassedLevelScoreStar (currentStage);
	}
	
	
	public List<string> GetPassConditionList ()
	{			
		return GetPassCondition ();
	}
	
	/// <summary>
	/// StageCondition must be set first, or this throws. The score line is always added, the others
	/// only when their count is above zero; for example, Score1 1000 with Ice 5 gives two lines.
	/// </summary>
	private List<string> GetPassCondition ()
	{
		List<string> conditionList = new List<string> ();
		
		conditionList.Add ("分数达到" + StageCondition.Score1 + "分");
		
		if (StageCondition.Ice > 0) {
			conditionList.Add ("消除" + StageCondition.Ice + "个冰块");
		}
		
		if (StageCondition.Collect > 0) {
			conditionList.Add ("收集齐" + StageCondition.Collect + "个气球");
		}
		
		if (StageCondition.Box > 0) {
			conditionList.Add ("打破" + StageCondition.Box + "个木箱");
		}
		
		if (StageCondition.Monster > 0) {
			conditionList.Add ("喂饱小伙伴");
		}
		
		return conditionList;
	}
	
	
	/// <summary>
	/// Maps a single pass entry to its goal text; a type matching none of the branches gives an
	/// empty string.
	/// </summary>
	private string GetPassCondition (zoo.StagePass stagePass)
	{
		string retStr = string.Empty;
		if (stagePass.type == zoo.StagePassType.SPT_Score) {
			retStr = "分数达到" + stagePass.val + "分";
		} else if (stagePass.type == zoo.StagePassType.SPT_Ice) {
			retStr = "消除" + stagePass.val + "个冰块";
		} else if (stagePass.type == zoo.StagePassType.SPT_Collect) {
			retStr = "收集齐" + stagePass.val + "个热气球";
		} else if (stagePass.type == zoo.StagePassType.SPT_Box) {
			retStr = "打破" + stagePass.val + "个木箱";
		} else if (stagePass.type == zoo.StagePassType.SPT_Monster) {
			retStr = "打倒本关BOSS";
		}
		
		return retStr;
	}
	
	public static StageData Empty ()
	{
		return new StageData ();
	}
	
	/// <summary>
	/// True for a fresh Empty() instance, since its numbers are zero and its lists are empty.
	/// </summary>
	public bool IsEmpty ()
	{
		return currentStage <= 0 && currentStageScore <= 0 && passScoreList.Count <= 0 && passLevelList.Count <= 0 && passCondtionList.Count <= 0;
	}

}
