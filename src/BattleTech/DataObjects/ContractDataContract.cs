#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  /// <summary>
  /// Implements IMessage&lt;ContractDataContract&gt; so the protobuf runtime can parse, serialize,
  /// merge and format it. Because the class is sealed, every field the wire format knows about is
  /// declared here, and no subclass can add state that WriteTo and CalculateSize would silently
  /// miss. A new instance has every string empty, every number zero, every bool false, every nested
  /// message null and every map empty, and that is exactly the state for which WriteTo writes no
  /// bytes at all.
  /// </summary>
  public sealed class ContractDataContract : pb::IMessage<ContractDataContract> {
    /// <summary>
    /// Single shared parser for the type; its factory lambda builds a fresh empty instance for
    /// every parse, which MergeFrom(CodedInputStream) then fills, so two parsed messages never
    /// start from the same object.
    /// </summary>
    private static readonly pb::MessageParser<ContractDataContract> _parser = new pb::MessageParser<ContractDataContract>(() => new ContractDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ContractDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the schema up by position, as entry 112 in the message-type list of the
      // DataObjectsReflection file descriptor. That index has to agree with the order in which
      // that descriptor declares its messages; if messages are added or reordered there,
      // reflection-based code such as JsonFormatter would pair this class with the wrong field
      // definitions.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[112]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Explicit IMessage implementation so runtime code that holds only the interface reaches the
      // same static descriptor as callers that use the class name.
      get { return Descriptor; }
    }

    /// <summary>
    /// Leaves every field at its initializer value; all strings are "" and all maps are already
    /// allocated, so no property ever returns a null string or a null map.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ContractDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ContractDataContract(ContractDataContract other) : this() {
      mapName1_ = other.mapName1_;
      mapPath1_ = other.mapPath1_;
      mapMood1_ = other.mapMood1_;
      mapMoodIndex1_ = other.mapMoodIndex1_;
      encounterObjectGuid1_ = other.encounterObjectGuid1_;
      // The null test reads the backing field; when it is set, the property value is cloned and
      // stored through the setter, which accepts null. An absent message in the source therefore
      // stays absent in the copy instead of turning into an empty one, which matters because
      // WriteTo and Equals treat empty and absent differently.
      LanceConfiguration1 = other.lanceConfiguration1_ != null ? other.LanceConfiguration1.Clone() : null;
      LanceDefinitions1 = other.lanceDefinitions1_ != null ? other.LanceDefinitions1.Clone() : null;
      // MapField.Clone builds a separate map for the copy, so adding, removing or replacing
      // entries on one instance leaves the other's TeamFactions1 unchanged.
      teamFactions1_ = other.teamFactions1_.Clone();
      State1 = other.state1_ != null ? other.State1.Clone() : null;
      // A direct string assignment is a plain reference copy; sharing is harmless because the
      // value can never be modified in place, only replaced through the setter.
      name1_ = other.name1_;
      shortDescription1_ = other.shortDescription1_;
      longDescription1_ = other.longDescription1_;
      ObjectiveResults1 = other.objectiveResults1_ != null ? other.ObjectiveResults1.Clone() : null;
      ContractType1 = other.contractType1_ != null ? other.ContractType1.Clone() : null;
      SpawnOverrides1 = other.spawnOverrides1_ != null ? other.SpawnOverrides1.Clone() : null;
      abilityDefinitions1_ = other.abilityDefinitions1_.Clone();
      supportUnits1_ = other.supportUnits1_.Clone();
      simulated1_ = other.simulated1_;
      SimulatedEnemies1 = other.simulatedEnemies1_ != null ? other.SimulatedEnemies1.Clone() : null;
      SimulatedResult1 = other.simulatedResult1_ != null ? other.SimulatedResult1.Clone() : null;
      simulatedCompleteObjectiveMod1_ = other.simulatedCompleteObjectiveMod1_;
      mechsLoaded1_ = other.mechsLoaded1_;
      overrideDependenciesComplete1_ = other.overrideDependenciesComplete1_;
      loggingSalvageResults1_ = other.loggingSalvageResults1_;
      referencesJSON1_ = other.referencesJSON1_.Clone();
      Override1 = other.override1_ != null ? other.Override1.Clone() : null;
      usingExpiration1_ = other.usingExpiration1_;
      expirationTime1_ = other.expirationTime1_;
      carryOverNegotationValues1_ = other.carryOverNegotationValues1_;
      simGameContract1_ = other.simGameContract1_;
      difficultyAdjustment1_ = other.difficultyAdjustment1_;
      timeElapsed1_ = other.timeElapsed1_;
      SalvageResults1 = other.salvageResults1_ != null ? other.SalvageResults1.Clone() : null;
      reputationValueModifier1_ = other.reputationValueModifier1_;
      initialContractValue1_ = other.initialContractValue1_;
      percentageContractValue1_ = other.percentageContractValue1_;
      initialContractReputation1_ = other.initialContractReputation1_;
      percentageContractReputation1_ = other.percentageContractReputation1_;
      percentageContractSalvage1_ = other.percentageContractSalvage1_;
      moneyResults1_ = other.moneyResults1_;
      employerReputationResults1_ = other.employerReputationResults1_;
      targetReputationResults1_ = other.targetReputationResults1_;
      salvagePotential1_ = other.salvagePotential1_;
      destroyedEnemies1_ = other.destroyedEnemies1_;
      PlayerUnitResults1 = other.playerUnitResults1_ != null ? other.PlayerUnitResults1.Clone() : null;
      SimReport1 = other.simReport1_ != null ? other.SimReport1.Clone() : null;
      moraleOverride1_ = other.moraleOverride1_;
      goodFaithFailure1_ = other.goodFaithFailure1_;
      targetSystem1_ = other.targetSystem1_;
      experienceEarned1_ = other.experienceEarned1_;
      finalSalvageCount1_ = other.finalSalvageCount1_;
      finalPrioritySalvageCount1_ = other.finalPrioritySalvageCount1_;
      difficulty1_ = other.difficulty1_;
      OverrideField1 = other.overrideField1_ != null ? other.OverrideField1.Clone() : null;
      overrideID1_ = other.overrideID1_;
      TeamFactionKeys1 = other.teamFactionKeys1_ != null ? other.TeamFactionKeys1.Clone() : null;
      TeamFactionValues1 = other.teamFactionValues1_ != null ? other.TeamFactionValues1.Clone() : null;
      ContractObjectiveResults1 = other.contractObjectiveResults1_ != null ? other.ContractObjectiveResults1.Clone() : null;
      MissionObjectiveResultList1 = other.missionObjectiveResultList1_ != null ? other.MissionObjectiveResultList1.Clone() : null;
      gUID1_ = other.gUID1_;
      SerialziedContractOverride1 = other.serialziedContractOverride1_ != null ? other.SerialziedContractOverride1.Clone() : null;
      OpponentUnitResults1 = other.opponentUnitResults1_ != null ? other.OpponentUnitResults1.Clone() : null;
      targetSystemID1_ = other.targetSystemID1_;
      numSpawnUnits1_ = other.numSpawnUnits1_;
      TheMissionResult1 = other.theMissionResult1_ != null ? other.TheMissionResult1.Clone() : null;
      isGoodFaithEffort1_ = other.isGoodFaithEffort1_;
      ContractBiome1 = other.contractBiome1_ != null ? other.ContractBiome1.Clone() : null;
      resultsResolved1_ = other.resultsResolved1_;
      internalName1_ = other.internalName1_;
      internalShortDescription1_ = other.internalShortDescription1_;
      internalLongDescription1_ = other.internalLongDescription1_;
      contractTypeID1_ = other.contractTypeID1_;
      // The last of the five maps is cloned like the others; with int values there is nothing
      // nested to share between copy and source.
      teamFactionIDs1_ = other.teamFactionIDs1_.Clone();
    }

    /// <summary>
    /// Clone and the copy constructor must be updated together with every new field; a field left
    /// out here would silently reset to its default in every copy.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ContractDataContract Clone() {
      // Returns a deep copy through the copy constructor, so the result shares no mutable nested
      // message or map with this instance.
      return new ContractDataContract(this);
    }

    /// <summary>Field number for the "MapName1" field.</summary>
    public const int MapName1FieldNumber = 1;
    /// <summary>
    /// Strings start as "" rather than null so that the Length checks in GetHashCode, WriteTo,
    /// CalculateSize and MergeFrom can run without a null test; the setter keeps that invariant by
    /// rejecting null.
    /// </summary>
    private string mapName1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MapName1 {
      get { return mapName1_; }
      set {
        // ProtoPreconditions.CheckNotNull throws ArgumentNullException for null and otherwise
        // returns the value unchanged, so assigning null is an error rather than a way to clear
        // the field. Assigning "" clears it, and an empty string is then left out of the wire
        // output entirely.
        mapName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MapPath1" field.</summary>
    public const int MapPath1FieldNumber = 2;
    private string mapPath1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MapPath1 {
      get { return mapPath1_; }
      set {
        mapPath1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MapMood1" field.</summary>
    public const int MapMood1FieldNumber = 3;
    private string mapMood1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MapMood1 {
      get { return mapMood1_; }
      set {
        mapMood1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MapMoodIndex1" field.</summary>
    public const int MapMoodIndex1FieldNumber = 4;
    /// <summary>
    /// Scalar field with no separate presence flag: 0 stands for both unset and zero, so a value of
    /// 0 is never written by WriteTo, never folded into the hash and never copied by
    /// MergeFrom(ContractDataContract).
    /// </summary>
    private int mapMoodIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MapMoodIndex1 {
      get { return mapMoodIndex1_; }
      set {
        mapMoodIndex1_ = value;
      }
    }

    /// <summary>Field number for the "EncounterObjectGuid1" field.</summary>
    public const int EncounterObjectGuid1FieldNumber = 5;
    private string encounterObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterObjectGuid1 {
      get { return encounterObjectGuid1_; }
      set {
        encounterObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "LanceConfiguration1" field.</summary>
    public const int LanceConfiguration1FieldNumber = 6;
    /// <summary>
    /// Nested message fields use null for absent. An empty but non-null NestedClass is a different
    /// state: WriteTo still emits tag 50 and a zero length for it, and Equals reports it as unequal
    /// to null.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass lanceConfiguration1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass LanceConfiguration1 {
      get { return lanceConfiguration1_; }
      set {
        // Unlike the string setters there is no null check, because null is the legitimate way to
        // mark this nested message as absent.
        lanceConfiguration1_ = value;
      }
    }

    /// <summary>Field number for the "LanceDefinitions1" field.</summary>
    public const int LanceDefinitions1FieldNumber = 7;
    private global::BattleTech.DataObjects.FlattenedArray lanceDefinitions1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray LanceDefinitions1 {
      get { return lanceDefinitions1_; }
      set {
        lanceDefinitions1_ = value;
      }
    }

    /// <summary>Field number for the "TeamFactions1" field.</summary>
    public const int TeamFactions1FieldNumber = 8;
    /// <summary>
    /// Codec for map field 8. Each entry travels as a nested record tagged 66 (8 &lt;&lt; 3 | 2,
    /// length-delimited) that holds the string key under tag 10 (field 1, length-delimited) and the
    /// EnumMember value under tag 18 (field 2, length-delimited). The same codec object is passed
    /// to WriteTo, CalculateSize and AddEntriesFrom, so all three agree on that layout.
    /// </summary>
    private static readonly pbc::MapField<string, global::BattleTech.DataObjects.EnumMember>.Codec _map_teamFactions1_codec
        = new pbc::MapField<string, global::BattleTech.DataObjects.EnumMember>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForMessage(18, global::BattleTech.DataObjects.EnumMember.Parser), 66);
    /// <summary>
    /// Readonly and exposed only through a getter, so callers change the contents but can neither
    /// swap in another map nor set it to null; that is why WriteTo, Equals and GetHashCode use it
    /// without a null check.
    /// </summary>
    private readonly pbc::MapField<string, global::BattleTech.DataObjects.EnumMember> teamFactions1_ = new pbc::MapField<string, global::BattleTech.DataObjects.EnumMember>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<string, global::BattleTech.DataObjects.EnumMember> TeamFactions1 {
      get { return teamFactions1_; }
    }

    /// <summary>Field number for the "State1" field.</summary>
    public const int State1FieldNumber = 9;
    private global::BattleTech.DataObjects.EnumMember state1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember State1 {
      get { return state1_; }
      set {
        state1_ = value;
      }
    }

    /// <summary>Field number for the "Name1" field.</summary>
    public const int Name1FieldNumber = 10;
    private string name1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public string Name1 {
      get { return name1_; }
      set {
        name1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ShortDescription1" field.</summary>
    public const int ShortDescription1FieldNumber = 11;
    private string shortDescription1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public string ShortDescription1 {
      get { return shortDescription1_; }
      set {
        shortDescription1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "LongDescription1" field.</summary>
    public const int LongDescription1FieldNumber = 12;
    private string longDescription1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public string LongDescription1 {
      get { return longDescription1_; }
      set {
        longDescription1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ObjectiveResults1" field.</summary>
    public const int ObjectiveResults1FieldNumber = 13;
    private global::BattleTech.DataObjects.FlattenedArray objectiveResults1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.FlattenedArray ObjectiveResults1 {
      get { return objectiveResults1_; }
      set {
        objectiveResults1_ = value;
      }
    }

    /// <summary>Field number for the "ContractType1" field.</summary>
    public const int ContractType1FieldNumber = 14;
    private global::BattleTech.DataObjects.EnumMember contractType1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember ContractType1 {
      get { return contractType1_; }
      set {
        contractType1_ = value;
      }
    }

    /// <summary>Field number for the "SpawnOverrides1" field.</summary>
    public const int SpawnOverrides1FieldNumber = 15;
    private global::BattleTech.DataObjects.FlattenedArray spawnOverrides1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray SpawnOverrides1 {
      get { return spawnOverrides1_; }
      set {
        spawnOverrides1_ = value;
      }
    }

    /// <summary>Field number for the "AbilityDefinitions1" field.</summary>
    public const int AbilityDefinitions1FieldNumber = 16;
    /// <summary>
    /// Map on field 16 whose entries are tagged 130 (16 &lt;&lt; 3 | 2). Since 130 is over 127 the
    /// tag takes two varint bytes on the wire, a cost that the map's own CalculateSize already
    /// includes for every entry.
    /// </summary>
    private static readonly pbc::MapField<string, global::BattleTech.DataObjects.FlattenedArray>.Codec _map_abilityDefinitions1_codec
        = new pbc::MapField<string, global::BattleTech.DataObjects.FlattenedArray>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForMessage(18, global::BattleTech.DataObjects.FlattenedArray.Parser), 130);
    private readonly pbc::MapField<string, global::BattleTech.DataObjects.FlattenedArray> abilityDefinitions1_ = new pbc::MapField<string, global::BattleTech.DataObjects.FlattenedArray>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<string, global::BattleTech.DataObjects.FlattenedArray> AbilityDefinitions1 {
      get { return abilityDefinitions1_; }
    }

    /// <summary>Field number for the "SupportUnits1" field.</summary>
    public const int SupportUnits1FieldNumber = 17;
    /// <summary>
    /// Same string-to-FlattenedArray layout as AbilityDefinitions1 but on field 17 with entry tag
    /// 138 (17 &lt;&lt; 3 | 2); the two maps need separate codecs only because the outer tag
    /// differs.
    /// </summary>
    private static readonly pbc::MapField<string, global::BattleTech.DataObjects.FlattenedArray>.Codec _map_supportUnits1_codec
        = new pbc::MapField<string, global::BattleTech.DataObjects.FlattenedArray>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForMessage(18, global::BattleTech.DataObjects.FlattenedArray.Parser), 138);
    private readonly pbc::MapField<string, global::BattleTech.DataObjects.FlattenedArray> supportUnits1_ = new pbc::MapField<string, global::BattleTech.DataObjects.FlattenedArray>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<string, global::BattleTech.DataObjects.FlattenedArray> SupportUnits1 {
      get { return supportUnits1_; }
    }

    /// <summary>Field number for the "Simulated1" field.</summary>
    public const int Simulated1FieldNumber = 18;
    /// <summary>
    /// Bools are written as a one-byte varint only when true; false is the default and produces no
    /// bytes.
    /// </summary>
    private bool simulated1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Simulated1 {
      get { return simulated1_; }
      set {
        simulated1_ = value;
      }
    }

    /// <summary>Field number for the "SimulatedEnemies1" field.</summary>
    public const int SimulatedEnemies1FieldNumber = 19;
    private global::BattleTech.DataObjects.FlattenedArray simulatedEnemies1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray SimulatedEnemies1 {
      get { return simulatedEnemies1_; }
      set {
        simulatedEnemies1_ = value;
      }
    }

    /// <summary>Field number for the "SimulatedResult1" field.</summary>
    public const int SimulatedResult1FieldNumber = 20;
    private global::BattleTech.DataObjects.EnumMember simulatedResult1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember SimulatedResult1 {
      get { return simulatedResult1_; }
      set {
        simulatedResult1_ = value;
      }
    }

    /// <summary>Field number for the "SimulatedCompleteObjectiveMod1" field.</summary>
    public const int SimulatedCompleteObjectiveMod1FieldNumber = 21;
    /// <summary>
    /// Floats use the fixed four-byte little-endian encoding (wire type 5), so the tag for field 21
    /// is 21 &lt;&lt; 3 | 5 = 173 and CalculateSize charges a flat 2 + 4 bytes instead of a
    /// value-dependent length.
    /// </summary>
    private float simulatedCompleteObjectiveMod1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float SimulatedCompleteObjectiveMod1 {
      get { return simulatedCompleteObjectiveMod1_; }
      set {
        simulatedCompleteObjectiveMod1_ = value;
      }
    }

    /// <summary>Field number for the "MechsLoaded1" field.</summary>
    public const int MechsLoaded1FieldNumber = 22;
    private bool mechsLoaded1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public bool MechsLoaded1 {
      get { return mechsLoaded1_; }
      set {
        mechsLoaded1_ = value;
      }
    }

    /// <summary>Field number for the "OverrideDependenciesComplete1" field.</summary>
    public const int OverrideDependenciesComplete1FieldNumber = 23;
    private bool overrideDependenciesComplete1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public bool OverrideDependenciesComplete1 {
      get { return overrideDependenciesComplete1_; }
      set {
        overrideDependenciesComplete1_ = value;
      }
    }

    /// <summary>Field number for the "LoggingSalvageResults1" field.</summary>
    public const int LoggingSalvageResults1FieldNumber = 24;
    private bool loggingSalvageResults1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool LoggingSalvageResults1 {
      get { return loggingSalvageResults1_; }
      set {
        loggingSalvageResults1_ = value;
      }
    }

    /// <summary>Field number for the "ReferencesJSON1" field.</summary>
    public const int ReferencesJSON1FieldNumber = 25;
    /// <summary>
    /// Plain string-to-string map on field 25; both key and value are length-delimited (tags 10 and
    /// 18 inside each entry) and each entry is tagged 202 (25 &lt;&lt; 3 | 2).
    /// </summary>
    private static readonly pbc::MapField<string, string>.Codec _map_referencesJSON1_codec
        = new pbc::MapField<string, string>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForString(18), 202);
    private readonly pbc::MapField<string, string> referencesJSON1_ = new pbc::MapField<string, string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public pbc::MapField<string, string> ReferencesJSON1 {
      get { return referencesJSON1_; }
    }

    /// <summary>Field number for the "Override1" field.</summary>
    public const int Override1FieldNumber = 26;
    private global::BattleTech.DataObjects.NestedClass override1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.NestedClass Override1 {
      get { return override1_; }
      set {
        override1_ = value;
      }
    }

    /// <summary>Field number for the "UsingExpiration1" field.</summary>
    public const int UsingExpiration1FieldNumber = 27;
    private bool usingExpiration1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool UsingExpiration1 {
      get { return usingExpiration1_; }
      set {
        usingExpiration1_ = value;
      }
    }

    /// <summary>Field number for the "ExpirationTime1" field.</summary>
    public const int ExpirationTime1FieldNumber = 28;
    /// <summary>
    /// Int32 fields are varints: values 0 to 127 take one byte and 300 takes two, while any
    /// negative value is sign-extended to 64 bits and takes ten.
    /// </summary>
    private int expirationTime1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ExpirationTime1 {
      get { return expirationTime1_; }
      set {
        expirationTime1_ = value;
      }
    }

    /// <summary>Field number for the "CarryOverNegotationValues1" field.</summary>
    public const int CarryOverNegotationValues1FieldNumber = 29;
    private bool carryOverNegotationValues1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CarryOverNegotationValues1 {
      get { return carryOverNegotationValues1_; }
      set {
        carryOverNegotationValues1_ = value;
      }
    }

    /// <summary>Field number for the "SimGameContract1" field.</summary>
    public const int SimGameContract1FieldNumber = 30;
    private bool simGameContract1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SimGameContract1 {
      get { return simGameContract1_; }
      set {
        simGameContract1_ = value;
      }
    }

    /// <summary>Field number for the "DifficultyAdjustment1" field.</summary>
    public const int DifficultyAdjustment1FieldNumber = 31;
    private int difficultyAdjustment1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public int DifficultyAdjustment1 {
      get { return difficultyAdjustment1_; }
      set {
        difficultyAdjustment1_ = value;
      }
    }

    /// <summary>Field number for the "TimeElapsed1" field.</summary>
    public const int TimeElapsed1FieldNumber = 32;
    /// <summary>
    /// First field whose tag exceeds 255: 32 &lt;&lt; 3 | 5 = 261, which is why the reader's case
    /// label is 261 while WriteTo writes the two varint bytes 133, 2.
    /// </summary>
    private float timeElapsed1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float TimeElapsed1 {
      get { return timeElapsed1_; }
      set {
        timeElapsed1_ = value;
      }
    }

    /// <summary>Field number for the "SalvageResults1" field.</summary>
    public const int SalvageResults1FieldNumber = 33;
    private global::BattleTech.DataObjects.FlattenedArray salvageResults1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.FlattenedArray SalvageResults1 {
      get { return salvageResults1_; }
      set {
        salvageResults1_ = value;
      }
    }

    /// <summary>Field number for the "ReputationValueModifier1" field.</summary>
    public const int ReputationValueModifier1FieldNumber = 34;
    private float reputationValueModifier1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public float ReputationValueModifier1 {
      get { return reputationValueModifier1_; }
      set {
        reputationValueModifier1_ = value;
      }
    }

    /// <summary>Field number for the "InitialContractValue1" field.</summary>
    public const int InitialContractValue1FieldNumber = 35;
    private int initialContractValue1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int InitialContractValue1 {
      get { return initialContractValue1_; }
      set {
        initialContractValue1_ = value;
      }
    }

    /// <summary>Field number for the "PercentageContractValue1" field.</summary>
    public const int PercentageContractValue1FieldNumber = 36;
    private float percentageContractValue1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float PercentageContractValue1 {
      get { return percentageContractValue1_; }
      set {
        percentageContractValue1_ = value;
      }
    }

    /// <summary>Field number for the "InitialContractReputation1" field.</summary>
    public const int InitialContractReputation1FieldNumber = 37;
    private int initialContractReputation1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int InitialContractReputation1 {
      get { return initialContractReputation1_; }
      set {
        initialContractReputation1_ = value;
      }
    }

    /// <summary>Field number for the "PercentageContractReputation1" field.</summary>
    public const int PercentageContractReputation1FieldNumber = 38;
    private float percentageContractReputation1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float PercentageContractReputation1 {
      get { return percentageContractReputation1_; }
      set {
        percentageContractReputation1_ = value;
      }
    }

    /// <summary>Field number for the "PercentageContractSalvage1" field.</summary>
    public const int PercentageContractSalvage1FieldNumber = 39;
    private float percentageContractSalvage1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float PercentageContractSalvage1 {
      get { return percentageContractSalvage1_; }
      set {
        percentageContractSalvage1_ = value;
      }
    }

    /// <summary>Field number for the "MoneyResults1" field.</summary>
    public const int MoneyResults1FieldNumber = 40;
    private int moneyResults1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MoneyResults1 {
      get { return moneyResults1_; }
      set {
        moneyResults1_ = value;
      }
    }

    /// <summary>Field number for the "EmployerReputationResults1" field.</summary>
    public const int EmployerReputationResults1FieldNumber = 41;
    private int employerReputationResults1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int EmployerReputationResults1 {
      get { return employerReputationResults1_; }
      set {
        employerReputationResults1_ = value;
      }
    }

    /// <summary>Field number for the "TargetReputationResults1" field.</summary>
    public const int TargetReputationResults1FieldNumber = 42;
    private int targetReputationResults1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TargetReputationResults1 {
      get { return targetReputationResults1_; }
      set {
        targetReputationResults1_ = value;
      }
    }

    /// <summary>Field number for the "SalvagePotential1" field.</summary>
    public const int SalvagePotential1FieldNumber = 43;
    private int salvagePotential1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SalvagePotential1 {
      get { return salvagePotential1_; }
      set {
        salvagePotential1_ = value;
      }
    }

    /// <summary>Field number for the "DestroyedEnemies1" field.</summary>
    public const int DestroyedEnemies1FieldNumber = 44;
    private int destroyedEnemies1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DestroyedEnemies1 {
      get { return destroyedEnemies1_; }
      set {
        destroyedEnemies1_ = value;
      }
    }

    /// <summary>Field number for the "PlayerUnitResults1" field.</summary>
    public const int PlayerUnitResults1FieldNumber = 45;
    private global::BattleTech.DataObjects.FlattenedArray playerUnitResults1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray PlayerUnitResults1 {
      get { return playerUnitResults1_; }
      set {
        playerUnitResults1_ = value;
      }
    }

    /// <summary>Field number for the "SimReport1" field.</summary>
    public const int SimReport1FieldNumber = 46;
    private global::BattleTech.DataObjects.NestedClass simReport1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass SimReport1 {
      get { return simReport1_; }
      set {
        simReport1_ = value;
      }
    }

    /// <summary>Field number for the "MoraleOverride1" field.</summary>
    public const int MoraleOverride1FieldNumber = 47;
    private int moraleOverride1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MoraleOverride1 {
      get { return moraleOverride1_; }
      set {
        moraleOverride1_ = value;
      }
    }

    /// <summary>Field number for the "GoodFaithFailure1" field.</summary>
    public const int GoodFaithFailure1FieldNumber = 48;
    private bool goodFaithFailure1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public bool GoodFaithFailure1 {
      get { return goodFaithFailure1_; }
      set {
        goodFaithFailure1_ = value;
      }
    }

    /// <summary>Field number for the "TargetSystem1" field.</summary>
    public const int TargetSystem1FieldNumber = 49;
    private string targetSystem1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TargetSystem1 {
      get { return targetSystem1_; }
      set {
        targetSystem1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ExperienceEarned1" field.</summary>
    public const int ExperienceEarned1FieldNumber = 50;
    private int experienceEarned1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ExperienceEarned1 {
      get { return experienceEarned1_; }
      set {
        experienceEarned1_ = value;
      }
    }

    /// <summary>Field number for the "FinalSalvageCount1" field.</summary>
    public const int FinalSalvageCount1FieldNumber = 51;
    private int finalSalvageCount1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int FinalSalvageCount1 {
      get { return finalSalvageCount1_; }
      set {
        finalSalvageCount1_ = value;
      }
    }

    /// <summary>Field number for the "FinalPrioritySalvageCount1" field.</summary>
    public const int FinalPrioritySalvageCount1FieldNumber = 52;
    private int finalPrioritySalvageCount1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int FinalPrioritySalvageCount1 {
      get { return finalPrioritySalvageCount1_; }
      set {
        finalPrioritySalvageCount1_ = value;
      }
    }

    /// <summary>Field number for the "Difficulty1" field.</summary>
    public const int Difficulty1FieldNumber = 53;
    private int difficulty1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Difficulty1 {
      get { return difficulty1_; }
      set {
        difficulty1_ = value;
      }
    }

    /// <summary>Field number for the "OverrideField1" field.</summary>
    public const int OverrideField1FieldNumber = 54;
    private global::BattleTech.DataObjects.NestedClass overrideField1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.NestedClass OverrideField1 {
      get { return overrideField1_; }
      set {
        overrideField1_ = value;
      }
    }

    /// <summary>Field number for the "OverrideID1" field.</summary>
    public const int OverrideID1FieldNumber = 55;
    private string overrideID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string OverrideID1 {
      get { return overrideID1_; }
      set {
        overrideID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "TeamFactionKeys1" field.</summary>
    public const int TeamFactionKeys1FieldNumber = 56;
    /// <summary>
    /// TeamFactionKeys1 and TeamFactionValues1 are two independent optional FlattenedArray
    /// messages; nothing in this class keeps them the same length or ties them to the TeamFactions1
    /// or TeamFactionIDs1 maps.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray teamFactionKeys1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray TeamFactionKeys1 {
      get { return teamFactionKeys1_; }
      set {
        teamFactionKeys1_ = value;
      }
    }

    /// <summary>Field number for the "TeamFactionValues1" field.</summary>
    public const int TeamFactionValues1FieldNumber = 57;
    private global::BattleTech.DataObjects.FlattenedArray teamFactionValues1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray TeamFactionValues1 {
      get { return teamFactionValues1_; }
      set {
        teamFactionValues1_ = value;
      }
    }

    /// <summary>Field number for the "ContractObjectiveResults1" field.</summary>
    public const int ContractObjectiveResults1FieldNumber = 58;
    private global::BattleTech.DataObjects.FlattenedArray contractObjectiveResults1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.FlattenedArray ContractObjectiveResults1 {
      get { return contractObjectiveResults1_; }
      set {
        contractObjectiveResults1_ = value;
      }
    }

    /// <summary>Field number for the "MissionObjectiveResultList1" field.</summary>
    public const int MissionObjectiveResultList1FieldNumber = 59;
    private global::BattleTech.DataObjects.FlattenedArray missionObjectiveResultList1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray MissionObjectiveResultList1 {
      get { return missionObjectiveResultList1_; }
      set {
        missionObjectiveResultList1_ = value;
      }
    }

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 60;
    private string gUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "SerialziedContractOverride1" field.</summary>
    public const int SerialziedContractOverride1FieldNumber = 61;
    private global::BattleTech.DataObjects.NestedClass serialziedContractOverride1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass SerialziedContractOverride1 {
      get { return serialziedContractOverride1_; }
      set {
        serialziedContractOverride1_ = value;
      }
    }

    /// <summary>Field number for the "OpponentUnitResults1" field.</summary>
    public const int OpponentUnitResults1FieldNumber = 62;
    private global::BattleTech.DataObjects.FlattenedArray opponentUnitResults1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray OpponentUnitResults1 {
      get { return opponentUnitResults1_; }
      set {
        opponentUnitResults1_ = value;
      }
    }

    /// <summary>Field number for the "TargetSystemID1" field.</summary>
    public const int TargetSystemID1FieldNumber = 63;
    private string targetSystemID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TargetSystemID1 {
      get { return targetSystemID1_; }
      set {
        targetSystemID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "NumSpawnUnits1" field.</summary>
    public const int NumSpawnUnits1FieldNumber = 64;
    private int numSpawnUnits1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NumSpawnUnits1 {
      get { return numSpawnUnits1_; }
      set {
        numSpawnUnits1_ = value;
      }
    }

    /// <summary>Field number for the "TheMissionResult1" field.</summary>
    public const int TheMissionResult1FieldNumber = 65;
    private global::BattleTech.DataObjects.EnumMember theMissionResult1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember TheMissionResult1 {
      get { return theMissionResult1_; }
      set {
        theMissionResult1_ = value;
      }
    }

    /// <summary>Field number for the "IsGoodFaithEffort1" field.</summary>
    public const int IsGoodFaithEffort1FieldNumber = 66;
    private bool isGoodFaithEffort1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsGoodFaithEffort1 {
      get { return isGoodFaithEffort1_; }
      set {
        isGoodFaithEffort1_ = value;
      }
    }

    /// <summary>Field number for the "ContractBiome1" field.</summary>
    public const int ContractBiome1FieldNumber = 67;
    private global::BattleTech.DataObjects.EnumMember contractBiome1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember ContractBiome1 {
      get { return contractBiome1_; }
      set {
        contractBiome1_ = value;
      }
    }

    /// <summary>Field number for the "ResultsResolved1" field.</summary>
    public const int ResultsResolved1FieldNumber = 68;
    private bool resultsResolved1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ResultsResolved1 {
      get { return resultsResolved1_; }
      set {
        resultsResolved1_ = value;
      }
    }

    /// <summary>Field number for the "InternalName1" field.</summary>
    public const int InternalName1FieldNumber = 69;
    private string internalName1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string InternalName1 {
      get { return internalName1_; }
      set {
        internalName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "InternalShortDescription1" field.</summary>
    public const int InternalShortDescription1FieldNumber = 70;
    private string internalShortDescription1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string InternalShortDescription1 {
      get { return internalShortDescription1_; }
      set {
        internalShortDescription1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "InternalLongDescription1" field.</summary>
    public const int InternalLongDescription1FieldNumber = 71;
    private string internalLongDescription1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string InternalLongDescription1 {
      get { return internalLongDescription1_; }
      set {
        internalLongDescription1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ContractTypeID1" field.</summary>
    public const int ContractTypeID1FieldNumber = 72;
    private string contractTypeID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ContractTypeID1 {
      get { return contractTypeID1_; }
      set {
        contractTypeID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "TeamFactionIDs1" field.</summary>
    public const int TeamFactionIDs1FieldNumber = 73;
    /// <summary>
    /// Int-valued map on field 73: values are varints under entry tag 16 (field 2, wire type 0)
    /// rather than 18, and each entry is tagged 586 (73 &lt;&lt; 3 | 2), the largest tag this
    /// message reads.
    /// </summary>
    private static readonly pbc::MapField<string, int>.Codec _map_teamFactionIDs1_codec
        = new pbc::MapField<string, int>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForInt32(16), 586);
    private readonly pbc::MapField<string, int> teamFactionIDs1_ = new pbc::MapField<string, int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<string, int> TeamFactionIDs1 {
      get { return teamFactionIDs1_; }
    }

    /// <summary>
    /// Funnels untyped comparisons into the typed overload; the as cast yields null for any other
    /// type, which that overload reports as not equal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ContractDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ContractDataContract other) {
      // A null argument is never equal, even though a freshly built instance holds only defaults.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // The same reference short-circuits the field-by-field walk below.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Strings compare by value with the C# string operator, which is ordinal and case-sensitive,
      // so "Map" and "map" differ.
      if (MapName1 != other.MapName1) return false;
      if (MapPath1 != other.MapPath1) return false;
      if (MapMood1 != other.MapMood1) return false;
      if (MapMoodIndex1 != other.MapMoodIndex1) return false;
      if (EncounterObjectGuid1 != other.EncounterObjectGuid1) return false;
      // object.Equals treats two nulls as equal and one null as unequal before calling the
      // message's own Equals, so an absent nested message never equals an empty one.
      if (!object.Equals(LanceConfiguration1, other.LanceConfiguration1)) return false;
      if (!object.Equals(LanceDefinitions1, other.LanceDefinitions1)) return false;
      // MapField.Equals compares entries by key and value, so two maps holding the same entries
      // are equal whatever order they were added in.
      if (!TeamFactions1.Equals(other.TeamFactions1)) return false;
      if (!object.Equals(State1, other.State1)) return false;
      if (Name1 != other.Name1) return false;
      if (ShortDescription1 != other.ShortDescription1) return false;
      if (LongDescription1 != other.LongDescription1) return false;
      if (!object.Equals(ObjectiveResults1, other.ObjectiveResults1)) return false;
      if (!object.Equals(ContractType1, other.ContractType1)) return false;
      if (!object.Equals(SpawnOverrides1, other.SpawnOverrides1)) return false;
      if (!AbilityDefinitions1.Equals(other.AbilityDefinitions1)) return false;
      if (!SupportUnits1.Equals(other.SupportUnits1)) return false;
      if (Simulated1 != other.Simulated1) return false;
      if (!object.Equals(SimulatedEnemies1, other.SimulatedEnemies1)) return false;
      if (!object.Equals(SimulatedResult1, other.SimulatedResult1)) return false;
      // Floats compare with the plain != operator and no tolerance, so two values that differ only
      // in the last bit make the messages unequal.
      if (SimulatedCompleteObjectiveMod1 != other.SimulatedCompleteObjectiveMod1) return false;
      if (MechsLoaded1 != other.MechsLoaded1) return false;
      if (OverrideDependenciesComplete1 != other.OverrideDependenciesComplete1) return false;
      if (LoggingSalvageResults1 != other.LoggingSalvageResults1) return false;
      if (!ReferencesJSON1.Equals(other.ReferencesJSON1)) return false;
      if (!object.Equals(Override1, other.Override1)) return false;
      if (UsingExpiration1 != other.UsingExpiration1) return false;
      if (ExpirationTime1 != other.ExpirationTime1) return false;
      if (CarryOverNegotationValues1 != other.CarryOverNegotationValues1) return false;
      if (SimGameContract1 != other.SimGameContract1) return false;
      if (DifficultyAdjustment1 != other.DifficultyAdjustment1) return false;
      if (TimeElapsed1 != other.TimeElapsed1) return false;
      if (!object.Equals(SalvageResults1, other.SalvageResults1)) return false;
      if (ReputationValueModifier1 != other.ReputationValueModifier1) return false;
      if (InitialContractValue1 != other.InitialContractValue1) return false;
      if (PercentageContractValue1 != other.PercentageContractValue1) return false;
      if (InitialContractReputation1 != other.InitialContractReputation1) return false;
      if (PercentageContractReputation1 != other.PercentageContractReputation1) return false;
      if (PercentageContractSalvage1 != other.PercentageContractSalvage1) return false;
      if (MoneyResults1 != other.MoneyResults1) return false;
      if (EmployerReputationResults1 != other.EmployerReputationResults1) return false;
      if (TargetReputationResults1 != other.TargetReputationResults1) return false;
      if (SalvagePotential1 != other.SalvagePotential1) return false;
      if (DestroyedEnemies1 != other.DestroyedEnemies1) return false;
      if (!object.Equals(PlayerUnitResults1, other.PlayerUnitResults1)) return false;
      if (!object.Equals(SimReport1, other.SimReport1)) return false;
      if (MoraleOverride1 != other.MoraleOverride1) return false;
      if (GoodFaithFailure1 != other.GoodFaithFailure1) return false;
      if (TargetSystem1 != other.TargetSystem1) return false;
      if (ExperienceEarned1 != other.ExperienceEarned1) return false;
      if (FinalSalvageCount1 != other.FinalSalvageCount1) return false;
      if (FinalPrioritySalvageCount1 != other.FinalPrioritySalvageCount1) return false;
      if (Difficulty1 != other.Difficulty1) return false;
      if (!object.Equals(OverrideField1, other.OverrideField1)) return false;
      if (OverrideID1 != other.OverrideID1) return false;
      if (!object.Equals(TeamFactionKeys1, other.TeamFactionKeys1)) return false;
      if (!object.Equals(TeamFactionValues1, other.TeamFactionValues1)) return false;
      if (!object.Equals(ContractObjectiveResults1, other.ContractObjectiveResults1)) return false;
      if (!object.Equals(MissionObjectiveResultList1, other.MissionObjectiveResultList1)) return false;
      if (GUID1 != other.GUID1) return false;
      if (!object.Equals(SerialziedContractOverride1, other.SerialziedContractOverride1)) return false;
      if (!object.Equals(OpponentUnitResults1, other.OpponentUnitResults1)) return false;
      if (TargetSystemID1 != other.TargetSystemID1) return false;
      if (NumSpawnUnits1 != other.NumSpawnUnits1) return false;
      if (!object.Equals(TheMissionResult1, other.TheMissionResult1)) return false;
      if (IsGoodFaithEffort1 != other.IsGoodFaithEffort1) return false;
      if (!object.Equals(ContractBiome1, other.ContractBiome1)) return false;
      if (ResultsResolved1 != other.ResultsResolved1) return false;
      if (InternalName1 != other.InternalName1) return false;
      if (InternalShortDescription1 != other.InternalShortDescription1) return false;
      if (InternalLongDescription1 != other.InternalLongDescription1) return false;
      if (ContractTypeID1 != other.ContractTypeID1) return false;
      // Every field must match for the result to be true, so the order of these checks affects
      // only how soon a mismatch returns, not the answer.
      if (!TeamFactionIDs1.Equals(other.TeamFactionIDs1)) return false;
      return true;
    }

    /// <summary>
    /// Starts from 1 and XORs in the hash of each field that differs from its default, using the
    /// same default tests as WriteTo. Skipping defaults means a field that was never set and one
    /// set back to its default contribute nothing, which keeps equal instances on equal hashes as
    /// Equals requires. Any field added to Equals has to be added here too.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Example: with only MapMoodIndex1 = 5 set, the running value becomes 1 ^ 5 = 4, because
      // Int32.GetHashCode returns the number itself, before the map hashes are folded in.
      if (MapName1.Length != 0) hash ^= MapName1.GetHashCode();
      if (MapPath1.Length != 0) hash ^= MapPath1.GetHashCode();
      if (MapMood1.Length != 0) hash ^= MapMood1.GetHashCode();
      if (MapMoodIndex1 != 0) hash ^= MapMoodIndex1.GetHashCode();
      if (EncounterObjectGuid1.Length != 0) hash ^= EncounterObjectGuid1.GetHashCode();
      // The test uses the backing field because a null nested message has no hash to contribute.
      if (lanceConfiguration1_ != null) hash ^= LanceConfiguration1.GetHashCode();
      if (lanceDefinitions1_ != null) hash ^= LanceDefinitions1.GetHashCode();
      // Maps are hashed unconditionally; they are never null and an empty map has a fixed hash, so
      // no default test is needed.
      hash ^= TeamFactions1.GetHashCode();
      if (state1_ != null) hash ^= State1.GetHashCode();
      if (Name1.Length != 0) hash ^= Name1.GetHashCode();
      if (ShortDescription1.Length != 0) hash ^= ShortDescription1.GetHashCode();
      if (LongDescription1.Length != 0) hash ^= LongDescription1.GetHashCode();
      if (objectiveResults1_ != null) hash ^= ObjectiveResults1.GetHashCode();
      if (contractType1_ != null) hash ^= ContractType1.GetHashCode();
      if (spawnOverrides1_ != null) hash ^= SpawnOverrides1.GetHashCode();
      hash ^= AbilityDefinitions1.GetHashCode();
      hash ^= SupportUnits1.GetHashCode();
      if (Simulated1 != false) hash ^= Simulated1.GetHashCode();
      if (simulatedEnemies1_ != null) hash ^= SimulatedEnemies1.GetHashCode();
      if (simulatedResult1_ != null) hash ^= SimulatedResult1.GetHashCode();
      if (SimulatedCompleteObjectiveMod1 != 0F) hash ^= SimulatedCompleteObjectiveMod1.GetHashCode();
      if (MechsLoaded1 != false) hash ^= MechsLoaded1.GetHashCode();
      if (OverrideDependenciesComplete1 != false) hash ^= OverrideDependenciesComplete1.GetHashCode();
      if (LoggingSalvageResults1 != false) hash ^= LoggingSalvageResults1.GetHashCode();
      hash ^= ReferencesJSON1.GetHashCode();
      if (override1_ != null) hash ^= Override1.GetHashCode();
      if (UsingExpiration1 != false) hash ^= UsingExpiration1.GetHashCode();
      if (ExpirationTime1 != 0) hash ^= ExpirationTime1.GetHashCode();
      if (CarryOverNegotationValues1 != false) hash ^= CarryOverNegotationValues1.GetHashCode();
      if (SimGameContract1 != false) hash ^= SimGameContract1.GetHashCode();
      if (DifficultyAdjustment1 != 0) hash ^= DifficultyAdjustment1.GetHashCode();
      if (TimeElapsed1 != 0F) hash ^= TimeElapsed1.GetHashCode();
      if (salvageResults1_ != null) hash ^= SalvageResults1.GetHashCode();
      if (ReputationValueModifier1 != 0F) hash ^= ReputationValueModifier1.GetHashCode();
      if (InitialContractValue1 != 0) hash ^= InitialContractValue1.GetHashCode();
      if (PercentageContractValue1 != 0F) hash ^= PercentageContractValue1.GetHashCode();
      if (InitialContractReputation1 != 0) hash ^= InitialContractReputation1.GetHashCode();
      if (PercentageContractReputation1 != 0F) hash ^= PercentageContractReputation1.GetHashCode();
      if (PercentageContractSalvage1 != 0F) hash ^= PercentageContractSalvage1.GetHashCode();
      if (MoneyResults1 != 0) hash ^= MoneyResults1.GetHashCode();
      if (EmployerReputationResults1 != 0) hash ^= EmployerReputationResults1.GetHashCode();
      if (TargetReputationResults1 != 0) hash ^= TargetReputationResults1.GetHashCode();
      if (SalvagePotential1 != 0) hash ^= SalvagePotential1.GetHashCode();
      if (DestroyedEnemies1 != 0) hash ^= DestroyedEnemies1.GetHashCode();
      if (playerUnitResults1_ != null) hash ^= PlayerUnitResults1.GetHashCode();
      if (simReport1_ != null) hash ^= SimReport1.GetHashCode();
      if (MoraleOverride1 != 0) hash ^= MoraleOverride1.GetHashCode();
      if (GoodFaithFailure1 != false) hash ^= GoodFaithFailure1.GetHashCode();
      if (TargetSystem1.Length != 0) hash ^= TargetSystem1.GetHashCode();
      if (ExperienceEarned1 != 0) hash ^= ExperienceEarned1.GetHashCode();
      if (FinalSalvageCount1 != 0) hash ^= FinalSalvageCount1.GetHashCode();
      if (FinalPrioritySalvageCount1 != 0) hash ^= FinalPrioritySalvageCount1.GetHashCode();
      if (Difficulty1 != 0) hash ^= Difficulty1.GetHashCode();
      if (overrideField1_ != null) hash ^= OverrideField1.GetHashCode();
      if (OverrideID1.Length != 0) hash ^= OverrideID1.GetHashCode();
      if (teamFactionKeys1_ != null) hash ^= TeamFactionKeys1.GetHashCode();
      if (teamFactionValues1_ != null) hash ^= TeamFactionValues1.GetHashCode();
      if (contractObjectiveResults1_ != null) hash ^= ContractObjectiveResults1.GetHashCode();
      if (missionObjectiveResultList1_ != null) hash ^= MissionObjectiveResultList1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      if (serialziedContractOverride1_ != null) hash ^= SerialziedContractOverride1.GetHashCode();
      if (opponentUnitResults1_ != null) hash ^= OpponentUnitResults1.GetHashCode();
      if (TargetSystemID1.Length != 0) hash ^= TargetSystemID1.GetHashCode();
      if (NumSpawnUnits1 != 0) hash ^= NumSpawnUnits1.GetHashCode();
      if (theMissionResult1_ != null) hash ^= TheMissionResult1.GetHashCode();
      if (IsGoodFaithEffort1 != false) hash ^= IsGoodFaithEffort1.GetHashCode();
      if (contractBiome1_ != null) hash ^= ContractBiome1.GetHashCode();
      if (ResultsResolved1 != false) hash ^= ResultsResolved1.GetHashCode();
      if (InternalName1.Length != 0) hash ^= InternalName1.GetHashCode();
      if (InternalShortDescription1.Length != 0) hash ^= InternalShortDescription1.GetHashCode();
      if (InternalLongDescription1.Length != 0) hash ^= InternalLongDescription1.GetHashCode();
      if (ContractTypeID1.Length != 0) hash ^= ContractTypeID1.GetHashCode();
      hash ^= TeamFactionIDs1.GetHashCode();
      return hash;
    }

    /// <summary>
    /// Gives a JSON rendering through JsonFormatter.ToDiagnosticString for logs and debugging; it
    /// is not the binary format and nothing in this class reads it back.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Serializes the message into output in ascending field-number order, skipping every field
    /// still at its default. Each present field is a raw tag (field number &lt;&lt; 3 | wire type,
    /// as a varint) followed by the value. CalculateSize must count exactly these bytes and
    /// MergeFrom(CodedInputStream) must accept every tag written here, so any change to a condition
    /// or a tag has to be repeated in both.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Example: MapName1 = "abc" writes tag 10 (field 1, wire type 2), a length byte 3 and the
      // three UTF-8 bytes, five bytes in all; an empty MapName1 writes nothing.
      if (MapName1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(MapName1);
      }
      if (MapPath1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(MapPath1);
      }
      if (MapMood1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(MapMood1);
      }
      if (MapMoodIndex1 != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(MapMoodIndex1);
      }
      if (EncounterObjectGuid1.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(EncounterObjectGuid1);
      }
      // The test is on the backing field, not on an empty check, so a present but empty nested
      // message is still written as tag 50 followed by length 0.
      if (lanceConfiguration1_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(LanceConfiguration1);
      }
      if (lanceDefinitions1_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(LanceDefinitions1);
      }
      // The map writes its own entries, one length-delimited record per key under tag 66, and
      // nothing when empty; its place in the sequence keeps field-number order.
      teamFactions1_.WriteTo(output, _map_teamFactions1_codec);
      if (state1_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(State1);
      }
      if (Name1.Length != 0) {
        output.WriteRawTag(82);
        output.WriteString(Name1);
      }
      if (ShortDescription1.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(ShortDescription1);
      }
      if (LongDescription1.Length != 0) {
        output.WriteRawTag(98);
        output.WriteString(LongDescription1);
      }
      if (objectiveResults1_ != null) {
        output.WriteRawTag(106);
        output.WriteMessage(ObjectiveResults1);
      }
      if (contractType1_ != null) {
        output.WriteRawTag(114);
        output.WriteMessage(ContractType1);
      }
      if (spawnOverrides1_ != null) {
        output.WriteRawTag(122);
        output.WriteMessage(SpawnOverrides1);
      }
      abilityDefinitions1_.WriteTo(output, _map_abilityDefinitions1_codec);
      supportUnits1_.WriteTo(output, _map_supportUnits1_codec);
      if (Simulated1 != false) {
        // From field 16 on, tags exceed 127 and need two varint bytes: 18 << 3 | 0 = 144 is
        // emitted as 144 (low seven bits 16 plus the continuation bit 128) and then 1 (144 >> 7).
        output.WriteRawTag(144, 1);
        output.WriteBool(Simulated1);
      }
      if (simulatedEnemies1_ != null) {
        output.WriteRawTag(154, 1);
        output.WriteMessage(SimulatedEnemies1);
      }
      if (simulatedResult1_ != null) {
        output.WriteRawTag(162, 1);
        output.WriteMessage(SimulatedResult1);
      }
      if (SimulatedCompleteObjectiveMod1 != 0F) {
        // Field 21 with wire type 5: tag 173 splits into 173 (45 plus 128) and 1, followed by the
        // float's four bytes.
        output.WriteRawTag(173, 1);
        output.WriteFloat(SimulatedCompleteObjectiveMod1);
      }
      if (MechsLoaded1 != false) {
        output.WriteRawTag(176, 1);
        output.WriteBool(MechsLoaded1);
      }
      if (OverrideDependenciesComplete1 != false) {
        output.WriteRawTag(184, 1);
        output.WriteBool(OverrideDependenciesComplete1);
      }
      if (LoggingSalvageResults1 != false) {
        output.WriteRawTag(192, 1);
        output.WriteBool(LoggingSalvageResults1);
      }
      referencesJSON1_.WriteTo(output, _map_referencesJSON1_codec);
      if (override1_ != null) {
        output.WriteRawTag(210, 1);
        output.WriteMessage(Override1);
      }
      if (UsingExpiration1 != false) {
        output.WriteRawTag(216, 1);
        output.WriteBool(UsingExpiration1);
      }
      if (ExpirationTime1 != 0) {
        output.WriteRawTag(224, 1);
        output.WriteInt32(ExpirationTime1);
      }
      if (CarryOverNegotationValues1 != false) {
        output.WriteRawTag(232, 1);
        output.WriteBool(CarryOverNegotationValues1);
      }
      if (SimGameContract1 != false) {
        output.WriteRawTag(240, 1);
        output.WriteBool(SimGameContract1);
      }
      if (DifficultyAdjustment1 != 0) {
        output.WriteRawTag(248, 1);
        output.WriteInt32(DifficultyAdjustment1);
      }
      if (TimeElapsed1 != 0F) {
        // Tag 261 for field 32: its low seven bits 5 plus 128 give 133, and 261 >> 7 gives 2.
        output.WriteRawTag(133, 2);
        output.WriteFloat(TimeElapsed1);
      }
      if (salvageResults1_ != null) {
        output.WriteRawTag(138, 2);
        output.WriteMessage(SalvageResults1);
      }
      if (ReputationValueModifier1 != 0F) {
        output.WriteRawTag(149, 2);
        output.WriteFloat(ReputationValueModifier1);
      }
      if (InitialContractValue1 != 0) {
        output.WriteRawTag(152, 2);
        output.WriteInt32(InitialContractValue1);
      }
      if (PercentageContractValue1 != 0F) {
        output.WriteRawTag(165, 2);
        output.WriteFloat(PercentageContractValue1);
      }
      if (InitialContractReputation1 != 0) {
        output.WriteRawTag(168, 2);
        output.WriteInt32(InitialContractReputation1);
      }
      if (PercentageContractReputation1 != 0F) {
        output.WriteRawTag(181, 2);
        output.WriteFloat(PercentageContractReputation1);
      }
      if (PercentageContractSalvage1 != 0F) {
        output.WriteRawTag(189, 2);
        output.WriteFloat(PercentageContractSalvage1);
      }
      if (MoneyResults1 != 0) {
        output.WriteRawTag(192, 2);
        output.WriteInt32(MoneyResults1);
      }
      if (EmployerReputationResults1 != 0) {
        output.WriteRawTag(200, 2);
        output.WriteInt32(EmployerReputationResults1);
      }
      if (TargetReputationResults1 != 0) {
        output.WriteRawTag(208, 2);
        output.WriteInt32(TargetReputationResults1);
      }
      if (SalvagePotential1 != 0) {
        output.WriteRawTag(216, 2);
        output.WriteInt32(SalvagePotential1);
      }
      if (DestroyedEnemies1 != 0) {
        output.WriteRawTag(224, 2);
        output.WriteInt32(DestroyedEnemies1);
      }
      if (playerUnitResults1_ != null) {
        output.WriteRawTag(234, 2);
        output.WriteMessage(PlayerUnitResults1);
      }
      if (simReport1_ != null) {
        output.WriteRawTag(242, 2);
        output.WriteMessage(SimReport1);
      }
      if (MoraleOverride1 != 0) {
        output.WriteRawTag(248, 2);
        output.WriteInt32(MoraleOverride1);
      }
      if (GoodFaithFailure1 != false) {
        // Field 48 with wire type 0: tag 384 becomes the bytes 128 (0 plus 128) and 3 (384 >> 7).
        output.WriteRawTag(128, 3);
        output.WriteBool(GoodFaithFailure1);
      }
      if (TargetSystem1.Length != 0) {
        output.WriteRawTag(138, 3);
        output.WriteString(TargetSystem1);
      }
      if (ExperienceEarned1 != 0) {
        output.WriteRawTag(144, 3);
        output.WriteInt32(ExperienceEarned1);
      }
      if (FinalSalvageCount1 != 0) {
        output.WriteRawTag(152, 3);
        output.WriteInt32(FinalSalvageCount1);
      }
      if (FinalPrioritySalvageCount1 != 0) {
        output.WriteRawTag(160, 3);
        output.WriteInt32(FinalPrioritySalvageCount1);
      }
      if (Difficulty1 != 0) {
        output.WriteRawTag(168, 3);
        output.WriteInt32(Difficulty1);
      }
      if (overrideField1_ != null) {
        output.WriteRawTag(178, 3);
        output.WriteMessage(OverrideField1);
      }
      if (OverrideID1.Length != 0) {
        output.WriteRawTag(186, 3);
        output.WriteString(OverrideID1);
      }
      if (teamFactionKeys1_ != null) {
        output.WriteRawTag(194, 3);
        output.WriteMessage(TeamFactionKeys1);
      }
      if (teamFactionValues1_ != null) {
        output.WriteRawTag(202, 3);
        output.WriteMessage(TeamFactionValues1);
      }
      if (contractObjectiveResults1_ != null) {
        output.WriteRawTag(210, 3);
        output.WriteMessage(ContractObjectiveResults1);
      }
      if (missionObjectiveResultList1_ != null) {
        output.WriteRawTag(218, 3);
        output.WriteMessage(MissionObjectiveResultList1);
      }
      if (GUID1.Length != 0) {
        output.WriteRawTag(226, 3);
        output.WriteString(GUID1);
      }
      if (serialziedContractOverride1_ != null) {
        output.WriteRawTag(234, 3);
        output.WriteMessage(SerialziedContractOverride1);
      }
      if (opponentUnitResults1_ != null) {
        output.WriteRawTag(242, 3);
        output.WriteMessage(OpponentUnitResults1);
      }
      if (TargetSystemID1.Length != 0) {
        output.WriteRawTag(250, 3);
        output.WriteString(TargetSystemID1);
      }
      if (NumSpawnUnits1 != 0) {
        // Field 64: tag 512 encodes as 128 and 4, the first tag here whose second byte is 4.
        output.WriteRawTag(128, 4);
        output.WriteInt32(NumSpawnUnits1);
      }
      if (theMissionResult1_ != null) {
        output.WriteRawTag(138, 4);
        output.WriteMessage(TheMissionResult1);
      }
      if (IsGoodFaithEffort1 != false) {
        output.WriteRawTag(144, 4);
        output.WriteBool(IsGoodFaithEffort1);
      }
      if (contractBiome1_ != null) {
        output.WriteRawTag(154, 4);
        output.WriteMessage(ContractBiome1);
      }
      if (ResultsResolved1 != false) {
        output.WriteRawTag(160, 4);
        output.WriteBool(ResultsResolved1);
      }
      if (InternalName1.Length != 0) {
        output.WriteRawTag(170, 4);
        output.WriteString(InternalName1);
      }
      if (InternalShortDescription1.Length != 0) {
        output.WriteRawTag(178, 4);
        output.WriteString(InternalShortDescription1);
      }
      if (InternalLongDescription1.Length != 0) {
        output.WriteRawTag(186, 4);
        output.WriteString(InternalLongDescription1);
      }
      if (ContractTypeID1.Length != 0) {
        output.WriteRawTag(194, 4);
        output.WriteString(ContractTypeID1);
      }
      // The int-valued map closes the output as the highest field number, one entry record per key
      // under tag 586.
      teamFactionIDs1_.WriteTo(output, _map_teamFactionIDs1_codec);
    }

    /// <summary>
    /// Returns the exact number of bytes WriteTo would produce for the current state, field by
    /// field with the same default tests. The runtime uses this size to write the length prefix
    /// when the message is nested in another, so any drift from WriteTo corrupts the enclosing
    /// message.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MapName1.Length != 0) {
        // One tag byte because field numbers 1 to 15 fit in a single-byte tag; ComputeStringSize
        // adds the length prefix to the UTF-8 byte count, so "abc" gives 1 + (1 + 3) = 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MapName1);
      }
      if (MapPath1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MapPath1);
      }
      if (MapMood1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MapMood1);
      }
      if (MapMoodIndex1 != 0) {
        // Value-dependent varint size: MapMoodIndex1 = 5 costs 1 + 1 = 2 bytes, 300 costs 1 + 2 =
        // 3, and -1 costs 1 + 10 = 11 because negative int32 values are sign-extended.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MapMoodIndex1);
      }
      if (EncounterObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectGuid1);
      }
      if (lanceConfiguration1_ != null) {
        // ComputeMessageSize adds the nested message's length prefix to that message's own
        // CalculateSize, so the size of a deep tree is computed recursively from the leaves up.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LanceConfiguration1);
      }
      if (lanceDefinitions1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LanceDefinitions1);
      }
      // The map's CalculateSize already includes the tag bytes for every entry, so no separate tag
      // cost is added here.
      size += teamFactions1_.CalculateSize(_map_teamFactions1_codec);
      if (state1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(State1);
      }
      if (Name1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name1);
      }
      if (ShortDescription1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ShortDescription1);
      }
      if (LongDescription1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(LongDescription1);
      }
      if (objectiveResults1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ObjectiveResults1);
      }
      if (contractType1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ContractType1);
      }
      if (spawnOverrides1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SpawnOverrides1);
      }
      size += abilityDefinitions1_.CalculateSize(_map_abilityDefinitions1_codec);
      size += supportUnits1_.CalculateSize(_map_supportUnits1_codec);
      if (Simulated1 != false) {
        // Fields 16 and above cost two tag bytes; a true bool adds one value byte, giving the
        // constant 2 + 1 = 3.
        size += 2 + 1;
      }
      if (simulatedEnemies1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SimulatedEnemies1);
      }
      if (simulatedResult1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SimulatedResult1);
      }
      if (SimulatedCompleteObjectiveMod1 != 0F) {
        // Float: two tag bytes plus a fixed four-byte value, whatever its magnitude.
        size += 2 + 4;
      }
      if (MechsLoaded1 != false) {
        size += 2 + 1;
      }
      if (OverrideDependenciesComplete1 != false) {
        size += 2 + 1;
      }
      if (LoggingSalvageResults1 != false) {
        size += 2 + 1;
      }
      size += referencesJSON1_.CalculateSize(_map_referencesJSON1_codec);
      if (override1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Override1);
      }
      if (UsingExpiration1 != false) {
        size += 2 + 1;
      }
      if (ExpirationTime1 != 0) {
        // ExpirationTime1 = 300 costs 2 + 2 = 4 bytes; a value of 0 costs nothing because it is
        // skipped.
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(ExpirationTime1);
      }
      if (CarryOverNegotationValues1 != false) {
        size += 2 + 1;
      }
      if (SimGameContract1 != false) {
        size += 2 + 1;
      }
      if (DifficultyAdjustment1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(DifficultyAdjustment1);
      }
      if (TimeElapsed1 != 0F) {
        size += 2 + 4;
      }
      if (salvageResults1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SalvageResults1);
      }
      if (ReputationValueModifier1 != 0F) {
        size += 2 + 4;
      }
      if (InitialContractValue1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(InitialContractValue1);
      }
      if (PercentageContractValue1 != 0F) {
        size += 2 + 4;
      }
      if (InitialContractReputation1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(InitialContractReputation1);
      }
      if (PercentageContractReputation1 != 0F) {
        size += 2 + 4;
      }
      if (PercentageContractSalvage1 != 0F) {
        size += 2 + 4;
      }
      if (MoneyResults1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(MoneyResults1);
      }
      if (EmployerReputationResults1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(EmployerReputationResults1);
      }
      if (TargetReputationResults1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(TargetReputationResults1);
      }
      if (SalvagePotential1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(SalvagePotential1);
      }
      if (DestroyedEnemies1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(DestroyedEnemies1);
      }
      if (playerUnitResults1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(PlayerUnitResults1);
      }
      if (simReport1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SimReport1);
      }
      if (MoraleOverride1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(MoraleOverride1);
      }
      if (GoodFaithFailure1 != false) {
        size += 2 + 1;
      }
      if (TargetSystem1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(TargetSystem1);
      }
      if (ExperienceEarned1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(ExperienceEarned1);
      }
      if (FinalSalvageCount1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(FinalSalvageCount1);
      }
      if (FinalPrioritySalvageCount1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(FinalPrioritySalvageCount1);
      }
      if (Difficulty1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(Difficulty1);
      }
      if (overrideField1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(OverrideField1);
      }
      if (OverrideID1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(OverrideID1);
      }
      if (teamFactionKeys1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(TeamFactionKeys1);
      }
      if (teamFactionValues1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(TeamFactionValues1);
      }
      if (contractObjectiveResults1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ContractObjectiveResults1);
      }
      if (missionObjectiveResultList1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MissionObjectiveResultList1);
      }
      if (GUID1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      if (serialziedContractOverride1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SerialziedContractOverride1);
      }
      if (opponentUnitResults1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(OpponentUnitResults1);
      }
      if (TargetSystemID1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(TargetSystemID1);
      }
      if (NumSpawnUnits1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(NumSpawnUnits1);
      }
      if (theMissionResult1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(TheMissionResult1);
      }
      if (IsGoodFaithEffort1 != false) {
        size += 2 + 1;
      }
      if (contractBiome1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ContractBiome1);
      }
      if (ResultsResolved1 != false) {
        size += 2 + 1;
      }
      if (InternalName1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(InternalName1);
      }
      if (InternalShortDescription1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(InternalShortDescription1);
      }
      if (InternalLongDescription1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(InternalLongDescription1);
      }
      if (ContractTypeID1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ContractTypeID1);
      }
      size += teamFactionIDs1_.CalculateSize(_map_teamFactionIDs1_codec);
      // Sum of all present fields; an instance holding only defaults returns 0.
      return size;
    }

    /// <summary>
    /// Folds other into this instance field by field. Scalars and strings are copied only when
    /// other's value is not the default, so a 0, false or "" in other never clears a value already
    /// held here. Nested messages are merged recursively instead of replaced, and map entries from
    /// other are added to this instance's maps.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ContractDataContract other) {
      // A null other leaves this instance unchanged instead of throwing.
      if (other == null) {
        return;
      }
      // Example: with this.MapName1 = "a", a merge from other.MapName1 = "" keeps "a", while
      // other.MapName1 = "b" replaces it with "b".
      if (other.MapName1.Length != 0) {
        MapName1 = other.MapName1;
      }
      if (other.MapPath1.Length != 0) {
        MapPath1 = other.MapPath1;
      }
      if (other.MapMood1.Length != 0) {
        MapMood1 = other.MapMood1;
      }
      if (other.MapMoodIndex1 != 0) {
        MapMoodIndex1 = other.MapMoodIndex1;
      }
      if (other.EncounterObjectGuid1.Length != 0) {
        EncounterObjectGuid1 = other.EncounterObjectGuid1;
      }
      // If this side has no LanceConfiguration1 yet, an empty one is created first so the merge
      // has a target; the nested MergeFrom then applies the same non-default rules one level down,
      // so this instance gets its own object instead of holding other's.
      if (other.lanceConfiguration1_ != null) {
        if (lanceConfiguration1_ == null) {
          lanceConfiguration1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        LanceConfiguration1.MergeFrom(other.LanceConfiguration1);
      }
      if (other.lanceDefinitions1_ != null) {
        if (lanceDefinitions1_ == null) {
          lanceDefinitions1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        LanceDefinitions1.MergeFrom(other.LanceDefinitions1);
      }
      // Entries from other's TeamFactions1 are added to this map; other's map itself is left as it
      // was.
      teamFactions1_.Add(other.teamFactions1_);
      if (other.state1_ != null) {
        if (state1_ == null) {
          state1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        State1.MergeFrom(other.State1);
      }
      if (other.Name1.Length != 0) {
        Name1 = other.Name1;
      }
      if (other.ShortDescription1.Length != 0) {
        ShortDescription1 = other.ShortDescription1;
      }
      if (other.LongDescription1.Length != 0) {
        LongDescription1 = other.LongDescription1;
      }
      if (other.objectiveResults1_ != null) {
        if (objectiveResults1_ == null) {
          objectiveResults1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ObjectiveResults1.MergeFrom(other.ObjectiveResults1);
      }
      if (other.contractType1_ != null) {
        if (contractType1_ == null) {
          contractType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        ContractType1.MergeFrom(other.ContractType1);
      }
      if (other.spawnOverrides1_ != null) {
        if (spawnOverrides1_ == null) {
          spawnOverrides1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        SpawnOverrides1.MergeFrom(other.SpawnOverrides1);
      }
      abilityDefinitions1_.Add(other.abilityDefinitions1_);
      supportUnits1_.Add(other.supportUnits1_);
      // Only true is copied, so a bool that is already true here stays true even when other holds
      // false.
      if (other.Simulated1 != false) {
        Simulated1 = other.Simulated1;
      }
      if (other.simulatedEnemies1_ != null) {
        if (simulatedEnemies1_ == null) {
          simulatedEnemies1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        SimulatedEnemies1.MergeFrom(other.SimulatedEnemies1);
      }
      if (other.simulatedResult1_ != null) {
        if (simulatedResult1_ == null) {
          simulatedResult1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        SimulatedResult1.MergeFrom(other.SimulatedResult1);
      }
      // Only a non-zero float overwrites, so merging can never reset this value to 0F.
      if (other.SimulatedCompleteObjectiveMod1 != 0F) {
        SimulatedCompleteObjectiveMod1 = other.SimulatedCompleteObjectiveMod1;
      }
      if (other.MechsLoaded1 != false) {
        MechsLoaded1 = other.MechsLoaded1;
      }
      if (other.OverrideDependenciesComplete1 != false) {
        OverrideDependenciesComplete1 = other.OverrideDependenciesComplete1;
      }
      if (other.LoggingSalvageResults1 != false) {
        LoggingSalvageResults1 = other.LoggingSalvageResults1;
      }
      referencesJSON1_.Add(other.referencesJSON1_);
      if (other.override1_ != null) {
        if (override1_ == null) {
          override1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Override1.MergeFrom(other.Override1);
      }
      if (other.UsingExpiration1 != false) {
        UsingExpiration1 = other.UsingExpiration1;
      }
      if (other.ExpirationTime1 != 0) {
        ExpirationTime1 = other.ExpirationTime1;
      }
      if (other.CarryOverNegotationValues1 != false) {
        CarryOverNegotationValues1 = other.CarryOverNegotationValues1;
      }
      if (other.SimGameContract1 != false) {
        SimGameContract1 = other.SimGameContract1;
      }
      if (other.DifficultyAdjustment1 != 0) {
        DifficultyAdjustment1 = other.DifficultyAdjustment1;
      }
      if (other.TimeElapsed1 != 0F) {
        TimeElapsed1 = other.TimeElapsed1;
      }
      if (other.salvageResults1_ != null) {
        if (salvageResults1_ == null) {
          salvageResults1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        SalvageResults1.MergeFrom(other.SalvageResults1);
      }
      if (other.ReputationValueModifier1 != 0F) {
        ReputationValueModifier1 = other.ReputationValueModifier1;
      }
      if (other.InitialContractValue1 != 0) {
        InitialContractValue1 = other.InitialContractValue1;
      }
      if (other.PercentageContractValue1 != 0F) {
        PercentageContractValue1 = other.PercentageContractValue1;
      }
      if (other.InitialContractReputation1 != 0) {
        InitialContractReputation1 = other.InitialContractReputation1;
      }
      if (other.PercentageContractReputation1 != 0F) {
        PercentageContractReputation1 = other.PercentageContractReputation1;
      }
      if (other.PercentageContractSalvage1 != 0F) {
        PercentageContractSalvage1 = other.PercentageContractSalvage1;
      }
      if (other.MoneyResults1 != 0) {
        MoneyResults1 = other.MoneyResults1;
      }
      if (other.EmployerReputationResults1 != 0) {
        EmployerReputationResults1 = other.EmployerReputationResults1;
      }
      if (other.TargetReputationResults1 != 0) {
        TargetReputationResults1 = other.TargetReputationResults1;
      }
      if (other.SalvagePotential1 != 0) {
        SalvagePotential1 = other.SalvagePotential1;
      }
      if (other.DestroyedEnemies1 != 0) {
        DestroyedEnemies1 = other.DestroyedEnemies1;
      }
      if (other.playerUnitResults1_ != null) {
        if (playerUnitResults1_ == null) {
          playerUnitResults1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        PlayerUnitResults1.MergeFrom(other.PlayerUnitResults1);
      }
      if (other.simReport1_ != null) {
        if (simReport1_ == null) {
          simReport1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        SimReport1.MergeFrom(other.SimReport1);
      }
      if (other.MoraleOverride1 != 0) {
        MoraleOverride1 = other.MoraleOverride1;
      }
      if (other.GoodFaithFailure1 != false) {
        GoodFaithFailure1 = other.GoodFaithFailure1;
      }
      if (other.TargetSystem1.Length != 0) {
        TargetSystem1 = other.TargetSystem1;
      }
      if (other.ExperienceEarned1 != 0) {
        ExperienceEarned1 = other.ExperienceEarned1;
      }
      if (other.FinalSalvageCount1 != 0) {
        FinalSalvageCount1 = other.FinalSalvageCount1;
      }
      if (other.FinalPrioritySalvageCount1 != 0) {
        FinalPrioritySalvageCount1 = other.FinalPrioritySalvageCount1;
      }
      if (other.Difficulty1 != 0) {
        Difficulty1 = other.Difficulty1;
      }
      if (other.overrideField1_ != null) {
        if (overrideField1_ == null) {
          overrideField1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        OverrideField1.MergeFrom(other.OverrideField1);
      }
      if (other.OverrideID1.Length != 0) {
        OverrideID1 = other.OverrideID1;
      }
      if (other.teamFactionKeys1_ != null) {
        if (teamFactionKeys1_ == null) {
          teamFactionKeys1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        TeamFactionKeys1.MergeFrom(other.TeamFactionKeys1);
      }
      if (other.teamFactionValues1_ != null) {
        if (teamFactionValues1_ == null) {
          teamFactionValues1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        TeamFactionValues1.MergeFrom(other.TeamFactionValues1);
      }
      if (other.contractObjectiveResults1_ != null) {
        if (contractObjectiveResults1_ == null) {
          contractObjectiveResults1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ContractObjectiveResults1.MergeFrom(other.ContractObjectiveResults1);
      }
      if (other.missionObjectiveResultList1_ != null) {
        if (missionObjectiveResultList1_ == null) {
          missionObjectiveResultList1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        MissionObjectiveResultList1.MergeFrom(other.MissionObjectiveResultList1);
      }
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
      if (other.serialziedContractOverride1_ != null) {
        if (serialziedContractOverride1_ == null) {
          serialziedContractOverride1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        SerialziedContractOverride1.MergeFrom(other.SerialziedContractOverride1);
      }
      if (other.opponentUnitResults1_ != null) {
        if (opponentUnitResults1_ == null) {
          opponentUnitResults1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        OpponentUnitResults1.MergeFrom(other.OpponentUnitResults1);
      }
      if (other.TargetSystemID1.Length != 0) {
        TargetSystemID1 = other.TargetSystemID1;
      }
      if (other.NumSpawnUnits1 != 0) {
        NumSpawnUnits1 = other.NumSpawnUnits1;
      }
      if (other.theMissionResult1_ != null) {
        if (theMissionResult1_ == null) {
          theMissionResult1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        TheMissionResult1.MergeFrom(other.TheMissionResult1);
      }
      if (other.IsGoodFaithEffort1 != false) {
        IsGoodFaithEffort1 = other.IsGoodFaithEffort1;
      }
      if (other.contractBiome1_ != null) {
        if (contractBiome1_ == null) {
          contractBiome1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        ContractBiome1.MergeFrom(other.ContractBiome1);
      }
      if (other.ResultsResolved1 != false) {
        ResultsResolved1 = other.ResultsResolved1;
      }
      if (other.InternalName1.Length != 0) {
        InternalName1 = other.InternalName1;
      }
      if (other.InternalShortDescription1.Length != 0) {
        InternalShortDescription1 = other.InternalShortDescription1;
      }
      if (other.InternalLongDescription1.Length != 0) {
        InternalLongDescription1 = other.InternalLongDescription1;
      }
      if (other.ContractTypeID1.Length != 0) {
        ContractTypeID1 = other.ContractTypeID1;
      }
      // The last map merges in the same way; since the method only ever adds or overwrites, the
      // result keeps every value that other did not supply.
      teamFactionIDs1_.Add(other.teamFactionIDs1_);
    }

    /// <summary>
    /// Reads fields from input until ReadTag returns 0, which marks the end of the input or of the
    /// current length-limited nested message. Fields may arrive in any order and any number of
    /// times: a repeated scalar or string simply overwrites, so the last one wins, while nested
    /// messages and map entries accumulate. Called on a fresh instance from Parser it gives a full
    /// decode; called on an existing instance it overlays the input on the current values.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Any tag not listed, including a known field number arriving with an unexpected wire
          // type, is skipped through SkipLastField rather than rejected, so data carrying extra
          // fields still loads, and those unknown bytes are not kept.
          default:
            input.SkipLastField();
            break;
          // Case labels are complete tags, not field numbers: 10 is field 1 with wire type 2, so a
          // value sent for field 1 with any other wire type falls to the default branch.
          case 10: {
            MapName1 = input.ReadString();
            break;
          }
          case 18: {
            MapPath1 = input.ReadString();
            break;
          }
          case 26: {
            MapMood1 = input.ReadString();
            break;
          }
          case 32: {
            MapMoodIndex1 = input.ReadInt32();
            break;
          }
          case 42: {
            EncounterObjectGuid1 = input.ReadString();
            break;
          }
          case 50: {
            // An existing LanceConfiguration1 is reused, so a second occurrence of tag 50 merges
            // into the first instead of replacing it; ReadMessage reads the length prefix and
            // confines parsing of the nested message to that many bytes.
            if (lanceConfiguration1_ == null) {
              lanceConfiguration1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(lanceConfiguration1_);
            break;
          }
          case 58: {
            if (lanceDefinitions1_ == null) {
              lanceDefinitions1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(lanceDefinitions1_);
            break;
          }
          case 66: {
            // Each occurrence of tag 66 carries one map entry; AddEntriesFrom decodes its key and
            // value with the codec and stores it under that key, so a key seen twice keeps the
            // later value.
            teamFactions1_.AddEntriesFrom(input, _map_teamFactions1_codec);
            break;
          }
          case 74: {
            if (state1_ == null) {
              state1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(state1_);
            break;
          }
          case 82: {
            Name1 = input.ReadString();
            break;
          }
          case 90: {
            ShortDescription1 = input.ReadString();
            break;
          }
          case 98: {
            LongDescription1 = input.ReadString();
            break;
          }
          case 106: {
            if (objectiveResults1_ == null) {
              objectiveResults1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(objectiveResults1_);
            break;
          }
          case 114: {
            if (contractType1_ == null) {
              contractType1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(contractType1_);
            break;
          }
          case 122: {
            if (spawnOverrides1_ == null) {
              spawnOverrides1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(spawnOverrides1_);
            break;
          }
          case 130: {
            abilityDefinitions1_.AddEntriesFrom(input, _map_abilityDefinitions1_codec);
            break;
          }
          case 138: {
            supportUnits1_.AddEntriesFrom(input, _map_supportUnits1_codec);
            break;
          }
          // 144 is field 18 with wire type 0; ReadBool treats any non-zero varint as true.
          case 144: {
            Simulated1 = input.ReadBool();
            break;
          }
          case 154: {
            if (simulatedEnemies1_ == null) {
              simulatedEnemies1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(simulatedEnemies1_);
            break;
          }
          case 162: {
            if (simulatedResult1_ == null) {
              simulatedResult1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(simulatedResult1_);
            break;
          }
          // 173 is field 21 with wire type 5, so ReadFloat consumes exactly four bytes.
          case 173: {
            SimulatedCompleteObjectiveMod1 = input.ReadFloat();
            break;
          }
          case 176: {
            MechsLoaded1 = input.ReadBool();
            break;
          }
          case 184: {
            OverrideDependenciesComplete1 = input.ReadBool();
            break;
          }
          case 192: {
            LoggingSalvageResults1 = input.ReadBool();
            break;
          }
          case 202: {
            referencesJSON1_.AddEntriesFrom(input, _map_referencesJSON1_codec);
            break;
          }
          case 210: {
            if (override1_ == null) {
              override1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(override1_);
            break;
          }
          case 216: {
            UsingExpiration1 = input.ReadBool();
            break;
          }
          case 224: {
            ExpirationTime1 = input.ReadInt32();
            break;
          }
          case 232: {
            CarryOverNegotationValues1 = input.ReadBool();
            break;
          }
          case 240: {
            SimGameContract1 = input.ReadBool();
            break;
          }
          case 248: {
            DifficultyAdjustment1 = input.ReadInt32();
            break;
          }
          // Two-byte tags arrive here already decoded into one number, so the case label is 261
          // although WriteTo emitted the bytes 133, 2.
          case 261: {
            TimeElapsed1 = input.ReadFloat();
            break;
          }
          case 266: {
            if (salvageResults1_ == null) {
              salvageResults1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(salvageResults1_);
            break;
          }
          // 277 is 34 << 3 | 5, the fixed four-byte float for ReputationValueModifier1.
          case 277: {
            ReputationValueModifier1 = input.ReadFloat();
            break;
          }
          case 280: {
            InitialContractValue1 = input.ReadInt32();
            break;
          }
          case 293: {
            PercentageContractValue1 = input.ReadFloat();
            break;
          }
          case 296: {
            InitialContractReputation1 = input.ReadInt32();
            break;
          }
          case 309: {
            PercentageContractReputation1 = input.ReadFloat();
            break;
          }
          case 317: {
            PercentageContractSalvage1 = input.ReadFloat();
            break;
          }
          case 320: {
            MoneyResults1 = input.ReadInt32();
            break;
          }
          case 328: {
            EmployerReputationResults1 = input.ReadInt32();
            break;
          }
          case 336: {
            TargetReputationResults1 = input.ReadInt32();
            break;
          }
          case 344: {
            SalvagePotential1 = input.ReadInt32();
            break;
          }
          case 352: {
            DestroyedEnemies1 = input.ReadInt32();
            break;
          }
          // 362 is 45 << 3 | 2, a length-delimited FlattenedArray that merges into any
          // PlayerUnitResults1 already present.
          case 362: {
            if (playerUnitResults1_ == null) {
              playerUnitResults1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(playerUnitResults1_);
            break;
          }
          case 370: {
            if (simReport1_ == null) {
              simReport1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(simReport1_);
            break;
          }
          case 376: {
            MoraleOverride1 = input.ReadInt32();
            break;
          }
          case 384: {
            GoodFaithFailure1 = input.ReadBool();
            break;
          }
          case 394: {
            TargetSystem1 = input.ReadString();
            break;
          }
          case 400: {
            ExperienceEarned1 = input.ReadInt32();
            break;
          }
          case 408: {
            FinalSalvageCount1 = input.ReadInt32();
            break;
          }
          case 416: {
            FinalPrioritySalvageCount1 = input.ReadInt32();
            break;
          }
          case 424: {
            Difficulty1 = input.ReadInt32();
            break;
          }
          case 434: {
            if (overrideField1_ == null) {
              overrideField1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(overrideField1_);
            break;
          }
          case 442: {
            OverrideID1 = input.ReadString();
            break;
          }
          case 450: {
            if (teamFactionKeys1_ == null) {
              teamFactionKeys1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(teamFactionKeys1_);
            break;
          }
          case 458: {
            if (teamFactionValues1_ == null) {
              teamFactionValues1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(teamFactionValues1_);
            break;
          }
          case 466: {
            if (contractObjectiveResults1_ == null) {
              contractObjectiveResults1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(contractObjectiveResults1_);
            break;
          }
          case 474: {
            if (missionObjectiveResultList1_ == null) {
              missionObjectiveResultList1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(missionObjectiveResultList1_);
            break;
          }
          case 482: {
            GUID1 = input.ReadString();
            break;
          }
          case 490: {
            if (serialziedContractOverride1_ == null) {
              serialziedContractOverride1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(serialziedContractOverride1_);
            break;
          }
          case 498: {
            if (opponentUnitResults1_ == null) {
              opponentUnitResults1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(opponentUnitResults1_);
            break;
          }
          case 506: {
            TargetSystemID1 = input.ReadString();
            break;
          }
          // 512 is 64 << 3 | 0, a varint int32 read into NumSpawnUnits1.
          case 512: {
            NumSpawnUnits1 = input.ReadInt32();
            break;
          }
          case 522: {
            if (theMissionResult1_ == null) {
              theMissionResult1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(theMissionResult1_);
            break;
          }
          case 528: {
            IsGoodFaithEffort1 = input.ReadBool();
            break;
          }
          case 538: {
            if (contractBiome1_ == null) {
              contractBiome1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(contractBiome1_);
            break;
          }
          case 544: {
            ResultsResolved1 = input.ReadBool();
            break;
          }
          case 554: {
            InternalName1 = input.ReadString();
            break;
          }
          case 562: {
            InternalShortDescription1 = input.ReadString();
            break;
          }
          case 570: {
            InternalLongDescription1 = input.ReadString();
            break;
          }
          case 578: {
            ContractTypeID1 = input.ReadString();
            break;
          }
          // 586 is 73 << 3 | 2, one TeamFactionIDs1 entry whose key is a string and whose value is
          // a varint int32.
          case 586: {
            teamFactionIDs1_.AddEntriesFrom(input, _map_teamFactionIDs1_codec);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
