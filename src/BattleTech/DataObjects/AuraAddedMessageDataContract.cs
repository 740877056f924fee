/*
 * Holds a single int32, MessageIndex1, as a protobuf message that can be cloned, compared by
 * value, sized, written to and read from a coded stream. Parsing through the shared Parser creates
 * an empty instance and runs the stream MergeFrom on it, while WriteTo and CalculateSize walk the
 * same field under the same rule. Zero stands for unset everywhere: it is not written, not copied
 * by the instance merge and not mixed into the hash.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  /// <summary>
  /// AuraAddedMessageDataContract
  /// </summary>
  public sealed class AuraAddedMessageDataContract : pb::IMessage<AuraAddedMessageDataContract> {
    /// <summary>
    /// Static and read-only, so one parser serves every caller; its factory yields a new empty
    /// instance for each parse.
    /// </summary>
    private static readonly pb::MessageParser<AuraAddedMessageDataContract> _parser = new pb::MessageParser<AuraAddedMessageDataContract>(() => new AuraAddedMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AuraAddedMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[665]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AuraAddedMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AuraAddedMessageDataContract(AuraAddedMessageDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AuraAddedMessageDataContract Clone() {
      return new AuraAddedMessageDataContract(this);
    }

    /// <summary>Field number for the "messageIndex1" field.</summary>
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
      return Equals(other as AuraAddedMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AuraAddedMessageDataContract other) {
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
      // Only a nonzero value is XORed in, so any two equal instances hash alike and a default
      // instance hashes to 1.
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
        // Tag 8 encodes field number 1 with wire type 0 (varint): 1 shifted left three bits, plus
        // 0.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // Tag byte plus varint length: 5 gives 1 + 1 = 2 bytes, 300 gives 1 + 2 = 3, and a
        // negative value, sign-extended to 64 bits, gives 1 + 10 = 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AuraAddedMessageDataContract other) {
      if (other == null) {
        return;
      }
      // A zero in the source reads as absent, so this merge cannot reset the field to zero.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognized tags are skipped and not kept, so they vanish if the message is written
            // again; the loop ends when ReadTag returns 0 at end of input.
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

#endregion Designer generated code
