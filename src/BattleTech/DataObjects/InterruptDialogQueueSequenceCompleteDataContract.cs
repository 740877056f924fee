/*
 * Holds one int32 value, field number 1, as a protobuf message and provides the copy, equality,
 * hashing, sizing, writing and reading members that Google.Protobuf calls through IMessage.
 * CalculateSize and WriteTo skip the value when it is 0, so a default instance encodes to zero
 * bytes and parses back equal to a fresh one. Parsing goes through the static Parser, which
 * creates an empty instance and fills it with MergeFrom(CodedInputStream).
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  public sealed class InterruptDialogQueueSequenceCompleteDataContract : pb::IMessage<InterruptDialogQueueSequenceCompleteDataContract> {
    /// <summary>
    /// One parser is shared by all callers; its factory supplies the empty instance that each parse
    /// fills.
    /// </summary>
    private static readonly pb::MessageParser<InterruptDialogQueueSequenceCompleteDataContract> _parser = new pb::MessageParser<InterruptDialogQueueSequenceCompleteDataContract>(() => new InterruptDialogQueueSequenceCompleteDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<InterruptDialogQueueSequenceCompleteDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by position in the reflection class's message type
      // list. If the position does not match this type, reflection and JSON formatting get a
      // descriptor for a different message.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[697]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public InterruptDialogQueueSequenceCompleteDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public InterruptDialogQueueSequenceCompleteDataContract(InterruptDialogQueueSequenceCompleteDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public InterruptDialogQueueSequenceCompleteDataContract Clone() {
      return new InterruptDialogQueueSequenceCompleteDataContract(this);
    }

    /// <summary>Field number for the "message_index_1" field.</summary>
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
      return Equals(other as InterruptDialogQueueSequenceCompleteDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(InterruptDialogQueueSequenceCompleteDataContract other) {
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
      int hash = 1;
      // Starts at 1 and XORs in the value only when it is not 0, so a default instance always
      // hashes to 1. Equal instances always hash alike.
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
        // Tag 8 is (1 << 3) | 0, which means field 1 with varint wire type. CalculateSize counts
        // this tag as one byte.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // One tag byte plus the varint length. A value of 300 takes 2 varint bytes, so the size is
        // 3. A negative value is sign-extended to 10 bytes, so -1 gives 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(InterruptDialogQueueSequenceCompleteDataContract other) {
      if (other == null) {
        return;
      }
      // Only a nonzero value overwrites, so merging can never reset MessageIndex1 back to 0.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. Any other tag, including
      // field 1 with an unexpected wire type, is skipped and dropped. If field 1 appears twice,
      // the last value wins.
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

  #endregion

}

#endregion Designer generated code
