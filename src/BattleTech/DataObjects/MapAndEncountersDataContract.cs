/*
 * Holds two optional sub-messages, a NestedClass and a FlattenedArray, and converts them to and
 * from the protobuf wire format. A null reference means the field is absent: absent fields are not
 * written, counted or hashed, and nested objects are created only when a merge or parse meets data
 * for them. Parser creates empty instances that MergeFrom(CodedInputStream) fills, reading each
 * sub-message through its own parsing code. WriteTo and CalculateSize use the same null checks, so
 * the computed size matches the bytes written.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// MapAndEncounters.cs
  ///  Data used to Serialize/Deserialize data in the MapAndEncounters.cs
  /// </summary>
  public sealed partial class MapAndEncountersDataContract : pb::IMessage<MapAndEncountersDataContract> {
    /// <summary>
    /// The parser is shared, and its factory gives each parse a new instance whose two fields are
    /// null.
    /// </summary>
    private static readonly pb::MessageParser<MapAndEncountersDataContract> _parser = new pb::MessageParser<MapAndEncountersDataContract>(() => new MapAndEncountersDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MapAndEncountersDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Finds the descriptor by its position in the file descriptor's message list, so the index
      // has to match where this message sits in that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[706]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MapAndEncountersDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MapAndEncountersDataContract(MapAndEncountersDataContract other) : this() {
      // Each present sub-message is cloned, not shared, so changing the copy's nested data does
      // not affect the original; a null field stays null.
      Map1 = other.map1_ != null ? other.Map1.Clone() : null;
      SerializedEncounters1 = other.serializedEncounters1_ != null ? other.SerializedEncounters1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MapAndEncountersDataContract Clone() {
      return new MapAndEncountersDataContract(this);
    }

    /// <summary>Field number for the "Map1" field.</summary>
    public const int Map1FieldNumber = 1;
    /// <summary>
    /// Null means not set. The getter returns null rather than an empty message, so callers have to
    /// check before reading nested fields.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass map1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Map1 {
      get { return map1_; }
      set {
        map1_ = value;
      }
    }

    /// <summary>Field number for the "SerializedEncounters1" field.</summary>
    public const int SerializedEncounters1FieldNumber = 2;
    private global::BattleTech.DataObjects.FlattenedArray serializedEncounters1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray SerializedEncounters1 {
      get { return serializedEncounters1_; }
      set {
        serializedEncounters1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as MapAndEncountersDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(MapAndEncountersDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and a null and a non-null as unequal; otherwise it
      // calls the sub-message's own Equals.
      if (!object.Equals(Map1, other.Map1)) return false;
      if (!object.Equals(SerializedEncounters1, other.SerializedEncounters1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Null fields are skipped, so an instance with neither field set hashes to 1.
      if (map1_ != null) hash ^= Map1.GetHashCode();
      if (serializedEncounters1_ != null) hash ^= SerializedEncounters1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (map1_ != null) {
        output.WriteRawTag(10);
        // Tag 10 is (1 << 3) | 2, length-delimited. WriteMessage writes the nested message's
        // length and then its bytes.
        output.WriteMessage(Map1);
      }
      if (serializedEncounters1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(SerializedEncounters1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (map1_ != null) {
        // ComputeMessageSize counts the length prefix plus the nested bytes. For example, a 5-byte
        // nested message counts as 1 + 1 + 5 = 7.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Map1);
      }
      if (serializedEncounters1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SerializedEncounters1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(MapAndEncountersDataContract other) {
      if (other == null) {
        return;
      }
      // A present sub-message in other is merged into the one here, field by field, instead of
      // replacing it. If this side is null, an empty instance is created first to merge into.
      if (other.map1_ != null) {
        if (map1_ == null) {
          map1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Map1.MergeFrom(other.Map1);
      }
      if (other.serializedEncounters1_ != null) {
        if (serializedEncounters1_ == null) {
          serializedEncounters1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        SerializedEncounters1.MergeFrom(other.SerializedEncounters1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // If the field appears again in the input, it is merged into the instance already
            // there, not replaced, as protobuf requires for embedded messages.
            if (map1_ == null) {
              map1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            // ReadMessage reads the length prefix and limits the nested parse to that many bytes,
            // then carries on with the outer fields.
            input.ReadMessage(map1_);
            break;
          }
          case 18: {
            if (serializedEncounters1_ == null) {
              serializedEncounters1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            // The same create-if-null-then-merge pattern applies, so repeated tag-18 records build
            // up into a single FlattenedArray.
            input.ReadMessage(serializedEncounters1_);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
