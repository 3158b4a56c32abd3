/*
 * Declares a small protobuf-net record of an int Key, an int Value and a string Desc, all
 * optional. INTKEYVALUE_ARRAY carries a repeated list of these records under field 1.
 */
namespace deploy {
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"INTKEYVALUE")]
	public class INTKEYVALUE : global::ProtoBuf.IExtensible
	{
		public INTKEYVALUE() {}
		
		/// <summary>
		/// A Key of 0 is left out of the output, so a record with Key 0 decodes the same as one
		/// with no Key. Nothing here checks for duplicate keys across the list.
		/// </summary>
		private int _Key = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int Key
		{
			get { return _Key; }
			set { _Key = value; }
		}
		private int _Value = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int Value
		{
			get { return _Value; }
			set { _Value = value; }
		}
		/// <summary>
		/// Desc starts equal to its declared default, so an untouched Desc is not written. A value
		/// that is set is written as a length-delimited UTF-8 string under tag 0x1A.
		/// </summary>
		private string _Desc = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string Desc
		{
			get { return _Desc; }
			set { _Desc = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"INTKEYVALUE_ARRAY")]
	public class INTKEYVALUE_ARRAY : global::ProtoBuf.IExtensible
	{
		public INTKEYVALUE_ARRAY() {}
		
		/// <summary>
		/// Records keep the order in which they were added or decoded. The list is never replaced,
		/// only appended to.
		/// </summary>
		private readonly global::System.Collections.Generic.List<INTKEYVALUE> _items = new global::System.Collections.Generic.List<INTKEYVALUE>();
		[global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<INTKEYVALUE> items
		{
			get { return _items; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
