/*
 * Represents one event record as a protobuf message of nine fields: three strings, four int32
 * values and two nested messages. It converts the record to and from the wire format. The static
 * Parser creates empty instances and fills them through MergeFrom(CodedInputStream). WriteTo and
 * CalculateSize walk the fields in the same order and must agree on every byte, because the
 * protobuf library uses CalculateSize to write a nested message's length prefix before its bytes.
 * A field at its default (empty string, zero or null message) is left out of the encoding, the
 * hash and the field merge, so after a round trip an unset field and a default one look the same.
 * Clone, the copy constructor and Equals all go into the two nested messages.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {

    public sealed class EventDataContract : IMessage<EventDataContract>, IMessage, IEquatable<EventDataContract>, IDeepCloneable<EventDataContract> {

        /// <summary>
        /// Shared by every caller; the lambda gives the parser a fresh empty instance for each
        /// parse, which MergeFrom(CodedInputStream) then fills.
        /// </summary>
        private static readonly MessageParser<EventDataContract> _parser = new MessageParser<EventDataContract>(() => new EventDataContract());

        /// <summary>
        /// Each wire tag used below is (field number &lt;&lt; 3) | wire type. For example, field 1
        /// as a length-delimited string gives 1*8+2 = 10, and field 2 as a varint gives 2*8+0 = 16.
        /// </summary>
        public const int SerStatName1FieldNumber = 1;
        public const int Uid1FieldNumber = 2;
        public const int SourceUID1FieldNumber = 3;
        public const int StackItemUID1FieldNumber = 4;
        public const int StatName1FieldNumber = 5;
        public const int StatUID1FieldNumber = 6;
        public const int Operation1FieldNumber = 7;
        public const int ModValue1FieldNumber = 8;
        public const int ModIndex1FieldNumber = 9;

        /// <summary>
        /// Strings start empty rather than null, and their setters refuse null, so the Length
        /// checks below never see null.
        /// </summary>
        private string serStatName1_ = "";
        private int uid1_;
        private string sourceUID1_ = "";
        private int stackItemUID1_;
        private string statName1_ = "";
        private int statUID1_;
        /// <summary>
        /// Message-typed fields stay null until they are set or read from input; null means absent,
        /// and that is what the null checks in WriteTo, CalculateSize and MergeFrom test.
        /// </summary>
        private EnumMember operation1_;
        private NestedClass modValue1_;
        private int modIndex1_;

        [DebuggerNonUserCode]
        public static MessageParser<EventDataContract> Parser {
            get { return _parser; }
        }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor {
            // Looks up this message's descriptor by its position, 702, in DataObjectsReflection's
            // message list.
            get { return DataObjectsReflection.Descriptor.MessageTypes[702]; }
        }

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        public EventDataContract() {
        }

        [DebuggerNonUserCode]
        public EventDataContract(EventDataContract other) : this() {
            // Strings are immutable, so copying the reference is enough; only the two nested
            // messages need Clone so that the copy does not share them with the source.
            serStatName1_ = other.serStatName1_;
            uid1_ = other.uid1_;
            sourceUID1_ = other.sourceUID1_;
            stackItemUID1_ = other.stackItemUID1_;
            statName1_ = other.statName1_;
            statUID1_ = other.statUID1_;
            // After this clone, edits to the copy's Operation1 do not reach the source; a null
            // source field stays null.
            Operation1 = other.operation1_ != null ? other.Operation1.Clone() : null;
            ModValue1 = other.modValue1_ != null ? other.ModValue1.Clone() : null;
            modIndex1_ = other.modIndex1_;
        }

        [DebuggerNonUserCode]
        public EventDataContract Clone() {
            return new EventDataContract(this);
        }

        [DebuggerNonUserCode]
        public string SerStatName1 {
            get { return serStatName1_; }
            // CheckNotNull throws ArgumentNullException for null, which leaves the empty string as
            // the only way to mean unset.
            set { serStatName1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public int Uid1 {
            get { return uid1_; }
            set { uid1_ = value; }
        }

        [DebuggerNonUserCode]
        public string SourceUID1 {
            get { return sourceUID1_; }
            set { sourceUID1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public int StackItemUID1 {
            get { return stackItemUID1_; }
            set { stackItemUID1_ = value; }
        }

        [DebuggerNonUserCode]
        public string StatName1 {
            get { return statName1_; }
            set { statName1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public int StatUID1 {
            get { return statUID1_; }
            set { statUID1_ = value; }
        }

        [DebuggerNonUserCode]
        public EnumMember Operation1 {
            get { return operation1_; }
            set { operation1_ = value; }
        }

        [DebuggerNonUserCode]
        public NestedClass ModValue1 {
            get { return modValue1_; }
            set { modValue1_ = value; }
        }

        [DebuggerNonUserCode]
        public int ModIndex1 {
            get { return modIndex1_; }
            set { modIndex1_ = value; }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other) {
            return Equals(other as EventDataContract);
        }

        [DebuggerNonUserCode]
        public bool Equals(EventDataContract other) {
            // Compares every field by value. Nested messages go through object.Equals, so two
            // nulls are equal, while a null compared with a set message is not.
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(other, this)) return true;
            if (SerStatName1 != other.SerStatName1) return false;
            if (Uid1 != other.Uid1) return false;
            if (SourceUID1 != other.SourceUID1) return false;
            if (StackItemUID1 != other.StackItemUID1) return false;
            if (StatName1 != other.StatName1) return false;
            if (StatUID1 != other.StatUID1) return false;
            if (!object.Equals(Operation1, other.Operation1)) return false;
            if (!object.Equals(ModValue1, other.ModValue1)) return false;
            if (ModIndex1 != other.ModIndex1) return false;
            return true;
        }

        [DebuggerNonUserCode]
        public override int GetHashCode() {
            // Starts at 1 and XORs in only non-default fields, so instances that Equals treats as
            // equal hash alike; a field holding its default adds nothing.
            int hash = 1;
            if (SerStatName1.Length != 0) hash ^= SerStatName1.GetHashCode();
            if (Uid1 != 0) hash ^= Uid1.GetHashCode();
            if (SourceUID1.Length != 0) hash ^= SourceUID1.GetHashCode();
            if (StackItemUID1 != 0) hash ^= StackItemUID1.GetHashCode();
            if (StatName1.Length != 0) hash ^= StatName1.GetHashCode();
            if (StatUID1 != 0) hash ^= StatUID1.GetHashCode();
            if (operation1_ != null) hash ^= Operation1.GetHashCode();
            if (modValue1_ != null) hash ^= ModValue1.GetHashCode();
            if (ModIndex1 != 0) hash ^= ModIndex1.GetHashCode();
            return hash;
        }

        [DebuggerNonUserCode]
        public override string ToString() {
            // Renders the message as JSON through the protobuf diagnostic formatter.
            return JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output) {
            // Fields are written in field-number order and only when non-default, so an instance
            // with every field at its default writes zero bytes.
            if (SerStatName1.Length != 0) {
                output.WriteRawTag(10);
                output.WriteString(SerStatName1);
            }
            if (Uid1 != 0) {
                output.WriteRawTag(16);
                output.WriteInt32(Uid1);
            }
            if (SourceUID1.Length != 0) {
                output.WriteRawTag(26);
                output.WriteString(SourceUID1);
            }
            if (StackItemUID1 != 0) {
                output.WriteRawTag(32);
                output.WriteInt32(StackItemUID1);
            }
            if (StatName1.Length != 0) {
                output.WriteRawTag(42);
                output.WriteString(StatName1);
            }
            if (StatUID1 != 0) {
                output.WriteRawTag(48);
                output.WriteInt32(StatUID1);
            }
            // Tag 58 is field 7 with wire type 2; WriteMessage writes the nested message's length
            // first and then its bytes.
            if (operation1_ != null) {
                output.WriteRawTag(58);
                output.WriteMessage(Operation1);
            }
            if (modValue1_ != null) {
                output.WriteRawTag(66);
                output.WriteMessage(ModValue1);
            }
            if (ModIndex1 != 0) {
                output.WriteRawTag(72);
                output.WriteInt32(ModIndex1);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize() {
            // Each field costs one tag byte, since every field number here is below 16, plus its
            // encoded value. Example: Uid1 = 300 is a two-byte varint and adds 1 + 2 = 3. A
            // negative int32 is sign-extended to a ten-byte varint and adds 11.
            int size = 0;
            if (SerStatName1.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(SerStatName1);
            if (Uid1 != 0) size += 1 + CodedOutputStream.ComputeInt32Size(Uid1);
            if (SourceUID1.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(SourceUID1);
            if (StackItemUID1 != 0) size += 1 + CodedOutputStream.ComputeInt32Size(StackItemUID1);
            if (StatName1.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(StatName1);
            if (StatUID1 != 0) size += 1 + CodedOutputStream.ComputeInt32Size(StatUID1);
            if (operation1_ != null) size += 1 + CodedOutputStream.ComputeMessageSize(Operation1);
            if (modValue1_ != null) size += 1 + CodedOutputStream.ComputeMessageSize(ModValue1);
            if (ModIndex1 != 0) size += 1 + CodedOutputStream.ComputeInt32Size(ModIndex1);
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(EventDataContract other) {
            // A null source is ignored. Scalars and strings are copied only when the source holds
            // a non-default value, so merging never resets a field; merging a source with Uid1 = 0
            // leaves this Uid1 unchanged.
            if (other == null) return;
            if (other.SerStatName1.Length != 0) SerStatName1 = other.SerStatName1;
            if (other.Uid1 != 0) Uid1 = other.Uid1;
            if (other.SourceUID1.Length != 0) SourceUID1 = other.SourceUID1;
            if (other.StackItemUID1 != 0) StackItemUID1 = other.StackItemUID1;
            if (other.StatName1.Length != 0) StatName1 = other.StatName1;
            if (other.StatUID1 != 0) StatUID1 = other.StatUID1;
            // Nested messages are merged recursively rather than replaced. An empty target is
            // created first when this side is null, and fields already set in the target survive
            // unless the source sets them.
            if (other.operation1_ != null) {
                if (operation1_ == null) {
                    operation1_ = new EnumMember();
                }
                Operation1.MergeFrom(other.Operation1);
            }
            if (other.modValue1_ != null) {
                if (modValue1_ == null) {
                    modValue1_ = new NestedClass();
                }
                ModValue1.MergeFrom(other.ModValue1);
            }
            if (other.ModIndex1 != 0) ModIndex1 = other.ModIndex1;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input) {
            uint tag;
            // ReadTag returns 0 at the end of input, which ends the loop. A scalar tag seen twice
            // keeps the last value, while a repeated message tag merges into the existing
            // instance.
            while ((tag = input.ReadTag()) != 0) {
                switch (tag) {
                    case 10:
                        SerStatName1 = input.ReadString();
                        break;
                    case 16:
                        Uid1 = input.ReadInt32();
                        break;
                    case 26:
                        SourceUID1 = input.ReadString();
                        break;
                    case 32:
                        StackItemUID1 = input.ReadInt32();
                        break;
                    case 42:
                        StatName1 = input.ReadString();
                        break;
                    case 48:
                        StatUID1 = input.ReadInt32();
                        break;
                    case 58:
                        // The instance is created before reading so that ReadMessage has a target;
                        // any existing instance is merged into, not replaced.
                        if (operation1_ == null) {
                            operation1_ = new EnumMember();
                        }
                        input.ReadMessage(operation1_);
                        break;
                    case 66:
                        if (modValue1_ == null) {
                            modValue1_ = new NestedClass();
                        }
                        input.ReadMessage(modValue1_);
                        break;
                    case 72:
                        ModIndex1 = input.ReadInt32();
                        break;
                    default:
                        // Tags not listed here are skipped and not stored, so they are lost if
                        // this instance is written out again.
                        input.SkipLastField();
                        break;
                }
            }
        }
    }
}
