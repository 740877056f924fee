/*
 * Carries a single integer, MessageIndex1, and reads and writes it in protobuf binary form as
 * field 1. The static Parser creates an empty instance and fills it through
 * MergeFrom(CodedInputStream). WriteTo and CalculateSize emit or measure the field only when it is
 * non-zero, so a message holding 0 encodes to zero bytes. Equality, hashing and MergeFrom(other)
 * likewise treat 0 as unset.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  public sealed class NetworkGameInitializationCompleteMessageDataContract : pb::IMessage<NetworkGameInitializationCompleteMessageDataContract> {
    private static readonly pb::MessageParser<NetworkGameInitializationCompleteMessageDataContract> _parser = new pb::MessageParser<NetworkGameInitializationCompleteMessageDataContract>(() => new NetworkGameInitializationCompleteMessageDataContract());
    /// <summary>
    /// Field 1 with the varint wire type makes tag 8, the value written by WriteTo and matched in
    /// MergeFrom(CodedInputStream).
    /// </summary>
    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<NetworkGameInitializationCompleteMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 282 must remain this type's position in the shared reflection descriptor's message
      // list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[282]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NetworkGameInitializationCompleteMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NetworkGameInitializationCompleteMessageDataContract(NetworkGameInitializationCompleteMessageDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NetworkGameInitializationCompleteMessageDataContract Clone() {
      return new NetworkGameInitializationCompleteMessageDataContract(this);
    }

    /// <summary>Obsolete</summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      // The only field is marked obsolete but is still serialized, compared and merged. Its
      // default of 0 means unset on the wire.
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as NetworkGameInitializationCompleteMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(NetworkGameInitializationCompleteMessageDataContract other) {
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
      // The hash is 1 when the index is 0 and otherwise 1 ^ value, so an index of 7 gives 6.
      int hash = 1;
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
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Costs one tag byte plus the varint. Values 1 to 127 cost 2 bytes in total and 128 costs 3.
      // Any negative value costs 11 because it is sign-extended to ten varint bytes.
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(NetworkGameInitializationCompleteMessageDataContract other) {
      if (other == null) {
        return;
      }
      // Copies only a non-zero index, so merging in a message that holds 0 leaves this one
      // unchanged.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads tags until ReadTag returns 0 at end of input. A repeated tag 8 keeps the last value,
      // and any other tag is skipped and not kept.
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
