/*
 * Holds three values (a string, an EnumMember message and a bool) and converts them to and from
 * the protobuf binary wire format. Bytes come in through the static Parser, which builds an empty
 * instance and feeds the stream to MergeFrom(CodedInputStream). Output goes through CalculateSize
 * and then WriteTo, which skip exactly the same default-valued fields, so the announced size
 * matches the bytes written. Default values ("", null, false) are never written, so after a round
 * trip a field at its default cannot be told apart from an unset one. Equals, GetHashCode, Clone
 * and MergeFrom(other) follow the same rule.
 */
namespace BattleTech.DataObjects {
    public sealed class ContractObjectiveResultDataContract : Google.Protobuf.IMessage<ContractObjectiveResultDataContract>, Google.Protobuf.IMessage, System.IEquatable<ContractObjectiveResultDataContract>, Google.Protobuf.IDeepCloneable<ContractObjectiveResultDataContract> {
        [System.Diagnostics.DebuggerNonUserCode]
        public static Google.Protobuf.MessageParser<ContractObjectiveResultDataContract> Parser {
            get {
                return _parser;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get {
                return BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[110];
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
            get {
                return Descriptor;
            }
        }

        /// <summary>
        /// Field numbers feed the wire tags as number &lt;&lt; 3 | wire type; for Name1 that is 1
        /// &lt;&lt; 3 | 2 (length-delimited) = 10.
        /// </summary>
        public const int Name1FieldNumber = 1;
        private string name1_ = "";

        public const int Status1FieldNumber = 2;
        /// <summary>
        /// Null means the field is absent, and every method below then leaves it out of equality,
        /// hashing, size and output.
        /// </summary>
        private BattleTech.DataObjects.EnumMember status1_;

        public const int IsPrimary1FieldNumber = 3;
        private bool isPrimary1_;

        [System.Diagnostics.DebuggerNonUserCode]
        public ContractObjectiveResultDataContract() {
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public ContractObjectiveResultDataContract(ContractObjectiveResultDataContract other) : this() {
            name1_ = other.name1_;
            Status1 = other.status1_ != null ? other.Status1.Clone() : null;
            isPrimary1_ = other.isPrimary1_;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public ContractObjectiveResultDataContract Clone() {
            return new ContractObjectiveResultDataContract(this);
        }

        [System.ObsoleteAttribute]
        [System.Diagnostics.DebuggerNonUserCode]
        public string Name1 {
            get {
                return name1_;
            }
            set {
                // Rejects null with ArgumentNullException, which keeps Name1 non-null for the
                // Length checks below.
                name1_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [System.ObsoleteAttribute]
        [System.Diagnostics.DebuggerNonUserCode]
        public BattleTech.DataObjects.EnumMember Status1 {
            get {
                return status1_;
            }
            set {
                status1_ = value;
            }
        }

        [System.ObsoleteAttribute]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsPrimary1 {
            get {
                return isPrimary1_;
            }
            set {
                isPrimary1_ = value;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public override bool Equals(object other) {
            return Equals(other as ContractObjectiveResultDataContract);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public bool Equals(ContractObjectiveResultDataContract other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            if (Name1 != other.Name1) return false;
            if (!object.Equals(Status1, other.Status1)) return false;
            if (IsPrimary1 != other.IsPrimary1) return false;
            return true;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public override int GetHashCode() {
            int hash = 1;
            if (Name1.Length != 0) hash ^= Name1.GetHashCode();
            if (status1_ != null) hash ^= Status1.GetHashCode();
            if (IsPrimary1 != false) hash ^= IsPrimary1.GetHashCode();
            return hash;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public override string ToString() {
            return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public void WriteTo(Google.Protobuf.CodedOutputStream output) {
            // Tag 10 is field 1 length-delimited, 18 is field 2 as an embedded message, and 24 is
            // field 3 as a varint (3 << 3 | 0).
            if (Name1.Length != 0) {
                output.WriteRawTag(10);
                output.WriteString(Name1);
            }
            if (status1_ != null) {
                output.WriteRawTag(18);
                output.WriteMessage(Status1);
            }
            if (IsPrimary1 != false) {
                output.WriteRawTag(24);
                output.WriteBool(IsPrimary1);
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public int CalculateSize() {
            int size = 0;
            if (Name1.Length != 0) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(Name1);
            }
            if (status1_ != null) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Status1);
            }
            if (IsPrimary1 != false) {
                // A bool costs one tag byte plus one varint byte; e.g. Name1 "abc" with IsPrimary1
                // true gives (1 + 1 + 3) + 2 = 7.
                size += 1 + 1;
            }
            return size;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public void MergeFrom(ContractObjectiveResultDataContract other) {
            if (other == null) {
                return;
            }
            if (other.Name1.Length != 0) {
                Name1 = other.Name1;
            }
            if (other.status1_ != null) {
                // Allocates a fresh target before merging, so this instance never takes the
                // reference held by other.
                if (status1_ == null) {
                    status1_ = new BattleTech.DataObjects.EnumMember();
                }
                Status1.MergeFrom(other.Status1);
            }
            if (other.IsPrimary1 != false) {
                IsPrimary1 = other.IsPrimary1;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public void MergeFrom(Google.Protobuf.CodedInputStream input) {
            uint tag;
            while ((tag = input.ReadTag()) != 0) {
                switch(tag) {
                    default:
                        // Unknown tags are skipped rather than rejected, so data with extra fields
                        // still parses.
                        input.SkipLastField();
                        break;
                    case 10: {
                        Name1 = input.ReadString();
                        break;
                    }
                    case 18: {
                        if (status1_ == null) {
                            status1_ = new BattleTech.DataObjects.EnumMember();
                        }
                        input.ReadMessage(status1_);
                        break;
                    }
                    case 24: {
                        IsPrimary1 = input.ReadBool();
                        break;
                    }
                }
            }
        }

        private static readonly Google.Protobuf.MessageParser<ContractObjectiveResultDataContract> _parser = new Google.Protobuf.MessageParser<ContractObjectiveResultDataContract>(() => new ContractObjectiveResultDataContract());
    }

}
