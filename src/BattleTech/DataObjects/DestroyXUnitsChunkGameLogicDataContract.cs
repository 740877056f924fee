/*
 * Holds one record as a Protocol Buffers message with twenty numbered fields: two int32 counters,
 * two strings, a byte blob, five flags, and nested messages of the types NestedClass,
 * FlattenedArray and EnumMember. MergeFrom(CodedInputStream) fills the private backing fields from
 * wire data, and WriteTo writes them back in field-number order; CalculateSize must give exactly
 * the byte count WriteTo produces. Scalars at their default value (0, empty, false) and null
 * nested messages count as absent: they are not written, not hashed, and never overwrite a value
 * during a merge. Clone and the copy constructor make deep copies of the nested messages, and
 * Equals and GetHashCode compare by value.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021, 8981
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// The class is sealed and implements IMessage of itself, so the protobuf runtime can parse,
  /// write and merge it through Parser, WriteTo, CalculateSize and the two MergeFrom overloads.
  /// </summary>
  public sealed class DestroyXUnitsChunkGameLogicDataContract : pb::IMessage<DestroyXUnitsChunkGameLogicDataContract>
  {
    /// <summary>
    /// One parser is shared by all callers; its factory builds an empty instance, and parsed bytes
    /// are then merged into that instance.
    /// </summary>
    private static readonly pb::MessageParser<DestroyXUnitsChunkGameLogicDataContract> _parser = new pb::MessageParser<DestroyXUnitsChunkGameLogicDataContract>(() => new DestroyXUnitsChunkGameLogicDataContract());

    /// <summary>
    /// Entry point for parsing: for example, Parser.ParseFrom(bytes) builds a new empty instance
    /// and fills it through MergeFrom(CodedInputStream).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DestroyXUnitsChunkGameLogicDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is looked up by its position in the message-type list of
      // DataObjectsReflection, so index 103 must match the order of that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[103]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Explicit interface member so that reflection-based callers such as JsonFormatter reach the
      // same static descriptor.
      get { return Descriptor; }
    }

    /// <summary>
    /// Every field starts at its default: strings and bytes are empty, numbers are 0, flags are
    /// false, and nested messages are null, which means absent.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DestroyXUnitsChunkGameLogicDataContract() {
    }

    /// <summary>
    /// Builds a deep copy. Each non-null nested message is cloned, so changing a nested message in
    /// the copy does not affect the source. Strings and the ByteString are immutable and can be
    /// shared.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DestroyXUnitsChunkGameLogicDataContract(DestroyXUnitsChunkGameLogicDataContract other) : this() {
      // A null source field stays null in the copy. Calling Clone on it would throw, and giving it
      // an empty instance would make the field count as present.
      DestroyTargetLanceSpawner1 = other.destroyTargetLanceSpawner1_ != null ? other.DestroyTargetLanceSpawner1.Clone() : null;
      DestroyXUnitsObjective1 = other.destroyXUnitsObjective1_ != null ? other.DestroyXUnitsObjective1.Clone() : null;
      // Value-type fields such as the ints and bools are copied directly.
      version1_ = other.version1_;
      lastVersionApplied1_ = other.lastVersionApplied1_;
      encounterObjectGuid1_ = other.encounterObjectGuid1_;
      EncounterTags1 = other.encounterTags1_ != null ? other.EncounterTags1.Clone() : null;
      ChildEncounterObjectGameLogicList1 = other.childEncounterObjectGameLogicList1_ != null ? other.ChildEncounterObjectGameLogicList1.Clone() : null;
      Position1 = other.position1_ != null ? other.Position1.Clone() : null;
      LocalPosition1 = other.localPosition1_ != null ? other.LocalPosition1.Clone() : null;
      Rotation1 = other.rotation1_ != null ? other.Rotation1.Clone() : null;
      encounterObjectName1_ = other.encounterObjectName1_;
      // Because ByteString is immutable, sharing the reference is as good as copying the bytes.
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

    /// <summary>
    /// Goes through the copy constructor, so the result has the same deep-copy behaviour.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DestroyXUnitsChunkGameLogicDataContract Clone() {
      return new DestroyXUnitsChunkGameLogicDataContract(this);
    }

    /// <summary>Field number for the "DestroyTargetLanceSpawner1" field.</summary>
    public const int DestroyTargetLanceSpawner1FieldNumber = 1;
    /// <summary>
    /// A null value means the field is absent. WriteTo skips it, and MergeFrom creates it the first
    /// time data for field 1 arrives.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass destroyTargetLanceSpawner1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass DestroyTargetLanceSpawner1 {
      get { return destroyTargetLanceSpawner1_; }
      set {
        destroyTargetLanceSpawner1_ = value;
      }
    }

    /// <summary>Field number for the "DestroyXUnitsObjective1" field.</summary>
    public const int DestroyXUnitsObjective1FieldNumber = 2;
    private global::BattleTech.DataObjects.NestedClass destroyXUnitsObjective1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass DestroyXUnitsObjective1 {
      get { return destroyXUnitsObjective1_; }
      set {
        destroyXUnitsObjective1_ = value;
      }
    }

    /// <summary>Field number for the "Version1" field.</summary>
    public const int Version1FieldNumber = 3;
    /// <summary>
    /// Zero is the default value and is never written, so on the wire an explicit 0 looks the same
    /// as an unset field.
    /// </summary>
    private int version1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Version1 {
      get { return version1_; }
      set {
        version1_ = value;
      }
    }

    /// <summary>Field number for the "LastVersionApplied1" field.</summary>
    public const int LastVersionApplied1FieldNumber = 4;
    private int lastVersionApplied1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int LastVersionApplied1 {
      get { return lastVersionApplied1_; }
      set {
        lastVersionApplied1_ = value;
      }
    }

    /// <summary>Field number for the "EncounterObjectGuid1" field.</summary>
    public const int EncounterObjectGuid1FieldNumber = 5;
    /// <summary>
    /// Starts as an empty string, not null, so the Length checks in WriteTo, CalculateSize and
    /// GetHashCode can never hit a null.
    /// </summary>
    private string encounterObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterObjectGuid1 {
      get { return encounterObjectGuid1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, which keeps the non-null invariant.
        // To clear the field, assign an empty string instead.
        encounterObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "EncounterTags1" field.</summary>
    public const int EncounterTags1FieldNumber = 6;
    /// <summary>
    /// Unlike the string fields, the setter for a nested message takes null, and that makes the
    /// field absent again.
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
    public const int ChildEncounterObjectGameLogicList1FieldNumber = 7;
    /// <summary>
    /// Uses the FlattenedArray message type, like field 20. It is merged and parsed like the
    /// NestedClass fields, but with a FlattenedArray as the lazily created instance.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray childEncounterObjectGameLogicList1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray ChildEncounterObjectGameLogicList1 {
      get { return childEncounterObjectGameLogicList1_; }
      set {
        childEncounterObjectGameLogicList1_ = value;
      }
    }

    /// <summary>Field number for the "Position1" field.</summary>
    public const int Position1FieldNumber = 8;
    private global::BattleTech.DataObjects.NestedClass position1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Position1 {
      get { return position1_; }
      set {
        position1_ = value;
      }
    }

    /// <summary>Field number for the "LocalPosition1" field.</summary>
    public const int LocalPosition1FieldNumber = 9;
    private global::BattleTech.DataObjects.NestedClass localPosition1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass LocalPosition1 {
      get { return localPosition1_; }
      set {
        localPosition1_ = value;
      }
    }

    /// <summary>Field number for the "Rotation1" field.</summary>
    public const int Rotation1FieldNumber = 10;
    private global::BattleTech.DataObjects.NestedClass rotation1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Rotation1 {
      get { return rotation1_; }
      set {
        rotation1_ = value;
      }
    }

    /// <summary>Field number for the "EncounterObjectName1" field.</summary>
    public const int EncounterObjectName1FieldNumber = 11;
    private string encounterObjectName1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterObjectName1 {
      get { return encounterObjectName1_; }
      set {
        encounterObjectName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MachineBytes1" field.</summary>
    public const int MachineBytes1FieldNumber = 12;
    /// <summary>
    /// Starts as ByteString.Empty rather than null, so a Length check is enough to decide whether
    /// field 12 is present.
    /// </summary>
    private pb::ByteString machineBytes1_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString MachineBytes1 {
      get { return machineBytes1_; }
      set {
        // A null assignment throws here too. To clear the blob, assign ByteString.Empty.
        machineBytes1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MessageMemory1" field.</summary>
    public const int MessageMemory1FieldNumber = 13;
    private global::BattleTech.DataObjects.NestedClass messageMemory1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass MessageMemory1 {
      get { return messageMemory1_; }
      set {
        messageMemory1_ = value;
      }
    }

    /// <summary>Field number for the "SubscribedToSignals1" field.</summary>
    public const int SubscribedToSignals1FieldNumber = 14;
    /// <summary>
    /// Fields 14 and 15 have one-byte tags. Fields 16 to 18 need two-byte tags because their field
    /// numbers are 16 or higher, as CalculateSize reflects.
    /// </summary>
    private bool subscribedToSignals1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SubscribedToSignals1 {
      get { return subscribedToSignals1_; }
      set {
        subscribedToSignals1_ = value;
      }
    }

    /// <summary>Field number for the "SubscribedToMessages1" field.</summary>
    public const int SubscribedToMessages1FieldNumber = 15;
    private bool subscribedToMessages1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SubscribedToMessages1 {
      get { return subscribedToMessages1_; }
      set {
        subscribedToMessages1_ = value;
      }
    }

    /// <summary>Field number for the "SavedMessageMemory1" field.</summary>
    public const int SavedMessageMemory1FieldNumber = 16;
    /// <summary>
    /// Like every flag here, false is the default and is not serialized, so only true values travel
    /// on the wire.
    /// </summary>
    private bool savedMessageMemory1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SavedMessageMemory1 {
      get { return savedMessageMemory1_; }
      set {
        savedMessageMemory1_ = value;
      }
    }

    /// <summary>Field number for the "BuiltItemRegistry1" field.</summary>
    public const int BuiltItemRegistry1FieldNumber = 17;
    private bool builtItemRegistry1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool BuiltItemRegistry1 {
      get { return builtItemRegistry1_; }
      set {
        builtItemRegistry1_ = value;
      }
    }

    /// <summary>Field number for the "DidSerializeStartingStatus1" field.</summary>
    public const int DidSerializeStartingStatus1FieldNumber = 18;
    private bool didSerializeStartingStatus1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DidSerializeStartingStatus1 {
      get { return didSerializeStartingStatus1_; }
      set {
        didSerializeStartingStatus1_ = value;
      }
    }

    /// <summary>Field number for the "SerializedStartingStatus1" field.</summary>
    public const int SerializedStartingStatus1FieldNumber = 19;
    /// <summary>
    /// The only field with the EnumMember message type. It has a two-byte tag because its field
    /// number is 19.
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
    public const int ControlledByContractChunkGroupList1FieldNumber = 20;
    /// <summary>
    /// Field 20 is the highest field number. It is written last and has a two-byte tag, 162
    /// followed by 1.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray controlledByContractChunkGroupList1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray ControlledByContractChunkGroupList1 {
      get { return controlledByContractChunkGroupList1_; }
      set {
        controlledByContractChunkGroupList1_ = value;
      }
    }

    /// <summary>
    /// Sends any object through the typed overload. The as cast gives null for other types, so
    /// those compare as unequal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as DestroyXUnitsChunkGameLogicDataContract);
    }

    /// <summary>
    /// Compares every field by value. It stops at the first difference, so cheap reference checks
    /// come first.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(DestroyXUnitsChunkGameLogicDataContract other) {
      // Null is never equal to an instance.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // The same reference is trivially equal, so the field-by-field walk is skipped.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal, and a null and a non-null as unequal. Otherwise
      // it calls the nested message's own value-based Equals.
      if (!object.Equals(DestroyTargetLanceSpawner1, other.DestroyTargetLanceSpawner1)) return false;
      if (!object.Equals(DestroyXUnitsObjective1, other.DestroyXUnitsObjective1)) return false;
      if (Version1 != other.Version1) return false;
      if (LastVersionApplied1 != other.LastVersionApplied1) return false;
      // String != compares content, not references.
      if (EncounterObjectGuid1 != other.EncounterObjectGuid1) return false;
      if (!object.Equals(EncounterTags1, other.EncounterTags1)) return false;
      if (!object.Equals(ChildEncounterObjectGameLogicList1, other.ChildEncounterObjectGameLogicList1)) return false;
      if (!object.Equals(Position1, other.Position1)) return false;
      if (!object.Equals(LocalPosition1, other.LocalPosition1)) return false;
      if (!object.Equals(Rotation1, other.Rotation1)) return false;
      if (EncounterObjectName1 != other.EncounterObjectName1) return false;
      // ByteString defines == and != by byte content, so two separate blobs with the same bytes
      // are equal.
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

    /// <summary>
    /// The hash stays consistent with Equals: fields at their default add nothing, so an absent
    /// field and a default one hash the same.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each present field. For example, with only
      // SubscribedToSignals1 and SubscribedToMessages1 true, each true hashes to 1, so the result
      // is 1 ^ 1 ^ 1 = 1.
      int hash = 1;
      // Checks the backing field, not the property, so the nested hash is only computed when the
      // message is present.
      if (destroyTargetLanceSpawner1_ != null) hash ^= DestroyTargetLanceSpawner1.GetHashCode();
      if (destroyXUnitsObjective1_ != null) hash ^= DestroyXUnitsObjective1.GetHashCode();
      // A zero Version1 is skipped, which matches WriteTo leaving it out.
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
      if (SubscribedToSignals1 != false) hash ^= SubscribedToSignals1.GetHashCode();
      if (SubscribedToMessages1 != false) hash ^= SubscribedToMessages1.GetHashCode();
      if (SavedMessageMemory1 != false) hash ^= SavedMessageMemory1.GetHashCode();
      if (BuiltItemRegistry1 != false) hash ^= BuiltItemRegistry1.GetHashCode();
      if (DidSerializeStartingStatus1 != false) hash ^= DidSerializeStartingStatus1.GetHashCode();
      if (serializedStartingStatus1_ != null) hash ^= SerializedStartingStatus1.GetHashCode();
      if (controlledByContractChunkGroupList1_ != null) hash ^= ControlledByContractChunkGroupList1.GetHashCode();
      // XOR does not depend on order, so the field order here does not affect the result.
      return hash;
    }

    /// <summary>
    /// Returns the message as JSON text made by JsonFormatter's diagnostic mode, for logs and
    /// debugging. It is not meant for parsing back.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes each present field as a tag followed by its value, in ascending field-number order.
    /// Each tag is (field number &lt;&lt; 3) | wire type. Wire type 2 is length-delimited and wire
    /// type 0 is a varint.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Field 1 with wire type 2 gives tag 10. WriteMessage writes the nested message's length
      // before its bytes.
      if (destroyTargetLanceSpawner1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(DestroyTargetLanceSpawner1);
      }
      if (destroyXUnitsObjective1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(DestroyXUnitsObjective1);
      }
      // Field 3 with wire type 0 gives tag 24. Int32 values are written as varints, so a negative
      // Version1 takes ten bytes.
      if (Version1 != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Version1);
      }
      if (LastVersionApplied1 != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(LastVersionApplied1);
      }
      // Field 5 with wire type 2 gives tag 42. The string is written as a length prefix followed
      // by its UTF-8 bytes.
      if (EncounterObjectGuid1.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(EncounterObjectGuid1);
      }
      if (encounterTags1_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(EncounterTags1);
      }
      if (childEncounterObjectGameLogicList1_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(ChildEncounterObjectGameLogicList1);
      }
      if (position1_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(Position1);
      }
      if (localPosition1_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(LocalPosition1);
      }
      if (rotation1_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(Rotation1);
      }
      if (EncounterObjectName1.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(EncounterObjectName1);
      }
      // Field 12 with wire type 2 gives tag 98. An empty blob is skipped, so an empty and an unset
      // MachineBytes1 look the same on the wire.
      if (MachineBytes1.Length != 0) {
        output.WriteRawTag(98);
        output.WriteBytes(MachineBytes1);
      }
      if (messageMemory1_ != null) {
        output.WriteRawTag(106);
        output.WriteMessage(MessageMemory1);
      }
      // Field 14 with wire type 0 gives tag 112. Because of the guard, the bool written here is
      // always true and takes one byte.
      if (SubscribedToSignals1 != false) {
        output.WriteRawTag(112);
        output.WriteBool(SubscribedToSignals1);
      }
      if (SubscribedToMessages1 != false) {
        output.WriteRawTag(120);
        output.WriteBool(SubscribedToMessages1);
      }
      if (SavedMessageMemory1 != false) {
        // Field 16 gives tag 128, which does not fit in one varint byte. It is written as 128, 1:
        // the low seven bits with the continuation bit set, then the high bits.
        output.WriteRawTag(128, 1);
        output.WriteBool(SavedMessageMemory1);
      }
      if (BuiltItemRegistry1 != false) {
        output.WriteRawTag(136, 1);
        output.WriteBool(BuiltItemRegistry1);
      }
      if (DidSerializeStartingStatus1 != false) {
        output.WriteRawTag(144, 1);
        output.WriteBool(DidSerializeStartingStatus1);
      }
      // Field 19 with wire type 2 gives tag 152 + 2 = 154, written as the two varint bytes 154, 1.
      if (serializedStartingStatus1_ != null) {
        output.WriteRawTag(154, 1);
        output.WriteMessage(SerializedStartingStatus1);
      }
      if (controlledByContractChunkGroupList1_ != null) {
        output.WriteRawTag(162, 1);
        output.WriteMessage(ControlledByContractChunkGroupList1);
      }
    }

    /// <summary>
    /// Must match WriteTo byte for byte. ComputeMessageSize uses this value as the length prefix
    /// when the message is nested, so a mismatch corrupts the output.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each present field adds its tag length plus its encoded value. Absent fields add nothing,
      // and an instance with every field at its default has size 0.
      int size = 0;
      if (destroyTargetLanceSpawner1_ != null) {
        // The 1 is the one-byte tag 10. ComputeMessageSize counts the length prefix and the nested
        // body together.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DestroyTargetLanceSpawner1);
      }
      if (destroyXUnitsObjective1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DestroyXUnitsObjective1);
      }
      if (Version1 != 0) {
        // For example, with Version1 = 300: one tag byte plus a two-byte varint adds 3.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Version1);
      }
      if (LastVersionApplied1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LastVersionApplied1);
      }
      if (EncounterObjectGuid1.Length != 0) {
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
        // One tag byte plus one byte for the true value.
        size += 1 + 1;
      }
      if (SubscribedToMessages1 != false) {
        size += 1 + 1;
      }
      if (SavedMessageMemory1 != false) {
        // Fields 16 to 18 need two tag bytes, so each true flag adds 3.
        size += 2 + 1;
      }
      if (BuiltItemRegistry1 != false) {
        size += 2 + 1;
      }
      if (DidSerializeStartingStatus1 != false) {
        size += 2 + 1;
      }
      if (serializedStartingStatus1_ != null) {
        // Two tag bytes for field 19, plus the nested message's length prefix and body.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SerializedStartingStatus1);
      }
      if (controlledByContractChunkGroupList1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ControlledByContractChunkGroupList1);
      }
      // For example, an instance with only Version1 = 300 and SubscribedToSignals1 = true gives 3
      // + 2 = 5.
      return size;
    }

    /// <summary>
    /// Merges another instance into this one using protobuf merge rules. Scalars are replaced only
    /// when the other value is not the default, and nested messages are merged field by field, not
    /// replaced.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(DestroyXUnitsChunkGameLogicDataContract other) {
      // Merging from null does nothing and does not throw.
      if (other == null) {
        return;
      }
      // If this side has no message yet, an empty one is created and the other's content is merged
      // into it. This copies the data, so later changes to other do not show through.
      if (other.destroyTargetLanceSpawner1_ != null) {
        if (destroyTargetLanceSpawner1_ == null) {
          destroyTargetLanceSpawner1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        DestroyTargetLanceSpawner1.MergeFrom(other.DestroyTargetLanceSpawner1);
      }
      if (other.destroyXUnitsObjective1_ != null) {
        if (destroyXUnitsObjective1_ == null) {
          destroyXUnitsObjective1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        DestroyXUnitsObjective1.MergeFrom(other.DestroyXUnitsObjective1);
      }
      // A 0 in other cannot clear an existing Version1. For example, merging Version1 = 0 into
      // Version1 = 5 leaves 5.
      if (other.Version1 != 0) {
        Version1 = other.Version1;
      }
      if (other.LastVersionApplied1 != 0) {
        LastVersionApplied1 = other.LastVersionApplied1;
      }
      // A non-empty string replaces the current one. An empty one leaves the current value as it
      // is.
      if (other.EncounterObjectGuid1.Length != 0) {
        EncounterObjectGuid1 = other.EncounterObjectGuid1;
      }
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
      // The ByteString reference is taken over as it is, which is possible because it is
      // immutable.
      if (other.MachineBytes1.Length != 0) {
        MachineBytes1 = other.MachineBytes1;
      }
      if (other.messageMemory1_ != null) {
        if (messageMemory1_ == null) {
          messageMemory1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        MessageMemory1.MergeFrom(other.MessageMemory1);
      }
      // A false flag in other never resets a true flag here, so a merge can set flags but cannot
      // clear them.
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
      // EnumMember is merged like the other nested fields, with an instance created first if none
      // exists.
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

    /// <summary>
    /// Reads tags until the input is exhausted and routes each tag to its field. The same field
    /// number with a different wire type gives a different tag, which falls to the default case.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current nested message's length limit,
      // and that ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Unknown tags are skipped with SkipLastField and are not kept, so writing this instance
          // again drops them.
          default:
            input.SkipLastField();
            break;
          // When field 1 appears more than once, each occurrence is merged into the same instance,
          // as the protobuf rules require, instead of replacing it.
          case 10: {
            if (destroyTargetLanceSpawner1_ == null) {
              destroyTargetLanceSpawner1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            // ReadMessage reads the length prefix and limits parsing to that many bytes, then
            // merges them into the existing instance.
            input.ReadMessage(destroyTargetLanceSpawner1_);
            break;
          }
          case 18: {
            if (destroyXUnitsObjective1_ == null) {
              destroyXUnitsObjective1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(destroyXUnitsObjective1_);
            break;
          }
          // Scalars follow last-one-wins: if field 3 appears twice, the second value stays.
          case 24: {
            Version1 = input.ReadInt32();
            break;
          }
          case 32: {
            LastVersionApplied1 = input.ReadInt32();
            break;
          }
          // Goes through the property setter. ReadString never returns null, so the null check
          // always passes.
          case 42: {
            EncounterObjectGuid1 = input.ReadString();
            break;
          }
          case 50: {
            if (encounterTags1_ == null) {
              encounterTags1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(encounterTags1_);
            break;
          }
          case 58: {
            if (childEncounterObjectGameLogicList1_ == null) {
              childEncounterObjectGameLogicList1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(childEncounterObjectGameLogicList1_);
            break;
          }
          case 66: {
            if (position1_ == null) {
              position1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(position1_);
            break;
          }
          case 74: {
            if (localPosition1_ == null) {
              localPosition1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(localPosition1_);
            break;
          }
          case 82: {
            if (rotation1_ == null) {
              rotation1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(rotation1_);
            break;
          }
          case 90: {
            EncounterObjectName1 = input.ReadString();
            break;
          }
          case 98: {
            // The blob is replaced in full. Unlike nested messages, repeated byte fields are not
            // concatenated.
            MachineBytes1 = input.ReadBytes();
            break;
          }
          case 106: {
            if (messageMemory1_ == null) {
              messageMemory1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(messageMemory1_);
            break;
          }
          case 112: {
            SubscribedToSignals1 = input.ReadBool();
            break;
          }
          case 120: {
            SubscribedToMessages1 = input.ReadBool();
            break;
          }
          // Tag 128 is field 16 with wire type 0. ReadTag has already decoded the two bytes 128, 1
          // back into the single value 128.
          case 128: {
            SavedMessageMemory1 = input.ReadBool();
            break;
          }
          case 136: {
            BuiltItemRegistry1 = input.ReadBool();
            break;
          }
          case 144: {
            DidSerializeStartingStatus1 = input.ReadBool();
            break;
          }
          // Tag 154 is field 19 with wire type 2, decoded from its two-byte varint. The EnumMember
          // is created on first sight and reused for any later occurrences.
          case 154: {
            if (serializedStartingStatus1_ == null) {
              serializedStartingStatus1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(serializedStartingStatus1_);
            break;
          }
          case 162: {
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

  #endregion

}
