/*
 * Holds one embedded object reference as three protobuf fields: an unsigned class number, an
 * opaque byte payload and an unsigned reference number. It converts that reference to and from the
 * protobuf wire format. WriteTo and CalculateSize walk the same three fields in the same order
 * with the same skip-if-default tests, so the size reported matches the bytes written.
 * MergeFrom(CodedInputStream) reads those bytes back by tag.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// An object held by another contract: the contract ID of its class, its own serialized message,
  /// and its 1-based reference ID. A repeat of an object already written carries no data, only the IDs.
  /// </summary>
  public sealed partial class NestedClass : pb::IMessage<NestedClass> {
    /// <summary>
    /// Each parse starts from the parameterless constructor, so every field begins at zero or
    /// ByteString.Empty before MergeFrom fills it.
    /// </summary>
    private static readonly pb::MessageParser<NestedClass> _parser = new pb::MessageParser<NestedClass>(() => new NestedClass());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<NestedClass> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 must match this message's position in DataObjectsReflection's message list;
      // reordering that list without changing the index would return another type's descriptor.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass(NestedClass other) : this() {
      classType_ = other.classType_;
      // ByteString is immutable, so sharing the reference still leaves the clone with bytes no one
      // can change under it.
      classData_ = other.classData_;
      referenceId_ = other.referenceId_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass Clone() {
      return new NestedClass(this);
    }

    /// <summary>Field number for the "ClassType" field.</summary>
    public const int ClassTypeFieldNumber = 1;
    private uint classType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint ClassType {
      get { return classType_; }
      set {
        classType_ = value;
      }
    }

    /// <summary>Field number for the "ClassData" field.</summary>
    public const int ClassDataFieldNumber = 2;
    private pb::ByteString classData_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString ClassData {
      get { return classData_; }
      set {
        // Null is rejected with an exception; the absent payload is ByteString.Empty, which
        // WriteTo and CalculateSize skip.
        classData_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ReferenceId" field.</summary>
    public const int ReferenceIdFieldNumber = 3;
    private uint referenceId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint ReferenceId {
      get { return referenceId_; }
      set {
        referenceId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as NestedClass);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(NestedClass other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ClassType != other.ClassType) return false;
      // ByteString's != compares contents byte by byte, so two separately read but equal payloads
      // compare equal.
      if (ClassData != other.ClassData) return false;
      if (ReferenceId != other.ReferenceId) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Fields at their default are left out of the hash, the same fields WriteTo omits, so
      // messages that Equals calls equal give equal hashes.
      int hash = 1;
      if (ClassType != 0) hash ^= ClassType.GetHashCode();
      if (ClassData.Length != 0) hash ^= ClassData.GetHashCode();
      if (ReferenceId != 0) hash ^= ReferenceId.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each tag is the field number shifted left three bits, ORed with the wire type: 8 is field
      // 1 as a varint, 18 is field 2 length-delimited, 24 is field 3 as a varint. Zero values and
      // an empty payload are not written, so a reader cannot tell them from absent fields.
      if (ClassType != 0) {
        output.WriteRawTag(8);
        output.WriteUInt32(ClassType);
      }
      if (ClassData.Length != 0) {
        output.WriteRawTag(18);
        output.WriteBytes(ClassData);
      }
      if (ReferenceId != 0) {
        output.WriteRawTag(24);
        output.WriteUInt32(ReferenceId);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (ClassType != 0) {
        // Each tag fits in one byte because every field number is below 16. For example, ClassType
        // 300 needs a two-byte varint, so it adds 3. ComputeBytesSize counts the length prefix
        // plus the bytes.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(ClassType);
      }
      if (ClassData.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(ClassData);
      }
      if (ReferenceId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(ReferenceId);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(NestedClass other) {
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so a merge can never reset a field back to zero or
      // empty.
      if (other.ClassType != 0) {
        ClassType = other.ClassType;
      }
      if (other.ClassData.Length != 0) {
        ClassData = other.ClassData;
      }
      if (other.ReferenceId != 0) {
        ReferenceId = other.ReferenceId;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the enclosing message's limit, which ends
      // the loop; a field seen twice keeps its last value.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are read past and dropped, so they are lost when this object is written
            // again.
            input.SkipLastField();
            break;
          case 8: {
            ClassType = input.ReadUInt32();
            break;
          }
          case 18: {
            ClassData = input.ReadBytes();
            break;
          }
          case 24: {
            ReferenceId = input.ReadUInt32();
            break;
          }
        }
      }
    }

  }
  #endregion

}

#endregion Designer generated code
