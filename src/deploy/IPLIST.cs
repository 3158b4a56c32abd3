/*
 * Declares the IPLIST record, with a required server id, address string and port plus an optional
 * name. IPLIST_ARRAY wraps a repeated list of these records. The types only store the fields and
 * describe them to protobuf-net; no parsing or checking of the address or port happens here.
 */
namespace deploy {
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"IPLIST")]
	public class IPLIST : global::ProtoBuf.IExtensible
	{
		public IPLIST() {}
		
		private int _ServerId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ServerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int ServerId
		{
			get { return _ServerId; }
			set { _ServerId = value; }
		}
		/// <summary>
		/// Required but with no initializer, so a new IPLIST holds null here until the value is
		/// assigned or decoded.
		/// </summary>
		private string _ServerIp;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ServerIp", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string ServerIp
		{
			get { return _ServerIp; }
			set { _ServerIp = value; }
		}
		/// <summary>
		/// Stored as a full int with no range check. A port of 300 encodes as tag 0x18 followed by
		/// 0xAC 0x02.
		/// </summary>
		private int _ServerPort;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"ServerPort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int ServerPort
		{
			get { return _ServerPort; }
			set { _ServerPort = value; }
		}
		/// <summary>
		/// Unlike ServerIp, ServerName starts equal to its declared default, so an entry whose name
		/// was never set writes nothing for field 4.
		/// </summary>
		private string _ServerName = "";
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ServerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string ServerName
		{
			get { return _ServerName; }
			set { _ServerName = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"IPLIST_ARRAY")]
	public class IPLIST_ARRAY : global::ProtoBuf.IExtensible
	{
		public IPLIST_ARRAY() {}
		
		private readonly global::System.Collections.Generic.List<IPLIST> _items = new global::System.Collections.Generic.List<IPLIST>();
		[global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<IPLIST> items
		{
			get { return _items; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
