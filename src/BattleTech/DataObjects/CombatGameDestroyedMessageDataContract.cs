/*
 * Carries one 32-bit integer, MessageIndex1, and converts it to and from the Protocol Buffers wire
 * format through the Google.Protobuf IMessage contract. Parser creates an empty instance for
 * MergeFrom(CodedInputStream) to fill. WriteTo and CalculateSize both leave out a zero value, so
 * the size reported always matches the bytes written.
 */
using System.Diagnostics;
using Google.Protobuf;
namespace BattleTech.DataObjects {
  public sealed class CombatGameDestroyedMessageDataContract : IMessage<CombatGameDestroyedMessageDataContract>, IDeepCloneable<CombatGameDestroyedMessageDataContract> {
    [DebuggerNonUserCode]
    public static MessageParser<CombatGameDestroyedMessageDataContract> Parser { get { return _parser; } }
    private static readonly MessageParser<CombatGameDestroyedMessageDataContract> _parser = new MessageParser<CombatGameDestroyedMessageDataContract>(() => new CombatGameDestroyedMessageDataContract());

    [DebuggerNonUserCode]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      // Picks this message's entry by fixed position from the shared DataObjectsReflection message
      // list, so this index must stay aligned with that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[220]; }
    }

    [DebuggerNonUserCode]
    Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor {
      get { return Descriptor; }
    }
        public const int MessageIndex1FieldNumber = 1;
        private int messageIndex1_;
        [DebuggerNonUserCode]
        public CombatGameDestroyedMessageDataContract() {
        }

    [DebuggerNonUserCode]
    public CombatGameDestroyedMessageDataContract(CombatGameDestroyedMessageDataContract other) : this() {
      // Copying the single int makes a full deep copy, and Clone relies on this constructor for
      // it.
      messageIndex1_ = other.messageIndex1_;
    }

    [DebuggerNonUserCode]
    public CombatGameDestroyedMessageDataContract Clone() {
      return new CombatGameDestroyedMessageDataContract(this);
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
      return Equals(other as CombatGameDestroyedMessageDataContract);
    }

    [DebuggerNonUserCode]
    public bool Equals(CombatGameDestroyedMessageDataContract other) {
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
      // A zero value leaves hash at 1. Otherwise the int's own hash, which is the value itself, is
      // XORed in, so 5 gives 1 ^ 5 = 4.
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
        // Tag 8 is field number 1 shifted left three bits, combined with varint wire type 0.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // The size is one byte for the tag plus the varint length. For example, 300 needs two
        // varint bytes for a total of 3, while a negative value is sign-extended to ten bytes for
        // a total of 11.
        size += 1 + CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [DebuggerNonUserCode]
    public void MergeFrom(CombatGameDestroyedMessageDataContract other) {
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [DebuggerNonUserCode]
    public void MergeFrom(Google.Protobuf.CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input. Unknown tags are skipped, and if field 1 appears
      // twice the last value wins.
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
