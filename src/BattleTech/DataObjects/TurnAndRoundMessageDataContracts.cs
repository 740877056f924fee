/*
 * Defines four Protocol Buffers message classes for turn and round events, each carrying an int
 * MessageIndex1 plus zero to four string identifiers. To send a message, CalculateSize predicts
 * the byte count and WriteTo emits each non-default field as a wire tag followed by its value. To
 * receive one, the static Parser creates an empty instance and MergeFrom(CodedInputStream) reads
 * tags until the input ends, skipping tags it does not know. MergeFrom(other) overlays only the
 * non-default fields of another instance, and Clone copies every field. The classes share no
 * mutable state; they only share the reflection descriptor in DataObjectsReflection, looked up by
 * index.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {


    /// <summary>
    /// Turn Actor Activate Message Data Contract
    /// TurnActorActivateMessage
    /// </summary>
    public sealed class TurnActorActivateMessageDataContract : pb::IMessage<TurnActorActivateMessageDataContract> {
        /// <summary>
        /// Parser builds each result by calling this factory for a fresh empty instance and then
        /// merging the input into it. Fields missing from the input therefore keep their defaults
        /// of 0 and empty string.
        /// </summary>
        private static readonly pb::MessageParser<TurnActorActivateMessageDataContract> _parser = new pb::MessageParser<TurnActorActivateMessageDataContract>(() => new TurnActorActivateMessageDataContract());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<TurnActorActivateMessageDataContract> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
            // Returns entry 232 of the shared descriptor's message list. The index must match this
            // class's position there, or reflection-based output such as ToString would describe
            // the wrong message type.
            get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[232]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            // Explicit IMessage implementation that forwards to the static Descriptor, so instance
            // and type lookups return the same descriptor.
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public TurnActorActivateMessageDataContract() {
        }

        /// <summary>
        /// Copies the backing fields directly, bypassing the setters' null checks; the source
        /// fields can never be null, so nothing is lost. Sharing the string references still yields
        /// an independent copy because .NET strings are immutable.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public TurnActorActivateMessageDataContract(TurnActorActivateMessageDataContract other) : this() {
            messageIndex1_ = other.messageIndex1_;
            turnActorGUID1_ = other.turnActorGUID1_;
            actingObjectGuid1_ = other.actingObjectGuid1_;
            affectedObjectGuid1_ = other.affectedObjectGuid1_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public TurnActorActivateMessageDataContract Clone() {
            // Delegates to the copy constructor, so a new field added to this class must be copied
            // there as well, or clones would silently drop it.
            return new TurnActorActivateMessageDataContract(this);
        }

        /// <summary>Field number for the "MessageIndex1" field.</summary>
        public const int MessageIndex1FieldNumber = 1;
        /// <summary>
        /// 0 doubles as "not set": WriteTo, CalculateSize and MergeFrom(other) all skip a zero, so
        /// an explicit 0 cannot be told apart from an absent field.
        /// </summary>
        private int messageIndex1_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int MessageIndex1 {
            get { return messageIndex1_; }
            set {
                messageIndex1_ = value;
            }
        }

        /// <summary>Field number for the "TurnActorGUID1" field.</summary>
        public const int TurnActorGUID1FieldNumber = 2;
        /// <summary>
        /// Starts as an empty string and can never become null, because the setter rejects null.
        /// Equals, GetHashCode, WriteTo and the merges call .Length on it without a null check and
        /// rely on this.
        /// </summary>
        private string turnActorGUID1_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string TurnActorGUID1 {
            get { return turnActorGUID1_; }
            set {
                // CheckNotNull throws ArgumentNullException for null; use an empty string to mean
                // "no identifier".
                turnActorGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "ActingObjectGuid1" field.</summary>
        public const int ActingObjectGuid1FieldNumber = 3;
        private string actingObjectGuid1_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string ActingObjectGuid1 {
            get { return actingObjectGuid1_; }
            set {
                actingObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "AffectedObjectGuid1" field.</summary>
        public const int AffectedObjectGuid1FieldNumber = 4;
        private string affectedObjectGuid1_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string AffectedObjectGuid1 {
            get { return affectedObjectGuid1_; }
            set {
                affectedObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
            // The as cast turns an object of any other type into null, which the typed overload
            // reports as unequal.
            return Equals(other as TurnActorActivateMessageDataContract);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(TurnActorActivateMessageDataContract other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            // Compares field by field, using ordinal string equality for the identifiers; two
            // instances built separately with the same values are equal.
            if (MessageIndex1 != other.MessageIndex1) return false;
            if (TurnActorGUID1 != other.TurnActorGUID1) return false;
            if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
            if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
            return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
            // Starts at 1 and XORs in the hash of each non-default field. Default fields are left
            // out, so an empty message hashes to 1, and instances that Equals calls equal hash
            // alike.
            int hash = 1;
            if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
            if (TurnActorGUID1.Length != 0) hash ^= TurnActorGUID1.GetHashCode();
            if (ActingObjectGuid1.Length != 0) hash ^= ActingObjectGuid1.GetHashCode();
            if (AffectedObjectGuid1.Length != 0) hash ^= AffectedObjectGuid1.GetHashCode();
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
            // Renders the fields as JSON text for logging and debugging; it is not the binary wire
            // format written by WriteTo.
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            // Tag 8 is field number 1 shifted left three bits with wire type 0 (varint): (1 << 3)
            // | 0 = 8. A zero index is not written at all.
            if (MessageIndex1 != 0) {
                output.WriteRawTag(8);
                output.WriteInt32(MessageIndex1);
            }
            if (TurnActorGUID1.Length != 0) {
                // Tag 18 is (2 << 3) | 2, meaning field 2 with a length-delimited value.
                // WriteString writes the UTF-8 byte length and then the bytes, and empty strings
                // are omitted.
                output.WriteRawTag(18);
                output.WriteString(TurnActorGUID1);
            }
            if (ActingObjectGuid1.Length != 0) {
                output.WriteRawTag(26);
                output.WriteString(ActingObjectGuid1);
            }
            if (AffectedObjectGuid1.Length != 0) {
                output.WriteRawTag(34);
                output.WriteString(AffectedObjectGuid1);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            // Must skip and count exactly the fields that WriteTo writes. Each tag costs 1 byte
            // because every tag here is below 128. For example, MessageIndex1 = 5 and
            // TurnActorGUID1 = "abc" give (1 + 1) + (1 + 1 length byte + 3) = 7 bytes; a negative
            // index costs 1 + 10 bytes.
            int size = 0;
            if (MessageIndex1 != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
            }
            if (TurnActorGUID1.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(TurnActorGUID1);
            }
            if (ActingObjectGuid1.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(ActingObjectGuid1);
            }
            if (AffectedObjectGuid1.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(AffectedObjectGuid1);
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(TurnActorActivateMessageDataContract other) {
            // A null source is treated as an empty message, so the call changes nothing.
            if (other == null) {
                return;
            }
            // Copies only the non-default fields of the source. A 0 or empty string in other
            // therefore never clears a value already held here.
            if (other.MessageIndex1 != 0) {
                MessageIndex1 = other.MessageIndex1;
            }
            if (other.TurnActorGUID1.Length != 0) {
                TurnActorGUID1 = other.TurnActorGUID1;
            }
            if (other.ActingObjectGuid1.Length != 0) {
                ActingObjectGuid1 = other.ActingObjectGuid1;
            }
            if (other.AffectedObjectGuid1.Length != 0) {
                AffectedObjectGuid1 = other.AffectedObjectGuid1;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            // ReadTag returns 0 once the input is exhausted, which ends the loop; the fields are
            // read in whatever order they arrive.
            while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
                default:
                // Tags this class does not know are consumed and discarded rather than stored, so
                // re-serializing such a message drops them.
                input.SkipLastField();
                break;
                case 8: {
                    // If a field appears more than once, each read overwrites the previous one, so
                    // the last occurrence wins.
                    MessageIndex1 = input.ReadInt32();
                    break;
                }
                case 18: {
                    TurnActorGUID1 = input.ReadString();
                    break;
                }
                case 26: {
                    ActingObjectGuid1 = input.ReadString();
                    break;
                }
                case 34: {
                    AffectedObjectGuid1 = input.ReadString();
                    break;
                }
            }
            }
        }
    }

    /// <summary>
    /// Ready To Move Message Data Contract
    /// ReadyToMoveMessage
    /// </summary>
    public sealed class ReadyToMoveMessageDataContract : pb::IMessage<ReadyToMoveMessageDataContract> {
        /// <summary>
        /// Same parsing path as the other classes: a new empty instance, then a stream merge that
        /// only recognises tag 8.
        /// </summary>
        private static readonly pb::MessageParser<ReadyToMoveMessageDataContract> _parser = new pb::MessageParser<ReadyToMoveMessageDataContract>(() => new ReadyToMoveMessageDataContract());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<ReadyToMoveMessageDataContract> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
            // Entry 233 of the shared descriptor's message list; it must stay aligned with this
            // class's position there.
            get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[233]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ReadyToMoveMessageDataContract() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ReadyToMoveMessageDataContract(ReadyToMoveMessageDataContract other) : this() {
            // MessageIndex1 is the only state, so the clone is a one-field copy.
            messageIndex1_ = other.messageIndex1_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ReadyToMoveMessageDataContract Clone() {
            return new ReadyToMoveMessageDataContract(this);
        }

        /// <summary>Field number for the "MessageIndex1" field.</summary>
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
            // Any other type, including the other contracts in this file with the same field,
            // compares unequal.
            return Equals(other as ReadyToMoveMessageDataContract);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(ReadyToMoveMessageDataContract other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            // Two instances with the same index are equal regardless of how they were built.
            if (MessageIndex1 != other.MessageIndex1) return false;
            return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
            int hash = 1;
            // An instance with index 0 hashes to 1, the same as any empty message.
            if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            // With index 0 the message serializes to zero bytes, and parsing zero bytes gives back
            // an instance with index 0.
            if (MessageIndex1 != 0) {
                output.WriteRawTag(8);
                output.WriteInt32(MessageIndex1);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            // 1 tag byte plus the varint length of the index: for example, 300 needs 2 varint
            // bytes, giving 3.
            if (MessageIndex1 != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(ReadyToMoveMessageDataContract other) {
            // A null source leaves this instance unchanged.
            if (other == null) {
                return;
            }
            // A source index of 0 cannot reset a non-zero index held here.
            if (other.MessageIndex1 != 0) {
                MessageIndex1 = other.MessageIndex1;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            // Reads until ReadTag returns 0 at the end of input.
            while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
                default:
                // Every tag other than 8 is skipped and lost, including string fields that the
                // other contracts would carry.
                input.SkipLastField();
                break;
                case 8: {
                    // Repeated tag-8 entries overwrite one another, so the last value wins.
                    MessageIndex1 = input.ReadInt32();
                    break;
                }
            }
            }
        }
    }

    /// <summary>
    /// Turn Actor Activate Complete Message Data Contract
    /// TurnActorActivateCompleteMessage
    /// </summary>
    public sealed class TurnActorActivateCompleteMessageDataContract : pb::IMessage<TurnActorActivateCompleteMessageDataContract> {
        /// <summary>
        /// Same factory-then-merge parsing path, here across five recognised tags.
        /// </summary>
        private static readonly pb::MessageParser<TurnActorActivateCompleteMessageDataContract> _parser = new pb::MessageParser<TurnActorActivateCompleteMessageDataContract>(() => new TurnActorActivateCompleteMessageDataContract());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<TurnActorActivateCompleteMessageDataContract> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
            // Entry 234 of the shared descriptor's message list; it must match this class's
            // position there.
            get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[234]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public TurnActorActivateCompleteMessageDataContract() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public TurnActorActivateCompleteMessageDataContract(TurnActorActivateCompleteMessageDataContract other) : this() {
            // Copies all five backing fields, one more than TurnActorActivateMessageDataContract
            // because ActorGUID1 is added.
            messageIndex1_ = other.messageIndex1_;
            actorGUID1_ = other.actorGUID1_;
            turnActorGUID1_ = other.turnActorGUID1_;
            actingObjectGuid1_ = other.actingObjectGuid1_;
            affectedObjectGuid1_ = other.affectedObjectGuid1_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public TurnActorActivateCompleteMessageDataContract Clone() {
            return new TurnActorActivateCompleteMessageDataContract(this);
        }

        /// <summary>Field number for the "MessageIndex1" field.</summary>
        public const int MessageIndex1FieldNumber = 1;
        private int messageIndex1_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int MessageIndex1 {
            get { return messageIndex1_; }
            set {
                messageIndex1_ = value;
            }
        }

        /// <summary>Field number for the "ActorGUID1" field.</summary>
        public const int ActorGUID1FieldNumber = 2;
        /// <summary>
        /// ActorGUID1 takes field number 2 here, which moves TurnActorGUID1, ActingObjectGuid1 and
        /// AffectedObjectGuid1 to 3, 4 and 5. Identically named properties therefore carry
        /// different tags than in the other contracts in this file.
        /// </summary>
        private string actorGUID1_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string ActorGUID1 {
            get { return actorGUID1_; }
            set {
                actorGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "TurnActorGUID1" field.</summary>
        public const int TurnActorGUID1FieldNumber = 3;
        private string turnActorGUID1_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string TurnActorGUID1 {
            get { return turnActorGUID1_; }
            set {
                turnActorGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "ActingObjectGuid1" field.</summary>
        public const int ActingObjectGuid1FieldNumber = 4;
        private string actingObjectGuid1_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string ActingObjectGuid1 {
            get { return actingObjectGuid1_; }
            set {
                actingObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "AffectedObjectGuid1" field.</summary>
        public const int AffectedObjectGuid1FieldNumber = 5;
        private string affectedObjectGuid1_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string AffectedObjectGuid1 {
            get { return affectedObjectGuid1_; }
            set {
                affectedObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
            return Equals(other as TurnActorActivateCompleteMessageDataContract);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(TurnActorActivateCompleteMessageDataContract other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            if (MessageIndex1 != other.MessageIndex1) return false;
            // All five fields must match, including ActorGUID1, which the other contracts in this
            // file lack.
            if (ActorGUID1 != other.ActorGUID1) return false;
            if (TurnActorGUID1 != other.TurnActorGUID1) return false;
            if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
            if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
            return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
            int hash = 1;
            if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
            // Like the other hashes, this XORs only non-empty values, so an unset ActorGUID1
            // contributes nothing.
            if (ActorGUID1.Length != 0) hash ^= ActorGUID1.GetHashCode();
            if (TurnActorGUID1.Length != 0) hash ^= TurnActorGUID1.GetHashCode();
            if (ActingObjectGuid1.Length != 0) hash ^= ActingObjectGuid1.GetHashCode();
            if (AffectedObjectGuid1.Length != 0) hash ^= AffectedObjectGuid1.GetHashCode();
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
            if (ActorGUID1.Length != 0) {
                // Tag 18 marks ActorGUID1 here, whereas in TurnActorActivateMessageDataContract
                // and RoundEndMessageDataContract the same tag marks TurnActorGUID1. Bytes from
                // those messages parsed with this class would assign the identifiers to the wrong
                // properties.
                output.WriteRawTag(18);
                output.WriteString(ActorGUID1);
            }
            if (TurnActorGUID1.Length != 0) {
                output.WriteRawTag(26);
                output.WriteString(TurnActorGUID1);
            }
            if (ActingObjectGuid1.Length != 0) {
                output.WriteRawTag(34);
                output.WriteString(ActingObjectGuid1);
            }
            if (AffectedObjectGuid1.Length != 0) {
                // Tag 42 is (5 << 3) | 2: field 5 with a length-delimited value.
                output.WriteRawTag(42);
                output.WriteString(AffectedObjectGuid1);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            if (MessageIndex1 != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
            }
            // Each non-empty string costs its tag byte plus ComputeStringSize, which counts the
            // length prefix and the UTF-8 bytes. For example, a 36-character ASCII identifier
            // costs 1 + 1 + 36 = 38 bytes.
            if (ActorGUID1.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(ActorGUID1);
            }
            if (TurnActorGUID1.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(TurnActorGUID1);
            }
            if (ActingObjectGuid1.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(ActingObjectGuid1);
            }
            if (AffectedObjectGuid1.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(AffectedObjectGuid1);
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(TurnActorActivateCompleteMessageDataContract other) {
            // A null source is a no-op.
            if (other == null) {
                return;
            }
            if (other.MessageIndex1 != 0) {
                MessageIndex1 = other.MessageIndex1;
            }
            // An empty ActorGUID1 in the source leaves this instance's value unchanged; only
            // non-empty strings overwrite.
            if (other.ActorGUID1.Length != 0) {
                ActorGUID1 = other.ActorGUID1;
            }
            if (other.TurnActorGUID1.Length != 0) {
                TurnActorGUID1 = other.TurnActorGUID1;
            }
            if (other.ActingObjectGuid1.Length != 0) {
                ActingObjectGuid1 = other.ActingObjectGuid1;
            }
            if (other.AffectedObjectGuid1.Length != 0) {
                AffectedObjectGuid1 = other.AffectedObjectGuid1;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            // Loops until ReadTag reports the end of input with 0.
            while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
                default:
                // Unknown tags, such as any from a field numbered above 5, are skipped and not
                // kept.
                input.SkipLastField();
                break;
                case 8: {
                    MessageIndex1 = input.ReadInt32();
                    break;
                }
                case 18: {
                    ActorGUID1 = input.ReadString();
                    break;
                }
                case 26: {
                    TurnActorGUID1 = input.ReadString();
                    break;
                }
                case 34: {
                    ActingObjectGuid1 = input.ReadString();
                    break;
                }
                // Tag 42 is the last field recognised here; any case added for a new field must
                // use the matching tag in WriteTo as well.
                case 42: {
                    AffectedObjectGuid1 = input.ReadString();
                    break;
                }
            }
            }
        }
    }

    /// <summary>
    /// Round End Message Data Contract
    /// RoundEndMessage
    /// </summary>
    public sealed class RoundEndMessageDataContract : pb::IMessage<RoundEndMessageDataContract> {
        /// <summary>
        /// Same parsing path as the other contracts; the field layout matches
        /// TurnActorActivateMessageDataContract.
        /// </summary>
        private static readonly pb::MessageParser<RoundEndMessageDataContract> _parser = new pb::MessageParser<RoundEndMessageDataContract>(() => new RoundEndMessageDataContract());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<RoundEndMessageDataContract> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
            // Entry 235 of the shared descriptor's message list; it must stay aligned with this
            // class's position there.
            get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[235]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public RoundEndMessageDataContract() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public RoundEndMessageDataContract(RoundEndMessageDataContract other) : this() {
            // Copies the same four fields, with the same numbers, as
            // TurnActorActivateMessageDataContract.
            messageIndex1_ = other.messageIndex1_;
            turnActorGUID1_ = other.turnActorGUID1_;
            actingObjectGuid1_ = other.actingObjectGuid1_;
            affectedObjectGuid1_ = other.affectedObjectGuid1_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public RoundEndMessageDataContract Clone() {
            return new RoundEndMessageDataContract(this);
        }

        /// <summary>Field number for the "MessageIndex1" field.</summary>
        public const int MessageIndex1FieldNumber = 1;
        /// <summary>
        /// Zero means unset here too: it is never written and never merged over an existing value.
        /// </summary>
        private int messageIndex1_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int MessageIndex1 {
            get { return messageIndex1_; }
            set {
                messageIndex1_ = value;
            }
        }

        /// <summary>Field number for the "TurnActorGUID1" field.</summary>
        public const int TurnActorGUID1FieldNumber = 2;
        private string turnActorGUID1_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string TurnActorGUID1 {
            get { return turnActorGUID1_; }
            set {
                // A null assignment throws, which keeps the .Length checks elsewhere in this class
                // valid.
                turnActorGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "ActingObjectGuid1" field.</summary>
        public const int ActingObjectGuid1FieldNumber = 3;
        private string actingObjectGuid1_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string ActingObjectGuid1 {
            get { return actingObjectGuid1_; }
            set {
                actingObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "AffectedObjectGuid1" field.</summary>
        public const int AffectedObjectGuid1FieldNumber = 4;
        private string affectedObjectGuid1_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string AffectedObjectGuid1 {
            get { return affectedObjectGuid1_; }
            set {
                affectedObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
            // A TurnActorActivateMessageDataContract with identical fields still compares unequal,
            // because the type cast fails.
            return Equals(other as RoundEndMessageDataContract);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(RoundEndMessageDataContract other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            // Four field comparisons in declaration order; the first mismatch returns false.
            if (MessageIndex1 != other.MessageIndex1) return false;
            if (TurnActorGUID1 != other.TurnActorGUID1) return false;
            if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
            if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
            return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
            int hash = 1;
            // Default fields are left out of the XOR, so an instance with every field at default
            // hashes to 1.
            if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
            if (TurnActorGUID1.Length != 0) hash ^= TurnActorGUID1.GetHashCode();
            if (ActingObjectGuid1.Length != 0) hash ^= ActingObjectGuid1.GetHashCode();
            if (AffectedObjectGuid1.Length != 0) hash ^= AffectedObjectGuid1.GetHashCode();
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            // The tags 8, 18, 26 and 34 are the same as in TurnActorActivateMessageDataContract,
            // so bytes written by either class parse the same way with the other.
            if (MessageIndex1 != 0) {
                output.WriteRawTag(8);
                output.WriteInt32(MessageIndex1);
            }
            if (TurnActorGUID1.Length != 0) {
                output.WriteRawTag(18);
                output.WriteString(TurnActorGUID1);
            }
            if (ActingObjectGuid1.Length != 0) {
                output.WriteRawTag(26);
                output.WriteString(ActingObjectGuid1);
            }
            if (AffectedObjectGuid1.Length != 0) {
                output.WriteRawTag(34);
                output.WriteString(AffectedObjectGuid1);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            // Has to count exactly the fields WriteTo writes; a mismatch would make the predicted
            // size disagree with the bytes actually written.
            int size = 0;
            if (MessageIndex1 != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
            }
            if (TurnActorGUID1.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(TurnActorGUID1);
            }
            if (ActingObjectGuid1.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(ActingObjectGuid1);
            }
            if (AffectedObjectGuid1.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(AffectedObjectGuid1);
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(RoundEndMessageDataContract other) {
            // Null input is ignored.
            if (other == null) {
                return;
            }
            if (other.MessageIndex1 != 0) {
                MessageIndex1 = other.MessageIndex1;
            }
            // Empty strings in the source are treated as absent and do not overwrite.
            if (other.TurnActorGUID1.Length != 0) {
                TurnActorGUID1 = other.TurnActorGUID1;
            }
            if (other.ActingObjectGuid1.Length != 0) {
                ActingObjectGuid1 = other.ActingObjectGuid1;
            }
            if (other.AffectedObjectGuid1.Length != 0) {
                AffectedObjectGuid1 = other.AffectedObjectGuid1;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            // Runs until ReadTag returns 0 at the end of input.
            while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
                default:
                // Unrecognised fields are skipped and discarded.
                input.SkipLastField();
                break;
                case 8: {
                    MessageIndex1 = input.ReadInt32();
                    break;
                }
                case 18: {
                    TurnActorGUID1 = input.ReadString();
                    break;
                }
                case 26: {
                    ActingObjectGuid1 = input.ReadString();
                    break;
                }
                case 34: {
                    // Tag 34 carries field 4 as a length-delimited string; if it appears more than
                    // once, the last value wins.
                    AffectedObjectGuid1 = input.ReadString();
                    break;
                }
            }
            }
        }
    }
}
#endregion


#pragma warning restore 1591, 0612, 3021
