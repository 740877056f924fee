/*
 * Carries one game command as protobuf fields: a nested EnumMember command, the requesting
 * player's slot, a string payload, two token strings, a numeric message ID and two ID strings. It
 * converts the command to and from the wire format, skipping fields at their default. The nested
 * command is a reference that may be null, and null marks it as absent in equality, hashing, size
 * and output. The copy constructor and Clone deep-copy that nested message. Both merge paths fold
 * incoming command data into an existing instance instead of replacing it, and the static Parser
 * fills fresh instances through MergeFrom(CodedInputStream).
 */
using System;
using Google.Protobuf;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {

public sealed class GameCommandNetworkMessageDataContract : IMessage<GameCommandNetworkMessageDataContract>, IEquatable<GameCommandNetworkMessageDataContract>, IDeepCloneable<GameCommandNetworkMessageDataContract> {
  /// <summary>Field number for the "CommandRequest1" field.</summary>
  public const int CommandRequest1FieldNumber = 1;
  /// <summary>
  /// Null means no command is set. Unlike the string fields, this one has no non-null default and
  /// no null check on assignment.
  /// </summary>
  private global::BattleTech.DataObjects.EnumMember commandRequest1_;

  /// <summary>Field number for the "PlayerRequestingSlot1" field.</summary>
  public const int PlayerRequestingSlot1FieldNumber = 2;
  private int playerRequestingSlot1_;

  /// <summary>Field number for the "Payload1" field.</summary>
  public const int Payload1FieldNumber = 3;
  /// <summary>
  /// Strings start empty so that the Length checks in hashing, sizing, writing and merging never
  /// meet null.
  /// </summary>
  private string payload1_ = "";

  /// <summary>Field number for the "DestinationServerToken1" field.</summary>
  public const int DestinationServerToken1FieldNumber = 4;
  private string destinationServerToken1_ = "";

  /// <summary>Field number for the "ClientToken1" field.</summary>
  public const int ClientToken1FieldNumber = 5;
  private string clientToken1_ = "";

  /// <summary>Field number for the "MessageID1" field.</summary>
  public const int MessageID1FieldNumber = 6;
  private uint messageID1_;

  /// <summary>Field number for the "SenderID1" field.</summary>
  public const int SenderID1FieldNumber = 7;
  private string senderID1_ = "";

  /// <summary>Field number for the "PlayerID1" field.</summary>
  public const int PlayerID1FieldNumber = 8;
  private string playerID1_ = "";

  private static readonly pb::MessageParser<GameCommandNetworkMessageDataContract> _parser = new pb::MessageParser<GameCommandNetworkMessageDataContract>(() => new GameCommandNetworkMessageDataContract());

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<GameCommandNetworkMessageDataContract> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // The schema is looked up by a fixed position in the descriptor list of DataObjectsReflection,
    // so it depends on that list keeping its order.
    get { return DataObjectsReflection.Descriptor.MessageTypes[260]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public GameCommandNetworkMessageDataContract() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public GameCommandNetworkMessageDataContract(GameCommandNetworkMessageDataContract other) : this() {
    // The nested command is cloned so the copy and the source never share it, and null stays null.
    // The string fields can share references because strings are immutable.
    CommandRequest1 = other.commandRequest1_ != null ? other.CommandRequest1.Clone() : null;
    playerRequestingSlot1_ = other.playerRequestingSlot1_;
    payload1_ = other.payload1_;
    destinationServerToken1_ = other.destinationServerToken1_;
    clientToken1_ = other.clientToken1_;
    messageID1_ = other.messageID1_;
    senderID1_ = other.senderID1_;
    playerID1_ = other.playerID1_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public GameCommandNetworkMessageDataContract Clone() {
    return new GameCommandNetworkMessageDataContract(this);
  }

  /// <summary>
  /// The setter accepts null, which drops the command from Equals, GetHashCode, WriteTo and
  /// CalculateSize.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.EnumMember CommandRequest1 {
    get { return commandRequest1_; }
    set {
      commandRequest1_ = value;
    }
  }

  /// <summary>
  /// Zero counts as unset and is never written, so on the wire slot 0 cannot be told apart from no
  /// slot.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int PlayerRequestingSlot1 {
    get { return playerRequestingSlot1_; }
    set {
      playerRequestingSlot1_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Payload1 {
    get { return payload1_; }
    set {
      payload1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string DestinationServerToken1 {
    get { return destinationServerToken1_; }
    set {
      destinationServerToken1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string ClientToken1 {
    get { return clientToken1_; }
    set {
      clientToken1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public uint MessageID1 {
    get { return messageID1_; }
    set {
      messageID1_ = value;
    }
  }

  /// <summary>
  /// Although marked Obsolete, this field is still written, read, compared, hashed and merged.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.ObsoleteAttribute]
  public string SenderID1 {
    get { return senderID1_; }
    set {
      senderID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string PlayerID1 {
    get { return playerID1_; }
    set {
      playerID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as GameCommandNetworkMessageDataContract);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(GameCommandNetworkMessageDataContract other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals treats two nulls as equal and one null as unequal, and otherwise calls
    // EnumMember's own Equals.
    if (!object.Equals(CommandRequest1, other.CommandRequest1)) return false;
    if (PlayerRequestingSlot1 != other.PlayerRequestingSlot1) return false;
    if (Payload1 != other.Payload1) return false;
    if (DestinationServerToken1 != other.DestinationServerToken1) return false;
    if (ClientToken1 != other.ClientToken1) return false;
    if (MessageID1 != other.MessageID1) return false;
    if (SenderID1 != other.SenderID1) return false;
    if (PlayerID1 != other.PlayerID1) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // The hash starts at 1 and XORs in only the fields that are set, with a null command
    // contributing nothing, so equal instances always hash alike.
    int hash = 1;
    if (commandRequest1_ != null) hash ^= CommandRequest1.GetHashCode();
    if (PlayerRequestingSlot1 != 0) hash ^= PlayerRequestingSlot1.GetHashCode();
    if (Payload1.Length != 0) hash ^= Payload1.GetHashCode();
    if (DestinationServerToken1.Length != 0) hash ^= DestinationServerToken1.GetHashCode();
    if (ClientToken1.Length != 0) hash ^= ClientToken1.GetHashCode();
    if (MessageID1 != 0) hash ^= MessageID1.GetHashCode();
    if (SenderID1.Length != 0) hash ^= SenderID1.GetHashCode();
    if (PlayerID1.Length != 0) hash ^= PlayerID1.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // The nested command is written as tag 10 ((1<<3)|2) followed by its length and bytes. An
    // empty but non-null command is still written, because the test is for null, not for content.
    if (commandRequest1_ != null) {
      output.WriteRawTag(10);
      output.WriteMessage(CommandRequest1);
    }
    if (PlayerRequestingSlot1 != 0) {
      // Int32 values are written as varints, and negative ones are sign-extended to the full
      // 64-bit width.
      output.WriteRawTag(16);
      output.WriteInt32(PlayerRequestingSlot1);
    }
    if (Payload1.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(Payload1);
    }
    if (DestinationServerToken1.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(DestinationServerToken1);
    }
    if (ClientToken1.Length != 0) {
      output.WriteRawTag(42);
      output.WriteString(ClientToken1);
    }
    if (MessageID1 != 0) {
      output.WriteRawTag(48);
      output.WriteUInt32(MessageID1);
    }
    if (SenderID1.Length != 0) {
      output.WriteRawTag(58);
      output.WriteString(SenderID1);
    }
    if (PlayerID1.Length != 0) {
      output.WriteRawTag(66);
      output.WriteString(PlayerID1);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (commandRequest1_ != null) {
      // ComputeMessageSize covers the nested message's length prefix and body. This must agree
      // with WriteTo, so both decide on the same null test.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(CommandRequest1);
    }
    if (PlayerRequestingSlot1 != 0) {
      // A slot of 5 adds 1 + 1 = 2 bytes, while a slot of -1 adds 1 + 10 = 11 bytes because of
      // sign extension.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(PlayerRequestingSlot1);
    }
    if (Payload1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Payload1);
    }
    if (DestinationServerToken1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(DestinationServerToken1);
    }
    if (ClientToken1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(ClientToken1);
    }
    if (MessageID1 != 0) {
      size += 1 + pb::CodedOutputStream.ComputeUInt32Size(MessageID1);
    }
    if (SenderID1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(SenderID1);
    }
    if (PlayerID1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(PlayerID1);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(GameCommandNetworkMessageDataContract other) {
    if (other == null) {
      return;
    }
    // The source command is merged into the target's own command, which is created only when
    // missing. Fields already set in the target's command and unset in the source's therefore
    // survive, and no reference to the source is kept.
    if (other.commandRequest1_ != null) {
      if (commandRequest1_ == null) {
        CommandRequest1 = new global::BattleTech.DataObjects.EnumMember();
      }
      CommandRequest1.MergeFrom(other.CommandRequest1);
    }
    // Scalars and strings overwrite only when non-default, so a merge cannot reset them to zero or
    // empty.
    if (other.PlayerRequestingSlot1 != 0) {
      PlayerRequestingSlot1 = other.PlayerRequestingSlot1;
    }
    if (other.Payload1.Length != 0) {
      Payload1 = other.Payload1;
    }
    if (other.DestinationServerToken1.Length != 0) {
      DestinationServerToken1 = other.DestinationServerToken1;
    }
    if (other.ClientToken1.Length != 0) {
      ClientToken1 = other.ClientToken1;
    }
    if (other.MessageID1 != 0) {
      MessageID1 = other.MessageID1;
    }
    if (other.SenderID1.Length != 0) {
      SenderID1 = other.SenderID1;
    }
    if (other.PlayerID1.Length != 0) {
      PlayerID1 = other.PlayerID1;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // The loop reads tags until ReadTag returns 0 at the end of input, and a repeated scalar or
    // string field keeps its last value.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Tags with no matching case are skipped and not kept, so they are gone if this object
          // is serialized again.
          input.SkipLastField();
          break;
        case 10: {
          // Repeated occurrences of field 1 are read into the same command object, so they merge
          // rather than replace, as protobuf requires for embedded messages.
          if (commandRequest1_ == null) {
            CommandRequest1 = new global::BattleTech.DataObjects.EnumMember();
          }
          input.ReadMessage(CommandRequest1);
          break;
        }
        case 16: {
          PlayerRequestingSlot1 = input.ReadInt32();
          break;
        }
        case 26: {
          Payload1 = input.ReadString();
          break;
        }
        case 34: {
          DestinationServerToken1 = input.ReadString();
          break;
        }
        case 42: {
          ClientToken1 = input.ReadString();
          break;
        }
        case 48: {
          MessageID1 = input.ReadUInt32();
          break;
        }
        case 58: {
          SenderID1 = input.ReadString();
          break;
        }
        case 66: {
          PlayerID1 = input.ReadString();
          break;
        }
      }
    }
  }
}

}
