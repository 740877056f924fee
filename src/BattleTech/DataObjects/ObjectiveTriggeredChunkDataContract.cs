/*
 * Stores eighteen fields: two int32 counters, five bools, two strings, one byte string and eight
 * nested messages of types NestedClass, EnumMember and FlattenedArray. It converts them to and
 * from the protobuf wire format through the Google.Protobuf IMessage contract. Scalar fields count
 * as unset when zero, false or empty, and message fields count as unset when null; unset fields
 * are not written, hashed or merged. The Parser creates a blank instance for
 * MergeFrom(CodedInputStream) to fill. WriteTo writes fields in field-number order, and
 * CalculateSize must agree with it byte for byte. Clone deep-copies the nested messages, and
 * MergeFrom(other) merges into existing nested messages instead of replacing them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// ObjectiveTriggeredChunk.cs
  ///  Data used to Serialize/Deserialize data in the ObjectiveTriggeredChunk.cs
  /// </summary>
  public sealed partial class ObjectiveTriggeredChunkDataContract : pb::IMessage<ObjectiveTriggeredChunkDataContract> {
    /// <summary>
    /// A single parser is shared by all callers. Its factory makes a new blank instance for each
    /// parse, so results never share state.
    /// </summary>
    private static readonly pb::MessageParser<ObjectiveTriggeredChunkDataContract> _parser = new pb::MessageParser<ObjectiveTriggeredChunkDataContract>(() => new ObjectiveTriggeredChunkDataContract());
    public static pb::MessageParser<ObjectiveTriggeredChunkDataContract> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Finds the schema by its position in the reflection descriptor's message list, so the index
      // has to match that list's order.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[673]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ObjectiveTriggeredChunkDataContract() {
      OnConstruction();
    }

    /// <summary>
    /// Partial hook that every constructor runs, the copy constructor included, before any field is
    /// copied.
    /// </summary>
    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ObjectiveTriggeredChunkDataContract(ObjectiveTriggeredChunkDataContract other) : this() {
      // Ints, bools, strings and the immutable ByteString are copied directly. Nested messages are
      // cloned, so the copy shares no mutable object with the source.
      version1_ = other.version1_;
      lastVersionApplied1_ = other.lastVersionApplied1_;
      // Tests the backing field rather than calling Clone blindly, so a missing nested message
      // stays null in the copy instead of throwing.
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
    public ObjectiveTriggeredChunkDataContract Clone() {
      return new ObjectiveTriggeredChunkDataContract(this);
    }

    /// <summary>Field number for the "Version1" field.</summary>
    public const int Version1FieldNumber = 1;
    /// <summary>
    /// Zero counts as unset: a zero is not written, not hashed, and never overwrites a value during
    /// a merge.
    /// </summary>
    private int version1_;
    /// <summary>
    /// Converted Fields
    /// </summary>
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

    /// <summary>Field number for the "MessageMemory1" field.</summary>
    public const int MessageMemory1FieldNumber = 3;
    /// <summary>
    /// Null means the field is absent. The setter accepts null, which is how a caller clears this
    /// nested message.
    /// </summary>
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
    private string encounterObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterObjectGuid1 {
      get { return encounterObjectGuid1_; }
      set {
        // Null throws an exception here, unlike the message-typed setters, which accept null; the
        // empty string is the unset value.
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

    /// <summary>Field number for the "DidSerializeStartingStatus1" field.</summary>
    public const int DidSerializeStartingStatus1FieldNumber = 8;
    private bool didSerializeStartingStatus1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DidSerializeStartingStatus1 {
      get { return didSerializeStartingStatus1_; }
      set {
        didSerializeStartingStatus1_ = value;
      }
    }

    /// <summary>Field number for the "SerializedStartingStatus1" field.</summary>
    public const int SerializedStartingStatus1FieldNumber = 9;
    /// <summary>
    /// Typed EnumMember rather than NestedClass, and the merge and parse paths create an EnumMember
    /// when this field is missing.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember serializedStartingStatus1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember SerializedStartingStatus1 {
      get { return serializedStartingStatus1_; }
      set {
        serializedStartingStatus1_ = value;
      }
    }

    /// <summary>Field number for the "SavedMessageMemory1" field.</summary>
    public const int SavedMessageMemory1FieldNumber = 10;
    private bool savedMessageMemory1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SavedMessageMemory1 {
      get { return savedMessageMemory1_; }
      set {
        savedMessageMemory1_ = value;
      }
    }

    /// <summary>Field number for the "MachineBytes1" field.</summary>
    public const int MachineBytes1FieldNumber = 11;
    /// <summary>
    /// Starts as ByteString.Empty rather than null, so the Length checks in the other methods never
    /// meet null.
    /// </summary>
    private pb::ByteString machineBytes1_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString MachineBytes1 {
      get { return machineBytes1_; }
      set {
        // Null throws an exception; assign ByteString.Empty to clear the field.
        machineBytes1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ChildEncounterObjectGameLogicList1" field.</summary>
    public const int ChildEncounterObjectGameLogicList1FieldNumber = 12;
    /// <summary>
    /// A FlattenedArray message that counts as absent when null, like the other nested fields.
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
    public const int Position1FieldNumber = 13;
    private global::BattleTech.DataObjects.NestedClass position1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Position1 {
      get { return position1_; }
      set {
        position1_ = value;
      }
    }

    /// <summary>Field number for the "LocalPosition1" field.</summary>
    public const int LocalPosition1FieldNumber = 14;
    private global::BattleTech.DataObjects.NestedClass localPosition1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass LocalPosition1 {
      get { return localPosition1_; }
      set {
        localPosition1_ = value;
      }
    }

    /// <summary>Field number for the "Rotation1" field.</summary>
    public const int Rotation1FieldNumber = 15;
    private global::BattleTech.DataObjects.NestedClass rotation1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Rotation1 {
      get { return rotation1_; }
      set {
        rotation1_ = value;
      }
    }

    /// <summary>Field number for the "EncounterObjectName1" field.</summary>
    public const int EncounterObjectName1FieldNumber = 16;
    /// <summary>
    /// The empty string is the unset value. Field number 16 is the first here whose wire tag needs
    /// two bytes.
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
    public const int BuiltItemRegistry1FieldNumber = 17;
    private bool builtItemRegistry1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool BuiltItemRegistry1 {
      get { return builtItemRegistry1_; }
      set {
        builtItemRegistry1_ = value;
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
      // A null argument or an object of another type becomes null through the as cast, and the
      // typed overload then returns false.
      return Equals(other as ObjectiveTriggeredChunkDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ObjectiveTriggeredChunkDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Version1 != other.Version1) return false;
      if (LastVersionApplied1 != other.LastVersionApplied1) return false;
      // object.Equals treats two nulls as equal and otherwise calls the nested type's Equals. A
      // null field therefore differs from a present but empty message, even though both add no
      // content.
      if (!object.Equals(MessageMemory1, other.MessageMemory1)) return false;
      if (EncounterObjectGuid1 != other.EncounterObjectGuid1) return false;
      if (SubscribedToSignals1 != other.SubscribedToSignals1) return false;
      if (SubscribedToMessages1 != other.SubscribedToMessages1) return false;
      if (!object.Equals(EncounterTags1, other.EncounterTags1)) return false;
      if (DidSerializeStartingStatus1 != other.DidSerializeStartingStatus1) return false;
      if (!object.Equals(SerializedStartingStatus1, other.SerializedStartingStatus1)) return false;
      if (SavedMessageMemory1 != other.SavedMessageMemory1) return false;
      // ByteString overloads == to compare byte contents, not references.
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
      // Starts at 1 and XORs in the hash of each set field. A default instance therefore hashes to
      // 1, and instances that Equals treats as equal get the same hash.
      int hash = 1;
      if (Version1 != 0) hash ^= Version1.GetHashCode();
      if (LastVersionApplied1 != 0) hash ^= LastVersionApplied1.GetHashCode();
      // Tests the backing field so that an absent message adds nothing instead of throwing.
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
      // Produces JSON text through JsonFormatter for diagnostics only; it is not the wire format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes each set field after its tag, in ascending field-number order. CalculateSize must
    /// count exactly these bytes for callers that size buffers in advance.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Version1 != 0) {
        // A tag is the field number shifted left three bits plus the wire type: field 1 as a
        // varint gives 1*8+0 = 8.
        output.WriteRawTag(8);
        output.WriteInt32(Version1);
      }
      if (LastVersionApplied1 != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(LastVersionApplied1);
      }
      if (messageMemory1_ != null) {
        // Field 3 is length-delimited (wire type 2): 3*8+2 = 26. WriteMessage writes the nested
        // message's length before its bytes.
        output.WriteRawTag(26);
        output.WriteMessage(MessageMemory1);
      }
      if (EncounterObjectGuid1.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(EncounterObjectGuid1);
      }
      if (SubscribedToSignals1 != false) {
        // Bools are written as varints: field 5 gives 5*8+0 = 40, followed by a single byte 1 for
        // true.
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
        // Field 11 is length-delimited: 11*8+2 = 90. It is followed by a length prefix and the raw
        // bytes.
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
        // Field 16 is length-delimited: 16*8+2 = 130, which is above 127. The varint tag therefore
        // takes two bytes, 130 and then 1.
        output.WriteRawTag(130, 1);
        output.WriteString(EncounterObjectName1);
      }
      if (BuiltItemRegistry1 != false) {
        // Field 17 as a varint: 17*8 = 136, written as the two bytes 136 and 1.
        output.WriteRawTag(136, 1);
        output.WriteBool(BuiltItemRegistry1);
      }
      if (controlledByContractChunkGroupList1_ != null) {
        // Field 18 is length-delimited: 18*8+2 = 146, written as the two bytes 146 and 1.
        output.WriteRawTag(146, 1);
        output.WriteMessage(ControlledByContractChunkGroupList1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Adds up the tag bytes plus the payload for every field that WriteTo would write. A change
      // to either method has to be mirrored in the other, or the sizes will not match the bytes
      // written.
      int size = 0;
      if (Version1 != 0) {
        // One tag byte plus the varint size of the value. Negative int32 values are sign-extended
        // and take ten bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Version1);
      }
      if (LastVersionApplied1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LastVersionApplied1);
      }
      if (messageMemory1_ != null) {
        // ComputeMessageSize includes the length prefix written in front of the nested message.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MessageMemory1);
      }
      if (EncounterObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectGuid1);
      }
      if (SubscribedToSignals1 != false) {
        // One tag byte plus one byte for the encoded true.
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
        // ComputeBytesSize counts the length prefix as well as the raw bytes.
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
        // Two tag bytes, because field numbers from 16 upward need a two-byte tag.
        size += 2 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectName1);
      }
      if (BuiltItemRegistry1 != false) {
        // Two tag bytes plus one byte for the bool.
        size += 2 + 1;
      }
      if (controlledByContractChunkGroupList1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ControlledByContractChunkGroupList1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ObjectiveTriggeredChunkDataContract other) {
      // Merging from null does nothing.
      if (other == null) {
        return;
      }
      // A scalar is overwritten only when the source holds a non-default value. A zero or false in
      // the source therefore never clears a field that is set here.
      if (other.Version1 != 0) {
        Version1 = other.Version1;
      }
      if (other.LastVersionApplied1 != 0) {
        LastVersionApplied1 = other.LastVersionApplied1;
      }
      if (other.messageMemory1_ != null) {
        // Creates an empty target when none exists, then merges into it. The source's instance is
        // never shared, and fields already set here survive unless the source sets them too.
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
      // A non-empty source replaces the current bytes. The immutable ByteString instance is
      // shared, not copied.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      // Reads tags until the end of input. When a scalar field occurs more than once the last
      // value wins, while repeated occurrences of a message field are merged into one instance.
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unknown tags are skipped and not kept. This includes a known field number arriving
            // with an unexpected wire type, because that gives a different tag value.
            input.SkipLastField();
            break;
          case 8: {
            Version1 = input.ReadInt32();
            break;
          }
          case 16: {
            LastVersionApplied1 = input.ReadInt32();
            break;
          }
          case 26: {
            // An existing nested message is reused, so data from an earlier occurrence or an
            // earlier merge is combined rather than replaced.
            if (messageMemory1_ == null) {
              messageMemory1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(messageMemory1_);
            break;
          }
          case 34: {
            // Assigned through the property, so the setter's null check applies to parsed strings
            // as well.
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
            // EnumMember is read as a length-delimited nested message, not as a varint enum value.
            input.ReadMessage(serializedStartingStatus1_);
            break;
          }
          case 80: {
            SavedMessageMemory1 = input.ReadBool();
            break;
          }
          case 90: {
            // ReadBytes returns a new ByteString holding the length-prefixed bytes.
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
          // ReadTag returns the decoded varint, so the two bytes 130 and 1 arrive here as the
          // single value 130.
          case 130: {
            EncounterObjectName1 = input.ReadString();
            break;
          }
          // The bytes 136 and 1 decode to 136: field 17 as a varint.
          case 136: {
            BuiltItemRegistry1 = input.ReadBool();
            break;
          }
          // The bytes 146 and 1 decode to 146: field 18, length-delimited, merged into any
          // existing FlattenedArray.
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
