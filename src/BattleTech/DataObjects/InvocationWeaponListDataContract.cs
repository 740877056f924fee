/*
 * Wraps one optional FlattenedArray of weapon IDs as a protobuf message and converts it to and
 * from the wire format. Parser creates an empty instance and fills it through
 * MergeFrom(CodedInputStream). WriteTo and CalculateSize emit the single field under field number
 * 1 only when its reference is non-null. Null is the only absent state; an empty FlattenedArray
 * still counts as present for Equals, hashing and serialization.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Designer generated code

namespace BattleTech.DataObjects {
    #region Messages
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class InvocationWeaponListDataContract : pb::IMessage<InvocationWeaponListDataContract> {
            private static readonly pb::MessageParser<InvocationWeaponListDataContract> _parser = new pb::MessageParser<InvocationWeaponListDataContract>(() => new InvocationWeaponListDataContract());
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static pb::MessageParser<InvocationWeaponListDataContract> Parser { get { return _parser; } }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static pbr::MessageDescriptor Descriptor {
                // Position 193 in the DataObjectsReflection message list, which must match this
                // message's place in that schema.
                get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[193]; }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            pbr::MessageDescriptor pb::IMessage.Descriptor {
                get { return Descriptor; }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public InvocationWeaponListDataContract() {
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public InvocationWeaponListDataContract(InvocationWeaponListDataContract other) : this() {
                // Assigns through the WeaponIDs1 property rather than the field. The setter has no
                // checks, so the effect is the same, and a null source field gives a null copy.
                WeaponIDs1 = other.weaponIDs1_ != null ? other.WeaponIDs1.Clone() : null;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public InvocationWeaponListDataContract Clone() {
                return new InvocationWeaponListDataContract(this);
            }

            /// <summary>Field number for the "weaponIDs_1" field.</summary>
            public const int WeaponIDs1FieldNumber = 1;
            /// <summary>
            /// No initializer, so WeaponIDs1 returns null until it is set, parsed or merged, and
            /// callers reading it have to allow for null.
            /// </summary>
            private global::BattleTech.DataObjects.FlattenedArray weaponIDs1_;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::BattleTech.DataObjects.FlattenedArray WeaponIDs1 {
                get { return weaponIDs1_; }
                set {
                    weaponIDs1_ = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override bool Equals(object other) {
                return Equals(other as InvocationWeaponListDataContract);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Equals(InvocationWeaponListDataContract other) {
                if (ReferenceEquals(other, null)) {
                    return false;
                }
                if (ReferenceEquals(other, this)) {
                    return true;
                }
                // object.Equals handles the null cases: both null is equal, one null is not, and
                // otherwise FlattenedArray's Equals decides.
                if (!object.Equals(WeaponIDs1, other.WeaponIDs1)) return false;
                return true;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override int GetHashCode() {
                int hash = 1;
                // With no list the hash stays 1; otherwise it is 1 XOR the list's own hash.
                if (weaponIDs1_ != null) hash ^= WeaponIDs1.GetHashCode();
                return hash;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override string ToString() {
                return pb::JsonFormatter.ToDiagnosticString(this);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void WriteTo(pb::CodedOutputStream output) {
                if (weaponIDs1_ != null) {
                    // 10 = 1<<3|2, field 1 as a length-delimited message. A non-null list is
                    // written with its tag and length prefix even when it holds nothing.
                    output.WriteRawTag(10);
                    output.WriteMessage(WeaponIDs1);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int CalculateSize() {
                int size = 0;
                if (weaponIDs1_ != null) {
                    // One tag byte plus the length-prefixed size that ComputeMessageSize reports;
                    // this must use the same null test as WriteTo.
                    size += 1 + pb::CodedOutputStream.ComputeMessageSize(WeaponIDs1);
                }
                return size;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void MergeFrom(InvocationWeaponListDataContract other) {
                // A null source leaves this message unchanged.
                if (other == null) {
                    return;
                }
                // The lists are combined through FlattenedArray.MergeFrom, after an empty one is
                // created here if needed, so a merge adds to the existing list rather than
                // replacing it.
                if (other.weaponIDs1_ != null) {
                    if (weaponIDs1_ == null) {
                        weaponIDs1_ = new global::BattleTech.DataObjects.FlattenedArray();
                    }
                    WeaponIDs1.MergeFrom(other.WeaponIDs1);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void MergeFrom(pb::CodedInputStream input) {
                uint tag;
                while ((tag = input.ReadTag()) != 0) {
                    switch(tag) {
                        default:
                            input.SkipLastField();
                            break;
                        // Only tag 10 is recognized, and repeated occurrences merge into the same
                        // list. Any other tag goes to SkipLastField and is lost.
                        case 10: {
                            if (weaponIDs1_ == null) {
                                weaponIDs1_ = new global::BattleTech.DataObjects.FlattenedArray();
                            }
                            input.ReadMessage(weaponIDs1_);
                            break;
                        }
                    }
                }
            }

        }
    #endregion
}
#endregion Designer generated code
