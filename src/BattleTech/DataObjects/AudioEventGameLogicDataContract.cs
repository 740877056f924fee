/*
 * Holds one protobuf message of fourteen fields (an int, three strings, a byte string, five nested
 * NestedClass messages and four bools) and moves it to and from the protobuf wire format. Callers
 * get instances from Parser or the constructors and fill them through the properties. WriteTo then
 * serializes only the fields that differ from their defaults, in field-number order, and
 * CalculateSize predicts the byte count of that same output. MergeFrom(CodedInputStream) reads the
 * format back, overwriting scalars and merging nested messages into instances it allocates on
 * demand. Equals, GetHashCode, Clone and MergeFrom(other) walk the same fields in the same order.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using System;
using System.Diagnostics;

namespace BattleTech.DataObjects
{
    public sealed class AudioEventGameLogicDataContract : IMessage<AudioEventGameLogicDataContract>, IMessage, IEquatable<AudioEventGameLogicDataContract>, IDeepCloneable<AudioEventGameLogicDataContract>
    {
        /// <summary>
        /// Each FieldNumber constant is the protobuf field number of the backing field below it,
        /// and the wire tags in WriteTo and MergeFrom follow from it as (number &lt;&lt; 3) | wire
        /// type; field 1 as a varint gives (1 &lt;&lt; 3) | 0 = 8.
        /// </summary>
        public const int AudioEventEntryIndex1FieldNumber = 1;
        private int audioEventEntryIndex1_;
        public const int AudioEventEntryText1FieldNumber = 2;
        /// <summary>
        /// Strings and the byte string start empty rather than null, and their setters reject null,
        /// so the Length checks in GetHashCode, WriteTo, CalculateSize and MergeFrom can read
        /// Length without a null test.
        /// </summary>
        private string audioEventEntryText1_ = "";
        public const int EncounterObjectGuid1FieldNumber = 3;
        private string encounterObjectGuid1_ = "";
        public const int EncounterTags1FieldNumber = 4;
        /// <summary>
        /// Message-typed fields start as null, and null means the field is absent; every method
        /// tests the backing field for null before it uses the nested message.
        /// </summary>
        private NestedClass encounterTags1_;
        public const int Position1FieldNumber = 5;
        private NestedClass position1_;
        public const int LocalPosition1FieldNumber = 6;
        private NestedClass localPosition1_;
        public const int Rotation1FieldNumber = 7;
        private NestedClass rotation1_;
        public const int EncounterObjectName1FieldNumber = 8;
        private string encounterObjectName1_ = "";
        public const int MachineBytes1FieldNumber = 9;
        private ByteString machineBytes1_ = ByteString.Empty;
        public const int MessageMemory1FieldNumber = 10;
        private NestedClass messageMemory1_;
        public const int SubscribedToSignals1FieldNumber = 11;
        /// <summary>
        /// Bools default to false, and false counts as unset: it is never written, never hashed and
        /// never overrides a true value in MergeFrom(other).
        /// </summary>
        private bool subscribedToSignals1_;
        public const int SubscribedToMessages1FieldNumber = 12;
        private bool subscribedToMessages1_;
        public const int SavedMessageMemory1FieldNumber = 13;
        private bool savedMessageMemory1_;
        public const int BuiltItemRegistry1FieldNumber = 14;
        private bool builtItemRegistry1_;

        /// <summary>
        /// Shared parser whose factory makes an empty instance for the library to fill through
        /// MergeFrom(CodedInputStream); it returns the static _parser declared at the end of the
        /// class.
        /// </summary>
        [DebuggerNonUserCode]
        public static MessageParser<AudioEventGameLogicDataContract> Parser
        {
            get
            {
                return AudioEventGameLogicDataContract._parser;
            }
        }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor
        {
            get
            {
                // Looks the descriptor up by its position in the reflection file's message list,
                // so this index must stay in step with the order of message types there; a
                // different index returns another message's descriptor.
                return DataObjectsReflection.Descriptor.MessageTypes[436];
            }
        }

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor
        {
            get
            {
                return AudioEventGameLogicDataContract.Descriptor;
            }
        }

        [DebuggerNonUserCode]
        public AudioEventGameLogicDataContract()
        {
        }

        /// <summary>
        /// Copy constructor used by Clone. Ints, bools, strings and the ByteString are assigned
        /// directly, so the copy shares those instances. Each non-null nested message is replaced
        /// by the result of its own Clone, and a null one stays null.
        /// </summary>
        [DebuggerNonUserCode]
        public AudioEventGameLogicDataContract(AudioEventGameLogicDataContract other)
          : this()
        {
            this.audioEventEntryIndex1_ = other.audioEventEntryIndex1_;
            this.audioEventEntryText1_ = other.audioEventEntryText1_;
            this.encounterObjectGuid1_ = other.encounterObjectGuid1_;
            // Testing the backing field before calling Clone keeps a null source from being
            // dereferenced; the property setter then stores the clone.
            this.EncounterTags1 = other.encounterTags1_ != null ? other.EncounterTags1.Clone() : null;
            this.Position1 = other.position1_ != null ? other.Position1.Clone() : null;
            this.LocalPosition1 = other.localPosition1_ != null ? other.LocalPosition1.Clone() : null;
            this.Rotation1 = other.rotation1_ != null ? other.Rotation1.Clone() : null;
            this.encounterObjectName1_ = other.encounterObjectName1_;
            this.machineBytes1_ = other.machineBytes1_;
            this.MessageMemory1 = other.messageMemory1_ != null ? other.MessageMemory1.Clone() : null;
            this.subscribedToSignals1_ = other.subscribedToSignals1_;
            this.subscribedToMessages1_ = other.subscribedToMessages1_;
            this.savedMessageMemory1_ = other.savedMessageMemory1_;
            this.builtItemRegistry1_ = other.builtItemRegistry1_;
        }

        [DebuggerNonUserCode]
        public AudioEventGameLogicDataContract Clone()
        {
            return new AudioEventGameLogicDataContract(this);
        }

        [DebuggerNonUserCode]
        public int AudioEventEntryIndex1
        {
            get
            {
                return this.audioEventEntryIndex1_;
            }
            set
            {
                this.audioEventEntryIndex1_ = value;
            }
        }

        [DebuggerNonUserCode]
        public string AudioEventEntryText1
        {
            get
            {
                return this.audioEventEntryText1_;
            }
            set
            {
                // CheckNotNull throws ArgumentNullException on null, which keeps the non-null
                // invariant that the Length checks elsewhere depend on.
                this.audioEventEntryText1_ = ProtoPreconditions.CheckNotNull<string>(value, nameof(value));
            }
        }

        [DebuggerNonUserCode]
        public string EncounterObjectGuid1
        {
            get
            {
                return this.encounterObjectGuid1_;
            }
            set
            {
                this.encounterObjectGuid1_ = ProtoPreconditions.CheckNotNull<string>(value, nameof(value));
            }
        }

        [DebuggerNonUserCode]
        public NestedClass EncounterTags1
        {
            get
            {
                return this.encounterTags1_;
            }
            set
            {
                // Nested setters have no null check, so assigning null clears the field; it is
                // then skipped by WriteTo, CalculateSize, GetHashCode and MergeFrom.
                this.encounterTags1_ = value;
            }
        }

        [DebuggerNonUserCode]
        public NestedClass Position1
        {
            get
            {
                return this.position1_;
            }
            set
            {
                this.position1_ = value;
            }
        }

        [DebuggerNonUserCode]
        public NestedClass LocalPosition1
        {
            get
            {
                return this.localPosition1_;
            }
            set
            {
                this.localPosition1_ = value;
            }
        }

        [DebuggerNonUserCode]
        public NestedClass Rotation1
        {
            get
            {
                return this.rotation1_;
            }
            set
            {
                this.rotation1_ = value;
            }
        }

        [DebuggerNonUserCode]
        public string EncounterObjectName1
        {
            get
            {
                return this.encounterObjectName1_;
            }
            set
            {
                this.encounterObjectName1_ = ProtoPreconditions.CheckNotNull<string>(value, nameof(value));
            }
        }

        [DebuggerNonUserCode]
        public ByteString MachineBytes1
        {
            get
            {
                return this.machineBytes1_;
            }
            set
            {
                // The byte string is guarded like the strings, so MachineBytes1.Length is always
                // safe to read.
                this.machineBytes1_ = ProtoPreconditions.CheckNotNull<ByteString>(value, nameof(value));
            }
        }

        [DebuggerNonUserCode]
        public NestedClass MessageMemory1
        {
            get
            {
                return this.messageMemory1_;
            }
            set
            {
                this.messageMemory1_ = value;
            }
        }

        [DebuggerNonUserCode]
        public bool SubscribedToSignals1
        {
            get
            {
                return this.subscribedToSignals1_;
            }
            set
            {
                this.subscribedToSignals1_ = value;
            }
        }

        [DebuggerNonUserCode]
        public bool SubscribedToMessages1
        {
            get
            {
                return this.subscribedToMessages1_;
            }
            set
            {
                this.subscribedToMessages1_ = value;
            }
        }

        [DebuggerNonUserCode]
        public bool SavedMessageMemory1
        {
            get
            {
                return this.savedMessageMemory1_;
            }
            set
            {
                this.savedMessageMemory1_ = value;
            }
        }

        [DebuggerNonUserCode]
        public bool BuiltItemRegistry1
        {
            get
            {
                return this.builtItemRegistry1_;
            }
            set
            {
                this.builtItemRegistry1_ = value;
            }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            // Falls through to the typed overload; null or an object of another type becomes null
            // there and yields false.
            return this.Equals(other as AudioEventGameLogicDataContract);
        }

        [DebuggerNonUserCode]
        public bool Equals(AudioEventGameLogicDataContract other)
        {
            // A null argument is unequal and the same reference is equal. Otherwise fields are
            // compared in field-number order and the first difference returns false. Nested
            // messages go through object.Equals, which treats two nulls as equal and null against
            // non-null as different.
            if (other == null)
                return false;
            if (other == this)
                return true;
            if (this.AudioEventEntryIndex1 != other.AudioEventEntryIndex1)
                return false;
            if (this.AudioEventEntryText1 != other.AudioEventEntryText1)
                return false;
            if (this.EncounterObjectGuid1 != other.EncounterObjectGuid1)
                return false;
            if (!object.Equals(this.EncounterTags1, other.EncounterTags1))
                return false;
            if (!object.Equals(this.Position1, other.Position1))
                return false;
            if (!object.Equals(this.LocalPosition1, other.LocalPosition1))
                return false;
            if (!object.Equals(this.Rotation1, other.Rotation1))
                return false;
            if (this.EncounterObjectName1 != other.EncounterObjectName1)
                return false;
            if (this.MachineBytes1 != other.MachineBytes1)
                return false;
            if (!object.Equals(this.MessageMemory1, other.MessageMemory1))
                return false;
            if (this.SubscribedToSignals1 != other.SubscribedToSignals1)
                return false;
            if (this.SubscribedToMessages1 != other.SubscribedToMessages1)
                return false;
            if (this.SavedMessageMemory1 != other.SavedMessageMemory1)
                return false;
            if (this.BuiltItemRegistry1 != other.BuiltItemRegistry1)
                return false;
            return true;
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            // Starts at 1 and XORs in the hash of each field that holds a non-default value, so
            // default fields add nothing and instances that are equal under Equals hash alike. For
            // example, an instance whose only non-default field is SubscribedToSignals1 hashes to
            // 1 ^ 1 = 0, because true hashes to 1.
            int hash = 1;
            if (this.AudioEventEntryIndex1 != 0)
                hash ^= this.AudioEventEntryIndex1.GetHashCode();
            if (this.AudioEventEntryText1.Length != 0)
                hash ^= this.AudioEventEntryText1.GetHashCode();
            if (this.EncounterObjectGuid1.Length != 0)
                hash ^= this.EncounterObjectGuid1.GetHashCode();
            if (this.encounterTags1_ != null)
                hash ^= this.EncounterTags1.GetHashCode();
            if (this.position1_ != null)
                hash ^= this.Position1.GetHashCode();
            if (this.localPosition1_ != null)
                hash ^= this.LocalPosition1.GetHashCode();
            if (this.rotation1_ != null)
                hash ^= this.Rotation1.GetHashCode();
            if (this.EncounterObjectName1.Length != 0)
                hash ^= this.EncounterObjectName1.GetHashCode();
            if (this.MachineBytes1.Length != 0)
                hash ^= this.MachineBytes1.GetHashCode();
            if (this.messageMemory1_ != null)
                hash ^= this.MessageMemory1.GetHashCode();
            if (this.SubscribedToSignals1)
                hash ^= this.SubscribedToSignals1.GetHashCode();
            if (this.SubscribedToMessages1)
                hash ^= this.SubscribedToMessages1.GetHashCode();
            if (this.SavedMessageMemory1)
                hash ^= this.SavedMessageMemory1.GetHashCode();
            if (this.BuiltItemRegistry1)
                hash ^= this.BuiltItemRegistry1.GetHashCode();
            return hash;
        }

        [DebuggerNonUserCode]
        public override string ToString()
        {
            // Renders the message as JSON through the library's diagnostic formatter, for
            // debugging output.
            return JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// Writes each non-default field as its tag followed by its value, in ascending field
        /// number. The tag values and the skip conditions must match CalculateSize and the cases in
        /// MergeFrom(CodedInputStream). WriteMessage puts a length prefix before each nested
        /// message's bytes.
        /// </summary>
        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            if (this.AudioEventEntryIndex1 != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(this.AudioEventEntryIndex1);
            }
            if (this.AudioEventEntryText1.Length != 0)
            {
                // 18 = (2 << 3) | 2, meaning field 2, length-delimited. Strings, bytes and nested
                // messages all use wire type 2, so tags 26, 34, 42, 50, 58, 66, 74 and 82 follow
                // the same pattern for fields 3 to 10.
                output.WriteRawTag(18);
                output.WriteString(this.AudioEventEntryText1);
            }
            if (this.EncounterObjectGuid1.Length != 0)
            {
                output.WriteRawTag(26);
                output.WriteString(this.EncounterObjectGuid1);
            }
            if (this.encounterTags1_ != null)
            {
                output.WriteRawTag(34);
                output.WriteMessage(this.EncounterTags1);
            }
            if (this.position1_ != null)
            {
                output.WriteRawTag(42);
                output.WriteMessage(this.Position1);
            }
            if (this.localPosition1_ != null)
            {
                output.WriteRawTag(50);
                output.WriteMessage(this.LocalPosition1);
            }
            if (this.rotation1_ != null)
            {
                output.WriteRawTag(58);
                output.WriteMessage(this.Rotation1);
            }
            if (this.EncounterObjectName1.Length != 0)
            {
                output.WriteRawTag(66);
                output.WriteString(this.EncounterObjectName1);
            }
            if (this.MachineBytes1.Length != 0)
            {
                output.WriteRawTag(74);
                output.WriteBytes(this.MachineBytes1);
            }
            if (this.messageMemory1_ != null)
            {
                output.WriteRawTag(82);
                output.WriteMessage(this.MessageMemory1);
            }
            if (this.SubscribedToSignals1)
            {
                // 88 = (11 << 3) | 0; the bool follows as a one-byte varint, which is why
                // CalculateSize counts 2 bytes for each true bool.
                output.WriteRawTag(88);
                output.WriteBool(this.SubscribedToSignals1);
            }
            if (this.SubscribedToMessages1)
            {
                output.WriteRawTag(96);
                output.WriteBool(this.SubscribedToMessages1);
            }
            if (this.SavedMessageMemory1)
            {
                output.WriteRawTag(104);
                output.WriteBool(this.SavedMessageMemory1);
            }
            // The inverted test with an early return has the same effect as the blocks above:
            // field 14 is written, with tag (14 << 3) | 0 = 112, only when it is true.
            if (!this.BuiltItemRegistry1)
                return;
            output.WriteRawTag(112);
            output.WriteBool(this.BuiltItemRegistry1);
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            // Each tag costs one byte because no field number exceeds 15, so even 112 fits in a
            // single varint byte; value sizes come from CodedOutputStream. For example,
            // AudioEventEntryText1 = "abc" costs 1 tag + 1 length + 3 bytes = 5, and
            // AudioEventEntryIndex1 = 5 costs 1 + 1 = 2.
            int size = 0;
            if (this.AudioEventEntryIndex1 != 0)
                size += 1 + CodedOutputStream.ComputeInt32Size(this.AudioEventEntryIndex1);
            if (this.AudioEventEntryText1.Length != 0)
                size += 1 + CodedOutputStream.ComputeStringSize(this.AudioEventEntryText1);
            if (this.EncounterObjectGuid1.Length != 0)
                size += 1 + CodedOutputStream.ComputeStringSize(this.EncounterObjectGuid1);
            if (this.encounterTags1_ != null)
                size += 1 + CodedOutputStream.ComputeMessageSize(this.EncounterTags1);
            if (this.position1_ != null)
                size += 1 + CodedOutputStream.ComputeMessageSize(this.Position1);
            if (this.localPosition1_ != null)
                size += 1 + CodedOutputStream.ComputeMessageSize(this.LocalPosition1);
            if (this.rotation1_ != null)
                size += 1 + CodedOutputStream.ComputeMessageSize(this.Rotation1);
            if (this.EncounterObjectName1.Length != 0)
                size += 1 + CodedOutputStream.ComputeStringSize(this.EncounterObjectName1);
            if (this.MachineBytes1.Length != 0)
                size += 1 + CodedOutputStream.ComputeBytesSize(this.MachineBytes1);
            if (this.messageMemory1_ != null)
                size += 1 + CodedOutputStream.ComputeMessageSize(this.MessageMemory1);
            if (this.SubscribedToSignals1)
                size += 2;
            if (this.SubscribedToMessages1)
                size += 2;
            if (this.SavedMessageMemory1)
                size += 2;
            if (this.BuiltItemRegistry1)
                size += 2;
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(AudioEventGameLogicDataContract other)
        {
            // Overlays other onto this, and a null argument is ignored. Scalars and strings are
            // copied only when non-default, so an empty string, zero or false in other never
            // clears a value already set here.
            if (other == null)
                return;
            if (other.AudioEventEntryIndex1 != 0)
                this.AudioEventEntryIndex1 = other.AudioEventEntryIndex1;
            if (other.AudioEventEntryText1.Length != 0)
                this.AudioEventEntryText1 = other.AudioEventEntryText1;
            if (other.EncounterObjectGuid1.Length != 0)
                this.EncounterObjectGuid1 = other.EncounterObjectGuid1;
            if (other.encounterTags1_ != null)
            {
                // Nested messages are merged field by field. An empty instance is allocated first
                // when this side has none, so this object never holds a reference to other's
                // nested message.
                if (this.encounterTags1_ == null)
                    this.encounterTags1_ = new NestedClass();
                this.EncounterTags1.MergeFrom(other.EncounterTags1);
            }
            if (other.position1_ != null)
            {
                if (this.position1_ == null)
                    this.position1_ = new NestedClass();
                this.Position1.MergeFrom(other.Position1);
            }
            if (other.localPosition1_ != null)
            {
                if (this.localPosition1_ == null)
                    this.localPosition1_ = new NestedClass();
                this.LocalPosition1.MergeFrom(other.LocalPosition1);
            }
            if (other.rotation1_ != null)
            {
                if (this.rotation1_ == null)
                    this.rotation1_ = new NestedClass();
                this.Rotation1.MergeFrom(other.Rotation1);
            }
            if (other.EncounterObjectName1.Length != 0)
                this.EncounterObjectName1 = other.EncounterObjectName1;
            if (other.MachineBytes1.Length != 0)
                this.MachineBytes1 = other.MachineBytes1;
            if (other.messageMemory1_ != null)
            {
                if (this.messageMemory1_ == null)
                    this.messageMemory1_ = new NestedClass();
                this.MessageMemory1.MergeFrom(other.MessageMemory1);
            }
            if (other.SubscribedToSignals1)
                this.SubscribedToSignals1 = other.SubscribedToSignals1;
            if (other.SubscribedToMessages1)
                this.SubscribedToMessages1 = other.SubscribedToMessages1;
            if (other.SavedMessageMemory1)
                this.SavedMessageMemory1 = other.SavedMessageMemory1;
            if (!other.BuiltItemRegistry1)
                return;
            this.BuiltItemRegistry1 = other.BuiltItemRegistry1;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            // ReadTag returns 0 at the end of the input, which ends the loop. When a field appears
            // more than once, the last scalar value wins, while repeated occurrences of a message
            // field are merged together.
            while ((tag = input.ReadTag()) != 0U)
            {
                switch (tag)
                {
                    case 8:
                        this.AudioEventEntryIndex1 = input.ReadInt32();
                        break;
                    case 18:
                        this.AudioEventEntryText1 = input.ReadString();
                        break;
                    case 26:
                        this.EncounterObjectGuid1 = input.ReadString();
                        break;
                    case 34:
                        // Reusing an existing nested message makes incoming data merge into it
                        // instead of replacing it.
                        if (this.encounterTags1_ == null)
                            this.encounterTags1_ = new NestedClass();
                        input.ReadMessage(this.encounterTags1_);
                        break;
                    case 42:
                        if (this.position1_ == null)
                            this.position1_ = new NestedClass();
                        input.ReadMessage(this.position1_);
                        break;
                    case 50:
                        if (this.localPosition1_ == null)
                            this.localPosition1_ = new NestedClass();
                        input.ReadMessage(this.localPosition1_);
                        break;
                    case 58:
                        if (this.rotation1_ == null)
                            this.rotation1_ = new NestedClass();
                        input.ReadMessage(this.rotation1_);
                        break;
                    case 66:
                        this.EncounterObjectName1 = input.ReadString();
                        break;
                    case 74:
                        this.MachineBytes1 = input.ReadBytes();
                        break;
                    case 82:
                        if (this.messageMemory1_ == null)
                            this.messageMemory1_ = new NestedClass();
                        input.ReadMessage(this.messageMemory1_);
                        break;
                    case 88:
                        this.SubscribedToSignals1 = input.ReadBool();
                        break;
                    case 96:
                        this.SubscribedToMessages1 = input.ReadBool();
                        break;
                    case 104:
                        this.SavedMessageMemory1 = input.ReadBool();
                        break;
                    case 112:
                        this.BuiltItemRegistry1 = input.ReadBool();
                        break;
                    default:
                        // Tags not listed here are skipped and not stored anywhere, so they are
                        // lost on re-serialization. This includes a known field number that
                        // arrives with another wire type, since its tag value differs.
                        input.SkipLastField();
                        break;
                }
            }
        }

        /// <summary>
        /// The factory lambda gives the parser a new empty instance to fill on every parse.
        /// </summary>
        private static readonly MessageParser<AudioEventGameLogicDataContract> _parser = new MessageParser<AudioEventGameLogicDataContract>(() => new AudioEventGameLogicDataContract());
    }
}
