using UnityEngine;

/// <summary>
/// Chip data.
/// </summary>
[System.Serializable]
public class ChipData {
	
	/// <summary>
	/// The chip identifier.
	/// 
	/// 1~24是兑换物品的碎片数据
	/// 25~28是金银铜钥匙
	/// </summary>
	public int ChipId;
	
	/// <summary>
	/// The documented id ranges are 1 to 24 for exchange fragments and 25 to 28 for keys.
	/// </summary>
	public int ChipNumber;
	
	public ChipData(int chipId, int chipNumber){
		ChipId = chipId;
		ChipNumber = chipNumber;
	}
}
