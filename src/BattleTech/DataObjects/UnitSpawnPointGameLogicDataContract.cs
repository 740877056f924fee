/*
 * Holds the state of a unit spawn point as a protocol buffers message with thirty-one fields, and
 * converts it to and from the binary wire format. Callers read and change the state through the
 * properties. WriteTo and CalculateSize walk the fields in the same order and apply the same skip
 * rules, so the reported size matches the bytes written, and MergeFrom(CodedInputStream) reads
 * those same tags back. A field at its default value (empty string or bytes, zero, false, or null
 * message) is never written or hashed, and MergeFrom(other) copies only values that are not
 * default. Clone, Equals and GetHashCode treat nested messages by value: they deep-copy them,
 * compare them with their own Equals and hash them with their own GetHashCode.
 */
using Google.Protobuf;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace BattleTech.DataObjects {

  /// <summary>
  /// Implements pb::IMessage so the protobuf library's parser, formatters and coded streams can
  /// drive the type through Parser, Descriptor, WriteTo, CalculateSize and the two MergeFrom
  /// overloads.
  /// </summary>
  public sealed class UnitSpawnPointGameLogicDataContract : pb::IMessage<UnitSpawnPointGameLogicDataContract>
  {
    /// <summary>
    /// One parser is shared by all callers; its factory creates a fresh empty instance for each
    /// parse, which the library then fills through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<UnitSpawnPointGameLogicDataContract> _parser = new pb::MessageParser<UnitSpawnPointGameLogicDataContract>(() => new UnitSpawnPointGameLogicDataContract());

    /// <summary>
    /// Each FieldNumber constant is the field's protobuf number, and each wire tag used below is
    /// derived from it as (number &lt;&lt; 3) | wire type; field 1 as a length-delimited string
    /// gives (1 &lt;&lt; 3) | 2 = 10.
    /// </summary>
    public const int LanceGuid1FieldNumber = 1;
    /// <summary>
    /// String backing fields start as the empty string, not null, and their setters reject null, so
    /// the Length checks in WriteTo, CalculateSize, GetHashCode and MergeFrom never meet null.
    /// </summary>
    string lanceGuid1_ = "";

    public const int BehaviorTree1FieldNumber = 2;
    /// <summary>
    /// Message-typed backing fields start as null, meaning absent; presence is tested against null,
    /// so an assigned empty instance still counts as present and is written as a zero-length
    /// message.
    /// </summary>
    EnumMember behaviorTree1_;

    public const int UnitType1FieldNumber = 3;
    EnumMember unitType1_;

    public const int UnitTagSet1FieldNumber = 4;
    NestedClass unitTagSet1_;

    public const int SpawnEffectTags1FieldNumber = 5;
    NestedClass spawnEffectTags1_;

    public const int MechDefId1FieldNumber = 6;
    string mechDefId1_ = "";

    public const int VehicleDefId1FieldNumber = 7;
    string vehicleDefId1_ = "";

    public const int TurretDefId1FieldNumber = 8;
    string turretDefId1_ = "";

    public const int PilotDefId1FieldNumber = 9;
    string pilotDefId1_ = "";

    public const int AiOrderList1FieldNumber = 10;
    NestedClass aiOrderList1_;

    public const int NextUnitIndex1FieldNumber = 11;
    /// <summary>
    /// Zero is this int32's default, so 0 is never written, and a stream that omits the field reads
    /// back as 0.
    /// </summary>
    int nextUnitIndex1_;

    public const int EncounterObjectGuid1FieldNumber = 12;
    string encounterObjectGuid1_ = "";

    public const int EncounterTags1FieldNumber = 13;
    NestedClass encounterTags1_;

    public const int Facing1FieldNumber = 14;
    /// <summary>
    /// The float travels as fixed32 (wire type 5), giving tag (14 &lt;&lt; 3) | 5 = 117 and a
    /// payload of exactly 4 bytes.
    /// </summary>
    float facing1_;

    public const int Position1FieldNumber = 15;
    NestedClass position1_;

    public const int LocalPosition1FieldNumber = 16;
    /// <summary>
    /// From field 16 on, the tag no longer fits in one varint byte: (16 &lt;&lt; 3) | 2 = 130 is
    /// written as the two bytes 130, 1, which is why these fields add 2 rather than 1 in
    /// CalculateSize.
    /// </summary>
    NestedClass localPosition1_;

    public const int Rotation1FieldNumber = 17;
    NestedClass rotation1_;

    public const int EncounterObjectName1FieldNumber = 18;
    string encounterObjectName1_ = "";

    public const int TriggerInterruptPhaseOnSpawn1FieldNumber = 19;
    bool triggerInterruptPhaseOnSpawn1_;

    public const int UnitExcludedTagSet1FieldNumber = 20;
    NestedClass unitExcludedTagSet1_;

    public const int LastUnitGuid1FieldNumber = 21;
    string lastUnitGuid1_ = "";

    public const int HexPosition1FieldNumber = 22;
    /// <summary>
    /// Still copied, compared, hashed, written and read like every other field, even though its
    /// property is marked obsolete.
    /// </summary>
    NestedClass hexPosition1_;

    public const int CustomUnitName1FieldNumber = 23;
    string customUnitName1_ = "";

    public const int MachineBytes1FieldNumber = 24;
    /// <summary>
    /// Defaults to ByteString.Empty rather than null, and the setter also refuses null, so
    /// MachineBytes1.Length is always safe to read.
    /// </summary>
    pb::ByteString machineBytes1_ = pb::ByteString.Empty;

    public const int MessageMemory1FieldNumber = 25;
    NestedClass messageMemory1_;

    public const int SubscribedToSignals1FieldNumber = 26;
    bool subscribedToSignals1_;

    public const int SubscribedToMessages1FieldNumber = 27;
    bool subscribedToMessages1_;

    public const int CustomHeraldryDefId1FieldNumber = 28;
    string customHeraldryDefId1_ = "";

    public const int SavedMessageMemory1FieldNumber = 29;
    bool savedMessageMemory1_;

    public const int BuiltItemRegistry1FieldNumber = 30;
    bool builtItemRegistry1_;

    public const int TeamDefinitionGuid1FieldNumber = 31;
    string teamDefinitionGuid1_ = "";

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<UnitSpawnPointGameLogicDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Finds this message's descriptor by its position in the message list of
      // DataObjectsReflection.Descriptor, so it depends on this message keeping that index in the
      // list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[132]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UnitSpawnPointGameLogicDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UnitSpawnPointGameLogicDataContract(UnitSpawnPointGameLogicDataContract other) : this() {
      lanceGuid1_ = other.lanceGuid1_;
      BehaviorTree1 = other.behaviorTree1_ != null ? other.BehaviorTree1.Clone() : null;
      UnitType1 = other.unitType1_ != null ? other.UnitType1.Clone() : null;
      UnitTagSet1 = other.unitTagSet1_ != null ? other.UnitTagSet1.Clone() : null;
      SpawnEffectTags1 = other.spawnEffectTags1_ != null ? other.SpawnEffectTags1.Clone() : null;
      mechDefId1_ = other.mechDefId1_;
      vehicleDefId1_ = other.vehicleDefId1_;
      turretDefId1_ = other.turretDefId1_;
      pilotDefId1_ = other.pilotDefId1_;
      AiOrderList1 = other.aiOrderList1_ != null ? other.AiOrderList1.Clone() : null;
      nextUnitIndex1_ = other.nextUnitIndex1_;
      encounterObjectGuid1_ = other.encounterObjectGuid1_;
      EncounterTags1 = other.encounterTags1_ != null ? other.EncounterTags1.Clone() : null;
      facing1_ = other.facing1_;
      Position1 = other.position1_ != null ? other.Position1.Clone() : null;
      LocalPosition1 = other.localPosition1_ != null ? other.LocalPosition1.Clone() : null;
      Rotation1 = other.rotation1_ != null ? other.Rotation1.Clone() : null;
      encounterObjectName1_ = other.encounterObjectName1_;
      triggerInterruptPhaseOnSpawn1_ = other.triggerInterruptPhaseOnSpawn1_;
      UnitExcludedTagSet1 = other.unitExcludedTagSet1_ != null ? other.UnitExcludedTagSet1.Clone() : null;
      lastUnitGuid1_ = other.lastUnitGuid1_;
      HexPosition1 = other.hexPosition1_ != null ? other.HexPosition1.Clone() : null;
      customUnitName1_ = other.customUnitName1_;
      machineBytes1_ = other.machineBytes1_;
      MessageMemory1 = other.messageMemory1_ != null ? other.MessageMemory1.Clone() : null;
      subscribedToSignals1_ = other.subscribedToSignals1_;
      subscribedToMessages1_ = other.subscribedToMessages1_;
      customHeraldryDefId1_ = other.customHeraldryDefId1_;
      savedMessageMemory1_ = other.savedMessageMemory1_;
      builtItemRegistry1_ = other.builtItemRegistry1_;
      teamDefinitionGuid1_ = other.teamDefinitionGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UnitSpawnPointGameLogicDataContract Clone() {
      // Delegates to the copy constructor, so the result shares no mutable nested message with
      // this instance.
      return new UnitSpawnPointGameLogicDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string LanceGuid1 {
      get { return lanceGuid1_; }
      set {
        // CheckNotNull throws ArgumentNullException for null. To clear the field, assign the empty
        // string, which also keeps it out of the serialized output.
        lanceGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EnumMember BehaviorTree1 {
      get { return behaviorTree1_; }
      set {
        // No null check on message-typed setters: assigning null marks the field absent, so
        // WriteTo, CalculateSize and GetHashCode skip it and Equals matches it only against
        // another null.
        behaviorTree1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EnumMember UnitType1 {
      get { return unitType1_; }
      set {
        unitType1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass UnitTagSet1 {
      get { return unitTagSet1_; }
      set {
        unitTagSet1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass SpawnEffectTags1 {
      get { return spawnEffectTags1_; }
      set {
        spawnEffectTags1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MechDefId1 {
      get { return mechDefId1_; }
      set {
        mechDefId1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string VehicleDefId1 {
      get { return vehicleDefId1_; }
      set {
        vehicleDefId1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TurretDefId1 {
      get { return turretDefId1_; }
      set {
        turretDefId1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PilotDefId1 {
      get { return pilotDefId1_; }
      set {
        pilotDefId1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass AiOrderList1 {
      get { return aiOrderList1_; }
      set {
        aiOrderList1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NextUnitIndex1 {
      get { return nextUnitIndex1_; }
      set {
        // Any int is accepted. Positive values are written as short varints, but a negative value
        // is sign-extended to 64 bits on the wire and costs 10 bytes.
        nextUnitIndex1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterObjectGuid1 {
      get { return encounterObjectGuid1_; }
      set {
        encounterObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass EncounterTags1 {
      get { return encounterTags1_; }
      set {
        encounterTags1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Facing1 {
      get { return facing1_; }
      set {
        // Any float is accepted. Only a value equal to 0F is treated as default, and negative zero
        // compares equal to 0F, so -0 is not written and reads back as +0.
        facing1_ = value;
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterObjectName1 {
      get { return encounterObjectName1_; }
      set {
        encounterObjectName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool TriggerInterruptPhaseOnSpawn1 {
      get { return triggerInterruptPhaseOnSpawn1_; }
      set {
        triggerInterruptPhaseOnSpawn1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass UnitExcludedTagSet1 {
      get { return unitExcludedTagSet1_; }
      set {
        unitExcludedTagSet1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string LastUnitGuid1 {
      get { return lastUnitGuid1_; }
      set {
        lastUnitGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Marked obsolete, so callers using this property get an obsolete warning at build time; the
    /// rest of the class still handles the field in full.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public NestedClass HexPosition1 {
      get { return hexPosition1_; }
      set {
        hexPosition1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string CustomUnitName1 {
      get { return customUnitName1_; }
      set {
        customUnitName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString MachineBytes1 {
      get { return machineBytes1_; }
      set {
        // The setter stores the ByteString as given. Because ByteString is immutable, sharing one
        // instance between messages cannot let either change the other.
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
    public string CustomHeraldryDefId1 {
      get { return customHeraldryDefId1_; }
      set {
        customHeraldryDefId1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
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
    public string TeamDefinitionGuid1 {
      get { return teamDefinitionGuid1_; }
      set {
        teamDefinitionGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as-cast yields null for null or for any other type, and the typed overload turns that
      // into false.
      return Equals(other as UnitSpawnPointGameLogicDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(UnitSpawnPointGameLogicDataContract other) {
      // A null argument is never equal. Checking the same reference first lets an instance equal
      // itself without comparing all thirty-one fields.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Strings compare by value with !=. Nested messages go through object.Equals, which is true
      // when both are null and otherwise calls the nested type's Equals, so a null message and an
      // empty one are unequal.
      if (LanceGuid1 != other.LanceGuid1) return false;
      if (!object.Equals(BehaviorTree1, other.BehaviorTree1)) return false;
      if (!object.Equals(UnitType1, other.UnitType1)) return false;
      if (!object.Equals(UnitTagSet1, other.UnitTagSet1)) return false;
      if (!object.Equals(SpawnEffectTags1, other.SpawnEffectTags1)) return false;
      if (MechDefId1 != other.MechDefId1) return false;
      if (VehicleDefId1 != other.VehicleDefId1) return false;
      if (TurretDefId1 != other.TurretDefId1) return false;
      if (PilotDefId1 != other.PilotDefId1) return false;
      if (!object.Equals(AiOrderList1, other.AiOrderList1)) return false;
      if (NextUnitIndex1 != other.NextUnitIndex1) return false;
      if (EncounterObjectGuid1 != other.EncounterObjectGuid1) return false;
      if (!object.Equals(EncounterTags1, other.EncounterTags1)) return false;
      // Float fields use plain float comparison, so 0 and -0 count as equal here, matching how
      // WriteTo treats both as default.
      if (Facing1 != other.Facing1) return false;
      if (!object.Equals(Position1, other.Position1)) return false;
      if (!object.Equals(LocalPosition1, other.LocalPosition1)) return false;
      if (!object.Equals(Rotation1, other.Rotation1)) return false;
      if (EncounterObjectName1 != other.EncounterObjectName1) return false;
      if (TriggerInterruptPhaseOnSpawn1 != other.TriggerInterruptPhaseOnSpawn1) return false;
      if (!object.Equals(UnitExcludedTagSet1, other.UnitExcludedTagSet1)) return false;
      if (LastUnitGuid1 != other.LastUnitGuid1) return false;
      if (!object.Equals(HexPosition1, other.HexPosition1)) return false;
      if (CustomUnitName1 != other.CustomUnitName1) return false;
      // ByteString's inequality operator compares contents, so two separately built byte strings
      // with the same bytes count as equal.
      if (MachineBytes1 != other.MachineBytes1) return false;
      if (!object.Equals(MessageMemory1, other.MessageMemory1)) return false;
      if (SubscribedToSignals1 != other.SubscribedToSignals1) return false;
      if (SubscribedToMessages1 != other.SubscribedToMessages1) return false;
      if (CustomHeraldryDefId1 != other.CustomHeraldryDefId1) return false;
      if (SavedMessageMemory1 != other.SavedMessageMemory1) return false;
      if (BuiltItemRegistry1 != other.BuiltItemRegistry1) return false;
      if (TeamDefinitionGuid1 != other.TeamDefinitionGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The hash starts at 1 and XORs in each non-default field's hash. An untouched message
      // therefore hashes to 1, and a field set back to its default leaves the hash as if it had
      // never been set.
      int hash = 1;
      if (LanceGuid1.Length != 0) hash ^= LanceGuid1.GetHashCode();
      // Message fields are tested through the backing field for null before calling GetHashCode,
      // so an absent message contributes nothing while a present but empty one contributes its own
      // hash.
      if (behaviorTree1_ != null) hash ^= BehaviorTree1.GetHashCode();
      if (unitType1_ != null) hash ^= UnitType1.GetHashCode();
      if (unitTagSet1_ != null) hash ^= UnitTagSet1.GetHashCode();
      if (spawnEffectTags1_ != null) hash ^= SpawnEffectTags1.GetHashCode();
      if (MechDefId1.Length != 0) hash ^= MechDefId1.GetHashCode();
      if (VehicleDefId1.Length != 0) hash ^= VehicleDefId1.GetHashCode();
      if (TurretDefId1.Length != 0) hash ^= TurretDefId1.GetHashCode();
      if (PilotDefId1.Length != 0) hash ^= PilotDefId1.GetHashCode();
      if (aiOrderList1_ != null) hash ^= AiOrderList1.GetHashCode();
      if (NextUnitIndex1 != 0) hash ^= NextUnitIndex1.GetHashCode();
      if (EncounterObjectGuid1.Length != 0) hash ^= EncounterObjectGuid1.GetHashCode();
      if (encounterTags1_ != null) hash ^= EncounterTags1.GetHashCode();
      // Skipping 0F here keeps the hash consistent with Equals, since 0 and -0 are equal there and
      // both are left out.
      if (Facing1 != 0F) hash ^= Facing1.GetHashCode();
      if (position1_ != null) hash ^= Position1.GetHashCode();
      if (localPosition1_ != null) hash ^= LocalPosition1.GetHashCode();
      if (rotation1_ != null) hash ^= Rotation1.GetHashCode();
      if (EncounterObjectName1.Length != 0) hash ^= EncounterObjectName1.GetHashCode();
      if (TriggerInterruptPhaseOnSpawn1 != false) hash ^= TriggerInterruptPhaseOnSpawn1.GetHashCode();
      if (unitExcludedTagSet1_ != null) hash ^= UnitExcludedTagSet1.GetHashCode();
      if (LastUnitGuid1.Length != 0) hash ^= LastUnitGuid1.GetHashCode();
      if (hexPosition1_ != null) hash ^= HexPosition1.GetHashCode();
      if (CustomUnitName1.Length != 0) hash ^= CustomUnitName1.GetHashCode();
      if (MachineBytes1.Length != 0) hash ^= MachineBytes1.GetHashCode();
      if (messageMemory1_ != null) hash ^= MessageMemory1.GetHashCode();
      if (SubscribedToSignals1 != false) hash ^= SubscribedToSignals1.GetHashCode();
      if (SubscribedToMessages1 != false) hash ^= SubscribedToMessages1.GetHashCode();
      if (CustomHeraldryDefId1.Length != 0) hash ^= CustomHeraldryDefId1.GetHashCode();
      if (SavedMessageMemory1 != false) hash ^= SavedMessageMemory1.GetHashCode();
      if (BuiltItemRegistry1 != false) hash ^= BuiltItemRegistry1.GetHashCode();
      if (TeamDefinitionGuid1.Length != 0) hash ^= TeamDefinitionGuid1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON through the library's diagnostic formatter, which is meant for
      // logs and debugging rather than for round-tripping the state.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (LanceGuid1.Length != 0) {
        // WriteRawTag emits the precomputed tag for field 1 as length-delimited, and WriteString
        // follows with the UTF-8 byte length and then the bytes.
        output.WriteRawTag(10);
        output.WriteString(LanceGuid1);
      }
      if (behaviorTree1_ != null) {
        output.WriteRawTag(18);
        // WriteMessage writes the nested message's length prefix and then its own fields, so the
        // nested type's CalculateSize and WriteTo must agree as well.
        output.WriteMessage(BehaviorTree1);
      }
      if (unitType1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(UnitType1);
      }
      if (unitTagSet1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(UnitTagSet1);
      }
      if (spawnEffectTags1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(SpawnEffectTags1);
      }
      if (MechDefId1.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(MechDefId1);
      }
      if (VehicleDefId1.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(VehicleDefId1);
      }
      if (TurretDefId1.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(TurretDefId1);
      }
      if (PilotDefId1.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(PilotDefId1);
      }
      if (aiOrderList1_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(AiOrderList1);
      }
      if (NextUnitIndex1 != 0) {
        // Tag 88 is (11 << 3) | 0, the varint wire type used for int32.
        output.WriteRawTag(88);
        output.WriteInt32(NextUnitIndex1);
      }
      if (EncounterObjectGuid1.Length != 0) {
        output.WriteRawTag(98);
        output.WriteString(EncounterObjectGuid1);
      }
      if (encounterTags1_ != null) {
        output.WriteRawTag(106);
        output.WriteMessage(EncounterTags1);
      }
      if (Facing1 != 0F) {
        // Tag 117 marks fixed32, and WriteFloat writes the value's 4 bytes in little-endian order.
        output.WriteRawTag(117);
        output.WriteFloat(Facing1);
      }
      if (position1_ != null) {
        output.WriteRawTag(122);
        output.WriteMessage(Position1);
      }
      if (localPosition1_ != null) {
        // The two raw bytes are the varint form of tag 130: the low seven bits 2 with the
        // continuation bit set, then 1 for the next 128.
        output.WriteRawTag(130, 1);
        output.WriteMessage(LocalPosition1);
      }
      if (rotation1_ != null) {
        output.WriteRawTag(138, 1);
        output.WriteMessage(Rotation1);
      }
      if (EncounterObjectName1.Length != 0) {
        output.WriteRawTag(146, 1);
        output.WriteString(EncounterObjectName1);
      }
      if (TriggerInterruptPhaseOnSpawn1 != false) {
        // Bools use varint wire type 0, so field 19 gives (19 << 3) | 0 = 152, written as the
        // bytes 152, 1, followed by a single byte for true.
        output.WriteRawTag(152, 1);
        output.WriteBool(TriggerInterruptPhaseOnSpawn1);
      }
      if (unitExcludedTagSet1_ != null) {
        output.WriteRawTag(162, 1);
        output.WriteMessage(UnitExcludedTagSet1);
      }
      if (LastUnitGuid1.Length != 0) {
        output.WriteRawTag(170, 1);
        output.WriteString(LastUnitGuid1);
      }
      if (hexPosition1_ != null) {
        output.WriteRawTag(178, 1);
        output.WriteMessage(HexPosition1);
      }
      if (CustomUnitName1.Length != 0) {
        output.WriteRawTag(186, 1);
        output.WriteString(CustomUnitName1);
      }
      if (MachineBytes1.Length != 0) {
        // Tag 194 is (24 << 3) | 2, and WriteBytes emits the byte count and then the raw bytes
        // unchanged.
        output.WriteRawTag(194, 1);
        output.WriteBytes(MachineBytes1);
      }
      if (messageMemory1_ != null) {
        output.WriteRawTag(202, 1);
        output.WriteMessage(MessageMemory1);
      }
      if (SubscribedToSignals1 != false) {
        output.WriteRawTag(208, 1);
        output.WriteBool(SubscribedToSignals1);
      }
      if (SubscribedToMessages1 != false) {
        output.WriteRawTag(216, 1);
        output.WriteBool(SubscribedToMessages1);
      }
      if (CustomHeraldryDefId1.Length != 0) {
        output.WriteRawTag(226, 1);
        output.WriteString(CustomHeraldryDefId1);
      }
      if (SavedMessageMemory1 != false) {
        output.WriteRawTag(232, 1);
        output.WriteBool(SavedMessageMemory1);
      }
      if (BuiltItemRegistry1 != false) {
        output.WriteRawTag(240, 1);
        output.WriteBool(BuiltItemRegistry1);
      }
      if (TeamDefinitionGuid1.Length != 0) {
        // Field 31 is the highest number here; its tag (31 << 3) | 2 = 250 still fits in two
        // varint bytes, like every tag from field 16 upward.
        output.WriteRawTag(250, 1);
        output.WriteString(TeamDefinitionGuid1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (LanceGuid1.Length != 0) {
        // The 1 is the one-byte tag. ComputeStringSize covers the length prefix plus the UTF-8
        // bytes, so a 36-character ASCII string costs 1 + 1 + 36 = 38 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(LanceGuid1);
      }
      if (behaviorTree1_ != null) {
        // ComputeMessageSize includes the nested message's length prefix as well as its body, so
        // an empty but present nested message still costs 1 + 1 = 2 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BehaviorTree1);
      }
      if (unitType1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(UnitType1);
      }
      if (unitTagSet1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(UnitTagSet1);
      }
      if (spawnEffectTags1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SpawnEffectTags1);
      }
      if (MechDefId1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MechDefId1);
      }
      if (VehicleDefId1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(VehicleDefId1);
      }
      if (TurretDefId1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TurretDefId1);
      }
      if (PilotDefId1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PilotDefId1);
      }
      if (aiOrderList1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AiOrderList1);
      }
      if (NextUnitIndex1 != 0) {
        // The varint length depends on the value: 5 costs 1 byte, for 2 with the tag, while -1
        // costs 10 bytes, for 11 in total.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NextUnitIndex1);
      }
      if (EncounterObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectGuid1);
      }
      if (encounterTags1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(EncounterTags1);
      }
      if (Facing1 != 0F) {
        // One byte of tag plus the fixed 4 bytes of a float, whatever the value.
        size += 1 + 4;
      }
      if (position1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Position1);
      }
      if (localPosition1_ != null) {
        // The tags for fields 16 to 31 take two bytes, so the constant added becomes 2 from here
        // to the end.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(LocalPosition1);
      }
      if (rotation1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Rotation1);
      }
      if (EncounterObjectName1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectName1);
      }
      if (TriggerInterruptPhaseOnSpawn1 != false) {
        // Two tag bytes plus one byte for the bool; only true reaches this point.
        size += 2 + 1;
      }
      if (unitExcludedTagSet1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(UnitExcludedTagSet1);
      }
      if (LastUnitGuid1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(LastUnitGuid1);
      }
      if (hexPosition1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(HexPosition1);
      }
      if (CustomUnitName1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(CustomUnitName1);
      }
      if (MachineBytes1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeBytesSize(MachineBytes1);
      }
      if (messageMemory1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MessageMemory1);
      }
      if (SubscribedToSignals1 != false) {
        size += 2 + 1;
      }
      if (SubscribedToMessages1 != false) {
        size += 2 + 1;
      }
      if (CustomHeraldryDefId1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(CustomHeraldryDefId1);
      }
      if (SavedMessageMemory1 != false) {
        size += 2 + 1;
      }
      if (BuiltItemRegistry1 != false) {
        size += 2 + 1;
      }
      if (TeamDefinitionGuid1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(TeamDefinitionGuid1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(UnitSpawnPointGameLogicDataContract other) {
      if (other == null) {
        return;
      }
      // Scalars are copied only when they are non-default in other, so a merge can set a field but
      // never clear it. Merging a message whose LanceGuid1 is empty into one holding "x" leaves
      // "x".
      if (other.LanceGuid1.Length != 0) {
        LanceGuid1 = other.LanceGuid1;
      }
      if (other.behaviorTree1_ != null) {
        // Nested messages are merged field by field into this instance's own object, created empty
        // first if absent, rather than replaced. Other's instance is never shared, and nested
        // fields that other leaves at default keep their current values.
        if (behaviorTree1_ == null) {
          behaviorTree1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        BehaviorTree1.MergeFrom(other.BehaviorTree1);
      }
      if (other.unitType1_ != null) {
        if (unitType1_ == null) {
          unitType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        UnitType1.MergeFrom(other.UnitType1);
      }
      if (other.unitTagSet1_ != null) {
        if (unitTagSet1_ == null) {
          unitTagSet1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        UnitTagSet1.MergeFrom(other.UnitTagSet1);
      }
      if (other.spawnEffectTags1_ != null) {
        if (spawnEffectTags1_ == null) {
          spawnEffectTags1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        SpawnEffectTags1.MergeFrom(other.SpawnEffectTags1);
      }
      if (other.MechDefId1.Length != 0) {
        MechDefId1 = other.MechDefId1;
      }
      if (other.VehicleDefId1.Length != 0) {
        VehicleDefId1 = other.VehicleDefId1;
      }
      if (other.TurretDefId1.Length != 0) {
        TurretDefId1 = other.TurretDefId1;
      }
      if (other.PilotDefId1.Length != 0) {
        PilotDefId1 = other.PilotDefId1;
      }
      if (other.aiOrderList1_ != null) {
        if (aiOrderList1_ == null) {
          aiOrderList1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        AiOrderList1.MergeFrom(other.AiOrderList1);
      }
      // With 4 here and 0 in other, NextUnitIndex1 stays 4, because 0 cannot be told apart from
      // not set.
      if (other.NextUnitIndex1 != 0) {
        NextUnitIndex1 = other.NextUnitIndex1;
      }
      if (other.EncounterObjectGuid1.Length != 0) {
        EncounterObjectGuid1 = other.EncounterObjectGuid1;
      }
      if (other.encounterTags1_ != null) {
        if (encounterTags1_ == null) {
          encounterTags1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        EncounterTags1.MergeFrom(other.EncounterTags1);
      }
      if (other.Facing1 != 0F) {
        Facing1 = other.Facing1;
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
      // Only true is copied, so a false in other never turns a true here back off.
      if (other.TriggerInterruptPhaseOnSpawn1 != false) {
        TriggerInterruptPhaseOnSpawn1 = other.TriggerInterruptPhaseOnSpawn1;
      }
      if (other.unitExcludedTagSet1_ != null) {
        if (unitExcludedTagSet1_ == null) {
          unitExcludedTagSet1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        UnitExcludedTagSet1.MergeFrom(other.UnitExcludedTagSet1);
      }
      if (other.LastUnitGuid1.Length != 0) {
        LastUnitGuid1 = other.LastUnitGuid1;
      }
      if (other.hexPosition1_ != null) {
        if (hexPosition1_ == null) {
          hexPosition1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        HexPosition1.MergeFrom(other.HexPosition1);
      }
      if (other.CustomUnitName1.Length != 0) {
        CustomUnitName1 = other.CustomUnitName1;
      }
      if (other.MachineBytes1.Length != 0) {
        // Non-empty bytes replace the current value outright; byte fields are not appended or
        // merged.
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
      if (other.CustomHeraldryDefId1.Length != 0) {
        CustomHeraldryDefId1 = other.CustomHeraldryDefId1;
      }
      if (other.SavedMessageMemory1 != false) {
        SavedMessageMemory1 = other.SavedMessageMemory1;
      }
      if (other.BuiltItemRegistry1 != false) {
        BuiltItemRegistry1 = other.BuiltItemRegistry1;
      }
      if (other.TeamDefinitionGuid1.Length != 0) {
        TeamDefinitionGuid1 = other.TeamDefinitionGuid1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Tags not listed below are skipped and discarded, so they are not kept for a later
            // WriteTo. This covers unknown field numbers and known numbers arriving with a
            // different wire type.
            input.SkipLastField();
            break;
          case 10: {
            // When a string field occurs more than once in the input, the last occurrence wins.
            // ReadString never returns null, so the null-checking setter cannot throw here.
            LanceGuid1 = input.ReadString();
            break;
          }
          case 18: {
            // The existing nested instance is reused, so repeated occurrences of a message field
            // merge into one object, the same result MergeFrom(other) gives.
            if (behaviorTree1_ == null) {
              behaviorTree1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(behaviorTree1_);
            break;
          }
          case 26: {
            if (unitType1_ == null) {
              unitType1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(unitType1_);
            break;
          }
          case 34: {
            if (unitTagSet1_ == null) {
              unitTagSet1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(unitTagSet1_);
            break;
          }
          case 42: {
            if (spawnEffectTags1_ == null) {
              spawnEffectTags1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(spawnEffectTags1_);
            break;
          }
          case 50: {
            MechDefId1 = input.ReadString();
            break;
          }
          case 58: {
            VehicleDefId1 = input.ReadString();
            break;
          }
          case 66: {
            TurretDefId1 = input.ReadString();
            break;
          }
          case 74: {
            PilotDefId1 = input.ReadString();
            break;
          }
          case 82: {
            if (aiOrderList1_ == null) {
              aiOrderList1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(aiOrderList1_);
            break;
          }
          case 88: {
            // ReadInt32 reads a varint and keeps its low 32 bits, so the 10-byte form of a
            // negative value decodes back to the original negative int.
            NextUnitIndex1 = input.ReadInt32();
            break;
          }
          case 98: {
            EncounterObjectGuid1 = input.ReadString();
            break;
          }
          case 106: {
            if (encounterTags1_ == null) {
              encounterTags1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(encounterTags1_);
            break;
          }
          case 117: {
            // Reads exactly 4 bytes as a little-endian float, matching the fixed32 tag 117.
            Facing1 = input.ReadFloat();
            break;
          }
          case 122: {
            if (position1_ == null) {
              position1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(position1_);
            break;
          }
          // The case matches the whole decoded tag, not its first byte: ReadTag turns the bytes
          // 130, 1 back into 2 + 1 × 128 = 130, which is field 16 as length-delimited.
          case 130: {
            if (localPosition1_ == null) {
              localPosition1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(localPosition1_);
            break;
          }
          case 138: {
            if (rotation1_ == null) {
              rotation1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(rotation1_);
            break;
          }
          case 146: {
            EncounterObjectName1 = input.ReadString();
            break;
          }
          case 152: {
            // Any nonzero varint reads as true, so the bool flags accept more encodings than the
            // single byte that WriteTo emits.
            TriggerInterruptPhaseOnSpawn1 = input.ReadBool();
            break;
          }
          case 162: {
            if (unitExcludedTagSet1_ == null) {
              unitExcludedTagSet1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(unitExcludedTagSet1_);
            break;
          }
          case 170: {
            LastUnitGuid1 = input.ReadString();
            break;
          }
          case 178: {
            if (hexPosition1_ == null) {
              hexPosition1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(hexPosition1_);
            break;
          }
          case 186: {
            CustomUnitName1 = input.ReadString();
            break;
          }
          case 194: {
            // Any existing byte string is replaced, never appended to, and an empty payload stores
            // an empty ByteString.
            MachineBytes1 = input.ReadBytes();
            break;
          }
          case 202: {
            if (messageMemory1_ == null) {
              messageMemory1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(messageMemory1_);
            break;
          }
          case 208: {
            SubscribedToSignals1 = input.ReadBool();
            break;
          }
          case 216: {
            SubscribedToMessages1 = input.ReadBool();
            break;
          }
          case 226: {
            CustomHeraldryDefId1 = input.ReadString();
            break;
          }
          case 232: {
            SavedMessageMemory1 = input.ReadBool();
            break;
          }
          case 240: {
            BuiltItemRegistry1 = input.ReadBool();
            break;
          }
          case 250: {
            // The last known tag, (31 << 3) | 2 = 250. Anything after it in the input falls
            // through to the default skip and is ignored.
            TeamDefinitionGuid1 = input.ReadString();
            break;
          }
        }
      }
    }

  }
}

#endregion Designer generated code
