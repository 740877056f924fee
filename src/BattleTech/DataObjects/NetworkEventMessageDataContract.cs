/*
 * Wraps one int32, MessageIndex1, as a Google.Protobuf message with a shared parser, a descriptor
 * lookup, copying, equality, hashing and the wire methods. Its field number, type and encoding
 * match CombatGameCreatedMessageDataContract exactly, and only the descriptor index differs. The
 * bytes alone therefore cannot tell the two apart, and the reader must choose the right Parser.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021
namespace BattleTech.DataObjects {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed partial class NetworkEventMessageDataContract : pb::IMessage<NetworkEventMessageDataContract> {
    private static readonly pb::MessageParser<NetworkEventMessageDataContract> _parser = new pb::MessageParser<NetworkEventMessageDataContract>(() => new NetworkEventMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<NetworkEventMessageDataContract> Parser { get { return _parser; } }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // The hard-coded index ties this type to one entry in the reflection descriptor's message
      // list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[531]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public NetworkEventMessageDataContract() {
      // The partial OnConstruction hook compiles away when it has no body, which leaves
      // messageIndex1_ at 0.
      OnConstruction();
    }

    partial void OnConstruction();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public NetworkEventMessageDataContract(NetworkEventMessageDataContract other) : this() {
      // A plain field copy makes the clone fully independent, since the only state is an int.
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public NetworkEventMessageDataContract Clone() {
      return new NetworkEventMessageDataContract(this);
    }

    /// <summary>Field number for the "MessageIndex1" field.</summary>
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
      return Equals(other as NetworkEventMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(NetworkEventMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Only the one field is compared, so any two instances with the same index are equal.
      if (MessageIndex1 != other.MessageIndex1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Zero leaves the hash at 1, and -1 gives 1 ^ -1 = -2, because an int hashes to its own
      // value.
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        // Tag 8 encodes field 1 with the varint wire type. A zero index is left out entirely.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // Values from 1 to 127 cost 1 + 1 = 2 bytes, and 200 costs 1 + 2 = 3, because varints hold
        // seven bits per byte.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(NetworkEventMessageDataContract other) {
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        // A zero in the other message is treated as unset and leaves the current index as it is.
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop runs until ReadTag reports the end of input with 0, and the last field 1 read
      // decides the value.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag other than 8 is skipped, including field 1 sent with a different wire type.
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
