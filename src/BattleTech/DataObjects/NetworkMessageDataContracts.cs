/*
 * Defines three protobuf message classes that carry network message metadata: routing token
 * strings, a uint message ID and player or sender strings. One class also wraps a nested
 * HBSMQueuedMessage, and another adds an int seed. Each class follows the same cycle: the static
 * Parser builds an empty instance and fills it through MergeFrom(CodedInputStream), WriteTo
 * serializes the set fields in field-number order, and CalculateSize predicts exactly how many
 * bytes WriteTo will emit. Fields holding their default value (empty string, zero, or a null
 * nested message) are never written or hashed, and MergeFrom never copies them from another
 * instance. The decoder matches fields by tag alone, so the tag numbers in WriteTo and in the
 * parse switch must agree with the field-number constants.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects
{

    #region Messages
    /// <summary>
    /// Mutable message with six fields: a nested HBSMQueuedMessage as field 1, two token strings as
    /// fields 2 and 3, a uint MessageID1 as field 4, and SenderID1 and PlayerID1 as fields 5 and 6.
    /// </summary>
    public sealed class NetMessageCenterMessageDataContract : pb::IMessage<NetMessageCenterMessageDataContract> {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<NetMessageCenterMessageDataContract> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
        // Finds this type's descriptor by its position in the file-level descriptor's MessageTypes
        // list. The index must match that list's order, or descriptor-driven code such as the JSON
        // formatter in ToString would read another message's fields.
        get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[264]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public NetMessageCenterMessageDataContract() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public NetMessageCenterMessageDataContract(NetMessageCenterMessageDataContract other) : this() {
            // The nested message gets its own instance from Clone instead of sharing the source's
            // reference, and a null source stays null. The remaining fields are uints or immutable
            // strings, so copying the backing fields is enough.
            Message1 = other.message1_ != null ? other.Message1.Clone() : null;
            destinationServerToken1_ = other.destinationServerToken1_;
            clientToken1_ = other.clientToken1_;
            messageID1_ = other.messageID1_;
            senderID1_ = other.senderID1_;
            playerID1_ = other.playerID1_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public NetMessageCenterMessageDataContract Clone() {
            return new NetMessageCenterMessageDataContract(this);
        }

        /// <summary>Field number for the "Message1" field.</summary>
        public const int Message1FieldNumber = 1;
        /// <summary>
        /// Null means field 1 is absent. WriteTo, CalculateSize and GetHashCode skip it, and both
        /// MergeFrom overloads create an instance on demand.
        /// </summary>
        private global::BattleTech.Serialization.Structs.HBSMQueuedMessage message1_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::BattleTech.Serialization.Structs.HBSMQueuedMessage Message1 {
          get { return message1_; }
          // Unlike the string setters, this setter accepts null, which is how a caller clears the
          // nested message.
          set {
            message1_ = value;
          }
        }

        /// <summary>Field number for the "DestinationServerToken1" field.</summary>
        public const int DestinationServerToken1FieldNumber = 2;
        /// <summary>
        /// Strings start as "" rather than null, so the Length checks in WriteTo, CalculateSize,
        /// GetHashCode and MergeFrom never dereference null.
        /// </summary>
        private string destinationServerToken1_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string DestinationServerToken1 {
          get { return destinationServerToken1_; }
          set {
            // CheckNotNull throws ArgumentNullException on null, which keeps the non-null
            // invariant that the Length checks rely on. To clear the field, assign "".
            destinationServerToken1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "ClientToken1" field.</summary>
        public const int ClientToken1FieldNumber = 3;
        private string clientToken1_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string ClientToken1 {
          get { return clientToken1_; }
          set {
            clientToken1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "MessageID1" field.</summary>
        public const int MessageID1FieldNumber = 4;
        /// <summary>
        /// Zero is the default and counts as unset. A MessageID1 of 0 is not written, so a reader
        /// cannot tell it apart from a missing field.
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
        public const int SenderID1FieldNumber = 5;
        private string senderID1_ = "";
        /// <summary>
        /// SenderID1 is marked obsolete, but it is still copied, compared, hashed, written and
        /// parsed exactly like the other fields.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.ObsoleteAttribute()]
        public string SenderID1 {
          get { return senderID1_; }
          set {
            senderID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "PlayerID1" field.</summary>
        public const int PlayerID1FieldNumber = 6;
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
          // An object of any other type becomes null through the as cast, so the typed overload
          // returns false for it.
          return Equals(other as NetMessageCenterMessageDataContract);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(NetMessageCenterMessageDataContract other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // object.Equals treats two null nested messages as equal and otherwise defers to
          // HBSMQueuedMessage.Equals. The string fields below compare by value through the string
          // != operator.
          if (!object.Equals(Message1, other.Message1)) return false;
          if (DestinationServerToken1 != other.DestinationServerToken1) return false;
          if (ClientToken1 != other.ClientToken1) return false;
          if (MessageID1 != other.MessageID1) return false;
          if (SenderID1 != other.SenderID1) return false;
          if (PlayerID1 != other.PlayerID1) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          // Starts at 1 and XORs in only the non-default fields, so an all-default instance hashes
          // to 1.
          int hash = 1;
          if (message1_ != null) hash ^= Message1.GetHashCode();
          if (DestinationServerToken1.Length != 0) hash ^= DestinationServerToken1.GetHashCode();
          if (ClientToken1.Length != 0) hash ^= ClientToken1.GetHashCode();
          if (MessageID1 != 0) hash ^= MessageID1.GetHashCode();
          if (SenderID1.Length != 0) hash ^= SenderID1.GetHashCode();
          if (PlayerID1.Length != 0) hash ^= PlayerID1.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          // Produces JSON text of the fields through the library's diagnostic formatter. The
          // output is for logs and debugging, not the binary wire format.
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          if (message1_ != null) {
            output.WriteRawTag(10);
            // WriteMessage emits the nested message's length before its bytes. That length comes
            // from the nested CalculateSize, which therefore has to agree with what the nested
            // WriteTo writes.
            output.WriteMessage(Message1);
          }
          if (DestinationServerToken1.Length != 0) {
            output.WriteRawTag(18);
            output.WriteString(DestinationServerToken1);
          }
          if (ClientToken1.Length != 0) {
            output.WriteRawTag(26);
            output.WriteString(ClientToken1);
          }
          if (MessageID1 != 0) {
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
          if (message1_ != null) {
            // ComputeMessageSize counts the nested message's length prefix plus its own
            // CalculateSize result.
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(Message1);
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
        public void MergeFrom(NetMessageCenterMessageDataContract other) {
          if (other == null) {
            return;
          }
          if (other.message1_ != null) {
            if (message1_ == null) {
              message1_ = new global::BattleTech.Serialization.Structs.HBSMQueuedMessage();
            }
            // Merges into this instance's own nested message, creating it first if absent, so the
            // two messages never share the nested object.
            Message1.MergeFrom(other.Message1);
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
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
            default:
              input.SkipLastField();
              break;
            // A repeated field-1 entry merges into the existing nested instance instead of
            // replacing it, which is protobuf's rule for embedded messages.
            case 10: {
              if (message1_ == null) {
                message1_ = new global::BattleTech.Serialization.Structs.HBSMQueuedMessage();
              }
              input.ReadMessage(message1_);
              break;
            }
            case 18: {
              // For string and scalar fields, a later occurrence of the same tag overwrites an
              // earlier one, so the last value wins.
              DestinationServerToken1 = input.ReadString();
              break;
            }
            case 26: {
              ClientToken1 = input.ReadString();
              break;
            }
            case 32: {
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

      /// <summary>
      /// The factory gives each parse a fresh default instance, so nothing carries over between
      /// parses.
      /// </summary>
      private static readonly pb::MessageParser<NetMessageCenterMessageDataContract> _parser = new pb::MessageParser<NetMessageCenterMessageDataContract>(() => new NetMessageCenterMessageDataContract());
    }

    /// <summary>
    /// Carries a nested HBSMQueuedMessage, tokens and a message ID, plus an int32 seed as field 2.
    /// The seed pushes the tokens and MessageID1 to fields 3 to 5, so their tags differ from the
    /// sibling classes, and there are no sender or player fields. Every data property is marked
    /// obsolete but is still fully serialized and compared.
    /// </summary>
    public sealed class NetworkGameVerificationMessageDataContract : pb::IMessage<NetworkGameVerificationMessageDataContract> {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<NetworkGameVerificationMessageDataContract> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
        // Same lookup-by-position rule as the other descriptors. This index has to match this
        // type's place in the MessageTypes list.
        get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[265]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public NetworkGameVerificationMessageDataContract() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public NetworkGameVerificationMessageDataContract(NetworkGameVerificationMessageDataContract other) : this() {
            // As in the other copy constructor, only the nested message gets a new instance. The
            // seed, ID and strings are copied from the backing fields.
            MessageCenterMessage1 = other.messageCenterMessage1_ != null ? other.MessageCenterMessage1.Clone() : null;
            currentNetworkSeed1_ = other.currentNetworkSeed1_;
            destinationServerToken1_ = other.destinationServerToken1_;
            clientToken1_ = other.clientToken1_;
            messageID1_ = other.messageID1_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public NetworkGameVerificationMessageDataContract Clone() {
            return new NetworkGameVerificationMessageDataContract(this);
        }

        /// <summary>Field number for the "MessageCenterMessage1" field.</summary>
        public const int MessageCenterMessage1FieldNumber = 1;
        /// <summary>
        /// The nested message uses the same null-means-absent convention as Message1 in the sibling
        /// class.
        /// </summary>
        private global::BattleTech.Serialization.Structs.HBSMQueuedMessage messageCenterMessage1_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.ObsoleteAttribute()]
        public global::BattleTech.Serialization.Structs.HBSMQueuedMessage MessageCenterMessage1 {
          get { return messageCenterMessage1_; }
          set {
            messageCenterMessage1_ = value;
          }
        }

        /// <summary>Field number for the "CurrentNetworkSeed1" field.</summary>
        public const int CurrentNetworkSeed1FieldNumber = 2;
        /// <summary>
        /// Signed int32 seed. Zero counts as unset and is not written, so a seed of 0 and a missing
        /// seed read back the same.
        /// </summary>
        private int currentNetworkSeed1_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.ObsoleteAttribute()]
        public int CurrentNetworkSeed1 {
          get { return currentNetworkSeed1_; }
          set {
            currentNetworkSeed1_ = value;
          }
        }

        /// <summary>Field number for the "DestinationServerToken1" field.</summary>
        public const int DestinationServerToken1FieldNumber = 3;
        private string destinationServerToken1_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.ObsoleteAttribute()]
        public string DestinationServerToken1 {
          get { return destinationServerToken1_; }
          set {
            // Same not-null rule as the other string setters: passing null throws, and "" clears
            // the field.
            destinationServerToken1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "ClientToken1" field.</summary>
        public const int ClientToken1FieldNumber = 4;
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
        public const int MessageID1FieldNumber = 5;
        /// <summary>
        /// Field 5 here, whereas MessageID1 is field 4 in NetMessageCenterMessageDataContract and
        /// field 3 in NetworkMessageDataContract.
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

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as NetworkGameVerificationMessageDataContract);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(NetworkGameVerificationMessageDataContract other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // Compares the nested message first, then the seed and the remaining fields. Any
          // mismatch returns false at once.
          if (!object.Equals(MessageCenterMessage1, other.MessageCenterMessage1)) return false;
          if (CurrentNetworkSeed1 != other.CurrentNetworkSeed1) return false;
          if (DestinationServerToken1 != other.DestinationServerToken1) return false;
          if (ClientToken1 != other.ClientToken1) return false;
          if (MessageID1 != other.MessageID1) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          int hash = 1;
          if (messageCenterMessage1_ != null) hash ^= MessageCenterMessage1.GetHashCode();
          // The seed contributes only when non-zero, which mirrors the write condition so that
          // default fields never affect the hash.
          if (CurrentNetworkSeed1 != 0) hash ^= CurrentNetworkSeed1.GetHashCode();
          if (DestinationServerToken1.Length != 0) hash ^= DestinationServerToken1.GetHashCode();
          if (ClientToken1.Length != 0) hash ^= ClientToken1.GetHashCode();
          if (MessageID1 != 0) hash ^= MessageID1.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          if (messageCenterMessage1_ != null) {
            output.WriteRawTag(10);
            output.WriteMessage(MessageCenterMessage1);
          }
          if (CurrentNetworkSeed1 != 0) {
            // Tag 16 is field 2 as a varint. WriteInt32 sign-extends negative values, so any
            // negative seed takes 10 bytes on the wire.
            output.WriteRawTag(16);
            output.WriteInt32(CurrentNetworkSeed1);
          }
          if (DestinationServerToken1.Length != 0) {
            // DestinationServerToken1 uses tag 26 (field 3) here but tag 18 (field 2) in
            // NetMessageCenterMessageDataContract. Bytes from one type therefore do not decode
            // into the matching fields of the other.
            output.WriteRawTag(26);
            output.WriteString(DestinationServerToken1);
          }
          if (ClientToken1.Length != 0) {
            output.WriteRawTag(34);
            output.WriteString(ClientToken1);
          }
          if (MessageID1 != 0) {
            output.WriteRawTag(40);
            output.WriteUInt32(MessageID1);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          if (messageCenterMessage1_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(MessageCenterMessage1);
          }
          if (CurrentNetworkSeed1 != 0) {
            // ComputeInt32Size returns 10 for a negative value, matching the sign-extended varint
            // from WriteInt32. So a seed of -1 adds 1 + 10 = 11 bytes, and a seed of 5 adds 2.
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurrentNetworkSeed1);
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
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(NetworkGameVerificationMessageDataContract other) {
          if (other == null) {
            return;
          }
          if (other.messageCenterMessage1_ != null) {
            if (messageCenterMessage1_ == null) {
              messageCenterMessage1_ = new global::BattleTech.Serialization.Structs.HBSMQueuedMessage();
            }
            MessageCenterMessage1.MergeFrom(other.MessageCenterMessage1);
          }
          if (other.CurrentNetworkSeed1 != 0) {
            CurrentNetworkSeed1 = other.CurrentNetworkSeed1;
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
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // Tags 16 and 40 carry varints, and 10, 26 and 34 are length-delimited. Any other tag,
          // including those the sibling classes use for their sender and player fields, is
          // skipped.
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
            default:
              input.SkipLastField();
              break;
            case 10: {
              if (messageCenterMessage1_ == null) {
                messageCenterMessage1_ = new global::BattleTech.Serialization.Structs.HBSMQueuedMessage();
              }
              input.ReadMessage(messageCenterMessage1_);
              break;
            }
            case 16: {
              // ReadInt32 keeps the low 32 bits of the varint, so the 10-byte encoding of a
              // negative seed decodes back to the same negative value.
              CurrentNetworkSeed1 = input.ReadInt32();
              break;
            }
            case 26: {
              DestinationServerToken1 = input.ReadString();
              break;
            }
            case 34: {
              ClientToken1 = input.ReadString();
              break;
            }
            case 40: {
              MessageID1 = input.ReadUInt32();
              break;
            }
          }
          }
        }

      /// <summary>
      /// Parser factory for this type. Each parse starts from a default instance with a null nested
      /// message and a zero seed.
      /// </summary>
      private static readonly pb::MessageParser<NetworkGameVerificationMessageDataContract> _parser = new pb::MessageParser<NetworkGameVerificationMessageDataContract>(() => new NetworkGameVerificationMessageDataContract());
    }

    /// <summary>
    /// Holds the same token, message ID, sender and player fields as
    /// NetMessageCenterMessageDataContract but has no nested message. Each field number is
    /// therefore one lower: DestinationServerToken1 is field 1 and PlayerID1 is field 5.
    /// </summary>
    public sealed class NetworkMessageDataContract : pb::IMessage<NetworkMessageDataContract> {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<NetworkMessageDataContract> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
        // Descriptor looked up by position, under the same ordering rule as the two classes above.
        get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[266]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public NetworkMessageDataContract() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public NetworkMessageDataContract(NetworkMessageDataContract other) : this() {
            // With no nested message, every backing field is a string or uint. Assigning them
            // directly already yields a copy whose later property changes leave the source
            // untouched.
            destinationServerToken1_ = other.destinationServerToken1_;
            clientToken1_ = other.clientToken1_;
            messageID1_ = other.messageID1_;
            senderID1_ = other.senderID1_;
            playerID1_ = other.playerID1_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public NetworkMessageDataContract Clone() {
            return new NetworkMessageDataContract(this);
        }

        /// <summary>Field number for the "DestinationServerToken1" field.</summary>
        public const int DestinationServerToken1FieldNumber = 1;
        private string destinationServerToken1_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string DestinationServerToken1 {
          get { return destinationServerToken1_; }
          set {
            destinationServerToken1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "ClientToken1" field.</summary>
        public const int ClientToken1FieldNumber = 2;
        private string clientToken1_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string ClientToken1 {
          get { return clientToken1_; }
          set {
            clientToken1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "MessageID1" field.</summary>
        public const int MessageID1FieldNumber = 3;
        private uint messageID1_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint MessageID1 {
          get { return messageID1_; }
          set {
            messageID1_ = value;
          }
        }

        /// <summary>Field number for the "SenderID1" field.</summary>
        public const int SenderID1FieldNumber = 4;
        private string senderID1_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.ObsoleteAttribute()]
        public string SenderID1 {
          get { return senderID1_; }
          set {
            // Obsolete like its counterpart in NetMessageCenterMessageDataContract, but it still
            // takes part in every serialization and comparison path.
            senderID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "PlayerID1" field.</summary>
        public const int PlayerID1FieldNumber = 5;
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
          return Equals(other as NetworkMessageDataContract);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(NetworkMessageDataContract other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // All fields are strings or a uint, so equality is a plain value comparison with no
          // nested Equals call.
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
          // Same XOR scheme as the other classes. An instance with all strings empty and
          // MessageID1 of 0 hashes to 1.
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
          if (DestinationServerToken1.Length != 0) {
            output.WriteRawTag(10);
            output.WriteString(DestinationServerToken1);
          }
          if (ClientToken1.Length != 0) {
            output.WriteRawTag(18);
            output.WriteString(ClientToken1);
          }
          if (MessageID1 != 0) {
            output.WriteRawTag(24);
            output.WriteUInt32(MessageID1);
          }
          if (SenderID1.Length != 0) {
            output.WriteRawTag(34);
            output.WriteString(SenderID1);
          }
          if (PlayerID1.Length != 0) {
            output.WriteRawTag(42);
            output.WriteString(PlayerID1);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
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
        public void MergeFrom(NetworkMessageDataContract other) {
          if (other == null) {
            return;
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
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
            default:
              input.SkipLastField();
              break;
            case 10: {
              DestinationServerToken1 = input.ReadString();
              break;
            }
            case 18: {
              ClientToken1 = input.ReadString();
              break;
            }
            case 24: {
              MessageID1 = input.ReadUInt32();
              break;
            }
            case 34: {
              SenderID1 = input.ReadString();
              break;
            }
            case 42: {
              PlayerID1 = input.ReadString();
              break;
            }
          }
          }
        }

      /// <summary>
      /// Parser factory for this type. Every parse begins from empty strings and a zero message ID.
      /// </summary>
      private static readonly pb::MessageParser<NetworkMessageDataContract> _parser = new pb::MessageParser<NetworkMessageDataContract>(() => new NetworkMessageDataContract());
    }

    #endregion

}
