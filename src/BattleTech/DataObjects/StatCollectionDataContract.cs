/*
 * Holds a byte payload and a string identifier as a two-field protobuf message, serialized in the
 * binary format. Both fields start empty rather than null, and their setters reject null, so every
 * method can read Length without a null check. Empty values count as unset: WriteTo,
 * CalculateSize, GetHashCode and MergeFrom(other) all skip them under the same Length test.
 * MergeFrom(CodedInputStream) reads tags 10 and 18 back into the two properties.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

#region Messages
namespace BattleTech.DataObjects {
  public sealed class StatCollectionDataContract : pb::IMessage<StatCollectionDataContract> {
    private static readonly pb::MessageParser<StatCollectionDataContract> _parser = new pb::MessageParser<StatCollectionDataContract>(() => new StatCollectionDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<StatCollectionDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[360]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StatCollectionDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StatCollectionDataContract(StatCollectionDataContract other) : this() {
      // ByteString and string are immutable, so sharing the references gives a copy that cannot be
      // changed through the source.
      serializationStreamBytes1_ = other.serializationStreamBytes1_;
      guid1_ = other.guid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StatCollectionDataContract Clone() {
      return new StatCollectionDataContract(this);
    }

    /// <summary>Field number for the "SerializationStreamBytes1" field.</summary>
    public const int SerializationStreamBytes1FieldNumber = 1;
    /// <summary>
    /// Starts as the empty ByteString, never null, so a new instance writes no bytes for this
    /// field.
    /// </summary>
    private pb::ByteString serializationStreamBytes1_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString SerializationStreamBytes1 {
      get { return serializationStreamBytes1_; }
      set {
        // ProtoPreconditions.CheckNotNull throws ArgumentNullException on null, so an absent value
        // must be set as ByteString.Empty.
        serializationStreamBytes1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Guid1" field.</summary>
    public const int Guid1FieldNumber = 2;
    private string guid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Guid1 {
      get { return guid1_; }
      set {
        // Null is rejected here as well; an empty string is the unset value.
        guid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as StatCollectionDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(StatCollectionDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // ByteString overloads != to compare content, so two separate instances holding the same
      // bytes count as equal.
      if (SerializationStreamBytes1 != other.SerializationStreamBytes1) return false;
      if (Guid1 != other.Guid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Empty fields are skipped, so a fresh instance hashes to 1.
      if (SerializationStreamBytes1.Length != 0) hash ^= SerializationStreamBytes1.GetHashCode();
      if (Guid1.Length != 0) hash ^= Guid1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (SerializationStreamBytes1.Length != 0) {
        // Tag 10 is field 1 with wire type 2 (length-delimited); the bytes follow after a varint
        // length prefix.
        output.WriteRawTag(10);
        output.WriteBytes(SerializationStreamBytes1);
      }
      if (Guid1.Length != 0) {
        // Tag 18 is field 2 with wire type 2; the string is written as UTF-8 after its byte
        // length.
        output.WriteRawTag(18);
        output.WriteString(Guid1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (SerializationStreamBytes1.Length != 0) {
        // For example, a 5-byte payload costs 1 for the tag, 1 for the length and 5 for the data,
        // which is 7 bytes. Guid1 is counted the same way, using its UTF-8 length.
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(SerializationStreamBytes1);
      }
      if (Guid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Guid1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(StatCollectionDataContract other) {
      if (other == null) {
        return;
      }
      // Only non-empty values replace the current ones, so merging cannot clear a field to empty.
      if (other.SerializationStreamBytes1.Length != 0) {
        SerializationStreamBytes1 = other.SerializationStreamBytes1;
      }
      if (other.Guid1.Length != 0) {
        Guid1 = other.Guid1;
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
          // Accepts only the length-delimited tag for field 1; the same field number sent with
          // another wire type goes to the default case and is skipped.
          case 10: {
            SerializationStreamBytes1 = input.ReadBytes();
            break;
          }
          case 18: {
            Guid1 = input.ReadString();
            break;
          }
        }
      }
    }

  }
}
#endregion
