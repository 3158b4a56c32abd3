/*
 * A plain class with empty Start and Update methods; holds no state.
 */
using UnityEngine;

public class Chip {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
