/*
 * Holds a protobuf message whose only field is the int32 MessageIndex1 and converts it to and from
 * the wire format. WriteTo and CalculateSize handle the field only when it is nonzero,
 * MergeFrom(CodedInputStream) reads it back from tag 8, and the static Parser creates an empty
 * instance and fills it through that method. Equals, GetHashCode, Clone and MergeFrom(other) each
 * compare or copy that single field.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {
  #region Messages
  public sealed class CommandTrayDismissedMessageDataContract : IMessage<CommandTrayDismissedMessageDataContract>, IEquatable<CommandTrayDismissedMessageDataContract>, IDeepCloneable<CommandTrayDismissedMessageDataContract> {
    private static readonly MessageParser<CommandTrayDismissedMessageDataContract> _parser = new MessageParser<CommandTrayDismissedMessageDataContract>(() => new CommandTrayDismissedMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MessageParser<CommandTrayDismissedMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MessageDescriptor Descriptor {
      // The descriptor is fetched by position in the MessageTypes list, so this index must track
      // the message's place in that list.
      get { return DataObjectsReflection.Descriptor.MessageTypes[251]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    MessageDescriptor IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CommandTrayDismissedMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CommandTrayDismissedMessageDataContract(CommandTrayDismissedMessageDataContract other) : this() {
      // The entire state is one int, so this copy fully detaches the clone from the source.
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CommandTrayDismissedMessageDataContract Clone() {
      return new CommandTrayDismissedMessageDataContract(this);
    }

    /// <summary>
    /// Tag 8 used below is (1 &lt;&lt; 3) | 0: field 1 with the varint wire type.
    /// </summary>
    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      // Any other type turns into null through 'as' and compares unequal.
      return Equals(other as CommandTrayDismissedMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(CommandTrayDismissedMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // A zero field adds nothing, so both a new instance and one set to 0 hash to 1, which agrees
      // with Equals.
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(CodedOutputStream output) {
      // Zero is the default and is not written, so an instance holding 0 serializes to zero bytes.
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // Tag byte plus varint: 7 gives 1 + 1 = 2, 300 gives 1 + 2 = 3, and -1 gives 1 + 10 = 11
        // since negative int32 values are sign-extended.
        size += 1 + CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(CommandTrayDismissedMessageDataContract other) {
      if (other == null) {
        return;
      }
      // A 0 in the source counts as unset, so it never overwrites a value already held here.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(CodedInputStream input) {
      uint tag;
      // Reads until ReadTag returns 0 at the end of input; if tag 8 appears more than once, the
      // last value is kept.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Fields other than tag 8 are skipped and not retained.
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

  #endregion

}
