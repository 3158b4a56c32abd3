/*
 * Sets all child stars' highlight together. Setting IsHightLight stores the value and, at the end
 * of the frame, applies it to every StageStar under this object. It does nothing when there is
 * none.
 */
using UnityEngine;
using System.Collections;


public class StageStarItemList : MonoBehaviour {
	
	public bool IsHightLight {
		set { 
			isHightLight = value;
			StartCoroutine(OnUpdateStageStarState());
		}
		get { return isHightLight;}
	}
	
	private bool isHightLight = false;
	
	public int StageId { get; set; }
	
	private IEnumerator OnUpdateStageStarState(){
		yield return new WaitForEndOfFrame();
		
		StageStar[] stageStars = gameObject.GetComponentsInChildren<StageStar>();
		if( stageStars == null || stageStars.Length <= 0){
			yield break;
		}
		
		for(int i = 0; i < stageStars.Length; i++){
			stageStars[i].IsHight = isHightLight;
		}
	}
}
