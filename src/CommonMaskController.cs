/*
 * Shows or hides a shared mask object and raises its panel's depth in response to game-wide
 * events, subscribing while enabled and unsubscribing when disabled.
 */
using UnityEngine;

public class CommonMaskController : MonoBehaviour
{
		public GameObject MaskGameObject;

		public UIPanel MaskPanel;

		int FrontPanelDepth = 10;

		int NormalDepth = 4;

		// Use this for initialization
		void Start ()
		{
		
		}

		void OnMaskUpdated (object arg1)
		{
				// The event argument must be a boxed bool; any other value throws an invalid cast.
				bool isNeedShowMask = (bool)arg1;
				MaskGameObject.SetActive (isNeedShowMask);
		}

		void OnDisable ()
		{
		
				zooGame.Instance.EventManager.CommonMaskUpdated -= OnMaskUpdated;
				zooGame.Instance.EventManager.MoveCommonMaskToFont -= OnMoveCommonMaskToFont;
		}

		void OnEnable ()
		{
		
				zooGame.Instance.EventManager.CommonMaskUpdated += OnMaskUpdated;
				zooGame.Instance.EventManager.MoveCommonMaskToFont += OnMoveCommonMaskToFont;
		
		}


		void OnMoveCommonMaskToFont ()
		{
				MaskPanel.depth = FrontPanelDepth;
		}
}
