/*
 * Declares a protobuf-net record with two required ints, one optional int and a repeated list of
 * nested Goods messages. DAILYLOGIN_ARRAY has one field: a repeated list of those records.
 * Decoding an array fills records in stream order, and each record fills its own Goods list in
 * turn.
 */
namespace deploy {
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"DAILYLOGIN")]
	public class DAILYLOGIN : global::ProtoBuf.IExtensible
	{
		public DAILYLOGIN() {}
		
		/// <summary>
		/// Required, so Days is written even when it is 0, as tag 0x08 followed by 0x00.
		/// </summary>
		private int _Days;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Days", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Days
		{
			get { return _Days; }
			set { _Days = value; }
		}
		private int _ReSignInDiamond;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ReSignInDiamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int ReSignInDiamond
		{
			get { return _ReSignInDiamond; }
			set { _ReSignInDiamond = value; }
		}
		/// <summary>
		/// Optional with a declared default of 0, so a GiftId of 0 is left out of the output. A
		/// reader that finds no field 3 also gets 0, so the two cases look the same after decoding.
		/// </summary>
		private int _GiftId = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"GiftId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int GiftId
		{
			get { return _GiftId; }
			set { _GiftId = value; }
		}
		/// <summary>
		/// Each Goods is written as its own length-delimited entry under field 4. The list has no
		/// setter and is only appended to during deserialization.
		/// </summary>
		private readonly global::System.Collections.Generic.List<DAILYLOGIN.Goods> _GoodsList = new global::System.Collections.Generic.List<DAILYLOGIN.Goods>();
		[global::ProtoBuf.ProtoMember(4, Name=@"GoodsList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<DAILYLOGIN.Goods> GoodsList
		{
			get { return _GoodsList; }
		}

		/// <summary>
		/// All three fields are optional ints defaulting to 0. A Goods with every value at 0
		/// encodes as an empty entry (tag 0x22 and length 0), but it still appears as an element of
		/// GoodsList.
		/// </summary>
		[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"Goods")]
		public class Goods : global::ProtoBuf.IExtensible
		{
			public Goods() {}
			
			private int _Type = default(int);
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int Type
			{
				get { return _Type; }
				set { _Type = value; }
			}
			private int _SubType = default(int);
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"SubType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int SubType
			{
				get { return _SubType; }
				set { _SubType = value; }
			}
			private int _Num = default(int);
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int Num
			{
				get { return _Num; }
				set { _Num = value; }
			}
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Wraps any number of DAILYLOGIN records under field 1 and has no other members, so an empty
	/// array serializes to no member bytes.
	/// </summary>
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"DAILYLOGIN_ARRAY")]
	public class DAILYLOGIN_ARRAY : global::ProtoBuf.IExtensible
	{
		public DAILYLOGIN_ARRAY() {}
		
		private readonly global::System.Collections.Generic.List<DAILYLOGIN> _items = new global::System.Collections.Generic.List<DAILYLOGIN>();
		[global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<DAILYLOGIN> items
		{
			get { return _items; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
