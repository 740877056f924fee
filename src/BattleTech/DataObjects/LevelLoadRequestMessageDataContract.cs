/*
 * Packages a single int, MessageIndex1, into a Protocol Buffers message using Google.Protobuf.
 * Parser yields an empty instance for MergeFrom(CodedInputStream) to fill from a stream, while
 * WriteTo and CalculateSize both omit a zero value so their results agree. Clone and
 * MergeFrom(other) move the value between instances, and MergeFrom(other) ignores zero.
 */
using System.Diagnostics;
using Google.Protobuf;
namespace BattleTech.DataObjects {
  public sealed class LevelLoadRequestMessageDataContract : IMessage<LevelLoadRequestMessageDataContract>, IDeepCloneable<LevelLoadRequestMessageDataContract> {
    [DebuggerNonUserCode]
    public static MessageParser<LevelLoadRequestMessageDataContract> Parser { get { return _parser; } }
    /// <summary>
    /// Parsing always begins from a new, empty instance created by this factory.
    /// </summary>
    private static readonly MessageParser<LevelLoadRequestMessageDataContract> _parser = new MessageParser<LevelLoadRequestMessageDataContract>(() => new LevelLoadRequestMessageDataContract());

    [DebuggerNonUserCode]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      // Takes the descriptor at a fixed position in DataObjectsReflection's message type list; the
      // position has to line up with this message.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[218]; }
    }

    [DebuggerNonUserCode]
    Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor {
      get { return Descriptor; }
    }
        public const int MessageIndex1FieldNumber = 1;
        private int messageIndex1_;
        [DebuggerNonUserCode]
        public LevelLoadRequestMessageDataContract() {
        }

    [DebuggerNonUserCode]
    public LevelLoadRequestMessageDataContract(LevelLoadRequestMessageDataContract other) : this() {
      // The field is a plain int, so this copy shares nothing with the original.
      messageIndex1_ = other.messageIndex1_;
    }

    [DebuggerNonUserCode]
    public LevelLoadRequestMessageDataContract Clone() {
      return new LevelLoadRequestMessageDataContract(this);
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
      return Equals(other as LevelLoadRequestMessageDataContract);
    }

    [DebuggerNonUserCode]
    public bool Equals(LevelLoadRequestMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Equality depends on MessageIndex1 alone.
      if (MessageIndex1 != other.MessageIndex1) return false;
      return true;
    }

    [DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      // The value is XORed with 1 only when non-zero, so 4 produces 5 and 0 produces 1.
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
        // Tag 8 is (field 1 << 3) with varint wire type 0.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // The tag costs one byte, and the varint one to five bytes for non-negative values;
        // negatives are sign-extended to ten bytes.
        size += 1 + CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [DebuggerNonUserCode]
    public void MergeFrom(LevelLoadRequestMessageDataContract other) {
      if (other == null) {
        return;
      }
      // Skipping a zero source means a merge can change the value but never reset it.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [DebuggerNonUserCode]
    public void MergeFrom(Google.Protobuf.CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags other than 8 are skipped, so extra fields in the input do not stop parsing.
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
