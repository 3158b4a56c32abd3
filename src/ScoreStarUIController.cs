/*
 * Shows a stage's star score by toggling two parallel lists of three sprites: ScoreSpriteList
 * holds the earned stars and UnScoreSpriteList the empty ones. For each slot exactly one sprite of
 * the pair is active.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ScoreStarUIController : MonoBehaviour {
	
	private StageData.ScoreStar mScoreStar;
	public List<UISprite> ScoreSpriteList = new List<UISprite>();
	public List<UISprite> UnScoreSpriteList = new List<UISprite>();
	
	/// <summary>
	/// Assigning redraws immediately, so both lists need at least three entries before this is set.
	/// </summary>
	public StageData.ScoreStar ScoreStar {
		get {
			return mScoreStar;	
		}set {
			mScoreStar = value;
			InitLevelSprite();
		}
	}
	
	private void InitLevelSprite() {
		
		// For example, ONE_STAR activates earned slot 0 and empty slots 1 and 2.
		switch(mScoreStar) {
		case StageData.ScoreStar.ZERO_STAR:
			foreach(UISprite sprite in ScoreSpriteList) {
				sprite.gameObject.SetActive(false);
			}
			
			foreach(UISprite sprite in UnScoreSpriteList) {
				sprite.gameObject.SetActive(true);
			}
			
			break;
		case StageData.ScoreStar.ONE_STAR:
			ScoreSpriteList[0].gameObject.SetActive(true);
			ScoreSpriteList[1].gameObject.SetActive(false);
			ScoreSpriteList[2].gameObject.SetActive(false);
			
			UnScoreSpriteList[0].gameObject.SetActive(false);
			UnScoreSpriteList[1].gameObject.SetActive(true);
			UnScoreSpriteList[2].gameObject.SetActive(true);
			
			break;
		case StageData.ScoreStar.TWO_STAR:		
			ScoreSpriteList[0].gameObject.SetActive(true);
			ScoreSpriteList[1].gameObject.SetActive(true);
			ScoreSpriteList[2].gameObject.SetActive(false);
			
			UnScoreSpriteList[0].gameObject.SetActive(false);
			UnScoreSpriteList[1].gameObject.SetActive(false);
			UnScoreSpriteList[2].gameObject.SetActive(true);
			
			break;
		case StageData.ScoreStar.THREE_STAR:
			foreach(UISprite sprite in ScoreSpriteList) {
				sprite.gameObject.SetActive(true);
			}
			
			foreach(UISprite sprite in UnScoreSpriteList) {
				sprite.gameObject.SetActive(false);
			}
			break;
		}
	}
	
	// Use this for initialization
	void Start () {		
		// UnScoreSpriteList must also hold three sprites, since the one- and two-star cases index
		// it directly.
		if(ScoreSpriteList == null || ScoreSpriteList.Count != 3) {
			throw new Exception("LevelUISprie can not empty or count must be 3!");
		}
		
		InitLevelSprite();		
	}

}
