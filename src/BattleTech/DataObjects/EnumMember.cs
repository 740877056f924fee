/*
 * Stores one enum value as two integers, the enum type ID and the underlying value, and encodes
 * them as protobuf varint fields 1 and 2. Zero is the default for both and is never written, so a
 * member with type 0 and value 0 encodes to zero bytes. WriteTo, CalculateSize and MergeFrom treat
 * zero the same way. FlattenedArray carries lists of these in its Enums field.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// An enum value: the registered ID of its enum type and its underlying value.
  /// </summary>
  public sealed partial class EnumMember : pb::IMessage<EnumMember> {
    private static readonly pb::MessageParser<EnumMember> _parser = new pb::MessageParser<EnumMember>(() => new EnumMember());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<EnumMember> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Resolves by position: this message is expected at index 2 of the reflection file's message
      // list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[2]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EnumMember() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EnumMember(EnumMember other) : this() {
      // Both fields are value types, so copying them gives a fully independent clone.
      enumType_ = other.enumType_;
      value_ = other.value_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EnumMember Clone() {
      return new EnumMember(this);
    }

    /// <summary>Field number for the "EnumType" field.</summary>
    public const int EnumTypeFieldNumber = 1;
    /// <summary>
    /// An unsigned varint, so large type IDs never take the ten-byte form that negative int values
    /// do.
    /// </summary>
    private uint enumType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint EnumType {
      get { return enumType_; }
      set {
        enumType_ = value;
      }
    }

    /// <summary>Field number for the "Value" field.</summary>
    public const int ValueFieldNumber = 2;
    private int value_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Value {
      get { return value_; }
      set {
        value_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as EnumMember);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(EnumMember other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (EnumType != other.EnumType) return false;
      if (Value != other.Value) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Zero fields are left out, so a member with type 0 and value 0 hashes to 1.
      if (EnumType != 0) hash ^= EnumType.GetHashCode();
      if (Value != 0) hash ^= Value.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (EnumType != 0) {
        // Tag 8 is field 1 as a varint and tag 16 is field 2 as a varint; each is written only
        // when non-zero.
        output.WriteRawTag(8);
        output.WriteUInt32(EnumType);
      }
      if (Value != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Value);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (EnumType != 0) {
        // For EnumType 300 the varint needs two bytes, since 300 ≥ 128, so the field adds 3. A
        // Value of -1 is sign-extended to a ten-byte varint and adds 11.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(EnumType);
      }
      if (Value != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Value);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(EnumMember other) {
      if (other == null) {
        return;
      }
      // Zero values in other do not overwrite, so merging cannot reset a field to 0.
      if (other.EnumType != 0) {
        EnumType = other.EnumType;
      }
      if (other.Value != 0) {
        Value = other.Value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads until ReadTag returns 0 at the end of input; unknown tags are skipped and repeated
      // ones keep the last value.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            EnumType = input.ReadUInt32();
            break;
          }
          case 16: {
            Value = input.ReadInt32();
            break;
          }
        }
      }
    }

  }
  #endregion

}

#endregion Designer generated code
