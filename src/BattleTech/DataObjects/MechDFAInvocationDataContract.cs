/*
 * Holds one MechDFA invocation as a protobuf message and converts it to and from the wire format.
 * It carries a NestedClass of invocation weapons, a message index, source and target GUID strings,
 * NestedClass jump location and jump rotation values, a random seed and an invocation ID. The
 * three NestedClass fields follow one pattern: null means absent, Clone copies them, and merges
 * combine them rather than replace them. Field numbers differ from AttackInvocationDataContract,
 * where MessageIndex1 is field 1; here it is field 2, so its wire tag is 16 rather than 8.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Designer generated code

namespace BattleTech.DataObjects {
    #region Messages
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class MechDFAInvocationDataContract : pb::IMessage<MechDFAInvocationDataContract> {
            private static readonly pb::MessageParser<MechDFAInvocationDataContract> _parser = new pb::MessageParser<MechDFAInvocationDataContract>(() => new MechDFAInvocationDataContract());
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static pb::MessageParser<MechDFAInvocationDataContract> Parser { get { return _parser; } }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static pbr::MessageDescriptor Descriptor {
                // Position 194 in the DataObjectsReflection message list, which must match this
                // message's place in that schema.
                get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[194]; }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            pbr::MessageDescriptor pb::IMessage.Descriptor {
                get { return Descriptor; }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MechDFAInvocationDataContract() {
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MechDFAInvocationDataContract(MechDFAInvocationDataContract other) : this() {
                // Each of the three NestedClass fields is copied through its own Clone, and null
                // stays null. Ints and immutable strings are assigned directly.
                invocationWeapons1_ = other.invocationWeapons1_ != null ? other.InvocationWeapons1.Clone() : null;
                messageIndex1_ = other.messageIndex1_;
                sourceGUID1_ = other.sourceGUID1_;
                targetGUID1_ = other.targetGUID1_;
                jumpLocation1_ = other.jumpLocation1_ != null ? other.JumpLocation1.Clone() : null;
                jumpRotation1_ = other.jumpRotation1_ != null ? other.JumpRotation1.Clone() : null;
                randomSeed1_ = other.randomSeed1_;
                invocationID1_ = other.invocationID1_;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MechDFAInvocationDataContract Clone() {
                return new MechDFAInvocationDataContract(this);
            }

            /// <summary>Field number for the "invocationWeapons_1" field.</summary>
            public const int InvocationWeapons1FieldNumber = 1;
            /// <summary>
            /// Null means no weapon list. Serialization, equality, hashing and merging all test
            /// this reference, not the contents of the NestedClass.
            /// </summary>
            private global::BattleTech.DataObjects.NestedClass invocationWeapons1_;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::BattleTech.DataObjects.NestedClass InvocationWeapons1 {
                get { return invocationWeapons1_; }
                set {
                    // Accepts null, which removes field 1 from output; the string setters below
                    // reject null instead.
                    invocationWeapons1_ = value;
                }
            }

            /// <summary>Field number for the "messageIndex_1" field.</summary>
            public const int MessageIndex1FieldNumber = 2;
            /// <summary>
            /// Field number 2 here, so switch cases and tags cannot be copied from
            /// AttackInvocationDataContract, where the same property is field 1.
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
            public const int SourceGUID1FieldNumber = 3;
            private string sourceGUID1_ = "";
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SourceGUID1 {
                get { return sourceGUID1_; }
                set {
                    // CheckNotNull throws ArgumentNullException on null; an empty string is the
                    // unset state that the Length tests check.
                    sourceGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
                }
            }

            /// <summary>Field number for the "targetGUID_1" field.</summary>
            public const int TargetGUID1FieldNumber = 4;
            private string targetGUID1_ = "";
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string TargetGUID1 {
                get { return targetGUID1_; }
                set {
                    // Same null rule as SourceGUID1. Source and target are independent fields, and
                    // nothing here requires them to differ.
                    targetGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
                }
            }

            /// <summary>Field number for the "jumpLocation_1" field.</summary>
            public const int JumpLocation1FieldNumber = 5;
            /// <summary>
            /// Field 5. Nothing in this class ties it to jumpRotation1_, so either may be present
            /// without the other.
            /// </summary>
            private global::BattleTech.DataObjects.NestedClass jumpLocation1_;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::BattleTech.DataObjects.NestedClass JumpLocation1 {
                get { return jumpLocation1_; }
                set {
                    jumpLocation1_ = value;
                }
            }

            /// <summary>Field number for the "jumpRotation_1" field.</summary>
            public const int JumpRotation1FieldNumber = 6;
            private global::BattleTech.DataObjects.NestedClass jumpRotation1_;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::BattleTech.DataObjects.NestedClass JumpRotation1 {
                get { return jumpRotation1_; }
                set {
                    jumpRotation1_ = value;
                }
            }

            /// <summary>Field number for the "randomSeed_1" field.</summary>
            public const int RandomSeed1FieldNumber = 7;
            /// <summary>
            /// Field 7; a seed of 0 counts as unset and is neither written nor merged.
            /// </summary>
            private int randomSeed1_;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RandomSeed1 {
                get { return randomSeed1_; }
                set {
                    randomSeed1_ = value;
                }
            }

            /// <summary>Field number for the "invocationID_1" field.</summary>
            public const int InvocationID1FieldNumber = 8;
            private string invocationID1_ = "";
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string InvocationID1 {
                get { return invocationID1_; }
                set {
                    invocationID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override bool Equals(object other) {
                // The as cast maps any other type to null, so the typed overload returns false.
                return Equals(other as MechDFAInvocationDataContract);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Equals(MechDFAInvocationDataContract other) {
                if (ReferenceEquals(other, null)) {
                    return false;
                }
                if (ReferenceEquals(other, this)) {
                    return true;
                }
                // object.Equals covers the three nullable NestedClass fields, while scalars and
                // strings use ordinary value comparison.
                if (!object.Equals(InvocationWeapons1, other.InvocationWeapons1)) return false;
                if (MessageIndex1 != other.MessageIndex1) return false;
                if (SourceGUID1 != other.SourceGUID1) return false;
                if (TargetGUID1 != other.TargetGUID1) return false;
                if (!object.Equals(JumpLocation1, other.JumpLocation1)) return false;
                if (!object.Equals(JumpRotation1, other.JumpRotation1)) return false;
                if (RandomSeed1 != other.RandomSeed1) return false;
                if (InvocationID1 != other.InvocationID1) return false;
                return true;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override int GetHashCode() {
                // XOR of 1 with each non-default field's hash. For example, MessageIndex1 = 2 and
                // RandomSeed1 = 3 with everything else default gives 1 ^ 2 = 3, then 3 ^ 3 = 0.
                int hash = 1;
                if (invocationWeapons1_ != null) hash ^= InvocationWeapons1.GetHashCode();
                if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
                if (SourceGUID1.Length != 0) hash ^= SourceGUID1.GetHashCode();
                if (TargetGUID1.Length != 0) hash ^= TargetGUID1.GetHashCode();
                if (jumpLocation1_ != null) hash ^= JumpLocation1.GetHashCode();
                if (jumpRotation1_ != null) hash ^= JumpRotation1.GetHashCode();
                if (RandomSeed1 != 0) hash ^= RandomSeed1.GetHashCode();
                if (InvocationID1.Length != 0) hash ^= InvocationID1.GetHashCode();
                return hash;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override string ToString() {
                return pb::JsonFormatter.ToDiagnosticString(this);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void WriteTo(pb::CodedOutputStream output) {
                // Fields 1 to 8 are written in order, each tag being (field << 3) | wire type.
                // Tags 10, 26, 34, 42, 50 and 66 are the length-delimited fields 1, 3, 4, 5, 6 and
                // 8, while 16 and 56 are the varint fields 2 and 7.
                if (invocationWeapons1_ != null) {
                    output.WriteRawTag(10);
                    output.WriteMessage(InvocationWeapons1);
                }
                if (MessageIndex1 != 0) {
                    output.WriteRawTag(16);
                    output.WriteInt32(MessageIndex1);
                }
                if (SourceGUID1.Length != 0) {
                    output.WriteRawTag(26);
                    output.WriteString(SourceGUID1);
                }
                if (TargetGUID1.Length != 0) {
                    output.WriteRawTag(34);
                    output.WriteString(TargetGUID1);
                }
                if (jumpLocation1_ != null) {
                    output.WriteRawTag(42);
                    // A non-null jump location is written even when the NestedClass holds nothing,
                    // so an empty but set value differs on the wire from an absent one.
                    output.WriteMessage(JumpLocation1);
                }
                if (jumpRotation1_ != null) {
                    output.WriteRawTag(50);
                    output.WriteMessage(JumpRotation1);
                }
                if (RandomSeed1 != 0) {
                    output.WriteRawTag(56);
                    output.WriteInt32(RandomSeed1);
                }
                if (InvocationID1.Length != 0) {
                    output.WriteRawTag(66);
                    output.WriteString(InvocationID1);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int CalculateSize() {
                // Must use the same conditions as WriteTo. Each tag fits in one byte, and strings
                // count their UTF-8 bytes plus a length prefix, so a three-character ASCII
                // SourceGUID1 adds 1 + 1 + 3 = 5.
                int size = 0;
                if (invocationWeapons1_ != null) {
                    size += 1 + pb::CodedOutputStream.ComputeMessageSize(InvocationWeapons1);
                }
                if (MessageIndex1 != 0) {
                    size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
                }
                if (SourceGUID1.Length != 0) {
                    size += 1 + pb::CodedOutputStream.ComputeStringSize(SourceGUID1);
                }
                if (TargetGUID1.Length != 0) {
                    size += 1 + pb::CodedOutputStream.ComputeStringSize(TargetGUID1);
                }
                if (jumpLocation1_ != null) {
                    size += 1 + pb::CodedOutputStream.ComputeMessageSize(JumpLocation1);
                }
                if (jumpRotation1_ != null) {
                    size += 1 + pb::CodedOutputStream.ComputeMessageSize(JumpRotation1);
                }
                if (RandomSeed1 != 0) {
                    size += 1 + pb::CodedOutputStream.ComputeInt32Size(RandomSeed1);
                }
                if (InvocationID1.Length != 0) {
                    size += 1 + pb::CodedOutputStream.ComputeStringSize(InvocationID1);
                }
                return size;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void MergeFrom(MechDFAInvocationDataContract other) {
                // A null source leaves this message unchanged.
                if (other == null) {
                    return;
                }
                // The nested value is merged, not replaced: an empty NestedClass is created when
                // this side has none, then NestedClass.MergeFrom combines them. The jump fields
                // below follow the same pattern.
                if (other.invocationWeapons1_ != null) {
                    if (invocationWeapons1_ == null) {
                        invocationWeapons1_ = new global::BattleTech.DataObjects.NestedClass();
                    }
                    InvocationWeapons1.MergeFrom(other.InvocationWeapons1);
                }
                // Only non-default values overwrite, so a merge cannot clear a field back to 0 or
                // an empty string.
                if (other.MessageIndex1 != 0) {
                    MessageIndex1 = other.MessageIndex1;
                }
                if (other.SourceGUID1.Length != 0) {
                    SourceGUID1 = other.SourceGUID1;
                }
                if (other.TargetGUID1.Length != 0) {
                    TargetGUID1 = other.TargetGUID1;
                }
                if (other.jumpLocation1_ != null) {
                    if (jumpLocation1_ == null) {
                        jumpLocation1_ = new global::BattleTech.DataObjects.NestedClass();
                    }
                    JumpLocation1.MergeFrom(other.JumpLocation1);
                }
                if (other.jumpRotation1_ != null) {
                    if (jumpRotation1_ == null) {
                        jumpRotation1_ = new global::BattleTech.DataObjects.NestedClass();
                    }
                    JumpRotation1.MergeFrom(other.JumpRotation1);
                }
                if (other.RandomSeed1 != 0) {
                    RandomSeed1 = other.RandomSeed1;
                }
                if (other.InvocationID1.Length != 0) {
                    InvocationID1 = other.InvocationID1;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void MergeFrom(pb::CodedInputStream input) {
                uint tag;
                // Reads until ReadTag returns 0 at the end of input or at the length limit; fields
                // may come in any order or repeat.
                while ((tag = input.ReadTag()) != 0) {
                    switch(tag) {
                        default:
                            // Unknown tags, or known field numbers sent with the wrong wire type,
                            // are skipped and not preserved.
                            input.SkipLastField();
                            break;
                        // Repeated field-1 entries merge into the same NestedClass instead of
                        // replacing it.
                        case 10: {
                            if (invocationWeapons1_ == null) {
                                invocationWeapons1_ = new global::BattleTech.DataObjects.NestedClass();
                            }
                            input.ReadMessage(invocationWeapons1_);
                            break;
                        }
                        case 16: {
                            // Repeated scalars overwrite, so the last value read wins.
                            MessageIndex1 = input.ReadInt32();
                            break;
                        }
                        case 26: {
                            SourceGUID1 = input.ReadString();
                            break;
                        }
                        case 34: {
                            TargetGUID1 = input.ReadString();
                            break;
                        }
                        // Field 5 is created on first sight and merged into on later occurrences,
                        // the same as fields 1 and 6.
                        case 42: {
                            if (jumpLocation1_ == null) {
                                jumpLocation1_ = new global::BattleTech.DataObjects.NestedClass();
                            }
                            input.ReadMessage(jumpLocation1_);
                            break;
                        }
                        case 50: {
                            if (jumpRotation1_ == null) {
                                jumpRotation1_ = new global::BattleTech.DataObjects.NestedClass();
                            }
                            input.ReadMessage(jumpRotation1_);
                            break;
                        }
                        case 56: {
                            RandomSeed1 = input.ReadInt32();
                            break;
                        }
                        case 66: {
                            // Goes through the InvocationID1 setter, so the null check still
                            // applies.
                            InvocationID1 = input.ReadString();
                            break;
                        }
                    }
                }
            }

        }
    #endregion
}
#endregion Designer generated code
