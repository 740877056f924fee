/*
 * Holds a protocol buffer message with one int field, MessageIndex1, and handles its wire
 * encoding, copying, merging, equality and hashing. Every operation treats 0 as "absent", so a
 * message holding 0 serializes to zero bytes.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {
  public sealed class DisplayDialogDataContract : pb::IMessage<DisplayDialogDataContract> {
    /// <summary>
    /// A static parser shared by all callers. Its factory builds an empty instance that
    /// MergeFrom(CodedInputStream) then fills.
    /// </summary>
    private static readonly pb::MessageParser<DisplayDialogDataContract> _parser = new pb::MessageParser<DisplayDialogDataContract>(() => new DisplayDialogDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DisplayDialogDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is found by its position in DataObjectsReflection's message list.
      // Reflection-based tools such as ToString's JSON formatter read the field layout from it.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[185]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DisplayDialogDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DisplayDialogDataContract(DisplayDialogDataContract other) : this() {
      // An int is a value type, so this single assignment fully detaches the copy.
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DisplayDialogDataContract Clone() {
      return new DisplayDialogDataContract(this);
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as DisplayDialogDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(DisplayDialogDataContract other) {
      // A null argument is unequal, and the same reference is equal without comparing fields.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the value's hash only when it is non-zero. A fresh message hashes
      // to 1, and MessageIndex1 = 5 gives 1 ^ 5 = 4.
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        // Tag 8 encodes field number 1 with the varint wire type, computed as (1 << 3) | 0.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // One tag byte plus the varint length. For example, 127 fits in 1 byte for a total of 2,
        // 128 needs 2 for a total of 3, and negatives take 10 for a total of 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(DisplayDialogDataContract other) {
      if (other == null) {
        return;
      }
      // A zero in the source leaves this message's value unchanged, so a merge cannot clear it.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads until ReadTag returns 0 at the end of input. If the field repeats, the last value
      // read is kept.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognized tags are consumed and discarded, so data for other fields is lost when
            // the message is written out again.
            input.SkipLastField();
            break;
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
        }
      }
    }
  }
}
