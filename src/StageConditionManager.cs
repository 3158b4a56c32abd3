/*
 * Fills up to three pass-condition slots for a stage, either before play or during it.
 * InitConditions hides every slot's parent, then places conditions in a fixed order: score always,
 * then clear, collect, toy and monster when present. Each condition takes the next slot index.
 * Each one instantiates a prefab, whose name gains a Game suffix in game mode, replaces the slot's
 * children with it, and shows the slot's parent. In game mode the labels get a 1-based number
 * prefix.
 */
using UnityEngine;
using System.Collections.Generic;
using zoo;

public class StageConditionManager {
	
	public StageConditionManager(){
		
	}
	
	public void InitConditions(StageConditionData stageConditionData, List<UIWidget> passConditionContainer, bool inGame = false){
		
		// These fields are read by every Init helper, so each call replaces the state left by the
		// previous one.
		mInGame = inGame;
		
		mStageConditionData = stageConditionData;
		mPassConditionContainer = passConditionContainer;
		
		foreach (UIWidget widget in mPassConditionContainer) {
			// The parent of each widget is hidden, not the widget itself, so slots left unused
			// vanish as a whole row.
			widget.gameObject.transform.parent.gameObject.SetActive(false);
		}
		
		
		int conditionCount = 0;
		
		// The score row always takes slot 0 and skips the MAX_CONDITION check, so the container
		// list needs at least one entry.
		InitScoreCondition(conditionCount);
		conditionCount++;

		// The clear row appears when the ice count is positive or the Animal flag is set.
		if(mStageConditionData.Ice > 0 || mStageConditionData.Animal){
			InitClearCondition(conditionCount);
			conditionCount++;
		}
		
		if(mStageConditionData.Collect > 0){
			InitCollectCondition(conditionCount);
			conditionCount++;
		}
		
		if(mStageConditionData.Toy > 0){
			InitToyCondition(conditionCount);
			conditionCount ++;
		}
		
		//清除小伙伴
		if(mStageConditionData.Monster > 0){
			// Example: a stage with clear, collect, toy and monster puts score at 0, clear at 1
			// and collect at 2, while toy (3) and monster (4) are dropped by the slot limit.
			InitMonster(conditionCount);
			conditionCount ++;
		}
	}
	/**
	 * 初始化玩具条件
	 */
	private void InitToyCondition(int count){
		
		// Any count of 3 or more returns before anything is created, so only slots 0 to 2 are ever
		// filled.
		if(count >= MAX_CONDITION){
			return;
		}
		
		UIWidget container = mPassConditionContainer[count];

		GameObject condition = ZooUtils.GetInstance(GetToyPrefabName());
		
		if(mInGame){
			
			string value = condition.GetComponent<UILabel>().text;
			// The prefab's own label text is kept and numbered; in slot 2 it becomes "3. "
			// followed by that text.
			condition.GetComponent<UILabel>().text = string.Format("{0}. {1}", count + 1, value);
		}
		
		ZooUtils.RemoveChildren(container.gameObject);
		
        ZooUtils.AttachParent(condition, container.gameObject);
		
		container.gameObject.transform.parent.gameObject.SetActive(true);
	}
	
	/**
	 * 获取玩具条件的预设名
	 */
	private string GetToyPrefabName(){
		// For example, in game mode this yields Prefabs/GameConditions/ToyConditionGame.
		return "Prefabs/GameConditions/ToyCondition" + (mInGame ? "Game" : string.Empty);
	}
	
	/**
	 * 根据是否出于为游戏的状态获取文本条件预设名
	 */
	private string GetTextPrefabName(){
		return "Prefabs/GameConditions/TextCondition" + (mInGame ? "Game" : string.Empty);
	}
	
	/**
	 * 获取收集条件的预设名
	 */
	private string GetCollectionPrefabName(){
		return "Prefabs/GameConditions/CollectCondition" + (mInGame ? "Game" : string.Empty);
	}
	
	/**
	 * 获取清除条件的预设名
	 */
	private string GetClearPrefabName(){
		return "Prefabs/GameConditions/ClearCondition" + (mInGame ? "Game" : string.Empty);
	}
	
	private void InitStepCondition(int count){
		if(count >= MAX_CONDITION){
			return;
		}
		
		UIWidget container = mPassConditionContainer[count];

		GameObject condition = ZooUtils.GetInstance(GetTextPrefabName());
		// Unlike the other rows, this one adds no number prefix in game mode.
		condition.GetComponent<UILabel>().text = string.Format("走完{0}步", mStageConditionData.Step);
		
		ZooUtils.RemoveChildren(container.gameObject);
		ZooUtils.AttachParent(condition, container.gameObject);
		
		container.gameObject.transform.parent.gameObject.SetActive(true);
	}
	
	private StageConditionData mStageConditionData;
	
	private List<UIWidget> mPassConditionContainer;
	
	private void InitMonster(int count){
		if(count >= MAX_CONDITION){
			return;
		}
		
		UIWidget container = mPassConditionContainer[count];

		GameObject condition = ZooUtils.GetInstance(GetTextPrefabName());
		
		if(mInGame){
			// Both modes show the same fixed text; game mode only adds the "N. " prefix.
			condition.GetComponent<UILabel>().text = string.Format("{0}. 小伙伴满意度达到100%", count + 1);
		}else {
			condition.GetComponent<UILabel>().text = "小伙伴满意度达到100%";
		}
		
		ZooUtils.RemoveChildren(container.gameObject);
		ZooUtils.AttachParent(condition, container.gameObject);
		
		container.gameObject.transform.parent.gameObject.SetActive(true);
	}
	
	private void InitCollectCondition(int count){
		if(count >= MAX_CONDITION){
			return;
		}
		UIWidget container = mPassConditionContainer[count];

		GameObject condition = ZooUtils.GetInstance(GetCollectionPrefabName());
		
		if(mInGame){
			string value = condition.GetComponent<UILabel>().text;
			condition.GetComponent<UILabel>().text = string.Format("{0}. {1}", count + 1, value);
		}
		
		ZooUtils.RemoveChildren(container.gameObject);
		ZooUtils.AttachParent(condition, container.gameObject);
		
		container.gameObject.transform.parent.gameObject.SetActive(true);
	}
	
	private void InitClearCondition(int count){
		if(count >= MAX_CONDITION){
			return;
		}
		
		UIWidget container = mPassConditionContainer[count];

		GameObject condition = ZooUtils.GetInstance(GetClearPrefabName());
		
		if(mInGame){
			string value = condition.GetComponent<UILabel>().text;
			condition.GetComponent<UILabel>().text = string.Format("{0}. {1}", count + 1, value);
		}
		
		// 需要重制Grid里面的数据
		UITable table = condition.GetComponentInChildren<UITable>();
		int gridCount = 0;
		// Example: ChessCounts {0, 5, 3} with Ice 2 shows Chess1, Chess2 and Ice, so gridCount
		// ends at 3.
		for(int i = 0; i < mStageConditionData.ChessCounts.Length; i++){
			GameObject chessCount = ZooUtils.FindChild(table.gameObject, "Chess" + i);
			int actualCount = mStageConditionData.ChessCounts[i];
			if(actualCount > 0){
				chessCount.SetActive(true);
				gridCount ++;
			}else {
				chessCount.SetActive(false);
			}
		}
		
		GameObject iceCount = ZooUtils.FindChild(table.gameObject, "Ice");
		if(mStageConditionData.Ice > 0){
			iceCount.SetActive(true);
			gridCount ++;
		}else {
			iceCount.SetActive(false);
		}
		
		// Columns match the number of visible counters, so they sit in one row before Reposition
		// lays them out.
		table.columns = gridCount;
		table.Reposition();
		
		ZooUtils.RemoveChildren(container.gameObject);
		ZooUtils.AttachParent(condition, container.gameObject);
		
		container.gameObject.transform.parent.gameObject.SetActive(true);
	}
	
	private void InitScoreCondition(int count){
		UIWidget container = mPassConditionContainer[count];
		GameObject condition = ZooUtils.GetInstance(GetTextPrefabName());
		
		if(mInGame){
			string scoreStr = string.Format("{0}. 达到{1}分", count + 1, mStageConditionData.Score1);
			condition.GetComponent<UILabel>().text = scoreStr;
		}else {
			condition.GetComponent<UILabel>().text = string.Format("达到{0}分", mStageConditionData.Score1);
		}
		
		ZooUtils.RemoveChildren(container.gameObject);
		ZooUtils.AttachParent(condition, container.gameObject);
		
		container.gameObject.transform.parent.gameObject.SetActive(true);
	}
	
	private bool mInGame = false;
	
	/// <summary>
	/// Slot limit checked by every row except score.
	/// </summary>
	private int MAX_CONDITION = 3;
}
