/*
 * Holds a protobuf message carrying just the int32 MessageIndex1 and moves it between object form
 * and wire bytes. Serialization writes tag 8 and the varint only for a nonzero value,
 * CalculateSize counts the same bytes, and MergeFrom(CodedInputStream) reads them back. The static
 * Parser makes an empty instance per parse and fills it through MergeFrom, while Equals,
 * GetHashCode, Clone and MergeFrom(other) all rely on that one field.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {
  #region Messages
  public sealed class CommandTrayInvokedMessageDataContract : IMessage<CommandTrayInvokedMessageDataContract>, IEquatable<CommandTrayInvokedMessageDataContract>, IDeepCloneable<CommandTrayInvokedMessageDataContract> {
    private static readonly MessageParser<CommandTrayInvokedMessageDataContract> _parser = new MessageParser<CommandTrayInvokedMessageDataContract>(() => new CommandTrayInvokedMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MessageParser<CommandTrayInvokedMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MessageDescriptor Descriptor {
      // Looks the descriptor up by index in the MessageTypes list; the index has to match this
      // message's position there.
      get { return DataObjectsReflection.Descriptor.MessageTypes[250]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    MessageDescriptor IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CommandTrayInvokedMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CommandTrayInvokedMessageDataContract(CommandTrayInvokedMessageDataContract other) : this() {
      // With a single int as the whole state, this copy leaves the clone independent of the
      // original.
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CommandTrayInvokedMessageDataContract Clone() {
      return new CommandTrayInvokedMessageDataContract(this);
    }

    /// <summary>
    /// Field number 1 with varint encoding produces the tag value 8 that WriteTo and MergeFrom use.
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
      // A null or foreign-type argument ends up as null after 'as' and yields false.
      return Equals(other as CommandTrayInvokedMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(CommandTrayInvokedMessageDataContract other) {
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
      int hash = 1;
      // Skipping the default keeps the hash consistent with Equals: a zero field gives 1, the same
      // as an untouched instance.
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(CodedOutputStream output) {
      // Nothing is written for 0, so a message whose field is 0 encodes as an empty byte sequence.
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // Size is one tag byte plus the varint length, for example 1 + 1 = 2 for 100 and 1 + 10 =
        // 11 for any negative value.
        size += 1 + CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(CommandTrayInvokedMessageDataContract other) {
      if (other == null) {
        return;
      }
      // Zero in the source is treated as not set and leaves the current value alone.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(CodedInputStream input) {
      uint tag;
      // ReadTag yields 0 at end of input, which stops the loop; repeated tag 8 entries leave the
      // last one read.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognised tags are skipped and their contents discarded.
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
