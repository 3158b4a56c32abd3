/*
 * Declares protobuf-net contracts for configuration tables: chip definitions, branch stage unlock
 * rows and big stage unlock rows. Each row type is paired with an _ARRAY wrapper whose only field
 * is a repeated items list. BRANCHSTAGEUNLOCK_ARRAY and BIGSTAGEUNLOCK_ARRAY are the root types
 * the zoo config classes load, and those classes then search items by id or by position. Each
 * class keeps an extension object for fields it does not declare.
 */
using UnityEngine;

namespace deploy
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CHIP")]
  public partial class CHIP : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// A chip definition row with a required id and type and optional name, version, experience and
    /// image fields.
    /// </summary>
    public CHIP() {}
    
    private int _ChipId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ChipId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ChipId
    {
      get { return _ChipId; }
      set { _ChipId = value; }
    }
    /// <summary>
    /// Starts as an empty string, and DefaultValue("") matches it, so an empty Name is not written
    /// and a row without field 2 reads back as an empty string.
    /// </summary>
    private string _Name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }
    private int _ChipType;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"ChipType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ChipType
    {
      get { return _ChipType; }
      set { _ChipType = value; }
    }
    /// <summary>
    /// Version is an optional string handled the same way as Name; it is stored as text and not
    /// parsed here.
    /// </summary>
    private string _Version = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Version", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Version
    {
      get { return _Version; }
      set { _Version = value; }
    }
    /// <summary>
    /// ProvideExp and Image are optional integers that read back as 0 when they are absent from a
    /// row.
    /// </summary>
    private int _ProvideExp = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"ProvideExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ProvideExp
    {
      get { return _ProvideExp; }
      set { _ProvideExp = value; }
    }
    private int _Image = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"Image", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Image
    {
      get { return _Image; }
      set { _Image = value; }
    }
    /// <summary>
    /// Keeps fields this class does not declare, so data that carries extra field numbers still
    /// decodes and keeps those fields.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CHIP_ARRAY")]
    public partial class CHIP_ARRAY : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The table wrapper. Rows are decoded into this list in their encoded order, and the list
        /// is created once and reached only through the getter, so it is empty rather than null
        /// when there are no rows.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CHIP> _items = new global::System.Collections.Generic.List<CHIP>();

        [global::ProtoBuf.ProtoMember(1, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CHIP> items
        {
            get { return _items; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

      [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BRANCHSTAGEUNLOCK")]
  public partial class BRANCHSTAGEUNLOCK : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// A branch stage unlock row with seven required fields; BranchStageUnlockConfig looks rows up
    /// by the pair BigStageId and StageId, not by Index.
    /// </summary>
    public BRANCHSTAGEUNLOCK() {}
    
    /// <summary>
    /// Index is a stored number only. GetDataByIndex uses the row's position in the wrapper list,
    /// and nothing here ties the two together.
    /// </summary>
    private int _Index;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Index
    {
      get { return _Index; }
      set { _Index = value; }
    }
    private int _StageId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"StageId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int StageId
    {
      get { return _StageId; }
      set { _StageId = value; }
    }
    private int _BigStageId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"BigStageId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int BigStageId
    {
      get { return _BigStageId; }
      set { _BigStageId = value; }
    }
    private int _PetId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"PetId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PetId
    {
      get { return _PetId; }
      set { _PetId = value; }
    }
    private int _PetStar;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"PetStar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PetStar
    {
      get { return _PetStar; }
      set { _PetStar = value; }
    }
    private int _PetLevel;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"PetLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PetLevel
    {
      get { return _PetLevel; }
      set { _PetLevel = value; }
    }
    /// <summary>
    /// A required string with no initializer, so a new instance holds null here until StageName is
    /// set or decoded, unlike CHIP's strings, which start empty.
    /// </summary>
    private string _StageName;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"StageName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string StageName
    {
      get { return _StageName; }
      set { _StageName = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BRANCHSTAGEUNLOCK_ARRAY")]
    public partial class BRANCHSTAGEUNLOCK_ARRAY : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Rows of the branch stage table in the order they appear in the data; GetDataByIndex and
        /// GetCount read this list directly.
        /// </summary>
        private readonly global::System.Collections.Generic.List<BRANCHSTAGEUNLOCK> _items = new global::System.Collections.Generic.List<BRANCHSTAGEUNLOCK>();
        
        [global::ProtoBuf.ProtoMember(1, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<BRANCHSTAGEUNLOCK> items
        {
            get { return _items; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BIGSTAGEUNLOCK")]
  public partial class BIGSTAGEUNLOCK : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// A big stage unlock row; BigStageUnlockConfig finds it by StageId and returns the first
    /// match.
    /// </summary>
    public BIGSTAGEUNLOCK() {}
    
    private int _StageId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"StageId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int StageId
    {
      get { return _StageId; }
      set { _StageId = value; }
    }
    /// <summary>
    /// Required, so it is written even when it is 0.
    /// </summary>
    private int _BearPaw;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"BearPaw", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int BearPaw
    {
      get { return _BearPaw; }
      set { _BearPaw = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BIGSTAGEUNLOCK_ARRAY")]
    public partial class BIGSTAGEUNLOCK_ARRAY : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Rows of the big stage table. BigStageUnlockConfig scans this list in order, so when two
        /// rows share a StageId the earlier row wins.
        /// </summary>
        private readonly global::System.Collections.Generic.List<BIGSTAGEUNLOCK> _items = new global::System.Collections.Generic.List<BIGSTAGEUNLOCK>();
        
        [global::ProtoBuf.ProtoMember(1, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<BIGSTAGEUNLOCK> items
        {
            get { return _items; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
