/*
 * An order for a number of keys of one type, priced 40 diamonds per gold key, 30 per silver key,
 * and 20 for any other type.
 */
using UnityEngine;


public class PurchaseKeyData {
	
	public PurchaseKeyData (int number, KeyType keyType){
		Number = number;
		MKeyType = keyType;
	}

    public PurchaseKeyData()
    {

    }

	public int Number { get; set; }

    public KeyType MKeyType { get; set; }
	
	public int GetDiamondCost(){
		if(MKeyType == KeyType.GoldKey){
			return Number * 40;
		}else if(MKeyType == KeyType.SilverKey){
			return Number * 30;
		}else {
			return Number * 20;
		}
	}
}
