/*
 * Builds StageData for levels from a single shared BoardData and caches the results in a hashtable
 * keyed by level, reached through a lazily created singleton. LoadStageData returns the cached
 * entry or builds and caches a new one. InitStagePassCondition rebuilds levels 1 to 10 in advance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using zoo;

public class StageDataLoader
{
	private const int MAX_STAGE = 10;
	
	private static StageDataLoader instance;

	private zoo.BoardData boardData;
	
	private StageDataLoader ()
	{
		boardData = new zoo.BoardData ();
	}

	public zoo.BoardData BoardData {
		get {
			return boardData;	
		}
	}

	public static StageDataLoader GetInstance ()
	{
		if (instance == null) {
			instance = new StageDataLoader ();
		}
		return instance;
	}

	Hashtable stageDataHashtable = new Hashtable ();
	
	
	/// <summary>
	/// Replaces any cached entries for levels 1 to 10, which also refreshes their scoreStar
	/// snapshots.
	/// </summary>
	public void InitStagePassCondition ()
	{
		for (int i = 1; i <= MAX_STAGE; i++) {
			InsertOrUpdateStageData (i, InitStageData (i));
		}
	}
	
	private void InsertOrUpdateStageData (int index, StageData stageData)
	{
		if (stageDataHashtable.Contains (index)) {
			stageDataHashtable [index] = stageData;
		} else {
			stageDataHashtable.Add (index, stageData);
		}
	}
	
	public StageData LoadStageData (int level)
	{
		// Negative levels throw, while level 0 is accepted and built like any other. A cached
		// entry is returned as it is, so its scoreStar reflects the player's rating at the time it
		// was built.
		if (level < 0) {
			throw new Exception ("Input level is below zero");
		}
		
		if (stageDataHashtable.Contains (level)) {
			return (StageData)stageDataHashtable [level];
		}
		
		StageData stageData = InitStageData (level);
		stageDataHashtable.Add (level, stageData);
		return stageData;
	}
	
	/// <summary>
	/// Reloads the shared boardData for this level, so afterwards BoardData reflects the most
	/// recently built level. The lists are copied into new objects so the StageData does not share
	/// boardData's lists.
	/// </summary>
	private StageData InitStageData (int level)
	{
		StageData stageData = new StageData ();
		
		boardData.LoadFile (level);
		
		stageData.currentStage = level;
		stageData.scoreStar = zooGame.Instance.CurrentPlayer.GetPassedLevelScoreStar (level);	
		stageData.passScoreList = CopyPassScoreList (boardData.m_PassScoreList);
		stageData.passLevelList = CopyPassLevelList (boardData.m_PassLevelList);
		
		stageData.StageCondition = boardData.ToStageConditionData ();
		return stageData;
	}

	private List<uint> CopyPassScoreList (List<uint> passScoreList)
	{
		List<uint> newPassScoreList = new List<uint> ();
		
		foreach (uint item in passScoreList) {
			newPassScoreList.Add (item);	
		}
		
		return newPassScoreList;
	}
	
	private List<zoo.StageLevel> CopyPassLevelList (List<zoo.StageLevel> stageLevels)
	{
		List<zoo.StageLevel> newStageLevels = new List<zoo.StageLevel> ();
		
		foreach (zoo.StageLevel stageLevel in stageLevels) {			
			zoo.StageLevel newStageLevel = new zoo.StageLevel ();
			newStageLevel.type = stageLevel.type;
			newStageLevel.value = stageLevel.value;
			newStageLevels.Add (newStageLevel);
		}
		
		return newStageLevels;
	}
	
	/// <summary>
	/// Copies each StagePass field by field into a new list.
	/// </summary>
	private List<zoo.StagePass> CopyPassConditionList (List<zoo.StagePass> stagePasses)
	{
		List<zoo.StagePass> newStagePasses = new List<zoo.StagePass> ();
		
		foreach (zoo.StagePass stagePass in stagePasses) {
			zoo.StagePass newStagePass = new zoo.StagePass ();
			newStagePass.subtype = stagePass.subtype;
			newStagePass.type = stagePass.type;
			newStagePass.val = stagePass.val;
			newStagePasses.Add (newStagePass);
		}
		
		return newStagePasses;
	}
	

}
