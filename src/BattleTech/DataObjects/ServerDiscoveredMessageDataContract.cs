/*
 * Serializes and parses one integer index as a protobuf message. Incoming bytes go through Parser,
 * which makes an empty instance and calls MergeFrom(CodedInputStream) on it. Outgoing bytes come
 * from CalculateSize and WriteTo, which omit the index when it is 0. An instance with a zero index
 * therefore encodes as an empty byte sequence.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace BattleTech.DataObjects {

  public sealed class ServerDiscoveredMessageDataContract : pb::IMessage<ServerDiscoveredMessageDataContract> {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ServerDiscoveredMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor comes from position 206 of the DataObjectsReflection message list, which
      // has to match that list's order.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[206]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ServerDiscoveredMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ServerDiscoveredMessageDataContract(ServerDiscoveredMessageDataContract other) : this() {
      // Copying the one backing field is the whole copy, and Clone relies on it. A new field would
      // need a line here.
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ServerDiscoveredMessageDataContract Clone() {
      return new ServerDiscoveredMessageDataContract(this);
    }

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
      return Equals(other as ServerDiscoveredMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ServerDiscoveredMessageDataContract other) {
      // Any object that is not this type reaches here as null through the as cast in
      // Equals(object), so it compares unequal.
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
      // The hash is 1 for a zero index and 1 XOR the index's hash otherwise, which stays
      // consistent with Equals.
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
        // Tag 8 marks field 1 with varint wire type, and WriteInt32 then writes the index as a
        // varint.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // The 1 is the tag byte. For example, index 127 gives 1 + 1 = 2 bytes, index 128 needs a
        // second varint byte and gives 3, and a negative index costs 1 + 10.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ServerDiscoveredMessageDataContract other) {
      // Merging from null does nothing. A source whose index is 0 also leaves this index
      // unchanged.
      if (other == null) {
        return;
      }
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
            // Any tag other than 8 is skipped, so extra fields in the input do not stop the parse.
            input.SkipLastField();
            break;
          case 8: {
            // If tag 8 repeats, each read overwrites the index, so the last one wins.
            MessageIndex1 = input.ReadInt32();
            break;
          }
        }
      }
    }

    /// <summary>
    /// Parser uses this factory to create the empty instance that the input is merged into.
    /// </summary>
    private static readonly pb::MessageParser<ServerDiscoveredMessageDataContract> _parser = new pb::MessageParser<ServerDiscoveredMessageDataContract>(() => new ServerDiscoveredMessageDataContract());
  }

}

#endregion Designer generated code
