/*
 * Defines the protocol's enum contracts for protobuf-net: key roll kinds, change kinds, attribute
 * ids, result codes and command numbers. Each ProtoContract and ProtoEnum name repeats the C#
 * name, and each ProtoEnum Value repeats the member's own number, so the wire number and the
 * in-code value agree. The numbers are what goes over the wire, so renumbering or reusing a value
 * breaks agreement with any peer built against the old numbers.
 */
using ProtoBuf;

namespace cspb {
/// <summary>
/// Three single kinds (1 to 3), three pool kinds (4 to 6) and batch kinds for silver and gold only
/// (7 and 8); no member uses 0.
/// </summary>
[ProtoContract(Name=@"KeyRandomType")]
public enum KeyRandomType
{
            
	[ProtoEnum(Name=@"rCopperKey", Value=1)]
	rCopperKey = 1,
            
	[ProtoEnum(Name=@"rSilverKey", Value=2)]
	rSilverKey = 2,
            
	[ProtoEnum(Name=@"rGoldKey", Value=3)]
	rGoldKey = 3,
            
	[ProtoEnum(Name=@"rCopperKeyPool", Value=4)]
	rCopperKeyPool = 4,
            
	[ProtoEnum(Name=@"rSilverKeyPool", Value=5)]
	rSilverKeyPool = 5,
            
	[ProtoEnum(Name=@"rGoldKeyPool", Value=6)]
	rGoldKeyPool = 6,
            
	[ProtoEnum(Name=@"rSilverKeyBatch", Value=7)]
	rSilverKeyBatch = 7,
            
	[ProtoEnum(Name=@"rGoldKeyBatch", Value=8)]
	rGoldKeyBatch = 8
}
	
[ProtoContract(Name=@"ChangeType")]
public enum ChangeType
{
            
	[ProtoEnum(Name=@"Add", Value=1)]
	Add = 1,
            
	[ProtoEnum(Name=@"Deduct", Value=2)]
	Deduct = 2,
            
	[ProtoEnum(Name=@"Total", Value=3)]
	Total = 3,
            
	[ProtoEnum(Name=@"Update", Value=4)]
	Update = 4,
            
	/// <summary>
	/// Sentinel one past Update 4, so every real change kind is below 5.
	/// </summary>
	[ProtoEnum(Name=@"MaxType", Value=5)]
	MaxType = 5
}
	
[ProtoContract(Name=@"AttrId")]
public enum AttrId
{
            
	[ProtoEnum(Name=@"Diamond", Value=1)]
	Diamond = 1,
            
	[ProtoEnum(Name=@"Gold", Value=2)]
	Gold = 2,
            
	[ProtoEnum(Name=@"Flower", Value=3)]
	Flower = 3,
            
	[ProtoEnum(Name=@"Item", Value=4)]
	Item = 4,
            
	[ProtoEnum(Name=@"CopperKey", Value=5)]
	CopperKey = 5,
            
	[ProtoEnum(Name=@"SilverKey", Value=6)]
	SilverKey = 6,
            
	[ProtoEnum(Name=@"GoldKey", Value=7)]
	GoldKey = 7,
            
	/// <summary>
	/// Sentinel one past GoldKey 7, so the real attribute ids are 1 through 7.
	/// </summary>
	[ProtoEnum(Name=@"Max", Value=8)]
	Max = 8
}
	
/// <summary>
/// Zero is the only success value; every failure is negative, with SysError at -1 and the specific
/// codes counting down from -101 to -112 without gaps.
/// </summary>
[ProtoContract(Name=@"ErrorCode")]
public enum ErrorCode
{
            
	/// <summary>
	/// Ok is 0, which is also the value an unset ErrorCode field holds in C#.
	/// </summary>
	[ProtoEnum(Name=@"Ok", Value=0)]
	Ok = 0,
            
	[ProtoEnum(Name=@"SysError", Value=-1)]
	SysError = -1,
            
	[ProtoEnum(Name=@"PlayerSAccountIsExist", Value=-101)]
	PlayerSAccountIsExist = -101,
            
	[ProtoEnum(Name=@"PlayerInsertFail", Value=-102)]
	PlayerInsertFail = -102,
            
	[ProtoEnum(Name=@"PlayerNotExist", Value=-103)]
	PlayerNotExist = -103,
            
	[ProtoEnum(Name=@"KeyRandomTypeInvalid", Value=-104)]
	KeyRandomTypeInvalid = -104,
            
	[ProtoEnum(Name=@"PetIdIsInvalid", Value=-105)]
	PetIdIsInvalid = -105,
            
	[ProtoEnum(Name=@"ChipIdIsInvalid", Value=-106)]
	ChipIdIsInvalid = -106,
            
	[ProtoEnum(Name=@"ChipNumIsNotEnough", Value=-107)]
	ChipNumIsNotEnough = -107,
            
	[ProtoEnum(Name=@"RandomItemFail", Value=-108)]
	RandomItemFail = -108,
            
	[ProtoEnum(Name=@"SignInHasDone", Value=-109)]
	SignInHasDone = -109,
            
	[ProtoEnum(Name=@"PetLevelIsMax", Value=-110)]
	PetLevelIsMax = -110,
            
	[ProtoEnum(Name=@"PetStarLevelIsMax", Value=-111)]
	PetStarLevelIsMax = -111,
            
	[ProtoEnum(Name=@"PetIdIsExist", Value=-112)]
	PetIdIsExist = -112
}
	
/// <summary>
/// Each request and its response take consecutive numbers, the response one above, for example
/// kKeyRandomReq 10 and kKeyRandomRes 11; the Ntf members (1, 4, 7, 16, 21) stand outside these
/// pairs.
/// </summary>
[ProtoContract(Name=@"Command")]
public enum Command
{
            
	[ProtoEnum(Name=@"kAttrNtf", Value=1)]
	kAttrNtf = 1,
            
	[ProtoEnum(Name=@"kRegistPlayerReq", Value=2)]
	kRegistPlayerReq = 2,
            
	[ProtoEnum(Name=@"kRegistPlayerRes", Value=3)]
	kRegistPlayerRes = 3,
            
	[ProtoEnum(Name=@"kPetNtf", Value=4)]
	kPetNtf = 4,
            
	[ProtoEnum(Name=@"kPetListReq", Value=5)]
	kPetListReq = 5,
            
	[ProtoEnum(Name=@"kPetListRes", Value=6)]
	kPetListRes = 6,
            
	[ProtoEnum(Name=@"kChipNtf", Value=7)]
	kChipNtf = 7,
            
	[ProtoEnum(Name=@"kChipListReq", Value=8)]
	kChipListReq = 8,
            
	[ProtoEnum(Name=@"kChipListRes", Value=9)]
	kChipListRes = 9,
            
	[ProtoEnum(Name=@"kKeyRandomReq", Value=10)]
	kKeyRandomReq = 10,
            
	[ProtoEnum(Name=@"kKeyRandomRes", Value=11)]
	kKeyRandomRes = 11,
            
	[ProtoEnum(Name=@"kPetLevelUpReq", Value=12)]
	kPetLevelUpReq = 12,
            
	[ProtoEnum(Name=@"kPetLevelUpRes", Value=13)]
	kPetLevelUpRes = 13,
            
	[ProtoEnum(Name=@"kRandomItemReq", Value=14)]
	kRandomItemReq = 14,
            
	[ProtoEnum(Name=@"kRandomItemRes", Value=15)]
	kRandomItemRes = 15,
            
	[ProtoEnum(Name=@"kSignInNtf", Value=16)]
	kSignInNtf = 16,
            
	[ProtoEnum(Name=@"kSignInReq", Value=17)]
	kSignInReq = 17,
            
	[ProtoEnum(Name=@"kSignInRes", Value=18)]
	kSignInRes = 18,
            
	[ProtoEnum(Name=@"kPetStarUpReq", Value=19)]
	kPetStarUpReq = 19,
            
	[ProtoEnum(Name=@"kPetStarUpRes", Value=20)]
	kPetStarUpRes = 20,
            
	[ProtoEnum(Name=@"kPoolNextFreeNtf", Value=21)]
	kPoolNextFreeNtf = 21,
            
	[ProtoEnum(Name=@"kReportPetReq", Value=22)]
	kReportPetReq = 22,
            
	[ProtoEnum(Name=@"kReportPetRes", Value=23)]
	kReportPetRes = 23,
            
	[ProtoEnum(Name=@"kServerTimeReq", Value=24)]
	kServerTimeReq = 24,
            
	[ProtoEnum(Name=@"kServerTimeRes", Value=25)]
	kServerTimeRes = 25,
            
	/// <summary>
	/// Sentinel one past kServerTimeRes 25, so every real command number lies from 1 to 25.
	/// </summary>
	[ProtoEnum(Name=@"kMaxCount", Value=26)]
	kMaxCount = 26
}


}
