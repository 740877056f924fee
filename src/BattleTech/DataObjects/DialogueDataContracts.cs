/*
 * Two message types are stored and exchanged in the Protocol Buffers binary format through the
 * Google.Protobuf runtime. Each type exposes a shared Parser, a Descriptor looked up by index in
 * DataObjectsReflection, deep copying, value equality, size calculation, writing, and two merge
 * paths: one from another instance and one from an input stream. Writing a nested message first
 * asks CalculateSize for the length prefix and then calls WriteTo, so both methods must count and
 * emit the same fields. Fields at their default value (false, length zero, or null) are neither
 * written nor merged, so on the wire an unset field and a default field cannot be told apart.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {
    
    #region Messages
    /// <summary>
    /// Message with two optional nested NestedClass fields, Dialogue1 (field 1) and
    /// DialogueSequence1 (field 2); a null reference means the field is absent and is left out of
    /// every write, size, hash and merge.
    /// </summary>
    public sealed class DialogueItemDataContract : pb::IMessage<DialogueItemDataContract>
    {
        /// <summary>
        /// One parser per type, shared by all callers; its factory lambda creates a fresh empty
        /// instance for each parse, and MergeFrom(CodedInputStream) then fills it in.
        /// </summary>
        private static readonly pb::MessageParser<DialogueItemDataContract> _parser = new pb::MessageParser<DialogueItemDataContract>(() => new DialogueItemDataContract());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<DialogueItemDataContract> Parser { get { return _parser; } }
    
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
            // The index has to match this message's position in the file descriptor's message
            // list, because reflection users such as JsonFormatter read field names and types from
            // the descriptor that is returned here.
            get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[675]; }
        }
    
        /// <summary>
        /// Explicit IMessage implementation that forwards to the static Descriptor, so code holding
        /// only the interface gets the same descriptor.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public DialogueItemDataContract() {
        }
        
        /// <summary>
        /// Deep copy: each nested message present on the source is cloned, so later changes to the
        /// copy's nested messages do not reach the source; an absent field stays null.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public DialogueItemDataContract(DialogueItemDataContract other) : this() {
            // The null check reads the backing field, and Clone is called only when it is set, so
            // a null Dialogue1 copies as null instead of throwing.
            Dialogue1 = other.dialogue1_ != null ? other.Dialogue1.Clone() : null;
            DialogueSequence1 = other.dialogueSequence1_ != null ? other.DialogueSequence1.Clone() : null;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public DialogueItemDataContract Clone() {
            return new DialogueItemDataContract(this);
        }
    
        /// <summary>Field number for the "Dialogue1" field.</summary>
        public const int Dialogue1FieldNumber = 1;
        /// <summary>
        /// Null until assigned, parsed or merged; the setter does no null check, so assigning null
        /// clears the field.
        /// </summary>
        private global::BattleTech.DataObjects.NestedClass dialogue1_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::BattleTech.DataObjects.NestedClass Dialogue1 {
            get { return dialogue1_; }
            set {
                dialogue1_ = value;
            }
        }
    
        /// <summary>Field number for the "DialogueSequence1" field.</summary>
        public const int DialogueSequence1FieldNumber = 2;
        private global::BattleTech.DataObjects.NestedClass dialogueSequence1_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::BattleTech.DataObjects.NestedClass DialogueSequence1 {
            get { return dialogueSequence1_; }
            set {
                dialogueSequence1_ = value;
            }
        }
    
        /// <summary>
        /// Routes any object through the typed overload; the as cast turns a non-matching type into
        /// null, which yields false.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
            return Equals(other as DialogueItemDataContract);
        }
        
        /// <summary>
        /// Value equality, field by field: the same reference is equal at once, and otherwise both
        /// nested fields must match under their own Equals.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(DialogueItemDataContract other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            // object.Equals returns true when both sides are null and false when only one is, so
            // an absent field equals only another absent field and not an empty NestedClass
            // instance.
            if (!object.Equals(Dialogue1, other.Dialogue1)) return false;
            if (!object.Equals(DialogueSequence1, other.DialogueSequence1)) return false;
            return true;
        }
    
        /// <summary>
        /// Starts at 1 and XORs in the hash of each present nested message, so an instance with
        /// both fields null hashes to 1; absent fields are skipped, which keeps equal instances
        /// hashing alike.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
            int hash = 1;
            if (dialogue1_ != null) hash ^= Dialogue1.GetHashCode();
            if (dialogueSequence1_ != null) hash ^= DialogueSequence1.GetHashCode();
            return hash;
        }
    
        /// <summary>
        /// Produces JSON text through the descriptor for logs and debugging; it is not the binary
        /// wire form.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
            return pb::JsonFormatter.ToDiagnosticString(this);
        }
        
        /// <summary>
        /// Writes each present field as a tag followed by the length-prefixed nested message, in
        /// field-number order; null fields produce no bytes at all.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            if (dialogue1_ != null) {
                // The tag is (field number << 3) | wire type; field 1 with wire type 2
                // (length-delimited) gives (1 << 3) | 2 = 10.
                output.WriteRawTag(10);
                output.WriteMessage(Dialogue1);
            }
            if (dialogueSequence1_ != null) {
                // Field 2, length-delimited: (2 << 3) | 2 = 18.
                output.WriteRawTag(18);
                output.WriteMessage(DialogueSequence1);
            }
        }
        
        /// <summary>
        /// Must count the same bytes WriteTo emits, since a parent message writes this size as the
        /// length prefix before the content.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            if (dialogue1_ != null) {
                // The 1 is the single tag byte, since any field number from 1 to 15 fits one byte;
                // ComputeMessageSize adds the nested length prefix and the nested content.
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(Dialogue1);
            }
            if (dialogueSequence1_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(DialogueSequence1);
            }
            return size;
        }
        
        /// <summary>
        /// Merges with Protocol Buffers semantics: a null argument is ignored, and each nested
        /// field present on the other instance is merged into this one recursively instead of
        /// replacing it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(DialogueItemDataContract other) {
            if (other == null) {
                return;
            }
            if (other.dialogue1_ != null) {
                // An empty instance is created first so that the incoming fields merge into it;
                // fields the target already holds that the source lacks survive.
                if (dialogue1_ == null) {
                    dialogue1_ = new global::BattleTech.DataObjects.NestedClass();
                }
                Dialogue1.MergeFrom(other.Dialogue1);
            }
            if (other.dialogueSequence1_ != null) {
                if (dialogueSequence1_ == null) {
                    dialogueSequence1_ = new global::BattleTech.DataObjects.NestedClass();
                }
                DialogueSequence1.MergeFrom(other.DialogueSequence1);
            }
        }
        
        /// <summary>
        /// Reads tag after tag until the input ends, dispatching on the full tag value (field
        /// number plus wire type).
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            // ReadTag returns 0 at the end of the input or of the current length limit, which ends
            // the loop.
            while ((tag = input.ReadTag()) != 0) {
                switch(tag) {
                    default:
                        // Any tag not listed, including a known field number with an unexpected
                        // wire type, is skipped without being kept, so such data is dropped if the
                        // message is written again.
                        input.SkipLastField();
                        break;
                    case 10: {
                        if (dialogue1_ == null) {
                            dialogue1_ = new global::BattleTech.DataObjects.NestedClass();
                        }
                        // ReadMessage merges into the existing instance, so when the field occurs
                        // more than once in the input, the occurrences combine rather than the
                        // last one replacing the rest.
                        input.ReadMessage(dialogue1_);
                        break;
                    }
                    case 18: {
                        if (dialogueSequence1_ == null) {
                            dialogueSequence1_ = new global::BattleTech.DataObjects.NestedClass();
                        }
                        input.ReadMessage(dialogueSequence1_);
                        break;
                    }
                }
            }
        }
        
    }
    
    /// <summary>
    /// Message with fourteen fields: five booleans, two strings, one byte string, one
    /// FlattenedArray and five NestedClass messages, numbered 1 to 14 in declaration order.
    /// </summary>
    public sealed class DialogueSequenceGameLogicDataContract : pb::IMessage<DialogueSequenceGameLogicDataContract>
    {
        /// <summary>
        /// Shared parser whose factory yields a new empty instance for each parse.
        /// </summary>
        private static readonly pb::MessageParser<DialogueSequenceGameLogicDataContract> _parser = new pb::MessageParser<DialogueSequenceGameLogicDataContract>(() => new DialogueSequenceGameLogicDataContract());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<DialogueSequenceGameLogicDataContract> Parser { get { return _parser; } }
    
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
            // The index must match this message's position in the file descriptor for
            // reflection-based formatting to describe the right fields.
            get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[676]; }
        }
    
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public DialogueSequenceGameLogicDataContract() {
        }
        
        /// <summary>
        /// Copy constructor: booleans, strings and the byte string are assigned directly, and every
        /// nested message present on the source is cloned so the two instances share no mutable
        /// nested state.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public DialogueSequenceGameLogicDataContract(DialogueSequenceGameLogicDataContract other) : this() {
            // Writing straight to backing fields skips the setters, which need no null check here
            // because the source's strings and bytes are never null.
            isInterruptDialogue1_ = other.isInterruptDialogue1_;
            // Cloning only when the source field is set keeps absent nested fields null on the
            // copy.
            DialogueList1 = other.dialogueList1_ != null ? other.DialogueList1.Clone() : null;
            MessageMemory1 = other.messageMemory1_ != null ? other.MessageMemory1.Clone() : null;
            encounterObjectGuid1_ = other.encounterObjectGuid1_;
            subscribedToSignals1_ = other.subscribedToSignals1_;
            subscribedToMessages1_ = other.subscribedToMessages1_;
            EncounterTags1 = other.encounterTags1_ != null ? other.EncounterTags1.Clone() : null;
            savedMessageMemory1_ = other.savedMessageMemory1_;
            // Sharing the reference works because ByteString is immutable.
            machineBytes1_ = other.machineBytes1_;
            Position1 = other.position1_ != null ? other.Position1.Clone() : null;
            LocalPosition1 = other.localPosition1_ != null ? other.LocalPosition1.Clone() : null;
            Rotation1 = other.rotation1_ != null ? other.Rotation1.Clone() : null;
            encounterObjectName1_ = other.encounterObjectName1_;
            builtItemRegistry1_ = other.builtItemRegistry1_;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public DialogueSequenceGameLogicDataContract Clone() {
            return new DialogueSequenceGameLogicDataContract(this);
        }
    
        /// <summary>Field number for the "IsInterruptDialogue1" field.</summary>
        public const int IsInterruptDialogue1FieldNumber = 1;
        /// <summary>
        /// Defaults to false; false is never written and never merged over a true value.
        /// </summary>
        private bool isInterruptDialogue1_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsInterruptDialogue1 {
            get { return isInterruptDialogue1_; }
            set {
                isInterruptDialogue1_ = value;
            }
        }
    
        /// <summary>Field number for the "DialogueList1" field.</summary>
        public const int DialogueList1FieldNumber = 2;
        /// <summary>
        /// Null means absent; this is the only FlattenedArray field, and the merge paths create it
        /// as a FlattenedArray rather than a NestedClass.
        /// </summary>
        private global::BattleTech.DataObjects.FlattenedArray dialogueList1_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::BattleTech.DataObjects.FlattenedArray DialogueList1 {
            get { return dialogueList1_; }
            set {
                dialogueList1_ = value;
            }
        }
    
        /// <summary>Field number for the "MessageMemory1" field.</summary>
        public const int MessageMemory1FieldNumber = 3;
        private global::BattleTech.DataObjects.NestedClass messageMemory1_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::BattleTech.DataObjects.NestedClass MessageMemory1 {
            get { return messageMemory1_; }
            set {
                messageMemory1_ = value;
            }
        }
    
        /// <summary>Field number for the "EncounterObjectGuid1" field.</summary>
        public const int EncounterObjectGuid1FieldNumber = 4;
        /// <summary>
        /// Starts as a zero-length string rather than null, so the Length checks in the hash,
        /// write, size and merge code never hit a null reference.
        /// </summary>
        private string encounterObjectGuid1_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string EncounterObjectGuid1 {
            get { return encounterObjectGuid1_; }
            set {
                // CheckNotNull throws ArgumentNullException on null, which keeps the non-null rule
                // that the rest of the type depends on.
                encounterObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }
    
        /// <summary>Field number for the "SubscribedToSignals1" field.</summary>
        public const int SubscribedToSignals1FieldNumber = 5;
        private bool subscribedToSignals1_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool SubscribedToSignals1 {
            get { return subscribedToSignals1_; }
            set {
                subscribedToSignals1_ = value;
            }
        }
    
        /// <summary>Field number for the "SubscribedToMessages1" field.</summary>
        public const int SubscribedToMessages1FieldNumber = 6;
        private bool subscribedToMessages1_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool SubscribedToMessages1 {
            get { return subscribedToMessages1_; }
            set {
                subscribedToMessages1_ = value;
            }
        }
    
        /// <summary>Field number for the "EncounterTags1" field.</summary>
        public const int EncounterTags1FieldNumber = 7;
        private global::BattleTech.DataObjects.NestedClass encounterTags1_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::BattleTech.DataObjects.NestedClass EncounterTags1 {
            get { return encounterTags1_; }
            set {
                encounterTags1_ = value;
            }
        }
    
        /// <summary>Field number for the "SavedMessageMemory1" field.</summary>
        public const int SavedMessageMemory1FieldNumber = 8;
        private bool savedMessageMemory1_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool SavedMessageMemory1 {
            get { return savedMessageMemory1_; }
            set {
                savedMessageMemory1_ = value;
            }
        }
    
        /// <summary>Field number for the "MachineBytes1" field.</summary>
        public const int MachineBytes1FieldNumber = 9;
        /// <summary>
        /// Starts as ByteString.Empty, so MachineBytes1.Length is always safe to read.
        /// </summary>
        private pb::ByteString machineBytes1_ = pb::ByteString.Empty;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pb::ByteString MachineBytes1 {
            get { return machineBytes1_; }
            set {
                // Rejects null like the string setters; to clear the field, assign
                // ByteString.Empty.
                machineBytes1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }
    
        /// <summary>Field number for the "Position1" field.</summary>
        public const int Position1FieldNumber = 10;
        private global::BattleTech.DataObjects.NestedClass position1_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::BattleTech.DataObjects.NestedClass Position1 {
            get { return position1_; }
            set {
                position1_ = value;
            }
        }
    
        /// <summary>Field number for the "LocalPosition1" field.</summary>
        public const int LocalPosition1FieldNumber = 11;
        private global::BattleTech.DataObjects.NestedClass localPosition1_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::BattleTech.DataObjects.NestedClass LocalPosition1 {
            get { return localPosition1_; }
            set {
                localPosition1_ = value;
            }
        }
    
        /// <summary>Field number for the "Rotation1" field.</summary>
        public const int Rotation1FieldNumber = 12;
        private global::BattleTech.DataObjects.NestedClass rotation1_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::BattleTech.DataObjects.NestedClass Rotation1 {
            get { return rotation1_; }
            set {
                rotation1_ = value;
            }
        }
    
        /// <summary>Field number for the "EncounterObjectName1" field.</summary>
        public const int EncounterObjectName1FieldNumber = 13;
        /// <summary>
        /// Non-null like EncounterObjectGuid1; a zero-length value is treated as unset.
        /// </summary>
        private string encounterObjectName1_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string EncounterObjectName1 {
            get { return encounterObjectName1_; }
            set {
                encounterObjectName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }
    
        /// <summary>Field number for the "BuiltItemRegistry1" field.</summary>
        public const int BuiltItemRegistry1FieldNumber = 14;
        private bool builtItemRegistry1_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool BuiltItemRegistry1 {
            get { return builtItemRegistry1_; }
            set {
                builtItemRegistry1_ = value;
            }
        }
    
        /// <summary>
        /// Type-checks through as and defers to the typed overload.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
            return Equals(other as DialogueSequenceGameLogicDataContract);
        }
        
        /// <summary>
        /// Compares all fourteen fields in order and stops at the first mismatch; the same
        /// reference short-circuits to true.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(DialogueSequenceGameLogicDataContract other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            // Booleans and strings compare by value; string != is ordinal content comparison, not
            // reference comparison.
            if (IsInterruptDialogue1 != other.IsInterruptDialogue1) return false;
            // Nested fields use object.Equals, so null matches only null and an empty nested
            // instance differs from an absent one.
            if (!object.Equals(DialogueList1, other.DialogueList1)) return false;
            if (!object.Equals(MessageMemory1, other.MessageMemory1)) return false;
            if (EncounterObjectGuid1 != other.EncounterObjectGuid1) return false;
            if (SubscribedToSignals1 != other.SubscribedToSignals1) return false;
            if (SubscribedToMessages1 != other.SubscribedToMessages1) return false;
            if (!object.Equals(EncounterTags1, other.EncounterTags1)) return false;
            if (SavedMessageMemory1 != other.SavedMessageMemory1) return false;
            // ByteString overloads != to compare contents, so two separately built byte strings
            // with the same bytes count as equal.
            if (MachineBytes1 != other.MachineBytes1) return false;
            if (!object.Equals(Position1, other.Position1)) return false;
            if (!object.Equals(LocalPosition1, other.LocalPosition1)) return false;
            if (!object.Equals(Rotation1, other.Rotation1)) return false;
            if (EncounterObjectName1 != other.EncounterObjectName1) return false;
            if (BuiltItemRegistry1 != other.BuiltItemRegistry1) return false;
            return true;
        }
    
        /// <summary>
        /// Starts at 1 and XORs in only non-default fields, matching the write rule; an instance
        /// with every field at its default hashes to 1.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
            int hash = 1;
            if (IsInterruptDialogue1 != false) hash ^= IsInterruptDialogue1.GetHashCode();
            if (dialogueList1_ != null) hash ^= DialogueList1.GetHashCode();
            if (messageMemory1_ != null) hash ^= MessageMemory1.GetHashCode();
            if (EncounterObjectGuid1.Length != 0) hash ^= EncounterObjectGuid1.GetHashCode();
            if (SubscribedToSignals1 != false) hash ^= SubscribedToSignals1.GetHashCode();
            if (SubscribedToMessages1 != false) hash ^= SubscribedToMessages1.GetHashCode();
            if (encounterTags1_ != null) hash ^= EncounterTags1.GetHashCode();
            if (SavedMessageMemory1 != false) hash ^= SavedMessageMemory1.GetHashCode();
            if (MachineBytes1.Length != 0) hash ^= MachineBytes1.GetHashCode();
            if (position1_ != null) hash ^= Position1.GetHashCode();
            if (localPosition1_ != null) hash ^= LocalPosition1.GetHashCode();
            if (rotation1_ != null) hash ^= Rotation1.GetHashCode();
            if (EncounterObjectName1.Length != 0) hash ^= EncounterObjectName1.GetHashCode();
            if (BuiltItemRegistry1 != false) hash ^= BuiltItemRegistry1.GetHashCode();
            return hash;
        }
    
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
            return pb::JsonFormatter.ToDiagnosticString(this);
        }
        
        /// <summary>
        /// Emits only non-default fields, in ascending field-number order, each as a one-byte tag
        /// followed by its value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            if (IsInterruptDialogue1 != false) {
                // Field 1, wire type 0 (varint): (1 << 3) | 0 = 8; a bool is then written as a
                // single varint byte.
                output.WriteRawTag(8);
                output.WriteBool(IsInterruptDialogue1);
            }
            if (dialogueList1_ != null) {
                // Field 2, length-delimited: (2 << 3) | 2 = 18.
                output.WriteRawTag(18);
                output.WriteMessage(DialogueList1);
            }
            if (messageMemory1_ != null) {
                output.WriteRawTag(26);
                output.WriteMessage(MessageMemory1);
            }
            if (EncounterObjectGuid1.Length != 0) {
                // Field 4, length-delimited string: (4 << 3) | 2 = 34, followed by the UTF-8 byte
                // length and the bytes.
                output.WriteRawTag(34);
                output.WriteString(EncounterObjectGuid1);
            }
            if (SubscribedToSignals1 != false) {
                output.WriteRawTag(40);
                output.WriteBool(SubscribedToSignals1);
            }
            if (SubscribedToMessages1 != false) {
                output.WriteRawTag(48);
                output.WriteBool(SubscribedToMessages1);
            }
            if (encounterTags1_ != null) {
                output.WriteRawTag(58);
                output.WriteMessage(EncounterTags1);
            }
            if (SavedMessageMemory1 != false) {
                output.WriteRawTag(64);
                output.WriteBool(SavedMessageMemory1);
            }
            if (MachineBytes1.Length != 0) {
                // Field 9, length-delimited bytes: (9 << 3) | 2 = 74.
                output.WriteRawTag(74);
                output.WriteBytes(MachineBytes1);
            }
            if (position1_ != null) {
                output.WriteRawTag(82);
                output.WriteMessage(Position1);
            }
            if (localPosition1_ != null) {
                output.WriteRawTag(90);
                output.WriteMessage(LocalPosition1);
            }
            if (rotation1_ != null) {
                output.WriteRawTag(98);
                output.WriteMessage(Rotation1);
            }
            if (EncounterObjectName1.Length != 0) {
                // Field 13, length-delimited: (13 << 3) | 2 = 106.
                output.WriteRawTag(106);
                output.WriteString(EncounterObjectName1);
            }
            if (BuiltItemRegistry1 != false) {
                // Field 14, varint: (14 << 3) | 0 = 112, still below 128 and so still one tag
                // byte.
                output.WriteRawTag(112);
                output.WriteBool(BuiltItemRegistry1);
            }
        }
        
        /// <summary>
        /// Adds up exactly what WriteTo emits; a field added to one method and not the other
        /// corrupts the length prefix of any parent that embeds this message.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            if (IsInterruptDialogue1 != false) {
                // One tag byte plus one varint byte for the bool value.
                size += 1 + 1;
            }
            if (dialogueList1_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(DialogueList1);
            }
            if (messageMemory1_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(MessageMemory1);
            }
            if (EncounterObjectGuid1.Length != 0) {
                // ComputeStringSize counts the length prefix plus the UTF-8 bytes; for "abc" that
                // is 1 + 3 = 4, and with the tag byte the field takes 5 bytes.
                size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectGuid1);
            }
            if (SubscribedToSignals1 != false) {
                size += 1 + 1;
            }
            if (SubscribedToMessages1 != false) {
                size += 1 + 1;
            }
            if (encounterTags1_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(EncounterTags1);
            }
            if (SavedMessageMemory1 != false) {
                size += 1 + 1;
            }
            if (MachineBytes1.Length != 0) {
                // Same layout as a string: tag byte, length prefix, raw bytes; 200 bytes would
                // need a two-byte length, giving 1 + 2 + 200 = 203.
                size += 1 + pb::CodedOutputStream.ComputeBytesSize(MachineBytes1);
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
            if (BuiltItemRegistry1 != false) {
                size += 1 + 1;
            }
            return size;
        }
        
        /// <summary>
        /// Scalars are copied only when the other side holds a non-default value, and nested
        /// messages merge recursively; merging therefore never resets a true flag to false or a
        /// string to zero length.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(DialogueSequenceGameLogicDataContract other) {
            if (other == null) {
                return;
            }
            // Merging an instance whose flag is false leaves this flag unchanged, whatever its
            // current value.
            if (other.IsInterruptDialogue1 != false) {
                IsInterruptDialogue1 = other.IsInterruptDialogue1;
            }
            // The target FlattenedArray is created when missing and then merged into, so existing
            // content on this side is combined with the incoming content, not dropped.
            if (other.dialogueList1_ != null) {
                if (dialogueList1_ == null) {
                    dialogueList1_ = new global::BattleTech.DataObjects.FlattenedArray();
                }
                DialogueList1.MergeFrom(other.DialogueList1);
            }
            if (other.messageMemory1_ != null) {
                if (messageMemory1_ == null) {
                    messageMemory1_ = new global::BattleTech.DataObjects.NestedClass();
                }
                MessageMemory1.MergeFrom(other.MessageMemory1);
            }
            // The assignment goes through the setter, but the other instance's string is already
            // non-null.
            if (other.EncounterObjectGuid1.Length != 0) {
                EncounterObjectGuid1 = other.EncounterObjectGuid1;
            }
            if (other.SubscribedToSignals1 != false) {
                SubscribedToSignals1 = other.SubscribedToSignals1;
            }
            if (other.SubscribedToMessages1 != false) {
                SubscribedToMessages1 = other.SubscribedToMessages1;
            }
            if (other.encounterTags1_ != null) {
                if (encounterTags1_ == null) {
                    encounterTags1_ = new global::BattleTech.DataObjects.NestedClass();
                }
                EncounterTags1.MergeFrom(other.EncounterTags1);
            }
            if (other.SavedMessageMemory1 != false) {
                SavedMessageMemory1 = other.SavedMessageMemory1;
            }
            // The byte string is replaced whole, not appended; ByteString's immutability lets both
            // instances hold the same reference.
            if (other.MachineBytes1.Length != 0) {
                MachineBytes1 = other.MachineBytes1;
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
            if (other.BuiltItemRegistry1 != false) {
                BuiltItemRegistry1 = other.BuiltItemRegistry1;
            }
        }
        
        /// <summary>
        /// Streams fields from the input into this instance; for the same field, a later scalar
        /// overwrites an earlier one, while nested messages accumulate through ReadMessage.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            while ((tag = input.ReadTag()) != 0) {
                switch(tag) {
                    // Unrecognised tags are skipped and discarded, so fields outside the fourteen
                    // listed do not survive a read and write cycle.
                    default:
                        input.SkipLastField();
                        break;
                    case 8: {
                        // A bool field that repeats in the input ends with the last value read.
                        IsInterruptDialogue1 = input.ReadBool();
                        break;
                    }
                    case 18: {
                        // ReadMessage merges the length-delimited content into the existing or
                        // newly created FlattenedArray, so repeated occurrences combine.
                        if (dialogueList1_ == null) {
                            dialogueList1_ = new global::BattleTech.DataObjects.FlattenedArray();
                        }
                        input.ReadMessage(dialogueList1_);
                        break;
                    }
                    case 26: {
                        if (messageMemory1_ == null) {
                            messageMemory1_ = new global::BattleTech.DataObjects.NestedClass();
                        }
                        input.ReadMessage(messageMemory1_);
                        break;
                    }
                    case 34: {
                        // ReadString decodes UTF-8 and never returns null, so the setter's null
                        // check always passes here.
                        EncounterObjectGuid1 = input.ReadString();
                        break;
                    }
                    case 40: {
                        SubscribedToSignals1 = input.ReadBool();
                        break;
                    }
                    case 48: {
                        SubscribedToMessages1 = input.ReadBool();
                        break;
                    }
                    case 58: {
                        if (encounterTags1_ == null) {
                            encounterTags1_ = new global::BattleTech.DataObjects.NestedClass();
                        }
                        input.ReadMessage(encounterTags1_);
                        break;
                    }
                    case 64: {
                        SavedMessageMemory1 = input.ReadBool();
                        break;
                    }
                    case 74: {
                        // ReadBytes reads the length prefix and then that many bytes into a new
                        // ByteString, which replaces any earlier value.
                        MachineBytes1 = input.ReadBytes();
                        break;
                    }
                    case 82: {
                        if (position1_ == null) {
                            position1_ = new global::BattleTech.DataObjects.NestedClass();
                        }
                        input.ReadMessage(position1_);
                        break;
                    }
                    case 90: {
                        if (localPosition1_ == null) {
                            localPosition1_ = new global::BattleTech.DataObjects.NestedClass();
                        }
                        input.ReadMessage(localPosition1_);
                        break;
                    }
                    case 98: {
                        if (rotation1_ == null) {
                            rotation1_ = new global::BattleTech.DataObjects.NestedClass();
                        }
                        input.ReadMessage(rotation1_);
                        break;
                    }
                    case 106: {
                        EncounterObjectName1 = input.ReadString();
                        break;
                    }
                    // Field 14 is the highest number here, and its tag of 112 still fits in one
                    // byte like every other tag in this type.
                    case 112: {
                        BuiltItemRegistry1 = input.ReadBool();
                        break;
                    }
                }
            }
        }
        
    }
    #endregion
    
}
