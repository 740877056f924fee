/*
 * Carries three id strings, an EnumMember unit type, four NestedClass messages, two further
 * strings (UnitJson1, PilotJson1) and a flag, and converts them to and from the protobuf binary
 * format. Reading enters through the static Parser, which creates an empty instance and hands the
 * stream to MergeFrom(CodedInputStream). Writing calls CalculateSize and then WriteTo; both walk
 * the eleven fields in the same order with the same default checks, so the computed length matches
 * the bytes. A field at its default (empty string, null message, false) is skipped everywhere and
 * round-trips as unset. Equals, GetHashCode, the copy constructor and MergeFrom(other) share that
 * same definition of default.
 */
namespace BattleTech.DataObjects {
    public sealed class SpawnableUnitDataContract : Google.Protobuf.IMessage<SpawnableUnitDataContract>, Google.Protobuf.IMessage, System.IEquatable<SpawnableUnitDataContract>, Google.Protobuf.IDeepCloneable<SpawnableUnitDataContract> {
        [System.Diagnostics.DebuggerNonUserCode]
        public static Google.Protobuf.MessageParser<SpawnableUnitDataContract> Parser {
            get {
                return _parser;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get {
                return BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[111];
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
            get {
                return Descriptor;
            }
        }

        /// <summary>
        /// Each field number sets its wire tag as number &lt;&lt; 3 | wire type; for field 1, a
        /// string, that is 1 &lt;&lt; 3 | 2 = 10.
        /// </summary>
        public const int TeamDefinitionGuid1FieldNumber = 1;
        private string teamDefinitionGuid1_ = "";

        public const int UnitId1FieldNumber = 2;
        private string unitId1_ = "";

        public const int PilotId1FieldNumber = 3;
        private string pilotId1_ = "";

        public const int UnitType1FieldNumber = 4;
        /// <summary>
        /// Message-typed fields start null, and every method below treats null as absent.
        /// </summary>
        private BattleTech.DataObjects.EnumMember unitType1_;

        public const int Unit1FieldNumber = 5;
        private BattleTech.DataObjects.NestedClass unit1_;

        public const int VUnit1FieldNumber = 6;
        private BattleTech.DataObjects.NestedClass vUnit1_;

        public const int TUnit1FieldNumber = 7;
        private BattleTech.DataObjects.NestedClass tUnit1_;

        public const int Pilot1FieldNumber = 8;
        private BattleTech.DataObjects.NestedClass pilot1_;

        public const int UnitJson1FieldNumber = 9;
        private string unitJson1_ = "";

        public const int PilotJson1FieldNumber = 10;
        private string pilotJson1_ = "";

        public const int Initialized1FieldNumber = 11;
        /// <summary>
        /// Defaults to false, and false is never written, so a false value cannot be told apart
        /// from a missing one.
        /// </summary>
        private bool initialized1_;

        [System.Diagnostics.DebuggerNonUserCode]
        public SpawnableUnitDataContract() {
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public SpawnableUnitDataContract(SpawnableUnitDataContract other) : this() {
            teamDefinitionGuid1_ = other.teamDefinitionGuid1_;
            unitId1_ = other.unitId1_;
            pilotId1_ = other.pilotId1_;
            // The null check is needed because Clone is called on the source's value; a null
            // source field stays null in the copy.
            UnitType1 = other.unitType1_ != null ? other.UnitType1.Clone() : null;
            Unit1 = other.unit1_ != null ? other.Unit1.Clone() : null;
            VUnit1 = other.vUnit1_ != null ? other.VUnit1.Clone() : null;
            TUnit1 = other.tUnit1_ != null ? other.TUnit1.Clone() : null;
            Pilot1 = other.pilot1_ != null ? other.Pilot1.Clone() : null;
            unitJson1_ = other.unitJson1_;
            pilotJson1_ = other.pilotJson1_;
            initialized1_ = other.initialized1_;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public SpawnableUnitDataContract Clone() {
            return new SpawnableUnitDataContract(this);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public string TeamDefinitionGuid1 {
            get {
                return teamDefinitionGuid1_;
            }
            set {
                // CheckNotNull throws ArgumentNullException on null, which keeps every string
                // field non-null so the Length tests in hashing, sizing, writing and merging
                // cannot fail.
                teamDefinitionGuid1_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public string UnitId1 {
            get {
                return unitId1_;
            }
            set {
                unitId1_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public string PilotId1 {
            get {
                return pilotId1_;
            }
            set {
                pilotId1_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public BattleTech.DataObjects.EnumMember UnitType1 {
            get {
                return unitType1_;
            }
            set {
                unitType1_ = value;
            }
        }

        [System.ObsoleteAttribute]
        [System.Diagnostics.DebuggerNonUserCode]
        public BattleTech.DataObjects.NestedClass Unit1 {
            get {
                return unit1_;
            }
            set {
                unit1_ = value;
            }
        }

        [System.ObsoleteAttribute]
        [System.Diagnostics.DebuggerNonUserCode]
        public BattleTech.DataObjects.NestedClass VUnit1 {
            get {
                return vUnit1_;
            }
            set {
                vUnit1_ = value;
            }
        }

        [System.ObsoleteAttribute]
        [System.Diagnostics.DebuggerNonUserCode]
        public BattleTech.DataObjects.NestedClass TUnit1 {
            get {
                return tUnit1_;
            }
            set {
                tUnit1_ = value;
            }
        }

        [System.ObsoleteAttribute]
        [System.Diagnostics.DebuggerNonUserCode]
        public BattleTech.DataObjects.NestedClass Pilot1 {
            get {
                return pilot1_;
            }
            set {
                pilot1_ = value;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public string UnitJson1 {
            get {
                return unitJson1_;
            }
            set {
                unitJson1_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public string PilotJson1 {
            get {
                return pilotJson1_;
            }
            set {
                pilotJson1_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public bool Initialized1 {
            get {
                return initialized1_;
            }
            set {
                initialized1_ = value;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public override bool Equals(object other) {
            return Equals(other as SpawnableUnitDataContract);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public bool Equals(SpawnableUnitDataContract other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            if (TeamDefinitionGuid1 != other.TeamDefinitionGuid1) return false;
            if (UnitId1 != other.UnitId1) return false;
            if (PilotId1 != other.PilotId1) return false;
            if (!object.Equals(UnitType1, other.UnitType1)) return false;
            if (!object.Equals(Unit1, other.Unit1)) return false;
            if (!object.Equals(VUnit1, other.VUnit1)) return false;
            if (!object.Equals(TUnit1, other.TUnit1)) return false;
            if (!object.Equals(Pilot1, other.Pilot1)) return false;
            if (UnitJson1 != other.UnitJson1) return false;
            if (PilotJson1 != other.PilotJson1) return false;
            if (Initialized1 != other.Initialized1) return false;
            return true;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public override int GetHashCode() {
            int hash = 1;
            if (TeamDefinitionGuid1.Length != 0) hash ^= TeamDefinitionGuid1.GetHashCode();
            if (UnitId1.Length != 0) hash ^= UnitId1.GetHashCode();
            if (PilotId1.Length != 0) hash ^= PilotId1.GetHashCode();
            if (unitType1_ != null) hash ^= UnitType1.GetHashCode();
            if (unit1_ != null) hash ^= Unit1.GetHashCode();
            if (vUnit1_ != null) hash ^= VUnit1.GetHashCode();
            if (tUnit1_ != null) hash ^= TUnit1.GetHashCode();
            if (pilot1_ != null) hash ^= Pilot1.GetHashCode();
            if (UnitJson1.Length != 0) hash ^= UnitJson1.GetHashCode();
            if (PilotJson1.Length != 0) hash ^= PilotJson1.GetHashCode();
            if (Initialized1 != false) hash ^= Initialized1.GetHashCode();
            return hash;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public override string ToString() {
            return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public void WriteTo(Google.Protobuf.CodedOutputStream output) {
            if (TeamDefinitionGuid1.Length != 0) {
                output.WriteRawTag(10);
                output.WriteString(TeamDefinitionGuid1);
            }
            if (UnitId1.Length != 0) {
                output.WriteRawTag(18);
                output.WriteString(UnitId1);
            }
            if (PilotId1.Length != 0) {
                output.WriteRawTag(26);
                output.WriteString(PilotId1);
            }
            if (unitType1_ != null) {
                // 34 is field 4 with wire type 2: 4 << 3 | 2.
                output.WriteRawTag(34);
                output.WriteMessage(UnitType1);
            }
            if (unit1_ != null) {
                output.WriteRawTag(42);
                output.WriteMessage(Unit1);
            }
            if (vUnit1_ != null) {
                output.WriteRawTag(50);
                output.WriteMessage(VUnit1);
            }
            if (tUnit1_ != null) {
                output.WriteRawTag(58);
                output.WriteMessage(TUnit1);
            }
            if (pilot1_ != null) {
                output.WriteRawTag(66);
                output.WriteMessage(Pilot1);
            }
            if (UnitJson1.Length != 0) {
                output.WriteRawTag(74);
                output.WriteString(UnitJson1);
            }
            if (PilotJson1.Length != 0) {
                // 82 is field 10 length-delimited: 10 << 3 | 2.
                output.WriteRawTag(82);
                output.WriteString(PilotJson1);
            }
            if (Initialized1 != false) {
                // 88 is field 11 as a varint: 11 << 3 | 0. It is the only tag here that is not
                // length-delimited.
                output.WriteRawTag(88);
                output.WriteBool(Initialized1);
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public int CalculateSize() {
            int size = 0;
            if (TeamDefinitionGuid1.Length != 0) {
                // E.g. a TeamDefinitionGuid1 of 36 ASCII characters costs 1 tag byte + 1 length
                // byte + 36 = 38.
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(TeamDefinitionGuid1);
            }
            if (UnitId1.Length != 0) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(UnitId1);
            }
            if (PilotId1.Length != 0) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(PilotId1);
            }
            if (unitType1_ != null) {
                // A message field's size includes the nested message's own size, so any change
                // inside UnitType1 or a NestedClass changes this total.
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(UnitType1);
            }
            if (unit1_ != null) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Unit1);
            }
            if (vUnit1_ != null) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(VUnit1);
            }
            if (tUnit1_ != null) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(TUnit1);
            }
            if (pilot1_ != null) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Pilot1);
            }
            if (UnitJson1.Length != 0) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(UnitJson1);
            }
            if (PilotJson1.Length != 0) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(PilotJson1);
            }
            if (Initialized1 != false) {
                // A true bool costs one tag byte plus one varint byte.
                size += 1 + 1;
            }
            return size;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public void MergeFrom(SpawnableUnitDataContract other) {
            if (other == null) {
                return;
            }
            if (other.TeamDefinitionGuid1.Length != 0) {
                TeamDefinitionGuid1 = other.TeamDefinitionGuid1;
            }
            if (other.UnitId1.Length != 0) {
                UnitId1 = other.UnitId1;
            }
            if (other.PilotId1.Length != 0) {
                PilotId1 = other.PilotId1;
            }
            if (other.unitType1_ != null) {
                // Creating an empty target and merging into it, rather than assigning other's
                // object, keeps the two instances from sharing a nested message. An existing
                // target is merged into instead of replaced.
                if (unitType1_ == null) {
                    unitType1_ = new BattleTech.DataObjects.EnumMember();
                }
                UnitType1.MergeFrom(other.UnitType1);
            }
            if (other.unit1_ != null) {
                if (unit1_ == null) {
                    unit1_ = new BattleTech.DataObjects.NestedClass();
                }
                Unit1.MergeFrom(other.Unit1);
            }
            if (other.vUnit1_ != null) {
                if (vUnit1_ == null) {
                    vUnit1_ = new BattleTech.DataObjects.NestedClass();
                }
                VUnit1.MergeFrom(other.VUnit1);
            }
            if (other.tUnit1_ != null) {
                if (tUnit1_ == null) {
                    tUnit1_ = new BattleTech.DataObjects.NestedClass();
                }
                TUnit1.MergeFrom(other.TUnit1);
            }
            if (other.pilot1_ != null) {
                if (pilot1_ == null) {
                    pilot1_ = new BattleTech.DataObjects.NestedClass();
                }
                Pilot1.MergeFrom(other.Pilot1);
            }
            if (other.UnitJson1.Length != 0) {
                UnitJson1 = other.UnitJson1;
            }
            if (other.PilotJson1.Length != 0) {
                PilotJson1 = other.PilotJson1;
            }
            if (other.Initialized1 != false) {
                Initialized1 = other.Initialized1;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public void MergeFrom(Google.Protobuf.CodedInputStream input) {
            uint tag;
            while ((tag = input.ReadTag()) != 0) {
                switch(tag) {
                    default:
                        // Unrecognised tags are skipped, so input carrying fields this type does
                        // not know still parses.
                        input.SkipLastField();
                        break;
                    case 10: {
                        TeamDefinitionGuid1 = input.ReadString();
                        break;
                    }
                    case 18: {
                        UnitId1 = input.ReadString();
                        break;
                    }
                    case 26: {
                        PilotId1 = input.ReadString();
                        break;
                    }
                    case 34: {
                        // A repeated message tag merges into the instance already present instead
                        // of replacing it, while repeated string or bool tags simply overwrite.
                        if (unitType1_ == null) {
                            unitType1_ = new BattleTech.DataObjects.EnumMember();
                        }
                        input.ReadMessage(unitType1_);
                        break;
                    }
                    case 42: {
                        if (unit1_ == null) {
                            unit1_ = new BattleTech.DataObjects.NestedClass();
                        }
                        input.ReadMessage(unit1_);
                        break;
                    }
                    case 50: {
                        if (vUnit1_ == null) {
                            vUnit1_ = new BattleTech.DataObjects.NestedClass();
                        }
                        input.ReadMessage(vUnit1_);
                        break;
                    }
                    case 58: {
                        if (tUnit1_ == null) {
                            tUnit1_ = new BattleTech.DataObjects.NestedClass();
                        }
                        input.ReadMessage(tUnit1_);
                        break;
                    }
                    case 66: {
                        if (pilot1_ == null) {
                            pilot1_ = new BattleTech.DataObjects.NestedClass();
                        }
                        input.ReadMessage(pilot1_);
                        break;
                    }
                    case 74: {
                        UnitJson1 = input.ReadString();
                        break;
                    }
                    case 82: {
                        PilotJson1 = input.ReadString();
                        break;
                    }
                    case 88: {
                        Initialized1 = input.ReadBool();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The lambda is the parser's factory and gives each parse a new empty object to fill.
        /// </summary>
        private static readonly Google.Protobuf.MessageParser<SpawnableUnitDataContract> _parser = new Google.Protobuf.MessageParser<SpawnableUnitDataContract>(() => new SpawnableUnitDataContract());
    }

}
