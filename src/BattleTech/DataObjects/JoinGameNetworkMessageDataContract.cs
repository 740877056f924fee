/*
 * Holds the data sent when joining a game and converts it to and from the protobuf binary format.
 * Each value lives in a private field that starts at an empty string, zero or false. String
 * setters reject null, so the Length checks used throughout never meet null. WriteTo and
 * CalculateSize both skip fields at their default and must agree field by field, so the size
 * computed in advance matches the bytes written. The stream MergeFrom reads tags until the input
 * ends. The message-to-message MergeFrom copies only values that differ from their defaults.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  public sealed class JoinGameNetworkMessageDataContract : pb::IMessage<JoinGameNetworkMessageDataContract> {
    /// <summary>
    /// Shared across threads and calls; its factory lambda makes a fresh default instance for every
    /// parse, so one parsed message never carries values left over from another.
    /// </summary>
    private static readonly pb::MessageParser<JoinGameNetworkMessageDataContract> _parser = new pb::MessageParser<JoinGameNetworkMessageDataContract>(() => new JoinGameNetworkMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<JoinGameNetworkMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Finds this message's descriptor by its position in the DataObjectsReflection file
      // descriptor's MessageTypes list. The index has to match where this message sits in that
      // file, or reflection and JSON output would describe a different message type.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[262]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // The interface member forwards to the static descriptor, so code holding only an IMessage
      // sees the same schema object.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public JoinGameNetworkMessageDataContract() {
    }

    /// <summary>
    /// Copies the backing fields directly and skips the null-checking setters, since the source
    /// already passed them. All fields are strings or value types, and strings are immutable, so
    /// later changes to the clone never reach the source.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public JoinGameNetworkMessageDataContract(JoinGameNetworkMessageDataContract other) : this() {
      playFabID1_ = other.playFabID1_;
      playerSlot1_ = other.playerSlot1_;
      playerHandle1_ = other.playerHandle1_;
      destinationServerToken1_ = other.destinationServerToken1_;
      clientToken1_ = other.clientToken1_;
      messageID1_ = other.messageID1_;
      senderID1_ = other.senderID1_;
      playerID1_ = other.playerID1_;
      password1_ = other.password1_;
      heraldryDefJson1_ = other.heraldryDefJson1_;
      isHost1_ = other.isHost1_;
      mPUnlockJson1_ = other.mPUnlockJson1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public JoinGameNetworkMessageDataContract Clone() {
      // Clone goes through the copy constructor, so the result Equals the source but is a separate
      // object.
      return new JoinGameNetworkMessageDataContract(this);
    }

    /// <summary>Field number for the "PlayFabID1" field.</summary>
    public const int PlayFabID1FieldNumber = 1;
    /// <summary>
    /// Empty string, not null, is the unset state. It is what WriteTo and the merges test with
    /// Length != 0.
    /// </summary>
    private string playFabID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public string PlayFabID1 {
      get { return playFabID1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null. To clear the field, assign ""
        // instead.
        playFabID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PlayerSlot1" field.</summary>
    public const int PlayerSlot1FieldNumber = 2;
    /// <summary>
    /// Zero means unset. Slot 0 is never written and never overwrites another value in
    /// MergeFrom(other), so a receiver can't tell slot 0 from a missing slot.
    /// </summary>
    private int playerSlot1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PlayerSlot1 {
      get { return playerSlot1_; }
      set {
        playerSlot1_ = value;
      }
    }

    /// <summary>Field number for the "PlayerHandle1" field.</summary>
    public const int PlayerHandle1FieldNumber = 3;
    private string playerHandle1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PlayerHandle1 {
      get { return playerHandle1_; }
      set {
        playerHandle1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "DestinationServerToken1" field.</summary>
    public const int DestinationServerToken1FieldNumber = 4;
    private string destinationServerToken1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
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
    public string ClientToken1 {
      get { return clientToken1_; }
      set {
        clientToken1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MessageID1" field.</summary>
    public const int MessageID1FieldNumber = 6;
    /// <summary>
    /// Unsigned, so it is written with WriteUInt32 as a plain varint. A value of 0 is treated as
    /// absent.
    /// </summary>
    private uint messageID1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint MessageID1 {
      get { return messageID1_; }
      set {
        messageID1_ = value;
      }
    }

    /// <summary>Field number for the "SenderID1" field.</summary>
    public const int SenderID1FieldNumber = 7;
    private string senderID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public string SenderID1 {
      get { return senderID1_; }
      set {
        senderID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PlayerID1" field.</summary>
    public const int PlayerID1FieldNumber = 8;
    private string playerID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PlayerID1 {
      get { return playerID1_; }
      set {
        playerID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Password1" field.</summary>
    public const int Password1FieldNumber = 9;
    private string password1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public string Password1 {
      get { return password1_; }
      set {
        password1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "HeraldryDefJson1" field.</summary>
    public const int HeraldryDefJson1FieldNumber = 10;
    private string heraldryDefJson1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string HeraldryDefJson1 {
      get { return heraldryDefJson1_; }
      set {
        heraldryDefJson1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "IsHost1" field.</summary>
    public const int IsHost1FieldNumber = 11;
    /// <summary>
    /// False means unset. Only true is ever put on the wire.
    /// </summary>
    private bool isHost1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsHost1 {
      get { return isHost1_; }
      set {
        isHost1_ = value;
      }
    }

    /// <summary>Field number for the "MPUnlockJson1" field.</summary>
    public const int MPUnlockJson1FieldNumber = 12;
    /// <summary>
    /// Field 12 is the highest field number here, and it still fits a one-byte tag.
    /// </summary>
    private string mPUnlockJson1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MPUnlockJson1 {
      get { return mPUnlockJson1_; }
      set {
        mPUnlockJson1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast turns any non-matching type into null, and the typed overload then returns
      // false.
      return Equals(other as JoinGameNetworkMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(JoinGameNetworkMessageDataContract other) {
      // Null is never equal. The same reference short-circuits to true before any field is
      // compared.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares every field, including the obsolete ones, with string value equality. The first
      // mismatch returns false.
      if (PlayFabID1 != other.PlayFabID1) return false;
      if (PlayerSlot1 != other.PlayerSlot1) return false;
      if (PlayerHandle1 != other.PlayerHandle1) return false;
      if (DestinationServerToken1 != other.DestinationServerToken1) return false;
      if (ClientToken1 != other.ClientToken1) return false;
      if (MessageID1 != other.MessageID1) return false;
      if (SenderID1 != other.SenderID1) return false;
      if (PlayerID1 != other.PlayerID1) return false;
      if (Password1 != other.Password1) return false;
      if (HeraldryDefJson1 != other.HeraldryDefJson1) return false;
      if (IsHost1 != other.IsHost1) return false;
      if (MPUnlockJson1 != other.MPUnlockJson1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field, so equal messages always hash
      // alike. Worked example: a message whose only set field is IsHost1 = true gives 1 ^
      // true.GetHashCode() = 1 ^ 1 = 0, the same as a message that somehow hashed its fields to
      // cancel out. Collisions like this are allowed, because Equals settles them.
      int hash = 1;
      if (PlayFabID1.Length != 0) hash ^= PlayFabID1.GetHashCode();
      if (PlayerSlot1 != 0) hash ^= PlayerSlot1.GetHashCode();
      if (PlayerHandle1.Length != 0) hash ^= PlayerHandle1.GetHashCode();
      if (DestinationServerToken1.Length != 0) hash ^= DestinationServerToken1.GetHashCode();
      if (ClientToken1.Length != 0) hash ^= ClientToken1.GetHashCode();
      if (MessageID1 != 0) hash ^= MessageID1.GetHashCode();
      if (SenderID1.Length != 0) hash ^= SenderID1.GetHashCode();
      if (PlayerID1.Length != 0) hash ^= PlayerID1.GetHashCode();
      if (Password1.Length != 0) hash ^= Password1.GetHashCode();
      if (HeraldryDefJson1.Length != 0) hash ^= HeraldryDefJson1.GetHashCode();
      if (IsHost1 != false) hash ^= IsHost1.GetHashCode();
      if (MPUnlockJson1.Length != 0) hash ^= MPUnlockJson1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON through the protobuf JsonFormatter. It is meant for logs and
      // debugging, not for sending.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each raw tag is the field number shifted left three bits, OR'd with the wire type.
      // PlayFabID1 is field 1 with length-delimited type 2, so (1 << 3) | 2 = 10.
      if (PlayFabID1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(PlayFabID1);
      }
      if (PlayerSlot1 != 0) {
        // 16 = (2 << 3) | 0, the varint wire type. A negative PlayerSlot1 is sign-extended and
        // takes ten bytes.
        output.WriteRawTag(16);
        output.WriteInt32(PlayerSlot1);
      }
      if (PlayerHandle1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(PlayerHandle1);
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
        // 48 = (6 << 3) | 0, a varint carrying the unsigned message ID.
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
      if (Password1.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(Password1);
      }
      if (HeraldryDefJson1.Length != 0) {
        output.WriteRawTag(82);
        output.WriteString(HeraldryDefJson1);
      }
      if (IsHost1 != false) {
        // 88 = (11 << 3) | 0. The bool is sent as a one-byte varint of 1.
        output.WriteRawTag(88);
        output.WriteBool(IsHost1);
      }
      if (MPUnlockJson1.Length != 0) {
        // 98 = (12 << 3) | 2, length-delimited like every other string field.
        output.WriteRawTag(98);
        output.WriteString(MPUnlockJson1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each present field costs one tag byte, because every field number is below 16, plus its
      // encoded value. Strings add a varint length before their UTF-8 bytes. For example,
      // PlayerHandle1 = "abc" adds 1 + 1 + 3 = 5.
      int size = 0;
      if (PlayFabID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PlayFabID1);
      }
      if (PlayerSlot1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PlayerSlot1);
      }
      if (PlayerHandle1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PlayerHandle1);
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
      if (Password1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Password1);
      }
      if (HeraldryDefJson1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(HeraldryDefJson1);
      }
      if (IsHost1 != false) {
        // A true bool always encodes as one byte, so the size is a fixed tag byte plus value byte.
        size += 1 + 1;
      }
      if (MPUnlockJson1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MPUnlockJson1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(JoinGameNetworkMessageDataContract other) {
      // Merging from null leaves this message unchanged rather than throwing.
      if (other == null) {
        return;
      }
      // Only non-default values are copied, so a merge can set or replace fields but can never
      // clear one back to "", 0 or false.
      if (other.PlayFabID1.Length != 0) {
        PlayFabID1 = other.PlayFabID1;
      }
      if (other.PlayerSlot1 != 0) {
        PlayerSlot1 = other.PlayerSlot1;
      }
      if (other.PlayerHandle1.Length != 0) {
        PlayerHandle1 = other.PlayerHandle1;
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
      if (other.Password1.Length != 0) {
        Password1 = other.Password1;
      }
      if (other.HeraldryDefJson1.Length != 0) {
        HeraldryDefJson1 = other.HeraldryDefJson1;
      }
      if (other.IsHost1 != false) {
        IsHost1 = other.IsHost1;
      }
      if (other.MPUnlockJson1.Length != 0) {
        MPUnlockJson1 = other.MPUnlockJson1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. A field that appears twice
      // is simply overwritten, so the last value wins.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed is skipped and dropped, including a known field number sent with
            // an unexpected wire type, since that changes the tag value. Unknown data is not kept
            // for re-sending.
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
            PlayerHandle1 = input.ReadString();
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
          case 74: {
            Password1 = input.ReadString();
            break;
          }
          case 82: {
            HeraldryDefJson1 = input.ReadString();
            break;
          }
          case 88: {
            // ReadBool accepts any non-zero varint as true.
            IsHost1 = input.ReadBool();
            break;
          }
          case 98: {
            MPUnlockJson1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
