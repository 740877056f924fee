/*
 * Holds one record as a protobuf message of eighteen fields: two int32 values, two strings, a byte
 * blob, five flags and eight nested messages of types NestedClass, FlattenedArray and EnumMember.
 * WriteTo and CalculateSize walk the fields in field-number order and both skip every field still
 * at its default, so they must agree byte for byte when the message is embedded with a length
 * prefix. MergeFrom(CodedInputStream) reverses WriteTo by switching on the wire tag.
 * MergeFrom(other) and the copy constructor combine or duplicate instances in memory, and Equals
 * and GetHashCode cover the same eighteen fields so that equal instances hash alike.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Reflection;

namespace BattleTech.DataObjects
{
    public sealed class TankCounterChunkDataContract : IMessage<TankCounterChunkDataContract>, IMessage, IEquatable<TankCounterChunkDataContract>, IDeepCloneable<TankCounterChunkDataContract>
    {
        /// <summary>
        /// A single static parser is shared by all callers. Its factory hands each parse a new
        /// empty instance, which MergeFrom(CodedInputStream) then fills from the input.
        /// </summary>
        private static readonly MessageParser<TankCounterChunkDataContract> _parser = new MessageParser<TankCounterChunkDataContract>(() => new TankCounterChunkDataContract());

        [DebuggerNonUserCode]
        public static MessageParser<TankCounterChunkDataContract> Parser
        {
            get { return _parser; }
        }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor
        {
            // The descriptor is fetched by position in DataObjectsReflection's message list, so
            // this index has to match that list's order. AlwaysTrueConditionalDataContract uses
            // index 61, so the two indexes must not collide.
            get { return DataObjectsReflection.Descriptor.MessageTypes[60]; }
        }

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        public TankCounterChunkDataContract()
        {
        }

        [DebuggerNonUserCode]
        public TankCounterChunkDataContract(TankCounterChunkDataContract other) : this()
        {
            // Ints, bools, strings and the ByteString are assigned directly. Strings and
            // ByteString are immutable, so sharing them between the two instances lets neither one
            // change the other.
            version1_ = other.version1_;
            lastVersionApplied1_ = other.lastVersionApplied1_;
            encounterObjectGuid1_ = other.encounterObjectGuid1_;
            // Nested messages are deep-copied through their own Clone, guarded by the backing
            // field so that a null stays null. Without the clone, the copy and the source would
            // share one sub-message and see each other's edits to it.
            EncounterTags1 = other.encounterTags1_ != null ? other.EncounterTags1.Clone() : null;
            ChildEncounterObjectGameLogicList1 = other.childEncounterObjectGameLogicList1_ != null ? other.ChildEncounterObjectGameLogicList1.Clone() : null;
            Position1 = other.position1_ != null ? other.Position1.Clone() : null;
            LocalPosition1 = other.localPosition1_ != null ? other.LocalPosition1.Clone() : null;
            Rotation1 = other.rotation1_ != null ? other.Rotation1.Clone() : null;
            encounterObjectName1_ = other.encounterObjectName1_;
            machineBytes1_ = other.machineBytes1_;
            MessageMemory1 = other.messageMemory1_ != null ? other.MessageMemory1.Clone() : null;
            subscribedToSignals1_ = other.subscribedToSignals1_;
            subscribedToMessages1_ = other.subscribedToMessages1_;
            savedMessageMemory1_ = other.savedMessageMemory1_;
            builtItemRegistry1_ = other.builtItemRegistry1_;
            didSerializeStartingStatus1_ = other.didSerializeStartingStatus1_;
            // EnumMember and FlattenedArray fields follow the same null-guarded clone pattern as
            // the NestedClass fields above.
            SerializedStartingStatus1 = other.serializedStartingStatus1_ != null ? other.SerializedStartingStatus1.Clone() : null;
            ControlledByContractChunkGroupList1 = other.controlledByContractChunkGroupList1_ != null ? other.ControlledByContractChunkGroupList1.Clone() : null;
        }

        [DebuggerNonUserCode]
        public TankCounterChunkDataContract Clone()
        {
            return new TankCounterChunkDataContract(this);
        }

        /// <summary>
        /// Each FieldNumber constant is the protobuf field number. The wire tag used in WriteTo and
        /// in the parse switch is (number &lt;&lt; 3) | wire type; for this varint field that is 1
        /// &lt;&lt; 3 | 0 = 8.
        /// </summary>
        public const int Version1FieldNumber = 1;
        private int version1_;
        [DebuggerNonUserCode]
        public int Version1
        {
            get { return version1_; }
            set { version1_ = value; }
        }

        public const int LastVersionApplied1FieldNumber = 2;
        private int lastVersionApplied1_;
        [DebuggerNonUserCode]
        public int LastVersionApplied1
        {
            get { return lastVersionApplied1_; }
            set { lastVersionApplied1_ = value; }
        }

        public const int EncounterObjectGuid1FieldNumber = 3;
        /// <summary>
        /// Strings and bytes start empty rather than null, so the Length checks in WriteTo,
        /// CalculateSize, GetHashCode and MergeFrom never meet a null.
        /// </summary>
        private string encounterObjectGuid1_ = "";
        [DebuggerNonUserCode]
        public string EncounterObjectGuid1
        {
            get { return encounterObjectGuid1_; }
            // CheckNotNull throws ArgumentNullException on null, which keeps the non-null rule
            // that the Length checks depend on. To clear the field, assign an empty string.
            set { encounterObjectGuid1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        public const int EncounterTags1FieldNumber = 4;
        /// <summary>
        /// Message-typed fields default to null, and null means the field is absent: WriteTo omits
        /// it and the merge methods allocate it on first use. Unlike the string and bytes setters,
        /// these setters accept null.
        /// </summary>
        private NestedClass encounterTags1_;
        [DebuggerNonUserCode]
        public NestedClass EncounterTags1
        {
            get { return encounterTags1_; }
            set { encounterTags1_ = value; }
        }

        public const int ChildEncounterObjectGameLogicList1FieldNumber = 5;
        private FlattenedArray childEncounterObjectGameLogicList1_;
        [DebuggerNonUserCode]
        public FlattenedArray ChildEncounterObjectGameLogicList1
        {
            get { return childEncounterObjectGameLogicList1_; }
            set { childEncounterObjectGameLogicList1_ = value; }
        }

        public const int Position1FieldNumber = 6;
        private NestedClass position1_;
        [DebuggerNonUserCode]
        public NestedClass Position1
        {
            get { return position1_; }
            set { position1_ = value; }
        }

        public const int LocalPosition1FieldNumber = 7;
        private NestedClass localPosition1_;
        [DebuggerNonUserCode]
        public NestedClass LocalPosition1
        {
            get { return localPosition1_; }
            set { localPosition1_ = value; }
        }

        public const int Rotation1FieldNumber = 8;
        private NestedClass rotation1_;
        [DebuggerNonUserCode]
        public NestedClass Rotation1
        {
            get { return rotation1_; }
            set { rotation1_ = value; }
        }

        public const int EncounterObjectName1FieldNumber = 9;
        private string encounterObjectName1_ = "";
        [DebuggerNonUserCode]
        public string EncounterObjectName1
        {
            get { return encounterObjectName1_; }
            set { encounterObjectName1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        public const int MachineBytes1FieldNumber = 10;
        /// <summary>
        /// Bytes start as ByteString.Empty, so an unset blob has Length 0 and is neither written
        /// nor hashed.
        /// </summary>
        private ByteString machineBytes1_ = ByteString.Empty;
        [DebuggerNonUserCode]
        public ByteString MachineBytes1
        {
            get { return machineBytes1_; }
            set { machineBytes1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        public const int MessageMemory1FieldNumber = 11;
        private NestedClass messageMemory1_;
        [DebuggerNonUserCode]
        public NestedClass MessageMemory1
        {
            get { return messageMemory1_; }
            set { messageMemory1_ = value; }
        }

        public const int SubscribedToSignals1FieldNumber = 12;
        private bool subscribedToSignals1_;
        [DebuggerNonUserCode]
        public bool SubscribedToSignals1
        {
            get { return subscribedToSignals1_; }
            set { subscribedToSignals1_ = value; }
        }

        public const int SubscribedToMessages1FieldNumber = 13;
        private bool subscribedToMessages1_;
        [DebuggerNonUserCode]
        public bool SubscribedToMessages1
        {
            get { return subscribedToMessages1_; }
            set { subscribedToMessages1_ = value; }
        }

        public const int SavedMessageMemory1FieldNumber = 14;
        private bool savedMessageMemory1_;
        [DebuggerNonUserCode]
        public bool SavedMessageMemory1
        {
            get { return savedMessageMemory1_; }
            set { savedMessageMemory1_ = value; }
        }

        public const int BuiltItemRegistry1FieldNumber = 15;
        private bool builtItemRegistry1_;
        [DebuggerNonUserCode]
        public bool BuiltItemRegistry1
        {
            get { return builtItemRegistry1_; }
            set { builtItemRegistry1_ = value; }
        }

        public const int DidSerializeStartingStatus1FieldNumber = 16;
        private bool didSerializeStartingStatus1_;
        [DebuggerNonUserCode]
        public bool DidSerializeStartingStatus1
        {
            get { return didSerializeStartingStatus1_; }
            set { didSerializeStartingStatus1_ = value; }
        }

        public const int SerializedStartingStatus1FieldNumber = 17;
        private EnumMember serializedStartingStatus1_;
        [DebuggerNonUserCode]
        public EnumMember SerializedStartingStatus1
        {
            get { return serializedStartingStatus1_; }
            set { serializedStartingStatus1_ = value; }
        }

        public const int ControlledByContractChunkGroupList1FieldNumber = 18;
        private FlattenedArray controlledByContractChunkGroupList1_;
        [DebuggerNonUserCode]
        public FlattenedArray ControlledByContractChunkGroupList1
        {
            get { return controlledByContractChunkGroupList1_; }
            set { controlledByContractChunkGroupList1_ = value; }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return Equals(other as TankCounterChunkDataContract);
        }

        [DebuggerNonUserCode]
        public bool Equals(TankCounterChunkDataContract other)
        {
            // A null argument is never equal, which also covers the object overload when the cast
            // fails on a different type.
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            // When an instance is compared with itself, this reference shortcut skips the
            // field-by-field walk.
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            if (Version1 != other.Version1) return false;
            if (LastVersionApplied1 != other.LastVersionApplied1) return false;
            if (EncounterObjectGuid1 != other.EncounterObjectGuid1) return false;
            // object.Equals treats two nulls as equal and a null against a non-null as unequal;
            // otherwise it defers to the nested message's own Equals.
            if (!object.Equals(EncounterTags1, other.EncounterTags1)) return false;
            if (!object.Equals(ChildEncounterObjectGameLogicList1, other.ChildEncounterObjectGameLogicList1)) return false;
            if (!object.Equals(Position1, other.Position1)) return false;
            if (!object.Equals(LocalPosition1, other.LocalPosition1)) return false;
            if (!object.Equals(Rotation1, other.Rotation1)) return false;
            if (EncounterObjectName1 != other.EncounterObjectName1) return false;
            if (MachineBytes1 != other.MachineBytes1) return false;
            if (!object.Equals(MessageMemory1, other.MessageMemory1)) return false;
            if (SubscribedToSignals1 != other.SubscribedToSignals1) return false;
            if (SubscribedToMessages1 != other.SubscribedToMessages1) return false;
            if (SavedMessageMemory1 != other.SavedMessageMemory1) return false;
            if (BuiltItemRegistry1 != other.BuiltItemRegistry1) return false;
            if (DidSerializeStartingStatus1 != other.DidSerializeStartingStatus1) return false;
            if (!object.Equals(SerializedStartingStatus1, other.SerializedStartingStatus1)) return false;
            if (!object.Equals(ControlledByContractChunkGroupList1, other.ControlledByContractChunkGroupList1)) return false;
            return true;
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            // The hash starts at 1 and XORs in only fields that differ from their defaults, so an
            // all-default instance hashes to 1. For example, with Version1 = 5 and everything else
            // at default, hash = 1 ^ 5 = 4, since Int32.GetHashCode returns the value itself.
            int hash = 1;
            if (Version1 != 0) hash ^= Version1.GetHashCode();
            if (LastVersionApplied1 != 0) hash ^= LastVersionApplied1.GetHashCode();
            if (EncounterObjectGuid1.Length != 0) hash ^= EncounterObjectGuid1.GetHashCode();
            if (encounterTags1_ != null) hash ^= EncounterTags1.GetHashCode();
            if (childEncounterObjectGameLogicList1_ != null) hash ^= ChildEncounterObjectGameLogicList1.GetHashCode();
            if (position1_ != null) hash ^= Position1.GetHashCode();
            if (localPosition1_ != null) hash ^= LocalPosition1.GetHashCode();
            if (rotation1_ != null) hash ^= Rotation1.GetHashCode();
            if (EncounterObjectName1.Length != 0) hash ^= EncounterObjectName1.GetHashCode();
            if (MachineBytes1.Length != 0) hash ^= MachineBytes1.GetHashCode();
            if (messageMemory1_ != null) hash ^= MessageMemory1.GetHashCode();
            // The default test for bools is the value itself, so only a true flag contributes to
            // the hash, as true.GetHashCode(), which is 1.
            if (SubscribedToSignals1) hash ^= SubscribedToSignals1.GetHashCode();
            if (SubscribedToMessages1) hash ^= SubscribedToMessages1.GetHashCode();
            if (SavedMessageMemory1) hash ^= SavedMessageMemory1.GetHashCode();
            if (BuiltItemRegistry1) hash ^= BuiltItemRegistry1.GetHashCode();
            if (DidSerializeStartingStatus1) hash ^= DidSerializeStartingStatus1.GetHashCode();
            if (serializedStartingStatus1_ != null) hash ^= SerializedStartingStatus1.GetHashCode();
            if (controlledByContractChunkGroupList1_ != null) hash ^= ControlledByContractChunkGroupList1.GetHashCode();
            return hash;
        }

        [DebuggerNonUserCode]
        public override string ToString()
        {
            return JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            // Fields at their default (0, empty, false, null) are not written at all, so a reader
            // sees them as default again. A value explicitly set to 0 or false cannot be told
            // apart from one never set.
            if (Version1 != 0)
            {
                // WriteRawTag emits the precomputed tag byte. Field 1 with wire type 0 (varint)
                // gives 1 << 3 | 0 = 8.
                output.WriteRawTag(8);
                output.WriteInt32(Version1);
            }
            if (LastVersionApplied1 != 0)
            {
                output.WriteRawTag(16);
                output.WriteInt32(LastVersionApplied1);
            }
            if (EncounterObjectGuid1.Length != 0)
            {
                // Tag 26 is field 3 with wire type 2 (length-delimited): 3 << 3 | 2 = 26. Strings,
                // bytes and nested messages all use this wire type, which gives the later tags 34,
                // 42, 50 and so on.
                output.WriteRawTag(26);
                output.WriteString(EncounterObjectGuid1);
            }
            if (encounterTags1_ != null)
            {
                output.WriteRawTag(34);
                // WriteMessage writes the nested message's length, taken from its CalculateSize,
                // before the nested message's own bytes.
                output.WriteMessage(EncounterTags1);
            }
            if (childEncounterObjectGameLogicList1_ != null)
            {
                output.WriteRawTag(42);
                output.WriteMessage(ChildEncounterObjectGameLogicList1);
            }
            if (position1_ != null)
            {
                output.WriteRawTag(50);
                output.WriteMessage(Position1);
            }
            if (localPosition1_ != null)
            {
                output.WriteRawTag(58);
                output.WriteMessage(LocalPosition1);
            }
            if (rotation1_ != null)
            {
                output.WriteRawTag(66);
                output.WriteMessage(Rotation1);
            }
            if (EncounterObjectName1.Length != 0)
            {
                output.WriteRawTag(74);
                output.WriteString(EncounterObjectName1);
            }
            if (MachineBytes1.Length != 0)
            {
                output.WriteRawTag(82);
                output.WriteBytes(MachineBytes1);
            }
            if (messageMemory1_ != null)
            {
                output.WriteRawTag(90);
                output.WriteMessage(MessageMemory1);
            }
            if (SubscribedToSignals1)
            {
                // The bools are varint fields: field 12 gives 12 << 3 | 0 = 96, and fields 13 to
                // 15 step by 8 to 104, 112 and 120.
                output.WriteRawTag(96);
                output.WriteBool(SubscribedToSignals1);
            }
            if (SubscribedToMessages1)
            {
                output.WriteRawTag(104);
                output.WriteBool(SubscribedToMessages1);
            }
            if (SavedMessageMemory1)
            {
                output.WriteRawTag(112);
                output.WriteBool(SavedMessageMemory1);
            }
            if (BuiltItemRegistry1)
            {
                output.WriteRawTag(120);
                output.WriteBool(BuiltItemRegistry1);
            }
            if (DidSerializeStartingStatus1)
            {
                // From field 16 on, the tag no longer fits in one varint byte. 16 << 3 | 0 = 128
                // is written as the two bytes 128, 1.
                output.WriteRawTag(128, 1);
                output.WriteBool(DidSerializeStartingStatus1);
            }
            if (serializedStartingStatus1_ != null)
            {
                // Field 17 is length-delimited: 17 << 3 | 2 = 138, encoded as 138, 1. Field 18
                // likewise gives 18 << 3 | 2 = 146, encoded as 146, 1.
                output.WriteRawTag(138, 1);
                output.WriteMessage(SerializedStartingStatus1);
            }
            if (controlledByContractChunkGroupList1_ != null)
            {
                output.WriteRawTag(146, 1);
                output.WriteMessage(ControlledByContractChunkGroupList1);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            // This method must mirror WriteTo exactly, field for field and condition for
            // condition, because its result becomes the length prefix when this message is nested.
            // Any mismatch would misplace every byte that follows it.
            int size = 0;
            if (Version1 != 0)
            {
                // The size is one byte for the tag plus the varint length of the value. For
                // example, 5 takes one byte and 300 takes two; a negative int32 takes ten, since
                // it is sign-extended to 64 bits.
                size += 1 + CodedOutputStream.ComputeInt32Size(Version1);
            }
            if (LastVersionApplied1 != 0)
            {
                size += 1 + CodedOutputStream.ComputeInt32Size(LastVersionApplied1);
            }
            if (EncounterObjectGuid1.Length != 0)
            {
                // ComputeStringSize counts the length prefix as well as the UTF-8 bytes, so only
                // the tag byte is added here.
                size += 1 + CodedOutputStream.ComputeStringSize(EncounterObjectGuid1);
            }
            if (encounterTags1_ != null)
            {
                // ComputeMessageSize includes the nested message's length prefix together with its
                // CalculateSize result.
                size += 1 + CodedOutputStream.ComputeMessageSize(EncounterTags1);
            }
            if (childEncounterObjectGameLogicList1_ != null)
            {
                size += 1 + CodedOutputStream.ComputeMessageSize(ChildEncounterObjectGameLogicList1);
            }
            if (position1_ != null)
            {
                size += 1 + CodedOutputStream.ComputeMessageSize(Position1);
            }
            if (localPosition1_ != null)
            {
                size += 1 + CodedOutputStream.ComputeMessageSize(LocalPosition1);
            }
            if (rotation1_ != null)
            {
                size += 1 + CodedOutputStream.ComputeMessageSize(Rotation1);
            }
            if (EncounterObjectName1.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(EncounterObjectName1);
            }
            if (MachineBytes1.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeBytesSize(MachineBytes1);
            }
            if (messageMemory1_ != null)
            {
                size += 1 + CodedOutputStream.ComputeMessageSize(MessageMemory1);
            }
            if (SubscribedToSignals1)
            {
                // The size is the tag byte plus one byte, since only true is written and true
                // encodes as the single varint byte 1.
                size += 1 + 1;
            }
            if (SubscribedToMessages1)
            {
                size += 1 + 1;
            }
            if (SavedMessageMemory1)
            {
                size += 1 + 1;
            }
            if (BuiltItemRegistry1)
            {
                size += 1 + 1;
            }
            if (DidSerializeStartingStatus1)
            {
                // From field 16 onward there are two tag bytes (the 128, 1 written in WriteTo),
                // plus one byte for the bool, giving 3 bytes in all.
                size += 2 + 1;
            }
            if (serializedStartingStatus1_ != null)
            {
                // Here the two tag bytes are 138, 1, plus the nested message's prefixed size.
                size += 2 + CodedOutputStream.ComputeMessageSize(SerializedStartingStatus1);
            }
            if (controlledByContractChunkGroupList1_ != null)
            {
                size += 2 + CodedOutputStream.ComputeMessageSize(ControlledByContractChunkGroupList1);
            }
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(TankCounterChunkDataContract other)
        {
            // A null source is ignored rather than throwing, which leaves this instance unchanged.
            if (other == null)
            {
                return;
            }
            // Ints, strings and bytes are copied only when the source holds a non-default value,
            // so merging never resets a field here to 0, empty or false. For example, merging
            // Version1 = 0 into Version1 = 7 keeps 7, while merging 3 into 7 gives 3.
            if (other.Version1 != 0)
            {
                Version1 = other.Version1;
            }
            if (other.LastVersionApplied1 != 0)
            {
                LastVersionApplied1 = other.LastVersionApplied1;
            }
            if (other.EncounterObjectGuid1.Length != 0)
            {
                EncounterObjectGuid1 = other.EncounterObjectGuid1;
            }
            if (other.encounterTags1_ != null)
            {
                // Nested messages are merged recursively instead of replaced. An absent target is
                // created empty first, then the source's set fields are folded into it, so fields
                // the source leaves at default keep their value here.
                if (encounterTags1_ == null)
                {
                    encounterTags1_ = new NestedClass();
                }
                EncounterTags1.MergeFrom(other.EncounterTags1);
            }
            if (other.childEncounterObjectGameLogicList1_ != null)
            {
                if (childEncounterObjectGameLogicList1_ == null)
                {
                    childEncounterObjectGameLogicList1_ = new FlattenedArray();
                }
                ChildEncounterObjectGameLogicList1.MergeFrom(other.ChildEncounterObjectGameLogicList1);
            }
            if (other.position1_ != null)
            {
                if (position1_ == null)
                {
                    position1_ = new NestedClass();
                }
                Position1.MergeFrom(other.Position1);
            }
            if (other.localPosition1_ != null)
            {
                if (localPosition1_ == null)
                {
                    localPosition1_ = new NestedClass();
                }
                LocalPosition1.MergeFrom(other.LocalPosition1);
            }
            if (other.rotation1_ != null)
            {
                if (rotation1_ == null)
                {
                    rotation1_ = new NestedClass();
                }
                Rotation1.MergeFrom(other.Rotation1);
            }
            if (other.EncounterObjectName1.Length != 0)
            {
                EncounterObjectName1 = other.EncounterObjectName1;
            }
            if (other.MachineBytes1.Length != 0)
            {
                MachineBytes1 = other.MachineBytes1;
            }
            if (other.messageMemory1_ != null)
            {
                if (messageMemory1_ == null)
                {
                    messageMemory1_ = new NestedClass();
                }
                MessageMemory1.MergeFrom(other.MessageMemory1);
            }
            // Only a true source value is copied, so a false in the source cannot clear a true
            // here.
            if (other.SubscribedToSignals1)
            {
                SubscribedToSignals1 = other.SubscribedToSignals1;
            }
            if (other.SubscribedToMessages1)
            {
                SubscribedToMessages1 = other.SubscribedToMessages1;
            }
            if (other.SavedMessageMemory1)
            {
                SavedMessageMemory1 = other.SavedMessageMemory1;
            }
            if (other.BuiltItemRegistry1)
            {
                BuiltItemRegistry1 = other.BuiltItemRegistry1;
            }
            if (other.DidSerializeStartingStatus1)
            {
                DidSerializeStartingStatus1 = other.DidSerializeStartingStatus1;
            }
            if (other.serializedStartingStatus1_ != null)
            {
                if (serializedStartingStatus1_ == null)
                {
                    // SerializedStartingStatus1 follows the same create-then-merge pattern, with
                    // an empty EnumMember as the starting point.
                    serializedStartingStatus1_ = new EnumMember();
                }
                SerializedStartingStatus1.MergeFrom(other.SerializedStartingStatus1);
            }
            if (other.controlledByContractChunkGroupList1_ != null)
            {
                if (controlledByContractChunkGroupList1_ == null)
                {
                    controlledByContractChunkGroupList1_ = new FlattenedArray();
                }
                ControlledByContractChunkGroupList1.MergeFrom(other.ControlledByContractChunkGroupList1);
            }
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            // ReadTag yields 0 at the end of the input, or at the end of the current
            // length-limited nested message, which ends the loop.
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    // Unrecognised tags are skipped and their data dropped. This includes a known
                    // field number arriving with an unexpected wire type, such as field 1 tagged
                    // 10 (1 << 3 | 2).
                    default:
                        input.SkipLastField();
                        break;
                    case 8:
                        // A scalar that appears more than once in the input ends with the last
                        // value read.
                        Version1 = input.ReadInt32();
                        break;
                    case 16:
                        LastVersionApplied1 = input.ReadInt32();
                        break;
                    case 26:
                        EncounterObjectGuid1 = input.ReadString();
                        break;
                    case 34:
                        // Repeated occurrences of a message field merge into the existing instance
                        // rather than replace it, matching MergeFrom(other). The field is created
                        // the first time it is seen.
                        if (encounterTags1_ == null)
                        {
                            encounterTags1_ = new NestedClass();
                        }
                        input.ReadMessage(encounterTags1_);
                        break;
                    case 42:
                        if (childEncounterObjectGameLogicList1_ == null)
                        {
                            childEncounterObjectGameLogicList1_ = new FlattenedArray();
                        }
                        input.ReadMessage(childEncounterObjectGameLogicList1_);
                        break;
                    case 50:
                        if (position1_ == null)
                        {
                            position1_ = new NestedClass();
                        }
                        input.ReadMessage(position1_);
                        break;
                    case 58:
                        if (localPosition1_ == null)
                        {
                            localPosition1_ = new NestedClass();
                        }
                        input.ReadMessage(localPosition1_);
                        break;
                    case 66:
                        if (rotation1_ == null)
                        {
                            rotation1_ = new NestedClass();
                        }
                        input.ReadMessage(rotation1_);
                        break;
                    case 74:
                        EncounterObjectName1 = input.ReadString();
                        break;
                    case 82:
                        // The string and bytes setters run their null checks here too; ReadString
                        // and ReadBytes produce empty values for zero-length data.
                        MachineBytes1 = input.ReadBytes();
                        break;
                    case 90:
                        if (messageMemory1_ == null)
                        {
                            messageMemory1_ = new NestedClass();
                        }
                        input.ReadMessage(messageMemory1_);
                        break;
                    case 96:
                        SubscribedToSignals1 = input.ReadBool();
                        break;
                    case 104:
                        SubscribedToMessages1 = input.ReadBool();
                        break;
                    case 112:
                        SavedMessageMemory1 = input.ReadBool();
                        break;
                    case 120:
                        BuiltItemRegistry1 = input.ReadBool();
                        break;
                    // ReadTag decodes the two-byte varint 128, 1 back to 128, so the two-byte tags
                    // of fields 16 to 18 match single case labels.
                    case 128:
                        DidSerializeStartingStatus1 = input.ReadBool();
                        break;
                    case 138:
                        if (serializedStartingStatus1_ == null)
                        {
                            serializedStartingStatus1_ = new EnumMember();
                        }
                        input.ReadMessage(serializedStartingStatus1_);
                        break;
                    case 146:
                        if (controlledByContractChunkGroupList1_ == null)
                        {
                            controlledByContractChunkGroupList1_ = new FlattenedArray();
                        }
                        // The two-byte tag 146, 1 arrives here as 146, and the list merges into
                        // any FlattenedArray already present.
                        input.ReadMessage(controlledByContractChunkGroupList1_);
                        break;
                }
            }
        }
    }
}
