/*
 * Wraps one int, MessageIndex1, as a protocol buffer message and reads and writes it in the
 * protobuf wire format. WriteTo and CalculateSize must stay in step, because both omit the field
 * when it is 0. Equality, hashing and merging also treat 0 as "not set".
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {
  public sealed class SignalGameLogicDataContract : pb::IMessage<SignalGameLogicDataContract> {
    /// <summary>
    /// The shared static parser's factory yields an empty message, which parsing then populates
    /// through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<SignalGameLogicDataContract> _parser = new pb::MessageParser<SignalGameLogicDataContract>(() => new SignalGameLogicDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SignalGameLogicDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Fetches this type's descriptor by its position in DataObjectsReflection's message list.
      // The explicit IMessage.Descriptor property forwards here.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[187]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SignalGameLogicDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SignalGameLogicDataContract(SignalGameLogicDataContract other) : this() {
      // Copies the only field, so the clone shares no state with the source.
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SignalGameLogicDataContract Clone() {
      return new SignalGameLogicDataContract(this);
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
      return Equals(other as SignalGameLogicDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SignalGameLogicDataContract other) {
      // Null is never equal. An identical reference returns true before the field comparison runs.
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
      // The hash starts at 1 and XORs in MessageIndex1 only when it is non-zero. For example, a
      // value of 3 gives 1 ^ 3 = 2, and an empty message gives 1.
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
        // Tag 8 is (field 1 << 3) | wire type 0, the varint encoding used for int32.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // The field's size is one tag byte plus the varint. For example, MessageIndex1 = 1 costs 2
        // bytes, and a negative value costs 11 because it is sign-extended to 64 bits.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SignalGameLogicDataContract other) {
      // Merging from null does nothing.
      if (other == null) {
        return;
      }
      // A zero from the source counts as absent and does not overwrite a non-zero value here.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop stops when ReadTag returns 0 at the end of input. A repeated field 1 overwrites
      // the earlier value.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any other tag is skipped and its bytes are not retained.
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
