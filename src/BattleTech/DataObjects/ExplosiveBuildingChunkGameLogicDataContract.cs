/*
 * Holds the saved state of one game-logic object as a Protocol Buffers message with eighteen
 * numbered fields: ints, bools, strings, a byte blob and nested message objects. The properties
 * hold the values. WriteTo and CalculateSize turn them into wire format and leave out every field
 * still at its default. MergeFrom(CodedInputStream) reads that format back, and MergeFrom(other)
 * and the copy constructor combine or copy instances. Nested message fields stay null until set,
 * read or merged, and null means "absent" throughout. Equals and GetHashCode compare field by
 * field, so two instances that serialize alike compare equal.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {
  /// <summary>
  /// Sealed message type implementing IMessage&lt;T&gt;, so the protobuf runtime can parse, write,
  /// merge and format it through the interface members below.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class ExplosiveBuildingChunkGameLogicDataContract : pb::IMessage<ExplosiveBuildingChunkGameLogicDataContract> {
    /// <summary>
    /// Shared parser whose factory hands out a fresh empty instance; the runtime then fills that
    /// instance through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<ExplosiveBuildingChunkGameLogicDataContract> _parser = new pb::MessageParser<ExplosiveBuildingChunkGameLogicDataContract>(() => new ExplosiveBuildingChunkGameLogicDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ExplosiveBuildingChunkGameLogicDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the descriptor up by position 662 in the reflection class's message list. The index
      // has to match this message's place in that list, or reflection and JSON formatting would
      // describe a different message type.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[662]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ExplosiveBuildingChunkGameLogicDataContract() {
    }

    /// <summary>
    /// Copy constructor. Ints and bools are copied by value. Strings and ByteString are immutable,
    /// so sharing the reference is enough.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ExplosiveBuildingChunkGameLogicDataContract(ExplosiveBuildingChunkGameLogicDataContract other) : this() {
      version1_ = other.version1_;
      lastVersionApplied1_ = other.lastVersionApplied1_;
      // Nested messages are deep-copied with Clone, so editing the copy's nested objects never
      // reaches the source. A null field stays null, so an absent field stays absent.
      MessageMemory1 = other.messageMemory1_ != null ? other.MessageMemory1.Clone() : null;
      encounterObjectGuid1_ = other.encounterObjectGuid1_;
      subscribedToSignals1_ = other.subscribedToSignals1_;
      subscribedToMessages1_ = other.subscribedToMessages1_;
      EncounterTags1 = other.encounterTags1_ != null ? other.EncounterTags1.Clone() : null;
      didSerializeStartingStatus1_ = other.didSerializeStartingStatus1_;
      SerializedStartingStatus1 = other.serializedStartingStatus1_ != null ? other.SerializedStartingStatus1.Clone() : null;
      savedMessageMemory1_ = other.savedMessageMemory1_;
      machineBytes1_ = other.machineBytes1_;
      ChildEncounterObjectGameLogicList1 = other.childEncounterObjectGameLogicList1_ != null ? other.ChildEncounterObjectGameLogicList1.Clone() : null;
      Position1 = other.position1_ != null ? other.Position1.Clone() : null;
      LocalPosition1 = other.localPosition1_ != null ? other.LocalPosition1.Clone() : null;
      Rotation1 = other.rotation1_ != null ? other.Rotation1.Clone() : null;
      encounterObjectName1_ = other.encounterObjectName1_;
      builtItemRegistry1_ = other.builtItemRegistry1_;
      ControlledByContractChunkGroupList1 = other.controlledByContractChunkGroupList1_ != null ? other.ControlledByContractChunkGroupList1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ExplosiveBuildingChunkGameLogicDataContract Clone() {
      // Returns a deep copy by way of the copy constructor above.
      return new ExplosiveBuildingChunkGameLogicDataContract(this);
    }

    /// <summary>Field number for the "version_1" field.</summary>
    public const int Version1FieldNumber = 1;
    /// <summary>
    /// Field 1; the value 0 counts as unset and is never written to the wire.
    /// </summary>
    private int version1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Version1 {
      get { return version1_; }
      set {
        version1_ = value;
      }
    }

    /// <summary>Field number for the "last_version_applied_1" field.</summary>
    public const int LastVersionApplied1FieldNumber = 2;
    private int lastVersionApplied1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int LastVersionApplied1 {
      get { return lastVersionApplied1_; }
      set {
        lastVersionApplied1_ = value;
      }
    }

    /// <summary>Field number for the "message_memory_1" field.</summary>
    public const int MessageMemory1FieldNumber = 3;
    /// <summary>
    /// Field 3. Null means the field is absent. The setter accepts null, which drops the field from
    /// output and from hashing.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass messageMemory1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass MessageMemory1 {
      get { return messageMemory1_; }
      set {
        messageMemory1_ = value;
      }
    }

    /// <summary>Field number for the "encounter_object_guid_1" field.</summary>
    public const int EncounterObjectGuid1FieldNumber = 4;
    /// <summary>
    /// Starts as "" rather than null, and the setter rejects null through CheckNotNull. WriteTo,
    /// CalculateSize and GetHashCode call Length on this string without a null check, which is why
    /// the non-null rule matters.
    /// </summary>
    private string encounterObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterObjectGuid1 {
      get { return encounterObjectGuid1_; }
      set {
        encounterObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "subscribed_to_signals_1" field.</summary>
    public const int SubscribedToSignals1FieldNumber = 5;
    private bool subscribedToSignals1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SubscribedToSignals1 {
      get { return subscribedToSignals1_; }
      set {
        subscribedToSignals1_ = value;
      }
    }

    /// <summary>Field number for the "subscribed_to_messages_1" field.</summary>
    public const int SubscribedToMessages1FieldNumber = 6;
    private bool subscribedToMessages1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SubscribedToMessages1 {
      get { return subscribedToMessages1_; }
      set {
        subscribedToMessages1_ = value;
      }
    }

    /// <summary>Field number for the "encounter_tags_1" field.</summary>
    public const int EncounterTags1FieldNumber = 7;
    /// <summary>
    /// Field 7, a nested message with the same null-means-absent rule as field 3.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass encounterTags1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass EncounterTags1 {
      get { return encounterTags1_; }
      set {
        encounterTags1_ = value;
      }
    }

    /// <summary>Field number for the "did_serialize_starting_status_1" field.</summary>
    public const int DidSerializeStartingStatus1FieldNumber = 8;
    /// <summary>
    /// Field 8; false is the default and is never written.
    /// </summary>
    private bool didSerializeStartingStatus1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DidSerializeStartingStatus1 {
      get { return didSerializeStartingStatus1_; }
      set {
        didSerializeStartingStatus1_ = value;
      }
    }

    /// <summary>Field number for the "serialized_starting_status_1" field.</summary>
    public const int SerializedStartingStatus1FieldNumber = 9;
    /// <summary>
    /// Field 9 holds an EnumMember message instead of a plain enum, so it is written
    /// length-delimited with tag 74 like the other nested messages.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember serializedStartingStatus1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember SerializedStartingStatus1 {
      get { return serializedStartingStatus1_; }
      set {
        serializedStartingStatus1_ = value;
      }
    }

    /// <summary>Field number for the "saved_message_memory_1" field.</summary>
    public const int SavedMessageMemory1FieldNumber = 10;
    private bool savedMessageMemory1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SavedMessageMemory1 {
      get { return savedMessageMemory1_; }
      set {
        savedMessageMemory1_ = value;
      }
    }

    /// <summary>Field number for the "machine_bytes_1" field.</summary>
    public const int MachineBytes1FieldNumber = 11;
    /// <summary>
    /// Starts as ByteString.Empty and rejects null for the same reason as the string fields: Length
    /// is read unguarded wherever the field is serialized or hashed.
    /// </summary>
    private pb::ByteString machineBytes1_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString MachineBytes1 {
      get { return machineBytes1_; }
      set {
        machineBytes1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "child_encounter_object_game_logic_list_1" field.</summary>
    public const int ChildEncounterObjectGameLogicList1FieldNumber = 12;
    /// <summary>
    /// Field 12, a FlattenedArray message; null means absent.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray childEncounterObjectGameLogicList1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray ChildEncounterObjectGameLogicList1 {
      get { return childEncounterObjectGameLogicList1_; }
      set {
        childEncounterObjectGameLogicList1_ = value;
      }
    }

    /// <summary>Field number for the "position_1" field.</summary>
    public const int Position1FieldNumber = 13;
    private global::BattleTech.DataObjects.NestedClass position1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Position1 {
      get { return position1_; }
      set {
        position1_ = value;
      }
    }

    /// <summary>Field number for the "local_position_1" field.</summary>
    public const int LocalPosition1FieldNumber = 14;
    private global::BattleTech.DataObjects.NestedClass localPosition1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass LocalPosition1 {
      get { return localPosition1_; }
      set {
        localPosition1_ = value;
      }
    }

    /// <summary>Field number for the "rotation_1" field.</summary>
    public const int Rotation1FieldNumber = 15;
    private global::BattleTech.DataObjects.NestedClass rotation1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Rotation1 {
      get { return rotation1_; }
      set {
        rotation1_ = value;
      }
    }

    /// <summary>Field number for the "encounter_object_name_1" field.</summary>
    public const int EncounterObjectName1FieldNumber = 16;
    /// <summary>
    /// Field 16 is the first field whose tag needs two bytes on the wire, which changes the tag
    /// cost in CalculateSize from 1 to 2.
    /// </summary>
    private string encounterObjectName1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterObjectName1 {
      get { return encounterObjectName1_; }
      set {
        encounterObjectName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "built_item_registry_1" field.</summary>
    public const int BuiltItemRegistry1FieldNumber = 17;
    /// <summary>
    /// Field 17, a bool with a two-byte tag.
    /// </summary>
    private bool builtItemRegistry1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool BuiltItemRegistry1 {
      get { return builtItemRegistry1_; }
      set {
        builtItemRegistry1_ = value;
      }
    }

    /// <summary>Field number for the "controlled_by_contract_chunk_group_list_1" field.</summary>
    public const int ControlledByContractChunkGroupList1FieldNumber = 18;
    /// <summary>
    /// Field 18, the highest field number, also with a two-byte tag.
    /// </summary>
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
      // The "as" cast yields null for any other type, and the typed overload then returns false.
      return Equals(other as ExplosiveBuildingChunkGameLogicDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ExplosiveBuildingChunkGameLogicDataContract other) {
      // A null argument is never equal, which keeps x.Equals(null) false.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Same instance is equal without comparing any fields.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Version1 != other.Version1) return false;
      if (LastVersionApplied1 != other.LastVersionApplied1) return false;
      // object.Equals treats two nulls as equal and a single null as unequal; otherwise it defers
      // to the nested message's own Equals. An unset field therefore differs from a field set to
      // an empty message, just as WriteTo writes the second and not the first.
      if (!object.Equals(MessageMemory1, other.MessageMemory1)) return false;
      // String inequality here compares contents ordinally, not references.
      if (EncounterObjectGuid1 != other.EncounterObjectGuid1) return false;
      if (SubscribedToSignals1 != other.SubscribedToSignals1) return false;
      if (SubscribedToMessages1 != other.SubscribedToMessages1) return false;
      if (!object.Equals(EncounterTags1, other.EncounterTags1)) return false;
      if (DidSerializeStartingStatus1 != other.DidSerializeStartingStatus1) return false;
      if (!object.Equals(SerializedStartingStatus1, other.SerializedStartingStatus1)) return false;
      if (SavedMessageMemory1 != other.SavedMessageMemory1) return false;
      // ByteString overloads != to compare byte contents, so two separate blobs with the same
      // bytes are equal.
      if (MachineBytes1 != other.MachineBytes1) return false;
      if (!object.Equals(ChildEncounterObjectGameLogicList1, other.ChildEncounterObjectGameLogicList1)) return false;
      if (!object.Equals(Position1, other.Position1)) return false;
      if (!object.Equals(LocalPosition1, other.LocalPosition1)) return false;
      if (!object.Equals(Rotation1, other.Rotation1)) return false;
      if (EncounterObjectName1 != other.EncounterObjectName1) return false;
      if (BuiltItemRegistry1 != other.BuiltItemRegistry1) return false;
      if (!object.Equals(ControlledByContractChunkGroupList1, other.ControlledByContractChunkGroupList1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field, so default fields add nothing
      // and equal instances always hash alike. Because XOR cancels, different states can still
      // collide: Version1 = 5 with LastVersionApplied1 = 5 gives 1 ^ 5 ^ 5 = 1, the same as an
      // empty message.
      int hash = 1;
      if (Version1 != 0) hash ^= Version1.GetHashCode();
      if (LastVersionApplied1 != 0) hash ^= LastVersionApplied1.GetHashCode();
      // Tests the backing field, not the property, to decide presence; the property is read only
      // once the field is known to be non-null.
      if (messageMemory1_ != null) hash ^= MessageMemory1.GetHashCode();
      if (EncounterObjectGuid1.Length != 0) hash ^= EncounterObjectGuid1.GetHashCode();
      if (SubscribedToSignals1 != false) hash ^= SubscribedToSignals1.GetHashCode();
      if (SubscribedToMessages1 != false) hash ^= SubscribedToMessages1.GetHashCode();
      if (encounterTags1_ != null) hash ^= EncounterTags1.GetHashCode();
      if (DidSerializeStartingStatus1 != false) hash ^= DidSerializeStartingStatus1.GetHashCode();
      if (serializedStartingStatus1_ != null) hash ^= SerializedStartingStatus1.GetHashCode();
      if (SavedMessageMemory1 != false) hash ^= SavedMessageMemory1.GetHashCode();
      if (MachineBytes1.Length != 0) hash ^= MachineBytes1.GetHashCode();
      if (childEncounterObjectGameLogicList1_ != null) hash ^= ChildEncounterObjectGameLogicList1.GetHashCode();
      if (position1_ != null) hash ^= Position1.GetHashCode();
      if (localPosition1_ != null) hash ^= LocalPosition1.GetHashCode();
      if (rotation1_ != null) hash ^= Rotation1.GetHashCode();
      if (EncounterObjectName1.Length != 0) hash ^= EncounterObjectName1.GetHashCode();
      if (BuiltItemRegistry1 != false) hash ^= BuiltItemRegistry1.GetHashCode();
      if (controlledByContractChunkGroupList1_ != null) hash ^= ControlledByContractChunkGroupList1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Formats the message as JSON for debugging, built through the type's descriptor.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes each present field in ascending field-number order as a tag followed by its value.
    /// The tag is fieldNumber &lt;&lt; 3 | wireType: 8 is field 1 as a varint (0), and 26 is field
    /// 3 as length-delimited (2). Defaults (0, false, "", empty bytes, null) are skipped, so a
    /// reader leaves them at their defaults.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Version1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Version1);
      }
      if (LastVersionApplied1 != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(LastVersionApplied1);
      }
      if (messageMemory1_ != null) {
        output.WriteRawTag(26);
        // WriteMessage writes the nested message's length first and then its bytes, so the reader
        // knows where it ends.
        output.WriteMessage(MessageMemory1);
      }
      if (EncounterObjectGuid1.Length != 0) {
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
      if (DidSerializeStartingStatus1 != false) {
        output.WriteRawTag(64);
        output.WriteBool(DidSerializeStartingStatus1);
      }
      if (serializedStartingStatus1_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(SerializedStartingStatus1);
      }
      if (SavedMessageMemory1 != false) {
        output.WriteRawTag(80);
        output.WriteBool(SavedMessageMemory1);
      }
      if (MachineBytes1.Length != 0) {
        // 90 = 11 << 3 | 2: byte blobs are length-delimited like strings and messages.
        output.WriteRawTag(90);
        output.WriteBytes(MachineBytes1);
      }
      if (childEncounterObjectGameLogicList1_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(ChildEncounterObjectGameLogicList1);
      }
      if (position1_ != null) {
        output.WriteRawTag(106);
        output.WriteMessage(Position1);
      }
      if (localPosition1_ != null) {
        output.WriteRawTag(114);
        output.WriteMessage(LocalPosition1);
      }
      if (rotation1_ != null) {
        output.WriteRawTag(122);
        output.WriteMessage(Rotation1);
      }
      if (EncounterObjectName1.Length != 0) {
        // The two bytes are the varint form of tag 130 = 16 << 3 | 2. Since 130 > 127, the low
        // seven bits (2) go out with the continuation bit set, giving 130, and the remaining bits
        // give 1.
        output.WriteRawTag(130, 1);
        output.WriteString(EncounterObjectName1);
      }
      if (BuiltItemRegistry1 != false) {
        // Tag 136 = 17 << 3 | 0, a varint bool, which needs the same two-byte varint form (136,
        // 1).
        output.WriteRawTag(136, 1);
        output.WriteBool(BuiltItemRegistry1);
      }
      if (controlledByContractChunkGroupList1_ != null) {
        // Tag 146 = 18 << 3 | 2, written as the two varint bytes 146 and 1.
        output.WriteRawTag(146, 1);
        output.WriteMessage(ControlledByContractChunkGroupList1);
      }
    }

    /// <summary>
    /// Must mirror WriteTo exactly: the same presence tests and the same tag widths, 1 byte for
    /// fields 1 to 15 and 2 bytes for fields 16 to 18. Nested messages call this to size their
    /// length prefix, so any mismatch corrupts the output.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Version1 != 0) {
        // One tag byte plus the varint length of the value. For Version1 = 300 that is 1 + 2 = 3
        // bytes. A negative int32 takes 10 varint bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Version1);
      }
      if (LastVersionApplied1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LastVersionApplied1);
      }
      if (messageMemory1_ != null) {
        // ComputeMessageSize covers the length prefix as well as the nested message's own bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MessageMemory1);
      }
      if (EncounterObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectGuid1);
      }
      if (SubscribedToSignals1 != false) {
        // A true bool always encodes as the single varint byte 1, plus one tag byte.
        size += 1 + 1;
      }
      if (SubscribedToMessages1 != false) {
        size += 1 + 1;
      }
      if (encounterTags1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(EncounterTags1);
      }
      if (DidSerializeStartingStatus1 != false) {
        size += 1 + 1;
      }
      if (serializedStartingStatus1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SerializedStartingStatus1);
      }
      if (SavedMessageMemory1 != false) {
        size += 1 + 1;
      }
      if (MachineBytes1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(MachineBytes1);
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
        // Two tag bytes for field 16, then the string's length prefix and its UTF-8 bytes.
        size += 2 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectName1);
      }
      if (BuiltItemRegistry1 != false) {
        // Two tag bytes for field 17 plus the one-byte true value.
        size += 2 + 1;
      }
      if (controlledByContractChunkGroupList1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ControlledByContractChunkGroupList1);
      }
      return size;
    }

    /// <summary>
    /// Merges the other message into this one. A null argument does nothing. A scalar or string is
    /// copied only when it is non-default in the other message, so a merge can never reset a field:
    /// if this.Version1 is 3 and other.Version1 is 0, the result stays 3.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ExplosiveBuildingChunkGameLogicDataContract other) {
      if (other == null) {
        return;
      }
      if (other.Version1 != 0) {
        Version1 = other.Version1;
      }
      if (other.LastVersionApplied1 != 0) {
        LastVersionApplied1 = other.LastVersionApplied1;
      }
      if (other.messageMemory1_ != null) {
        // The local nested message is created empty if absent and then merged into recursively. It
        // is never replaced by reference, so this instance never shares other's nested object, and
        // fields already set locally survive unless other overrides them.
        if (messageMemory1_ == null) {
          messageMemory1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        MessageMemory1.MergeFrom(other.MessageMemory1);
      }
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
      if (other.DidSerializeStartingStatus1 != false) {
        DidSerializeStartingStatus1 = other.DidSerializeStartingStatus1;
      }
      if (other.serializedStartingStatus1_ != null) {
        if (serializedStartingStatus1_ == null) {
          serializedStartingStatus1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        SerializedStartingStatus1.MergeFrom(other.SerializedStartingStatus1);
      }
      if (other.SavedMessageMemory1 != false) {
        SavedMessageMemory1 = other.SavedMessageMemory1;
      }
      if (other.MachineBytes1.Length != 0) {
        // The byte blob is replaced whole, not appended to, whenever other's blob is non-empty.
        MachineBytes1 = other.MachineBytes1;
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
      if (other.BuiltItemRegistry1 != false) {
        BuiltItemRegistry1 = other.BuiltItemRegistry1;
      }
      if (other.controlledByContractChunkGroupList1_ != null) {
        if (controlledByContractChunkGroupList1_ == null) {
          controlledByContractChunkGroupList1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ControlledByContractChunkGroupList1.MergeFrom(other.ControlledByContractChunkGroupList1);
      }
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0, which marks the end of the input or of the current
    /// length limit. When a field number repeats, the last scalar value wins, while nested messages
    /// merge into the instance already here. So two field-3 records combine instead of the second
    /// replacing the first.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // A tag not listed below is skipped with SkipLastField and its data is dropped, since
            // this type keeps no store of unknown fields.
            input.SkipLastField();
            break;
          // Each case value is the full tag WriteTo emits, so 8 means field 1 with varint
          // encoding. A field sent with another wire type gets another tag number and falls to the
          // default skip.
          case 8: {
            Version1 = input.ReadInt32();
            break;
          }
          case 16: {
            LastVersionApplied1 = input.ReadInt32();
            break;
          }
          case 26: {
            // Created lazily so that ReadMessage can merge into the existing object. A parse that
            // starts on a populated instance therefore extends its nested message instead of
            // discarding it.
            if (messageMemory1_ == null) {
              messageMemory1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(messageMemory1_);
            break;
          }
          case 34: {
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
            DidSerializeStartingStatus1 = input.ReadBool();
            break;
          }
          case 74: {
            if (serializedStartingStatus1_ == null) {
              serializedStartingStatus1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(serializedStartingStatus1_);
            break;
          }
          case 80: {
            SavedMessageMemory1 = input.ReadBool();
            break;
          }
          case 90: {
            // ReadBytes goes through the property setter, so the blob is replaced and never null.
            MachineBytes1 = input.ReadBytes();
            break;
          }
          case 98: {
            if (childEncounterObjectGameLogicList1_ == null) {
              childEncounterObjectGameLogicList1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(childEncounterObjectGameLogicList1_);
            break;
          }
          case 106: {
            if (position1_ == null) {
              position1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(position1_);
            break;
          }
          case 114: {
            if (localPosition1_ == null) {
              localPosition1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(localPosition1_);
            break;
          }
          case 122: {
            if (rotation1_ == null) {
              rotation1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(rotation1_);
            break;
          }
          // ReadTag decodes the two wire bytes (130, 1) into the single value 130, so the case
          // matches the tag number, not the raw bytes.
          case 130: {
            EncounterObjectName1 = input.ReadString();
            break;
          }
          case 136: {
            // Tag 136 arrives as two wire bytes but is matched as one decoded value, like field
            // 16.
            BuiltItemRegistry1 = input.ReadBool();
            break;
          }
          case 146: {
            // Same lazy create-then-merge as the other nested fields, for the highest field
            // number, 18, with tag 146.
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
