#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

    /// <summary>
    /// A single message type whose instances are mutable and not synchronized, so one instance
    /// should not be written from several threads while it is serialized or merged. Each field
    /// keeps its wire number for good, because stored or sent bytes identify fields only by that
    /// number: renumbering a constant would make old data land in the wrong field.
    /// </summary>
    public sealed class EncounterBoundaryChunkGameLogicDataContract : pb::IMessage<EncounterBoundaryChunkGameLogicDataContract> {
        /// <summary>
        /// Wire number for Version1; with varint wire type 0 it gives tag 1 &lt;&lt; 3 | 0 = 8,
        /// which WriteTo writes and MergeFrom(CodedInputStream) matches.
        /// </summary>
        public const int Version1FieldNumber = 1;
        /// <summary>
        /// Defaults to 0, and 0 is never written, so a reader cannot tell an explicit 0 from a
        /// missing field.
        /// </summary>
        private int version1_;

        /// <summary>
        /// Wire number 2 gives varint tag 2 &lt;&lt; 3 | 0 = 16.
        /// </summary>
        public const int LastVersionApplied1FieldNumber = 2;
        private int lastVersionApplied1_;

        /// <summary>
        /// Wire number 3 with length-delimited wire type 2 gives tag 3 &lt;&lt; 3 | 2 = 26.
        /// </summary>
        public const int EncounterObjectGuid1FieldNumber = 3;
        /// <summary>
        /// Starts as the empty string and the property setter rejects null, so Length checks in
        /// WriteTo, CalculateSize, GetHashCode and MergeFrom never meet a null.
        /// </summary>
        private string encounterObjectGuid1_ = "";

        /// <summary>Field number for the "EncounterTags1" field.</summary>
        public const int EncounterTags1FieldNumber = 4;
        /// <summary>
        /// Null means the field is absent; WriteTo, CalculateSize, GetHashCode and both MergeFrom
        /// overloads test this backing field directly rather than the property.
        /// </summary>
        private NestedClass encounterTags1_;

        /// <summary>Field number for the "ChildEncounterObjectGameLogicList1" field.</summary>
        public const int ChildEncounterObjectGameLogicList1FieldNumber = 5;
        /// <summary>
        /// The whole list travels as one nested FlattenedArray message under tag 42, not as a
        /// repeated field, so two occurrences in the input are merged into a single FlattenedArray
        /// instance.
        /// </summary>
        private FlattenedArray childEncounterObjectGameLogicList1_;

        /// <summary>Field number for the "Position1" field.</summary>
        public const int Position1FieldNumber = 6;
        private NestedClass position1_;

        /// <summary>Field number for the "LocalPosition1" field.</summary>
        public const int LocalPosition1FieldNumber = 7;
        private NestedClass localPosition1_;

        /// <summary>Field number for the "Rotation1" field.</summary>
        public const int Rotation1FieldNumber = 8;
        private NestedClass rotation1_;

        /// <summary>Field number for the "EncounterObjectName1" field.</summary>
        public const int EncounterObjectName1FieldNumber = 9;
        private string encounterObjectName1_ = "";

        /// <summary>Field number for the "EncounterBoundaryRectList1" field.</summary>
        public const int EncounterBoundaryRectList1FieldNumber = 10;
        private FlattenedArray encounterBoundaryRectList1_;

        /// <summary>Field number for the "MachineBytes1" field.</summary>
        public const int MachineBytes1FieldNumber = 11;
        /// <summary>
        /// Starts as ByteString.Empty rather than null, so MachineBytes1.Length is safe to read
        /// without a null check.
        /// </summary>
        private pb::ByteString machineBytes1_ = pb::ByteString.Empty;

        /// <summary>Field number for the "MessageMemory1" field.</summary>
        public const int MessageMemory1FieldNumber = 12;
        private NestedClass messageMemory1_;

        /// <summary>Field number for the "SubscribedToSignals1" field.</summary>
        public const int SubscribedToSignals1FieldNumber = 13;
        /// <summary>
        /// Bools are written only when true, so false and "never set" produce the same bytes and
        /// the same hash.
        /// </summary>
        private bool subscribedToSignals1_;

        /// <summary>Field number for the "SubscribedToMessages1" field.</summary>
        public const int SubscribedToMessages1FieldNumber = 14;
        private bool subscribedToMessages1_;

        /// <summary>Field number for the "SavedMessageMemory1" field.</summary>
        public const int SavedMessageMemory1FieldNumber = 15;
        private bool savedMessageMemory1_;

        /// <summary>Field number for the "BuiltItemRegistry1" field.</summary>
        public const int BuiltItemRegistry1FieldNumber = 16;
        private bool builtItemRegistry1_;

        /// <summary>Field number for the "DidSerializeStartingStatus1" field.</summary>
        public const int DidSerializeStartingStatus1FieldNumber = 17;
        private bool didSerializeStartingStatus1_;

        /// <summary>Field number for the "SerializedStartingStatus1" field.</summary>
        public const int SerializedStartingStatus1FieldNumber = 18;
        /// <summary>
        /// Despite the name, this is a nested message object, not a C# enum: it is null when
        /// absent, cloned on copy and merged on read like the other message fields.
        /// </summary>
        private global::BattleTech.DataObjects.EnumMember serializedStartingStatus1_;

        /// <summary>Field number for the "EnableShrinkingEncounterbounds1" field.</summary>
        public const int EnableShrinkingEncounterbounds1FieldNumber = 19;
        /// <summary>
        /// Backs a property marked Obsolete; it is still copied, compared, hashed and serialized
        /// like every other field.
        /// </summary>
        private bool enableShrinkingEncounterbounds1_;

        /// <summary>Field number for the "SafeEncounterBoundaryRect1" field.</summary>
        public const int SafeEncounterBoundaryRect1FieldNumber = 20;
        private NestedClass safeEncounterBoundaryRect1_;

        /// <summary>Field number for the "ProjectedSafeEncounterBoundaryRect1" field.</summary>
        public const int ProjectedSafeEncounterBoundaryRect1FieldNumber = 21;
        private NestedClass projectedSafeEncounterBoundaryRect1_;

        /// <summary>Field number for the "SafeEncounterBoundaryWiggle1" field.</summary>
        public const int SafeEncounterBoundaryWiggle1FieldNumber = 22;
        /// <summary>
        /// Stored as a 4-byte fixed32 on the wire (wire type 5), so CalculateSize counts it as 2
        /// tag bytes plus 4 value bytes whenever it is non-zero.
        /// </summary>
        private float safeEncounterBoundaryWiggle1_;

        /// <summary>Field number for the "WarningEncounterBoundaryRect1" field.</summary>
        public const int WarningEncounterBoundaryRect1FieldNumber = 23;
        private NestedClass warningEncounterBoundaryRect1_;

        /// <summary>Field number for the "ControlledByContractChunkGroupList1" field.</summary>
        public const int ControlledByContractChunkGroupList1FieldNumber = 24;
        /// <summary>
        /// Field 24 gives length-delimited tag 24 &lt;&lt; 3 | 2 = 194, which needs two varint
        /// bytes (194, 1).
        /// </summary>
        private FlattenedArray controlledByContractChunkGroupList1_;
        /// <summary>
        /// The factory lambda hands the parser a fresh, all-default instance, which it then fills
        /// through MergeFrom(CodedInputStream); reusing one parser for every parse works because it
        /// keeps no per-message state.
        /// </summary>
        private static readonly pb::MessageParser<EncounterBoundaryChunkGameLogicDataContract> _parser = new pb::MessageParser<EncounterBoundaryChunkGameLogicDataContract>(() => new EncounterBoundaryChunkGameLogicDataContract());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<EncounterBoundaryChunkGameLogicDataContract> Parser { get { return _parser; } }

        /// <summary>
        /// Looks the message's schema up by position 317 in the DataObjectsReflection file
        /// descriptor's message list, so that index has to match the position of this message type
        /// there.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[317]; }
        }

        /// <summary>
        /// Explicit IMessage implementation so callers holding only the interface reach the same
        /// static descriptor.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        /// <summary>
        /// Leaves every field at its default: 0, false, 0F, empty string, ByteString.Empty or null
        /// for the messages.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public EncounterBoundaryChunkGameLogicDataContract() {
}

        /// <summary>
        /// Deep copy: chaining to this() first sets the defaults, then every field is taken from
        /// other, so the new instance equals other but shares no nested message objects with it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public EncounterBoundaryChunkGameLogicDataContract(EncounterBoundaryChunkGameLogicDataContract other) : this() {
          // Value-type fields are copied as they stand.
          version1_ = other.version1_;
          lastVersionApplied1_ = other.lastVersionApplied1_;
          // Strings are immutable, so sharing the reference is enough.
          encounterObjectGuid1_ = other.encounterObjectGuid1_;
          // Reads the backing field for the null test, then clones through the property, so a null
          // stays null and a present message becomes an independent copy; setting through the
          // property skips no check because message setters accept null.
          EncounterTags1 = other.encounterTags1_ != null ? other.EncounterTags1.Clone() : null;
          ChildEncounterObjectGameLogicList1 = other.childEncounterObjectGameLogicList1_ != null ? other.ChildEncounterObjectGameLogicList1.Clone() : null;
          Position1 = other.position1_ != null ? other.Position1.Clone() : null;
          LocalPosition1 = other.localPosition1_ != null ? other.LocalPosition1.Clone() : null;
          Rotation1 = other.rotation1_ != null ? other.Rotation1.Clone() : null;
          encounterObjectName1_ = other.encounterObjectName1_;
          EncounterBoundaryRectList1 = other.encounterBoundaryRectList1_ != null ? other.EncounterBoundaryRectList1.Clone() : null;
          // ByteString is immutable in Google.Protobuf, so the reference is shared rather than
          // copied.
          machineBytes1_ = other.machineBytes1_;
          MessageMemory1 = other.messageMemory1_ != null ? other.MessageMemory1.Clone() : null;
          subscribedToSignals1_ = other.subscribedToSignals1_;
          subscribedToMessages1_ = other.subscribedToMessages1_;
          savedMessageMemory1_ = other.savedMessageMemory1_;
          builtItemRegistry1_ = other.builtItemRegistry1_;
          didSerializeStartingStatus1_ = other.didSerializeStartingStatus1_;
          // The EnumMember field is cloned like the NestedClass and FlattenedArray fields, so
          // edits to the copy's status do not reach the source.
          SerializedStartingStatus1 = other.serializedStartingStatus1_ != null ? other.SerializedStartingStatus1.Clone() : null;
          enableShrinkingEncounterbounds1_ = other.enableShrinkingEncounterbounds1_;
          SafeEncounterBoundaryRect1 = other.safeEncounterBoundaryRect1_ != null ? other.SafeEncounterBoundaryRect1.Clone() : null;
          ProjectedSafeEncounterBoundaryRect1 = other.projectedSafeEncounterBoundaryRect1_ != null ? other.ProjectedSafeEncounterBoundaryRect1.Clone() : null;
          safeEncounterBoundaryWiggle1_ = other.safeEncounterBoundaryWiggle1_;
          WarningEncounterBoundaryRect1 = other.warningEncounterBoundaryRect1_ != null ? other.WarningEncounterBoundaryRect1.Clone() : null;
          ControlledByContractChunkGroupList1 = other.controlledByContractChunkGroupList1_ != null ? other.ControlledByContractChunkGroupList1.Clone() : null;
}

        /// <summary>
        /// Returns a deep copy through the copy constructor; see there for which fields are shared
        /// and which are cloned.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public EncounterBoundaryChunkGameLogicDataContract Clone() {
          return new EncounterBoundaryChunkGameLogicDataContract(this);
        }

        /// <summary>
        /// Plain int accessor; any value including negatives is accepted, though a negative value
        /// costs 10 bytes on the wire as a varint.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Version1 {
          get { return version1_; }
          set {
            version1_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int LastVersionApplied1 {
          get { return lastVersionApplied1_; }
          set {
            lastVersionApplied1_ = value;
          }
        }

        /// <summary>
        /// The setter throws ArgumentNullException on null through ProtoPreconditions.CheckNotNull,
        /// keeping the "never null" rule the serialization code relies on; use "" to clear the
        /// field.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string EncounterObjectGuid1 {
          get { return encounterObjectGuid1_; }
          set {
            encounterObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>
        /// Message-typed setters accept null, which clears the field so it is skipped by WriteTo
        /// and CalculateSize.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public NestedClass EncounterTags1 {
          get { return encounterTags1_; }
          set {
            encounterTags1_ = value;
          }
        }

        /// <summary>
        /// Assigning stores the caller's reference, so later changes the caller makes to that
        /// FlattenedArray show up in this message too.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FlattenedArray ChildEncounterObjectGameLogicList1 {
          get { return childEncounterObjectGameLogicList1_; }
          set {
            childEncounterObjectGameLogicList1_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public NestedClass Position1 {
          get { return position1_; }
          set {
            position1_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public NestedClass LocalPosition1 {
          get { return localPosition1_; }
          set {
            localPosition1_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public NestedClass Rotation1 {
          get { return rotation1_; }
          set {
            rotation1_ = value;
          }
        }

        /// <summary>
        /// Same null rule as EncounterObjectGuid1: null throws, the empty string means unset.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string EncounterObjectName1 {
          get { return encounterObjectName1_; }
          set {
            encounterObjectName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FlattenedArray EncounterBoundaryRectList1 {
          get { return encounterBoundaryRectList1_; }
          set {
            encounterBoundaryRectList1_ = value;
          }
        }

        /// <summary>
        /// Null throws; assign ByteString.Empty to clear the field.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pb::ByteString MachineBytes1 {
          get { return machineBytes1_; }
          set {
            machineBytes1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public NestedClass MessageMemory1 {
          get { return messageMemory1_; }
          set {
            messageMemory1_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool SubscribedToSignals1 {
          get { return subscribedToSignals1_; }
          set {
            subscribedToSignals1_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool SubscribedToMessages1 {
          get { return subscribedToMessages1_; }
          set {
            subscribedToMessages1_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool SavedMessageMemory1 {
          get { return savedMessageMemory1_; }
          set {
            savedMessageMemory1_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool BuiltItemRegistry1 {
          get { return builtItemRegistry1_; }
          set {
            builtItemRegistry1_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool DidSerializeStartingStatus1 {
          get { return didSerializeStartingStatus1_; }
          set {
            didSerializeStartingStatus1_ = value;
          }
        }

        /// <summary>
        /// Null clears the field; a non-null EnumMember is stored by reference, not copied.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::BattleTech.DataObjects.EnumMember SerializedStartingStatus1 {
          get { return serializedStartingStatus1_; }
          set {
            serializedStartingStatus1_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.ObsoleteAttribute]
        public bool EnableShrinkingEncounterbounds1 {
          get { return enableShrinkingEncounterbounds1_; }
          set {
            enableShrinkingEncounterbounds1_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.ObsoleteAttribute]
        public NestedClass SafeEncounterBoundaryRect1 {
          get { return safeEncounterBoundaryRect1_; }
          set {
            safeEncounterBoundaryRect1_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.ObsoleteAttribute]
        public NestedClass ProjectedSafeEncounterBoundaryRect1 {
          get { return projectedSafeEncounterBoundaryRect1_; }
          set {
            projectedSafeEncounterBoundaryRect1_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.ObsoleteAttribute]
        public float SafeEncounterBoundaryWiggle1 {
          get { return safeEncounterBoundaryWiggle1_; }
          set {
            safeEncounterBoundaryWiggle1_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.ObsoleteAttribute]
        public NestedClass WarningEncounterBoundaryRect1 {
          get { return warningEncounterBoundaryRect1_; }
          set {
            warningEncounterBoundaryRect1_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FlattenedArray ControlledByContractChunkGroupList1 {
          get { return controlledByContractChunkGroupList1_; }
          set {
            controlledByContractChunkGroupList1_ = value;
          }
        }

        /// <summary>
        /// Routes any object through the typed overload; a non-matching type becomes null through
        /// "as" and so compares unequal.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as EncounterBoundaryChunkGameLogicDataContract);
        }

        /// <summary>
        /// Value equality over all 24 fields, consistent with GetHashCode: two instances are equal
        /// only when every scalar matches and every message field is either null on both sides or
        /// equal.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(EncounterBoundaryChunkGameLogicDataContract other) {
          // A null argument is never equal, even though this instance might hold nothing but
          // defaults.
          if (ReferenceEquals(other, null)) {
            return false;
          }
          // Same reference short-circuits the field-by-field walk.
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (Version1 != other.Version1) return false;
          if (LastVersionApplied1 != other.LastVersionApplied1) return false;
          // String != in C# compares contents ordinally, not by reference.
          if (EncounterObjectGuid1 != other.EncounterObjectGuid1) return false;
          // object.Equals returns true when both sides are null, false when only one is, and
          // otherwise defers to the nested type's Equals.
          if (!object.Equals(EncounterTags1, other.EncounterTags1)) return false;
          if (!object.Equals(ChildEncounterObjectGameLogicList1, other.ChildEncounterObjectGameLogicList1)) return false;
          if (!object.Equals(Position1, other.Position1)) return false;
          if (!object.Equals(LocalPosition1, other.LocalPosition1)) return false;
          if (!object.Equals(Rotation1, other.Rotation1)) return false;
          if (EncounterObjectName1 != other.EncounterObjectName1) return false;
          if (!object.Equals(EncounterBoundaryRectList1, other.EncounterBoundaryRectList1)) return false;
          // ByteString overloads != to compare byte contents, so two separately read buffers with
          // the same bytes count as equal.
          if (MachineBytes1 != other.MachineBytes1) return false;
          if (!object.Equals(MessageMemory1, other.MessageMemory1)) return false;
          if (SubscribedToSignals1 != other.SubscribedToSignals1) return false;
          if (SubscribedToMessages1 != other.SubscribedToMessages1) return false;
          if (SavedMessageMemory1 != other.SavedMessageMemory1) return false;
          if (BuiltItemRegistry1 != other.BuiltItemRegistry1) return false;
          if (DidSerializeStartingStatus1 != other.DidSerializeStartingStatus1) return false;
          if (!object.Equals(SerializedStartingStatus1, other.SerializedStartingStatus1)) return false;
          if (EnableShrinkingEncounterbounds1 != other.EnableShrinkingEncounterbounds1) return false;
          if (!object.Equals(SafeEncounterBoundaryRect1, other.SafeEncounterBoundaryRect1)) return false;
          if (!object.Equals(ProjectedSafeEncounterBoundaryRect1, other.ProjectedSafeEncounterBoundaryRect1)) return false;
          // Plain float comparison, so 0F and -0F compare equal here.
          if (SafeEncounterBoundaryWiggle1 != other.SafeEncounterBoundaryWiggle1) return false;
          if (!object.Equals(WarningEncounterBoundaryRect1, other.WarningEncounterBoundaryRect1)) return false;
          if (!object.Equals(ControlledByContractChunkGroupList1, other.ControlledByContractChunkGroupList1)) return false;
          return true;
        }

        /// <summary>
        /// Combines the hashes of the non-default fields only, so an instance whose fields are all
        /// default hashes to 1, matching the rule that default values are treated as unset.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          // Starting at 1 and XOR-ing each present field's hash keeps the result independent of
          // field order; for example Version1 = 3 alone gives 1 ^ 3 = 2.
          int hash = 1;
          if (Version1 != 0) hash ^= Version1.GetHashCode();
          if (LastVersionApplied1 != 0) hash ^= LastVersionApplied1.GetHashCode();
          if (EncounterObjectGuid1.Length != 0) hash ^= EncounterObjectGuid1.GetHashCode();
          // Tests the backing field to skip absent messages, then hashes the present one through
          // its own GetHashCode.
          if (encounterTags1_ != null) hash ^= EncounterTags1.GetHashCode();
          if (childEncounterObjectGameLogicList1_ != null) hash ^= ChildEncounterObjectGameLogicList1.GetHashCode();
          if (position1_ != null) hash ^= Position1.GetHashCode();
          if (localPosition1_ != null) hash ^= LocalPosition1.GetHashCode();
          if (rotation1_ != null) hash ^= Rotation1.GetHashCode();
          if (EncounterObjectName1.Length != 0) hash ^= EncounterObjectName1.GetHashCode();
          if (encounterBoundaryRectList1_ != null) hash ^= EncounterBoundaryRectList1.GetHashCode();
          if (MachineBytes1.Length != 0) hash ^= MachineBytes1.GetHashCode();
          if (messageMemory1_ != null) hash ^= MessageMemory1.GetHashCode();
          if (SubscribedToSignals1 != false) hash ^= SubscribedToSignals1.GetHashCode();
          if (SubscribedToMessages1 != false) hash ^= SubscribedToMessages1.GetHashCode();
          if (SavedMessageMemory1 != false) hash ^= SavedMessageMemory1.GetHashCode();
          if (BuiltItemRegistry1 != false) hash ^= BuiltItemRegistry1.GetHashCode();
          if (DidSerializeStartingStatus1 != false) hash ^= DidSerializeStartingStatus1.GetHashCode();
          if (serializedStartingStatus1_ != null) hash ^= SerializedStartingStatus1.GetHashCode();
          if (EnableShrinkingEncounterbounds1 != false) hash ^= EnableShrinkingEncounterbounds1.GetHashCode();
          if (safeEncounterBoundaryRect1_ != null) hash ^= SafeEncounterBoundaryRect1.GetHashCode();
          if (projectedSafeEncounterBoundaryRect1_ != null) hash ^= ProjectedSafeEncounterBoundaryRect1.GetHashCode();
          if (SafeEncounterBoundaryWiggle1 != 0F) hash ^= SafeEncounterBoundaryWiggle1.GetHashCode();
          if (warningEncounterBoundaryRect1_ != null) hash ^= WarningEncounterBoundaryRect1.GetHashCode();
          if (controlledByContractChunkGroupList1_ != null) hash ^= ControlledByContractChunkGroupList1.GetHashCode();
          return hash;
        }

        /// <summary>
        /// Produces a JSON rendering for logs and the debugger through
        /// JsonFormatter.ToDiagnosticString, which does not throw for content the normal JSON
        /// formatter might reject.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// Serializes in ascending field-number order, writing each set field as a raw tag followed
        /// by its value; unset fields produce no bytes, so an all-default message writes nothing.
        /// The caller must size buffers with CalculateSize, whose counts must stay in step with
        /// every branch here.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          if (Version1 != 0) {
            // Tag 8 is field 1 with wire type 0 (varint): 1 << 3 | 0.
            output.WriteRawTag(8);
            output.WriteInt32(Version1);
          }
          if (LastVersionApplied1 != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(LastVersionApplied1);
          }
          if (EncounterObjectGuid1.Length != 0) {
            // Tag 26 is field 3 with wire type 2 (length-delimited); WriteString adds the UTF-8
            // byte length before the bytes.
            output.WriteRawTag(26);
            output.WriteString(EncounterObjectGuid1);
          }
          if (encounterTags1_ != null) {
            // Tag 34 is field 4, length-delimited; WriteMessage writes the nested message's size
            // as a varint prefix and then its fields, so a nested CalculateSize that disagrees
            // with its WriteTo corrupts everything after it.
            output.WriteRawTag(34);
            output.WriteMessage(EncounterTags1);
          }
          if (childEncounterObjectGameLogicList1_ != null) {
            output.WriteRawTag(42);
            output.WriteMessage(ChildEncounterObjectGameLogicList1);
          }
          if (position1_ != null) {
            output.WriteRawTag(50);
            output.WriteMessage(Position1);
          }
          if (localPosition1_ != null) {
            output.WriteRawTag(58);
            output.WriteMessage(LocalPosition1);
          }
          if (rotation1_ != null) {
            output.WriteRawTag(66);
            output.WriteMessage(Rotation1);
          }
          if (EncounterObjectName1.Length != 0) {
            output.WriteRawTag(74);
            output.WriteString(EncounterObjectName1);
          }
          if (encounterBoundaryRectList1_ != null) {
            output.WriteRawTag(82);
            output.WriteMessage(EncounterBoundaryRectList1);
          }
          if (MachineBytes1.Length != 0) {
            output.WriteRawTag(90);
            // Tag 90 is field 11, length-delimited; the byte string is written with a varint
            // length prefix.
            output.WriteBytes(MachineBytes1);
          }
          if (messageMemory1_ != null) {
            output.WriteRawTag(98);
            output.WriteMessage(MessageMemory1);
          }
          if (SubscribedToSignals1 != false) {
            // Tag 104 is field 13 as a varint (13 << 3 = 104); a true bool encodes as the single
            // byte 1.
            output.WriteRawTag(104);
            output.WriteBool(SubscribedToSignals1);
          }
          if (SubscribedToMessages1 != false) {
            output.WriteRawTag(112);
            output.WriteBool(SubscribedToMessages1);
          }
          if (SavedMessageMemory1 != false) {
            output.WriteRawTag(120);
            output.WriteBool(SavedMessageMemory1);
          }
          if (BuiltItemRegistry1 != false) {
            // Field 16 gives tag 16 << 3 = 128, which no longer fits in 7 bits, so its varint
            // takes two bytes: 128 (low 7 bits 0 plus continuation bit) and then 1.
            output.WriteRawTag(128, 1);
            output.WriteBool(BuiltItemRegistry1);
          }
          if (DidSerializeStartingStatus1 != false) {
            output.WriteRawTag(136, 1);
            output.WriteBool(DidSerializeStartingStatus1);
          }
          if (serializedStartingStatus1_ != null) {
            // Field 18 length-delimited: 18 << 3 | 2 = 146, encoded as the two varint bytes 146
            // and 1.
            output.WriteRawTag(146, 1);
            output.WriteMessage(SerializedStartingStatus1);
          }
          if (EnableShrinkingEncounterbounds1 != false) {
            output.WriteRawTag(152, 1);
            output.WriteBool(EnableShrinkingEncounterbounds1);
          }
          if (safeEncounterBoundaryRect1_ != null) {
            output.WriteRawTag(162, 1);
            output.WriteMessage(SafeEncounterBoundaryRect1);
          }
          if (projectedSafeEncounterBoundaryRect1_ != null) {
            output.WriteRawTag(170, 1);
            output.WriteMessage(ProjectedSafeEncounterBoundaryRect1);
          }
          if (SafeEncounterBoundaryWiggle1 != 0F) {
            // Field 22 with wire type 5 (fixed32): 22 << 3 | 5 = 181, encoded as 181 and 1,
            // followed by the float's 4 little-endian bytes.
            output.WriteRawTag(181, 1);
            output.WriteFloat(SafeEncounterBoundaryWiggle1);
          }
          if (warningEncounterBoundaryRect1_ != null) {
            output.WriteRawTag(186, 1);
            output.WriteMessage(WarningEncounterBoundaryRect1);
          }
          if (controlledByContractChunkGroupList1_ != null) {
            // Field 24 length-delimited: 194 as a tag value, two varint bytes 194 and 1.
            output.WriteRawTag(194, 1);
            output.WriteMessage(ControlledByContractChunkGroupList1);
          }
        }

        /// <summary>
        /// Returns the exact number of bytes WriteTo would emit, using the same non-default tests;
        /// ComputeMessageSize relies on it when this message is nested in another, to write the
        /// length prefix.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          if (Version1 != 0) {
            // One tag byte plus the varint size of the value, e.g. Version1 = 300 takes 1 + 2 = 3
            // bytes, while any negative int takes 1 + 10.
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Version1);
          }
          if (LastVersionApplied1 != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(LastVersionApplied1);
          }
          if (EncounterObjectGuid1.Length != 0) {
            // ComputeStringSize covers the length prefix and the UTF-8 bytes, so a 3-character
            // ASCII value costs 1 + (1 + 3) = 5 bytes.
            size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectGuid1);
          }
          if (encounterTags1_ != null) {
            // ComputeMessageSize adds the nested message's own CalculateSize plus the varint
            // length prefix ahead of it.
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(EncounterTags1);
          }
          if (childEncounterObjectGameLogicList1_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(ChildEncounterObjectGameLogicList1);
          }
          if (position1_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(Position1);
          }
          if (localPosition1_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(LocalPosition1);
          }
          if (rotation1_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(Rotation1);
          }
          if (EncounterObjectName1.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectName1);
          }
          if (encounterBoundaryRectList1_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(EncounterBoundaryRectList1);
          }
          if (MachineBytes1.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeBytesSize(MachineBytes1);
          }
          if (messageMemory1_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(MessageMemory1);
          }
          if (SubscribedToSignals1 != false) {
            // One tag byte plus one byte for the encoded true value.
            size += 1 + 1;
          }
          if (SubscribedToMessages1 != false) {
            size += 1 + 1;
          }
          if (SavedMessageMemory1 != false) {
            size += 1 + 1;
          }
          if (BuiltItemRegistry1 != false) {
            // Fields 16 and up need a two-byte tag, hence 2 here instead of 1 while the value
            // still takes 1 byte.
            size += 2 + 1;
          }
          if (DidSerializeStartingStatus1 != false) {
            size += 2 + 1;
          }
          if (serializedStartingStatus1_ != null) {
            size += 2 + pb::CodedOutputStream.ComputeMessageSize(SerializedStartingStatus1);
          }
          if (EnableShrinkingEncounterbounds1 != false) {
            size += 2 + 1;
          }
          if (safeEncounterBoundaryRect1_ != null) {
            size += 2 + pb::CodedOutputStream.ComputeMessageSize(SafeEncounterBoundaryRect1);
          }
          if (projectedSafeEncounterBoundaryRect1_ != null) {
            size += 2 + pb::CodedOutputStream.ComputeMessageSize(ProjectedSafeEncounterBoundaryRect1);
          }
          if (SafeEncounterBoundaryWiggle1 != 0F) {
            // Two tag bytes plus the fixed 4 bytes of a float, 6 bytes whatever the value.
            size += 2 + 4;
          }
          if (warningEncounterBoundaryRect1_ != null) {
            size += 2 + pb::CodedOutputStream.ComputeMessageSize(WarningEncounterBoundaryRect1);
          }
          if (controlledByContractChunkGroupList1_ != null) {
            size += 2 + pb::CodedOutputStream.ComputeMessageSize(ControlledByContractChunkGroupList1);
          }
          return size;
        }

        /// <summary>
        /// Overlays other onto this instance: scalars are copied only when other's value is
        /// non-default, and message fields are merged recursively instead of replaced, so fields
        /// set here survive when other leaves them unset.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(EncounterBoundaryChunkGameLogicDataContract other) {
          // Merging null is a no-op rather than an error.
          if (other == null) {
            return;
          }
          // Because 0 means "unset", a 0 in other cannot clear a non-zero value here; to reset a
          // field, assign it directly.
          if (other.Version1 != 0) {
            Version1 = other.Version1;
          }
          if (other.LastVersionApplied1 != 0) {
            LastVersionApplied1 = other.LastVersionApplied1;
          }
          if (other.EncounterObjectGuid1.Length != 0) {
            // The copy goes through the setter; other's value can never be null there, since its
            // own setter rejects null.
            EncounterObjectGuid1 = other.EncounterObjectGuid1;
          }
          // When other carries the message, an empty instance is created here first if needed,
          // then merged into, so a present nested message in this instance keeps any fields that
          // other's copy leaves unset.
          if (other.encounterTags1_ != null) {
            if (encounterTags1_ == null) {
              encounterTags1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            EncounterTags1.MergeFrom(other.EncounterTags1);
          }
          if (other.childEncounterObjectGameLogicList1_ != null) {
            if (childEncounterObjectGameLogicList1_ == null) {
              childEncounterObjectGameLogicList1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            ChildEncounterObjectGameLogicList1.MergeFrom(other.ChildEncounterObjectGameLogicList1);
          }
          if (other.position1_ != null) {
            if (position1_ == null) {
              position1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            Position1.MergeFrom(other.Position1);
          }
          if (other.localPosition1_ != null) {
            if (localPosition1_ == null) {
              localPosition1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            LocalPosition1.MergeFrom(other.LocalPosition1);
          }
          if (other.rotation1_ != null) {
            if (rotation1_ == null) {
              rotation1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            Rotation1.MergeFrom(other.Rotation1);
          }
          if (other.EncounterObjectName1.Length != 0) {
            EncounterObjectName1 = other.EncounterObjectName1;
          }
          if (other.encounterBoundaryRectList1_ != null) {
            if (encounterBoundaryRectList1_ == null) {
              encounterBoundaryRectList1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            EncounterBoundaryRectList1.MergeFrom(other.EncounterBoundaryRectList1);
          }
          // A non-empty byte string replaces the current one outright; bytes are not concatenated.
          if (other.MachineBytes1.Length != 0) {
            MachineBytes1 = other.MachineBytes1;
          }
          if (other.messageMemory1_ != null) {
            if (messageMemory1_ == null) {
              messageMemory1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            MessageMemory1.MergeFrom(other.MessageMemory1);
          }
          // Only a true in other is copied, so merging can turn a flag on but never off.
          if (other.SubscribedToSignals1 != false) {
            SubscribedToSignals1 = other.SubscribedToSignals1;
          }
          if (other.SubscribedToMessages1 != false) {
            SubscribedToMessages1 = other.SubscribedToMessages1;
          }
          if (other.SavedMessageMemory1 != false) {
            SavedMessageMemory1 = other.SavedMessageMemory1;
          }
          if (other.BuiltItemRegistry1 != false) {
            BuiltItemRegistry1 = other.BuiltItemRegistry1;
          }
          if (other.DidSerializeStartingStatus1 != false) {
            DidSerializeStartingStatus1 = other.DidSerializeStartingStatus1;
          }
          if (other.serializedStartingStatus1_ != null) {
            if (serializedStartingStatus1_ == null) {
              serializedStartingStatus1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            SerializedStartingStatus1.MergeFrom(other.SerializedStartingStatus1);
          }
          if (other.EnableShrinkingEncounterbounds1 != false) {
            EnableShrinkingEncounterbounds1 = other.EnableShrinkingEncounterbounds1;
          }
          if (other.safeEncounterBoundaryRect1_ != null) {
            if (safeEncounterBoundaryRect1_ == null) {
              safeEncounterBoundaryRect1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            SafeEncounterBoundaryRect1.MergeFrom(other.SafeEncounterBoundaryRect1);
          }
          if (other.projectedSafeEncounterBoundaryRect1_ != null) {
            if (projectedSafeEncounterBoundaryRect1_ == null) {
              projectedSafeEncounterBoundaryRect1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            ProjectedSafeEncounterBoundaryRect1.MergeFrom(other.ProjectedSafeEncounterBoundaryRect1);
          }
          if (other.SafeEncounterBoundaryWiggle1 != 0F) {
            SafeEncounterBoundaryWiggle1 = other.SafeEncounterBoundaryWiggle1;
          }
          if (other.warningEncounterBoundaryRect1_ != null) {
            if (warningEncounterBoundaryRect1_ == null) {
              warningEncounterBoundaryRect1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            WarningEncounterBoundaryRect1.MergeFrom(other.WarningEncounterBoundaryRect1);
          }
          if (other.controlledByContractChunkGroupList1_ != null) {
            if (controlledByContractChunkGroupList1_ == null) {
              controlledByContractChunkGroupList1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            ControlledByContractChunkGroupList1.MergeFrom(other.ControlledByContractChunkGroupList1);
          }
        }

        /// <summary>
        /// Reads fields from the stream until the end of input or of the current length limit,
        /// applying them in arrival order; Parser.ParseFrom calls this on a fresh instance, and
        /// calling it on a populated one merges into the existing values.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // ReadTag returns 0 when no more fields remain, which ends the loop; a tag that is
          // really 0 in the data is treated by the library as invalid rather than returned.
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              // Unknown tags, including a known field number arriving with an unexpected wire
              // type, are skipped and not kept, so writing this message again drops them.
              default:
                input.SkipLastField();
                break;
              case 8: {
                // A repeated scalar occurrence simply overwrites the earlier one, so the last
                // value in the stream wins.
                Version1 = input.ReadInt32();
                break;
              }
              case 16: {
                LastVersionApplied1 = input.ReadInt32();
                break;
              }
              case 26: {
                // ReadString decodes UTF-8 and goes through the setter; it cannot return null, so
                // the non-null rule holds.
                EncounterObjectGuid1 = input.ReadString();
                break;
              }
              case 34: {
                // An existing instance is reused rather than replaced, so when the same message
                // field occurs twice in the stream the second occurrence merges into the first, as
                // with MergeFrom(other).
                if (encounterTags1_ == null) {
                  encounterTags1_ = new global::BattleTech.DataObjects.NestedClass();
                }
                input.ReadMessage(encounterTags1_);
                break;
              }
              case 42: {
                if (childEncounterObjectGameLogicList1_ == null) {
                  childEncounterObjectGameLogicList1_ = new global::BattleTech.DataObjects.FlattenedArray();
                }
                input.ReadMessage(childEncounterObjectGameLogicList1_);
                break;
              }
              case 50: {
                if (position1_ == null) {
                  position1_ = new global::BattleTech.DataObjects.NestedClass();
                }
                input.ReadMessage(position1_);
                break;
              }
              case 58: {
                if (localPosition1_ == null) {
                  localPosition1_ = new global::BattleTech.DataObjects.NestedClass();
                }
                input.ReadMessage(localPosition1_);
                break;
              }
              case 66: {
                if (rotation1_ == null) {
                  rotation1_ = new global::BattleTech.DataObjects.NestedClass();
                }
                input.ReadMessage(rotation1_);
                break;
              }
              case 74: {
                EncounterObjectName1 = input.ReadString();
                break;
              }
              case 82: {
                if (encounterBoundaryRectList1_ == null) {
                  encounterBoundaryRectList1_ = new global::BattleTech.DataObjects.FlattenedArray();
                }
                input.ReadMessage(encounterBoundaryRectList1_);
                break;
              }
              case 90: {
                // Replaces the whole byte string on each occurrence, as for the other scalars.
                MachineBytes1 = input.ReadBytes();
                break;
              }
              case 98: {
                if (messageMemory1_ == null) {
                  messageMemory1_ = new global::BattleTech.DataObjects.NestedClass();
                }
                input.ReadMessage(messageMemory1_);
                break;
              }
              case 104: {
                SubscribedToSignals1 = input.ReadBool();
                break;
              }
              case 112: {
                SubscribedToMessages1 = input.ReadBool();
                break;
              }
              case 120: {
                SavedMessageMemory1 = input.ReadBool();
                break;
              }
              // The switch compares the decoded tag value, so field 16's two bytes 128 and 1
              // arrive here as 128.
              case 128: {
                BuiltItemRegistry1 = input.ReadBool();
                break;
              }
              case 136: {
                DidSerializeStartingStatus1 = input.ReadBool();
                break;
              }
              case 146: {
                if (serializedStartingStatus1_ == null) {
                  serializedStartingStatus1_ = new global::BattleTech.DataObjects.EnumMember();
                }
                input.ReadMessage(serializedStartingStatus1_);
                break;
              }
              case 152: {
                EnableShrinkingEncounterbounds1 = input.ReadBool();
                break;
              }
              case 162: {
                if (safeEncounterBoundaryRect1_ == null) {
                  safeEncounterBoundaryRect1_ = new global::BattleTech.DataObjects.NestedClass();
                }
                input.ReadMessage(safeEncounterBoundaryRect1_);
                break;
              }
              case 170: {
                if (projectedSafeEncounterBoundaryRect1_ == null) {
                  projectedSafeEncounterBoundaryRect1_ = new global::BattleTech.DataObjects.NestedClass();
                }
                input.ReadMessage(projectedSafeEncounterBoundaryRect1_);
                break;
              }
              // 181 is field 22 read as fixed32; a float sent with any other wire type lands in
              // the default branch and is skipped.
              case 181: {
                SafeEncounterBoundaryWiggle1 = input.ReadFloat();
                break;
              }
              case 186: {
                if (warningEncounterBoundaryRect1_ == null) {
                  warningEncounterBoundaryRect1_ = new global::BattleTech.DataObjects.NestedClass();
                }
                input.ReadMessage(warningEncounterBoundaryRect1_);
                break;
              }
              case 194: {
                // Same lazy creation as the other message fields, so a stream without field 24
                // leaves this null and it stays absent when written back.
                if (controlledByContractChunkGroupList1_ == null) {
                  controlledByContractChunkGroupList1_ = new global::BattleTech.DataObjects.FlattenedArray();
                }
                input.ReadMessage(controlledByContractChunkGroupList1_);
                break;
              }
            }
          }
        }
    }
}

#endregion Designer generated code
