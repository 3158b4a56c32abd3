/*
 * Plays a swap pop on the object. It shrinks to zero in 0.2 s, grows to 1.1 in 0.2 s, then settles
 * to 1 in 0.1 s. Each tween is started by the previous one's finish callback and destroys itself
 * when done, so a full run takes 0.5 s.
 */
using UnityEngine;

public class ExchangeToolAnimation : MonoBehaviour {
	public delegate void OnAnimationFinished();
	public OnAnimationFinished onAnimationFinished;

	public void Switch () {
		TweenScale minTween = gameObject.AddComponent<TweenScale>();
		// The tween is kept disabled while it is configured and enabled only once its values are
		// set; the other two stay disabled until they are chained.
		minTween.enabled = false;
		minTween.from = new Vector3(1.0f,1.0f,1.0f);
		minTween.to = new Vector3(0.0f,0.0f,0.0f);
		minTween.duration = 0.2f;
		minTween.enabled = true;

		TweenScale bigResuleTween = gameObject.AddComponent<TweenScale>();
		bigResuleTween.enabled = false;
		bigResuleTween.from = new Vector3(0.0f,0.0f,0.0f);
		bigResuleTween.to = new Vector3(1.1f,1.1f,1.1f);
		bigResuleTween.duration = 0.2f;

		TweenScale resumeTween = gameObject.AddComponent<TweenScale>();
		resumeTween.enabled = false;
		resumeTween.from = new Vector3(1.1f,1.1f,1.1f);
		resumeTween.to = new Vector3(1.0f,1.0f,1.0f);
		resumeTween.duration = 0.1f;
		

		minTween.SetOnFinished(()=>{
			if(onAnimationFinished != null)
			{
				onAnimationFinished();
			}
			bigResuleTween.enabled = true;
			DestroyImmediate(minTween);
		});
		
		bigResuleTween.SetOnFinished(()=>{
			resumeTween.enabled = true;
			DestroyImmediate(bigResuleTween);
		});
		
		resumeTween.SetOnFinished(()=>{
			DestroyImmediate(resumeTween);
		});
	}
	

}
