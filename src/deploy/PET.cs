/*
 * Declares the PET record, with a required PetId, two optional strings and five optional ints.
 * PET_ARRAY carries a repeated list of PET under field 1. protobuf-net reads and writes these
 * types from the attributes alone. The classes hold no rules linking fields, so any constraint
 * between them must be kept by the code that fills them.
 */
namespace deploy {
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"PET")]
	public class PET : global::ProtoBuf.IExtensible
	{
		public PET() {}
		
		/// <summary>
		/// PetId is the only required member, so it is always written, even at 0. Every other
		/// member is dropped when it equals its default.
		/// </summary>
		private int _PetId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"PetId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int PetId
		{
			get { return _PetId; }
			set { _PetId = value; }
		}
		private string _Name = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
		/// <summary>
		/// Version is kept as an opaque string; nothing here parses or compares it.
		/// </summary>
		private string _Version = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Version", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string Version
		{
			get { return _Version; }
			set { _Version = value; }
		}
		/// <summary>
		/// Order is only stored. Nothing in this type sorts by it, and PET_ARRAY keeps records in
		/// decode order whatever their Order values.
		/// </summary>
		private int _Order = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Order", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int Order
		{
			get { return _Order; }
			set { _Order = value; }
		}
		/// <summary>
		/// StartStarLevel and MaxStarLevel are independent ints. Nothing here requires the start
		/// level to stay at or below the maximum.
		/// </summary>
		private int _StartStarLevel = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"StartStarLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int StartStarLevel
		{
			get { return _StartStarLevel; }
			set { _StartStarLevel = value; }
		}
		private int _MaxStarLevel = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"MaxStarLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int MaxStarLevel
		{
			get { return _MaxStarLevel; }
			set { _MaxStarLevel = value; }
		}
		/// <summary>
		/// UnlockDiamond and UnlockStage are omitted when 0, so a reader cannot tell an explicit 0
		/// from an absent field.
		/// </summary>
		private int _UnlockDiamond = default(int);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"UnlockDiamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int UnlockDiamond
		{
			get { return _UnlockDiamond; }
			set { _UnlockDiamond = value; }
		}
		private int _UnlockStage = default(int);
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"UnlockStage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int UnlockStage
		{
			get { return _UnlockStage; }
			set { _UnlockStage = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"PET_ARRAY")]
	public class PET_ARRAY : global::ProtoBuf.IExtensible
	{
		public PET_ARRAY() {}
		
		/// <summary>
		/// The list is created with the object and never swapped out, so decoding into an existing
		/// PET_ARRAY appends to the records it already holds.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PET> _items = new global::System.Collections.Generic.List<PET>();
		[global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PET> items
		{
			get { return _items; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
