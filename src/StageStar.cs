/*
 * Two-state star: IsHight true shows the highlight sprite and hides the dark one; false does the
 * reverse.
 */
using UnityEngine;


public class StageStar : MonoBehaviour {
	
	public UISprite HightLightPoint;
	
	public UISprite DarkLigthPoint;
	
	public bool IsHight {
		set {
			if(value){
				HightLightPoint.gameObject.SetActive(true);
				DarkLigthPoint.gameObject.SetActive(false);
			}else {
				HightLightPoint.gameObject.SetActive(false);
				DarkLigthPoint.gameObject.SetActive(true);
			}
		}
	}
}
