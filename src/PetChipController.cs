/*
 * Shows a pet head sprite for a chip id. Setting PetChipId schedules a refresh at the end of the
 * frame, which skips negative ids and fits the sprite height.
 */
using UnityEngine;
using System.Collections;

public class PetChipController : MonoBehaviour {

	public UISprite PetChipSprite;
	
	private int mPetChipId = 0;
	
	public int PetChipId {
		set {
			mPetChipId = value;
			StartCoroutine(UpdatePetChip());
		}
	}
	
	private IEnumerator UpdatePetChip(){
		yield return new WaitForEndOfFrame();
		
		if(mPetChipId < 0){
			yield break;
		}
		
		PetChipSprite.spriteName = ZooUtils.ToPetHeadSpriteName(mPetChipId);
		
		ZooUtils.FitSpriteHeight(PetChipSprite);
		
	}
}
