/*
 * A protobuf-net message holding a repeated STAR field "items" with tag 1. It keeps unknown fields
 * through IExtensible.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace deploy {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "STAR_ARRAY")]
        public class STAR_ARRAY : global::ProtoBuf.IExtensible
        {
  private global::ProtoBuf.IExtension extensionObject;
  /// <summary>
  /// The list is read-only and created up front, so deserialization adds to it rather than
  /// replacing it.
  /// </summary>
  private readonly global::System.Collections.Generic.List<STAR> _items = new global::System.Collections.Generic.List<STAR>();

  [global::ProtoBuf.ProtoMember(1, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
  public global::System.Collections.Generic.List<STAR> items
  {
    get { return _items; }
  }
  /// <summary>
  /// Stores unread extension data in extensionObject, creating it only when createIfMissing is
  /// true.
  /// </summary>
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
