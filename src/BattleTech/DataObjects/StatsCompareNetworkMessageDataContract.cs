/*
 * Holds the fields of a stats-compare network message and converts them to and from protobuf
 * bytes. The fields are two EnumMember sub-messages, a NestedClass sub-message, two flags, a new
 * id, two tokens, an unsigned message id and two id strings. Values arrive through the setters,
 * through MergeFrom with another instance, or through MergeFrom with a CodedInputStream via
 * Parser. They leave through WriteTo, whose length CalculateSize must reproduce exactly. Default
 * values (null, zero, false, empty) count as unset everywhere: they are not written, not merged
 * over existing values and not hashed.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// StatsCompareNetworkMessage.cs
  ///  Data used to Serialize/Deserialize data in the StatsCompareNetworkMessage.cs
  /// </summary>
  public sealed partial class StatsCompareNetworkMessageDataContract : pb::IMessage<StatsCompareNetworkMessageDataContract> {
    /// <summary>
    /// The parser's factory yields an empty instance each time, so parsed messages never carry
    /// state over from an earlier parse.
    /// </summary>
    private static readonly pb::MessageParser<StatsCompareNetworkMessageDataContract> _parser = new pb::MessageParser<StatsCompareNetworkMessageDataContract>(() => new StatsCompareNetworkMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<StatsCompareNetworkMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looked up by position in the shared reflection descriptor, so the index must match this
      // message's place there. A wrong index would make reflection and ToString use another
      // message's field list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[708]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StatsCompareNetworkMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StatsCompareNetworkMessageDataContract(StatsCompareNetworkMessageDataContract other) : this() {
      // Each present sub-message is copied through its own Clone, and a null stays null. Flags,
      // numbers and immutable strings are assigned directly.
      Payload1 = other.payload1_ != null ? other.Payload1.Clone() : null;
      StatsCompareType1 = other.statsCompareType1_ != null ? other.StatsCompareType1.Clone() : null;
      StatsCompare1 = other.statsCompare1_ != null ? other.StatsCompare1.Clone() : null;
      wasFromTrigger1_ = other.wasFromTrigger1_;
      resetIDs1_ = other.resetIDs1_;
      newID1_ = other.newID1_;
      destinationServerToken1_ = other.destinationServerToken1_;
      clientToken1_ = other.clientToken1_;
      messageID1_ = other.messageID1_;
      senderID1_ = other.senderID1_;
      playerID1_ = other.playerID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StatsCompareNetworkMessageDataContract Clone() {
      // Delegates to the copy constructor, so a clone gets Clone results for its three
      // sub-messages rather than shared references.
      return new StatsCompareNetworkMessageDataContract(this);
    }

    /// <summary>Field number for the "Payload1" field.</summary>
    public const int Payload1FieldNumber = 1;
    /// <summary>
    /// Payload1 is an EnumMember message rather than a plain enum value, so its absence is null
    /// rather than a zero.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember payload1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember Payload1 {
      get { return payload1_; }
      set {
        payload1_ = value;
      }
    }

    /// <summary>Field number for the "StatsCompareType1" field.</summary>
    public const int StatsCompareType1FieldNumber = 2;
    private global::BattleTech.DataObjects.EnumMember statsCompareType1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember StatsCompareType1 {
      get { return statsCompareType1_; }
      set {
        statsCompareType1_ = value;
      }
    }

    /// <summary>Field number for the "StatsCompare1" field.</summary>
    public const int StatsCompare1FieldNumber = 3;
    /// <summary>
    /// Null means absent. Both MergeFrom overloads create a NestedClass only when the other message
    /// or the input actually carries this field.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass statsCompare1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass StatsCompare1 {
      get { return statsCompare1_; }
      set {
        statsCompare1_ = value;
      }
    }

    /// <summary>Field number for the "WasFromTrigger1" field.</summary>
    public const int WasFromTrigger1FieldNumber = 4;
    private bool wasFromTrigger1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool WasFromTrigger1 {
      get { return wasFromTrigger1_; }
      set {
        wasFromTrigger1_ = value;
      }
    }

    /// <summary>Field number for the "ResetIDs1" field.</summary>
    public const int ResetIDs1FieldNumber = 5;
    private bool resetIDs1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ResetIDs1 {
      get { return resetIDs1_; }
      set {
        resetIDs1_ = value;
      }
    }

    /// <summary>Field number for the "NewID1" field.</summary>
    public const int NewID1FieldNumber = 6;
    private int newID1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NewID1 {
      get { return newID1_; }
      set {
        newID1_ = value;
      }
    }

    /// <summary>Field number for the "DestinationServerToken1" field.</summary>
    public const int DestinationServerToken1FieldNumber = 7;
    /// <summary>
    /// Token strings start empty and reject null through CheckNotNull, which throws
    /// ArgumentNullException. The Length tests elsewhere rely on that.
    /// </summary>
    private string destinationServerToken1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DestinationServerToken1 {
      get { return destinationServerToken1_; }
      set {
        destinationServerToken1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ClientToken1" field.</summary>
    public const int ClientToken1FieldNumber = 8;
    private string clientToken1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ClientToken1 {
      get { return clientToken1_; }
      set {
        clientToken1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MessageID1" field.</summary>
    public const int MessageID1FieldNumber = 9;
    /// <summary>
    /// Unsigned, so it is written as a varint without sign extension and never takes more than five
    /// bytes. Zero means unset.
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
    public const int SenderID1FieldNumber = 10;
    private string senderID1_ = "";
    /// <summary>
    /// Marked Obsolete, so code that uses SenderID1 draws a build warning. It is still compared,
    /// hashed, written, merged and read like the other strings.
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
    public const int PlayerID1FieldNumber = 11;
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
      // An object of another type becomes null through the as cast, and the typed overload then
      // returns false.
      return Equals(other as StatsCompareNetworkMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(StatsCompareNetworkMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and a single null as unequal. Otherwise it calls
      // the sub-message's own Equals.
      if (!object.Equals(Payload1, other.Payload1)) return false;
      if (!object.Equals(StatsCompareType1, other.StatsCompareType1)) return false;
      if (!object.Equals(StatsCompare1, other.StatsCompare1)) return false;
      if (WasFromTrigger1 != other.WasFromTrigger1) return false;
      if (ResetIDs1 != other.ResetIDs1) return false;
      if (NewID1 != other.NewID1) return false;
      if (DestinationServerToken1 != other.DestinationServerToken1) return false;
      if (ClientToken1 != other.ClientToken1) return false;
      if (MessageID1 != other.MessageID1) return false;
      if (SenderID1 != other.SenderID1) return false;
      if (PlayerID1 != other.PlayerID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XORs the hashes of non-default fields into a seed of 1. The result depends only on which
      // values are set, not on the order. Example: with only WasFromTrigger1 and ResetIDs1 true, 1
      // ^ 1 ^ 1 = 1, the same hash as an empty message, although the two are not equal.
      int hash = 1;
      if (payload1_ != null) hash ^= Payload1.GetHashCode();
      if (statsCompareType1_ != null) hash ^= StatsCompareType1.GetHashCode();
      if (statsCompare1_ != null) hash ^= StatsCompare1.GetHashCode();
      if (WasFromTrigger1 != false) hash ^= WasFromTrigger1.GetHashCode();
      if (ResetIDs1 != false) hash ^= ResetIDs1.GetHashCode();
      if (NewID1 != 0) hash ^= NewID1.GetHashCode();
      if (DestinationServerToken1.Length != 0) hash ^= DestinationServerToken1.GetHashCode();
      if (ClientToken1.Length != 0) hash ^= ClientToken1.GetHashCode();
      // A uint hashes to its own bits read as an int.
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
      // Writes in rising field-number order, one tag byte per field, and only for fields that are
      // set. A message with every field at its default writes nothing at all.
      if (payload1_ != null) {
        output.WriteRawTag(10);
        // The nested message is written with a length prefix so the reader can stop at its end.
        output.WriteMessage(Payload1);
      }
      if (statsCompareType1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(StatsCompareType1);
      }
      if (statsCompare1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(StatsCompare1);
      }
      if (WasFromTrigger1 != false) {
        output.WriteRawTag(32);
        output.WriteBool(WasFromTrigger1);
      }
      if (ResetIDs1 != false) {
        // Tag 40 is field 5 with wire type 0 (varint): 5 << 3 | 0. Tag 32 above is field 4 the
        // same way.
        output.WriteRawTag(40);
        output.WriteBool(ResetIDs1);
      }
      if (NewID1 != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(NewID1);
      }
      if (DestinationServerToken1.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(DestinationServerToken1);
      }
      if (ClientToken1.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(ClientToken1);
      }
      if (MessageID1 != 0) {
        output.WriteRawTag(72);
        // Tag 72 is field 9 as a varint; WriteUInt32 never sign-extends.
        output.WriteUInt32(MessageID1);
      }
      if (SenderID1.Length != 0) {
        output.WriteRawTag(82);
        output.WriteString(SenderID1);
      }
      if (PlayerID1.Length != 0) {
        // Tag 90 is field 11 length-delimited: 11 << 3 | 2. It is still below 128, so the tag fits
        // in one byte.
        output.WriteRawTag(90);
        output.WriteString(PlayerID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must agree with WriteTo byte for byte, since the outer length prefix and buffer sizes
      // depend on it. Change both together. Every leading 1 is the single tag byte.
      int size = 0;
      if (payload1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Payload1);
      }
      if (statsCompareType1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(StatsCompareType1);
      }
      if (statsCompare1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(StatsCompare1);
      }
      if (WasFromTrigger1 != false) {
        // A set bool always costs two bytes, one for the tag and one for the value.
        size += 1 + 1;
      }
      if (ResetIDs1 != false) {
        size += 1 + 1;
      }
      if (NewID1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NewID1);
      }
      if (DestinationServerToken1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DestinationServerToken1);
      }
      if (ClientToken1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ClientToken1);
      }
      if (MessageID1 != 0) {
        // For example, MessageID1 = 300 needs a two-byte varint, so the field costs 1 + 2 = 3
        // bytes.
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
    public void MergeFrom(StatsCompareNetworkMessageDataContract other) {
      // A null source is ignored rather than rejected.
      if (other == null) {
        return;
      }
      // A present sub-message is merged into this one's instance, created empty if missing, rather
      // than replacing it.
      if (other.payload1_ != null) {
        if (payload1_ == null) {
          payload1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        Payload1.MergeFrom(other.Payload1);
      }
      if (other.statsCompareType1_ != null) {
        if (statsCompareType1_ == null) {
          statsCompareType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        StatsCompareType1.MergeFrom(other.StatsCompareType1);
      }
      if (other.statsCompare1_ != null) {
        if (statsCompare1_ == null) {
          statsCompare1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        StatsCompare1.MergeFrom(other.StatsCompare1);
      }
      // A false flag in the source never clears a true flag here. The same holds for zero numbers
      // and empty strings below, so merging cannot reset a value to its default.
      if (other.WasFromTrigger1 != false) {
        WasFromTrigger1 = other.WasFromTrigger1;
      }
      if (other.ResetIDs1 != false) {
        ResetIDs1 = other.ResetIDs1;
      }
      if (other.NewID1 != 0) {
        NewID1 = other.NewID1;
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
      // Loops until ReadTag returns 0, at the end of the input or of the enclosing length-limited
      // message. For fields seen twice, the last scalar wins and sub-messages merge into one
      // instance.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unlisted tags are skipped and discarded, so they are absent when this message is
            // written again. That includes a listed field number sent with a different wire type.
            input.SkipLastField();
            break;
          case 10: {
            // The instance is created only when its tag is seen, so an absent field stays null.
            if (payload1_ == null) {
              payload1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(payload1_);
            break;
          }
          case 18: {
            if (statsCompareType1_ == null) {
              statsCompareType1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(statsCompareType1_);
            break;
          }
          case 26: {
            if (statsCompare1_ == null) {
              statsCompare1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(statsCompare1_);
            break;
          }
          case 32: {
            WasFromTrigger1 = input.ReadBool();
            break;
          }
          case 40: {
            ResetIDs1 = input.ReadBool();
            break;
          }
          case 48: {
            NewID1 = input.ReadInt32();
            break;
          }
          case 58: {
            DestinationServerToken1 = input.ReadString();
            break;
          }
          case 66: {
            ClientToken1 = input.ReadString();
            break;
          }
          case 72: {
            MessageID1 = input.ReadUInt32();
            break;
          }
          case 82: {
            // Goes through the obsolete SenderID1 setter, which keeps the null check consistent
            // with the other strings.
            SenderID1 = input.ReadString();
            break;
          }
          case 90: {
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
