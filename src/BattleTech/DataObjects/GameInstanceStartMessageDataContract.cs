#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

    #region Messages
    /// <summary>
    /// Message carrying one int32 MessageIndex1 as field 1, with value semantics for Equals and
    /// GetHashCode and proto3-style omission of a zero value on the wire.
    /// </summary>
    public sealed class GameInstanceStartMessageDataContract : pb::IMessage<GameInstanceStartMessageDataContract> {
      /// <summary>
      /// The parser is shared by all callers and uses this factory to get a fresh empty instance
      /// for each parse, so a parse never starts from leftover state.
      /// </summary>
      private static readonly pb::MessageParser<GameInstanceStartMessageDataContract> _parser = new pb::MessageParser<GameInstanceStartMessageDataContract>(() => new GameInstanceStartMessageDataContract());

      /// <summary>Field number for the "MessageIndex1" field.</summary>
      public const int MessageIndex1FieldNumber = 1;
      /// <summary>
      /// Defaults to 0, and 0 is never written, so after a round trip a value set to 0 and a value
      /// never set look the same.
      /// </summary>
      private int messageIndex1_;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pb::MessageParser<GameInstanceStartMessageDataContract> Parser { get { return _parser; } }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pbr::MessageDescriptor Descriptor {
        // Position 302 must match where this message sits in
        // DataObjectsReflection.Descriptor.MessageTypes, or reflection and JSON formatting will
        // describe the wrong type.
        get { return DataObjectsReflection.Descriptor.MessageTypes[302]; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      pbr::MessageDescriptor pb::IMessage.Descriptor {
        // The explicit interface member returns the same static descriptor, so each instance
        // reports the type-level metadata.
        get { return Descriptor; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public GameInstanceStartMessageDataContract() {
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public GameInstanceStartMessageDataContract(GameInstanceStartMessageDataContract other) : this() {
        // Only one value-type field exists, so copying it makes a fully independent copy.
        messageIndex1_ = other.messageIndex1_;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public GameInstanceStartMessageDataContract Clone() {
        // Clone goes through the copy constructor, so changing the clone never affects this
        // instance.
        return new GameInstanceStartMessageDataContract(this);
      }

      /// <summary>Field number for the "MessageIndex1" field.</summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int MessageIndex1 {
        get { return messageIndex1_; }
        set {
          // No range check: any int32 is accepted, and negative values are allowed but cost ten
          // bytes on the wire.
          messageIndex1_ = value;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override bool Equals(object other) {
        // The "as" cast turns any object of another type, even one of the sibling messages with
        // the same MessageIndex1, into null, so the typed overload returns false.
        return Equals(other as GameInstanceStartMessageDataContract);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool Equals(GameInstanceStartMessageDataContract other) {
        if (ReferenceEquals(other, null)) {
          return false;
        }
        // When both references point to the same instance the field comparison is skipped.
        if (ReferenceEquals(other, this)) {
          return true;
        }
        // MessageIndex1 is the only state, so it alone decides equality.
        if (MessageIndex1 != other.MessageIndex1) return false;
        return true;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override int GetHashCode() {
        // Starting at 1 and XOR-ing only non-zero fields keeps equal messages on equal hashes. For
        // example, a default instance hashes to 1, and MessageIndex1 = 6 gives 1 ^ 6 = 7.
        int hash = 1;
        if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
        return hash;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override string ToString() {
        // Produces a JSON-style text of the message for logs and debugging, not for wire transfer.
        return pb::JsonFormatter.ToDiagnosticString(this);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void WriteTo(pb::CodedOutputStream output) {
        // Skipping 0 here is the reason CalculateSize must also skip 0; the two must agree or an
        // enclosing length prefix would be wrong.
        if (MessageIndex1 != 0) {
          // Tag 8 is field number 1 shifted left by three with wire type 0 (varint): (1 << 3) | 0
          // = 8.
          output.WriteRawTag(8);
          output.WriteInt32(MessageIndex1);
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int CalculateSize() {
        int size = 0;
        if (MessageIndex1 != 0) {
          // One byte for the tag plus the varint length. For example, 300 encodes in 2 bytes,
          // giving 3, while 5 gives 1 + 1 = 2 and any negative value gives 1 + 10 = 11.
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
        }
        return size;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void MergeFrom(GameInstanceStartMessageDataContract other) {
        // A null source makes merging a no-op instead of throwing.
        if (other == null) {
          return;
        }
        // Only a non-zero source value overwrites, so merging a default message leaves this one
        // unchanged.
        if (other.MessageIndex1 != 0) {
          MessageIndex1 = other.MessageIndex1;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void MergeFrom(pb::CodedInputStream input) {
        uint tag;
        // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
        // loop.
        while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
            default:
              // Tags this message does not know are skipped and dropped, so re-encoding this
              // instance will not carry them forward.
              input.SkipLastField();
              break;
            case 8: {
              // If field 1 appears more than once in the input, the last value read wins.
              MessageIndex1 = input.ReadInt32();
              break;
            }
          }
        }
      }
    }

    /// <summary>
    /// Has the same single-field layout and wire format as the other one-field messages in this
    /// file, but as a separate type it has its own descriptor and never compares equal to them.
    /// </summary>
    public sealed class NetSynchronizeMessageRequestDataContract : pb::IMessage<NetSynchronizeMessageRequestDataContract> {
      private static readonly pb::MessageParser<NetSynchronizeMessageRequestDataContract> _parser = new pb::MessageParser<NetSynchronizeMessageRequestDataContract>(() => new NetSynchronizeMessageRequestDataContract());

      /// <summary>Field number for the "MessageIndex1" field.</summary>
      public const int MessageIndex1FieldNumber = 1;
      private int messageIndex1_;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pb::MessageParser<NetSynchronizeMessageRequestDataContract> Parser { get { return _parser; } }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pbr::MessageDescriptor Descriptor {
        // Position 303 in the shared descriptor list must stay aligned with this type.
        get { return DataObjectsReflection.Descriptor.MessageTypes[303]; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public NetSynchronizeMessageRequestDataContract() {
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public NetSynchronizeMessageRequestDataContract(NetSynchronizeMessageRequestDataContract other) : this() {
        // Copies the single int so the new instance shares nothing with the source.
        messageIndex1_ = other.messageIndex1_;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public NetSynchronizeMessageRequestDataContract Clone() {
        return new NetSynchronizeMessageRequestDataContract(this);
      }

      /// <summary>Field number for the "MessageIndex1" field.</summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int MessageIndex1 {
        get { return messageIndex1_; }
        set {
          messageIndex1_ = value;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override bool Equals(object other) {
        return Equals(other as NetSynchronizeMessageRequestDataContract);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool Equals(NetSynchronizeMessageRequestDataContract other) {
        if (ReferenceEquals(other, null)) {
          return false;
        }
        if (ReferenceEquals(other, this)) {
          return true;
        }
        // Equality depends only on MessageIndex1, which means two requests with the same index are
        // treated as equal.
        if (MessageIndex1 != other.MessageIndex1) return false;
        return true;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override int GetHashCode() {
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
        // A zero index is left out, so a reader sees it as the default value 0.
        if (MessageIndex1 != 0) {
          output.WriteRawTag(8);
          output.WriteInt32(MessageIndex1);
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int CalculateSize() {
        int size = 0;
        if (MessageIndex1 != 0) {
          // Must mirror the condition in WriteTo; for example, an index of 1 counts 1 + 1 = 2
          // bytes.
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
        }
        return size;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void MergeFrom(NetSynchronizeMessageRequestDataContract other) {
        if (other == null) {
          return;
        }
        // A zero in the source never clears a value already set here.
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
              input.SkipLastField();
              break;
            case 8: {
              // Reads a varint for tag 8 and overwrites any earlier value from the same input.
              MessageIndex1 = input.ReadInt32();
              break;
            }
          }
        }
      }
    }

    /// <summary>
    /// Another one-field message with MessageIndex1 as field 1, encoded the same way as the two
    /// messages above.
    /// </summary>
    public sealed class SynchronizedTurnDirectorTurnActorActivateMessageDataContract : pb::IMessage<SynchronizedTurnDirectorTurnActorActivateMessageDataContract> {
      private static readonly pb::MessageParser<SynchronizedTurnDirectorTurnActorActivateMessageDataContract> _parser = new pb::MessageParser<SynchronizedTurnDirectorTurnActorActivateMessageDataContract>(() => new SynchronizedTurnDirectorTurnActorActivateMessageDataContract());

      /// <summary>Field number for the "MessageIndex1" field.</summary>
      public const int MessageIndex1FieldNumber = 1;
      private int messageIndex1_;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pb::MessageParser<SynchronizedTurnDirectorTurnActorActivateMessageDataContract> Parser { get { return _parser; } }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pbr::MessageDescriptor Descriptor {
        // Position 304 in DataObjectsReflection's message type list is the descriptor for this
        // type.
        get { return DataObjectsReflection.Descriptor.MessageTypes[304]; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public SynchronizedTurnDirectorTurnActorActivateMessageDataContract() {
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public SynchronizedTurnDirectorTurnActorActivateMessageDataContract(SynchronizedTurnDirectorTurnActorActivateMessageDataContract other) : this() {
        messageIndex1_ = other.messageIndex1_;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public SynchronizedTurnDirectorTurnActorActivateMessageDataContract Clone() {
        return new SynchronizedTurnDirectorTurnActorActivateMessageDataContract(this);
      }

      /// <summary>Field number for the "MessageIndex1" field.</summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int MessageIndex1 {
        get { return messageIndex1_; }
        set {
          messageIndex1_ = value;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override bool Equals(object other) {
        return Equals(other as SynchronizedTurnDirectorTurnActorActivateMessageDataContract);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool Equals(SynchronizedTurnDirectorTurnActorActivateMessageDataContract other) {
        if (ReferenceEquals(other, null)) {
          return false;
        }
        if (ReferenceEquals(other, this)) {
          return true;
        }
        // Only MessageIndex1 takes part in equality.
        if (MessageIndex1 != other.MessageIndex1) return false;
        return true;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override int GetHashCode() {
        int hash = 1;
        // Zero is skipped so a default instance hashes to 1, the same as any other default
        // instance of this type.
        if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
        return hash;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override string ToString() {
        return pb::JsonFormatter.ToDiagnosticString(this);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void WriteTo(pb::CodedOutputStream output) {
        // Writes nothing at all when MessageIndex1 is 0, so a default message encodes to zero
        // bytes.
        if (MessageIndex1 != 0) {
          output.WriteRawTag(8);
          output.WriteInt32(MessageIndex1);
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int CalculateSize() {
        int size = 0;
        if (MessageIndex1 != 0) {
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
        }
        return size;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void MergeFrom(SynchronizedTurnDirectorTurnActorActivateMessageDataContract other) {
        if (other == null) {
          return;
        }
        // Merging follows the proto3 rule that a zero scalar in the source counts as unset.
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
              // Unknown fields are consumed and discarded so the next ReadTag starts at a valid
              // tag.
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
    /// Message with a nested EnumMember (field 1), three identifier strings, a uint32 MessageID1
    /// and an obsolete SenderID1; the nested message is cloned and merged deeply, while strings are
    /// copied by reference.
    /// </summary>
    public sealed class NetSynchronizeMessageRequestNetworkMessageDataContract : pb::IMessage<NetSynchronizeMessageRequestNetworkMessageDataContract> {
      private static readonly pb::MessageParser<NetSynchronizeMessageRequestNetworkMessageDataContract> _parser = new pb::MessageParser<NetSynchronizeMessageRequestNetworkMessageDataContract>(() => new NetSynchronizeMessageRequestNetworkMessageDataContract());

      /// <summary>Field number for the "MessageCenterMessageType1" field.</summary>
      public const int MessageCenterMessageType1FieldNumber = 1;
      /// <summary>
      /// Null means the nested message is absent: it is then skipped in hashing, writing and
      /// sizing, and compared with object.Equals.
      /// </summary>
      private EnumMember messageCenterMessageType1_;

      /// <summary>Field number for the "DestinationServerToken1" field.</summary>
      public const int DestinationServerToken1FieldNumber = 2;
      /// <summary>
      /// String fields start as empty strings rather than null, so the Length checks below never
      /// meet a null.
      /// </summary>
      private string destinationServerToken1_ = "";

      /// <summary>Field number for the "ClientToken1" field.</summary>
      public const int ClientToken1FieldNumber = 3;
      private string clientToken1_ = "";

      /// <summary>Field number for the "MessageID1" field.</summary>
      public const int MessageID1FieldNumber = 4;
      /// <summary>
      /// Unsigned, so it is written with WriteUInt32 and has no ten-byte negative case.
      /// </summary>
      private uint messageID1_;

      /// <summary>Field number for the "SenderID1" field.</summary>
      public const int SenderID1FieldNumber = 5;
      private string senderID1_ = "";

      /// <summary>Field number for the "PlayerID1" field.</summary>
      public const int PlayerID1FieldNumber = 6;
      private string playerID1_ = "";

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pb::MessageParser<NetSynchronizeMessageRequestNetworkMessageDataContract> Parser { get { return _parser; } }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pbr::MessageDescriptor Descriptor {
        // Position 305 must match this type's slot in
        // DataObjectsReflection.Descriptor.MessageTypes.
        get { return DataObjectsReflection.Descriptor.MessageTypes[305]; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public NetSynchronizeMessageRequestNetworkMessageDataContract() {
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public NetSynchronizeMessageRequestNetworkMessageDataContract(NetSynchronizeMessageRequestNetworkMessageDataContract other) : this() {
        // Clones the nested message so the copy and the source do not share a mutable EnumMember;
        // null stays null.
        MessageCenterMessageType1 = other.messageCenterMessageType1_ != null ? other.MessageCenterMessageType1.Clone() : null;
        // Strings are immutable, so sharing the same references is enough for an independent copy.
        destinationServerToken1_ = other.destinationServerToken1_;
        clientToken1_ = other.clientToken1_;
        messageID1_ = other.messageID1_;
        senderID1_ = other.senderID1_;
        playerID1_ = other.playerID1_;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public NetSynchronizeMessageRequestNetworkMessageDataContract Clone() {
        return new NetSynchronizeMessageRequestNetworkMessageDataContract(this);
      }

      /// <summary>Field number for the "MessageCenterMessageType1" field.</summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public EnumMember MessageCenterMessageType1 {
        get { return messageCenterMessageType1_; }
        set {
          // Accepts null, which marks the nested message as absent rather than throwing.
          messageCenterMessageType1_ = value;
        }
      }

      /// <summary>Field number for the "DestinationServerToken1" field.</summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public string DestinationServerToken1 {
        get { return destinationServerToken1_; }
        set {
          // CheckNotNull throws ArgumentNullException on null, which keeps the empty-string
          // default as the only "unset" value.
          destinationServerToken1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
      }

      /// <summary>Field number for the "ClientToken1" field.</summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public string ClientToken1 {
        get { return clientToken1_; }
        set {
          clientToken1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
      }

      /// <summary>Field number for the "MessageID1" field.</summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public uint MessageID1 {
        get { return messageID1_; }
        set {
          messageID1_ = value;
        }
      }

      /// <summary>Field number for the "SenderID1" field.</summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.ObsoleteAttribute]
      public string SenderID1 {
        // Reads of this obsolete property in Equals, GetHashCode, WriteTo, CalculateSize and
        // MergeFrom would raise warning 0612 if it were not turned off at the top of the file.
        get { return senderID1_; }
        set {
          senderID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
      }

      /// <summary>Field number for the "PlayerID1" field.</summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public string PlayerID1 {
        get { return playerID1_; }
        set {
          playerID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override bool Equals(object other) {
        return Equals(other as NetSynchronizeMessageRequestNetworkMessageDataContract);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool Equals(NetSynchronizeMessageRequestNetworkMessageDataContract other) {
        if (ReferenceEquals(other, null)) {
          return false;
        }
        if (ReferenceEquals(other, this)) {
          return true;
        }
        // object.Equals treats two nulls as equal and a null and a non-null as unequal, and
        // otherwise calls EnumMember's own Equals.
        if (!object.Equals(MessageCenterMessageType1, other.MessageCenterMessageType1)) return false;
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
        // Each field is XOR-ed in only when it differs from its default, so equal messages hash
        // alike.
        if (messageCenterMessageType1_ != null) hash ^= MessageCenterMessageType1.GetHashCode();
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
        // The nested message is written only when present, even if it is empty, so a non-null
        // EnumMember with no fields still costs a tag and a zero length.
        if (messageCenterMessageType1_ != null) {
          // Tag 10 is field 1 with wire type 2, length-delimited: (1 << 3) | 2 = 10; WriteMessage
          // writes the nested size first and then its bytes.
          output.WriteRawTag(10);
          output.WriteMessage(MessageCenterMessageType1);
        }
        if (DestinationServerToken1.Length != 0) {
          // Tag 18 is field 2, length-delimited. The later string tags follow the same rule: 26,
          // 42 and 50 for fields 3, 5 and 6.
          output.WriteRawTag(18);
          output.WriteString(DestinationServerToken1);
        }
        if (ClientToken1.Length != 0) {
          output.WriteRawTag(26);
          output.WriteString(ClientToken1);
        }
        if (MessageID1 != 0) {
          // Tag 32 is field 4 with wire type 0: (4 << 3) | 0 = 32.
          output.WriteRawTag(32);
          output.WriteUInt32(MessageID1);
        }
        if (SenderID1.Length != 0) {
          output.WriteRawTag(42);
          output.WriteString(SenderID1);
        }
        if (PlayerID1.Length != 0) {
          output.WriteRawTag(50);
          output.WriteString(PlayerID1);
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int CalculateSize() {
        int size = 0;
        if (messageCenterMessageType1_ != null) {
          // Counts the tag byte plus the nested message's length prefix and its own size, which
          // must match what WriteMessage emits.
          size += 1 + pb::CodedOutputStream.ComputeMessageSize(MessageCenterMessageType1);
        }
        if (DestinationServerToken1.Length != 0) {
          // ComputeStringSize counts the length prefix plus the UTF-8 bytes. For example, "abc"
          // gives 1 + 3 = 4, so with the tag this field costs 5.
          size += 1 + pb::CodedOutputStream.ComputeStringSize(DestinationServerToken1);
        }
        if (ClientToken1.Length != 0) {
          size += 1 + pb::CodedOutputStream.ComputeStringSize(ClientToken1);
        }
        if (MessageID1 != 0) {
          // A MessageID1 of 128 needs a 2-byte varint, so this adds 3.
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
      public void MergeFrom(NetSynchronizeMessageRequestNetworkMessageDataContract other) {
        if (other == null) {
          return;
        }
        // A present source EnumMember is merged field by field into this one, after an empty one
        // is created if needed, instead of replacing it.
        if (other.messageCenterMessageType1_ != null) {
          if (messageCenterMessageType1_ == null) {
            messageCenterMessageType1_ = new EnumMember();
          }
          MessageCenterMessageType1.MergeFrom(other.MessageCenterMessageType1);
        }
        // Empty source strings are treated as unset and never blank out a value already here.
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
        while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
            default:
              input.SkipLastField();
              break;
            case 10: {
              // An EnumMember created here or already present gets the incoming bytes merged into
              // it, so repeated occurrences of field 1 combine instead of replacing each other.
              if (messageCenterMessageType1_ == null) {
                messageCenterMessageType1_ = new EnumMember();
              }
              input.ReadMessage(messageCenterMessageType1_);
              break;
            }
            case 18: {
              // The string setters reject null, but ReadString returns an empty string at worst,
              // so assigning through them is fine.
              DestinationServerToken1 = input.ReadString();
              break;
            }
            case 26: {
              ClientToken1 = input.ReadString();
              break;
            }
            case 32: {
              // Reads MessageID1 as an unsigned varint, and a later occurrence of tag 32
              // overwrites it.
              MessageID1 = input.ReadUInt32();
              break;
            }
            case 42: {
              SenderID1 = input.ReadString();
              break;
            }
            case 50: {
              PlayerID1 = input.ReadString();
              break;
            }
          }
        }
      }
    }
    #endregion
  }
  #endregion
