/*
 * Declares the FIRSTPASS record, which has a required StageId and a repeated list of nested
 * FirstBonus messages. FIRSTPASS_ARRAY holds a repeated list of FIRSTPASS records. Every value is
 * a plain int that protobuf-net writes as a varint. The nesting runs array, record, bonus list, so
 * decoding one array fills three levels of objects.
 */
namespace deploy {
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"FIRSTPASS")]
	public class FIRSTPASS : global::ProtoBuf.IExtensible
	{
		public FIRSTPASS() {}
		
		/// <summary>
		/// Required, so StageId is always written; for example, 12 encodes as 0x08 0x0C.
		/// </summary>
		private int _StageId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"StageId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int StageId
		{
			get { return _StageId; }
			set { _StageId = value; }
		}
		/// <summary>
		/// A readonly list with no setter. protobuf-net adds each decoded FirstBonus to it, so
		/// reusing a FIRSTPASS as the deserialization target keeps the earlier bonuses and appends
		/// the new ones.
		/// </summary>
		private readonly global::System.Collections.Generic.List<FIRSTPASS.FirstBonus> _FirstBonusList = new global::System.Collections.Generic.List<FIRSTPASS.FirstBonus>();
		[global::ProtoBuf.ProtoMember(2, Name=@"FirstBonusList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<FIRSTPASS.FirstBonus> FirstBonusList
		{
			get { return _FirstBonusList; }
		}

		/// <summary>
		/// Five optional ints, each defaulting to 0 and dropped from the output when it is 0. A
		/// FirstBonus with only BonusSubId set to 7 encodes as two bytes: 0x10 0x07.
		/// </summary>
		[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"FirstBonus")]
		public class FirstBonus : global::ProtoBuf.IExtensible
		{
			public FirstBonus() {}
			
			private int _BonusId = default(int);
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"BonusId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int BonusId
			{
				get { return _BonusId; }
				set { _BonusId = value; }
			}
			private int _BonusSubId = default(int);
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"BonusSubId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int BonusSubId
			{
				get { return _BonusSubId; }
				set { _BonusSubId = value; }
			}
			/// <summary>
			/// The three star fields use numbers 3 to 5 and are independent. Nothing here ties
			/// their values to one another or to BonusId.
			/// </summary>
			private int _OneStar = default(int);
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"OneStar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int OneStar
			{
				get { return _OneStar; }
				set { _OneStar = value; }
			}
			private int _TwoStar = default(int);
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"TwoStar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int TwoStar
			{
				get { return _TwoStar; }
				set { _TwoStar = value; }
			}
			private int _ThreeStar = default(int);
			[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"ThreeStar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int ThreeStar
			{
				get { return _ThreeStar; }
				set { _ThreeStar = value; }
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
	/// The only member is field 1. Decoding appends each FIRSTPASS in the order it appears in the
	/// stream.
	/// </summary>
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"FIRSTPASS_ARRAY")]
	public class FIRSTPASS_ARRAY : global::ProtoBuf.IExtensible
	{
		public FIRSTPASS_ARRAY() {}
		
		private readonly global::System.Collections.Generic.List<FIRSTPASS> _items = new global::System.Collections.Generic.List<FIRSTPASS>();
		[global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<FIRSTPASS> items
		{
			get { return _items; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
