/*
 * Holds one record of twenty-six fields as a Protocol Buffers message and converts it to and from
 * the binary wire format. Reading goes through Parser or MergeFrom(CodedInputStream), which
 * dispatches each wire tag into a backing field. Writing goes through CalculateSize and WriteTo,
 * which must walk the same fields with the same tags so that the computed length matches the bytes
 * emitted. A field at its default (false, 0, empty string or bytes, null message) is left off the
 * wire, is skipped by the hash, and never overwrites a value during a merge. Clone, the copy
 * constructor and MergeFrom(other) produce copies and overlays, while Equals and GetHashCode
 * compare field by field.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  /// <summary>
  /// Every field is optional in the proto3 manner, and there is no presence flag. An explicit
  /// false, 0 or empty value therefore reads back the same as a value that was never written.
  /// </summary>
  public sealed class DropshipExtractionChunkGameLogicDataContract : pb::IMessage<DropshipExtractionChunkGameLogicDataContract>
  {
    /// <summary>
    /// Shared parser whose factory returns a fresh empty instance, so each parse starts from
    /// defaults rather than from a previously parsed message.
    /// </summary>
    private static readonly pb::MessageParser<DropshipExtractionChunkGameLogicDataContract> _parser =
        new pb::MessageParser<DropshipExtractionChunkGameLogicDataContract>(() => new DropshipExtractionChunkGameLogicDataContract());

    /// <summary>
    /// Entry point for callers that want a new message from bytes or a stream. It creates an
    /// instance through the parameterless constructor and then fills it through
    /// MergeFrom(CodedInputStream).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<DropshipExtractionChunkGameLogicDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the schema up by its position in the file-level descriptor's message list. The index
      // must match this message's place in that list, or reflection and JSON formatting will
      // describe a different message.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[456]; }
    }

    /// <summary>
    /// Explicit IMessage implementation that forwards to the static Descriptor, so code that holds
    /// the message only through the interface sees the same schema.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Leaves every field at its declared initial value: null for message fields, false and 0 for
    /// scalars, and empty for the two strings and MachineBytes1. This keeps the string and bytes
    /// getters from returning null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public DropshipExtractionChunkGameLogicDataContract() {
    }

    /// <summary>
    /// Copy constructor used by Clone. Each message field is copied by calling its own Clone, and a
    /// null source field stays null. Bools, ints, strings and ByteString are assigned directly;
    /// strings and ByteString are immutable, so the copy and the source cannot change each other
    /// through them.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public DropshipExtractionChunkGameLogicDataContract(DropshipExtractionChunkGameLogicDataContract other) : this() {
      // The null check matters: calling Clone on a missing field would throw. Keeping null leaves
      // the copy's field absent, so WriteTo skips it just as it skips the source's field.
      dropshipLandingSpotRef1_ = other.dropshipLandingSpotRef1_ != null ? other.dropshipLandingSpotRef1_.Clone() : null;
      callDropshipObjectiveRef1_ = other.callDropshipObjectiveRef1_ != null ? other.callDropshipObjectiveRef1_.Clone() : null;
      spawnLancesWhenLanded1_ = other.spawnLancesWhenLanded1_;
      requiredTagsOnLance1_ = other.requiredTagsOnLance1_ != null ? other.requiredTagsOnLance1_.Clone() : null;
      takeOffImmediately1_ = other.takeOffImmediately1_;
      loadDropshipObjectiveRef1_ = other.loadDropshipObjectiveRef1_ != null ? other.loadDropshipObjectiveRef1_.Clone() : null;
      despawnMessage1_ = other.despawnMessage1_ != null ? other.despawnMessage1_.Clone() : null;
      version1_ = other.version1_;
      lastVersionApplied1_ = other.lastVersionApplied1_;
      encounterObjectGuid1_ = other.encounterObjectGuid1_;
      encounterTags1_ = other.encounterTags1_ != null ? other.encounterTags1_.Clone() : null;
      childEncounterObjectGameLogicList1_ = other.childEncounterObjectGameLogicList1_ != null ? other.childEncounterObjectGameLogicList1_.Clone() : null;
      position1_ = other.position1_ != null ? other.position1_.Clone() : null;
      localPosition1_ = other.localPosition1_ != null ? other.localPosition1_.Clone() : null;
      rotation1_ = other.rotation1_ != null ? other.rotation1_.Clone() : null;
      encounterObjectName1_ = other.encounterObjectName1_;
      // Assigning the ByteString shares the same immutable byte buffer instead of copying the
      // bytes.
      machineBytes1_ = other.machineBytes1_;
      messageMemory1_ = other.messageMemory1_ != null ? other.messageMemory1_.Clone() : null;
      subscribedToSignals1_ = other.subscribedToSignals1_;
      subscribedToMessages1_ = other.subscribedToMessages1_;
      savedMessageMemory1_ = other.savedMessageMemory1_;
      builtItemRegistry1_ = other.builtItemRegistry1_;
      didSerializeStartingStatus1_ = other.didSerializeStartingStatus1_;
      serializedStartingStatus1_ = other.serializedStartingStatus1_ != null ? other.serializedStartingStatus1_.Clone() : null;
      extractViaDropship1_ = other.extractViaDropship1_;
      controlledByContractChunkGroupList1_ = other.controlledByContractChunkGroupList1_ != null ? other.controlledByContractChunkGroupList1_.Clone() : null;
    }

    /// <summary>
    /// Returns a new instance built by the copy constructor. Its message fields are the results of
    /// their own Clone calls, not the original objects.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public DropshipExtractionChunkGameLogicDataContract Clone() {
      return new DropshipExtractionChunkGameLogicDataContract(this);
    }

    /// <summary>Field number for the "dropshipLandingSpotRef1" field.</summary>
    public const int DropshipLandingSpotRef1FieldNumber = 1;
    /// <summary>
    /// Field 1 is written with wire tag 10, which is field number 1 shifted left three bits plus
    /// wire type 2 for length-delimited data. Setting it to null removes it from the output.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass dropshipLandingSpotRef1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::BattleTech.DataObjects.NestedClass DropshipLandingSpotRef1 {
      get { return dropshipLandingSpotRef1_; }
      set {
        dropshipLandingSpotRef1_ = value;
      }
    }

    /// <summary>Field number for the "callDropshipObjectiveRef1" field.</summary>
    public const int CallDropshipObjectiveRef1FieldNumber = 2;
    /// <summary>
    /// Field 2 uses tag 18 = 2 × 8 + 2. Like the other message-typed fields, its setter has no null
    /// check, and null means absent.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass callDropshipObjectiveRef1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::BattleTech.DataObjects.NestedClass CallDropshipObjectiveRef1 {
      get { return callDropshipObjectiveRef1_; }
      set {
        callDropshipObjectiveRef1_ = value;
      }
    }

    /// <summary>Field number for the "spawnLancesWhenLanded1" field.</summary>
    public const int SpawnLancesWhenLanded1FieldNumber = 3;
    /// <summary>
    /// Field 3 is a bool sent as a varint under tag 24 = 3 × 8 + 0. Only true is written, so a
    /// reader sees false and never-set as the same thing.
    /// </summary>
    private bool spawnLancesWhenLanded1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool SpawnLancesWhenLanded1 {
      get { return spawnLancesWhenLanded1_; }
      set {
        spawnLancesWhenLanded1_ = value;
      }
    }

    /// <summary>Field number for the "requiredTagsOnLance1" field.</summary>
    public const int RequiredTagsOnLance1FieldNumber = 4;
    /// <summary>
    /// Field 4 uses tag 34 = 4 × 8 + 2 and is merged recursively, like every NestedClass field.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass requiredTagsOnLance1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::BattleTech.DataObjects.NestedClass RequiredTagsOnLance1 {
      get { return requiredTagsOnLance1_; }
      set {
        requiredTagsOnLance1_ = value;
      }
    }

    /// <summary>Field number for the "takeOffImmediately1" field.</summary>
    public const int TakeOffImmediately1FieldNumber = 5;
    /// <summary>
    /// Field 5 uses tag 40 and follows the same rule as the other bools: false is not emitted, is
    /// not hashed, and cannot override true during MergeFrom(other).
    /// </summary>
    private bool takeOffImmediately1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool TakeOffImmediately1 {
      get { return takeOffImmediately1_; }
      set {
        takeOffImmediately1_ = value;
      }
    }

    /// <summary>Field number for the "loadDropshipObjectiveRef1" field.</summary>
    public const int LoadDropshipObjectiveRef1FieldNumber = 6;
    /// <summary>
    /// Field 6 uses tag 50 = 6 × 8 + 2.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass loadDropshipObjectiveRef1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::BattleTech.DataObjects.NestedClass LoadDropshipObjectiveRef1 {
      get { return loadDropshipObjectiveRef1_; }
      set {
        loadDropshipObjectiveRef1_ = value;
      }
    }

    /// <summary>Field number for the "despawnMessage1" field.</summary>
    public const int DespawnMessage1FieldNumber = 7;
    /// <summary>
    /// EnumMember is handled as a message here. It is written with WriteMessage under tag 58 = 7 ×
    /// 8 + 2 and merged recursively.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember despawnMessage1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::BattleTech.DataObjects.EnumMember DespawnMessage1 {
      get { return despawnMessage1_; }
      set {
        despawnMessage1_ = value;
      }
    }

    /// <summary>Field number for the "Version1" field.</summary>
    public const int Version1FieldNumber = 8;
    /// <summary>
    /// Field 8 is an int32 under tag 64. Because 0 is never written, a reader cannot tell a stored
    /// 0 from a missing value. Negative values are valid but take ten bytes on the wire under int32
    /// varint rules.
    /// </summary>
    private int version1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int Version1 {
      get { return version1_; }
      set {
        version1_ = value;
      }
    }

    /// <summary>Field number for the "LastVersionApplied1" field.</summary>
    public const int LastVersionApplied1FieldNumber = 9;
    /// <summary>
    /// Field 9 is an int32 under tag 72 and follows the same zero-means-absent rule as Version1.
    /// MergeFrom(other) therefore cannot lower it back to 0.
    /// </summary>
    private int lastVersionApplied1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int LastVersionApplied1 {
      get { return lastVersionApplied1_; }
      set {
        lastVersionApplied1_ = value;
      }
    }

    /// <summary>Field number for the "encounterObjectGuid1" field.</summary>
    public const int EncounterObjectGuid1FieldNumber = 10;
    /// <summary>
    /// Field 10 starts as an empty string, and the setter rejects null through CheckNotNull, which
    /// throws ArgumentNullException. Length can therefore be read without a null check in
    /// GetHashCode, WriteTo, CalculateSize and MergeFrom.
    /// </summary>
    private string encounterObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string EncounterObjectGuid1 {
      get { return encounterObjectGuid1_; }
      set {
        encounterObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "encounterTags1" field.</summary>
    public const int EncounterTags1FieldNumber = 11;
    /// <summary>
    /// Field 11 uses tag 90 = 11 × 8 + 2.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass encounterTags1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::BattleTech.DataObjects.NestedClass EncounterTags1 {
      get { return encounterTags1_; }
      set {
        encounterTags1_ = value;
      }
    }

    /// <summary>Field number for the "ChildEncounterObjectGameLogicList1" field.</summary>
    public const int ChildEncounterObjectGameLogicList1FieldNumber = 12;
    /// <summary>
    /// Field 12 is a FlattenedArray message under tag 98 = 12 × 8 + 2. This class uses that type
    /// only through its message operations: Clone, MergeFrom, Equals, GetHashCode and size and
    /// write calls.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray childEncounterObjectGameLogicList1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::BattleTech.DataObjects.FlattenedArray ChildEncounterObjectGameLogicList1 {
      get { return childEncounterObjectGameLogicList1_; }
      set {
        childEncounterObjectGameLogicList1_ = value;
      }
    }

    /// <summary>Field number for the "position1" field.</summary>
    public const int Position1FieldNumber = 13;
    /// <summary>
    /// Fields 13, 14 and 15 are separate NestedClass messages, each cloned, merged and compared on
    /// its own.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass position1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::BattleTech.DataObjects.NestedClass Position1 {
      get { return position1_; }
      set {
        position1_ = value;
      }
    }

    /// <summary>Field number for the "localPosition1" field.</summary>
    public const int LocalPosition1FieldNumber = 14;
    private global::BattleTech.DataObjects.NestedClass localPosition1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::BattleTech.DataObjects.NestedClass LocalPosition1 {
      get { return localPosition1_; }
      set {
        localPosition1_ = value;
      }
    }

    /// <summary>Field number for the "rotation1" field.</summary>
    public const int Rotation1FieldNumber = 15;
    /// <summary>
    /// Field 15 is the last field whose tag fits in one byte: 15 × 8 + 2 = 122, which is below 128,
    /// so CalculateSize counts its tag as 1 byte.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass rotation1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::BattleTech.DataObjects.NestedClass Rotation1 {
      get { return rotation1_; }
      set {
        rotation1_ = value;
      }
    }

    /// <summary>Field number for the "EncounterObjectName1" field.</summary>
    public const int EncounterObjectName1FieldNumber = 16;
    /// <summary>
    /// Field 16 has tag 16 × 8 + 2 = 130, which no longer fits in seven bits. From this field on
    /// every tag is a two-byte varint, which is why WriteTo passes two raw bytes and CalculateSize
    /// adds 2.
    /// </summary>
    private string encounterObjectName1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string EncounterObjectName1 {
      get { return encounterObjectName1_; }
      set {
        encounterObjectName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MachineBytes1" field.</summary>
    public const int MachineBytes1FieldNumber = 17;
    /// <summary>
    /// Field 17 defaults to ByteString.Empty and rejects null, as the strings do. An empty value is
    /// treated as absent everywhere in this class.
    /// </summary>
    private pb::ByteString machineBytes1_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pb::ByteString MachineBytes1 {
      get { return machineBytes1_; }
      set {
        machineBytes1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MessageMemory1" field.</summary>
    public const int MessageMemory1FieldNumber = 18;
    /// <summary>
    /// Field 18 is a message under tag 146 = 18 × 8 + 2, written as a two-byte tag.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass messageMemory1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::BattleTech.DataObjects.NestedClass MessageMemory1 {
      get { return messageMemory1_; }
      set {
        messageMemory1_ = value;
      }
    }

    /// <summary>Field number for the "subscribedToSignals1" field.</summary>
    public const int SubscribedToSignals1FieldNumber = 19;
    /// <summary>
    /// Fields 19 through 23 are bools with varint wire type 0, so their tags are 152, 160, 168, 176
    /// and 184, and each takes two bytes.
    /// </summary>
    private bool subscribedToSignals1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool SubscribedToSignals1 {
      get { return subscribedToSignals1_; }
      set {
        subscribedToSignals1_ = value;
      }
    }

    /// <summary>Field number for the "subscribedToMessages1" field.</summary>
    public const int SubscribedToMessages1FieldNumber = 20;
    private bool subscribedToMessages1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool SubscribedToMessages1 {
      get { return subscribedToMessages1_; }
      set {
        subscribedToMessages1_ = value;
      }
    }

    /// <summary>Field number for the "savedMessageMemory1" field.</summary>
    public const int SavedMessageMemory1FieldNumber = 21;
    private bool savedMessageMemory1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool SavedMessageMemory1 {
      get { return savedMessageMemory1_; }
      set {
        savedMessageMemory1_ = value;
      }
    }

    /// <summary>Field number for the "builtItemRegistry1" field.</summary>
    public const int BuiltItemRegistry1FieldNumber = 22;
    private bool builtItemRegistry1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool BuiltItemRegistry1 {
      get { return builtItemRegistry1_; }
      set {
        builtItemRegistry1_ = value;
      }
    }

    /// <summary>Field number for the "didSerializeStartingStatus1" field.</summary>
    public const int DidSerializeStartingStatus1FieldNumber = 23;
    private bool didSerializeStartingStatus1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool DidSerializeStartingStatus1 {
      get { return didSerializeStartingStatus1_; }
      set {
        didSerializeStartingStatus1_ = value;
      }
    }

    /// <summary>Field number for the "serializedStartingStatus1" field.</summary>
    public const int SerializedStartingStatus1FieldNumber = 24;
    /// <summary>
    /// Field 24 is another EnumMember carried as a message, under tag 194 = 24 × 8 + 2.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember serializedStartingStatus1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::BattleTech.DataObjects.EnumMember SerializedStartingStatus1 {
      get { return serializedStartingStatus1_; }
      set {
        serializedStartingStatus1_ = value;
      }
    }

    /// <summary>Field number for the "extractViaDropship1" field.</summary>
    public const int ExtractViaDropship1FieldNumber = 25;
    /// <summary>
    /// Field 25 is a bool under tag 200 = 25 × 8 + 0.
    /// </summary>
    private bool extractViaDropship1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool ExtractViaDropship1 {
      get { return extractViaDropship1_; }
      set {
        extractViaDropship1_ = value;
      }
    }

    /// <summary>Field number for the "controlledByContractChunkGroupList1" field.</summary>
    public const int ControlledByContractChunkGroupList1FieldNumber = 26;
    /// <summary>
    /// Field 26 is the highest field number used here. Its tag is 210 = 26 × 8 + 2, sent as the
    /// bytes 210, 1.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray controlledByContractChunkGroupList1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::BattleTech.DataObjects.FlattenedArray ControlledByContractChunkGroupList1 {
      get { return controlledByContractChunkGroupList1_; }
      set {
        controlledByContractChunkGroupList1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // Routes untyped comparisons to the typed overload. The `as` cast yields null for any other
      // type, and the typed overload then returns false.
      return Equals(other as DropshipExtractionChunkGameLogicDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(DropshipExtractionChunkGameLogicDataContract other) {
      // Null never equals an instance. The reference check below returns true early when an
      // instance is compared with itself, before any field is walked.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Message fields are compared with object.Equals. It returns true when both sides are null,
      // false when only one is, and otherwise defers to the nested type's own Equals. An absent
      // field and an empty nested instance therefore count as different here, even though WriteTo
      // treats them differently only in that the empty one is still written.
      if (!object.Equals(DropshipLandingSpotRef1, other.DropshipLandingSpotRef1)) return false;
      if (!object.Equals(CallDropshipObjectiveRef1, other.CallDropshipObjectiveRef1)) return false;
      // Scalars compare by value. The order of the checks does not change the result; it only
      // decides how soon a mismatch returns false.
      if (SpawnLancesWhenLanded1 != other.SpawnLancesWhenLanded1) return false;
      if (!object.Equals(RequiredTagsOnLance1, other.RequiredTagsOnLance1)) return false;
      if (TakeOffImmediately1 != other.TakeOffImmediately1) return false;
      if (!object.Equals(LoadDropshipObjectiveRef1, other.LoadDropshipObjectiveRef1)) return false;
      if (!object.Equals(DespawnMessage1, other.DespawnMessage1)) return false;
      if (Version1 != other.Version1) return false;
      if (LastVersionApplied1 != other.LastVersionApplied1) return false;
      // String != in C# compares text ordinally rather than comparing references, so equal text
      // from separate reads matches.
      if (EncounterObjectGuid1 != other.EncounterObjectGuid1) return false;
      if (!object.Equals(EncounterTags1, other.EncounterTags1)) return false;
      if (!object.Equals(ChildEncounterObjectGameLogicList1, other.ChildEncounterObjectGameLogicList1)) return false;
      if (!object.Equals(Position1, other.Position1)) return false;
      if (!object.Equals(LocalPosition1, other.LocalPosition1)) return false;
      if (!object.Equals(Rotation1, other.Rotation1)) return false;
      if (EncounterObjectName1 != other.EncounterObjectName1) return false;
      // ByteString supplies its own equality operator, so this compares the stored bytes rather
      // than the object references.
      if (MachineBytes1 != other.MachineBytes1) return false;
      if (!object.Equals(MessageMemory1, other.MessageMemory1)) return false;
      if (SubscribedToSignals1 != other.SubscribedToSignals1) return false;
      if (SubscribedToMessages1 != other.SubscribedToMessages1) return false;
      if (SavedMessageMemory1 != other.SavedMessageMemory1) return false;
      if (BuiltItemRegistry1 != other.BuiltItemRegistry1) return false;
      if (DidSerializeStartingStatus1 != other.DidSerializeStartingStatus1) return false;
      if (!object.Equals(SerializedStartingStatus1, other.SerializedStartingStatus1)) return false;
      if (ExtractViaDropship1 != other.ExtractViaDropship1) return false;
      if (!object.Equals(ControlledByContractChunkGroupList1, other.ControlledByContractChunkGroupList1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field, skipping the same defaults
      // WriteTo skips; with XOR, the order of fields does not matter. Example: if only Version1 =
      // 5 is set, int.GetHashCode returns 5 and the result is 1 ^ 5 = 4.
      int hash = 1;
      // Null message fields are skipped rather than hashed, which also avoids calling GetHashCode
      // on null.
      if (dropshipLandingSpotRef1_ != null) hash ^= DropshipLandingSpotRef1.GetHashCode();
      if (callDropshipObjectiveRef1_ != null) hash ^= CallDropshipObjectiveRef1.GetHashCode();
      // bool.GetHashCode gives 1 for true. With only this flag set the hash is 1 ^ 1 = 0; with
      // this flag and TakeOffImmediately1 both true it is 1 ^ 1 ^ 1 = 1.
      if (SpawnLancesWhenLanded1 != false) hash ^= SpawnLancesWhenLanded1.GetHashCode();
      if (requiredTagsOnLance1_ != null) hash ^= RequiredTagsOnLance1.GetHashCode();
      if (TakeOffImmediately1 != false) hash ^= TakeOffImmediately1.GetHashCode();
      if (loadDropshipObjectiveRef1_ != null) hash ^= LoadDropshipObjectiveRef1.GetHashCode();
      if (despawnMessage1_ != null) hash ^= DespawnMessage1.GetHashCode();
      if (Version1 != 0) hash ^= Version1.GetHashCode();
      if (LastVersionApplied1 != 0) hash ^= LastVersionApplied1.GetHashCode();
      // These Length checks work because the setters keep the strings non-null. An empty string is
      // treated as absent and contributes nothing.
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
      if (ExtractViaDropship1 != false) hash ^= ExtractViaDropship1.GetHashCode();
      if (controlledByContractChunkGroupList1_ != null) hash ^= ControlledByContractChunkGroupList1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Builds JSON text of the fields through JsonFormatter.ToDiagnosticString, which relies on
      // Descriptor to name them.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes the present fields in ascending field-number order, each as a raw tag followed by its
    /// value, and leaves out every field at its default. An enclosing WriteMessage writes
    /// CalculateSize as the length prefix before these bytes, so the two methods must stay in step
    /// field for field.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      if (dropshipLandingSpotRef1_ != null) {
        // Tag 10 marks field 1 as length-delimited. WriteMessage then writes the nested message's
        // size followed by its bytes.
        output.WriteRawTag(10);
        output.WriteMessage(DropshipLandingSpotRef1);
      }
      if (callDropshipObjectiveRef1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(CallDropshipObjectiveRef1);
      }
      if (SpawnLancesWhenLanded1 != false) {
        // Tag 24 is field 3 with varint wire type 0. WriteBool emits the single byte 1, since only
        // true reaches this line.
        output.WriteRawTag(24);
        output.WriteBool(SpawnLancesWhenLanded1);
      }
      if (requiredTagsOnLance1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(RequiredTagsOnLance1);
      }
      if (TakeOffImmediately1 != false) {
        output.WriteRawTag(40);
        output.WriteBool(TakeOffImmediately1);
      }
      if (loadDropshipObjectiveRef1_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(LoadDropshipObjectiveRef1);
      }
      if (despawnMessage1_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(DespawnMessage1);
      }
      if (Version1 != 0) {
        // WriteInt32 uses a varint: 1 byte for 0 to 127, up to 5 bytes for larger positive values,
        // and 10 bytes for any negative value.
        output.WriteRawTag(64);
        output.WriteInt32(Version1);
      }
      if (LastVersionApplied1 != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(LastVersionApplied1);
      }
      if (EncounterObjectGuid1.Length != 0) {
        // WriteString emits a length prefix and then the UTF-8 bytes of the text.
        output.WriteRawTag(82);
        output.WriteString(EncounterObjectGuid1);
      }
      if (encounterTags1_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(EncounterTags1);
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
        // The bytes 130, 1 are the varint form of tag 130. The low seven bits are 2, and setting
        // the continuation bit gives 130; the next byte, 1, stands for 128. Decoded, 2 + 1 × 128 =
        // 130 = 16 × 8 + 2.
        output.WriteRawTag(130, 1);
        output.WriteString(EncounterObjectName1);
      }
      if (MachineBytes1.Length != 0) {
        output.WriteRawTag(138, 1);
        // WriteBytes writes the length followed by the raw bytes unchanged.
        output.WriteBytes(MachineBytes1);
      }
      if (messageMemory1_ != null) {
        output.WriteRawTag(146, 1);
        output.WriteMessage(MessageMemory1);
      }
      if (SubscribedToSignals1 != false) {
        // Tag 152 = 19 × 8 + 0 is a varint bool. As a two-byte varint it is sent as 152, 1,
        // because 24 + 128 = 152.
        output.WriteRawTag(152, 1);
        output.WriteBool(SubscribedToSignals1);
      }
      if (SubscribedToMessages1 != false) {
        output.WriteRawTag(160, 1);
        output.WriteBool(SubscribedToMessages1);
      }
      if (SavedMessageMemory1 != false) {
        output.WriteRawTag(168, 1);
        output.WriteBool(SavedMessageMemory1);
      }
      if (BuiltItemRegistry1 != false) {
        output.WriteRawTag(176, 1);
        output.WriteBool(BuiltItemRegistry1);
      }
      if (DidSerializeStartingStatus1 != false) {
        output.WriteRawTag(184, 1);
        output.WriteBool(DidSerializeStartingStatus1);
      }
      if (serializedStartingStatus1_ != null) {
        // Tag 194 = 24 × 8 + 2 is encoded as 194, 1, because 66 + 128 = 194.
        output.WriteRawTag(194, 1);
        output.WriteMessage(SerializedStartingStatus1);
      }
      if (ExtractViaDropship1 != false) {
        output.WriteRawTag(200, 1);
        output.WriteBool(ExtractViaDropship1);
      }
      if (controlledByContractChunkGroupList1_ != null) {
        // This is the last write. Any field added later needs its own case here, in CalculateSize,
        // and in both MergeFrom methods, or it will be lost on a round trip.
        output.WriteRawTag(210, 1);
        output.WriteMessage(ControlledByContractChunkGroupList1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Adds, for each present field, the tag length plus the value length, and must skip exactly
      // the fields WriteTo skips. Example: if only Version1 = 5 and ExtractViaDropship1 = true are
      // set, the size is (1 + 1) + (2 + 1) = 5 bytes.
      int size = 0;
      if (dropshipLandingSpotRef1_ != null) {
        // ComputeMessageSize already includes the nested message's length prefix as well as its
        // body, so only the 1-byte tag is added here.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DropshipLandingSpotRef1);
      }
      if (callDropshipObjectiveRef1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CallDropshipObjectiveRef1);
      }
      if (SpawnLancesWhenLanded1 != false) {
        // One byte for the tag and one for the bool varint, since WriteBool emits a single byte.
        size += 1 + 1;
      }
      if (requiredTagsOnLance1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RequiredTagsOnLance1);
      }
      if (TakeOffImmediately1 != false) {
        size += 1 + 1;
      }
      if (loadDropshipObjectiveRef1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LoadDropshipObjectiveRef1);
      }
      if (despawnMessage1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DespawnMessage1);
      }
      if (Version1 != 0) {
        // ComputeInt32Size mirrors WriteInt32: 1 byte for 0 to 127 and 10 bytes for any negative
        // value.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Version1);
      }
      if (LastVersionApplied1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LastVersionApplied1);
      }
      if (EncounterObjectGuid1.Length != 0) {
        // ComputeStringSize counts the UTF-8 byte length plus its length prefix. Non-ASCII
        // characters can therefore make this larger than the string's Length.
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
        // Fields 16 onward add 2 for their two-byte tags. Using 1 here would make the declared
        // length one byte short for each such field.
        size += 2 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectName1);
      }
      if (MachineBytes1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeBytesSize(MachineBytes1);
      }
      if (messageMemory1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MessageMemory1);
      }
      if (SubscribedToSignals1 != false) {
        // Two tag bytes plus one value byte. Example: if all six two-byte-tag bools (fields 19 to
        // 23 and 25) are true, they add 6 × 3 = 18 bytes.
        size += 2 + 1;
      }
      if (SubscribedToMessages1 != false) {
        size += 2 + 1;
      }
      if (SavedMessageMemory1 != false) {
        size += 2 + 1;
      }
      if (BuiltItemRegistry1 != false) {
        size += 2 + 1;
      }
      if (DidSerializeStartingStatus1 != false) {
        size += 2 + 1;
      }
      if (serializedStartingStatus1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SerializedStartingStatus1);
      }
      if (ExtractViaDropship1 != false) {
        size += 2 + 1;
      }
      if (controlledByContractChunkGroupList1_ != null) {
        // Fields 24 and 26 are message fields with two-byte tags, so each adds 2 plus the nested
        // size with its prefix.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ControlledByContractChunkGroupList1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(DropshipExtractionChunkGameLogicDataContract other) {
      // Overlays another message onto this one, and a null argument does nothing. Message fields
      // are merged recursively into an existing or newly created instance. Scalars, strings and
      // bytes are copied only when other holds a non-default value.
      if (other == null) {
        return;
      }
      if (other.dropshipLandingSpotRef1_ != null) {
        // The target is created only when it is absent. An existing nested instance is merged
        // into, not replaced.
        if (dropshipLandingSpotRef1_ == null) {
          dropshipLandingSpotRef1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        // Goes through the property getter, which returns the instance ensured just above, so the
        // merge never runs on null.
        DropshipLandingSpotRef1.MergeFrom(other.DropshipLandingSpotRef1);
      }
      if (other.callDropshipObjectiveRef1_ != null) {
        if (callDropshipObjectiveRef1_ == null) {
          callDropshipObjectiveRef1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        CallDropshipObjectiveRef1.MergeFrom(other.CallDropshipObjectiveRef1);
      }
      // Defaults in other are not copied, so a merge can turn a flag on but never off: true here
      // and false in other stays true.
      if (other.SpawnLancesWhenLanded1 != false) {
        SpawnLancesWhenLanded1 = other.SpawnLancesWhenLanded1;
      }
      if (other.requiredTagsOnLance1_ != null) {
        if (requiredTagsOnLance1_ == null) {
          requiredTagsOnLance1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        RequiredTagsOnLance1.MergeFrom(other.RequiredTagsOnLance1);
      }
      if (other.TakeOffImmediately1 != false) {
        TakeOffImmediately1 = other.TakeOffImmediately1;
      }
      if (other.loadDropshipObjectiveRef1_ != null) {
        if (loadDropshipObjectiveRef1_ == null) {
          loadDropshipObjectiveRef1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        LoadDropshipObjectiveRef1.MergeFrom(other.LoadDropshipObjectiveRef1);
      }
      if (other.despawnMessage1_ != null) {
        if (despawnMessage1_ == null) {
          despawnMessage1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        DespawnMessage1.MergeFrom(other.DespawnMessage1);
      }
      // The same rule holds for ints. With Version1 = 5 here and 0 in other, it stays 5; with 7 in
      // other, it becomes 7.
      if (other.Version1 != 0) {
        Version1 = other.Version1;
      }
      if (other.LastVersionApplied1 != 0) {
        LastVersionApplied1 = other.LastVersionApplied1;
      }
      // An empty string in other is ignored, so merging cannot clear a value that is already set.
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
      if (other.MachineBytes1.Length != 0) {
        // The ByteString is shared with other rather than copied; because it is immutable, the two
        // messages stay independent.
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
      if (other.ExtractViaDropship1 != false) {
        ExtractViaDropship1 = other.ExtractViaDropship1;
      }
      if (other.controlledByContractChunkGroupList1_ != null) {
        if (controlledByContractChunkGroupList1_ == null) {
          controlledByContractChunkGroupList1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ControlledByContractChunkGroupList1.MergeFrom(other.ControlledByContractChunkGroupList1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Reads tags until ReadTag returns 0 at the end of the input, and dispatches each tag to its
      // field. Values read here overlay what the instance already holds, so calling this on a
      // non-empty message merges rather than replaces.
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // Unlisted tags are skipped, including a known field number arriving with an unexpected
          // wire type. This class keeps no store of skipped fields, so writing the message again
          // does not reproduce them.
          default:
            input.SkipLastField();
            break;
          case 10: {
            // A repeated occurrence of a message field merges into the existing instance instead
            // of replacing it, which matches protobuf rules for concatenated input.
            if (dropshipLandingSpotRef1_ == null) {
              dropshipLandingSpotRef1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(dropshipLandingSpotRef1_);
            break;
          }
          case 18: {
            if (callDropshipObjectiveRef1_ == null) {
              callDropshipObjectiveRef1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(callDropshipObjectiveRef1_);
            break;
          }
          case 24: {
            // For scalar fields, a later occurrence overwrites an earlier one, so the last value
            // on the wire wins.
            SpawnLancesWhenLanded1 = input.ReadBool();
            break;
          }
          case 34: {
            if (requiredTagsOnLance1_ == null) {
              requiredTagsOnLance1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(requiredTagsOnLance1_);
            break;
          }
          case 40: {
            TakeOffImmediately1 = input.ReadBool();
            break;
          }
          case 50: {
            if (loadDropshipObjectiveRef1_ == null) {
              loadDropshipObjectiveRef1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(loadDropshipObjectiveRef1_);
            break;
          }
          case 58: {
            if (despawnMessage1_ == null) {
              despawnMessage1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(despawnMessage1_);
            break;
          }
          case 64: {
            // ReadInt32 accepts the ten-byte form a writer produces for negative values, so
            // negative versions round-trip.
            Version1 = input.ReadInt32();
            break;
          }
          case 72: {
            LastVersionApplied1 = input.ReadInt32();
            break;
          }
          case 82: {
            EncounterObjectGuid1 = input.ReadString();
            break;
          }
          case 90: {
            if (encounterTags1_ == null) {
              encounterTags1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(encounterTags1_);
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
          // Case 130 is the decoded value of the two raw bytes 130, 1 that WriteTo writes for
          // field 16, not the first byte on its own.
          case 130: {
            EncounterObjectName1 = input.ReadString();
            break;
          }
          case 138: {
            // Goes through the property setter, so the stored value passes the same null check as
            // a direct assignment.
            MachineBytes1 = input.ReadBytes();
            break;
          }
          case 146: {
            if (messageMemory1_ == null) {
              messageMemory1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(messageMemory1_);
            break;
          }
          case 152: {
            SubscribedToSignals1 = input.ReadBool();
            break;
          }
          case 160: {
            SubscribedToMessages1 = input.ReadBool();
            break;
          }
          case 168: {
            SavedMessageMemory1 = input.ReadBool();
            break;
          }
          case 176: {
            BuiltItemRegistry1 = input.ReadBool();
            break;
          }
          case 184: {
            DidSerializeStartingStatus1 = input.ReadBool();
            break;
          }
          // Tag 194 decodes to field 24 with wire type 2, so this EnumMember arrives
          // length-delimited like the other message fields.
          case 194: {
            if (serializedStartingStatus1_ == null) {
              serializedStartingStatus1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(serializedStartingStatus1_);
            break;
          }
          case 200: {
            ExtractViaDropship1 = input.ReadBool();
            break;
          }
          // Tag 210 is the last known tag, field 26 with wire type 2. Any higher field number
          // falls to the default case and is skipped.
          case 210: {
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
