/*
 * Carries the data sent when a player leaves a game and moves it to and from the protobuf binary
 * format. It works like the join message: fields start at "", 0 or false, and string setters
 * refuse null. WriteTo and CalculateSize emit only non-default fields, in field-number order. The
 * stream MergeFrom overwrites fields as their tags arrive. Field numbers here don't line up with
 * the join message: field 3 is DisconnectReason1 and field 7 is PlayerHandle1. Bytes must be
 * parsed with the parser of the message that wrote them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  public sealed class LeaveGameNetworkMessageDataContract : pb::IMessage<LeaveGameNetworkMessageDataContract> {
    /// <summary>
    /// The factory gives each ParseFrom call its own fresh default instance to merge into.
    /// </summary>
    private static readonly pb::MessageParser<LeaveGameNetworkMessageDataContract> _parser = new pb::MessageParser<LeaveGameNetworkMessageDataContract>(() => new LeaveGameNetworkMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<LeaveGameNetworkMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 263 in the shared file descriptor must be this message's place in
      // DataObjectsReflection, next to the join message at 262.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[263]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LeaveGameNetworkMessageDataContract() {
    }

    /// <summary>
    /// Copies all nine backing fields directly. Strings are immutable and the rest are value types,
    /// so the copy stands apart from its source.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LeaveGameNetworkMessageDataContract(LeaveGameNetworkMessageDataContract other) : this() {
      playFabID1_ = other.playFabID1_;
      playerSlot1_ = other.playerSlot1_;
      disconnectReason1_ = other.disconnectReason1_;
      destinationServerToken1_ = other.destinationServerToken1_;
      clientToken1_ = other.clientToken1_;
      messageID1_ = other.messageID1_;
      playerHandle1_ = other.playerHandle1_;
      reason1_ = other.reason1_;
      playerID1_ = other.playerID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LeaveGameNetworkMessageDataContract Clone() {
      // The returned copy Equals this message until either side is changed.
      return new LeaveGameNetworkMessageDataContract(this);
    }

    /// <summary>Field number for the "PlayFabID1" field.</summary>
    public const int PlayFabID1FieldNumber = 1;
    private string playFabID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public string PlayFabID1 {
      get { return playFabID1_; }
      set {
        // A null value throws ArgumentNullException. The field keeps "" as its unset state.
        playFabID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PlayerSlot1" field.</summary>
    public const int PlayerSlot1FieldNumber = 2;
    /// <summary>
    /// Marked obsolete, like the other fields numbered 1 through 6. Warning 0612 is disabled at the
    /// top, so this file can still read and write them.
    /// </summary>
    private int playerSlot1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public int PlayerSlot1 {
      get { return playerSlot1_; }
      set {
        playerSlot1_ = value;
      }
    }

    /// <summary>Field number for the "DisconnectReason1" field.</summary>
    public const int DisconnectReason1FieldNumber = 3;
    /// <summary>
    /// Field 3 here holds a reason text, while field 3 in the join message holds PlayerHandle1.
    /// Feeding one message's bytes to the other's parser would put a value in the wrong field
    /// without any error.
    /// </summary>
    private string disconnectReason1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public string DisconnectReason1 {
      get { return disconnectReason1_; }
      set {
        disconnectReason1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "DestinationServerToken1" field.</summary>
    public const int DestinationServerToken1FieldNumber = 4;
    private string destinationServerToken1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public string DestinationServerToken1 {
      get { return destinationServerToken1_; }
      set {
        destinationServerToken1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ClientToken1" field.</summary>
    public const int ClientToken1FieldNumber = 5;
    private string clientToken1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public string ClientToken1 {
      get { return clientToken1_; }
      set {
        clientToken1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MessageID1" field.</summary>
    public const int MessageID1FieldNumber = 6;
    /// <summary>
    /// A message ID of 0 is indistinguishable from a missing one, because 0 is never written.
    /// </summary>
    private uint messageID1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public uint MessageID1 {
      get { return messageID1_; }
      set {
        messageID1_ = value;
      }
    }

    /// <summary>Field number for the "PlayerHandle1" field.</summary>
    public const int PlayerHandle1FieldNumber = 7;
    /// <summary>
    /// Field 7 here is PlayerHandle1; in the join message, field 7 is SenderID1.
    /// </summary>
    private string playerHandle1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PlayerHandle1 {
      get { return playerHandle1_; }
      set {
        playerHandle1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Reason1" field.</summary>
    public const int Reason1FieldNumber = 8;
    /// <summary>
    /// Reason1 and DisconnectReason1 are separate fields, compared, hashed and sent independently.
    /// </summary>
    private string reason1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Reason1 {
      get { return reason1_; }
      set {
        reason1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PlayerID1" field.</summary>
    public const int PlayerID1FieldNumber = 9;
    private string playerID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PlayerID1 {
      get { return playerID1_; }
      set {
        playerID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // Objects of any other type become null through the as cast and compare unequal.
      return Equals(other as LeaveGameNetworkMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(LeaveGameNetworkMessageDataContract other) {
      // A null argument returns false, and the same instance returns true without checking fields.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Every field, obsolete or not, must match for two messages to be equal.
      if (PlayFabID1 != other.PlayFabID1) return false;
      if (PlayerSlot1 != other.PlayerSlot1) return false;
      if (DisconnectReason1 != other.DisconnectReason1) return false;
      if (DestinationServerToken1 != other.DestinationServerToken1) return false;
      if (ClientToken1 != other.ClientToken1) return false;
      if (MessageID1 != other.MessageID1) return false;
      if (PlayerHandle1 != other.PlayerHandle1) return false;
      if (Reason1 != other.Reason1) return false;
      if (PlayerID1 != other.PlayerID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XORs in the hashes of non-default fields only, so a message with every field unset hashes
      // to 1.
      int hash = 1;
      if (PlayFabID1.Length != 0) hash ^= PlayFabID1.GetHashCode();
      if (PlayerSlot1 != 0) hash ^= PlayerSlot1.GetHashCode();
      if (DisconnectReason1.Length != 0) hash ^= DisconnectReason1.GetHashCode();
      if (DestinationServerToken1.Length != 0) hash ^= DestinationServerToken1.GetHashCode();
      if (ClientToken1.Length != 0) hash ^= ClientToken1.GetHashCode();
      if (MessageID1 != 0) hash ^= MessageID1.GetHashCode();
      if (PlayerHandle1.Length != 0) hash ^= PlayerHandle1.GetHashCode();
      if (Reason1.Length != 0) hash ^= Reason1.GetHashCode();
      if (PlayerID1.Length != 0) hash ^= PlayerID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (PlayFabID1.Length != 0) {
        // Tag 10 = (1 << 3) | 2: field 1, length-delimited.
        output.WriteRawTag(10);
        output.WriteString(PlayFabID1);
      }
      if (PlayerSlot1 != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(PlayerSlot1);
      }
      if (DisconnectReason1.Length != 0) {
        // Tag 26 = (3 << 3) | 2, the same tag the join message uses for its PlayerHandle1.
        output.WriteRawTag(26);
        output.WriteString(DisconnectReason1);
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
      if (PlayerHandle1.Length != 0) {
        // Tag 58 = (7 << 3) | 2. The order of writes follows field numbers, not the order the
        // properties are declared in the class.
        output.WriteRawTag(58);
        output.WriteString(PlayerHandle1);
      }
      if (Reason1.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(Reason1);
      }
      if (PlayerID1.Length != 0) {
        // Tag 74 = (9 << 3) | 2, the highest tag this message writes.
        output.WriteRawTag(74);
        output.WriteString(PlayerID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Adds one tag byte per present field, because field numbers 1 through 9 all fit in one
      // byte, plus the value's encoded size. Worked example: a message with only Reason1 = "kick"
      // gives 1 + 1 + 4 = 6 bytes.
      int size = 0;
      if (PlayFabID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PlayFabID1);
      }
      if (PlayerSlot1 != 0) {
        // ComputeInt32Size counts ten bytes for a negative slot, matching what WriteInt32 emits.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PlayerSlot1);
      }
      if (DisconnectReason1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DisconnectReason1);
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
      if (PlayerHandle1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PlayerHandle1);
      }
      if (Reason1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Reason1);
      }
      if (PlayerID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PlayerID1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(LeaveGameNetworkMessageDataContract other) {
      // A null source is ignored.
      if (other == null) {
        return;
      }
      // Default values in the source never overwrite this message. A merge cannot reset a reason
      // or ID to empty or zero.
      if (other.PlayFabID1.Length != 0) {
        PlayFabID1 = other.PlayFabID1;
      }
      if (other.PlayerSlot1 != 0) {
        PlayerSlot1 = other.PlayerSlot1;
      }
      if (other.DisconnectReason1.Length != 0) {
        DisconnectReason1 = other.DisconnectReason1;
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
      if (other.PlayerHandle1.Length != 0) {
        PlayerHandle1 = other.PlayerHandle1;
      }
      if (other.Reason1.Length != 0) {
        Reason1 = other.Reason1;
      }
      if (other.PlayerID1.Length != 0) {
        PlayerID1 = other.PlayerID1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reading stops when ReadTag returns 0 at the end of the input. Repeated tags overwrite
      // earlier values.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognised tags are skipped and discarded, so fields added to the schema later are
            // lost when this message is parsed and written again.
            input.SkipLastField();
            break;
          case 10: {
            PlayFabID1 = input.ReadString();
            break;
          }
          case 16: {
            PlayerSlot1 = input.ReadInt32();
            break;
          }
          case 26: {
            // Case 26 fills DisconnectReason1 here, while the same tag fills PlayerHandle1 in the
            // join message's reader.
            DisconnectReason1 = input.ReadString();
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
            PlayerHandle1 = input.ReadString();
            break;
          }
          case 66: {
            Reason1 = input.ReadString();
            break;
          }
          case 74: {
            PlayerID1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
