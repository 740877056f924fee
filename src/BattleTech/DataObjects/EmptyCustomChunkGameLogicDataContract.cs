/*
 * Holds one record of eighteen numbered fields and converts it to and from the protocol buffer
 * wire format through the Google.Protobuf runtime. Each value lives in a private backing field
 * behind a property. WriteTo and CalculateSize walk those fields in ascending field-number order
 * and skip any field that holds its default (zero, false, empty or null), so the two must stay in
 * step whenever a field is added or changed. Reading goes the other way, through the static Parser
 * or MergeFrom(CodedInputStream), which switches on each wire tag and fills or merges the matching
 * field. Clone, Equals and GetHashCode hand nested message fields to those messages' own Clone,
 * Equals and GetHashCode.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace BattleTech.DataObjects {

  public sealed class EmptyCustomChunkGameLogicDataContract : pb::IMessage<EmptyCustomChunkGameLogicDataContract> {
    /// <summary>
    /// One shared parser for every caller; its factory lambda builds a fresh, all-default instance
    /// for each parse, and the parsed bytes are then merged into it, so fields missing from the
    /// input keep their defaults.
    /// </summary>
    private static readonly pb::MessageParser<EmptyCustomChunkGameLogicDataContract> _parser = new pb::MessageParser<EmptyCustomChunkGameLogicDataContract>(() => new EmptyCustomChunkGameLogicDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<EmptyCustomChunkGameLogicDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The schema is looked up by position in the shared reflection descriptor's message list, so
      // that list's order must keep this type at index 105 or reflection and JSON formatting will
      // describe the wrong message.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[105]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Explicit interface implementation so code holding only an IMessage reaches the same static
      // descriptor as code that knows the concrete type.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EmptyCustomChunkGameLogicDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EmptyCustomChunkGameLogicDataContract(EmptyCustomChunkGameLogicDataContract other) : this() {
      version1_ = other.version1_;
      lastVersionApplied1_ = other.lastVersionApplied1_;
      encounterObjectGuid1_ = other.encounterObjectGuid1_;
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
      SerializedStartingStatus1 = other.serializedStartingStatus1_ != null ? other.SerializedStartingStatus1.Clone() : null;
      ControlledByContractChunkGroupList1 = other.controlledByContractChunkGroupList1_ != null ? other.ControlledByContractChunkGroupList1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EmptyCustomChunkGameLogicDataContract Clone() {
      // Deep copy through the copy constructor. Mutating a nested message of the result does not
      // affect this instance.
      return new EmptyCustomChunkGameLogicDataContract(this);
    }

    /// <summary>Field number for the "Version1" field.</summary>
    public const int Version1FieldNumber = 1;
    private int version1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Version1 {
      get { return version1_; }
      set {
        version1_ = value;
      }
    }

    /// <summary>Field number for the "LastVersionApplied1" field.</summary>
    public const int LastVersionApplied1FieldNumber = 2;
    private int lastVersionApplied1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int LastVersionApplied1 {
      get { return lastVersionApplied1_; }
      set {
        lastVersionApplied1_ = value;
      }
    }

    /// <summary>Field number for the "EncounterObjectGuid1" field.</summary>
    public const int EncounterObjectGuid1FieldNumber = 3;
    /// <summary>
    /// Initialised to empty rather than null, and the setter refuses null. That keeps the `.Length`
    /// checks in WriteTo, CalculateSize, GetHashCode and MergeFrom from ever dereferencing null.
    /// </summary>
    private string encounterObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterObjectGuid1 {
      get { return encounterObjectGuid1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null. To clear the field, assign ""
        // instead, which also causes WriteTo to omit it.
        encounterObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "EncounterTags1" field.</summary>
    public const int EncounterTags1FieldNumber = 4;
    /// <summary>
    /// Message-typed fields have no non-null default. Null means "absent", is never written, and
    /// differs from an empty NestedClass in Equals and on the wire. An empty instance is still
    /// written as a zero-length entry.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass encounterTags1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass EncounterTags1 {
      get { return encounterTags1_; }
      set {
        encounterTags1_ = value;
      }
    }

    /// <summary>Field number for the "ChildEncounterObjectGameLogicList1" field.</summary>
    public const int ChildEncounterObjectGameLogicList1FieldNumber = 5;
    private global::BattleTech.DataObjects.FlattenedArray childEncounterObjectGameLogicList1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray ChildEncounterObjectGameLogicList1 {
      get { return childEncounterObjectGameLogicList1_; }
      set {
        childEncounterObjectGameLogicList1_ = value;
      }
    }

    /// <summary>Field number for the "Position1" field.</summary>
    public const int Position1FieldNumber = 6;
    private global::BattleTech.DataObjects.NestedClass position1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Position1 {
      get { return position1_; }
      set {
        position1_ = value;
      }
    }

    /// <summary>Field number for the "LocalPosition1" field.</summary>
    public const int LocalPosition1FieldNumber = 7;
    private global::BattleTech.DataObjects.NestedClass localPosition1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass LocalPosition1 {
      get { return localPosition1_; }
      set {
        localPosition1_ = value;
      }
    }

    /// <summary>Field number for the "Rotation1" field.</summary>
    public const int Rotation1FieldNumber = 8;
    private global::BattleTech.DataObjects.NestedClass rotation1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Rotation1 {
      get { return rotation1_; }
      set {
        rotation1_ = value;
      }
    }

    /// <summary>Field number for the "EncounterObjectName1" field.</summary>
    public const int EncounterObjectName1FieldNumber = 9;
    private string encounterObjectName1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterObjectName1 {
      get { return encounterObjectName1_; }
      set {
        encounterObjectName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MachineBytes1" field.</summary>
    public const int MachineBytes1FieldNumber = 10;
    /// <summary>
    /// Starts as the shared empty ByteString, so an unset field has Length 0 and is left out of the
    /// output.
    /// </summary>
    private pb::ByteString machineBytes1_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString MachineBytes1 {
      get { return machineBytes1_; }
      set {
        machineBytes1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MessageMemory1" field.</summary>
    public const int MessageMemory1FieldNumber = 11;
    private global::BattleTech.DataObjects.NestedClass messageMemory1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass MessageMemory1 {
      get { return messageMemory1_; }
      set {
        messageMemory1_ = value;
      }
    }

    /// <summary>Field number for the "SubscribedToSignals1" field.</summary>
    public const int SubscribedToSignals1FieldNumber = 12;
    private bool subscribedToSignals1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SubscribedToSignals1 {
      get { return subscribedToSignals1_; }
      set {
        subscribedToSignals1_ = value;
      }
    }

    /// <summary>Field number for the "SubscribedToMessages1" field.</summary>
    public const int SubscribedToMessages1FieldNumber = 13;
    private bool subscribedToMessages1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SubscribedToMessages1 {
      get { return subscribedToMessages1_; }
      set {
        subscribedToMessages1_ = value;
      }
    }

    /// <summary>Field number for the "SavedMessageMemory1" field.</summary>
    public const int SavedMessageMemory1FieldNumber = 14;
    private bool savedMessageMemory1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SavedMessageMemory1 {
      get { return savedMessageMemory1_; }
      set {
        savedMessageMemory1_ = value;
      }
    }

    /// <summary>Field number for the "BuiltItemRegistry1" field.</summary>
    public const int BuiltItemRegistry1FieldNumber = 15;
    private bool builtItemRegistry1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool BuiltItemRegistry1 {
      get { return builtItemRegistry1_; }
      set {
        builtItemRegistry1_ = value;
      }
    }

    /// <summary>Field number for the "DidSerializeStartingStatus1" field.</summary>
    public const int DidSerializeStartingStatus1FieldNumber = 16;
    private bool didSerializeStartingStatus1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DidSerializeStartingStatus1 {
      get { return didSerializeStartingStatus1_; }
      set {
        didSerializeStartingStatus1_ = value;
      }
    }

    /// <summary>Field number for the "SerializedStartingStatus1" field.</summary>
    public const int SerializedStartingStatus1FieldNumber = 17;
    /// <summary>
    /// Unlike the scalar fields, this message field arrives as field 17, which is past 15. Its wire
    /// tag therefore needs two bytes, as WriteTo and CalculateSize account for below.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember serializedStartingStatus1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember SerializedStartingStatus1 {
      get { return serializedStartingStatus1_; }
      set {
        serializedStartingStatus1_ = value;
      }
    }

    /// <summary>Field number for the "ControlledByContractChunkGroupList1" field.</summary>
    public const int ControlledByContractChunkGroupList1FieldNumber = 18;
    private global::BattleTech.DataObjects.FlattenedArray controlledByContractChunkGroupList1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray ControlledByContractChunkGroupList1 {
      get { return controlledByContractChunkGroupList1_; }
      set {
        controlledByContractChunkGroupList1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // A null or differently typed argument becomes null through `as`, and the typed overload
      // returns false for it.
      return Equals(other as EmptyCustomChunkGameLogicDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(EmptyCustomChunkGameLogicDataContract other) {
      // A null argument is never equal, even when every field of this instance is at its default.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Same reference short-circuits all eighteen field comparisons.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Version1 != other.Version1) return false;
      if (LastVersionApplied1 != other.LastVersionApplied1) return false;
      // String `!=` in C# compares contents, so two distinct strings with the same characters
      // count as equal.
      if (EncounterObjectGuid1 != other.EncounterObjectGuid1) return false;
      // object.Equals returns true when both sides are null, false when only one is, and otherwise
      // calls the nested message's Equals. An absent field and an empty present one therefore
      // compare unequal.
      if (!object.Equals(EncounterTags1, other.EncounterTags1)) return false;
      if (!object.Equals(ChildEncounterObjectGameLogicList1, other.ChildEncounterObjectGameLogicList1)) return false;
      if (!object.Equals(Position1, other.Position1)) return false;
      if (!object.Equals(LocalPosition1, other.LocalPosition1)) return false;
      if (!object.Equals(Rotation1, other.Rotation1)) return false;
      if (EncounterObjectName1 != other.EncounterObjectName1) return false;
      // Uses the ByteString equality operator rather than a reference test.
      if (MachineBytes1 != other.MachineBytes1) return false;
      if (!object.Equals(MessageMemory1, other.MessageMemory1)) return false;
      if (SubscribedToSignals1 != other.SubscribedToSignals1) return false;
      if (SubscribedToMessages1 != other.SubscribedToMessages1) return false;
      if (SavedMessageMemory1 != other.SavedMessageMemory1) return false;
      if (BuiltItemRegistry1 != other.BuiltItemRegistry1) return false;
      if (DidSerializeStartingStatus1 != other.DidSerializeStartingStatus1) return false;
      if (!object.Equals(SerializedStartingStatus1, other.SerializedStartingStatus1)) return false;
      if (!object.Equals(ControlledByContractChunkGroupList1, other.ControlledByContractChunkGroupList1)) return false;
      // Reached only when every one of the eighteen fields matched.
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field, so an all-default instance
      // hashes to 1. Example: with only Version1 = 3 set, int.GetHashCode returns 3 and the result
      // is 1 ^ 3 = 2. Equal instances skip the same fields, so they yield the same hash.
      int hash = 1;
      if (Version1 != 0) hash ^= Version1.GetHashCode();
      if (LastVersionApplied1 != 0) hash ^= LastVersionApplied1.GetHashCode();
      // Default-valued fields are skipped, mirroring WriteTo, so a field left at "" or 0 adds
      // nothing to the hash.
      if (EncounterObjectGuid1.Length != 0) hash ^= EncounterObjectGuid1.GetHashCode();
      if (encounterTags1_ != null) hash ^= EncounterTags1.GetHashCode();
      if (childEncounterObjectGameLogicList1_ != null) hash ^= ChildEncounterObjectGameLogicList1.GetHashCode();
      if (position1_ != null) hash ^= Position1.GetHashCode();
      if (localPosition1_ != null) hash ^= LocalPosition1.GetHashCode();
      if (rotation1_ != null) hash ^= Rotation1.GetHashCode();
      if (EncounterObjectName1.Length != 0) hash ^= EncounterObjectName1.GetHashCode();
      if (MachineBytes1.Length != 0) hash ^= MachineBytes1.GetHashCode();
      if (messageMemory1_ != null) hash ^= MessageMemory1.GetHashCode();
      if (SubscribedToSignals1 != false) hash ^= SubscribedToSignals1.GetHashCode();
      if (SubscribedToMessages1 != false) hash ^= SubscribedToMessages1.GetHashCode();
      if (SavedMessageMemory1 != false) hash ^= SavedMessageMemory1.GetHashCode();
      if (BuiltItemRegistry1 != false) hash ^= BuiltItemRegistry1.GetHashCode();
      if (DidSerializeStartingStatus1 != false) hash ^= DidSerializeStartingStatus1.GetHashCode();
      if (serializedStartingStatus1_ != null) hash ^= SerializedStartingStatus1.GetHashCode();
      if (controlledByContractChunkGroupList1_ != null) hash ^= ControlledByContractChunkGroupList1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces the diagnostic JSON form through the runtime's JsonFormatter, which reads the
      // field names from Descriptor.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in ascending field-number order. A field at its default is not written
      // at all, and reading it back leaves that default in place, so round-tripping preserves
      // values. The bytes emitted here must total exactly what CalculateSize returns, because
      // callers may size buffers or length prefixes from it.
      if (Version1 != 0) {
        // A wire tag is field number shifted left by three, OR the wire type. Field 1 as a varint
        // (type 0) gives 1 << 3 | 0 = 8, and field 3 as length-delimited (type 2) gives 3 << 3 | 2
        // = 26.
        output.WriteRawTag(8);
        output.WriteInt32(Version1);
      }
      if (LastVersionApplied1 != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(LastVersionApplied1);
      }
      if (EncounterObjectGuid1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(EncounterObjectGuid1);
      }
      if (encounterTags1_ != null) {
        output.WriteRawTag(34);
        // WriteMessage emits the nested message's length followed by its bytes, so the nested
        // message's own CalculateSize must be correct too.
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
      if (MachineBytes1.Length != 0) {
        output.WriteRawTag(82);
        output.WriteBytes(MachineBytes1);
      }
      if (messageMemory1_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(MessageMemory1);
      }
      if (SubscribedToSignals1 != false) {
        output.WriteRawTag(96);
        output.WriteBool(SubscribedToSignals1);
      }
      if (SubscribedToMessages1 != false) {
        output.WriteRawTag(104);
        output.WriteBool(SubscribedToMessages1);
      }
      if (SavedMessageMemory1 != false) {
        output.WriteRawTag(112);
        output.WriteBool(SavedMessageMemory1);
      }
      if (BuiltItemRegistry1 != false) {
        output.WriteRawTag(120);
        output.WriteBool(BuiltItemRegistry1);
      }
      if (DidSerializeStartingStatus1 != false) {
        // Field 16 as a varint gives tag 16 << 3 = 128. That value no longer fits in seven bits,
        // so its varint form takes two bytes, 128 then 1.
        output.WriteRawTag(128, 1);
        output.WriteBool(DidSerializeStartingStatus1);
      }
      if (serializedStartingStatus1_ != null) {
        // Field 17, length-delimited: 17 << 3 | 2 = 138, again written as a two-byte varint.
        output.WriteRawTag(138, 1);
        output.WriteMessage(SerializedStartingStatus1);
      }
      if (controlledByContractChunkGroupList1_ != null) {
        output.WriteRawTag(146, 1);
        output.WriteMessage(ControlledByContractChunkGroupList1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Adds the tag bytes plus the encoded value for each non-default field, under exactly the
      // conditions WriteTo uses.
      int size = 0;
      if (Version1 != 0) {
        // The leading 1 is the single-byte tag. Example: Version1 = 300 takes a two-byte varint,
        // so this field adds 1 + 2 = 3 bytes. A negative Int32 is sign-extended on the wire and
        // takes ten bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Version1);
      }
      if (LastVersionApplied1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LastVersionApplied1);
      }
      if (EncounterObjectGuid1.Length != 0) {
        // ComputeStringSize includes the length prefix as well as the UTF-8 bytes, so the 1 here
        // is only the tag.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectGuid1);
      }
      if (encounterTags1_ != null) {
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
      if (MachineBytes1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(MachineBytes1);
      }
      if (messageMemory1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MessageMemory1);
      }
      if (SubscribedToSignals1 != false) {
        // A bool is one tag byte plus one varint byte, whether it is true or not; false is never
        // written at all.
        size += 1 + 1;
      }
      if (SubscribedToMessages1 != false) {
        size += 1 + 1;
      }
      if (SavedMessageMemory1 != false) {
        size += 1 + 1;
      }
      if (BuiltItemRegistry1 != false) {
        size += 1 + 1;
      }
      if (DidSerializeStartingStatus1 != false) {
        // Fields 16 and higher carry a two-byte tag, hence 2 rather than 1.
        size += 2 + 1;
      }
      if (serializedStartingStatus1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SerializedStartingStatus1);
      }
      if (controlledByContractChunkGroupList1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ControlledByContractChunkGroupList1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(EmptyCustomChunkGameLogicDataContract other) {
      // Merging from null is a silent no-op rather than an error.
      if (other == null) {
        return;
      }
      // Scalars are copied only when the source holds a non-default value. Merging therefore never
      // resets a field back to 0, false or "". Example: this.Version1 = 5 merged with
      // other.Version1 = 0 stays 5.
      if (other.Version1 != 0) {
        Version1 = other.Version1;
      }
      if (other.LastVersionApplied1 != 0) {
        LastVersionApplied1 = other.LastVersionApplied1;
      }
      if (other.EncounterObjectGuid1.Length != 0) {
        EncounterObjectGuid1 = other.EncounterObjectGuid1;
      }
      // Nested messages are merged field by field rather than replaced. An empty local instance is
      // created first when this side has none, so later edits to the source's sub-message do not
      // reach this object through this merge.
      if (other.encounterTags1_ != null) {
        if (encounterTags1_ == null) {
          encounterTags1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        // Reads through the property, which now returns the non-null backing field created just
        // above.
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
      if (other.MachineBytes1.Length != 0) {
        // The ByteString is immutable, so taking the source's reference rather than copying bytes
        // is harmless.
        MachineBytes1 = other.MachineBytes1;
      }
      if (other.messageMemory1_ != null) {
        if (messageMemory1_ == null) {
          messageMemory1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        MessageMemory1.MergeFrom(other.MessageMemory1);
      }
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
      if (other.controlledByContractChunkGroupList1_ != null) {
        if (controlledByContractChunkGroupList1_ == null) {
          controlledByContractChunkGroupList1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ControlledByContractChunkGroupList1.MergeFrom(other.ControlledByContractChunkGroupList1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length-limited nested message,
      // which ends the loop. Each tag's case reads exactly one value.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Tags for unknown field numbers, or known numbers with an unexpected wire type, are
            // skipped instead of failing. Their data is not kept, so writing this object back
            // drops them.
            input.SkipLastField();
            break;
          case 8: {
            // A scalar that appears more than once in the input is overwritten, so the last
            // occurrence wins. A value of 0 read here is assigned too, unlike in MergeFrom(other).
            Version1 = input.ReadInt32();
            break;
          }
          case 16: {
            LastVersionApplied1 = input.ReadInt32();
            break;
          }
          case 26: {
            EncounterObjectGuid1 = input.ReadString();
            break;
          }
          case 34: {
            // A repeated occurrence of a message field merges into the instance already present
            // instead of replacing it, following the usual protobuf rule for concatenated input.
            if (encounterTags1_ == null) {
              encounterTags1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            // ReadMessage reads the length prefix and limits reading to that many bytes while the
            // nested message parses itself.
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
            MachineBytes1 = input.ReadBytes();
            break;
          }
          case 90: {
            if (messageMemory1_ == null) {
              messageMemory1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(messageMemory1_);
            break;
          }
          case 96: {
            SubscribedToSignals1 = input.ReadBool();
            break;
          }
          case 104: {
            SubscribedToMessages1 = input.ReadBool();
            break;
          }
          case 112: {
            SavedMessageMemory1 = input.ReadBool();
            break;
          }
          case 120: {
            BuiltItemRegistry1 = input.ReadBool();
            break;
          }
          // ReadTag returns the decoded tag value, so the two wire bytes 128, 1 arrive here as the
          // single number 128 for field 16.
          case 128: {
            DidSerializeStartingStatus1 = input.ReadBool();
            break;
          }
          // Field 17, length-delimited (17 << 3 | 2 = 138). A null backing field gets a fresh
          // EnumMember before the payload is merged in.
          case 138: {
            if (serializedStartingStatus1_ == null) {
              serializedStartingStatus1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(serializedStartingStatus1_);
            break;
          }
          // Field 18, length-delimited (18 << 3 | 2 = 146), handled like the other nested lists:
          // create when absent, then merge.
          case 146: {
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

#endregion
