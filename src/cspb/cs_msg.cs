/*
 * Protocol Buffers message classes for protobuf-net, one class per message. The ProtoMember tag of
 * each property is the field number written on the wire, so tags decide compatibility with the
 * other end; property names and Name values do not. Fields marked IsRequired are written even when
 * 0. Optional fields carry DefaultValue 0 and are left out when 0, and a reader that finds one
 * missing keeps 0. The classes only hold data, and each keeps any fields it does not declare in
 * its own extension object.
 */
namespace cspb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSHead")]
  public partial class CSHead : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net creates the object through this parameterless constructor before it fills the
    /// fields, so a new CSHead has cmd 0.
    /// </summary>
    public CSHead() {}
    
    private int _cmd;
    /// <summary>
    /// The field is required, so even cmd 0 is written. Tag 1 with varint type gives key byte 0x08,
    /// and cmd 300 encodes as 08 AC 02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"cmd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cmd
    {
      get { return _cmd; }
      set { _cmd = value; }
    }
    /// <summary>
    /// Holds the bytes of fields whose tags this class does not declare, so reading and then
    /// writing the message keeps them. It stays null until something needs it.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// This explicit interface member is reached only through IExtensible. With createIfMissing
    /// false it returns the current holder, which may be null, and does not make one.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSChipNtf")]
  public partial class CSChipNtf : global::ProtoBuf.IExtensible
  {
    public CSChipNtf() {}
    
    /// <summary>
    /// The list is readonly and never null. protobuf-net appends each decoded ChipInfo to it, and
    /// an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ChipInfo> _chip_list = new global::System.Collections.Generic.List<ChipInfo>();
    /// <summary>
    /// DataFormat.Default on a message type makes each ChipInfo a length-delimited sub-message: one
    /// tag-1 entry with key 0x0A per element.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"chip_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ChipInfo> chip_list
    {
      // With no setter, a list cannot be swapped in; to replace the contents, callers clear this
      // list and add to it.
      get { return _chip_list; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSChipListReq")]
  public partial class CSChipListReq : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This message has no fields, so an instance serializes to zero bytes unless it holds unknown
    /// fields kept from a read.
    /// </summary>
    public CSChipListReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSChipListRes")]
  public partial class CSChipListRes : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Also empty; only unknown fields read from input would give it a body.
    /// </summary>
    public CSChipListRes() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSKeyRandomReq")]
  public partial class CSKeyRandomReq : global::ProtoBuf.IExtensible
  {
    public CSKeyRandomReq() {}
    
    /// <summary>
    /// The field starts at default(int), which matches DefaultValue, so a new request leaves it out
    /// until it is set to a nonzero value.
    /// </summary>
    private int _random_type = default(int);
    /// <summary>
    /// Optional with DefaultValue 0, so random_type 0 is not written and reads back the same as
    /// absent. A value of 2 is written as 08 02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"random_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int random_type
    {
      get { return _random_type; }
      set { _random_type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSKeyRandomRes")]
  public partial class CSKeyRandomRes : global::ProtoBuf.IExtensible
  {
    public CSKeyRandomRes() {}
    
    /// <summary>
    /// A required int in tag 1. TwosComplement is a plain varint, so a negative ret such as -1
    /// takes ten bytes after the key byte.
    /// </summary>
    private int _ret;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    private int _random_type;
    /// <summary>
    /// Tag 2 here, while the request carries random_type in tag 1; each message numbers its own
    /// fields, so the two need not match.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"random_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int random_type
    {
      get { return _random_type; }
      set { _random_type = value; }
    }
    private readonly global::System.Collections.Generic.List<int> _goods_list = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// A repeated int without IsPacked, so each element gets its own key: goods_list [3, 7] is
    /// written 18 03 18 07.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"goods_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> goods_list
    {
      get { return _goods_list; }
    }
  
    private readonly global::System.Collections.Generic.List<int> _next_goods_list = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// Same layout in tag 4, with key byte 0x20 before each element. The two lists are independent,
    /// and either may be empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"next_goods_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> next_goods_list
    {
      get { return _next_goods_list; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PetLevelUpChipInfo")]
  public partial class PetLevelUpChipInfo : global::ProtoBuf.IExtensible
  {
    public PetLevelUpChipInfo() {}
    
    /// <summary>
    /// Both fields are required. chip_id 5 with chip_num 2 encodes as the four bytes 08 05 10 02,
    /// and chip_num 0 is still written as 10 00.
    /// </summary>
    private int _chip_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"chip_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int chip_id
    {
      get { return _chip_id; }
      set { _chip_id = value; }
    }
    private int _chip_num;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"chip_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int chip_num
    {
      get { return _chip_num; }
      set { _chip_num = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSPetLevelUpReq")]
  public partial class CSPetLevelUpReq : global::ProtoBuf.IExtensible
  {
    public CSPetLevelUpReq() {}
    
    private int _pet_id = default(int);
    /// <summary>
    /// pet_id is optional, so a request with pet_id 0 and an empty chip_list encodes to zero bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pet_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int pet_id
    {
      get { return _pet_id; }
      set { _pet_id = value; }
    }
    private readonly global::System.Collections.Generic.List<PetLevelUpChipInfo> _chip_list = new global::System.Collections.Generic.List<PetLevelUpChipInfo>();
    /// <summary>
    /// Each PetLevelUpChipInfo goes in as a nested message under tag 2. The entry above becomes 12
    /// 04 08 05 10 02, where the length byte counts the four inner bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"chip_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PetLevelUpChipInfo> chip_list
    {
      get { return _chip_list; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSPetLevelUpRes")]
  public partial class CSPetLevelUpRes : global::ProtoBuf.IExtensible
  {
    public CSPetLevelUpRes() {}
    
    private int _ret;
    /// <summary>
    /// The response's only field; a 0 is written, not dropped, because the field is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSRandomItemReq")]
  public partial class CSRandomItemReq : global::ProtoBuf.IExtensible
  {
    public CSRandomItemReq() {}
    
    private int _use_random_item_id = default(int);
    /// <summary>
    /// Like the other optional ints in this file, this field is left out of the output when it is
    /// 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"use_random_item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int use_random_item_id
    {
      get { return _use_random_item_id; }
      set { _use_random_item_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSRandomItemRes")]
  public partial class CSRandomItemRes : global::ProtoBuf.IExtensible
  {
    public CSRandomItemRes() {}
    
    private int _ret;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    private int _item_index;
    /// <summary>
    /// Required second field, written even at 0 as 10 00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"item_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int item_index
    {
      get { return _item_index; }
      set { _item_index = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSSignInNtf")]
  public partial class CSSignInNtf : global::ProtoBuf.IExtensible
  {
    public CSSignInNtf() {}
    
    private int _cur_day;
    /// <summary>
    /// All four fields of this class are required, so every instance writes tags 1 to 4 in that
    /// order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"cur_day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cur_day
    {
      get { return _cur_day; }
      set { _cur_day = value; }
    }
    private int _signin_day;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"signin_day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int signin_day
    {
      get { return _signin_day; }
      set { _signin_day = value; }
    }
    private int _consume;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"consume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int consume
    {
      get { return _consume; }
      set { _consume = value; }
    }
    private long _free_time;
    /// <summary>
    /// A long also encodes as a varint: 1000 is written as the two bytes E8 07 after key byte 0x20.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"free_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long free_time
    {
      get { return _free_time; }
      set { _free_time = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSSignInReq")]
  public partial class CSSignInReq : global::ProtoBuf.IExtensible
  {
    public CSSignInReq() {}
    
    private int _flag = default(int);
    /// <summary>
    /// An optional flag under tag 1, so a flag of 0 gives an empty body.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int flag
    {
      get { return _flag; }
      set { _flag = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSSignInRes")]
  public partial class CSSignInRes : global::ProtoBuf.IExtensible
  {
    public CSSignInRes() {}
    
    private int _ret;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    private int _free;
    /// <summary>
    /// free is a required int under tag 2 with key byte 0x10, so this response always writes both
    /// ret and free.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"free", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int free
    {
      get { return _free; }
      set { _free = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSPetStarUpReq")]
  public partial class CSPetStarUpReq : global::ProtoBuf.IExtensible
  {
    public CSPetStarUpReq() {}
    
    private int _pet_id = default(int);
    /// <summary>
    /// The same field as the level-up request's pet_id, but with no chip list; a value of 0 is left
    /// out.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pet_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int pet_id
    {
      get { return _pet_id; }
      set { _pet_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSPetStarUpRes")]
  public partial class CSPetStarUpRes : global::ProtoBuf.IExtensible
  {
    public CSPetStarUpRes() {}
    
    private int _ret;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSPoolNextFreeNtf")]
  public partial class CSPoolNextFreeNtf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// No fields, so an instance carries nothing in its body.
    /// </summary>
    public CSPoolNextFreeNtf() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSReportPetReq")]
  public partial class CSReportPetReq : global::ProtoBuf.IExtensible
  {
    public CSReportPetReq() {}
    
    private int _pet_id = default(int);
    /// <summary>
    /// Optional tag 1 again. CSReportPetReq and CSPetStarUpReq encode the same pet_id to the same
    /// bytes, so the bytes alone do not tell the two apart.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pet_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int pet_id
    {
      get { return _pet_id; }
      set { _pet_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSReportPetRes")]
  public partial class CSReportPetRes : global::ProtoBuf.IExtensible
  {
    public CSReportPetRes() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSServerTimeReq")]
  public partial class CSServerTimeReq : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// An empty request, zero bytes on the wire.
    /// </summary>
    public CSServerTimeReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSServerTimeRes")]
  public partial class CSServerTimeRes : global::ProtoBuf.IExtensible
  {
    public CSServerTimeRes() {}
    
    private int _ret;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    private long _server_time;
    /// <summary>
    /// A required long under tag 2. Values beyond int range fit here, because the varint can run to
    /// ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long server_time
    {
      get { return _server_time; }
      set { _server_time = value; }
    }
    /// <summary>
    /// As in every class here, an unknown tag, such as a field 3 that the other end adds, goes into
    /// this holder instead of being dropped.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
