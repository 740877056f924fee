/*
 * Holds one saved record as a protobuf message with eighteen numbered fields: two ints, six bools,
 * two strings, one byte blob, and seven nested message values of the types NestedClass, EnumMember
 * and FlattenedArray. Output goes through WriteTo, which writes fields in ascending field-number
 * order and skips default values, and CalculateSize, which must count exactly the same bytes.
 * Input arrives through the static Parser or MergeFrom(CodedInputStream), which reads tag by tag
 * and switches on the tag value. Clone, Equals and GetHashCode compare and copy field by field,
 * and MergeFrom(other) lays another instance's non-default values over this one.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// Sealed message type; the absence of each nested field is shown by a null backing field, while
  /// scalars, strings and bytes have no separate presence flag, so their default values cannot be
  /// told apart from "not set".
  /// </summary>
  public sealed class DefendLanceWithEscapeChunkGameLogicDataContract : pb::IMessage<DefendLanceWithEscapeChunkGameLogicDataContract> {
    /// <summary>
    /// One shared parser whose factory makes a fresh empty instance for each parse, so parsing
    /// never reuses or mutates an earlier result.
    /// </summary>
    private static readonly pb::MessageParser<DefendLanceWithEscapeChunkGameLogicDataContract> _parser = new pb::MessageParser<DefendLanceWithEscapeChunkGameLogicDataContract>(() => new DefendLanceWithEscapeChunkGameLogicDataContract());
    public static pb::MessageParser<DefendLanceWithEscapeChunkGameLogicDataContract> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by its position in the shared reflection file's list of
      // message types; if messages in that file are reordered, this index has to follow.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[672]; }
    }

    /// <summary>
    /// Explicit interface implementation so code that holds only an IMessage reaches the same
    /// static descriptor.
    /// </summary>
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Leaves every field at its initializer: zero, false, an empty string, empty bytes, or null
    /// for nested messages.
    /// </summary>
    public DefendLanceWithEscapeChunkGameLogicDataContract() {
    }

    /// <summary>
    /// Copy constructor used by Clone; value fields, strings and the immutable ByteString are
    /// copied by assignment, and each nested message is cloned so the copy does not share those
    /// objects with the source.
    /// </summary>
    public DefendLanceWithEscapeChunkGameLogicDataContract(DefendLanceWithEscapeChunkGameLogicDataContract other) : this() {
      version1_ = other.version1_;
      lastVersionApplied1_ = other.lastVersionApplied1_;
      // The null check runs on the backing field, so a source field that is absent stays absent in
      // the copy instead of becoming an empty instance.
      MessageMemory1 = other.messageMemory1_ != null ? other.MessageMemory1.Clone() : null;
      encounterObjectGuid1_ = other.encounterObjectGuid1_;
      subscribedToSignals1_ = other.subscribedToSignals1_;
      subscribedToMessages1_ = other.subscribedToMessages1_;
      EncounterTags1 = other.encounterTags1_ != null ? other.EncounterTags1.Clone() : null;
      didSerializeStartingStatus1_ = other.didSerializeStartingStatus1_;
      SerializedStartingStatus1 = other.serializedStartingStatus1_ != null ? other.SerializedStartingStatus1.Clone() : null;
      savedMessageMemory1_ = other.savedMessageMemory1_;
      // ByteString is immutable, so sharing the same instance between source and copy is
      // sufficient.
      machineBytes1_ = other.machineBytes1_;
      ChildEncounterObjectGameLogicList1 = other.childEncounterObjectGameLogicList1_ != null ? other.ChildEncounterObjectGameLogicList1.Clone() : null;
      Position1 = other.position1_ != null ? other.Position1.Clone() : null;
      LocalPosition1 = other.localPosition1_ != null ? other.LocalPosition1.Clone() : null;
      Rotation1 = other.rotation1_ != null ? other.Rotation1.Clone() : null;
      encounterObjectName1_ = other.encounterObjectName1_;
      builtItemRegistry1_ = other.builtItemRegistry1_;
      ControlledByContractChunkGroupList1 = other.controlledByContractChunkGroupList1_ != null ? other.ControlledByContractChunkGroupList1.Clone() : null;
    }

    /// <summary>
    /// Returns a new instance built by the copy constructor; changes to nested messages in the
    /// clone do not reach the original.
    /// </summary>
    public DefendLanceWithEscapeChunkGameLogicDataContract Clone() {
      return new DefendLanceWithEscapeChunkGameLogicDataContract(this);
    }

    /// <summary>Field number for the "Version1" field.</summary>
    public const int Version1FieldNumber = 1;
    /// <summary>
    /// Field 1, a varint; zero counts as unset, so it is neither written nor merged.
    /// </summary>
    private int version1_;
    public int Version1 {
      get { return version1_; }
      set {
        version1_ = value;
      }
    }

    /// <summary>Field number for the "LastVersionApplied1" field.</summary>
    public const int LastVersionApplied1FieldNumber = 2;
    private int lastVersionApplied1_;
    public int LastVersionApplied1 {
      get { return lastVersionApplied1_; }
      set {
        lastVersionApplied1_ = value;
      }
    }

    /// <summary>Field number for the "MessageMemory1" field.</summary>
    public const int MessageMemory1FieldNumber = 3;
    /// <summary>
    /// Field 3; null means absent. The setter accepts null, which clears the field so that WriteTo
    /// omits it.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass messageMemory1_;
    public global::BattleTech.DataObjects.NestedClass MessageMemory1 {
      get { return messageMemory1_; }
      set {
        messageMemory1_ = value;
      }
    }

    /// <summary>Field number for the "EncounterObjectGuid1" field.</summary>
    public const int EncounterObjectGuid1FieldNumber = 4;
    /// <summary>
    /// Starts as an empty string rather than null so that the Length checks in GetHashCode,
    /// WriteTo, CalculateSize and MergeFrom never have to handle null.
    /// </summary>
    private string encounterObjectGuid1_ = "";
    public string EncounterObjectGuid1 {
      get { return encounterObjectGuid1_; }
      set {
        // CheckNotNull rejects null, so the string invariant above holds after every assignment,
        // including assignments from MergeFrom.
        encounterObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "SubscribedToSignals1" field.</summary>
    public const int SubscribedToSignals1FieldNumber = 5;
    private bool subscribedToSignals1_;
    public bool SubscribedToSignals1 {
      get { return subscribedToSignals1_; }
      set {
        subscribedToSignals1_ = value;
      }
    }

    /// <summary>Field number for the "SubscribedToMessages1" field.</summary>
    public const int SubscribedToMessages1FieldNumber = 6;
    private bool subscribedToMessages1_;
    public bool SubscribedToMessages1 {
      get { return subscribedToMessages1_; }
      set {
        subscribedToMessages1_ = value;
      }
    }

    /// <summary>Field number for the "EncounterTags1" field.</summary>
    public const int EncounterTags1FieldNumber = 7;
    private global::BattleTech.DataObjects.NestedClass encounterTags1_;
    public global::BattleTech.DataObjects.NestedClass EncounterTags1 {
      get { return encounterTags1_; }
      set {
        encounterTags1_ = value;
      }
    }

    /// <summary>Field number for the "DidSerializeStartingStatus1" field.</summary>
    public const int DidSerializeStartingStatus1FieldNumber = 8;
    private bool didSerializeStartingStatus1_;
    public bool DidSerializeStartingStatus1 {
      get { return didSerializeStartingStatus1_; }
      set {
        didSerializeStartingStatus1_ = value;
      }
    }

    /// <summary>Field number for the "SerializedStartingStatus1" field.</summary>
    public const int SerializedStartingStatus1FieldNumber = 9;
    /// <summary>
    /// Field 9 holds an EnumMember message, not a plain enum value, so it is written
    /// length-delimited under tag 74 and merged like the other nested fields.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember serializedStartingStatus1_;
    public global::BattleTech.DataObjects.EnumMember SerializedStartingStatus1 {
      get { return serializedStartingStatus1_; }
      set {
        serializedStartingStatus1_ = value;
      }
    }

    /// <summary>Field number for the "SavedMessageMemory1" field.</summary>
    public const int SavedMessageMemory1FieldNumber = 10;
    private bool savedMessageMemory1_;
    public bool SavedMessageMemory1 {
      get { return savedMessageMemory1_; }
      set {
        savedMessageMemory1_ = value;
      }
    }

    /// <summary>Field number for the "MachineBytes1" field.</summary>
    public const int MachineBytes1FieldNumber = 11;
    /// <summary>
    /// Starts as ByteString.Empty, and the setter rejects null, so MachineBytes1.Length can always
    /// be read safely.
    /// </summary>
    private pb::ByteString machineBytes1_ = pb::ByteString.Empty;
    public pb::ByteString MachineBytes1 {
      get { return machineBytes1_; }
      set {
        machineBytes1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ChildEncounterObjectGameLogicList1" field.</summary>
    public const int ChildEncounterObjectGameLogicList1FieldNumber = 12;
    /// <summary>
    /// Field 12, a nested FlattenedArray; it is treated like the other nested fields: cloned,
    /// merged recursively, and written only when non-null.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray childEncounterObjectGameLogicList1_;
    public global::BattleTech.DataObjects.FlattenedArray ChildEncounterObjectGameLogicList1 {
      get { return childEncounterObjectGameLogicList1_; }
      set {
        childEncounterObjectGameLogicList1_ = value;
      }
    }

    /// <summary>Field number for the "Position1" field.</summary>
    public const int Position1FieldNumber = 13;
    private global::BattleTech.DataObjects.NestedClass position1_;
    public global::BattleTech.DataObjects.NestedClass Position1 {
      get { return position1_; }
      set {
        position1_ = value;
      }
    }

    /// <summary>Field number for the "LocalPosition1" field.</summary>
    public const int LocalPosition1FieldNumber = 14;
    private global::BattleTech.DataObjects.NestedClass localPosition1_;
    public global::BattleTech.DataObjects.NestedClass LocalPosition1 {
      get { return localPosition1_; }
      set {
        localPosition1_ = value;
      }
    }

    /// <summary>Field number for the "Rotation1" field.</summary>
    public const int Rotation1FieldNumber = 15;
    private global::BattleTech.DataObjects.NestedClass rotation1_;
    public global::BattleTech.DataObjects.NestedClass Rotation1 {
      get { return rotation1_; }
      set {
        rotation1_ = value;
      }
    }

    /// <summary>Field number for the "EncounterObjectName1" field.</summary>
    public const int EncounterObjectName1FieldNumber = 16;
    /// <summary>
    /// Field 16 is the first field whose tag no longer fits in one byte, which is why it is written
    /// with two tag bytes further below.
    /// </summary>
    private string encounterObjectName1_ = "";
    public string EncounterObjectName1 {
      get { return encounterObjectName1_; }
      set {
        encounterObjectName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "BuiltItemRegistry1" field.</summary>
    public const int BuiltItemRegistry1FieldNumber = 17;
    private bool builtItemRegistry1_;
    public bool BuiltItemRegistry1 {
      get { return builtItemRegistry1_; }
      set {
        builtItemRegistry1_ = value;
      }
    }

    /// <summary>Field number for the "ControlledByContractChunkGroupList1" field.</summary>
    public const int ControlledByContractChunkGroupList1FieldNumber = 18;
    /// <summary>
    /// Field 18, the highest field number here; its tag also takes two bytes.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray controlledByContractChunkGroupList1_;
    public global::BattleTech.DataObjects.FlattenedArray ControlledByContractChunkGroupList1 {
      get { return controlledByContractChunkGroupList1_; }
      set {
        controlledByContractChunkGroupList1_ = value;
      }
    }

    /// <summary>
    /// Any object that is not this type, or is null, yields null from the cast, and the typed
    /// overload then returns false.
    /// </summary>
    public override bool Equals(object other) {
      return Equals(other as DefendLanceWithEscapeChunkGameLogicDataContract);
    }

    /// <summary>
    /// Compares value by value in field-number order and stops at the first difference; the
    /// reference check is only a shortcut.
    /// </summary>
    public bool Equals(DefendLanceWithEscapeChunkGameLogicDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Version1 != other.Version1) return false;
      if (LastVersionApplied1 != other.LastVersionApplied1) return false;
      // object.Equals counts two nulls as equal and a null against a non-null as unequal, then
      // defers to the nested type's own Equals.
      if (!object.Equals(MessageMemory1, other.MessageMemory1)) return false;
      // C# string != compares contents, not references.
      if (EncounterObjectGuid1 != other.EncounterObjectGuid1) return false;
      if (SubscribedToSignals1 != other.SubscribedToSignals1) return false;
      if (SubscribedToMessages1 != other.SubscribedToMessages1) return false;
      if (!object.Equals(EncounterTags1, other.EncounterTags1)) return false;
      if (DidSerializeStartingStatus1 != other.DidSerializeStartingStatus1) return false;
      if (!object.Equals(SerializedStartingStatus1, other.SerializedStartingStatus1)) return false;
      if (SavedMessageMemory1 != other.SavedMessageMemory1) return false;
      // ByteString overloads != to compare byte contents, so two separate buffers holding the same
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

    /// <summary>
    /// Starts at 1 and XORs in the hash of each field that holds a non-default value; default
    /// fields leave the hash unchanged, so values that Equals treats as equal always hash the same.
    /// </summary>
    public override int GetHashCode() {
      int hash = 1;
      if (Version1 != 0) hash ^= Version1.GetHashCode();
      if (LastVersionApplied1 != 0) hash ^= LastVersionApplied1.GetHashCode();
      // Tests the backing field for null first, so an absent nested message adds nothing, while a
      // present but empty one does add its hash.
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

    /// <summary>
    /// Produces JSON through the library's diagnostic formatter; this is meant for logs and
    /// debugging, not as a stable storage format.
    /// </summary>
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Each tag is (field number &lt;&lt; 3) | wire type, with type 0 for varint and 2 for
    /// length-delimited. For example, field 1 as a varint gives 8, field 3 length-delimited gives
    /// 3*8+2 = 26, and field 5 as a bool gives 40.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      // Default scalars are skipped entirely, so a reader gets zero back only because the field is
      // missing from the stream.
      if (Version1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Version1);
      }
      if (LastVersionApplied1 != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(LastVersionApplied1);
      }
      // A nested message that is present but empty is still written, as its tag followed by length
      // 0, so a round trip keeps it non-null.
      if (messageMemory1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(MessageMemory1);
      }
      // Empty strings are omitted, in the same way as zero numbers.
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
        // Field 16 length-delimited gives 16*8+2 = 130, which is above 127 and so becomes a
        // two-byte varint: the low seven bits (2) with the continuation bit set make 130, followed
        // by 1.
        output.WriteRawTag(130, 1);
        output.WriteString(EncounterObjectName1);
      }
      if (BuiltItemRegistry1 != false) {
        // Field 17 as a varint gives 17*8 = 136, which is encoded as bytes 136, 1 in the same way.
        output.WriteRawTag(136, 1);
        output.WriteBool(BuiltItemRegistry1);
      }
      if (controlledByContractChunkGroupList1_ != null) {
        // Field 18 length-delimited gives 18*8+2 = 146, encoded as bytes 146, 1.
        output.WriteRawTag(146, 1);
        output.WriteMessage(ControlledByContractChunkGroupList1);
      }
    }

    /// <summary>
    /// Must count exactly the bytes WriteTo emits, using the same conditions and the same tag
    /// widths; a parent message uses this value as the length prefix when it embeds this one.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (Version1 != 0) {
        // One tag byte plus the varint length of the value; a negative int32 takes ten bytes
        // because it is sign-extended to 64 bits.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Version1);
      }
      if (LastVersionApplied1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LastVersionApplied1);
      }
      if (messageMemory1_ != null) {
        // ComputeMessageSize includes the length prefix as well as the nested message's own size.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MessageMemory1);
      }
      if (EncounterObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectGuid1);
      }
      if (SubscribedToSignals1 != false) {
        // One tag byte plus one byte for a true bool.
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
        // Two tag bytes from field 16 upward, matching the two-byte tags written in WriteTo.
        size += 2 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectName1);
      }
      if (BuiltItemRegistry1 != false) {
        // Two tag bytes plus the one-byte bool value.
        size += 2 + 1;
      }
      if (controlledByContractChunkGroupList1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ControlledByContractChunkGroupList1);
      }
      return size;
    }

    /// <summary>
    /// Lays other's values over this one: non-default scalars, strings and bytes overwrite, nested
    /// messages merge field by field, and default values in other change nothing. As a result, a
    /// merge can never reset a field back to zero, false or empty.
    /// </summary>
    public void MergeFrom(DefendLanceWithEscapeChunkGameLogicDataContract other) {
      // A null source is ignored rather than raising an error.
      if (other == null) {
        return;
      }
      // For example, if this holds Version1 = 5 and other holds 0, the value stays 5; if other
      // holds 7, it becomes 7.
      if (other.Version1 != 0) {
        Version1 = other.Version1;
      }
      if (other.LastVersionApplied1 != 0) {
        LastVersionApplied1 = other.LastVersionApplied1;
      }
      // If this side has no nested instance, an empty one is created first, so other's nested
      // object is merged into this one's own instance and is not shared.
      if (other.messageMemory1_ != null) {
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
      // ByteString is immutable, so assigning the same instance to this message is enough.
      if (other.MachineBytes1.Length != 0) {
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
    /// Reads tags until ReadTag returns 0 at the end of the input or of the current length limit; a
    /// field that occurs more than once leaves its last value for scalars and merges into the
    /// existing instance for nested messages.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Tags that are not listed, including known field numbers sent with an unexpected wire
          // type, are skipped and are not kept, so writing this message back out drops them.
          default:
            input.SkipLastField();
            break;
          // The values in these case labels are whole decoded tags, not field numbers; 8 is field
          // 1 as a varint.
          case 8: {
            Version1 = input.ReadInt32();
            break;
          }
          case 16: {
            LastVersionApplied1 = input.ReadInt32();
            break;
          }
          case 26: {
            // A nested message that was already present is reused, so repeated occurrences of tag
            // 26 merge into it instead of replacing it.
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
          // ReadTag has already decoded the two bytes 130, 1 into the single value 130, so the
          // case matches that number rather than the raw bytes.
          case 130: {
            EncounterObjectName1 = input.ReadString();
            break;
          }
          // 136 is field 17 as a varint, decoded from bytes 136, 1.
          case 136: {
            BuiltItemRegistry1 = input.ReadBool();
            break;
          }
          // 146 is field 18 length-delimited, decoded from bytes 146, 1; as with the other nested
          // fields, it merges into any instance already present.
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

  #endregion

}

#endregion Designer generated code
