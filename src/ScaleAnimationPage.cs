/*
 * Animates a page in and out. Show turns on the shared mask and pops the content from tiny to
 * slightly oversized and back to full size. Hide fades the whole object out, turns the mask off
 * and signals a return to the main map.
 */
using zoo;
using UnityEngine;

public class ScaleAnimationPage : MonoBehaviour
{
		public GameObject BackgroundGameObject;

		public GameObject ContentGameObject;

		public delegate void OnFinished ();
	
		// Use this for initialization
		void Awake ()
		{
	
		}

		void Start ()
		{		
				
		}
	
		public void Show (OnFinished onFinished)
		{
			
				EventExtensions.Fire (zooGame.Instance.EventManager.CommonMaskUpdated, true);
				AddContentTween (onFinished);
		}
		
		/// <summary>
		/// Two tweens run back to back: 0.01 to 1.1 over 0.25 s, then, after a 0.25 s delay, 1.1 to
		/// 1.0 over 0.1 s, so the pop lasts 0.35 s. Each tween component removes itself when done.
		/// </summary>
		private void AddContentTween (OnFinished onFinished)
		{
				GameObject tweenGameObject;
				if (ContentGameObject != null) {
						tweenGameObject = ContentGameObject;
				} else {
						tweenGameObject = this.gameObject;
				}
				//from small to big		
				TweenScale tweenScaleOne = tweenGameObject.AddComponent<TweenScale> ();
				tweenScaleOne.from = new Vector3 (0.01F, 0.01F, 1);
				tweenScaleOne.to = new Vector3 (1.1F, 1.1F, 1);
				tweenScaleOne.duration = 0.25F;
				tweenScaleOne.AddOnFinished (delegate() {
						GameObject.Destroy (tweenScaleOne);				
				});
		
				//big to normal
				TweenScale tweenScaleTwo = tweenGameObject.AddComponent<TweenScale> ();
				tweenScaleTwo.from = new Vector3 (1.1F, 1.1F, 1);
				tweenScaleTwo.to = new Vector3 (1F, 1F, 1);
				tweenScaleTwo.delay = 0.25F;
				tweenScaleTwo.duration = 0.1F;
				tweenScaleTwo.AddOnFinished (delegate() {
						GameObject.Destroy (tweenScaleTwo);
						if (onFinished != null) {
								onFinished ();
						}
						OnShowFinished ();
				});
		}
	
		public void Hide (OnFinished onFinished = null)
		{
				TweenAlpha tweenAlpha = this.gameObject.AddComponent<TweenAlpha> ();
				tweenAlpha.from = 1F;
				tweenAlpha.to = 0F;
				tweenAlpha.duration = 0.3f;
				tweenAlpha.AddOnFinished (delegate() {
						EventExtensions.Fire (zooGame.Instance.EventManager.CommonMaskUpdated, false);
						zooGame.Instance.EventManager.BackToMainMap.Fire ();
						if (onFinished != null) {
								onFinished ();
						}
						// Restores full alpha after the fade so a later Show is visible; this
						// needs a UIWidget on the same object.
						this.gameObject.GetComponent<UIWidget> ().alpha = 1F;
						GameObject.Destroy (tweenAlpha);	
				});				
		}

		protected virtual void OnShowFinished ()
		{
		}
}
