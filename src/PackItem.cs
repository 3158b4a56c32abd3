/*
 * Describes one inventory item by type, id, sub-type and a count held in an IntCrypto, and builds
 * the resource path of the prefab used to show it. The path depends on PackItemType, and some
 * types add the id to the path.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PackItem
{
	private PackItemType mPackItemType;
	private int mPackItemId;

	/// <summary>
	/// Readonly, so only the constructors swap this instance; the PackItemNumber setter writes
	/// through to it.
	/// </summary>
	private readonly IntCrypto mPackItemNumber = new IntCrypto(0);

	public PackItemType PackItemType {
		get {
			return mPackItemType;
		}
		set {
			mPackItemType = value;
		}
	}

	public int PackItemId {
		get {
			return mPackItemId;
		}
		set {
			mPackItemId = value;
		}
	}

	/// <summary>
	/// 这个字段用于标识道具的子类型
	/// 例如 chessTool的子类型有 副本道具，鸟 之类的
	/// </summary>
	/// <value>The type of the pack item sub.</value>
	public zoo.ChessToolType PackItemSubType { get ; private set;}
	
	/// <summary>
	/// This constructor derives the sub-type by casting the id, so id 3 gives the ChessToolType
	/// whose value is 3; use the other constructor when the two differ.
	/// </summary>
	public PackItem ( PackItemType packItemType, int packItemId, int packItemNumber)
	{
		this.PackItemType = packItemType;
		this.mPackItemId = packItemId;
		this.mPackItemNumber = new IntCrypto(packItemNumber);	
		this.PackItemSubType = (zoo.ChessToolType)packItemId;
	}
	
	public PackItem (PackItemType packItemType, zoo.ChessToolType packItemSubType, int packItemId, int packItemNumber )
	{
		this.mPackItemType = packItemType;
		this.mPackItemId = packItemId;
		this.mPackItemNumber = new IntCrypto(packItemNumber);
		this.PackItemSubType = packItemSubType;
	}
		

	public int PackItemNumber {
		get {
			return mPackItemNumber.Value;
		}
		set {
			mPackItemNumber.Value = value;
		}
	}

	/// <summary>
	/// For example, a Gift with id 2 gives "Prefabs/PackItem/Gift/2", an Item with id 7 gives
	/// "Prefabs/Items/7", and an unlisted type gives an empty string.
	/// </summary>
	public string GetPackItemPrefabPath ()
	{
		switch (PackItemType) {
		case PackItemType.PetChip:
			return GetPetChipPrefabPath (PackItemId);					
		case PackItemType.ExpChip:
			return GetExpChipPrefabPath ();				
		case PackItemType.BearPaw:
			return GetBearPrefabPath ();
		case PackItemType.Gift:
			return GetGiftPrefabPath (PackItemId);
		case PackItemType.Key:
			return GetKeyPrefabPath (PackItemId);
		case PackItemType.Item:
			return "Prefabs/Items/" + PackItemId;
		default:
			return string.Empty;

		}
	}

	private string GetKeyPrefabPath (int packItemId)
	{		
		return "Prefabs/PackItem/Key/" + packItemId;
	}

	private string GetGiftPrefabPath (int packItemId)
	{		
		return "Prefabs/PackItem/Gift/" + packItemId;
	}

	private string GetBearPrefabPath ()
	{
		return "Prefabs/PackItem/Bear/Bear";
	}

	private string GetPetChipPrefabPath (int packItemId)
	{
		return "Prefabs/PackItem/PetChip/PetChip";
	}

	private string GetExpChipPrefabPath ()
	{
		return "Prefabs/PackItem/ExpChip/ExperenceCard";
	}


}
