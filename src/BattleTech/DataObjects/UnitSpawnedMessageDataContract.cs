/*
 * Carries a protocol buffer message with an int, MessageIndex1, and three strings: ObjectGUID1,
 * ActingObjectGuid1 and AffectedObjectGuid1. It encodes and decodes them as fields 1 to 4. Unlike
 * the dialog messages, ActingObjectGuid1 is field 3 and AffectedObjectGuid1 is field 4 here, so
 * their bytes cannot be read as each other's. WriteTo and CalculateSize walk the fields in the
 * same order and skip the same defaults, 0 and the empty string. Equality, hashing, cloning and
 * merging all include the obsolete ObjectGUID1 alongside the rest.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {
  public sealed class UnitSpawnedMessageDataContract : pb::IMessage<UnitSpawnedMessageDataContract> {
    /// <summary>
    /// A single static parser whose factory gives MergeFrom(CodedInputStream) an empty instance to
    /// fill.
    /// </summary>
    private static readonly pb::MessageParser<UnitSpawnedMessageDataContract> _parser = new pb::MessageParser<UnitSpawnedMessageDataContract>(() => new UnitSpawnedMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<UnitSpawnedMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is taken by position from DataObjectsReflection's message list. The
      // explicit interface property returns the same one.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[188]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UnitSpawnedMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UnitSpawnedMessageDataContract(UnitSpawnedMessageDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
      // All four fields are copied. The strings are immutable, so sharing their references does
      // not link the two messages.
      objectGUID1_ = other.objectGUID1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UnitSpawnedMessageDataContract Clone() {
      return new UnitSpawnedMessageDataContract(this);
    }

    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    public const int ObjectGUID1FieldNumber = 2;
    private string objectGUID1_ = "";
    /// <summary>
    /// Marked Obsolete, so code using this property gets a warning. The property is still set,
    /// copied, compared, hashed, written and read as field 2.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ObjectGUID1 {
      get { return objectGUID1_; }
      set {
        // Rejects null with ArgumentNullException, like the other string setters, so the Length
        // checks below cannot meet a null.
        objectGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ActingObjectGuid1FieldNumber = 3;
    private string actingObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ActingObjectGuid1 {
      get { return actingObjectGuid1_; }
      set {
        actingObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int AffectedObjectGuid1FieldNumber = 4;
    private string affectedObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AffectedObjectGuid1 {
      get { return affectedObjectGuid1_; }
      set {
        affectedObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as UnitSpawnedMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(UnitSpawnedMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // All four fields must match, with strings compared ordinally and case-sensitively. Null is
      // unequal, and the same reference is equal without a field check.
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (ObjectGUID1 != other.ObjectGUID1) return false;
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XORs the hash of each non-default field into a seed of 1, so an all-default message hashes
      // to 1. Because XOR is symmetric, any two of the strings can swap values without changing
      // the result.
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (ObjectGUID1.Length != 0) hash ^= ObjectGUID1.GetHashCode();
      if (ActingObjectGuid1.Length != 0) hash ^= ActingObjectGuid1.GetHashCode();
      if (AffectedObjectGuid1.Length != 0) hash ^= AffectedObjectGuid1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (ObjectGUID1.Length != 0) {
        // Tag 18 is (2 << 3) | 2, the length-delimited field 2. Further down, 26 and 34 are fields
        // 3 and 4 with the same wire type.
        output.WriteRawTag(18);
        output.WriteString(ObjectGUID1);
      }
      if (ActingObjectGuid1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        // Field 4 needs tag 34, not 26, which marks this as a different layout from the dialog
        // messages.
        output.WriteRawTag(34);
        output.WriteString(AffectedObjectGuid1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // Each set field adds one tag byte to its encoded size. For example, MessageIndex1 = 5
        // adds 2 bytes, and an 8-byte ASCII ObjectGUID1 adds 1 + 1 + 8 = 10.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (ObjectGUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ObjectGUID1);
      }
      if (ActingObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        // Any string under 128 UTF-8 bytes has a 1-byte length prefix. A longer one needs 2 or
        // more bytes of prefix.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AffectedObjectGuid1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(UnitSpawnedMessageDataContract other) {
      // A null source makes the merge a no-op.
      if (other == null) {
        return;
      }
      // Each field is taken only if it is set in the source, so a merge can fill or replace values
      // but never clear them.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      if (other.ObjectGUID1.Length != 0) {
        ObjectGUID1 = other.ObjectGUID1;
      }
      if (other.ActingObjectGuid1.Length != 0) {
        ActingObjectGuid1 = other.ActingObjectGuid1;
      }
      if (other.AffectedObjectGuid1.Length != 0) {
        AffectedObjectGuid1 = other.AffectedObjectGuid1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop runs until ReadTag reports 0 at the end of input. A repeated tag overwrites the
      // earlier value.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown field numbers and unexpected wire types are skipped and not stored, so they
            // are lost when the message is written again.
            input.SkipLastField();
            break;
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
          case 18: {
            ObjectGUID1 = input.ReadString();
            break;
          }
          case 26: {
            ActingObjectGuid1 = input.ReadString();
            break;
          }
          case 34: {
            AffectedObjectGuid1 = input.ReadString();
            break;
          }
        }
      }
    }
  }
}
