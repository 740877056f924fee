/*
 * Represents one named stat value as a protobuf message with six fields: a bool, an int32, a float
 * and three strings. It converts the value to and from the wire format. Nothing in the message
 * chooses among the value fields; each is stored and written independently, and only when it is
 * non-default. Parser feeds MergeFrom(CodedInputStream), while WriteTo and CalculateSize walk the
 * same fields in field-number order and must agree on every byte. The copy constructor copies
 * field by field, which yields an independent copy because every field is a value or an immutable
 * string.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {

    public sealed class VariantDataContract : IMessage<VariantDataContract>, IMessage, IEquatable<VariantDataContract>, IDeepCloneable<VariantDataContract> {

        private static readonly MessageParser<VariantDataContract> _parser = new MessageParser<VariantDataContract>(() => new VariantDataContract());

        /// <summary>
        /// Each tag is (field number &lt;&lt; 3) | wire type. The float at field 4 uses wire type
        /// 5, a fixed 32-bit value, giving 4*8+5 = 37; the bool at field 2 is a varint, giving 16.
        /// </summary>
        public const int StatName1FieldNumber = 1;
        public const int SerBoolVal1FieldNumber = 2;
        public const int SerIntVal1FieldNumber = 3;
        public const int SerFloatVal1FieldNumber = 4;
        public const int SerStringVal1FieldNumber = 5;
        public const int TypeString1FieldNumber = 6;

        private string statName1_ = "";
        private bool serBoolVal1_;
        private int serIntVal1_;
        private float serFloatVal1_;
        private string serStringVal1_ = "";
        private string typeString1_ = "";

        [DebuggerNonUserCode]
        public static MessageParser<VariantDataContract> Parser {
            get { return _parser; }
        }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor {
            // Looks up this message's descriptor by its position, 701, in DataObjectsReflection's
            // message list.
            get { return DataObjectsReflection.Descriptor.MessageTypes[701]; }
        }

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        public VariantDataContract() {
        }

        [DebuggerNonUserCode]
        public VariantDataContract(VariantDataContract other) : this() {
            statName1_ = other.statName1_;
            serBoolVal1_ = other.serBoolVal1_;
            serIntVal1_ = other.serIntVal1_;
            serFloatVal1_ = other.serFloatVal1_;
            serStringVal1_ = other.serStringVal1_;
            typeString1_ = other.typeString1_;
        }

        [DebuggerNonUserCode]
        public VariantDataContract Clone() {
            return new VariantDataContract(this);
        }

        [DebuggerNonUserCode]
        public string StatName1 {
            get { return statName1_; }
            // CheckNotNull throws ArgumentNullException for null, so the empty string is the unset
            // state that the Length checks rely on.
            set { statName1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public bool SerBoolVal1 {
            get { return serBoolVal1_; }
            set { serBoolVal1_ = value; }
        }

        [DebuggerNonUserCode]
        public int SerIntVal1 {
            get { return serIntVal1_; }
            set { serIntVal1_ = value; }
        }

        [DebuggerNonUserCode]
        public float SerFloatVal1 {
            get { return serFloatVal1_; }
            set { serFloatVal1_ = value; }
        }

        [DebuggerNonUserCode]
        public string SerStringVal1 {
            get { return serStringVal1_; }
            set { serStringVal1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public string TypeString1 {
            get { return typeString1_; }
            set { typeString1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other) {
            return Equals(other as VariantDataContract);
        }

        [DebuggerNonUserCode]
        public bool Equals(VariantDataContract other) {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(other, this)) return true;
            if (StatName1 != other.StatName1) return false;
            if (SerBoolVal1 != other.SerBoolVal1) return false;
            if (SerIntVal1 != other.SerIntVal1) return false;
            // Floats are compared with !=, so 0f and -0f count as equal, and a NaN value makes two
            // otherwise identical instances unequal, clones included.
            if (SerFloatVal1 != other.SerFloatVal1) return false;
            if (SerStringVal1 != other.SerStringVal1) return false;
            if (TypeString1 != other.TypeString1) return false;
            return true;
        }

        [DebuggerNonUserCode]
        public override int GetHashCode() {
            int hash = 1;
            if (StatName1.Length != 0) hash ^= StatName1.GetHashCode();
            // A false bool, a zero number or an empty string adds nothing, matching the fields
            // that WriteTo leaves out.
            if (SerBoolVal1) hash ^= SerBoolVal1.GetHashCode();
            if (SerIntVal1 != 0) hash ^= SerIntVal1.GetHashCode();
            if (SerFloatVal1 != 0f) hash ^= SerFloatVal1.GetHashCode();
            if (SerStringVal1.Length != 0) hash ^= SerStringVal1.GetHashCode();
            if (TypeString1.Length != 0) hash ^= TypeString1.GetHashCode();
            return hash;
        }

        [DebuggerNonUserCode]
        public override string ToString() {
            return JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output) {
            if (StatName1.Length != 0) {
                output.WriteRawTag(10);
                output.WriteString(StatName1);
            }
            if (SerBoolVal1) {
                output.WriteRawTag(16);
                output.WriteBool(SerBoolVal1);
            }
            if (SerIntVal1 != 0) {
                output.WriteRawTag(24);
                output.WriteInt32(SerIntVal1);
            }
            // -0f passes the != 0f test as zero and is not written, so it reads back as +0f; a NaN
            // value is written.
            if (SerFloatVal1 != 0f) {
                output.WriteRawTag(37);
                output.WriteFloat(SerFloatVal1);
            }
            if (SerStringVal1.Length != 0) {
                output.WriteRawTag(42);
                output.WriteString(SerStringVal1);
            }
            if (TypeString1.Length != 0) {
                output.WriteRawTag(50);
                output.WriteString(TypeString1);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize() {
            int size = 0;
            if (StatName1.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(StatName1);
            // A bool is a one-byte varint and a float is four fixed bytes, so their sizes are
            // constants. For example, SerBoolVal1 = true and SerFloatVal1 = 1.5f add (1 + 1) + (1
            // + 4) = 7 bytes.
            if (SerBoolVal1) size += 1 + 1;
            if (SerIntVal1 != 0) size += 1 + CodedOutputStream.ComputeInt32Size(SerIntVal1);
            if (SerFloatVal1 != 0f) size += 1 + 4;
            if (SerStringVal1.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(SerStringVal1);
            if (TypeString1.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(TypeString1);
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(VariantDataContract other) {
            if (other == null) return;
            if (other.StatName1.Length != 0) StatName1 = other.StatName1;
            // Only true is copied for the bool, so merging can set SerBoolVal1 but never clear it;
            // in the same way, zero numbers and empty strings in the source leave this instance's
            // values unchanged.
            if (other.SerBoolVal1) SerBoolVal1 = other.SerBoolVal1;
            if (other.SerIntVal1 != 0) SerIntVal1 = other.SerIntVal1;
            if (other.SerFloatVal1 != 0f) SerFloatVal1 = other.SerFloatVal1;
            if (other.SerStringVal1.Length != 0) SerStringVal1 = other.SerStringVal1;
            if (other.TypeString1.Length != 0) TypeString1 = other.TypeString1;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input) {
            uint tag;
            // Reads until ReadTag returns 0, and a field seen twice keeps its last value. A tag
            // not listed here, including a known field number sent with a different wire type
            // (such as field 4 as a varint, tag 32), is skipped by SkipLastField.
            while ((tag = input.ReadTag()) != 0) {
                switch (tag) {
                    case 10:
                        StatName1 = input.ReadString();
                        break;
                    case 16:
                        SerBoolVal1 = input.ReadBool();
                        break;
                    case 24:
                        SerIntVal1 = input.ReadInt32();
                        break;
                    case 37:
                        SerFloatVal1 = input.ReadFloat();
                        break;
                    case 42:
                        SerStringVal1 = input.ReadString();
                        break;
                    case 50:
                        TypeString1 = input.ReadString();
                        break;
                    default:
                        input.SkipLastField();
                        break;
                }
            }
        }
    }
}
