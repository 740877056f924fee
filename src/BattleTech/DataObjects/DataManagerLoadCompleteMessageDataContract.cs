/*
 * Wraps one int, MessageIndex1, as a Protocol Buffers message using Google.Protobuf. Parsing
 * starts from an empty instance produced by Parser and fills it through
 * MergeFrom(CodedInputStream). WriteTo emits the field only when it is non-zero, and CalculateSize
 * applies the same test so that buffer sizing and writing agree.
 */
using System.Diagnostics;
using Google.Protobuf;
namespace BattleTech.DataObjects {
  public sealed class DataManagerLoadCompleteMessageDataContract : IMessage<DataManagerLoadCompleteMessageDataContract>, IDeepCloneable<DataManagerLoadCompleteMessageDataContract> {
    [DebuggerNonUserCode]
    public static MessageParser<DataManagerLoadCompleteMessageDataContract> Parser { get { return _parser; } }
    /// <summary>
    /// A new empty instance per parse keeps state from leaking between parsed messages.
    /// </summary>
    private static readonly MessageParser<DataManagerLoadCompleteMessageDataContract> _parser = new MessageParser<DataManagerLoadCompleteMessageDataContract>(() => new DataManagerLoadCompleteMessageDataContract());

    [DebuggerNonUserCode]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      // Index into the shared DataObjectsReflection descriptor's message list; it must point at
      // this message's own entry.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[215]; }
    }

    [DebuggerNonUserCode]
    Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor {
      get { return Descriptor; }
    }
        public const int MessageIndex1FieldNumber = 1;
        private int messageIndex1_;
        [DebuggerNonUserCode]
        public DataManagerLoadCompleteMessageDataContract() {
        }

    [DebuggerNonUserCode]
    public DataManagerLoadCompleteMessageDataContract(DataManagerLoadCompleteMessageDataContract other) : this() {
      // The constructor chains to the empty constructor first, then copies the one int so the new
      // object is independent of the source.
      messageIndex1_ = other.messageIndex1_;
    }

    [DebuggerNonUserCode]
    public DataManagerLoadCompleteMessageDataContract Clone() {
      return new DataManagerLoadCompleteMessageDataContract(this);
    }

    [DebuggerNonUserCode]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    [DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as DataManagerLoadCompleteMessageDataContract);
    }

    [DebuggerNonUserCode]
    public bool Equals(DataManagerLoadCompleteMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Two instances are equal exactly when their MessageIndex1 values match.
      if (MessageIndex1 != other.MessageIndex1) return false;
      return true;
    }

    [DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      // The value is XORed into a starting hash of 1, so a value of 1 hashes to 0 and zero hashes
      // to 1.
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      return hash;
    }

    [DebuggerNonUserCode]
    public override string ToString() {
      return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    [DebuggerNonUserCode]
    public void WriteTo(Google.Protobuf.CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        // Raw tag 8 equals (1 << 3) | 0, meaning field 1 with varint encoding.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // The leading 1 counts the tag byte. A value of 127 takes one varint byte and 128 takes
        // two, giving totals of 2 and 3.
        size += 1 + CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [DebuggerNonUserCode]
    public void MergeFrom(DataManagerLoadCompleteMessageDataContract other) {
      if (other == null) {
        return;
      }
      // Because zero means unset, merging a zero-valued source leaves this instance unchanged.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [DebuggerNonUserCode]
    public void MergeFrom(Google.Protobuf.CodedInputStream input) {
      uint tag;
      // The loop runs until ReadTag yields 0 at end of input; any tag other than 8 is passed over
      // with SkipLastField.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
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
