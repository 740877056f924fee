/*
 * Keeps one integer, MessageIndex1, and encodes and decodes it as a Protocol Buffers message
 * through Google.Protobuf's IMessage interface. Decoding starts from a blank instance made by
 * Parser and runs through MergeFrom(CodedInputStream). Encoding checks for zero in both
 * CalculateSize and WriteTo, so the size computed before writing matches the bytes produced.
 */
using System.Diagnostics;
using Google.Protobuf;
namespace BattleTech.DataObjects {
  public sealed class SimGameRoomChangedMessageDataContract : IMessage<SimGameRoomChangedMessageDataContract>, IDeepCloneable<SimGameRoomChangedMessageDataContract> {
    [DebuggerNonUserCode]
    public static MessageParser<SimGameRoomChangedMessageDataContract> Parser { get { return _parser; } }
    /// <summary>
    /// Each parse gets its own empty instance from this factory.
    /// </summary>
    private static readonly MessageParser<SimGameRoomChangedMessageDataContract> _parser = new MessageParser<SimGameRoomChangedMessageDataContract>(() => new SimGameRoomChangedMessageDataContract());

    [DebuggerNonUserCode]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      // The descriptor comes from a fixed slot in DataObjectsReflection's message list, and that
      // slot must correspond to this type.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[214]; }
    }

    [DebuggerNonUserCode]
    Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor {
      get { return Descriptor; }
    }
        public const int MessageIndex1FieldNumber = 1;
        private int messageIndex1_;
        [DebuggerNonUserCode]
        public SimGameRoomChangedMessageDataContract() {
        }

    [DebuggerNonUserCode]
    public SimGameRoomChangedMessageDataContract(SimGameRoomChangedMessageDataContract other) : this() {
      // A single int copy is a complete deep copy, which Clone depends on.
      messageIndex1_ = other.messageIndex1_;
    }

    [DebuggerNonUserCode]
    public SimGameRoomChangedMessageDataContract Clone() {
      return new SimGameRoomChangedMessageDataContract(this);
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
      return Equals(other as SimGameRoomChangedMessageDataContract);
    }

    [DebuggerNonUserCode]
    public bool Equals(SimGameRoomChangedMessageDataContract other) {
      // A null argument, including one produced by the object overload's as cast for a different
      // type, is never equal.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      return true;
    }

    [DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      // Zero leaves hash at 1, while a non-zero value is XORed in, so 2 gives 1 ^ 2 = 3.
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
        // Tag 8 is field number 1 with varint wire type 0.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // One tag byte plus the varint length; a value of 10 fits in one byte, so this adds 2.
        size += 1 + CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [DebuggerNonUserCode]
    public void MergeFrom(SimGameRoomChangedMessageDataContract other) {
      if (other == null) {
        return;
      }
      // A zero source value is not copied, so merging never clears an existing value.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [DebuggerNonUserCode]
    public void MergeFrom(Google.Protobuf.CodedInputStream input) {
      uint tag;
      // The loop reads tags until 0 marks the end of input and skips any field other than number
      // 1.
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
