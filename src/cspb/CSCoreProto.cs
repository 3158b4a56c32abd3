namespace cspb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChipInfo")]
  public partial class ChipInfo : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// Chip change as carried on the wire. All four fields are required, so zeros are still
    /// written.
    /// </summary>
    public ChipInfo() {}
    
    private int _chip_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"chip_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int chip_id
    {
      get { return _chip_id; }
      set { _chip_id = value; }
    }
    private int _chip_type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"chip_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int chip_type
    {
      get { return _chip_type; }
      set { _chip_type = value; }
    }
    private int _chip_num;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"chip_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int chip_num
    {
      get { return _chip_num; }
      set { _chip_num = value; }
    }
    private int _change_type;
    /// <summary>
    /// A plain int with no enum behind it, so any value is carried through unchanged.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"change_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int change_type
    {
      get { return _change_type; }
      set { _change_type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PetInfo")]
  public partial class PetInfo : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// Pet state entry. Every field is required and written even when zero.
    /// </summary>
    public PetInfo() {}
    
    private int _pet_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"pet_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pet_id
    {
      get { return _pet_id; }
      set { _pet_id = value; }
    }
    private int _pet_level;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pet_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pet_level
    {
      get { return _pet_level; }
      set { _pet_level = value; }
    }
    private int _pet_cur_exp;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"pet_cur_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pet_cur_exp
    {
      get { return _pet_cur_exp; }
      set { _pet_cur_exp = value; }
    }
    private int _pet_total_exp;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"pet_total_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pet_total_exp
    {
      get { return _pet_total_exp; }
      set { _pet_total_exp = value; }
    }
    private int _pet_star_level;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"pet_star_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pet_star_level
    {
      get { return _pet_star_level; }
      set { _pet_star_level = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSPetNtf")]
  public partial class CSPetNtf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Repeated, not packed, so each PetInfo is its own length-prefixed entry. An empty list sends
    /// nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PetInfo> _pet_list = new global::System.Collections.Generic.List<PetInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"pet_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PetInfo> pet_list
    {
      get { return _pet_list; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSPetListReq")]
  public partial class CSPetListReq : global::ProtoBuf.IExtensible
  {
    
    public CSPetListReq() {}
    
    /// <summary>
    /// Optional with default 0, so a request with data 0 serializes to zero bytes.
    /// </summary>
    private int _data;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int data
    {
      get { return _data; }
      set { _data = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSPetListRes")]
  public partial class CSPetListRes : global::ProtoBuf.IExtensible
  {
    
    public CSPetListRes() {}
    
    private int _ret;
    /// <summary>
    /// Required, so a ret of 0 is still written.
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
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSRegistPlayerReq")]
  public partial class CSRegistPlayerReq : global::ProtoBuf.IExtensible
  {
    
    public CSRegistPlayerReq() {}
    
    /// <summary>
    /// A zero regist_time is omitted and reads back as 0.
    /// </summary>
    private long _regist_time = default(long);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"regist_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long regist_time
    {
      get { return _regist_time; }
      set { _regist_time = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSRegistPlayerRes")]
  public partial class CSRegistPlayerRes : global::ProtoBuf.IExtensible
  {
    
    public CSRegistPlayerRes() {}
    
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
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AttrItem")]
  public partial class AttrItem : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// An item id paired with a count, and both are always written.
    /// </summary>
    public AttrItem() {}
    
    private int _item_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int item_id
    {
      get { return _item_id; }
      set { _item_id = value; }
    }
    private int _item_num;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"item_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int item_num
    {
      get { return _item_num; }
      set { _item_num = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AttrValue")]
  public partial class AttrValue : global::ProtoBuf.IExtensible
  {
    
    public AttrValue() {}
    
    /// <summary>
    /// The currency fields are optional with default 0. Only non-zero amounts go on the wire, and a
    /// receiver cannot tell 0 from absent.
    /// </summary>
    private int _diamond = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"diamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int diamond
    {
      get { return _diamond; }
      set { _diamond = value; }
    }
    private int _gold = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int gold
    {
      get { return _gold; }
      set { _gold = value; }
    }
    private int _flower = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"flower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int flower
    {
      get { return _flower; }
      set { _flower = value; }
    }
    /// <summary>
    /// Getter-only and never null. Incoming entries are appended, and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AttrItem> _item_list = new global::System.Collections.Generic.List<AttrItem>();
    [global::ProtoBuf.ProtoMember(4, Name=@"item_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AttrItem> item_list
    {
      get { return _item_list; }
    }
  
    private int _copper_key = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"copper_key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int copper_key
    {
      get { return _copper_key; }
      set { _copper_key = value; }
    }
    private int _silver_key = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"silver_key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int silver_key
    {
      get { return _silver_key; }
      set { _silver_key = value; }
    }
    private int _gold_key = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"gold_key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int gold_key
    {
      get { return _gold_key; }
      set { _gold_key = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AttrInfo")]
  public partial class AttrInfo : global::ProtoBuf.IExtensible
  {
    
    public AttrInfo() {}
    
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Has no initializer, so value is null until it is set or read.
    /// </summary>
    private AttrValue _value;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public AttrValue value
    {
      get { return _value; }
      set { _value = value; }
    }
    private int _change_type;
    /// <summary>
    /// A plain int like ChipInfo.change_type, with no enum limiting its values.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"change_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int change_type
    {
      get { return _change_type; }
      set { _change_type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSAttrNtf")]
  public partial class CSAttrNtf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Getter-only and never null. An empty list writes nothing, so an empty notify is a zero-byte
    /// message.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AttrInfo> _attr_list = new global::System.Collections.Generic.List<AttrInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"attr_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AttrInfo> attr_list
    {
      get { return _attr_list; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
