/*
 * Holds one attack invocation as a protobuf message with seven fields and converts it to and from
 * the protobuf wire format. The fields are a message index, a source GUID string, a nested
 * FlattenedArray of sub-attack invocations, a random seed, an invocation ID string and two flags.
 * Parser builds an empty instance and fills it through MergeFrom(CodedInputStream). WriteTo and
 * CalculateSize walk the same fields in the same order under the same non-default tests, so the
 * reported size matches the bytes written. Equals, GetHashCode, MergeFrom(other) and serialization
 * all treat 0, an empty string, false and a null FlattenedArray as an absent field.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Designer generated code

namespace BattleTech.DataObjects {
    #region Messages
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class AttackInvocationDataContract : pb::IMessage<AttackInvocationDataContract> {
            /// <summary>
            /// Shared by every parse through Parser; the lambda hands each parse a fresh empty
            /// instance, so the static itself never holds parsed data.
            /// </summary>
            private static readonly pb::MessageParser<AttackInvocationDataContract> _parser = new pb::MessageParser<AttackInvocationDataContract>(() => new AttackInvocationDataContract());
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static pb::MessageParser<AttackInvocationDataContract> Parser { get { return _parser; } }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static pbr::MessageDescriptor Descriptor {
                // Looks the schema up by position 192 in the DataObjectsReflection descriptor's
                // message list; the index must match where this message sits in that schema, or
                // reflection-based code such as ToString's JsonFormatter would read the wrong
                // field layout.
                get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[192]; }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            pbr::MessageDescriptor pb::IMessage.Descriptor {
                // Explicit interface member, so code that holds only an IMessage reaches the same
                // static descriptor.
                get { return Descriptor; }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public AttackInvocationDataContract() {
            }

            /// <summary>
            /// Copies field by field: ints, bools and strings are assigned directly, and sharing
            /// strings is harmless because they are immutable. The FlattenedArray goes through its
            /// own Clone rather than being shared by reference, and a null nested field stays null.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public AttackInvocationDataContract(AttackInvocationDataContract other) : this() {
                messageIndex1_ = other.messageIndex1_;
                sourceGUID1_ = other.sourceGUID1_;
                subAttackInvocations1_ = other.subAttackInvocations1_ != null ? other.SubAttackInvocations1.Clone() : null;
                randomSeed1_ = other.randomSeed1_;
                invocationID1_ = other.invocationID1_;
                isMoraleAttack1_ = other.isMoraleAttack1_;
                ventHeatBeforeAttack1_ = other.ventHeatBeforeAttack1_;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public AttackInvocationDataContract Clone() {
                // Delegates to the copy constructor, so a field added to this message is carried
                // by Clone only if it is also copied there.
                return new AttackInvocationDataContract(this);
            }

            /// <summary>Field number for the "messageIndex_1" field.</summary>
            public const int MessageIndex1FieldNumber = 1;
            /// <summary>
            /// Proto3 int32: 0 is the default and counts as unset, so a 0 is neither written by
            /// WriteTo nor merged over an existing value by MergeFrom.
            /// </summary>
            private int messageIndex1_;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int MessageIndex1 {
                get { return messageIndex1_; }
                set {
                    messageIndex1_ = value;
                }
            }

            /// <summary>Field number for the "sourceGUID_1" field.</summary>
            public const int SourceGUID1FieldNumber = 2;
            private string sourceGUID1_ = "";
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SourceGUID1 {
                get { return sourceGUID1_; }
                set {
                    // CheckNotNull throws ArgumentNullException on null, so the field is never
                    // null. An empty string is the unset state that the Length != 0 tests below
                    // check.
                    sourceGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
                }
            }

            /// <summary>Field number for the "subAttackInvocations_1" field.</summary>
            public const int SubAttackInvocations1FieldNumber = 3;
            /// <summary>
            /// No initializer: null means the sub-attack list is absent, and WriteTo,
            /// CalculateSize, GetHashCode and both MergeFrom overloads test for null rather than
            /// for an empty FlattenedArray.
            /// </summary>
            private global::BattleTech.DataObjects.FlattenedArray subAttackInvocations1_;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::BattleTech.DataObjects.FlattenedArray SubAttackInvocations1 {
                get { return subAttackInvocations1_; }
                set {
                    // Unlike the string setters this accepts null, which removes the field from
                    // equality, hashing and serialized output.
                    subAttackInvocations1_ = value;
                }
            }

            /// <summary>Field number for the "randomSeed_1" field.</summary>
            public const int RandomSeed1FieldNumber = 4;
            private int randomSeed1_;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RandomSeed1 {
                get { return randomSeed1_; }
                set {
                    randomSeed1_ = value;
                }
            }

            /// <summary>Field number for the "invocationID_1" field.</summary>
            public const int InvocationID1FieldNumber = 5;
            private string invocationID1_ = "";
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string InvocationID1 {
                get { return invocationID1_; }
                set {
                    invocationID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
                }
            }

            /// <summary>Field number for the "isMoraleAttack_1" field.</summary>
            public const int IsMoraleAttack1FieldNumber = 6;
            /// <summary>
            /// Both bool fields default to false, and false is treated as unset, so only true
            /// values are written or merged.
            /// </summary>
            private bool isMoraleAttack1_;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMoraleAttack1 {
                get { return isMoraleAttack1_; }
                set {
                    isMoraleAttack1_ = value;
                }
            }

            /// <summary>Field number for the "ventHeatBeforeAttack_1" field.</summary>
            public const int VentHeatBeforeAttack1FieldNumber = 7;
            private bool ventHeatBeforeAttack1_;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool VentHeatBeforeAttack1 {
                get { return ventHeatBeforeAttack1_; }
                set {
                    ventHeatBeforeAttack1_ = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override bool Equals(object other) {
                // The as cast turns any other type, or null, into null, and the typed overload
                // then returns false.
                return Equals(other as AttackInvocationDataContract);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Equals(AttackInvocationDataContract other) {
                if (ReferenceEquals(other, null)) {
                    return false;
                }
                // Same instance is equal without comparing fields.
                if (ReferenceEquals(other, this)) {
                    return true;
                }
                if (MessageIndex1 != other.MessageIndex1) return false;
                // C# string != compares contents ordinally, not references.
                if (SourceGUID1 != other.SourceGUID1) return false;
                // object.Equals is used because either side may be null: two nulls match, null
                // against a set value does not, and otherwise FlattenedArray's own Equals decides.
                if (!object.Equals(SubAttackInvocations1, other.SubAttackInvocations1)) return false;
                if (RandomSeed1 != other.RandomSeed1) return false;
                if (InvocationID1 != other.InvocationID1) return false;
                if (IsMoraleAttack1 != other.IsMoraleAttack1) return false;
                if (VentHeatBeforeAttack1 != other.VentHeatBeforeAttack1) return false;
                return true;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override int GetHashCode() {
                // Starts at 1 and XORs in only non-default fields, so default fields add nothing.
                // For example, MessageIndex1 = 5 with every other field default gives 1 ^ 5 = 4.
                int hash = 1;
                if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
                if (SourceGUID1.Length != 0) hash ^= SourceGUID1.GetHashCode();
                if (subAttackInvocations1_ != null) hash ^= SubAttackInvocations1.GetHashCode();
                if (RandomSeed1 != 0) hash ^= RandomSeed1.GetHashCode();
                if (InvocationID1.Length != 0) hash ^= InvocationID1.GetHashCode();
                if (IsMoraleAttack1 != false) hash ^= IsMoraleAttack1.GetHashCode();
                if (VentHeatBeforeAttack1 != false) hash ^= VentHeatBeforeAttack1.GetHashCode();
                return hash;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override string ToString() {
                // Renders the message as diagnostic JSON through the descriptor, for logging and
                // debugging only.
                return pb::JsonFormatter.ToDiagnosticString(this);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void WriteTo(pb::CodedOutputStream output) {
                // Each raw tag is (field number << 3) | wire type, and fields are written in
                // field-number order only when non-default. Here 8 = 1<<3|0 is a varint for field
                // 1, and 18 = 2<<3|2 is the length-delimited SourceGUID1.
                if (MessageIndex1 != 0) {
                    output.WriteRawTag(8);
                    output.WriteInt32(MessageIndex1);
                }
                if (SourceGUID1.Length != 0) {
                    output.WriteRawTag(18);
                    output.WriteString(SourceGUID1);
                }
                if (subAttackInvocations1_ != null) {
                    // 26 = 3<<3|2: the nested message is written with a length prefix whenever the
                    // reference is non-null, even if the FlattenedArray itself holds nothing.
                    output.WriteRawTag(26);
                    output.WriteMessage(SubAttackInvocations1);
                }
                if (RandomSeed1 != 0) {
                    // 32 = 4<<3|0 for the seed; 42, 48 and 56 below follow the same rule for
                    // fields 5, 6 and 7.
                    output.WriteRawTag(32);
                    output.WriteInt32(RandomSeed1);
                }
                if (InvocationID1.Length != 0) {
                    output.WriteRawTag(42);
                    output.WriteString(InvocationID1);
                }
                if (IsMoraleAttack1 != false) {
                    output.WriteRawTag(48);
                    output.WriteBool(IsMoraleAttack1);
                }
                if (VentHeatBeforeAttack1 != false) {
                    output.WriteRawTag(56);
                    output.WriteBool(VentHeatBeforeAttack1);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int CalculateSize() {
                // Must apply exactly the same conditions as WriteTo, since the size it returns is
                // what the stream expects to be written. Every tag here is below 128, so each
                // costs one byte, hence the 1 + on each field. For example, MessageIndex1 = 300 is
                // a two-byte varint and adds 1 + 2 = 3.
                int size = 0;
                if (MessageIndex1 != 0) {
                    size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
                }
                if (SourceGUID1.Length != 0) {
                    size += 1 + pb::CodedOutputStream.ComputeStringSize(SourceGUID1);
                }
                if (subAttackInvocations1_ != null) {
                    size += 1 + pb::CodedOutputStream.ComputeMessageSize(SubAttackInvocations1);
                }
                if (RandomSeed1 != 0) {
                    // ComputeInt32Size sign-extends negative values, so a negative seed costs 1 +
                    // 10 bytes.
                    size += 1 + pb::CodedOutputStream.ComputeInt32Size(RandomSeed1);
                }
                if (InvocationID1.Length != 0) {
                    size += 1 + pb::CodedOutputStream.ComputeStringSize(InvocationID1);
                }
                if (IsMoraleAttack1 != false) {
                    // A true bool is one tag byte plus a one-byte varint.
                    size += 1 + 1;
                }
                if (VentHeatBeforeAttack1 != false) {
                    size += 1 + 1;
                }
                return size;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void MergeFrom(AttackInvocationDataContract other) {
                // Merging from null is a no-op rather than an error.
                if (other == null) {
                    return;
                }
                // Only non-default values overwrite, so a merge can never reset a field to 0, an
                // empty string or false; clearing one takes a direct property assignment.
                if (other.MessageIndex1 != 0) {
                    MessageIndex1 = other.MessageIndex1;
                }
                if (other.SourceGUID1.Length != 0) {
                    SourceGUID1 = other.SourceGUID1;
                }
                if (other.subAttackInvocations1_ != null) {
                    // The nested message is merged into, not replaced. An empty FlattenedArray is
                    // created first when this side has none, and FlattenedArray.MergeFrom then
                    // combines the two.
                    if (subAttackInvocations1_ == null) {
                        subAttackInvocations1_ = new global::BattleTech.DataObjects.FlattenedArray();
                    }
                    SubAttackInvocations1.MergeFrom(other.SubAttackInvocations1);
                }
                if (other.RandomSeed1 != 0) {
                    RandomSeed1 = other.RandomSeed1;
                }
                if (other.InvocationID1.Length != 0) {
                    InvocationID1 = other.InvocationID1;
                }
                if (other.IsMoraleAttack1 != false) {
                    IsMoraleAttack1 = other.IsMoraleAttack1;
                }
                if (other.VentHeatBeforeAttack1 != false) {
                    VentHeatBeforeAttack1 = other.VentHeatBeforeAttack1;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void MergeFrom(pb::CodedInputStream input) {
                uint tag;
                // ReadTag returns 0 at the end of the input or at the current length limit, which
                // ends the loop. Fields may arrive in any order and may repeat.
                while ((tag = input.ReadTag()) != 0) {
                    switch(tag) {
                        default:
                            // Unrecognized tags are skipped and not kept, so re-serializing this
                            // message drops them. This includes a known field number sent with an
                            // unexpected wire type, such as 10 for field 1.
                            input.SkipLastField();
                            break;
                        case 8: {
                            // A repeated scalar field simply overwrites the earlier value, so the
                            // last occurrence wins.
                            MessageIndex1 = input.ReadInt32();
                            break;
                        }
                        case 18: {
                            // Goes through the SourceGUID1 setter, so the null check still
                            // applies.
                            SourceGUID1 = input.ReadString();
                            break;
                        }
                        case 26: {
                            // Repeated occurrences of field 3 merge into the same FlattenedArray
                            // rather than replacing it, which is the protobuf rule for embedded
                            // messages.
                            if (subAttackInvocations1_ == null) {
                                subAttackInvocations1_ = new global::BattleTech.DataObjects.FlattenedArray();
                            }
                            input.ReadMessage(subAttackInvocations1_);
                            break;
                        }
                        case 32: {
                            RandomSeed1 = input.ReadInt32();
                            break;
                        }
                        case 42: {
                            InvocationID1 = input.ReadString();
                            break;
                        }
                        case 48: {
                            IsMoraleAttack1 = input.ReadBool();
                            break;
                        }
                        case 56: {
                            VentHeatBeforeAttack1 = input.ReadBool();
                            break;
                        }
                    }
                }
            }

        }
    #endregion
}
#endregion Designer generated code
