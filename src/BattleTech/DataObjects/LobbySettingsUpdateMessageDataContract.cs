/*
 * Serializes three Protocol Buffers message types with the Google.Protobuf runtime: a one-integer
 * lobby settings update, an eight-field disconnect record, and a lobby settings record that mixes
 * scalars with three nested messages. Each class keeps its values in private fields behind
 * properties. WriteTo and CalculateSize walk those fields in the same order and skip any field
 * left at its default, so the two must stay in step. Parsing goes through the static Parser, which
 * creates a fresh instance and fills it through MergeFrom(CodedInputStream) by matching the tags
 * that WriteTo emits. Each Descriptor is looked up by index in the shared DataObjectsReflection
 * descriptor.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
namespace BattleTech.DataObjects {

  /// <summary>
  /// Carries a single int32 field, number 1. An instance whose MessageIndex1 is 0 serializes to
  /// zero bytes, so on the wire a zero index and an empty message cannot be told apart.
  /// </summary>
  public sealed class LobbySettingsUpdateMessageDataContract : pb::IMessage<LobbySettingsUpdateMessageDataContract> {
    /// <summary>
    /// The factory builds a new instance for every parse, and the library then fills it through
    /// MergeFrom(CodedInputStream), so two parsed messages never share state.
    /// </summary>
    private static readonly pb::MessageParser<LobbySettingsUpdateMessageDataContract> _parser = new pb::MessageParser<LobbySettingsUpdateMessageDataContract>(() => new LobbySettingsUpdateMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<LobbySettingsUpdateMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The index must match this message's position in the DataObjectsReflection message list;
      // the two classes below use the next two positions, 315 and 316.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[314]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LobbySettingsUpdateMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LobbySettingsUpdateMessageDataContract(LobbySettingsUpdateMessageDataContract other) : this() {
      // The only field is an int copied by value, so the clone is fully independent of the source.
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LobbySettingsUpdateMessageDataContract Clone() {
      return new LobbySettingsUpdateMessageDataContract(this);
    }

    /// <summary>Field number for the "MessageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    /// <summary>
    /// Zero is both the default and the "not sent" value, so every method below treats 0 as absent.
    /// </summary>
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
      return Equals(other as LobbySettingsUpdateMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(LobbySettingsUpdateMessageDataContract other) {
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
      // The hash starts at 1 and XORs in only non-default fields, so every instance holding 0
      // hashes to 1. This keeps the hash consistent with Equals.
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 8 is field 1 shifted left three bits with wire type 0 (varint). The field is written
      // only when it is non-zero.
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // The result must equal the bytes WriteTo produces: one tag byte plus the varint. For
        // example, 300 takes 2 varint bytes, giving 3. A negative int32 is sign-extended to a
        // 10-byte varint, giving 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(LobbySettingsUpdateMessageDataContract other) {
      if (other == null) {
        return;
      }
      // Only a non-zero index is copied, so merging in an instance whose index is 0 never clears a
      // value this instance already holds.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the enclosing length limit, which ends the
      // loop. If field 1 appears more than once, the last value read wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Skips unknown tags, including field 1 sent with the wrong wire type (for example tag
            // 10). They are dropped, because this class keeps no unknown-field set to write them
            // back out.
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

  /// <summary>
  /// Holds eight fields, all marked Obsolete. The methods below still copy, compare, hash,
  /// serialize and parse every one of them.
  /// </summary>
  public sealed class DisconnectNetworkMessageDataContract : pb::IMessage<DisconnectNetworkMessageDataContract> {
    private static readonly pb::MessageParser<DisconnectNetworkMessageDataContract> _parser = new pb::MessageParser<DisconnectNetworkMessageDataContract>(() => new DisconnectNetworkMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DisconnectNetworkMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[315]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DisconnectNetworkMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DisconnectNetworkMessageDataContract(DisconnectNetworkMessageDataContract other) : this() {
      // Strings are immutable and the other fields are value types, so copying references and
      // values gives a clone that no change to the source can reach.
      playFabID1_ = other.playFabID1_;
      playerSlot1_ = other.playerSlot1_;
      disconnectReason1_ = other.disconnectReason1_;
      destinationServerToken1_ = other.destinationServerToken1_;
      clientToken1_ = other.clientToken1_;
      messageID1_ = other.messageID1_;
      senderID1_ = other.senderID1_;
      playerID1_ = other.playerID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DisconnectNetworkMessageDataContract Clone() {
      return new DisconnectNetworkMessageDataContract(this);
    }

    /// <summary>Field number for the "PlayFabID1" field.</summary>
    public const int PlayFabID1FieldNumber = 1;
    /// <summary>
    /// The string fields start as "" rather than null, and the setter passes values through
    /// CheckNotNull, which throws ArgumentNullException on null. That is why the Length checks
    /// throughout the class never meet a null.
    /// </summary>
    private string playFabID1_ = "";
    [global::System.ObsoleteAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PlayFabID1 {
      get { return playFabID1_; }
      set {
        playFabID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PlayerSlot1" field.</summary>
    public const int PlayerSlot1FieldNumber = 2;
    private int playerSlot1_;
    [global::System.ObsoleteAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PlayerSlot1 {
      get { return playerSlot1_; }
      set {
        playerSlot1_ = value;
      }
    }

    /// <summary>Field number for the "DisconnectReason1" field.</summary>
    public const int DisconnectReason1FieldNumber = 3;
    private string disconnectReason1_ = "";
    [global::System.ObsoleteAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DisconnectReason1 {
      get { return disconnectReason1_; }
      set {
        disconnectReason1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "DestinationServerToken1" field.</summary>
    public const int DestinationServerToken1FieldNumber = 4;
    private string destinationServerToken1_ = "";
    [global::System.ObsoleteAttribute()]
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
    [global::System.ObsoleteAttribute()]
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
    /// The uint is written as an unsigned varint, so it never takes the 10-byte form of a negative
    /// int32; the largest value needs 5 bytes.
    /// </summary>
    private uint messageID1_;
    [global::System.ObsoleteAttribute()]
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
    [global::System.ObsoleteAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SenderID1 {
      get { return senderID1_; }
      set {
        senderID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PlayerID1" field.</summary>
    public const int PlayerID1FieldNumber = 8;
    private string playerID1_ = "";
    [global::System.ObsoleteAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PlayerID1 {
      get { return playerID1_; }
      set {
        playerID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as DisconnectNetworkMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(DisconnectNetworkMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String != compares ordinally and is case-sensitive, so IDs that differ only in letter case
      // make the messages unequal.
      if (PlayFabID1 != other.PlayFabID1) return false;
      if (PlayerSlot1 != other.PlayerSlot1) return false;
      if (DisconnectReason1 != other.DisconnectReason1) return false;
      if (DestinationServerToken1 != other.DestinationServerToken1) return false;
      if (ClientToken1 != other.ClientToken1) return false;
      if (MessageID1 != other.MessageID1) return false;
      if (SenderID1 != other.SenderID1) return false;
      if (PlayerID1 != other.PlayerID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Because each non-empty field is XORed in independently, equal strings in two fields cancel
      // out. For example, if SenderID1 and PlayerID1 hold the same text, the two contributions XOR
      // to zero.
      if (PlayFabID1.Length != 0) hash ^= PlayFabID1.GetHashCode();
      if (PlayerSlot1 != 0) hash ^= PlayerSlot1.GetHashCode();
      if (DisconnectReason1.Length != 0) hash ^= DisconnectReason1.GetHashCode();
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
      // Fields are written in field-number order. Each tag is the field number shifted left three
      // bits, ORed with the wire type: 10 is field 1 with type 2 (length-delimited), 16 is field 2
      // with type 0 (varint), and so on up to 66 for field 8.
      if (PlayFabID1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(PlayFabID1);
      }
      if (PlayerSlot1 != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(PlayerSlot1);
      }
      if (DisconnectReason1.Length != 0) {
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
      if (PlayFabID1.Length != 0) {
        // ComputeStringSize counts the length prefix plus the UTF-8 bytes. For example, "abc"
        // gives 1 + 3 = 4, and with the tag byte the field adds 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PlayFabID1);
      }
      if (PlayerSlot1 != 0) {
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
      if (SenderID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SenderID1);
      }
      if (PlayerID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PlayerID1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(DisconnectNetworkMessageDataContract other) {
      // Merging from null leaves this instance unchanged.
      if (other == null) {
        return;
      }
      // Empty strings and zeros in the source are skipped, so a merge can fill or overwrite fields
      // but never clear them back to their defaults.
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
      // Each case matches a tag WriteTo emits. A field that appears more than once keeps the last
      // value read; any other tag falls to the default branch and is skipped.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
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

  public sealed partial class MultiplayerLobbySettingsDataContract : pb::IMessage<MultiplayerLobbySettingsDataContract> {
    /// <summary>
    /// The parser builds an instance whose nested messages stay null until their tags are read.
    /// </summary>
    private static readonly pb::MessageParser<MultiplayerLobbySettingsDataContract> _parser = new pb::MessageParser<MultiplayerLobbySettingsDataContract>(() => new MultiplayerLobbySettingsDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MultiplayerLobbySettingsDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[316]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MultiplayerLobbySettingsDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MultiplayerLobbySettingsDataContract(MultiplayerLobbySettingsDataContract other) : this() {
      phaseLength1_ = other.phaseLength1_;
      // Nested messages are cloned through their own Clone, so the copy never shares a mutable
      // sub-object with the source. The scalar and string fields are copied directly.
      MaxLanceSize1 = other.maxLanceSize1_ != null ? other.MaxLanceSize1.Clone() : null;
      lobbyName1_ = other.lobbyName1_;
      lobbyPasswordHash1_ = other.lobbyPasswordHash1_;
      turnLimit1_ = other.turnLimit1_;
      requireFullLance1_ = other.requireFullLance1_;
      stockMechsOnly1_ = other.stockMechsOnly1_;
      Map1 = other.map1_ != null ? other.Map1.Clone() : null;
      mood1_ = other.mood1_;
      Mood2 = other.mood2_ != null ? other.Mood2.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MultiplayerLobbySettingsDataContract Clone() {
      return new MultiplayerLobbySettingsDataContract(this);
    }

    /// <summary>Field number for the "PhaseLength1" field.</summary>
    public const int PhaseLength1FieldNumber = 1;
    private int phaseLength1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PhaseLength1 {
      get { return phaseLength1_; }
      set {
        phaseLength1_ = value;
      }
    }

    /// <summary>Field number for the "MaxLanceSize1" field.</summary>
    public const int MaxLanceSize1FieldNumber = 2;
    /// <summary>
    /// Null means absent, and then nothing is written for field 2. The setter stores the given
    /// reference as is, with no null check or copy, so the caller and this instance share that
    /// object.
    /// </summary>
    private global::BattleTech.DataObjects.MultiplayerLobbySettingsDataContract.Types.MaxLanceSize1DataContract maxLanceSize1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.MultiplayerLobbySettingsDataContract.Types.MaxLanceSize1DataContract MaxLanceSize1 {
      get { return maxLanceSize1_; }
      set {
        maxLanceSize1_ = value;
      }
    }

    /// <summary>Field number for the "LobbyName1" field.</summary>
    public const int LobbyName1FieldNumber = 3;
    private string lobbyName1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string LobbyName1 {
      get { return lobbyName1_; }
      set {
        lobbyName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "LobbyPasswordHash1" field.</summary>
    public const int LobbyPasswordHash1FieldNumber = 4;
    /// <summary>
    /// The value is stored and sent exactly as given; this class neither transforms nor checks it
    /// beyond rejecting null.
    /// </summary>
    private string lobbyPasswordHash1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string LobbyPasswordHash1 {
      get { return lobbyPasswordHash1_; }
      set {
        lobbyPasswordHash1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "TurnLimit1" field.</summary>
    public const int TurnLimit1FieldNumber = 5;
    private int turnLimit1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TurnLimit1 {
      get { return turnLimit1_; }
      set {
        turnLimit1_ = value;
      }
    }

    /// <summary>Field number for the "RequireFullLance1" field.</summary>
    public const int RequireFullLance1FieldNumber = 6;
    /// <summary>
    /// Booleans are written only when true, so false and "not sent" cannot be told apart.
    /// </summary>
    private bool requireFullLance1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool RequireFullLance1 {
      get { return requireFullLance1_; }
      set {
        requireFullLance1_ = value;
      }
    }

    /// <summary>Field number for the "StockMechsOnly1" field.</summary>
    public const int StockMechsOnly1FieldNumber = 7;
    private bool stockMechsOnly1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool StockMechsOnly1 {
      get { return stockMechsOnly1_; }
      set {
        stockMechsOnly1_ = value;
      }
    }

    /// <summary>Field number for the "Map1" field.</summary>
    public const int Map1FieldNumber = 8;
    private global::BattleTech.DataObjects.MultiplayerLobbySettingsDataContract.Types.Map1DataContract map1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.MultiplayerLobbySettingsDataContract.Types.Map1DataContract Map1 {
      get { return map1_; }
      set {
        map1_ = value;
      }
    }

    /// <summary>Field number for the "Mood1" field.</summary>
    public const int Mood1FieldNumber = 9;
    /// <summary>
    /// Field 9 is separate from field 10, Mood2. Both are serialized whenever they are set, and
    /// neither affects the other here.
    /// </summary>
    private string mood1_ = "";
    [global::System.ObsoleteAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Mood1 {
      get { return mood1_; }
      set {
        mood1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Mood2" field.</summary>
    public const int Mood2FieldNumber = 10;
    private global::BattleTech.DataObjects.MultiplayerLobbySettingsDataContract.Types.Mood2DataContract mood2_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.MultiplayerLobbySettingsDataContract.Types.Mood2DataContract Mood2 {
      get { return mood2_; }
      set {
        mood2_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as MultiplayerLobbySettingsDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(MultiplayerLobbySettingsDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (PhaseLength1 != other.PhaseLength1) return false;
      // object.Equals treats two nulls as equal and a null against an instance as unequal, so a
      // missing MaxLanceSize1 does not equal an empty one. Two instances are compared through the
      // nested type's Equals.
      if (!object.Equals(MaxLanceSize1, other.MaxLanceSize1)) return false;
      if (LobbyName1 != other.LobbyName1) return false;
      if (LobbyPasswordHash1 != other.LobbyPasswordHash1) return false;
      if (TurnLimit1 != other.TurnLimit1) return false;
      if (RequireFullLance1 != other.RequireFullLance1) return false;
      if (StockMechsOnly1 != other.StockMechsOnly1) return false;
      if (!object.Equals(Map1, other.Map1)) return false;
      if (Mood1 != other.Mood1) return false;
      if (!object.Equals(Mood2, other.Mood2)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (PhaseLength1 != 0) hash ^= PhaseLength1.GetHashCode();
      // Nested fields are tested on the backing field, so a null nested message adds nothing,
      // while an empty one adds its own hash. This matches Equals, which keeps null and empty
      // distinct.
      if (maxLanceSize1_ != null) hash ^= MaxLanceSize1.GetHashCode();
      if (LobbyName1.Length != 0) hash ^= LobbyName1.GetHashCode();
      if (LobbyPasswordHash1.Length != 0) hash ^= LobbyPasswordHash1.GetHashCode();
      if (TurnLimit1 != 0) hash ^= TurnLimit1.GetHashCode();
      if (RequireFullLance1 != false) hash ^= RequireFullLance1.GetHashCode();
      if (StockMechsOnly1 != false) hash ^= StockMechsOnly1.GetHashCode();
      if (map1_ != null) hash ^= Map1.GetHashCode();
      if (Mood1.Length != 0) hash ^= Mood1.GetHashCode();
      if (mood2_ != null) hash ^= Mood2.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (PhaseLength1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(PhaseLength1);
      }
      if (maxLanceSize1_ != null) {
        // Tag 18 is field 2 with wire type 2. WriteMessage writes a length and then the body, so
        // an empty nested instance still costs 2 bytes (tag plus a zero length). Scalars at their
        // defaults, by contrast, cost nothing.
        output.WriteRawTag(18);
        output.WriteMessage(MaxLanceSize1);
      }
      if (LobbyName1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(LobbyName1);
      }
      if (LobbyPasswordHash1.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(LobbyPasswordHash1);
      }
      if (TurnLimit1 != 0) {
        // Tag 40 is field 5 with wire type 0. Tags 48 and 56 below are fields 6 and 7, also
        // varints.
        output.WriteRawTag(40);
        output.WriteInt32(TurnLimit1);
      }
      if (RequireFullLance1 != false) {
        output.WriteRawTag(48);
        output.WriteBool(RequireFullLance1);
      }
      if (StockMechsOnly1 != false) {
        output.WriteRawTag(56);
        output.WriteBool(StockMechsOnly1);
      }
      if (map1_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(Map1);
      }
      if (Mood1.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(Mood1);
      }
      if (mood2_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(Mood2);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (PhaseLength1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PhaseLength1);
      }
      if (maxLanceSize1_ != null) {
        // ComputeMessageSize covers the length prefix plus the nested CalculateSize. For example,
        // an empty nested message gives 1, and with the tag byte the field adds 2.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MaxLanceSize1);
      }
      if (LobbyName1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(LobbyName1);
      }
      if (LobbyPasswordHash1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(LobbyPasswordHash1);
      }
      if (TurnLimit1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TurnLimit1);
      }
      if (RequireFullLance1 != false) {
        // A true bool is always one varint byte, so the field costs the tag byte plus 1 and needs
        // no size call.
        size += 1 + 1;
      }
      if (StockMechsOnly1 != false) {
        size += 1 + 1;
      }
      if (map1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Map1);
      }
      if (Mood1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Mood1);
      }
      if (mood2_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Mood2);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(MultiplayerLobbySettingsDataContract other) {
      if (other == null) {
        return;
      }
      if (other.PhaseLength1 != 0) {
        PhaseLength1 = other.PhaseLength1;
      }
      // When this instance has no nested message, a new empty one is created and the source is
      // merged into it, instead of taking the source's reference. Later changes to the source
      // therefore do not leak in. Values already in an existing nested message survive unless the
      // source sets them.
      if (other.maxLanceSize1_ != null) {
        if (maxLanceSize1_ == null) {
          maxLanceSize1_ = new global::BattleTech.DataObjects.MultiplayerLobbySettingsDataContract.Types.MaxLanceSize1DataContract();
        }
        MaxLanceSize1.MergeFrom(other.MaxLanceSize1);
      }
      if (other.LobbyName1.Length != 0) {
        LobbyName1 = other.LobbyName1;
      }
      if (other.LobbyPasswordHash1.Length != 0) {
        LobbyPasswordHash1 = other.LobbyPasswordHash1;
      }
      if (other.TurnLimit1 != 0) {
        TurnLimit1 = other.TurnLimit1;
      }
      if (other.RequireFullLance1 != false) {
        RequireFullLance1 = other.RequireFullLance1;
      }
      if (other.StockMechsOnly1 != false) {
        StockMechsOnly1 = other.StockMechsOnly1;
      }
      if (other.map1_ != null) {
        if (map1_ == null) {
          map1_ = new global::BattleTech.DataObjects.MultiplayerLobbySettingsDataContract.Types.Map1DataContract();
        }
        Map1.MergeFrom(other.Map1);
      }
      if (other.Mood1.Length != 0) {
        Mood1 = other.Mood1;
      }
      if (other.mood2_ != null) {
        if (mood2_ == null) {
          mood2_ = new global::BattleTech.DataObjects.MultiplayerLobbySettingsDataContract.Types.Mood2DataContract();
        }
        Mood2.MergeFrom(other.Mood2);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of this message's input, and for a nested read at the end of
      // its length limit, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            PhaseLength1 = input.ReadInt32();
            break;
          }
          case 18: {
            // A nested field that arrives more than once is merged into the same instance rather
            // than replaced, so later occurrences add to or override earlier ones field by field.
            if (maxLanceSize1_ == null) {
              maxLanceSize1_ = new global::BattleTech.DataObjects.MultiplayerLobbySettingsDataContract.Types.MaxLanceSize1DataContract();
            }
            input.ReadMessage(maxLanceSize1_);
            break;
          }
          case 26: {
            LobbyName1 = input.ReadString();
            break;
          }
          case 34: {
            LobbyPasswordHash1 = input.ReadString();
            break;
          }
          case 40: {
            TurnLimit1 = input.ReadInt32();
            break;
          }
          case 48: {
            RequireFullLance1 = input.ReadBool();
            break;
          }
          case 56: {
            StockMechsOnly1 = input.ReadBool();
            break;
          }
          case 66: {
            if (map1_ == null) {
              map1_ = new global::BattleTech.DataObjects.MultiplayerLobbySettingsDataContract.Types.Map1DataContract();
            }
            input.ReadMessage(map1_);
            break;
          }
          case 74: {
            // The obsolete Mood1 string is still read from tag 74 (field 9, wire type 2), just
            // like the other string fields.
            Mood1 = input.ReadString();
            break;
          }
          case 82: {
            if (mood2_ == null) {
              mood2_ = new global::BattleTech.DataObjects.MultiplayerLobbySettingsDataContract.Types.Mood2DataContract();
            }
            input.ReadMessage(mood2_);
            break;
          }
        }
      }
    }

  }

}

#endregion Messages

#endregion Designer generated code
