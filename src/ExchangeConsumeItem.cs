/*
 * Shows a consumed amount on a label with "+ " in front.
 */
using UnityEngine;

public class ExchangeConsumeItem : MonoBehaviour {
	public UILabel NumberLable;

	public int ConsumeNumber {
		set{
			NumberLable.text = "+ "+value;
		}
	}
}
