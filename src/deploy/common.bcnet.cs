/*
 * Declares protobuf-net message contracts: seven row types, PETDIALOG, PETLEVEL, RANDOMGOODS,
 * RANDOMITEM, STAGEADD, STAGEBASE and STAGEKEYDROP, each paired with a *_ARRAY class whose only
 * member is a list of those rows at tag 1, plus a STAR row type that has no list class. STAGEBASE
 * and STAGEKEYDROP nest a second message type that is repeated inside each row. Serialization
 * moves data through the ProtoMember tags alone, so the tag numbers, not the property names or
 * their order in the source, decide the wire layout. Each class keeps its own extension object so
 * that unknown tags read from input are carried along. The classes hold no logic, do no validation
 * and need no call order beyond building an instance and filling it.
 */
namespace deploy
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PETDIALOG")]
  public partial class PETDIALOG : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A PETDIALOG row holds PetId at tag 1 and eleven optional strings at tags 2 to 12. Only PetId
    /// is always emitted, so a row whose strings are all empty encodes as the PetId key and value
    /// alone.
    /// </summary>
    public PETDIALOG() {}
    
    /// <summary>
    /// PetId is required, so it is written even when it is zero, as the two bytes 0x08 0x00.
    /// TwosComplement is the plain varint form: the value 150 becomes key 0x08 followed by 0x96
    /// 0x01. A negative value takes ten bytes because it is sign-extended to 64 bits.
    /// </summary>
    private int _PetId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"PetId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PetId
    {
      get { return _PetId; }
      set { _PetId = value; }
    }
    /// <summary>
    /// The initializer matches DefaultValue(""), so an empty Name is skipped on write and a missing
    /// tag 2 leaves it as "" on read. A null Name is not written either, so it comes back as ""
    /// after a round trip rather than as null.
    /// </summary>
    private string _Name = string.Empty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }
    /// <summary>
    /// Dialog1 to Dialog10 follow the same pattern as Name, with DialogN at tag N+2. Dialog1 at tag
    /// 3 has the key byte (3&lt;&lt;3)|2 = 26, which is 0x1A, where 2 is the length-delimited wire
    /// type used for strings.
    /// </summary>
    private string _Dialog1 = string.Empty;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Dialog1", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Dialog1
    {
      get { return _Dialog1; }
      set { _Dialog1 = value; }
    }
    private string _Dialog2 = string.Empty;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Dialog2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Dialog2
    {
      get { return _Dialog2; }
      set { _Dialog2 = value; }
    }
    private string _Dialog3 = string.Empty;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Dialog3", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Dialog3
    {
      get { return _Dialog3; }
      set { _Dialog3 = value; }
    }
    private string _Dialog4 = string.Empty;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"Dialog4", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Dialog4
    {
      get { return _Dialog4; }
      set { _Dialog4 = value; }
    }
    private string _Dialog5 = string.Empty;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"Dialog5", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Dialog5
    {
      get { return _Dialog5; }
      set { _Dialog5 = value; }
    }
    private string _Dialog6 = string.Empty;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"Dialog6", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Dialog6
    {
      get { return _Dialog6; }
      set { _Dialog6 = value; }
    }
    private string _Dialog7 = string.Empty;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"Dialog7", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Dialog7
    {
      get { return _Dialog7; }
      set { _Dialog7 = value; }
    }
    private string _Dialog8 = string.Empty;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"Dialog8", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Dialog8
    {
      get { return _Dialog8; }
      set { _Dialog8 = value; }
    }
    private string _Dialog9 = string.Empty;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"Dialog9", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Dialog9
    {
      get { return _Dialog9; }
      set { _Dialog9 = value; }
    }
    private string _Dialog10 = string.Empty;
    /// <summary>
    /// Dialog10 at tag 12 still fits a one-byte key, (12&lt;&lt;3)|2 = 98. A new field at tag 16 or
    /// higher needs a two-byte key because 16&lt;&lt;3 = 128. Renumbering an existing tag makes
    /// previously stored bytes decode into the wrong property.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"Dialog10", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Dialog10
    {
      get { return _Dialog10; }
      set { _Dialog10 = value; }
    }
    /// <summary>
    /// This field holds any tags the reader did not match to a ProtoMember, so data written with
    /// extra fields survives a read and write through this class. It stays null until protobuf-net
    /// first asks for it with createIfMissing set.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// This is an explicit interface implementation, reachable only through an IExtensible
    /// reference. When createIfMissing is false and nothing is stored, it returns null. When it is
    /// true, the helper creates the store and assigns it back into extensionObject through the ref
    /// parameter.
    /// </summary>
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PETDIALOG_ARRAY")]
  public partial class PETDIALOG_ARRAY : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Wraps a whole set of PETDIALOG rows. On the wire each row is a length-prefixed sub-message
    /// under key 0x0A, which is tag 1 with wire type 2, repeated once per row in list order.
    /// </summary>
    public PETDIALOG_ARRAY() {}
    
    /// <summary>
    /// The list is readonly and exposed through a getter only, so protobuf-net adds decoded rows to
    /// this existing instance instead of assigning a new one. Merging into an instance that already
    /// has rows therefore appends to them. An empty list writes no bytes and reads back as an empty
    /// list, never null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PETDIALOG> _items = new global::System.Collections.Generic.List<PETDIALOG>();
    [global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PETDIALOG> items
    {
      get { return _items; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PETLEVEL")]
  public partial class PETLEVEL : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A PETLEVEL row has a required Level at tag 1 and three optional ints at tags 2 to 4.
    /// </summary>
    public PETLEVEL() {}
    
    /// <summary>
    /// Level is required, so a Level of 0 is still written as 0x08 0x00, unlike the optional fields
    /// that follow.
    /// </summary>
    private int _Level;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Level
    {
      get { return _Level; }
      set { _Level = value; }
    }
    /// <summary>
    /// This optional int and the two below it are skipped on write when they equal 0, and read as 0
    /// when they are absent. A stored 0 and a missing field cannot be told apart after decoding.
    /// </summary>
    private int _NextLevelNeedExp = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"NextLevelNeedExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int NextLevelNeedExp
    {
      get { return _NextLevelNeedExp; }
      set { _NextLevelNeedExp = value; }
    }
    private int _GoldAddition = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"GoldAddition", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int GoldAddition
    {
      get { return _GoldAddition; }
      set { _GoldAddition = value; }
    }
    private int _ScoreAddition = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ScoreAddition", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ScoreAddition
    {
      get { return _ScoreAddition; }
      set { _ScoreAddition = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PETLEVEL_ARRAY")]
  public partial class PETLEVEL_ARRAY : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds the list of PETLEVEL rows at tag 1, with the same append-on-read behaviour as the
    /// other list classes.
    /// </summary>
    public PETLEVEL_ARRAY() {}
    
    private readonly global::System.Collections.Generic.List<PETLEVEL> _items = new global::System.Collections.Generic.List<PETLEVEL>();
    [global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PETLEVEL> items
    {
      get { return _items; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RANDOMGOODS")]
  public partial class RANDOMGOODS : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A RANDOMGOODS row has three required ints at tags 1 to 3, which are always emitted, followed
    /// by six optional fields at tags 4 to 9 that are omitted when they hold their default values.
    /// </summary>
    public RANDOMGOODS() {}
    
    private int _ElementId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ElementId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ElementId
    {
      get { return _ElementId; }
      set { _ElementId = value; }
    }
    /// <summary>
    /// ElementType is required, so it is emitted even when 0. A row built with only ElementId set
    /// still writes all three of tags 1, 2 and 3.
    /// </summary>
    private int _ElementType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ElementType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ElementType
    {
      get { return _ElementType; }
      set { _ElementType = value; }
    }
    private int _SubId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"SubId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SubId
    {
      get { return _SubId; }
      set { _SubId = value; }
    }
    /// <summary>
    /// Num is optional with a default of 0, so rows with Num = 0 carry no tag 4 at all.
    /// </summary>
    private int _Num = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Num
    {
      get { return _Num; }
      set { _Num = value; }
    }
    private string _Name = string.Empty;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }
    /// <summary>
    /// Icon is an optional string at tag 6. Both "" and null leave it off the wire, and a reader
    /// then sees "".
    /// </summary>
    private string _Icon = string.Empty;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"Icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Icon
    {
      get { return _Icon; }
      set { _Icon = value; }
    }
    /// <summary>
    /// CopperKeyRandom, SilverKeyRandom and GoldKeyRandom are independent optional ints at tags 7,
    /// 8 and 9. This class places no bound on them and no rule relating one to another.
    /// </summary>
    private int _CopperKeyRandom = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"CopperKeyRandom", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int CopperKeyRandom
    {
      get { return _CopperKeyRandom; }
      set { _CopperKeyRandom = value; }
    }
    private int _SilverKeyRandom = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"SilverKeyRandom", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int SilverKeyRandom
    {
      get { return _SilverKeyRandom; }
      set { _SilverKeyRandom = value; }
    }
    private int _GoldKeyRandom = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"GoldKeyRandom", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int GoldKeyRandom
    {
      get { return _GoldKeyRandom; }
      set { _GoldKeyRandom = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RANDOMGOODS_ARRAY")]
  public partial class RANDOMGOODS_ARRAY : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds the list of RANDOMGOODS rows at tag 1. Rows keep their list order on the wire and
    /// after decoding.
    /// </summary>
    public RANDOMGOODS_ARRAY() {}
    
    private readonly global::System.Collections.Generic.List<RANDOMGOODS> _items = new global::System.Collections.Generic.List<RANDOMGOODS>();
    [global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RANDOMGOODS> items
    {
      get { return _items; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RANDOMITEM")]
  public partial class RANDOMITEM : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A RANDOMITEM row has a required Index at tag 1 and six optional fields. Tag 6 is text even
    /// though the fields around it are numbers.
    /// </summary>
    public RANDOMITEM() {}
    
    private int _Index;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Index
    {
      get { return _Index; }
      set { _Index = value; }
    }
    private string _Name = string.Empty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }
    private string _Desc = string.Empty;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Desc
    {
      get { return _Desc; }
      set { _Desc = value; }
    }
    /// <summary>
    /// ItemType and Value are optional ints at tags 4 and 5. A zero in either is not written.
    /// </summary>
    private int _ItemType = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ItemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ItemType
    {
      get { return _ItemType; }
      set { _ItemType = value; }
    }
    private int _Value = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Value
    {
      get { return _Value; }
      set { _Value = value; }
    }
    /// <summary>
    /// Version is held as a string, so any comparison or parsing of it is left to the code that
    /// reads it. It defaults to "" and is skipped when empty.
    /// </summary>
    private string _Version = string.Empty;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"Version", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Version
    {
      get { return _Version; }
      set { _Version = value; }
    }
    /// <summary>
    /// RandomNum is optional at tag 7, and 0 is both its default and the value it reads as when
    /// absent.
    /// </summary>
    private int _RandomNum = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"RandomNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int RandomNum
    {
      get { return _RandomNum; }
      set { _RandomNum = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RANDOMITEM_ARRAY")]
  public partial class RANDOMITEM_ARRAY : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds the list of RANDOMITEM rows at tag 1, with the same readonly-list behaviour as the
    /// other list classes.
    /// </summary>
    public RANDOMITEM_ARRAY() {}
    
    private readonly global::System.Collections.Generic.List<RANDOMITEM> _items = new global::System.Collections.Generic.List<RANDOMITEM>();
    [global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RANDOMITEM> items
    {
      get { return _items; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STAGEADD")]
  public partial class STAGEADD : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Every field of STAGEADD is marked required, so all four tags are emitted on each write,
    /// including a Value of 0.
    /// </summary>
    public STAGEADD() {}
    
    private int _Id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    /// <summary>
    /// Unlike the string fields of the other row types, _Name and _Desc below have no initializer,
    /// so a newly constructed STAGEADD holds null in both until they are assigned. Code reading
    /// these properties from such an instance must allow for null.
    /// </summary>
    private string _Name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }
    private string _Desc;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Desc
    {
      get { return _Desc; }
      set { _Desc = value; }
    }
    /// <summary>
    /// Value is required, so 0 is still written at tag 4, as the two bytes 0x20 0x00.
    /// </summary>
    private int _Value;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Value
    {
      get { return _Value; }
      set { _Value = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STAGEADD_ARRAY")]
  public partial class STAGEADD_ARRAY : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds the list of STAGEADD rows at tag 1.
    /// </summary>
    public STAGEADD_ARRAY() {}
    
    private readonly global::System.Collections.Generic.List<STAGEADD> _items = new global::System.Collections.Generic.List<STAGEADD>();
    [global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<STAGEADD> items
    {
      get { return _items; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STAGEBASE")]
  public partial class STAGEBASE : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A STAGEBASE row has a required StageId at tag 1 and a repeated list of nested Bonus messages
    /// at tag 2.
    /// </summary>
    public STAGEBASE() {}
    
    private int _StageId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"StageId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int StageId
    {
      get { return _StageId; }
      set { _StageId = value; }
    }
    /// <summary>
    /// Each Bonus is written as a length-prefixed sub-message under key 0x12, tag 2 with wire type
    /// 2, one per element. A Bonus whose fields are all 0 encodes as 0x12 0x00, so it still takes
    /// up a slot in the list after decoding. The readonly getter means decoded Bonus entries are
    /// appended to this list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<STAGEBASE.Bonus> _BonusList = new global::System.Collections.Generic.List<STAGEBASE.Bonus>();
    [global::ProtoBuf.ProtoMember(2, Name=@"BonusList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<STAGEBASE.Bonus> BonusList
    {
      get { return _BonusList; }
    }
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Bonus")]
    public partial class Bonus : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Every field of Bonus is optional with a default of 0, so an empty Bonus has a zero-length
      /// body. Its tags 1 to 5 are numbered inside the Bonus message and do not clash with the tags
      /// of STAGEBASE.
      /// </summary>
      public Bonus() {}
      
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
      /// OneStar, TwoStar and ThreeStar at tags 3 to 5 are stored as three independent ints. This
      /// class checks no order or relation among them.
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
      /// <summary>
      /// This extension store belongs to each Bonus instance, so unknown tags found inside a Bonus
      /// are kept on that Bonus and not on its parent.
      /// </summary>
      private ProtoBuf.IExtension extensionObject;
      ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// This is the extension store of STAGEBASE itself. It is separate from the one each nested
    /// Bonus keeps.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STAGEBASE_ARRAY")]
  public partial class STAGEBASE_ARRAY : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds the list of STAGEBASE rows at tag 1, so on the wire each row is itself nested two
    /// levels deep when it carries Bonus entries.
    /// </summary>
    public STAGEBASE_ARRAY() {}
    
    private readonly global::System.Collections.Generic.List<STAGEBASE> _items = new global::System.Collections.Generic.List<STAGEBASE>();
    [global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<STAGEBASE> items
    {
      get { return _items; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STAGEKEYDROP")]
  public partial class STAGEKEYDROP : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A STAGEKEYDROP row has a required StageId and a repeated list of nested KeyDrops messages at
    /// tag 2, laid out the same way as STAGEBASE and its Bonus list.
    /// </summary>
    public STAGEKEYDROP() {}
    
    private int _StageId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"StageId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int StageId
    {
      get { return _StageId; }
      set { _StageId = value; }
    }
    /// <summary>
    /// The KeyDropList is readonly and appended to on read. Each entry is length-prefixed under key
    /// 0x12, and an all-zero entry encodes as 0x12 0x00.
    /// </summary>
    private readonly global::System.Collections.Generic.List<STAGEKEYDROP.KeyDrops> _KeyDropList = new global::System.Collections.Generic.List<STAGEKEYDROP.KeyDrops>();
    [global::ProtoBuf.ProtoMember(2, Name=@"KeyDropList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<STAGEKEYDROP.KeyDrops> KeyDropList
    {
      get { return _KeyDropList; }
    }
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"KeyDrops")]
    public partial class KeyDrops : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// KeyDrops holds four optional ints at tags 1 to 4. Zeros are left off the wire. The class
      /// does not check that the four values fall in any range or add up to any total.
      /// </summary>
      public KeyDrops() {}
      
      private int _NoKeyPercent = default(int);
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"NoKeyPercent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int NoKeyPercent
      {
        get { return _NoKeyPercent; }
        set { _NoKeyPercent = value; }
      }
      private int _CopperKeyPercent = default(int);
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"CopperKeyPercent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int CopperKeyPercent
      {
        get { return _CopperKeyPercent; }
        set { _CopperKeyPercent = value; }
      }
      private int _SilverKeyPercent = default(int);
      [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"SilverKeyPercent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int SilverKeyPercent
      {
        get { return _SilverKeyPercent; }
        set { _SilverKeyPercent = value; }
      }
      private int _GoldKeyPercent = default(int);
      [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"GoldKeyPercent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int GoldKeyPercent
      {
        get { return _GoldKeyPercent; }
        set { _GoldKeyPercent = value; }
      }
      /// <summary>
      /// Each KeyDrops instance keeps unknown tags in its own store, apart from the one its parent
      /// STAGEKEYDROP holds.
      /// </summary>
      private ProtoBuf.IExtension extensionObject;
      ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STAGEKEYDROP_ARRAY")]
  public partial class STAGEKEYDROP_ARRAY : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds the list of STAGEKEYDROP rows at tag 1.
    /// </summary>
    public STAGEKEYDROP_ARRAY() {}
    
    private readonly global::System.Collections.Generic.List<STAGEKEYDROP> _items = new global::System.Collections.Generic.List<STAGEKEYDROP>();
    [global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<STAGEKEYDROP> items
    {
      get { return _items; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STAR")]
  public partial class STAR : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A STAR row has a required PetId at tag 1 and eight optional fields at tags 2 to 9. This file
    /// declares no list class for STAR.
    /// </summary>
    public STAR() {}
    
    private int _PetId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"PetId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PetId
    {
      get { return _PetId; }
      set { _PetId = value; }
    }
    private string _Name = string.Empty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }
    /// <summary>
    /// StarLevel and LevelLimitUp at tags 3 and 4 are plain ints with a default of 0. Nothing here
    /// enforces a relation between them.
    /// </summary>
    private int _StarLevel = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"StarLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int StarLevel
    {
      get { return _StarLevel; }
      set { _StarLevel = value; }
    }
    private int _LevelLimitUp = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"LevelLimitUp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int LevelLimitUp
    {
      get { return _LevelLimitUp; }
      set { _LevelLimitUp = value; }
    }
    /// <summary>
    /// BaseHurt and LevelAddHurt at tags 5 and 6 are stored separately. This class holds the two
    /// values and computes nothing from them.
    /// </summary>
    private int _BaseHurt = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"BaseHurt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int BaseHurt
    {
      get { return _BaseHurt; }
      set { _BaseHurt = value; }
    }
    private int _LevelAddHurt = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"LevelAddHurt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int LevelAddHurt
    {
      get { return _LevelAddHurt; }
      set { _LevelAddHurt = value; }
    }
    /// <summary>
    /// BaseScoreAddition and BaseGoldAddition at tags 7 and 8 are optional. A row with both set to
    /// 0 writes neither.
    /// </summary>
    private int _BaseScoreAddition = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"BaseScoreAddition", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int BaseScoreAddition
    {
      get { return _BaseScoreAddition; }
      set { _BaseScoreAddition = value; }
    }
    private int _BaseGoldAddition = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"BaseGoldAddition", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int BaseGoldAddition
    {
      get { return _BaseGoldAddition; }
      set { _BaseGoldAddition = value; }
    }
    /// <summary>
    /// NeedChipNum at tag 9 is the highest tag used in STAR. Its key byte is (9&lt;&lt;3)|0 = 72, a
    /// single byte.
    /// </summary>
    private int _NeedChipNum = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"NeedChipNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int NeedChipNum
    {
      get { return _NeedChipNum; }
      set { _NeedChipNum = value; }
    }
    /// <summary>
    /// The extension store for STAR keeps unknown tags, so input written with fields beyond tag 9
    /// keeps them through a read and write.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
