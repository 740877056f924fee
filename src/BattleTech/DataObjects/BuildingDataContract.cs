/*
 * Serializes a building's state as a Protocol Buffers message with 23 fields (strings, bools,
 * ints, a float, several nested messages and one string-to-int map), using the Google.Protobuf
 * runtime. The static Parser builds an empty instance and fills it through
 * MergeFrom(CodedInputStream), which reads tag by tag until the input ends. WriteTo emits only the
 * fields that differ from their default, in field-number order, and CalculateSize must count
 * exactly the bytes WriteTo writes. Equals, GetHashCode, Clone and MergeFrom(BuildingDataContract)
 * all walk the same field list, so a field added to one of them has to be added to every one of
 * them.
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
  /// Holds each field in a private backing member and exposes it through a property. Reading,
  /// writing, copying and merging all go through the IMessage&lt;BuildingDataContract&gt; members
  /// below.
  /// </summary>
  public sealed class BuildingDataContract : pb::IMessage<BuildingDataContract> {
    /// <summary>
    /// One shared parser for the type. Its factory lambda returns a new empty instance for each
    /// parse, so parsed messages never share state.
    /// </summary>
    private static readonly pb::MessageParser<BuildingDataContract> _parser = new pb::MessageParser<BuildingDataContract>(() => new BuildingDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<BuildingDataContract> Parser { get { return _parser; } }

    /// <summary>
    /// Looks up this message's descriptor by its position in the reflection class's list of message
    /// types. Reflection-based tools such as JsonFormatter use it to find field names and numbers.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[591]; }
    }

    /// <summary>
    /// Explicit interface implementation, so code that only holds an IMessage still reaches the
    /// same static descriptor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Leaves every string field at "", every number at zero, every bool at false and every nested
    /// message at null. The map starts empty, and these values are the defaults that WriteTo skips.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BuildingDataContract() {
    }

    /// <summary>
    /// Deep copy. Scalars and strings are copied by value (strings are immutable). Each nested
    /// message is cloned only when the source holds one, so a null stays null in the copy.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BuildingDataContract(BuildingDataContract other) : this() {
      buildingDefID1_ = other.buildingDefID1_;
      isObjectiveTarget1_ = other.isObjectiveTarget1_;
      isObjectiveActive1_ = other.isObjectiveActive1_;
      // Assigning through the property rather than the field is fine here, because message setters
      // accept null and run no checks.
      SerializableProtectedLOSTargetPositions1 = other.serializableProtectedLOSTargetPositions1_ != null ? other.SerializableProtectedLOSTargetPositions1.Clone() : null;
      LinkedSpawnerGUIDS1 = other.linkedSpawnerGUIDS1_ != null ? other.LinkedSpawnerGUIDS1.Clone() : null;
      ObjectiveGUIDS1 = other.objectiveGUIDS1_ != null ? other.ObjectiveGUIDS1.Clone() : null;
      overrideBuildingName1_ = other.overrideBuildingName1_;
      StatCollection1 = other.statCollection1_ != null ? other.StatCollection1.Clone() : null;
      EncounterTags1 = other.encounterTags1_ != null ? other.EncounterTags1.Clone() : null;
      CurrentPosition1 = other.currentPosition1_ != null ? other.CurrentPosition1.Clone() : null;
      CurrentRotation1 = other.currentRotation1_ != null ? other.CurrentRotation1.Clone() : null;
      serializableFlaggedForDeath1_ = other.serializableFlaggedForDeath1_;
      serializableHasHandledDeath1_ = other.serializableHasHandledDeath1_;
      DeathMethod1 = other.deathMethod1_ != null ? other.DeathMethod1.Clone() : null;
      deathLocation1_ = other.deathLocation1_;
      serializableTeamId1_ = other.serializableTeamId1_;
      isForcedVisible1_ = other.isForcedVisible1_;
      HeadPosition1 = other.headPosition1_ != null ? other.HeadPosition1.Clone() : null;
      gUID1_ = other.gUID1_;
      startingStructure1_ = other.startingStructure1_;
      lastTargetedPhaseNumber1_ = other.lastTargetedPhaseNumber1_;
      // The map field is readonly, so it can only be set here in a constructor. Cloning it keeps
      // the copy's map separate from the source's, so a later edit to one map does not show up in
      // the other.
      lastTargetedPhaseNumberByAttackerGUID1_ = other.lastTargetedPhaseNumberByAttackerGUID1_.Clone();
      overrideStructurePoints1_ = other.overrideStructurePoints1_;
    }

    /// <summary>
    /// Relies on the copy constructor, so the result is a deep copy that shares no mutable nested
    /// message or map with this instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BuildingDataContract Clone() {
      return new BuildingDataContract(this);
    }

    /// <summary>
    /// String fields start as "" rather than null. WriteTo, CalculateSize and GetHashCode read
    /// .Length on them without a null check.
    /// </summary>
    private string buildingDefID1_ = "";
    /// <summary>Field number for the "BuildingDefID1" field.</summary>
    public const int BuildingDefID1FieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string BuildingDefID1 {
      get { return buildingDefID1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, which keeps the backing string
        // non-null. To clear the field, assign "" instead of null.
        buildingDefID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    private bool isObjectiveTarget1_;
    /// <summary>Field number for the "IsObjectiveTarget1" field.</summary>
    public const int IsObjectiveTarget1FieldNumber = 2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsObjectiveTarget1 {
      get { return isObjectiveTarget1_; }
      set {
        isObjectiveTarget1_ = value;
      }
    }

    private bool isObjectiveActive1_;
    /// <summary>Field number for the "IsObjectiveActive1" field.</summary>
    public const int IsObjectiveActive1FieldNumber = 3;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsObjectiveActive1 {
      get { return isObjectiveActive1_; }
      set {
        isObjectiveActive1_ = value;
      }
    }

    /// <summary>
    /// Nested message fields such as this one may be null, and null means the field is absent.
    /// WriteTo, CalculateSize, GetHashCode and MergeFrom all test the backing field for null before
    /// using it.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray serializableProtectedLOSTargetPositions1_;
    /// <summary>Field number for the "SerializableProtectedLOSTargetPositions1" field.</summary>
    public const int SerializableProtectedLOSTargetPositions1FieldNumber = 4;
    /// <summary>
    /// The setter stores the reference it is given without copying it. A caller that keeps mutating
    /// the object it passed in also changes this message.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray SerializableProtectedLOSTargetPositions1 {
      get { return serializableProtectedLOSTargetPositions1_; }
      set {
        serializableProtectedLOSTargetPositions1_ = value;
      }
    }

    private global::BattleTech.DataObjects.FlattenedArray linkedSpawnerGUIDS1_;
    /// <summary>Field number for the "LinkedSpawnerGUIDS1" field.</summary>
    public const int LinkedSpawnerGUIDS1FieldNumber = 5;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray LinkedSpawnerGUIDS1 {
      get { return linkedSpawnerGUIDS1_; }
      set {
        linkedSpawnerGUIDS1_ = value;
      }
    }

    private global::BattleTech.DataObjects.FlattenedArray objectiveGUIDS1_;
    /// <summary>Field number for the "ObjectiveGUIDS1" field.</summary>
    public const int ObjectiveGUIDS1FieldNumber = 6;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray ObjectiveGUIDS1 {
      get { return objectiveGUIDS1_; }
      set {
        objectiveGUIDS1_ = value;
      }
    }

    private string overrideBuildingName1_ = "";
    /// <summary>Field number for the "OverrideBuildingName1" field.</summary>
    public const int OverrideBuildingName1FieldNumber = 7;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string OverrideBuildingName1 {
      get { return overrideBuildingName1_; }
      set {
        overrideBuildingName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    private global::BattleTech.DataObjects.NestedClass statCollection1_;
    /// <summary>Field number for the "StatCollection1" field.</summary>
    public const int StatCollection1FieldNumber = 8;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass StatCollection1 {
      get { return statCollection1_; }
      set {
        statCollection1_ = value;
      }
    }

    private global::BattleTech.DataObjects.NestedClass encounterTags1_;
    /// <summary>Field number for the "EncounterTags1" field.</summary>
    public const int EncounterTags1FieldNumber = 9;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass EncounterTags1 {
      get { return encounterTags1_; }
      set {
        encounterTags1_ = value;
      }
    }

    private global::BattleTech.DataObjects.NestedClass currentPosition1_;
    /// <summary>Field number for the "CurrentPosition1" field.</summary>
    public const int CurrentPosition1FieldNumber = 10;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass CurrentPosition1 {
      get { return currentPosition1_; }
      set {
        currentPosition1_ = value;
      }
    }

    private global::BattleTech.DataObjects.NestedClass currentRotation1_;
    /// <summary>Field number for the "CurrentRotation1" field.</summary>
    public const int CurrentRotation1FieldNumber = 11;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass CurrentRotation1 {
      get { return currentRotation1_; }
      set {
        currentRotation1_ = value;
      }
    }

    private bool serializableFlaggedForDeath1_;
    /// <summary>Field number for the "SerializableFlaggedForDeath1" field.</summary>
    public const int SerializableFlaggedForDeath1FieldNumber = 12;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SerializableFlaggedForDeath1 {
      get { return serializableFlaggedForDeath1_; }
      set {
        serializableFlaggedForDeath1_ = value;
      }
    }

    private bool serializableHasHandledDeath1_;
    /// <summary>Field number for the "SerializableHasHandledDeath1" field.</summary>
    public const int SerializableHasHandledDeath1FieldNumber = 13;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SerializableHasHandledDeath1 {
      get { return serializableHasHandledDeath1_; }
      set {
        serializableHasHandledDeath1_ = value;
      }
    }

    /// <summary>
    /// Stored as a nested message rather than a plain protobuf enum, so it goes on the wire
    /// length-delimited under field 14 (tag 114 = 14 &lt;&lt; 3 | 2).
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember deathMethod1_;
    /// <summary>Field number for the "DeathMethod1" field.</summary>
    public const int DeathMethod1FieldNumber = 14;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember DeathMethod1 {
      get { return deathMethod1_; }
      set {
        deathMethod1_ = value;
      }
    }

    /// <summary>
    /// Written as a varint. A negative value costs ten bytes on the wire, because int32 values are
    /// sign-extended to 64 bits.
    /// </summary>
    private int deathLocation1_;
    /// <summary>Field number for the "DeathLocation1" field.</summary>
    public const int DeathLocation1FieldNumber = 15;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DeathLocation1 {
      get { return deathLocation1_; }
      set {
        deathLocation1_ = value;
      }
    }

    /// <summary>
    /// Field 16 is the first field whose tag does not fit in one byte. WriteTo therefore writes it
    /// as the two bytes 130, 1, and CalculateSize counts 2 for its tag.
    /// </summary>
    private string serializableTeamId1_ = "";
    /// <summary>Field number for the "SerializableTeamId1" field.</summary>
    public const int SerializableTeamId1FieldNumber = 16;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SerializableTeamId1 {
      get { return serializableTeamId1_; }
      set {
        serializableTeamId1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    private bool isForcedVisible1_;
    /// <summary>Field number for the "IsForcedVisible1" field.</summary>
    public const int IsForcedVisible1FieldNumber = 17;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsForcedVisible1 {
      get { return isForcedVisible1_; }
      set {
        isForcedVisible1_ = value;
      }
    }

    private global::BattleTech.DataObjects.NestedClass headPosition1_;
    /// <summary>Field number for the "HeadPosition1" field.</summary>
    public const int HeadPosition1FieldNumber = 18;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass HeadPosition1 {
      get { return headPosition1_; }
      set {
        headPosition1_ = value;
      }
    }

    /// <summary>
    /// Like the other string fields, this one is never null and is left out of the output when
    /// empty.
    /// </summary>
    private string gUID1_ = "";
    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 19;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Encoded as fixed32 (wire type 5), so it always takes four payload bytes when present. Only
    /// an exact 0F is treated as the default and skipped.
    /// </summary>
    private float startingStructure1_;
    /// <summary>Field number for the "StartingStructure1" field.</summary>
    public const int StartingStructure1FieldNumber = 20;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float StartingStructure1 {
      get { return startingStructure1_; }
      set {
        startingStructure1_ = value;
      }
    }

    private int lastTargetedPhaseNumber1_;
    /// <summary>Field number for the "LastTargetedPhaseNumber1" field.</summary>
    public const int LastTargetedPhaseNumber1FieldNumber = 21;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int LastTargetedPhaseNumber1 {
      get { return lastTargetedPhaseNumber1_; }
      set {
        lastTargetedPhaseNumber1_ = value;
      }
    }

    /// <summary>
    /// Codec for map entries. Each entry travels as a small length-delimited message under tag 178
    /// (22 &lt;&lt; 3 | 2). Inside it, the key uses tag 10 (field 1, length-delimited string) and
    /// the value uses tag 16 (field 2, varint).
    /// </summary>
    private static readonly pbc::MapField<string, int>.Codec _map_lastTargetedPhaseNumberByAttackerGUID1_codec
        = new pbc::MapField<string, int>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForInt32(16), 178);
    /// <summary>
    /// Readonly and created once per instance, so the property below has no setter. Callers add,
    /// remove or clear entries in place instead of replacing the map.
    /// </summary>
    private readonly pbc::MapField<string, int> lastTargetedPhaseNumberByAttackerGUID1_ = new pbc::MapField<string, int>();
    /// <summary>Field number for the "LastTargetedPhaseNumberByAttackerGUID1" field.</summary>
    public const int LastTargetedPhaseNumberByAttackerGUID1FieldNumber = 22;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<string, int> LastTargetedPhaseNumberByAttackerGUID1 {
      get { return lastTargetedPhaseNumberByAttackerGUID1_; }
    }

    /// <summary>
    /// Field 23, the last one in field order. WriteTo writes it after the map, which keeps the
    /// output sorted by field number.
    /// </summary>
    private int overrideStructurePoints1_;
    /// <summary>Field number for the "OverrideStructurePoints1" field.</summary>
    public const int OverrideStructurePoints1FieldNumber = 23;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int OverrideStructurePoints1 {
      get { return overrideStructurePoints1_; }
      set {
        overrideStructurePoints1_ = value;
      }
    }

    /// <summary>
    /// Sends any object through the typed overload. A non-BuildingDataContract becomes null there
    /// and compares as unequal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as BuildingDataContract);
    }

    /// <summary>
    /// Compares every field in field order and returns false at the first difference.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(BuildingDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // A shortcut for comparing an instance with itself. It also skips all the per-field work.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Strings are compared with the string != operator, so the comparison is by value and
      // case-sensitive.
      if (BuildingDefID1 != other.BuildingDefID1) return false;
      if (IsObjectiveTarget1 != other.IsObjectiveTarget1) return false;
      if (IsObjectiveActive1 != other.IsObjectiveActive1) return false;
      // object.Equals treats two nulls as equal, and one null against one non-null as unequal.
      // Otherwise it calls the nested message's own Equals.
      if (!object.Equals(SerializableProtectedLOSTargetPositions1, other.SerializableProtectedLOSTargetPositions1)) return false;
      if (!object.Equals(LinkedSpawnerGUIDS1, other.LinkedSpawnerGUIDS1)) return false;
      if (!object.Equals(ObjectiveGUIDS1, other.ObjectiveGUIDS1)) return false;
      if (OverrideBuildingName1 != other.OverrideBuildingName1) return false;
      if (!object.Equals(StatCollection1, other.StatCollection1)) return false;
      if (!object.Equals(EncounterTags1, other.EncounterTags1)) return false;
      if (!object.Equals(CurrentPosition1, other.CurrentPosition1)) return false;
      if (!object.Equals(CurrentRotation1, other.CurrentRotation1)) return false;
      if (SerializableFlaggedForDeath1 != other.SerializableFlaggedForDeath1) return false;
      if (SerializableHasHandledDeath1 != other.SerializableHasHandledDeath1) return false;
      if (!object.Equals(DeathMethod1, other.DeathMethod1)) return false;
      if (DeathLocation1 != other.DeathLocation1) return false;
      if (SerializableTeamId1 != other.SerializableTeamId1) return false;
      if (IsForcedVisible1 != other.IsForcedVisible1) return false;
      if (!object.Equals(HeadPosition1, other.HeadPosition1)) return false;
      if (GUID1 != other.GUID1) return false;
      if (StartingStructure1 != other.StartingStructure1) return false;
      if (LastTargetedPhaseNumber1 != other.LastTargetedPhaseNumber1) return false;
      // MapField.Equals compares the maps by their entries, not by reference. The map property is
      // never null, so it can be called directly.
      if (!LastTargetedPhaseNumberByAttackerGUID1.Equals(other.LastTargetedPhaseNumberByAttackerGUID1)) return false;
      if (OverrideStructurePoints1 != other.OverrideStructurePoints1) return false;
      return true;
    }

    /// <summary>
    /// Keeps equal messages at equal hashes by mixing in only the fields that differ from their
    /// defaults. Those are the same fields WriteTo would emit.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The seed is 1 and each field is XORed in. If two fields hold equal hashes they cancel out,
      // which is allowed for a hash but makes collisions more likely.
      int hash = 1;
      // An empty string is skipped. Two messages whose only difference is this field being ""
      // still hash alike, which agrees with Equals because "" equals "".
      if (BuildingDefID1.Length != 0) hash ^= BuildingDefID1.GetHashCode();
      if (IsObjectiveTarget1 != false) hash ^= IsObjectiveTarget1.GetHashCode();
      if (IsObjectiveActive1 != false) hash ^= IsObjectiveActive1.GetHashCode();
      if (serializableProtectedLOSTargetPositions1_ != null) hash ^= SerializableProtectedLOSTargetPositions1.GetHashCode();
      if (linkedSpawnerGUIDS1_ != null) hash ^= LinkedSpawnerGUIDS1.GetHashCode();
      if (objectiveGUIDS1_ != null) hash ^= ObjectiveGUIDS1.GetHashCode();
      if (OverrideBuildingName1.Length != 0) hash ^= OverrideBuildingName1.GetHashCode();
      if (statCollection1_ != null) hash ^= StatCollection1.GetHashCode();
      if (encounterTags1_ != null) hash ^= EncounterTags1.GetHashCode();
      if (currentPosition1_ != null) hash ^= CurrentPosition1.GetHashCode();
      if (currentRotation1_ != null) hash ^= CurrentRotation1.GetHashCode();
      if (SerializableFlaggedForDeath1 != false) hash ^= SerializableFlaggedForDeath1.GetHashCode();
      if (SerializableHasHandledDeath1 != false) hash ^= SerializableHasHandledDeath1.GetHashCode();
      if (deathMethod1_ != null) hash ^= DeathMethod1.GetHashCode();
      if (DeathLocation1 != 0) hash ^= DeathLocation1.GetHashCode();
      if (SerializableTeamId1.Length != 0) hash ^= SerializableTeamId1.GetHashCode();
      if (IsForcedVisible1 != false) hash ^= IsForcedVisible1.GetHashCode();
      if (headPosition1_ != null) hash ^= HeadPosition1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      // Skips 0F. Since 0F == -0F, the value -0F is also skipped, so +0 and -0 cannot produce
      // different hashes while Equals treats them as equal.
      if (StartingStructure1 != 0F) hash ^= StartingStructure1.GetHashCode();
      if (LastTargetedPhaseNumber1 != 0) hash ^= LastTargetedPhaseNumber1.GetHashCode();
      // The map is always mixed in, even when empty. Its hash is built from its entries, so equal
      // maps give equal values.
      hash ^= LastTargetedPhaseNumberByAttackerGUID1.GetHashCode();
      if (OverrideStructurePoints1 != 0) hash ^= OverrideStructurePoints1.GetHashCode();
      return hash;
    }

    /// <summary>
    /// Produces JSON for debugging. The diagnostic formatter does not throw on content that strict
    /// JSON formatting would reject.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes each non-default field as a tag followed by its payload. CalculateSize has to mirror
    /// this method line for line, or any length prefix computed from it will not match the bytes
    /// written.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields holding their default value are omitted entirely. A reader that gets no bytes for a
      // field leaves it at its default, so the value still round-trips.
      if (BuildingDefID1.Length != 0) {
        // Tag 10 = field 1 << 3 | wire type 2 (length-delimited). The other one-byte tags follow
        // the same rule, for example 16 = 2 << 3 | 0 for a varint bool.
        output.WriteRawTag(10);
        output.WriteString(BuildingDefID1);
      }
      if (IsObjectiveTarget1 != false) {
        output.WriteRawTag(16);
        output.WriteBool(IsObjectiveTarget1);
      }
      if (IsObjectiveActive1 != false) {
        output.WriteRawTag(24);
        output.WriteBool(IsObjectiveActive1);
      }
      // A nested message is written only when non-null. An empty but non-null nested message is
      // still written, as tag 34 followed by a zero length.
      if (serializableProtectedLOSTargetPositions1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(SerializableProtectedLOSTargetPositions1);
      }
      if (linkedSpawnerGUIDS1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(LinkedSpawnerGUIDS1);
      }
      if (objectiveGUIDS1_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(ObjectiveGUIDS1);
      }
      if (OverrideBuildingName1.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(OverrideBuildingName1);
      }
      if (statCollection1_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(StatCollection1);
      }
      if (encounterTags1_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(EncounterTags1);
      }
      if (currentPosition1_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(CurrentPosition1);
      }
      if (currentRotation1_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(CurrentRotation1);
      }
      if (SerializableFlaggedForDeath1 != false) {
        output.WriteRawTag(96);
        output.WriteBool(SerializableFlaggedForDeath1);
      }
      if (SerializableHasHandledDeath1 != false) {
        output.WriteRawTag(104);
        output.WriteBool(SerializableHasHandledDeath1);
      }
      if (deathMethod1_ != null) {
        output.WriteRawTag(114);
        output.WriteMessage(DeathMethod1);
      }
      if (DeathLocation1 != 0) {
        output.WriteRawTag(120);
        output.WriteInt32(DeathLocation1);
      }
      if (SerializableTeamId1.Length != 0) {
        // Two-byte varint tag for field 16, length-delimited: 16 << 3 | 2 = 130. The low seven
        // bits (2) go in the first byte with the continuation bit set (130), and the remaining 1
        // goes in the second byte.
        output.WriteRawTag(130, 1);
        output.WriteString(SerializableTeamId1);
      }
      if (IsForcedVisible1 != false) {
        output.WriteRawTag(136, 1);
        output.WriteBool(IsForcedVisible1);
      }
      if (headPosition1_ != null) {
        output.WriteRawTag(146, 1);
        output.WriteMessage(HeadPosition1);
      }
      if (GUID1.Length != 0) {
        output.WriteRawTag(154, 1);
        output.WriteString(GUID1);
      }
      if (StartingStructure1 != 0F) {
        // 165, 1 encodes 20 << 3 | 5 = 165, meaning field 20 as fixed32. WriteFloat then writes
        // four little-endian bytes.
        output.WriteRawTag(165, 1);
        output.WriteFloat(StartingStructure1);
      }
      if (LastTargetedPhaseNumber1 != 0) {
        output.WriteRawTag(168, 1);
        output.WriteInt32(LastTargetedPhaseNumber1);
      }
      // The map writes its own entries, each under tag 178. An empty map writes nothing, so it
      // needs no guard here.
      lastTargetedPhaseNumberByAttackerGUID1_.WriteTo(output, _map_lastTargetedPhaseNumberByAttackerGUID1_codec);
      if (OverrideStructurePoints1 != 0) {
        output.WriteRawTag(184, 1);
        output.WriteInt32(OverrideStructurePoints1);
      }
    }

    /// <summary>
    /// Returns the exact byte count WriteTo will produce. Each field adds its tag size (1 byte for
    /// fields 1–15, 2 for fields 16–23) plus its payload size.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (BuildingDefID1.Length != 0) {
        // ComputeStringSize includes the varint length prefix. For "abc" it is 1 + 3 = 4, so this
        // field adds 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(BuildingDefID1);
      }
      if (IsObjectiveTarget1 != false) {
        // A bool on the wire is one tag byte plus one varint byte.
        size += 1 + 1;
      }
      if (IsObjectiveActive1 != false) {
        size += 1 + 1;
      }
      if (serializableProtectedLOSTargetPositions1_ != null) {
        // ComputeMessageSize asks the nested message for its size and adds its length prefix.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SerializableProtectedLOSTargetPositions1);
      }
      if (linkedSpawnerGUIDS1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LinkedSpawnerGUIDS1);
      }
      if (objectiveGUIDS1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ObjectiveGUIDS1);
      }
      if (OverrideBuildingName1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(OverrideBuildingName1);
      }
      if (statCollection1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(StatCollection1);
      }
      if (encounterTags1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(EncounterTags1);
      }
      if (currentPosition1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CurrentPosition1);
      }
      if (currentRotation1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CurrentRotation1);
      }
      if (SerializableFlaggedForDeath1 != false) {
        size += 1 + 1;
      }
      if (SerializableHasHandledDeath1 != false) {
        size += 1 + 1;
      }
      if (deathMethod1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DeathMethod1);
      }
      if (DeathLocation1 != 0) {
        // ComputeInt32Size is 1 for values 0–127. It rises with magnitude and reaches 10 for any
        // negative value.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DeathLocation1);
      }
      if (SerializableTeamId1.Length != 0) {
        // Every field from 16 on starts with 2, because its tag is two bytes, as in the 130, 1
        // written for this field.
        size += 2 + pb::CodedOutputStream.ComputeStringSize(SerializableTeamId1);
      }
      if (IsForcedVisible1 != false) {
        size += 2 + 1;
      }
      if (headPosition1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(HeadPosition1);
      }
      if (GUID1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      if (StartingStructure1 != 0F) {
        // Two tag bytes plus four fixed payload bytes, whatever the float's value.
        size += 2 + 4;
      }
      if (LastTargetedPhaseNumber1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(LastTargetedPhaseNumber1);
      }
      // The map adds its own size: per entry, the tag 178 (2 bytes), a length prefix and the
      // key/value pair. An empty map adds 0.
      size += lastTargetedPhaseNumberByAttackerGUID1_.CalculateSize(_map_lastTargetedPhaseNumberByAttackerGUID1_codec);
      if (OverrideStructurePoints1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(OverrideStructurePoints1);
      }
      return size;
    }

    /// <summary>
    /// Overlays another message onto this one. Non-default scalars and strings from other overwrite
    /// this instance's values, and nested messages are merged recursively. A default in other never
    /// resets a field here, so a merge cannot set a field back to "", false or 0.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(BuildingDataContract other) {
      // Merging null does nothing and does not throw.
      if (other == null) {
        return;
      }
      // Example: if this instance holds "a" and other holds "", the value stays "a". If other
      // holds "b", it becomes "b".
      if (other.BuildingDefID1.Length != 0) {
        BuildingDefID1 = other.BuildingDefID1;
      }
      if (other.IsObjectiveTarget1 != false) {
        IsObjectiveTarget1 = other.IsObjectiveTarget1;
      }
      if (other.IsObjectiveActive1 != false) {
        IsObjectiveActive1 = other.IsObjectiveActive1;
      }
      // Nested messages are merged field by field, not replaced. Fields set on this side and
      // absent on the other side survive.
      if (other.serializableProtectedLOSTargetPositions1_ != null) {
        // Creates an empty target before merging, so the nested MergeFrom always has an instance
        // to write into. The other side's object is never shared.
        if (serializableProtectedLOSTargetPositions1_ == null) {
          serializableProtectedLOSTargetPositions1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        SerializableProtectedLOSTargetPositions1.MergeFrom(other.SerializableProtectedLOSTargetPositions1);
      }
      if (other.linkedSpawnerGUIDS1_ != null) {
        if (linkedSpawnerGUIDS1_ == null) {
          linkedSpawnerGUIDS1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        LinkedSpawnerGUIDS1.MergeFrom(other.LinkedSpawnerGUIDS1);
      }
      if (other.objectiveGUIDS1_ != null) {
        if (objectiveGUIDS1_ == null) {
          objectiveGUIDS1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ObjectiveGUIDS1.MergeFrom(other.ObjectiveGUIDS1);
      }
      if (other.OverrideBuildingName1.Length != 0) {
        OverrideBuildingName1 = other.OverrideBuildingName1;
      }
      if (other.statCollection1_ != null) {
        if (statCollection1_ == null) {
          statCollection1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        StatCollection1.MergeFrom(other.StatCollection1);
      }
      if (other.encounterTags1_ != null) {
        if (encounterTags1_ == null) {
          encounterTags1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        EncounterTags1.MergeFrom(other.EncounterTags1);
      }
      if (other.currentPosition1_ != null) {
        if (currentPosition1_ == null) {
          currentPosition1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        CurrentPosition1.MergeFrom(other.CurrentPosition1);
      }
      if (other.currentRotation1_ != null) {
        if (currentRotation1_ == null) {
          currentRotation1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        CurrentRotation1.MergeFrom(other.CurrentRotation1);
      }
      if (other.SerializableFlaggedForDeath1 != false) {
        SerializableFlaggedForDeath1 = other.SerializableFlaggedForDeath1;
      }
      if (other.SerializableHasHandledDeath1 != false) {
        SerializableHasHandledDeath1 = other.SerializableHasHandledDeath1;
      }
      if (other.deathMethod1_ != null) {
        if (deathMethod1_ == null) {
          deathMethod1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        DeathMethod1.MergeFrom(other.DeathMethod1);
      }
      if (other.DeathLocation1 != 0) {
        DeathLocation1 = other.DeathLocation1;
      }
      if (other.SerializableTeamId1.Length != 0) {
        SerializableTeamId1 = other.SerializableTeamId1;
      }
      if (other.IsForcedVisible1 != false) {
        IsForcedVisible1 = other.IsForcedVisible1;
      }
      if (other.headPosition1_ != null) {
        if (headPosition1_ == null) {
          headPosition1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        HeadPosition1.MergeFrom(other.HeadPosition1);
      }
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
      if (other.StartingStructure1 != 0F) {
        StartingStructure1 = other.StartingStructure1;
      }
      if (other.LastTargetedPhaseNumber1 != 0) {
        LastTargetedPhaseNumber1 = other.LastTargetedPhaseNumber1;
      }
      // Copies every entry of the other map into this one. MapField.Add throws ArgumentException
      // when a key already exists here, so a key present in both maps stops the merge partway,
      // after the fields before the map have been merged.
      lastTargetedPhaseNumberByAttackerGUID1_.Add(other.lastTargetedPhaseNumberByAttackerGUID1_);
      if (other.OverrideStructurePoints1 != 0) {
        OverrideStructurePoints1 = other.OverrideStructurePoints1;
      }
    }

    /// <summary>
    /// Reads wire-format input into this instance without clearing it first, so parsing into a used
    /// instance merges with its current contents. A scalar that appears more than once keeps its
    /// last value.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. Each case consumes exactly
      // the payload for its tag, so the next read starts at the next tag.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Unknown tags, and known fields arriving with an unexpected wire type, are skipped and
          // discarded. This class keeps no store for unknown fields, so writing the message back
          // drops them.
          default:
            input.SkipLastField();
            break;
          // Each case matches the full tag (field number and wire type), using the same values
          // WriteTo emits.
          case 10: {
            BuildingDefID1 = input.ReadString();
            break;
          }
          case 16: {
            IsObjectiveTarget1 = input.ReadBool();
            break;
          }
          case 24: {
            IsObjectiveActive1 = input.ReadBool();
            break;
          }
          // A repeated nested-message field is merged into the instance already there, rather than
          // replacing it, as the wire format requires.
          case 34: {
            if (serializableProtectedLOSTargetPositions1_ == null) {
              serializableProtectedLOSTargetPositions1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            // ReadMessage reads a length prefix and then parses only that many bytes into the
            // target.
            input.ReadMessage(serializableProtectedLOSTargetPositions1_);
            break;
          }
          case 42: {
            if (linkedSpawnerGUIDS1_ == null) {
              linkedSpawnerGUIDS1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(linkedSpawnerGUIDS1_);
            break;
          }
          case 50: {
            if (objectiveGUIDS1_ == null) {
              objectiveGUIDS1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(objectiveGUIDS1_);
            break;
          }
          case 58: {
            OverrideBuildingName1 = input.ReadString();
            break;
          }
          case 66: {
            if (statCollection1_ == null) {
              statCollection1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(statCollection1_);
            break;
          }
          case 74: {
            if (encounterTags1_ == null) {
              encounterTags1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(encounterTags1_);
            break;
          }
          case 82: {
            if (currentPosition1_ == null) {
              currentPosition1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(currentPosition1_);
            break;
          }
          case 90: {
            if (currentRotation1_ == null) {
              currentRotation1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(currentRotation1_);
            break;
          }
          case 96: {
            SerializableFlaggedForDeath1 = input.ReadBool();
            break;
          }
          case 104: {
            SerializableHasHandledDeath1 = input.ReadBool();
            break;
          }
          case 114: {
            if (deathMethod1_ == null) {
              deathMethod1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(deathMethod1_);
            break;
          }
          case 120: {
            DeathLocation1 = input.ReadInt32();
            break;
          }
          // The switch compares the decoded tag value, so the two wire bytes 130, 1 arrive here as
          // the single number 130.
          case 130: {
            SerializableTeamId1 = input.ReadString();
            break;
          }
          case 136: {
            IsForcedVisible1 = input.ReadBool();
            break;
          }
          case 146: {
            if (headPosition1_ == null) {
              headPosition1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(headPosition1_);
            break;
          }
          case 154: {
            GUID1 = input.ReadString();
            break;
          }
          // Only the fixed32 form of field 20 matches here. Any other wire type for field 20 falls
          // to the default case and is skipped.
          case 165: {
            StartingStructure1 = input.ReadFloat();
            break;
          }
          case 168: {
            LastTargetedPhaseNumber1 = input.ReadInt32();
            break;
          }
          // Each map entry arrives as its own tag-178 record. AddEntriesFrom decodes one entry per
          // call and stores it in the map.
          case 178: {
            lastTargetedPhaseNumberByAttackerGUID1_.AddEntriesFrom(input, _map_lastTargetedPhaseNumberByAttackerGUID1_codec);
            break;
          }
          case 184: {
            OverrideStructurePoints1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
