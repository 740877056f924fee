#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// GameContractNetworkMessage.cs
  ///  Data used to Serialize/Deserialize data in the GameContractNetworkMessage.cs
  /// </summary>
  public sealed partial class GameContractNetworkMessageDataContract : pb::IMessage<GameContractNetworkMessageDataContract> {
    /// <summary>
    /// Shared by all callers; its factory returns a fresh empty instance for each parse, so parsed
    /// messages never share state.
    /// </summary>
    private static readonly pb::MessageParser<GameContractNetworkMessageDataContract> _parser = new pb::MessageParser<GameContractNetworkMessageDataContract>(() => new GameContractNetworkMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<GameContractNetworkMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The index is this message's position in the DataObjectsReflection file descriptor's
      // message list, and reflection-based tools such as JsonFormatter depend on it pointing at
      // this type.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[703]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GameContractNetworkMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GameContractNetworkMessageDataContract(GameContractNetworkMessageDataContract other) : this() {
      // Nested messages are deep-copied with Clone so that editing the copy leaves the source
      // alone. Strings are immutable and bools and uints are values, so plain assignment is enough
      // for them. A null nested field stays null.
      ContractType1 = other.contractType1_ != null ? other.ContractType1.Clone() : null;
      Contract1 = other.contract1_ != null ? other.Contract1.Clone() : null;
      LanceConfiguration1 = other.lanceConfiguration1_ != null ? other.LanceConfiguration1.Clone() : null;
      isGameOwner1_ = other.isGameOwner1_;
      isPlayer1_ = other.isPlayer1_;
      Settings1 = other.settings1_ != null ? other.Settings1.Clone() : null;
      contractOverrideId1_ = other.contractOverrideId1_;
      destinationServerToken1_ = other.destinationServerToken1_;
      clientToken1_ = other.clientToken1_;
      messageID1_ = other.messageID1_;
      senderID1_ = other.senderID1_;
      playerID1_ = other.playerID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GameContractNetworkMessageDataContract Clone() {
      return new GameContractNetworkMessageDataContract(this);
    }

    /// <summary>Field number for the "ContractType1" field.</summary>
    public const int ContractType1FieldNumber = 1;
    /// <summary>
    /// Null means the field is absent: WriteTo skips it, and MergeFrom creates an instance only
    /// when it has data to merge into it.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember contractType1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember ContractType1 {
      get { return contractType1_; }
      set {
        contractType1_ = value;
      }
    }

    /// <summary>Field number for the "Contract1" field.</summary>
    public const int Contract1FieldNumber = 2;
    private global::BattleTech.DataObjects.NestedClass contract1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Contract1 {
      get { return contract1_; }
      set {
        contract1_ = value;
      }
    }

    /// <summary>Field number for the "LanceConfiguration1" field.</summary>
    public const int LanceConfiguration1FieldNumber = 3;
    private global::BattleTech.DataObjects.NestedClass lanceConfiguration1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass LanceConfiguration1 {
      get { return lanceConfiguration1_; }
      set {
        lanceConfiguration1_ = value;
      }
    }

    /// <summary>Field number for the "IsGameOwner1" field.</summary>
    public const int IsGameOwner1FieldNumber = 4;
    private bool isGameOwner1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsGameOwner1 {
      get { return isGameOwner1_; }
      set {
        isGameOwner1_ = value;
      }
    }

    /// <summary>Field number for the "IsPlayer1" field.</summary>
    public const int IsPlayer1FieldNumber = 5;
    private bool isPlayer1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsPlayer1 {
      get { return isPlayer1_; }
      set {
        isPlayer1_ = value;
      }
    }

    /// <summary>Field number for the "Settings1" field.</summary>
    public const int Settings1FieldNumber = 6;
    private global::BattleTech.DataObjects.NestedClass settings1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Settings1 {
      get { return settings1_; }
      set {
        settings1_ = value;
      }
    }

    /// <summary>Field number for the "ContractOverrideId1" field.</summary>
    public const int ContractOverrideId1FieldNumber = 7;
    /// <summary>
    /// Strings start as "" and the setter rejects null, so every string field is never null and the
    /// Length checks elsewhere need no null guard.
    /// </summary>
    private string contractOverrideId1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ContractOverrideId1 {
      get { return contractOverrideId1_; }
      set {
        contractOverrideId1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "DestinationServerToken1" field.</summary>
    public const int DestinationServerToken1FieldNumber = 8;
    private string destinationServerToken1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DestinationServerToken1 {
      get { return destinationServerToken1_; }
      set {
        destinationServerToken1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ClientToken1" field.</summary>
    public const int ClientToken1FieldNumber = 9;
    private string clientToken1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ClientToken1 {
      get { return clientToken1_; }
      set {
        clientToken1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MessageID1" field.</summary>
    public const int MessageID1FieldNumber = 10;
    /// <summary>
    /// Zero is the default and is never written, so a receiver cannot tell an explicit zero from an
    /// unset ID.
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
    public const int SenderID1FieldNumber = 11;
    private string senderID1_ = "";
    /// <summary>
    /// Although it is marked obsolete, the field is still compared, hashed, written and read like
    /// any other, so old senders that fill it keep round-tripping.
    /// </summary>
    [global::System.ObsoleteAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SenderID1 {
      get { return senderID1_; }
      set {
        senderID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PlayerID1" field.</summary>
    public const int PlayerID1FieldNumber = 12;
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
      return Equals(other as GameContractNetworkMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(GameContractNetworkMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Nested fields are compared through their own Equals, so a null Contract1 and an empty
      // NestedClass are not equal, and they also encode differently.
      if (!object.Equals(ContractType1, other.ContractType1)) return false;
      if (!object.Equals(Contract1, other.Contract1)) return false;
      if (!object.Equals(LanceConfiguration1, other.LanceConfiguration1)) return false;
      if (IsGameOwner1 != other.IsGameOwner1) return false;
      if (IsPlayer1 != other.IsPlayer1) return false;
      if (!object.Equals(Settings1, other.Settings1)) return false;
      if (ContractOverrideId1 != other.ContractOverrideId1) return false;
      if (DestinationServerToken1 != other.DestinationServerToken1) return false;
      if (ClientToken1 != other.ClientToken1) return false;
      if (MessageID1 != other.MessageID1) return false;
      if (SenderID1 != other.SenderID1) return false;
      if (PlayerID1 != other.PlayerID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Fields at their default value are left out of the XOR, so a default message hashes to 1.
      // This keeps the hash consistent with Equals, which treats equal defaults as equal.
      int hash = 1;
      if (contractType1_ != null) hash ^= ContractType1.GetHashCode();
      if (contract1_ != null) hash ^= Contract1.GetHashCode();
      if (lanceConfiguration1_ != null) hash ^= LanceConfiguration1.GetHashCode();
      if (IsGameOwner1 != false) hash ^= IsGameOwner1.GetHashCode();
      if (IsPlayer1 != false) hash ^= IsPlayer1.GetHashCode();
      if (settings1_ != null) hash ^= Settings1.GetHashCode();
      if (ContractOverrideId1.Length != 0) hash ^= ContractOverrideId1.GetHashCode();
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
      // Each raw tag is (field number << 3) | wire type. Here (1 << 3) | 2 = 10 marks field 1 as
      // length-delimited, and field 4 as a varint bool is (4 << 3) | 0 = 32. Fields go out in
      // ascending field-number order.
      if (contractType1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(ContractType1);
      }
      if (contract1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Contract1);
      }
      if (lanceConfiguration1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(LanceConfiguration1);
      }
      // False is the default, so it is skipped. A true flag costs two bytes: tag 32 followed by 1.
      if (IsGameOwner1 != false) {
        output.WriteRawTag(32);
        output.WriteBool(IsGameOwner1);
      }
      if (IsPlayer1 != false) {
        output.WriteRawTag(40);
        output.WriteBool(IsPlayer1);
      }
      if (settings1_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(Settings1);
      }
      if (ContractOverrideId1.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(ContractOverrideId1);
      }
      if (DestinationServerToken1.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(DestinationServerToken1);
      }
      if (ClientToken1.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(ClientToken1);
      }
      // Written as a varint, so small IDs take fewer bytes. Tag 80 is (10 << 3) | 0.
      if (MessageID1 != 0) {
        output.WriteRawTag(80);
        output.WriteUInt32(MessageID1);
      }
      if (SenderID1.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(SenderID1);
      }
      if (PlayerID1.Length != 0) {
        output.WriteRawTag(98);
        output.WriteString(PlayerID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Every field number here is at most 15, so each tag fits in one byte, which is the leading
      // 1. Each branch must mirror the matching WriteTo condition, or the size given to the stream
      // will not match the bytes written.
      if (contractType1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ContractType1);
      }
      if (contract1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Contract1);
      }
      if (lanceConfiguration1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LanceConfiguration1);
      }
      if (IsGameOwner1 != false) {
        // One tag byte plus one byte for the bool value.
        size += 1 + 1;
      }
      if (IsPlayer1 != false) {
        size += 1 + 1;
      }
      if (settings1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Settings1);
      }
      if (ContractOverrideId1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ContractOverrideId1);
      }
      if (DestinationServerToken1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DestinationServerToken1);
      }
      if (ClientToken1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ClientToken1);
      }
      if (MessageID1 != 0) {
        // For example, MessageID1 = 300 needs a two-byte varint, so this adds 1 + 2 = 3 bytes.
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
    public void MergeFrom(GameContractNetworkMessageDataContract other) {
      if (other == null) {
        return;
      }
      // Nested messages are merged field by field into the existing instance, which is created
      // empty first if needed, rather than replaced. Any nested fields already set and not
      // overwritten by other survive.
      if (other.contractType1_ != null) {
        if (contractType1_ == null) {
          contractType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        ContractType1.MergeFrom(other.ContractType1);
      }
      if (other.contract1_ != null) {
        if (contract1_ == null) {
          contract1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Contract1.MergeFrom(other.Contract1);
      }
      if (other.lanceConfiguration1_ != null) {
        if (lanceConfiguration1_ == null) {
          lanceConfiguration1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        LanceConfiguration1.MergeFrom(other.LanceConfiguration1);
      }
      // Only a true value is copied, so merging cannot clear a flag. A target with IsGameOwner1
      // true stays true after merging a source where it is false.
      if (other.IsGameOwner1 != false) {
        IsGameOwner1 = other.IsGameOwner1;
      }
      if (other.IsPlayer1 != false) {
        IsPlayer1 = other.IsPlayer1;
      }
      if (other.settings1_ != null) {
        if (settings1_ == null) {
          settings1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Settings1.MergeFrom(other.Settings1);
      }
      // Empty strings are treated as unset and skipped, so merge overwrites a string only with a
      // non-empty value.
      if (other.ContractOverrideId1.Length != 0) {
        ContractOverrideId1 = other.ContractOverrideId1;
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
      // ReadTag returns 0 at the end of the input, which ends the loop. Fields may arrive in any
      // order and may repeat.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and discarded, so fields from a newer schema are dropped
            // and not written out again.
            input.SkipLastField();
            break;
          case 10: {
            if (contractType1_ == null) {
              contractType1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            // Reading into an existing instance merges repeated occurrences of field 1, following
            // protobuf's rule for nested messages.
            input.ReadMessage(contractType1_);
            break;
          }
          case 18: {
            if (contract1_ == null) {
              contract1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(contract1_);
            break;
          }
          case 26: {
            if (lanceConfiguration1_ == null) {
              lanceConfiguration1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(lanceConfiguration1_);
            break;
          }
          case 32: {
            IsGameOwner1 = input.ReadBool();
            break;
          }
          case 40: {
            IsPlayer1 = input.ReadBool();
            break;
          }
          case 50: {
            if (settings1_ == null) {
              settings1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(settings1_);
            break;
          }
          case 58: {
            // For scalar and string fields the last occurrence wins, because each one simply
            // reassigns the property.
            ContractOverrideId1 = input.ReadString();
            break;
          }
          case 66: {
            DestinationServerToken1 = input.ReadString();
            break;
          }
          case 74: {
            ClientToken1 = input.ReadString();
            break;
          }
          case 80: {
            MessageID1 = input.ReadUInt32();
            break;
          }
          case 90: {
            SenderID1 = input.ReadString();
            break;
          }
          case 98: {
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
