/*
 * Represents one int, MessageIndex1, as a Protocol Buffers message via Google.Protobuf. Callers
 * parse through Parser, which supplies an empty instance for MergeFrom(CodedInputStream), and they
 * serialize by sizing with CalculateSize and writing with WriteTo. Both of those skip the field
 * when it is zero, so an all-default message takes zero bytes.
 */
using System.Diagnostics;
using Google.Protobuf;
namespace BattleTech.DataObjects {
  public sealed class LevelLoadCompleteMessageDataContract : IMessage<LevelLoadCompleteMessageDataContract>, IDeepCloneable<LevelLoadCompleteMessageDataContract> {
    [DebuggerNonUserCode]
    public static MessageParser<LevelLoadCompleteMessageDataContract> Parser { get { return _parser; } }
    /// <summary>
    /// Every parse begins from a fresh instance built here.
    /// </summary>
    private static readonly MessageParser<LevelLoadCompleteMessageDataContract> _parser = new MessageParser<LevelLoadCompleteMessageDataContract>(() => new LevelLoadCompleteMessageDataContract());

    [DebuggerNonUserCode]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      // Resolves the descriptor by a fixed index into DataObjectsReflection's message types; that
      // index must match this message's entry.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[219]; }
    }

    [DebuggerNonUserCode]
    Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor {
      get { return Descriptor; }
    }
        public const int MessageIndex1FieldNumber = 1;
        private int messageIndex1_;
        [DebuggerNonUserCode]
        public LevelLoadCompleteMessageDataContract() {
        }

    [DebuggerNonUserCode]
    public LevelLoadCompleteMessageDataContract(LevelLoadCompleteMessageDataContract other) : this() {
      // Copying the int fully detaches the clone from the source.
      messageIndex1_ = other.messageIndex1_;
    }

    [DebuggerNonUserCode]
    public LevelLoadCompleteMessageDataContract Clone() {
      return new LevelLoadCompleteMessageDataContract(this);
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
      return Equals(other as LevelLoadCompleteMessageDataContract);
    }

    [DebuggerNonUserCode]
    public bool Equals(LevelLoadCompleteMessageDataContract other) {
      // The object overload passes null here for any other type, so such comparisons return false.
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
      // Zero keeps hash at 1. Otherwise the value is XORed in, so 3 gives 1 ^ 3 = 2.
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
        // Tag 8 is field 1 combined with varint wire type 0.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // The 1 counts the tag byte; a value of 200 needs two varint bytes, giving 3.
        size += 1 + CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [DebuggerNonUserCode]
    public void MergeFrom(LevelLoadCompleteMessageDataContract other) {
      if (other == null) {
        return;
      }
      // A zero source value is treated as unset and is not copied.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [DebuggerNonUserCode]
    public void MergeFrom(Google.Protobuf.CodedInputStream input) {
      uint tag;
      // The loop reads until tag 0 marks the end of input. Unknown tags are skipped, and repeated
      // field-1 entries leave the last one in place.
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
