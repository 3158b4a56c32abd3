/*
 * Defines the protobuf-net message types for one wire format, nested three levels deep. A
 * CSPkgList carries two account strings, a seq value and a uid alongside a list of CSPkg. Each
 * CSPkg pairs a CSHead with a CSBody. CSBody holds twenty-five optional sub-messages under field
 * numbers 1 to 25, and a reader learns which were sent by checking which members are non-null
 * after decoding. The classes have no logic beyond property storage, so all encoding and decoding
 * behaviour comes from the ProtoContract and ProtoMember attributes that protobuf-net reads. Each
 * class also keeps an extension object, where protobuf-net can hold fields it does not recognise.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace cspb {
/// <summary>
/// Every member is optional with a null default, so serialization writes only the sub-messages that
/// have been assigned. Nothing in the class limits how many are set at once, and each non-null one
/// is encoded under its own field number.
/// </summary>
[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CSBody")]
  public class CSBody : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net creates the instance through this parameterless constructor before filling
    /// members from the stream, so any member absent from the input stays null.
    /// </summary>
    public CSBody() {}
    
    private CSAttrNtf _attr_ntf;
    /// <summary>
    /// Only the field number travels in the binary stream; the Name string does not. Renumbering a
    /// member breaks decoding for peers built with the old numbers. A nested message is
    /// length-delimited, so field 1 starts with tag byte (1 &lt;&lt; 3) | 2 = 0x0A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"attr_ntf", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CSAttrNtf attr_ntf
    {
      get { return _attr_ntf; }
      set { _attr_ntf = value; }
    }
    private CSRegistPlayerReq _regist_player_req;
    /// <summary>
    /// Requests and responses use separate numbers, for example 2 and 3 here. A response is read
    /// from the _res member, while the matching _req member stays null unless the sender also set
    /// it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"regist_player_req", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CSRegistPlayerReq regist_player_req
    {
      get { return _regist_player_req; }
      set { _regist_player_req = value; }
    }
    private CSRegistPlayerRes _regist_player_res;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"regist_player_res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CSRegistPlayerRes regist_player_res
    {
      get { return _regist_player_res; }
      set { _regist_player_res = value; }
    }
    private CSPetNtf _pet_ntf;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"pet_ntf", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CSPetNtf pet_ntf
    {
      get { return _pet_ntf; }
      set { _pet_ntf = value; }
    }
    private CSPetListReq _pet_list_req;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"pet_list_req", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CSPetListReq pet_list_req
    {
      get { return _pet_list_req; }
      set { _pet_list_req = value; }
    }
    private CSPetListRes _pet_list_res;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"pet_list_res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CSPetListRes pet_list_res
    {
      get { return _pet_list_res; }
      set { _pet_list_res = value; }
    }
    private CSChipNtf _chip_ntf;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"chip_ntf", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CSChipNtf chip_ntf
    {
      get { return _chip_ntf; }
      set { _chip_ntf = value; }
    }
    private CSChipListReq _chip_list_req;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"chip_list_req", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CSChipListReq chip_list_req
    {
      get { return _chip_list_req; }
      set { _chip_list_req = value; }
    }
    private CSChipListRes _chip_list_res;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"chip_list_res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CSChipListRes chip_list_res
    {
      get { return _chip_list_res; }
      set { _chip_list_res = value; }
    }
    private CSKeyRandomReq _key_random_req;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"key_random_req", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CSKeyRandomReq key_random_req
    {
      get { return _key_random_req; }
      set { _key_random_req = value; }
    }
    private CSKeyRandomRes _key_random_res;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"key_random_res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CSKeyRandomRes key_random_res
    {
      get { return _key_random_res; }
      set { _key_random_res = value; }
    }
    private CSPetLevelUpReq _pet_level_up_req;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"pet_level_up_req", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CSPetLevelUpReq pet_level_up_req
    {
      get { return _pet_level_up_req; }
      set { _pet_level_up_req = value; }
    }
    private CSPetLevelUpRes _pet_level_up_res;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"pet_level_up_res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CSPetLevelUpRes pet_level_up_res
    {
      get { return _pet_level_up_res; }
      set { _pet_level_up_res = value; }
    }
    private CSRandomItemReq _random_item_req;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"random_item_req", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CSRandomItemReq random_item_req
    {
      get { return _random_item_req; }
      set { _random_item_req = value; }
    }
    private CSRandomItemRes _random_item_res;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"random_item_res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CSRandomItemRes random_item_res
    {
      get { return _random_item_res; }
      set { _random_item_res = value; }
    }
    private CSSignInNtf _sign_in_ntf;
    /// <summary>
    /// From field 16 onward the tag no longer fits in one byte: (16 &lt;&lt; 3) | 2 = 130 encodes
    /// as 0x82 0x01. Each of these members therefore costs one extra byte when present.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"sign_in_ntf", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CSSignInNtf sign_in_ntf
    {
      get { return _sign_in_ntf; }
      set { _sign_in_ntf = value; }
    }
    private CSSignInReq _sign_in_req;
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"sign_in_req", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CSSignInReq sign_in_req
    {
      get { return _sign_in_req; }
      set { _sign_in_req = value; }
    }
    private CSSignInRes _sign_in_res;
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"sign_in_res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CSSignInRes sign_in_res
    {
      get { return _sign_in_res; }
      set { _sign_in_res = value; }
    }
    private CSPetStarUpReq _pet_star_up_req;
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"pet_star_up_req", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CSPetStarUpReq pet_star_up_req
    {
      get { return _pet_star_up_req; }
      set { _pet_star_up_req = value; }
    }
    private CSPetStarUpRes _pet_star_up_res;
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"pet_star_up_res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CSPetStarUpRes pet_star_up_res
    {
      get { return _pet_star_up_res; }
      set { _pet_star_up_res = value; }
    }
    private CSPoolNextFreeNtf _pool_next_free_ntf;
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"pool_next_free_ntf", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CSPoolNextFreeNtf pool_next_free_ntf
    {
      get { return _pool_next_free_ntf; }
      set { _pool_next_free_ntf = value; }
    }
    private CSReportPetReq _report_pet_req;
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"report_pet_req", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CSReportPetReq report_pet_req
    {
      get { return _report_pet_req; }
      set { _report_pet_req = value; }
    }
    private CSReportPetRes _report_pet_res;
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"report_pet_res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CSReportPetRes report_pet_res
    {
      get { return _report_pet_res; }
      set { _report_pet_res = value; }
    }
    private CSServerTimeReq _server_time_req;
    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"server_time_req", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CSServerTimeReq server_time_req
    {
      get { return _server_time_req; }
      set { _server_time_req = value; }
    }
    private CSServerTimeRes _server_time_res;
    /// <summary>
    /// Field 25 is the highest number in use, so new members need a number not taken here. A reader
    /// that lacks a member's number keeps those bytes in the extension object instead of filling a
    /// property.
    /// </summary>
    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"server_time_res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CSServerTimeRes server_time_res
    {
      get { return _server_time_res; }
      set { _server_time_res = value; }
    }
    /// <summary>
    /// Holds fields from the stream that match no ProtoMember number, so they are written out again
    /// when the same object is re-serialized. It stays null until protobuf-net asks for it with
    /// createIfMissing set.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// This is an explicit interface implementation, so it is reached only through IExtensible. The
    /// Extensible helper allocates the backing object on demand through the ref parameter.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One envelope in the stream: a header and a body, both marked required. Neither carries a
  /// DefaultValue that would let the writer treat it as optional.
  /// </summary>
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CSPkg")]
  public class CSPkg : global::ProtoBuf.IExtensible
  {
    public CSPkg() {}
    
    private CSHead _head;
    /// <summary>
    /// protobuf-net writes members in field-number order, so the head's bytes come before the
    /// body's in each encoded CSPkg.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"head", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public CSHead head
    {
      get { return _head; }
      set { _head = value; }
    }
    private CSBody _body;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"body", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public CSBody body
    {
      get { return _body; }
      set { _body = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The outermost message. It sends the batch of CSPkg entries together with the two account
  /// strings, seq and uid as sibling fields.
  /// </summary>
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CSPkgList")]
  public class CSPkgList : global::ProtoBuf.IExtensible
  {
    public CSPkgList() {}
    
    /// <summary>
    /// Both account strings are required and have no initializer, so they start out null. Unlike
    /// the optional strings elsewhere, they have no declared default that lets an unset value be
    /// skipped.
    /// </summary>
    private string _c_account;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"c_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string c_account
    {
      get { return _c_account; }
      set { _c_account = value; }
    }
    private string _s_account;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"s_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string s_account
    {
      get { return _s_account; }
      set { _s_account = value; }
    }
    /// <summary>
    /// The list is created once and, with no setter, never replaced. protobuf-net adds each decoded
    /// CSPkg to it, so deserializing into an existing instance appends to the entries already
    /// there. An empty list writes nothing for field 3.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CSPkg> _pkgs = new global::System.Collections.Generic.List<CSPkg>();
    [global::ProtoBuf.ProtoMember(3, Name=@"pkgs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CSPkg> pkgs
    {
      get { return _pkgs; }
    }
  
    private long _seq;
    /// <summary>
    /// TwosComplement writes a plain varint, so 300 takes two bytes (0xAC 0x02). Any negative
    /// value, such as -1, takes ten bytes because the sign bit forces the full 64-bit form.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"seq", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long seq
    {
      get { return _seq; }
      set { _seq = value; }
    }
    private long _uid;
    /// <summary>
    /// Also required, so a uid of 0 is still written as two bytes: tag 0x28 followed by 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long uid
    {
      get { return _uid; }
      set { _uid = value; }
    }
    /// <summary>
    /// Separate extension storage for each list object, handled the same way as in CSBody.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
