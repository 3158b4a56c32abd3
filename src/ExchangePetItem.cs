/*
 * Shows a pet's head sprite fitted to height; non-positive ids change nothing.
 */
using UnityEngine;

public class ExchangePetItem : MonoBehaviour {
	public UISprite PetSprite;

	public void SetPetId(int petId){
		if (petId <= 0) return;

		PetSprite.spriteName = ZooUtils.ToPetHeadSpriteName(petId);
		ZooUtils.FitSpriteHeight(PetSprite);
	}

}
