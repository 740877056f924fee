/*
 * Holds one protocol buffer message with an int, MessageIndex1, and two strings, ActingObjectGuid1
 * and AffectedObjectGuid1, and converts it to and from the protobuf wire format. Parser creates an
 * empty instance and fills it through MergeFrom(CodedInputStream). WriteTo emits the fields in
 * field-number order, and CalculateSize must report the same byte count. Both skip exactly the
 * fields that hold their default of 0 or the empty string. Equals, GetHashCode and
 * MergeFrom(other) apply the same rule that a default value means "not set".
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {
  public sealed class DialogCompleteDataContract : pb::IMessage<DialogCompleteDataContract> {
    /// <summary>
    /// A single parser is shared by every caller. Its factory yields a fresh empty message, which
    /// parsing then fills through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<DialogCompleteDataContract> _parser = new pb::MessageParser<DialogCompleteDataContract>(() => new DialogCompleteDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DialogCompleteDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by its position in DataObjectsReflection's list of
      // message types. The interface property below returns the same object.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[186]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DialogCompleteDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DialogCompleteDataContract(DialogCompleteDataContract other) : this() {
      // .NET strings are immutable, so sharing the references still leaves the copy independent of
      // the source.
      messageIndex1_ = other.messageIndex1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DialogCompleteDataContract Clone() {
      return new DialogCompleteDataContract(this);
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

    public const int ActingObjectGuid1FieldNumber = 2;
    private string actingObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ActingObjectGuid1 {
      get { return actingObjectGuid1_; }
      set {
        // A null value throws ArgumentNullException. This keeps the string fields non-null, which
        // the Length checks in the hashing, writing, sizing and merging code depend on.
        actingObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int AffectedObjectGuid1FieldNumber = 3;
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
      return Equals(other as DialogCompleteDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(DialogCompleteDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String != is an ordinal, case-sensitive comparison, so "A" and "a" make two messages
      // unequal.
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The hash starts at 1 and XORs in only non-default fields, so an empty message hashes to 1.
      // Equal messages always hash alike. Because XOR ignores order, swapping the two string
      // values also gives the same hash.
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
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
        // Tag 8 is field 1 shifted left three bits with wire type 0 (varint). Tags 18 and 26 below
        // are fields 2 and 3 with wire type 2 (length-delimited).
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (ActingObjectGuid1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(AffectedObjectGuid1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // Each term is one tag byte plus the encoded value. For example, MessageIndex1 = 300 needs
        // a 2-byte varint, 3 bytes in all. A negative int is sign-extended to 10 bytes, so -1
        // costs 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (ActingObjectGuid1.Length != 0) {
        // A string costs a varint length prefix plus its UTF-8 bytes. For example, "abc" gives 1 +
        // 3, plus the tag byte, 5 in all.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AffectedObjectGuid1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(DialogCompleteDataContract other) {
      // A null source is ignored rather than treated as an error.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so a merge can never reset a field here back to 0 or
      // the empty string.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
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
      // ReadTag returns 0 at the end of input, which ends the loop. If a field appears twice, its
      // last value wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // This skips any other field number, or a known number arriving with a different wire
            // type. Skipped data is not kept, so writing the message again drops it.
            input.SkipLastField();
            break;
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
          case 18: {
            ActingObjectGuid1 = input.ReadString();
            break;
          }
          case 26: {
            AffectedObjectGuid1 = input.ReadString();
            break;
          }
        }
      }
    }
  }
}
