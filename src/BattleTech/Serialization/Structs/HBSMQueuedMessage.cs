/*
 * Protobuf message with two fields: MessageType1, an int32 at field 1, and Message1, a NestedClass
 * at field 2. Instances are built by Parser or the constructors, compared by value, and read or
 * written in the standard wire format, where a field at its default (0 or null) is neither written
 * nor counted in the size. Merging copies only non-default fields, and a present Message1 is
 * merged into the existing nested message instead of replacing it.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.Serialization.Structs {

  #region Messages
  /// <summary>
  /// A message center message carried over the network: its MessageCenterMessageType and the
  /// message itself, serialized under its own contract.
  /// </summary>
  public sealed partial class HBSMQueuedMessage : pb::IMessage<HBSMQueuedMessage> {
    /// <summary>
    /// A single shared parser; it creates an empty instance and merges the input into it.
    /// </summary>
    private static readonly pb::MessageParser<HBSMQueuedMessage> _parser = new pb::MessageParser<HBSMQueuedMessage>(() => new HBSMQueuedMessage());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<HBSMQueuedMessage> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is taken by its position among the message types of the
      // DataObjectsReflection descriptor.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[8]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HBSMQueuedMessage() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HBSMQueuedMessage(HBSMQueuedMessage other) : this() {
      messageType1_ = other.messageType1_;
      // Message1 is deep-copied through Clone, so the copy shares no nested message with the
      // original.
      Message1 = other.message1_ != null ? other.Message1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HBSMQueuedMessage Clone() {
      return new HBSMQueuedMessage(this);
    }

    /// <summary>Field number for the "MessageType1" field.</summary>
    public const int MessageType1FieldNumber = 1;
    private int messageType1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageType1 {
      get { return messageType1_; }
      set {
        messageType1_ = value;
      }
    }

    /// <summary>Field number for the "Message1" field.</summary>
    public const int Message1FieldNumber = 2;
    private global::BattleTech.DataObjects.NestedClass message1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Message1 {
      get { return message1_; }
      set {
        message1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as HBSMQueuedMessage);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(HBSMQueuedMessage other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageType1 != other.MessageType1) return false;
      if (!object.Equals(Message1, other.Message1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Fields at their default add nothing to the hash, so an empty message hashes to 1.
      if (MessageType1 != 0) hash ^= MessageType1.GetHashCode();
      if (message1_ != null) hash ^= Message1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageType1 != 0) {
        // Tag 8 is field number 1 shifted left by three bits with wire type 0 (varint).
        output.WriteRawTag(8);
        output.WriteInt32(MessageType1);
      }
      if (message1_ != null) {
        // Tag 18 is field number 2 with wire type 2 (length-delimited), the form every nested
        // message uses.
        output.WriteRawTag(18);
        output.WriteMessage(Message1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageType1 != 0) {
        // One byte for the tag plus the varint; a negative int32 always takes ten bytes because it
        // is sign-extended to 64 bits.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageType1);
      }
      if (message1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Message1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(HBSMQueuedMessage other) {
      if (other == null) {
        return;
      }
      // A 0 in the other message cannot be told apart from absence, so it never overwrites a value
      // that is set.
      if (other.MessageType1 != 0) {
        MessageType1 = other.MessageType1;
      }
      if (other.message1_ != null) {
        if (message1_ == null) {
          message1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        // The nested message merges field by field into the existing one, which is created first
        // when missing.
        Message1.MergeFrom(other.Message1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown fields are skipped and not kept, so they are lost if this message is written
            // out again.
            input.SkipLastField();
            break;
          case 8: {
            MessageType1 = input.ReadInt32();
            break;
          }
          case 18: {
            if (message1_ == null) {
              message1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            // A repeated field 2 merges into the same nested message instead of replacing it.
            input.ReadMessage(message1_);
            break;
          }
        }
      }
    }

  }
  #endregion

}

#endregion Designer generated code
