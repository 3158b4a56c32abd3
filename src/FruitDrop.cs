/*
 * Recycles the fruit's parent object and then fires the drop-complete event, or fires the
 * hit-complete event alone.
 */
using UnityEngine;
using zoo;

public class FruitDrop : MonoBehaviour {

    private void DropComplete()
    {
        this.transform.parent.gameObject.Recycle();
        EventExtensions.Fire(zooGame.Instance.EventManager.FruiteDropComplete);
    }

    private void FruitHit()
    {
		EventExtensions.Fire (zooGame.Instance.EventManager.FruitHitComplete);
    }
}
