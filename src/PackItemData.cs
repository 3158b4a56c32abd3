/*
 * Holds a count and a chip name, with an empty-instance factory.
 */
using UnityEngine;


public class PackItemData {
	
	public static PackItemData Empty(){
		return new PackItemData();
	}
	
	public bool IsEmpty(){
		return false;
	}
	
	public int Number;
	
	public string ChipName;
}
