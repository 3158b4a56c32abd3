/*
 * Displays a three-star rating by switching the sprite names of three UISprites between a filled
 * name and an unpassed name according to CurrentLevel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ScoreStarLevel : MonoBehaviour {
	
	public enum Level {
		ZERO_START,		
		ONE_STAR,
		TWO_STAR,
		THREE_STAR
	}
	
	public string levelNormalSpriteName;
	public string levelUnPassedSpriteName;
	
	public List<UISprite> LevelUiSprites = new List<UISprite>();
	
	private Level mCurrentLevel;
	/// <summary>
	/// Setting this redraws at once, so the list must already hold three sprites; with fewer, the
	/// one- and two-star cases index out of range.
	/// </summary>
	public Level CurrentLevel {
		get {
			return mCurrentLevel;
		} set {
			mCurrentLevel = value;			
			InitLevelSprite();
		}
	}
	
	
	/// <summary>
	/// For example, TWO_STAR fills the first two sprites and leaves the third unpassed.
	/// </summary>
	private void InitLevelSprite() {
		
		switch(mCurrentLevel) {
		case Level.ZERO_START:
			foreach(UISprite sprite in LevelUiSprites) {
				sprite.spriteName = levelUnPassedSpriteName;
			}			
			break;
		case Level.ONE_STAR:
			LevelUiSprites[0].spriteName = levelNormalSpriteName;
			LevelUiSprites[1].spriteName = levelUnPassedSpriteName;
			LevelUiSprites[2].spriteName = levelUnPassedSpriteName;
			break;
		case Level.TWO_STAR:
			LevelUiSprites[0].spriteName = levelNormalSpriteName;
			LevelUiSprites[1].spriteName = levelNormalSpriteName;
			LevelUiSprites[2].spriteName = levelUnPassedSpriteName;
			break;
		case Level.THREE_STAR:
			foreach(UISprite sprite in LevelUiSprites) {
				sprite.spriteName = levelNormalSpriteName;
			}
			break;
		}
		
		
	}
	
	// Use this for initialization
	void Start () {		
		// Before the first redraw, Start rejects any list that does not hold exactly three
		// sprites, and empty sprite names.
		if(LevelUiSprites == null || LevelUiSprites.Count != 3) {
			throw new Exception("LevelUISprie can not empty or count must be 3!");
		}
		
		if(string.IsNullOrEmpty(levelNormalSpriteName) || string.IsNullOrEmpty(levelUnPassedSpriteName)) {
			throw new Exception("sprite name can not empty!");
		}
		
		InitLevelSprite();		
	}

}
