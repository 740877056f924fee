#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// Sealed and implements IMessage&lt;T&gt;, so the protobuf runtime can parse, write, merge and
  /// clone it through that interface. Instances are mutable, and every setter and map is changed in
  /// place with no locking in the shown code.
  /// </summary>
  public sealed class AbstractActorDataContract : pb::IMessage<AbstractActorDataContract> {
    /// <summary>
    /// One static parser serves all callers; for each parse it builds an empty instance with the
    /// parameterless constructor and then fills it through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<AbstractActorDataContract> _parser = new pb::MessageParser<AbstractActorDataContract>(() => new AbstractActorDataContract());
    /// <summary>
    /// Codec for the map at field 6. Each map entry goes on the wire as its own length-delimited
    /// record with tag 50 (6 &lt;&lt; 3 | 2). Inside that record the key is a string under tag 10
    /// (entry field 1, length-delimited) and the value is an int32 under tag 16 (entry field 2,
    /// varint). The 50 here must match the case label in MergeFrom(CodedInputStream); otherwise
    /// written entries would be skipped on read.
    /// </summary>
    private static readonly pbc::MapField<string, int>.Codec _map_lastTargetedPhaseNumberByAttackerGUID1_codec
        = new pbc::MapField<string, int>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForInt32(16), 50);
    /// <summary>
    /// Created once and readonly, so the map is never null and callers change it through the getter
    /// rather than replacing it; only the copy constructor reassigns it, which readonly allows
    /// inside a constructor.
    /// </summary>
    private readonly pbc::MapField<string, int> lastTargetedPhaseNumberByAttackerGUID1_ = new pbc::MapField<string, int>();
    /// <summary>
    /// String fields start as "" because every string setter rejects null, and WriteTo,
    /// CalculateSize and GetHashCode call .Length on them without a null check.
    /// </summary>
    private string internalUid1_ = "";
    /// <summary>
    /// Message-typed fields start as null, which means absent: WriteTo and CalculateSize skip them,
    /// GetHashCode leaves them out, and MergeFrom only creates one when the other side has one.
    /// </summary>
    private NestedClass encounterTags1_;
    private NestedClass statCollection1_;
    private int lastTargetedPhaseNumber1_;
    private NestedClass mostRecentMeleeTarget1_;
    /// <summary>
    /// TeamId1_, SpawnerId1_ and LanceId1_ (fields 8 to 10) are stored separately from
    /// underscoreTeamID1_, underscoreSpawnerID1_ and underscoreLanceID1_ (fields 28 to 30); nothing
    /// shown copies one group into the other.
    /// </summary>
    private string TeamId1_ = "";
    private string SpawnerId1_ = "";
    private string LanceId1_ = "";
    private NestedClass currentPosition1_;
    private NestedClass currentRotation1_;
    private bool jumpedLastRound1_;
    private bool sprintedLastRound1_;
    private bool movedLastRound1_;
    private bool bracedLastRound1_;
    private bool sensorShadowedLastRound1_;
    private bool hasFiredThisRound1_;
    private bool needsInstabilityCheck1_;
    private bool isUnsteady1_;
    private bool hasSpottedEnemiesVO1_;
    private string overriddenPilotDisplayName1_ = "";
    /// <summary>
    /// Float fields are written as fixed 4-byte values rather than varints, which is why
    /// CalculateSize adds a constant 4 for each of them whatever the value.
    /// </summary>
    private float distMovedThisRound1_;
    private bool underscoreIsShutDown1_;
    private bool serializableHasHandledDeath1_;
    /// <summary>
    /// The only field typed EnumMember; it is still a nested message, and every method treats it
    /// like the NestedClass fields: clone on copy, create and merge on read, length-prefixed on
    /// write.
    /// </summary>
    private EnumMember serializableDeathMethod1_;
    private int serializableDeathLocation1_;
    private string underscoreTeamID1_ = "";
    private string underscoreSpawnerID1_ = "";
    private string underscoreLanceID1_ = "";
    private NestedClass imaginaryLaserWeapon1_;
    /// <summary>
    /// FlattenedArray fields are single nested messages, not repeated fields: each is cloned,
    /// compared, merged and written as one sub-message.
    /// </summary>
    private FlattenedArray weapons1_;
    private FlattenedArray ammoBoxes1_;
    private FlattenedArray jumpjets1_;
    private NestedClass behaviorTree1_;
    private int initiative1_;
    private bool isInterruptActor1_;
    private bool hasActivatedThisRound1_;
    private bool hasBegunActivation1_;
    private bool hasMovedThisRound1_;
    private bool stoodUpThisRound1_;
    private bool thisUnitChecksEncounterCells1_;
    private float startingArmor1_;
    private float startingStructure1_;
    private int evasivePipsTotal1_;
    private int evasivePipsCurrent1_;
    private string moveRestrictedRegionID1_ = "";
    private bool moveRestrictAngle1_;
    private NestedClass moveRestrictedLookTarget1_;
    private float moveRestrictedDegreesAllowed1_;
    private bool forceMeleeMovesOnly1_;
    private NestedClass customHeraldryDef1_;
    private NestedClass previousPosition1_;
    private NestedClass previousRotation1_;
    private bool wasMeleedSinceLastActivation1_;
    private bool receivedSolidDamageSinceLastActivation1_;
    private bool meleeAttackedLastRound1_;
    private bool isEntrenched1_;
    /// <summary>
    /// Codec for the map at field 59: entries are written with tag 474 (59 &lt;&lt; 3 | 2), keys as
    /// strings under tag 10 and values as int32 under tag 16, the same layout as the field 6 map.
    /// </summary>
    private static readonly pbc::MapField<string, int>.Codec _map_ghostSpotCounts1_codec
        = new pbc::MapField<string, int>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForInt32(16), 474);
    private readonly pbc::MapField<string, int> ghostSpotCounts1_ = new pbc::MapField<string, int>();
    private bool isPilotable1_;
    /// <summary>
    /// ghostSpotCounts2_ (field 61, a FlattenedArray) is storage separate from the map
    /// ghostSpotCounts1_ (field 59); each is copied, compared and serialized on its own.
    /// </summary>
    private FlattenedArray ghostSpotCounts2_;
    private FlattenedArray loadedComponentAbilityStates1_;
    private NestedClass serializedStatHistory1_;

    /// <summary>
    /// Parser used by callers to read instances from bytes or streams; it returns the shared static
    /// instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AbstractActorDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this type's reflection descriptor by position 134 in the message list of the
      // DataObjectsReflection file descriptor, so that index must match where this message sits in
      // that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[134]; }
    }

    /// <summary>
    /// Explicit IMessage implementation so code holding only the interface gets the same static
    /// descriptor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Leaves every field at its default: empty strings, zero numbers, false flags, null
    /// sub-messages and empty maps, which is also what an empty input parses to.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AbstractActorDataContract() {
    }

    /// <summary>
    /// Deep copy: nested messages and both maps are cloned, so later changes to either instance do
    /// not show in the other. Strings and value fields are assigned directly. Chaining to this()
    /// runs the field initializers first, and the assignments below then overwrite them.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AbstractActorDataContract(AbstractActorDataContract other) : this() {
      internalUid1_ = other.internalUid1_;
      // A null sub-message is copied as null rather than turned into an empty message, so an
      // absent field stays absent and the copy still compares equal to the source.
      EncounterTags1 = other.encounterTags1_ != null ? other.EncounterTags1.Clone() : null;
      StatCollection1 = other.statCollection1_ != null ? other.StatCollection1.Clone() : null;
      lastTargetedPhaseNumber1_ = other.lastTargetedPhaseNumber1_;
      MostRecentMeleeTarget1 = other.mostRecentMeleeTarget1_ != null ? other.MostRecentMeleeTarget1.Clone() : null;
      // The map is cloned instead of shared, so adding an entry to the copy leaves the source map
      // unchanged.
      lastTargetedPhaseNumberByAttackerGUID1_ = other.lastTargetedPhaseNumberByAttackerGUID1_.Clone();
      // IsShutDown1_ is declared further down next to its property but is copied here like the
      // other scalars.
      IsShutDown1_ = other.IsShutDown1_;
      TeamId1_ = other.TeamId1_;
      SpawnerId1_ = other.SpawnerId1_;
      LanceId1_ = other.LanceId1_;
      CurrentPosition1 = other.currentPosition1_ != null ? other.CurrentPosition1.Clone() : null;
      CurrentRotation1 = other.currentRotation1_ != null ? other.CurrentRotation1.Clone() : null;
      jumpedLastRound1_ = other.jumpedLastRound1_;
      sprintedLastRound1_ = other.sprintedLastRound1_;
      movedLastRound1_ = other.movedLastRound1_;
      bracedLastRound1_ = other.bracedLastRound1_;
      sensorShadowedLastRound1_ = other.sensorShadowedLastRound1_;
      hasFiredThisRound1_ = other.hasFiredThisRound1_;
      needsInstabilityCheck1_ = other.needsInstabilityCheck1_;
      isUnsteady1_ = other.isUnsteady1_;
      hasSpottedEnemiesVO1_ = other.hasSpottedEnemiesVO1_;
      overriddenPilotDisplayName1_ = other.overriddenPilotDisplayName1_;
      distMovedThisRound1_ = other.distMovedThisRound1_;
      underscoreIsShutDown1_ = other.underscoreIsShutDown1_;
      serializableHasHandledDeath1_ = other.serializableHasHandledDeath1_;
      // EnumMember is cloned the same way as the NestedClass fields, keeping null as null.
      SerializableDeathMethod1 = other.serializableDeathMethod1_ != null ? other.SerializableDeathMethod1.Clone() : null;
      serializableDeathLocation1_ = other.serializableDeathLocation1_;
      underscoreTeamID1_ = other.underscoreTeamID1_;
      underscoreSpawnerID1_ = other.underscoreSpawnerID1_;
      underscoreLanceID1_ = other.underscoreLanceID1_;
      ImaginaryLaserWeapon1 = other.imaginaryLaserWeapon1_ != null ? other.ImaginaryLaserWeapon1.Clone() : null;
      // The three FlattenedArray fields and BehaviorTree1 are cloned whole, so array contents are
      // not shared between copy and source.
      Weapons1 = other.weapons1_ != null ? other.Weapons1.Clone() : null;
      AmmoBoxes1 = other.ammoBoxes1_ != null ? other.AmmoBoxes1.Clone() : null;
      Jumpjets1 = other.jumpjets1_ != null ? other.Jumpjets1.Clone() : null;
      BehaviorTree1 = other.behaviorTree1_ != null ? other.BehaviorTree1.Clone() : null;
      initiative1_ = other.initiative1_;
      isInterruptActor1_ = other.isInterruptActor1_;
      hasActivatedThisRound1_ = other.hasActivatedThisRound1_;
      hasBegunActivation1_ = other.hasBegunActivation1_;
      hasMovedThisRound1_ = other.hasMovedThisRound1_;
      stoodUpThisRound1_ = other.stoodUpThisRound1_;
      thisUnitChecksEncounterCells1_ = other.thisUnitChecksEncounterCells1_;
      startingArmor1_ = other.startingArmor1_;
      startingStructure1_ = other.startingStructure1_;
      evasivePipsTotal1_ = other.evasivePipsTotal1_;
      evasivePipsCurrent1_ = other.evasivePipsCurrent1_;
      moveRestrictedRegionID1_ = other.moveRestrictedRegionID1_;
      moveRestrictAngle1_ = other.moveRestrictAngle1_;
      MoveRestrictedLookTarget1 = other.moveRestrictedLookTarget1_ != null ? other.MoveRestrictedLookTarget1.Clone() : null;
      moveRestrictedDegreesAllowed1_ = other.moveRestrictedDegreesAllowed1_;
      forceMeleeMovesOnly1_ = other.forceMeleeMovesOnly1_;
      CustomHeraldryDef1 = other.customHeraldryDef1_ != null ? other.CustomHeraldryDef1.Clone() : null;
      PreviousPosition1 = other.previousPosition1_ != null ? other.PreviousPosition1.Clone() : null;
      PreviousRotation1 = other.previousRotation1_ != null ? other.PreviousRotation1.Clone() : null;
      wasMeleedSinceLastActivation1_ = other.wasMeleedSinceLastActivation1_;
      receivedSolidDamageSinceLastActivation1_ = other.receivedSolidDamageSinceLastActivation1_;
      meleeAttackedLastRound1_ = other.meleeAttackedLastRound1_;
      isEntrenched1_ = other.isEntrenched1_;
      // Second map (field 59) cloned like the first so the two instances keep separate entries.
      ghostSpotCounts1_ = other.ghostSpotCounts1_.Clone();
      isPilotable1_ = other.isPilotable1_;
      GhostSpotCounts2 = other.ghostSpotCounts2_ != null ? other.GhostSpotCounts2.Clone() : null;
      LoadedComponentAbilityStates1 = other.loadedComponentAbilityStates1_ != null ? other.LoadedComponentAbilityStates1.Clone() : null;
      // Last field in number order; the copy ends here, covering all 63 fields.
      SerializedStatHistory1 = other.serializedStatHistory1_ != null ? other.SerializedStatHistory1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AbstractActorDataContract Clone() {
      return new AbstractActorDataContract(this);
    }

    /// <summary>Field number for the "InternalUid1" field.</summary>
    public const int InternalUid1FieldNumber = 1;
    /// <summary>
    /// Field 1, written with tag 10 (1 &lt;&lt; 3 | 2). CheckNotNull throws ArgumentNullException
    /// for null, so assigning "" is the only way to clear it, and "" is not written.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string InternalUid1 {
      get { return internalUid1_; }
      set {
        internalUid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "EncounterTags1" field.</summary>
    public const int EncounterTags1FieldNumber = 2;
    /// <summary>
    /// Message setters store the reference as given: null clears the field, and the assigned object
    /// is shared rather than copied, so later edits to it show through this message.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass EncounterTags1 {
      get { return encounterTags1_; }
      set {
        encounterTags1_ = value;
      }
    }

    /// <summary>Field number for the "StatCollection1" field.</summary>
    public const int StatCollection1FieldNumber = 3;
    /// <summary>
    /// Field 3, written with tag 26 (3 &lt;&lt; 3 | 2) followed by the sub-message's length and
    /// bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass StatCollection1 {
      get { return statCollection1_; }
      set {
        statCollection1_ = value;
      }
    }

    /// <summary>Field number for the "LastTargetedPhaseNumber1" field.</summary>
    public const int LastTargetedPhaseNumber1FieldNumber = 4;
    /// <summary>
    /// Field 4, written with tag 32 (4 &lt;&lt; 3 | 0) as an int32 varint; a negative value takes
    /// 10 bytes on the wire, and 0 is not written at all.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int LastTargetedPhaseNumber1 {
      get { return lastTargetedPhaseNumber1_; }
      set {
        lastTargetedPhaseNumber1_ = value;
      }
    }

    /// <summary>Field number for the "MostRecentMeleeTarget1" field.</summary>
    public const int MostRecentMeleeTarget1FieldNumber = 5;
    /// <summary>
    /// Marked Obsolete, yet still copied, compared, hashed, written and read like every other
    /// field, so data stored here still round-trips.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public NestedClass MostRecentMeleeTarget1 {
      get { return mostRecentMeleeTarget1_; }
      set {
        mostRecentMeleeTarget1_ = value;
      }
    }

    /// <summary>Field number for the "LastTargetedPhaseNumberByAttackerGUID1" field.</summary>
    public const int LastTargetedPhaseNumberByAttackerGUID1FieldNumber = 6;
    /// <summary>
    /// Getter only: the map instance lasts as long as the message, and MergeFrom and parsing add
    /// entries to it instead of replacing it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<string, int> LastTargetedPhaseNumberByAttackerGUID1 {
      get { return lastTargetedPhaseNumberByAttackerGUID1_; }
    }

    /// <summary>Field number for the "IsShutDown1" field.</summary>
    public const int IsShutDown1FieldNumber = 7;
    /// <summary>
    /// Backing field for field 7, declared here rather than with the others; the copy constructor
    /// reads it directly, and the other methods reach it through IsShutDown1.
    /// </summary>
    private bool IsShutDown1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public bool IsShutDown1 {
      // Obsolete like MostRecentMeleeTarget1, but field 7 is still written with tag 56 (7 << 3 |
      // 0) when true.
      get { return IsShutDown1_; }
      set {
        IsShutDown1_ = value;
      }
    }

    /// <summary>Field number for the "TeamId1" field.</summary>
    public const int TeamId1FieldNumber = 8;
    /// <summary>
    /// Obsolete string field 8 (tag 66); like the other string setters it throws on null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public string TeamId1 {
      get { return TeamId1_; }
      set {
        TeamId1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "SpawnerId1" field.</summary>
    public const int SpawnerId1FieldNumber = 9;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public string SpawnerId1 {
      get { return SpawnerId1_; }
      set {
        SpawnerId1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "LanceId1" field.</summary>
    public const int LanceId1FieldNumber = 10;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public string LanceId1 {
      get { return LanceId1_; }
      set {
        LanceId1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "CurrentPosition1" field.</summary>
    public const int CurrentPosition1FieldNumber = 11;
    /// <summary>
    /// Field 11, tag 90 (11 &lt;&lt; 3 | 2); fields 1 to 15 all fit their tag in a single byte.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass CurrentPosition1 {
      get { return currentPosition1_; }
      set {
        currentPosition1_ = value;
      }
    }

    /// <summary>Field number for the "CurrentRotation1" field.</summary>
    public const int CurrentRotation1FieldNumber = 12;
    /// <summary>
    /// Field 12, tag 98 (12 &lt;&lt; 3 | 2); like CurrentPosition1 it is a shared reference once
    /// assigned.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass CurrentRotation1 {
      get { return currentRotation1_; }
      set {
        currentRotation1_ = value;
      }
    }

    /// <summary>Field number for the "JumpedLastRound1" field.</summary>
    public const int JumpedLastRound1FieldNumber = 13;
    /// <summary>
    /// Field 13. When true it is written as tag 104 (13 &lt;&lt; 3 | 0) plus one byte; when false
    /// nothing is written, so a reader cannot tell false from never set.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool JumpedLastRound1 {
      get { return jumpedLastRound1_; }
      set {
        jumpedLastRound1_ = value;
      }
    }

    /// <summary>Field number for the "SprintedLastRound1" field.</summary>
    public const int SprintedLastRound1FieldNumber = 14;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SprintedLastRound1 {
      get { return sprintedLastRound1_; }
      set {
        sprintedLastRound1_ = value;
      }
    }

    /// <summary>Field number for the "MovedLastRound1" field.</summary>
    public const int MovedLastRound1FieldNumber = 15;
    /// <summary>
    /// Field 15, tag 120, the last field whose tag fits in one byte.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool MovedLastRound1 {
      get { return movedLastRound1_; }
      set {
        movedLastRound1_ = value;
      }
    }

    /// <summary>Field number for the "BracedLastRound1" field.</summary>
    public const int BracedLastRound1FieldNumber = 16;
    /// <summary>
    /// Field 16 is the first whose tag, 128 (16 &lt;&lt; 3 | 0), needs two varint bytes, so from
    /// here on every field costs two tag bytes in CalculateSize.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool BracedLastRound1 {
      get { return bracedLastRound1_; }
      set {
        bracedLastRound1_ = value;
      }
    }

    /// <summary>Field number for the "SensorShadowedLastRound1" field.</summary>
    public const int SensorShadowedLastRound1FieldNumber = 17;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SensorShadowedLastRound1 {
      get { return sensorShadowedLastRound1_; }
      set {
        sensorShadowedLastRound1_ = value;
      }
    }

    /// <summary>Field number for the "HasFiredThisRound1" field.</summary>
    public const int HasFiredThisRound1FieldNumber = 18;
    /// <summary>
    /// Field 18, tag 144; stored and written only as a plain flag, with no link to any other field
    /// in the shown code.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasFiredThisRound1 {
      get { return hasFiredThisRound1_; }
      set {
        hasFiredThisRound1_ = value;
      }
    }

    /// <summary>Field number for the "NeedsInstabilityCheck1" field.</summary>
    public const int NeedsInstabilityCheck1FieldNumber = 19;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool NeedsInstabilityCheck1 {
      get { return needsInstabilityCheck1_; }
      set {
        needsInstabilityCheck1_ = value;
      }
    }

    /// <summary>Field number for the "IsUnsteady1" field.</summary>
    public const int IsUnsteady1FieldNumber = 20;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsUnsteady1 {
      get { return isUnsteady1_; }
      set {
        isUnsteady1_ = value;
      }
    }

    /// <summary>Field number for the "HasSpottedEnemiesVO1" field.</summary>
    public const int HasSpottedEnemiesVO1FieldNumber = 21;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasSpottedEnemiesVO1 {
      get { return hasSpottedEnemiesVO1_; }
      set {
        hasSpottedEnemiesVO1_ = value;
      }
    }

    /// <summary>Field number for the "OverriddenPilotDisplayName1" field.</summary>
    public const int OverriddenPilotDisplayName1FieldNumber = 22;
    /// <summary>
    /// Field 22, a string with tag 178 (22 &lt;&lt; 3 | 2); the setter throws on null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string OverriddenPilotDisplayName1 {
      get { return overriddenPilotDisplayName1_; }
      set {
        overriddenPilotDisplayName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "DistMovedThisRound1" field.</summary>
    public const int DistMovedThisRound1FieldNumber = 23;
    /// <summary>
    /// Field 23, a float written as fixed32 with tag 189 (23 &lt;&lt; 3 | 5) and exactly 4 value
    /// bytes; 0 is not written.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float DistMovedThisRound1 {
      get { return distMovedThisRound1_; }
      set {
        distMovedThisRound1_ = value;
      }
    }

    /// <summary>Field number for the "UnderscoreIsShutDown1" field.</summary>
    public const int UnderscoreIsShutDown1FieldNumber = 24;
    /// <summary>
    /// Field 24, kept apart from IsShutDown1 (field 7); both are compared and serialized on their
    /// own, and nothing keeps them in sync.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool UnderscoreIsShutDown1 {
      get { return underscoreIsShutDown1_; }
      set {
        underscoreIsShutDown1_ = value;
      }
    }

    /// <summary>Field number for the "SerializableHasHandledDeath1" field.</summary>
    public const int SerializableHasHandledDeath1FieldNumber = 25;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SerializableHasHandledDeath1 {
      get { return serializableHasHandledDeath1_; }
      set {
        serializableHasHandledDeath1_ = value;
      }
    }

    /// <summary>Field number for the "SerializableDeathMethod1" field.</summary>
    public const int SerializableDeathMethod1FieldNumber = 26;
    /// <summary>
    /// Field 26, tag 210 (26 &lt;&lt; 3 | 2); holds an EnumMember sub-message rather than a plain
    /// enum number.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EnumMember SerializableDeathMethod1 {
      get { return serializableDeathMethod1_; }
      set {
        serializableDeathMethod1_ = value;
      }
    }

    /// <summary>Field number for the "SerializableDeathLocation1" field.</summary>
    public const int SerializableDeathLocation1FieldNumber = 27;
    /// <summary>
    /// Field 27, an int32 varint under tag 216 (27 &lt;&lt; 3 | 0).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SerializableDeathLocation1 {
      get { return serializableDeathLocation1_; }
      set {
        serializableDeathLocation1_ = value;
      }
    }

    /// <summary>Field number for the "UnderscoreTeamID1" field.</summary>
    public const int UnderscoreTeamID1FieldNumber = 28;
    /// <summary>
    /// Field 28, tag 226; a separate string from TeamId1, and the setter throws on null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string UnderscoreTeamID1 {
      get { return underscoreTeamID1_; }
      set {
        underscoreTeamID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "UnderscoreSpawnerID1" field.</summary>
    public const int UnderscoreSpawnerID1FieldNumber = 29;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string UnderscoreSpawnerID1 {
      get { return underscoreSpawnerID1_; }
      set {
        underscoreSpawnerID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "UnderscoreLanceID1" field.</summary>
    public const int UnderscoreLanceID1FieldNumber = 30;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string UnderscoreLanceID1 {
      get { return underscoreLanceID1_; }
      set {
        underscoreLanceID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ImaginaryLaserWeapon1" field.</summary>
    public const int ImaginaryLaserWeapon1FieldNumber = 31;
    /// <summary>
    /// Field 31, tag 250 (31 &lt;&lt; 3 | 2), the last field before tag values reach 256.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass ImaginaryLaserWeapon1 {
      get { return imaginaryLaserWeapon1_; }
      set {
        imaginaryLaserWeapon1_ = value;
      }
    }

    /// <summary>Field number for the "Weapons1" field.</summary>
    public const int Weapons1FieldNumber = 32;
    /// <summary>
    /// Field 32, tag 258 (32 &lt;&lt; 3 | 2), written as the varint bytes 130 and 2.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FlattenedArray Weapons1 {
      get { return weapons1_; }
      set {
        weapons1_ = value;
      }
    }

    /// <summary>Field number for the "AmmoBoxes1" field.</summary>
    public const int AmmoBoxes1FieldNumber = 33;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FlattenedArray AmmoBoxes1 {
      get { return ammoBoxes1_; }
      set {
        ammoBoxes1_ = value;
      }
    }

    /// <summary>Field number for the "Jumpjets1" field.</summary>
    public const int Jumpjets1FieldNumber = 34;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FlattenedArray Jumpjets1 {
      get { return jumpjets1_; }
      set {
        jumpjets1_ = value;
      }
    }

    /// <summary>Field number for the "BehaviorTree1" field.</summary>
    public const int BehaviorTree1FieldNumber = 35;
    /// <summary>
    /// Field 35, tag 282; a nested message stored by reference like the others.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass BehaviorTree1 {
      get { return behaviorTree1_; }
      set {
        behaviorTree1_ = value;
      }
    }

    /// <summary>Field number for the "Initiative1" field.</summary>
    public const int Initiative1FieldNumber = 36;
    /// <summary>
    /// Field 36, an int32 under tag 288 (36 &lt;&lt; 3 | 0); it only reaches the hash and the
    /// output when non-zero.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Initiative1 {
      get { return initiative1_; }
      set {
        initiative1_ = value;
      }
    }

    /// <summary>Field number for the "IsInterruptActor1" field.</summary>
    public const int IsInterruptActor1FieldNumber = 37;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsInterruptActor1 {
      get { return isInterruptActor1_; }
      set {
        isInterruptActor1_ = value;
      }
    }

    /// <summary>Field number for the "HasActivatedThisRound1" field.</summary>
    public const int HasActivatedThisRound1FieldNumber = 38;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasActivatedThisRound1 {
      get { return hasActivatedThisRound1_; }
      set {
        hasActivatedThisRound1_ = value;
      }
    }

    /// <summary>Field number for the "HasBegunActivation1" field.</summary>
    public const int HasBegunActivation1FieldNumber = 39;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasBegunActivation1 {
      get { return hasBegunActivation1_; }
      set {
        hasBegunActivation1_ = value;
      }
    }

    /// <summary>Field number for the "HasMovedThisRound1" field.</summary>
    public const int HasMovedThisRound1FieldNumber = 40;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasMovedThisRound1 {
      get { return hasMovedThisRound1_; }
      set {
        hasMovedThisRound1_ = value;
      }
    }

    /// <summary>Field number for the "StoodUpThisRound1" field.</summary>
    public const int StoodUpThisRound1FieldNumber = 41;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool StoodUpThisRound1 {
      get { return stoodUpThisRound1_; }
      set {
        stoodUpThisRound1_ = value;
      }
    }

    /// <summary>Field number for the "ThisUnitChecksEncounterCells1" field.</summary>
    public const int ThisUnitChecksEncounterCells1FieldNumber = 42;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ThisUnitChecksEncounterCells1 {
      get { return thisUnitChecksEncounterCells1_; }
      set {
        thisUnitChecksEncounterCells1_ = value;
      }
    }

    /// <summary>Field number for the "StartingArmor1" field.</summary>
    public const int StartingArmor1FieldNumber = 43;
    /// <summary>
    /// Field 43, a float written as fixed32 with tag 349 (43 &lt;&lt; 3 | 5).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float StartingArmor1 {
      get { return startingArmor1_; }
      set {
        startingArmor1_ = value;
      }
    }

    /// <summary>Field number for the "StartingStructure1" field.</summary>
    public const int StartingStructure1FieldNumber = 44;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float StartingStructure1 {
      get { return startingStructure1_; }
      set {
        startingStructure1_ = value;
      }
    }

    /// <summary>Field number for the "EvasivePipsTotal1" field.</summary>
    public const int EvasivePipsTotal1FieldNumber = 45;
    /// <summary>
    /// Field 45; the code keeps no relation between EvasivePipsTotal1 and EvasivePipsCurrent1, and
    /// any pair of int32 values is stored and written as given.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int EvasivePipsTotal1 {
      get { return evasivePipsTotal1_; }
      set {
        evasivePipsTotal1_ = value;
      }
    }

    /// <summary>Field number for the "EvasivePipsCurrent1" field.</summary>
    public const int EvasivePipsCurrent1FieldNumber = 46;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int EvasivePipsCurrent1 {
      get { return evasivePipsCurrent1_; }
      set {
        evasivePipsCurrent1_ = value;
      }
    }

    /// <summary>Field number for the "MoveRestrictedRegionID1" field.</summary>
    public const int MoveRestrictedRegionID1FieldNumber = 47;
    /// <summary>
    /// Field 47, a string under tag 378; the setter throws on null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MoveRestrictedRegionID1 {
      get { return moveRestrictedRegionID1_; }
      set {
        moveRestrictedRegionID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MoveRestrictAngle1" field.</summary>
    public const int MoveRestrictAngle1FieldNumber = 48;
    /// <summary>
    /// Field 48, tag 384; written as the varint bytes 128 and 3.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool MoveRestrictAngle1 {
      get { return moveRestrictAngle1_; }
      set {
        moveRestrictAngle1_ = value;
      }
    }

    /// <summary>Field number for the "MoveRestrictedLookTarget1" field.</summary>
    public const int MoveRestrictedLookTarget1FieldNumber = 49;
    /// <summary>
    /// Field 49, tag 394 (49 &lt;&lt; 3 | 2); a nested message shared by reference once assigned.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass MoveRestrictedLookTarget1 {
      get { return moveRestrictedLookTarget1_; }
      set {
        moveRestrictedLookTarget1_ = value;
      }
    }

    /// <summary>Field number for the "MoveRestrictedDegreesAllowed1" field.</summary>
    public const int MoveRestrictedDegreesAllowed1FieldNumber = 50;
    /// <summary>
    /// Field 50, a float written as fixed32 with tag 405 (50 &lt;&lt; 3 | 5).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float MoveRestrictedDegreesAllowed1 {
      get { return moveRestrictedDegreesAllowed1_; }
      set {
        moveRestrictedDegreesAllowed1_ = value;
      }
    }

    /// <summary>Field number for the "ForceMeleeMovesOnly1" field.</summary>
    public const int ForceMeleeMovesOnly1FieldNumber = 51;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ForceMeleeMovesOnly1 {
      get { return forceMeleeMovesOnly1_; }
      set {
        forceMeleeMovesOnly1_ = value;
      }
    }

    /// <summary>Field number for the "CustomHeraldryDef1" field.</summary>
    public const int CustomHeraldryDef1FieldNumber = 52;
    /// <summary>
    /// Field 52, tag 418; cloned in copies and merged recursively like every NestedClass field.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass CustomHeraldryDef1 {
      get { return customHeraldryDef1_; }
      set {
        customHeraldryDef1_ = value;
      }
    }

    /// <summary>Field number for the "PreviousPosition1" field.</summary>
    public const int PreviousPosition1FieldNumber = 53;
    /// <summary>
    /// Field 53, tag 426; kept separate from CurrentPosition1, and nothing shown copies one into
    /// the other.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass PreviousPosition1 {
      get { return previousPosition1_; }
      set {
        previousPosition1_ = value;
      }
    }

    /// <summary>Field number for the "PreviousRotation1" field.</summary>
    public const int PreviousRotation1FieldNumber = 54;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass PreviousRotation1 {
      get { return previousRotation1_; }
      set {
        previousRotation1_ = value;
      }
    }

    /// <summary>Field number for the "WasMeleedSinceLastActivation1" field.</summary>
    public const int WasMeleedSinceLastActivation1FieldNumber = 55;
    /// <summary>
    /// Field 55, tag 440; a plain flag with no reset logic in this class.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool WasMeleedSinceLastActivation1 {
      get { return wasMeleedSinceLastActivation1_; }
      set {
        wasMeleedSinceLastActivation1_ = value;
      }
    }

    /// <summary>Field number for the "ReceivedSolidDamageSinceLastActivation1" field.</summary>
    public const int ReceivedSolidDamageSinceLastActivation1FieldNumber = 56;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ReceivedSolidDamageSinceLastActivation1 {
      get { return receivedSolidDamageSinceLastActivation1_; }
      set {
        receivedSolidDamageSinceLastActivation1_ = value;
      }
    }

    /// <summary>Field number for the "MeleeAttackedLastRound1" field.</summary>
    public const int MeleeAttackedLastRound1FieldNumber = 57;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool MeleeAttackedLastRound1 {
      get { return meleeAttackedLastRound1_; }
      set {
        meleeAttackedLastRound1_ = value;
      }
    }

    /// <summary>Field number for the "IsEntrenched1" field.</summary>
    public const int IsEntrenched1FieldNumber = 58;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsEntrenched1 {
      get { return isEntrenched1_; }
      set {
        isEntrenched1_ = value;
      }
    }

    /// <summary>Field number for the "GhostSpotCounts1" field.</summary>
    public const int GhostSpotCounts1FieldNumber = 59;
    /// <summary>
    /// Obsolete map at field 59, tag 474; like the field 6 map it is getter-only and is still
    /// written, compared and merged.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public pbc::MapField<string, int> GhostSpotCounts1 {
      get { return ghostSpotCounts1_; }
    }

    /// <summary>Field number for the "IsPilotable1" field.</summary>
    public const int IsPilotable1FieldNumber = 60;
    /// <summary>
    /// Field 60, tag 480 (60 &lt;&lt; 3 | 0).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsPilotable1 {
      get { return isPilotable1_; }
      set {
        isPilotable1_ = value;
      }
    }

    /// <summary>Field number for the "GhostSpotCounts2" field.</summary>
    public const int GhostSpotCounts2FieldNumber = 61;
    /// <summary>
    /// Field 61, tag 490; a FlattenedArray stored separately from the GhostSpotCounts1 map.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FlattenedArray GhostSpotCounts2 {
      get { return ghostSpotCounts2_; }
      set {
        ghostSpotCounts2_ = value;
      }
    }

    /// <summary>Field number for the "LoadedComponentAbilityStates1" field.</summary>
    public const int LoadedComponentAbilityStates1FieldNumber = 62;
    /// <summary>
    /// Field 62, tag 498; a FlattenedArray handled as one sub-message.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FlattenedArray LoadedComponentAbilityStates1 {
      get { return loadedComponentAbilityStates1_; }
      set {
        loadedComponentAbilityStates1_ = value;
      }
    }

    /// <summary>Field number for the "SerializedStatHistory1" field.</summary>
    public const int SerializedStatHistory1FieldNumber = 63;
    /// <summary>
    /// Field 63, the highest number here, with tag 506 (63 &lt;&lt; 3 | 2); every tag up to field
    /// 2047 still fits in two bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass SerializedStatHistory1 {
      get { return serializedStatHistory1_; }
      set {
        serializedStatHistory1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast turns any argument that is not an AbstractActorDataContract, including null,
      // into null, which the typed overload then rejects.
      return Equals(other as AbstractActorDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AbstractActorDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Same-reference shortcut that skips the field-by-field walk.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // C# string != is an ordinal value comparison, so case or culture differences make messages
      // unequal.
      if (InternalUid1 != other.InternalUid1) return false;
      if (!object.Equals(EncounterTags1, other.EncounterTags1)) return false;
      if (!object.Equals(StatCollection1, other.StatCollection1)) return false;
      if (LastTargetedPhaseNumber1 != other.LastTargetedPhaseNumber1) return false;
      if (!object.Equals(MostRecentMeleeTarget1, other.MostRecentMeleeTarget1)) return false;
      // MapField.Equals compares keys and values, not references, so two separately built maps
      // with the same entries match.
      if (!LastTargetedPhaseNumberByAttackerGUID1.Equals(other.LastTargetedPhaseNumberByAttackerGUID1)) return false;
      if (IsShutDown1 != other.IsShutDown1) return false;
      if (TeamId1 != other.TeamId1) return false;
      if (SpawnerId1 != other.SpawnerId1) return false;
      if (LanceId1 != other.LanceId1) return false;
      if (!object.Equals(CurrentPosition1, other.CurrentPosition1)) return false;
      if (!object.Equals(CurrentRotation1, other.CurrentRotation1)) return false;
      if (JumpedLastRound1 != other.JumpedLastRound1) return false;
      if (SprintedLastRound1 != other.SprintedLastRound1) return false;
      if (MovedLastRound1 != other.MovedLastRound1) return false;
      if (BracedLastRound1 != other.BracedLastRound1) return false;
      if (SensorShadowedLastRound1 != other.SensorShadowedLastRound1) return false;
      if (HasFiredThisRound1 != other.HasFiredThisRound1) return false;
      if (NeedsInstabilityCheck1 != other.NeedsInstabilityCheck1) return false;
      if (IsUnsteady1 != other.IsUnsteady1) return false;
      if (HasSpottedEnemiesVO1 != other.HasSpottedEnemiesVO1) return false;
      if (OverriddenPilotDisplayName1 != other.OverriddenPilotDisplayName1) return false;
      // Floats use exact !=, so values that differ only in the last bit are unequal.
      if (DistMovedThisRound1 != other.DistMovedThisRound1) return false;
      if (UnderscoreIsShutDown1 != other.UnderscoreIsShutDown1) return false;
      if (SerializableHasHandledDeath1 != other.SerializableHasHandledDeath1) return false;
      if (!object.Equals(SerializableDeathMethod1, other.SerializableDeathMethod1)) return false;
      if (SerializableDeathLocation1 != other.SerializableDeathLocation1) return false;
      if (UnderscoreTeamID1 != other.UnderscoreTeamID1) return false;
      if (UnderscoreSpawnerID1 != other.UnderscoreSpawnerID1) return false;
      if (UnderscoreLanceID1 != other.UnderscoreLanceID1) return false;
      if (!object.Equals(ImaginaryLaserWeapon1, other.ImaginaryLaserWeapon1)) return false;
      if (!object.Equals(Weapons1, other.Weapons1)) return false;
      if (!object.Equals(AmmoBoxes1, other.AmmoBoxes1)) return false;
      if (!object.Equals(Jumpjets1, other.Jumpjets1)) return false;
      if (!object.Equals(BehaviorTree1, other.BehaviorTree1)) return false;
      if (Initiative1 != other.Initiative1) return false;
      if (IsInterruptActor1 != other.IsInterruptActor1) return false;
      if (HasActivatedThisRound1 != other.HasActivatedThisRound1) return false;
      if (HasBegunActivation1 != other.HasBegunActivation1) return false;
      if (HasMovedThisRound1 != other.HasMovedThisRound1) return false;
      if (StoodUpThisRound1 != other.StoodUpThisRound1) return false;
      if (ThisUnitChecksEncounterCells1 != other.ThisUnitChecksEncounterCells1) return false;
      if (StartingArmor1 != other.StartingArmor1) return false;
      if (StartingStructure1 != other.StartingStructure1) return false;
      if (EvasivePipsTotal1 != other.EvasivePipsTotal1) return false;
      if (EvasivePipsCurrent1 != other.EvasivePipsCurrent1) return false;
      if (MoveRestrictedRegionID1 != other.MoveRestrictedRegionID1) return false;
      if (MoveRestrictAngle1 != other.MoveRestrictAngle1) return false;
      if (!object.Equals(MoveRestrictedLookTarget1, other.MoveRestrictedLookTarget1)) return false;
      if (MoveRestrictedDegreesAllowed1 != other.MoveRestrictedDegreesAllowed1) return false;
      if (ForceMeleeMovesOnly1 != other.ForceMeleeMovesOnly1) return false;
      if (!object.Equals(CustomHeraldryDef1, other.CustomHeraldryDef1)) return false;
      if (!object.Equals(PreviousPosition1, other.PreviousPosition1)) return false;
      if (!object.Equals(PreviousRotation1, other.PreviousRotation1)) return false;
      if (WasMeleedSinceLastActivation1 != other.WasMeleedSinceLastActivation1) return false;
      if (ReceivedSolidDamageSinceLastActivation1 != other.ReceivedSolidDamageSinceLastActivation1) return false;
      if (MeleeAttackedLastRound1 != other.MeleeAttackedLastRound1) return false;
      if (IsEntrenched1 != other.IsEntrenched1) return false;
      // Content comparison for the field 59 map, done the same way as the field 6 map.
      if (!GhostSpotCounts1.Equals(other.GhostSpotCounts1)) return false;
      if (IsPilotable1 != other.IsPilotable1) return false;
      if (!object.Equals(GhostSpotCounts2, other.GhostSpotCounts2)) return false;
      if (!object.Equals(LoadedComponentAbilityStates1, other.LoadedComponentAbilityStates1)) return false;
      if (!object.Equals(SerializedStatHistory1, other.SerializedStatHistory1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // An empty string is skipped rather than hashed, matching WriteTo, which omits it.
      if (InternalUid1.Length != 0) hash ^= InternalUid1.GetHashCode();
      if (encounterTags1_ != null) hash ^= EncounterTags1.GetHashCode();
      if (statCollection1_ != null) hash ^= StatCollection1.GetHashCode();
      // int.GetHashCode returns the value itself, so a non-zero int field adds its own value to
      // the XOR.
      if (LastTargetedPhaseNumber1 != 0) hash ^= LastTargetedPhaseNumber1.GetHashCode();
      if (mostRecentMeleeTarget1_ != null) hash ^= MostRecentMeleeTarget1.GetHashCode();
      // The map is hashed with no emptiness check; MapField computes its own hash from its
      // entries.
      hash ^= LastTargetedPhaseNumberByAttackerGUID1.GetHashCode();
      // Only true flags contribute; a false flag leaves the hash unchanged.
      if (IsShutDown1 != false) hash ^= IsShutDown1.GetHashCode();
      if (TeamId1.Length != 0) hash ^= TeamId1.GetHashCode();
      if (SpawnerId1.Length != 0) hash ^= SpawnerId1.GetHashCode();
      if (LanceId1.Length != 0) hash ^= LanceId1.GetHashCode();
      if (currentPosition1_ != null) hash ^= CurrentPosition1.GetHashCode();
      if (currentRotation1_ != null) hash ^= CurrentRotation1.GetHashCode();
      if (JumpedLastRound1 != false) hash ^= JumpedLastRound1.GetHashCode();
      if (SprintedLastRound1 != false) hash ^= SprintedLastRound1.GetHashCode();
      if (MovedLastRound1 != false) hash ^= MovedLastRound1.GetHashCode();
      if (BracedLastRound1 != false) hash ^= BracedLastRound1.GetHashCode();
      if (SensorShadowedLastRound1 != false) hash ^= SensorShadowedLastRound1.GetHashCode();
      if (HasFiredThisRound1 != false) hash ^= HasFiredThisRound1.GetHashCode();
      if (NeedsInstabilityCheck1 != false) hash ^= NeedsInstabilityCheck1.GetHashCode();
      if (IsUnsteady1 != false) hash ^= IsUnsteady1.GetHashCode();
      if (HasSpottedEnemiesVO1 != false) hash ^= HasSpottedEnemiesVO1.GetHashCode();
      if (OverriddenPilotDisplayName1.Length != 0) hash ^= OverriddenPilotDisplayName1.GetHashCode();
      // A float is hashed only when it compares unequal to 0F, so negative zero is skipped just as
      // WriteTo skips it.
      if (DistMovedThisRound1 != 0F) hash ^= DistMovedThisRound1.GetHashCode();
      if (UnderscoreIsShutDown1 != false) hash ^= UnderscoreIsShutDown1.GetHashCode();
      if (SerializableHasHandledDeath1 != false) hash ^= SerializableHasHandledDeath1.GetHashCode();
      if (serializableDeathMethod1_ != null) hash ^= SerializableDeathMethod1.GetHashCode();
      if (SerializableDeathLocation1 != 0) hash ^= SerializableDeathLocation1.GetHashCode();
      if (UnderscoreTeamID1.Length != 0) hash ^= UnderscoreTeamID1.GetHashCode();
      if (UnderscoreSpawnerID1.Length != 0) hash ^= UnderscoreSpawnerID1.GetHashCode();
      if (UnderscoreLanceID1.Length != 0) hash ^= UnderscoreLanceID1.GetHashCode();
      if (imaginaryLaserWeapon1_ != null) hash ^= ImaginaryLaserWeapon1.GetHashCode();
      if (weapons1_ != null) hash ^= Weapons1.GetHashCode();
      if (ammoBoxes1_ != null) hash ^= AmmoBoxes1.GetHashCode();
      if (jumpjets1_ != null) hash ^= Jumpjets1.GetHashCode();
      if (behaviorTree1_ != null) hash ^= BehaviorTree1.GetHashCode();
      // Example: with only Initiative1 = 3 set, the hash is 1 ^ 3 = 2, then XORed with the two map
      // hashes.
      if (Initiative1 != 0) hash ^= Initiative1.GetHashCode();
      if (IsInterruptActor1 != false) hash ^= IsInterruptActor1.GetHashCode();
      if (HasActivatedThisRound1 != false) hash ^= HasActivatedThisRound1.GetHashCode();
      if (HasBegunActivation1 != false) hash ^= HasBegunActivation1.GetHashCode();
      if (HasMovedThisRound1 != false) hash ^= HasMovedThisRound1.GetHashCode();
      if (StoodUpThisRound1 != false) hash ^= StoodUpThisRound1.GetHashCode();
      if (ThisUnitChecksEncounterCells1 != false) hash ^= ThisUnitChecksEncounterCells1.GetHashCode();
      if (StartingArmor1 != 0F) hash ^= StartingArmor1.GetHashCode();
      if (StartingStructure1 != 0F) hash ^= StartingStructure1.GetHashCode();
      if (EvasivePipsTotal1 != 0) hash ^= EvasivePipsTotal1.GetHashCode();
      if (EvasivePipsCurrent1 != 0) hash ^= EvasivePipsCurrent1.GetHashCode();
      if (MoveRestrictedRegionID1.Length != 0) hash ^= MoveRestrictedRegionID1.GetHashCode();
      if (MoveRestrictAngle1 != false) hash ^= MoveRestrictAngle1.GetHashCode();
      if (moveRestrictedLookTarget1_ != null) hash ^= MoveRestrictedLookTarget1.GetHashCode();
      if (MoveRestrictedDegreesAllowed1 != 0F) hash ^= MoveRestrictedDegreesAllowed1.GetHashCode();
      if (ForceMeleeMovesOnly1 != false) hash ^= ForceMeleeMovesOnly1.GetHashCode();
      if (customHeraldryDef1_ != null) hash ^= CustomHeraldryDef1.GetHashCode();
      if (previousPosition1_ != null) hash ^= PreviousPosition1.GetHashCode();
      if (previousRotation1_ != null) hash ^= PreviousRotation1.GetHashCode();
      if (WasMeleedSinceLastActivation1 != false) hash ^= WasMeleedSinceLastActivation1.GetHashCode();
      if (ReceivedSolidDamageSinceLastActivation1 != false) hash ^= ReceivedSolidDamageSinceLastActivation1.GetHashCode();
      if (MeleeAttackedLastRound1 != false) hash ^= MeleeAttackedLastRound1.GetHashCode();
      if (IsEntrenched1 != false) hash ^= IsEntrenched1.GetHashCode();
      // Second map hashed unconditionally, like the first.
      hash ^= GhostSpotCounts1.GetHashCode();
      if (IsPilotable1 != false) hash ^= IsPilotable1.GetHashCode();
      if (ghostSpotCounts2_ != null) hash ^= GhostSpotCounts2.GetHashCode();
      if (loadedComponentAbilityStates1_ != null) hash ^= LoadedComponentAbilityStates1.GetHashCode();
      if (serializedStatHistory1_ != null) hash ^= SerializedStatHistory1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON text for logs and debugging; it plays no part in the binary
      // format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (InternalUid1.Length != 0) {
        // Tag 10 is field 1 with wire type 2 (length-delimited); WriteString then writes the UTF-8
        // byte length and the bytes.
        output.WriteRawTag(10);
        output.WriteString(InternalUid1);
      }
      if (encounterTags1_ != null) {
        // Sub-messages use wire type 2: tag 18, then a length taken from the sub-message's
        // CalculateSize, then its bytes.
        output.WriteRawTag(18);
        output.WriteMessage(EncounterTags1);
      }
      if (statCollection1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(StatCollection1);
      }
      if (LastTargetedPhaseNumber1 != 0) {
        // Tag 32 is field 4 with wire type 0 (varint).
        output.WriteRawTag(32);
        output.WriteInt32(LastTargetedPhaseNumber1);
      }
      if (mostRecentMeleeTarget1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(MostRecentMeleeTarget1);
      }
      // Both maps are written at their field-number position; each entry becomes its own tag-50
      // record, and an empty map writes nothing.
      lastTargetedPhaseNumberByAttackerGUID1_.WriteTo(output, _map_lastTargetedPhaseNumberByAttackerGUID1_codec);
      if (IsShutDown1 != false) {
        // Tag 56 = 7 << 3 | 0; WriteBool writes a single byte, 1 here, since only true reaches
        // this point.
        output.WriteRawTag(56);
        output.WriteBool(IsShutDown1);
      }
      if (TeamId1.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(TeamId1);
      }
      if (SpawnerId1.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(SpawnerId1);
      }
      if (LanceId1.Length != 0) {
        output.WriteRawTag(82);
        output.WriteString(LanceId1);
      }
      if (currentPosition1_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(CurrentPosition1);
      }
      if (currentRotation1_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(CurrentRotation1);
      }
      if (JumpedLastRound1 != false) {
        output.WriteRawTag(104);
        output.WriteBool(JumpedLastRound1);
      }
      if (SprintedLastRound1 != false) {
        output.WriteRawTag(112);
        output.WriteBool(SprintedLastRound1);
      }
      if (MovedLastRound1 != false) {
        output.WriteRawTag(120);
        output.WriteBool(MovedLastRound1);
      }
      if (BracedLastRound1 != false) {
        // Two-byte tag for field 16: 16 << 3 = 128, whose varint form is 0x80 0x01, passed as the
        // bytes 128 and 1.
        output.WriteRawTag(128, 1);
        output.WriteBool(BracedLastRound1);
      }
      if (SensorShadowedLastRound1 != false) {
        output.WriteRawTag(136, 1);
        output.WriteBool(SensorShadowedLastRound1);
      }
      if (HasFiredThisRound1 != false) {
        output.WriteRawTag(144, 1);
        output.WriteBool(HasFiredThisRound1);
      }
      if (NeedsInstabilityCheck1 != false) {
        output.WriteRawTag(152, 1);
        output.WriteBool(NeedsInstabilityCheck1);
      }
      if (IsUnsteady1 != false) {
        output.WriteRawTag(160, 1);
        output.WriteBool(IsUnsteady1);
      }
      if (HasSpottedEnemiesVO1 != false) {
        output.WriteRawTag(168, 1);
        output.WriteBool(HasSpottedEnemiesVO1);
      }
      if (OverriddenPilotDisplayName1.Length != 0) {
        output.WriteRawTag(178, 1);
        output.WriteString(OverriddenPilotDisplayName1);
      }
      if (DistMovedThisRound1 != 0F) {
        // Field 23 as fixed32: 23 << 3 | 5 = 189, whose varint bytes are 189 (61 plus the
        // continuation bit 128) and 1; WriteFloat then writes 4 little-endian bytes.
        output.WriteRawTag(189, 1);
        output.WriteFloat(DistMovedThisRound1);
      }
      if (UnderscoreIsShutDown1 != false) {
        output.WriteRawTag(192, 1);
        output.WriteBool(UnderscoreIsShutDown1);
      }
      if (SerializableHasHandledDeath1 != false) {
        output.WriteRawTag(200, 1);
        output.WriteBool(SerializableHasHandledDeath1);
      }
      if (serializableDeathMethod1_ != null) {
        // Tag 210 = 26 << 3 | 2, split as 210 & 127 = 82 plus 128 = 210, then 210 >> 7 = 1.
        output.WriteRawTag(210, 1);
        output.WriteMessage(SerializableDeathMethod1);
      }
      if (SerializableDeathLocation1 != 0) {
        output.WriteRawTag(216, 1);
        output.WriteInt32(SerializableDeathLocation1);
      }
      if (UnderscoreTeamID1.Length != 0) {
        output.WriteRawTag(226, 1);
        output.WriteString(UnderscoreTeamID1);
      }
      if (UnderscoreSpawnerID1.Length != 0) {
        output.WriteRawTag(234, 1);
        output.WriteString(UnderscoreSpawnerID1);
      }
      if (UnderscoreLanceID1.Length != 0) {
        output.WriteRawTag(242, 1);
        output.WriteString(UnderscoreLanceID1);
      }
      if (imaginaryLaserWeapon1_ != null) {
        output.WriteRawTag(250, 1);
        output.WriteMessage(ImaginaryLaserWeapon1);
      }
      if (weapons1_ != null) {
        // Field 32: 32 << 3 | 2 = 258, which splits into the varint bytes 130 (258 & 127 = 2, plus
        // 128) and 2 (258 >> 7).
        output.WriteRawTag(130, 2);
        output.WriteMessage(Weapons1);
      }
      if (ammoBoxes1_ != null) {
        output.WriteRawTag(138, 2);
        output.WriteMessage(AmmoBoxes1);
      }
      if (jumpjets1_ != null) {
        output.WriteRawTag(146, 2);
        output.WriteMessage(Jumpjets1);
      }
      if (behaviorTree1_ != null) {
        output.WriteRawTag(154, 2);
        output.WriteMessage(BehaviorTree1);
      }
      if (Initiative1 != 0) {
        output.WriteRawTag(160, 2);
        output.WriteInt32(Initiative1);
      }
      if (IsInterruptActor1 != false) {
        output.WriteRawTag(168, 2);
        output.WriteBool(IsInterruptActor1);
      }
      if (HasActivatedThisRound1 != false) {
        output.WriteRawTag(176, 2);
        output.WriteBool(HasActivatedThisRound1);
      }
      if (HasBegunActivation1 != false) {
        output.WriteRawTag(184, 2);
        output.WriteBool(HasBegunActivation1);
      }
      if (HasMovedThisRound1 != false) {
        output.WriteRawTag(192, 2);
        output.WriteBool(HasMovedThisRound1);
      }
      if (StoodUpThisRound1 != false) {
        output.WriteRawTag(200, 2);
        output.WriteBool(StoodUpThisRound1);
      }
      if (ThisUnitChecksEncounterCells1 != false) {
        output.WriteRawTag(208, 2);
        output.WriteBool(ThisUnitChecksEncounterCells1);
      }
      if (StartingArmor1 != 0F) {
        // Field 43 as fixed32: 349 splits into 221 (349 & 127 = 93, plus 128) and 2 (349 >> 7).
        output.WriteRawTag(221, 2);
        output.WriteFloat(StartingArmor1);
      }
      if (StartingStructure1 != 0F) {
        output.WriteRawTag(229, 2);
        output.WriteFloat(StartingStructure1);
      }
      if (EvasivePipsTotal1 != 0) {
        output.WriteRawTag(232, 2);
        output.WriteInt32(EvasivePipsTotal1);
      }
      if (EvasivePipsCurrent1 != 0) {
        output.WriteRawTag(240, 2);
        output.WriteInt32(EvasivePipsCurrent1);
      }
      if (MoveRestrictedRegionID1.Length != 0) {
        output.WriteRawTag(250, 2);
        output.WriteString(MoveRestrictedRegionID1);
      }
      if (MoveRestrictAngle1 != false) {
        output.WriteRawTag(128, 3);
        output.WriteBool(MoveRestrictAngle1);
      }
      if (moveRestrictedLookTarget1_ != null) {
        output.WriteRawTag(138, 3);
        output.WriteMessage(MoveRestrictedLookTarget1);
      }
      if (MoveRestrictedDegreesAllowed1 != 0F) {
        output.WriteRawTag(149, 3);
        output.WriteFloat(MoveRestrictedDegreesAllowed1);
      }
      if (ForceMeleeMovesOnly1 != false) {
        output.WriteRawTag(152, 3);
        output.WriteBool(ForceMeleeMovesOnly1);
      }
      if (customHeraldryDef1_ != null) {
        output.WriteRawTag(162, 3);
        output.WriteMessage(CustomHeraldryDef1);
      }
      if (previousPosition1_ != null) {
        output.WriteRawTag(170, 3);
        output.WriteMessage(PreviousPosition1);
      }
      if (previousRotation1_ != null) {
        output.WriteRawTag(178, 3);
        output.WriteMessage(PreviousRotation1);
      }
      if (WasMeleedSinceLastActivation1 != false) {
        output.WriteRawTag(184, 3);
        output.WriteBool(WasMeleedSinceLastActivation1);
      }
      if (ReceivedSolidDamageSinceLastActivation1 != false) {
        output.WriteRawTag(192, 3);
        output.WriteBool(ReceivedSolidDamageSinceLastActivation1);
      }
      if (MeleeAttackedLastRound1 != false) {
        output.WriteRawTag(200, 3);
        output.WriteBool(MeleeAttackedLastRound1);
      }
      if (IsEntrenched1 != false) {
        output.WriteRawTag(208, 3);
        output.WriteBool(IsEntrenched1);
      }
      // Field 59 map written in sequence between fields 58 and 60, each entry under tag 474.
      ghostSpotCounts1_.WriteTo(output, _map_ghostSpotCounts1_codec);
      if (IsPilotable1 != false) {
        output.WriteRawTag(224, 3);
        output.WriteBool(IsPilotable1);
      }
      if (ghostSpotCounts2_ != null) {
        output.WriteRawTag(234, 3);
        output.WriteMessage(GhostSpotCounts2);
      }
      if (loadedComponentAbilityStates1_ != null) {
        output.WriteRawTag(242, 3);
        output.WriteMessage(LoadedComponentAbilityStates1);
      }
      if (serializedStatHistory1_ != null) {
        // Tag 506 for field 63: 506 & 127 = 122, plus 128 gives 250, and 506 >> 7 = 3.
        output.WriteRawTag(250, 3);
        output.WriteMessage(SerializedStatHistory1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (InternalUid1.Length != 0) {
        // Example: InternalUid1 = "abc" gives 1 tag byte + ComputeStringSize (1 length byte + 3
        // UTF-8 bytes) = 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(InternalUid1);
      }
      if (encounterTags1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(EncounterTags1);
      }
      if (statCollection1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(StatCollection1);
      }
      if (LastTargetedPhaseNumber1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LastTargetedPhaseNumber1);
      }
      if (mostRecentMeleeTarget1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MostRecentMeleeTarget1);
      }
      // The codec counts, for every entry, the tag, the entry's length prefix and its key and
      // value.
      size += lastTargetedPhaseNumberByAttackerGUID1_.CalculateSize(_map_lastTargetedPhaseNumberByAttackerGUID1_codec);
      if (IsShutDown1 != false) {
        // 1 + 1: one tag byte for field 7 and one byte for the bool value.
        size += 1 + 1;
      }
      if (TeamId1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TeamId1);
      }
      if (SpawnerId1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SpawnerId1);
      }
      if (LanceId1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(LanceId1);
      }
      if (currentPosition1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CurrentPosition1);
      }
      if (currentRotation1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CurrentRotation1);
      }
      if (JumpedLastRound1 != false) {
        size += 1 + 1;
      }
      if (SprintedLastRound1 != false) {
        size += 1 + 1;
      }
      if (MovedLastRound1 != false) {
        size += 1 + 1;
      }
      if (BracedLastRound1 != false) {
        // 2 + 1: field 16's tag takes two bytes, then one byte for the bool.
        size += 2 + 1;
      }
      if (SensorShadowedLastRound1 != false) {
        size += 2 + 1;
      }
      if (HasFiredThisRound1 != false) {
        size += 2 + 1;
      }
      if (NeedsInstabilityCheck1 != false) {
        size += 2 + 1;
      }
      if (IsUnsteady1 != false) {
        size += 2 + 1;
      }
      if (HasSpottedEnemiesVO1 != false) {
        size += 2 + 1;
      }
      if (OverriddenPilotDisplayName1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(OverriddenPilotDisplayName1);
      }
      if (DistMovedThisRound1 != 0F) {
        // 2 + 4: two tag bytes plus a fixed 4-byte float, whatever its value.
        size += 2 + 4;
      }
      if (UnderscoreIsShutDown1 != false) {
        size += 2 + 1;
      }
      if (SerializableHasHandledDeath1 != false) {
        size += 2 + 1;
      }
      if (serializableDeathMethod1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SerializableDeathMethod1);
      }
      if (SerializableDeathLocation1 != 0) {
        // ComputeInt32Size returns 1 to 5 bytes for non-negative values and 10 for negatives; for
        // example 300 takes 2, so this field would add 4.
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(SerializableDeathLocation1);
      }
      if (UnderscoreTeamID1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(UnderscoreTeamID1);
      }
      if (UnderscoreSpawnerID1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(UnderscoreSpawnerID1);
      }
      if (UnderscoreLanceID1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(UnderscoreLanceID1);
      }
      if (imaginaryLaserWeapon1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ImaginaryLaserWeapon1);
      }
      if (weapons1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Weapons1);
      }
      if (ammoBoxes1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AmmoBoxes1);
      }
      if (jumpjets1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Jumpjets1);
      }
      if (behaviorTree1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(BehaviorTree1);
      }
      if (Initiative1 != 0) {
        // Same varint rule for Initiative1: an initiative of 5 adds 2 + 1 = 3 bytes.
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(Initiative1);
      }
      if (IsInterruptActor1 != false) {
        size += 2 + 1;
      }
      if (HasActivatedThisRound1 != false) {
        size += 2 + 1;
      }
      if (HasBegunActivation1 != false) {
        size += 2 + 1;
      }
      if (HasMovedThisRound1 != false) {
        size += 2 + 1;
      }
      if (StoodUpThisRound1 != false) {
        size += 2 + 1;
      }
      if (ThisUnitChecksEncounterCells1 != false) {
        size += 2 + 1;
      }
      if (StartingArmor1 != 0F) {
        size += 2 + 4;
      }
      if (StartingStructure1 != 0F) {
        size += 2 + 4;
      }
      if (EvasivePipsTotal1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(EvasivePipsTotal1);
      }
      if (EvasivePipsCurrent1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(EvasivePipsCurrent1);
      }
      if (MoveRestrictedRegionID1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(MoveRestrictedRegionID1);
      }
      if (MoveRestrictAngle1 != false) {
        size += 2 + 1;
      }
      if (moveRestrictedLookTarget1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MoveRestrictedLookTarget1);
      }
      if (MoveRestrictedDegreesAllowed1 != 0F) {
        size += 2 + 4;
      }
      if (ForceMeleeMovesOnly1 != false) {
        size += 2 + 1;
      }
      if (customHeraldryDef1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CustomHeraldryDef1);
      }
      if (previousPosition1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(PreviousPosition1);
      }
      if (previousRotation1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(PreviousRotation1);
      }
      if (WasMeleedSinceLastActivation1 != false) {
        size += 2 + 1;
      }
      if (ReceivedSolidDamageSinceLastActivation1 != false) {
        size += 2 + 1;
      }
      if (MeleeAttackedLastRound1 != false) {
        size += 2 + 1;
      }
      if (IsEntrenched1 != false) {
        size += 2 + 1;
      }
      // Size of the field 59 map, counted at the same place WriteTo writes it.
      size += ghostSpotCounts1_.CalculateSize(_map_ghostSpotCounts1_codec);
      if (IsPilotable1 != false) {
        size += 2 + 1;
      }
      if (ghostSpotCounts2_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(GhostSpotCounts2);
      }
      if (loadedComponentAbilityStates1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(LoadedComponentAbilityStates1);
      }
      if (serializedStatHistory1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SerializedStatHistory1);
      }
      // An all-default message returns 0 here, since empty maps add nothing.
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AbstractActorDataContract other) {
      // A null source makes the merge a no-op rather than an error.
      if (other == null) {
        return;
      }
      // An empty string in other counts as unset, so an existing InternalUid1 survives; "abc"
      // merged with "" stays "abc".
      if (other.InternalUid1.Length != 0) {
        InternalUid1 = other.InternalUid1;
      }
      if (other.encounterTags1_ != null) {
        // When this side has no sub-message yet, an empty one is created first, so MergeFrom
        // copies other's contents into a new object instead of sharing other's instance.
        if (encounterTags1_ == null) {
          EncounterTags1 = new global::BattleTech.DataObjects.NestedClass();
        }
        EncounterTags1.MergeFrom(other.EncounterTags1);
      }
      if (other.statCollection1_ != null) {
        if (statCollection1_ == null) {
          StatCollection1 = new global::BattleTech.DataObjects.NestedClass();
        }
        StatCollection1.MergeFrom(other.StatCollection1);
      }
      if (other.LastTargetedPhaseNumber1 != 0) {
        LastTargetedPhaseNumber1 = other.LastTargetedPhaseNumber1;
      }
      if (other.mostRecentMeleeTarget1_ != null) {
        if (mostRecentMeleeTarget1_ == null) {
          MostRecentMeleeTarget1 = new global::BattleTech.DataObjects.NestedClass();
        }
        MostRecentMeleeTarget1.MergeFrom(other.MostRecentMeleeTarget1);
      }
      // other's map entries are added into this map, and entries already here whose keys other
      // lacks are kept.
      lastTargetedPhaseNumberByAttackerGUID1_.Add(other.lastTargetedPhaseNumberByAttackerGUID1_);
      // Checked against false, so only true propagates: this true with other false stays true, and
      // this false with other true becomes true.
      if (other.IsShutDown1 != false) {
        IsShutDown1 = other.IsShutDown1;
      }
      if (other.TeamId1.Length != 0) {
        TeamId1 = other.TeamId1;
      }
      if (other.SpawnerId1.Length != 0) {
        SpawnerId1 = other.SpawnerId1;
      }
      if (other.LanceId1.Length != 0) {
        LanceId1 = other.LanceId1;
      }
      if (other.currentPosition1_ != null) {
        if (currentPosition1_ == null) {
          CurrentPosition1 = new global::BattleTech.DataObjects.NestedClass();
        }
        CurrentPosition1.MergeFrom(other.CurrentPosition1);
      }
      if (other.currentRotation1_ != null) {
        if (currentRotation1_ == null) {
          CurrentRotation1 = new global::BattleTech.DataObjects.NestedClass();
        }
        CurrentRotation1.MergeFrom(other.CurrentRotation1);
      }
      if (other.JumpedLastRound1 != false) {
        JumpedLastRound1 = other.JumpedLastRound1;
      }
      if (other.SprintedLastRound1 != false) {
        SprintedLastRound1 = other.SprintedLastRound1;
      }
      if (other.MovedLastRound1 != false) {
        MovedLastRound1 = other.MovedLastRound1;
      }
      if (other.BracedLastRound1 != false) {
        BracedLastRound1 = other.BracedLastRound1;
      }
      if (other.SensorShadowedLastRound1 != false) {
        SensorShadowedLastRound1 = other.SensorShadowedLastRound1;
      }
      if (other.HasFiredThisRound1 != false) {
        HasFiredThisRound1 = other.HasFiredThisRound1;
      }
      if (other.NeedsInstabilityCheck1 != false) {
        NeedsInstabilityCheck1 = other.NeedsInstabilityCheck1;
      }
      if (other.IsUnsteady1 != false) {
        IsUnsteady1 = other.IsUnsteady1;
      }
      if (other.HasSpottedEnemiesVO1 != false) {
        HasSpottedEnemiesVO1 = other.HasSpottedEnemiesVO1;
      }
      if (other.OverriddenPilotDisplayName1.Length != 0) {
        OverriddenPilotDisplayName1 = other.OverriddenPilotDisplayName1;
      }
      // Negative zero compares equal to 0F, so it counts as default here, as in WriteTo, and
      // leaves the current value in place.
      if (other.DistMovedThisRound1 != 0F) {
        DistMovedThisRound1 = other.DistMovedThisRound1;
      }
      if (other.UnderscoreIsShutDown1 != false) {
        UnderscoreIsShutDown1 = other.UnderscoreIsShutDown1;
      }
      if (other.SerializableHasHandledDeath1 != false) {
        SerializableHasHandledDeath1 = other.SerializableHasHandledDeath1;
      }
      if (other.serializableDeathMethod1_ != null) {
        if (serializableDeathMethod1_ == null) {
          // Same create-then-merge step as for the NestedClass fields, using EnumMember.
          SerializableDeathMethod1 = new global::BattleTech.DataObjects.EnumMember();
        }
        SerializableDeathMethod1.MergeFrom(other.SerializableDeathMethod1);
      }
      if (other.SerializableDeathLocation1 != 0) {
        SerializableDeathLocation1 = other.SerializableDeathLocation1;
      }
      if (other.UnderscoreTeamID1.Length != 0) {
        UnderscoreTeamID1 = other.UnderscoreTeamID1;
      }
      if (other.UnderscoreSpawnerID1.Length != 0) {
        UnderscoreSpawnerID1 = other.UnderscoreSpawnerID1;
      }
      if (other.UnderscoreLanceID1.Length != 0) {
        UnderscoreLanceID1 = other.UnderscoreLanceID1;
      }
      if (other.imaginaryLaserWeapon1_ != null) {
        if (imaginaryLaserWeapon1_ == null) {
          ImaginaryLaserWeapon1 = new global::BattleTech.DataObjects.NestedClass();
        }
        ImaginaryLaserWeapon1.MergeFrom(other.ImaginaryLaserWeapon1);
      }
      if (other.weapons1_ != null) {
        // FlattenedArray sub-messages merge through their own MergeFrom, so how their contents
        // combine is decided there, not here.
        if (weapons1_ == null) {
          Weapons1 = new global::BattleTech.DataObjects.FlattenedArray();
        }
        Weapons1.MergeFrom(other.Weapons1);
      }
      if (other.ammoBoxes1_ != null) {
        if (ammoBoxes1_ == null) {
          AmmoBoxes1 = new global::BattleTech.DataObjects.FlattenedArray();
        }
        AmmoBoxes1.MergeFrom(other.AmmoBoxes1);
      }
      if (other.jumpjets1_ != null) {
        if (jumpjets1_ == null) {
          Jumpjets1 = new global::BattleTech.DataObjects.FlattenedArray();
        }
        Jumpjets1.MergeFrom(other.Jumpjets1);
      }
      if (other.behaviorTree1_ != null) {
        if (behaviorTree1_ == null) {
          BehaviorTree1 = new global::BattleTech.DataObjects.NestedClass();
        }
        BehaviorTree1.MergeFrom(other.BehaviorTree1);
      }
      // A zero Initiative1 in other cannot overwrite a non-zero value here; 7 merged with 0 stays
      // 7.
      if (other.Initiative1 != 0) {
        Initiative1 = other.Initiative1;
      }
      if (other.IsInterruptActor1 != false) {
        IsInterruptActor1 = other.IsInterruptActor1;
      }
      if (other.HasActivatedThisRound1 != false) {
        HasActivatedThisRound1 = other.HasActivatedThisRound1;
      }
      if (other.HasBegunActivation1 != false) {
        HasBegunActivation1 = other.HasBegunActivation1;
      }
      if (other.HasMovedThisRound1 != false) {
        HasMovedThisRound1 = other.HasMovedThisRound1;
      }
      if (other.StoodUpThisRound1 != false) {
        StoodUpThisRound1 = other.StoodUpThisRound1;
      }
      if (other.ThisUnitChecksEncounterCells1 != false) {
        ThisUnitChecksEncounterCells1 = other.ThisUnitChecksEncounterCells1;
      }
      if (other.StartingArmor1 != 0F) {
        StartingArmor1 = other.StartingArmor1;
      }
      if (other.StartingStructure1 != 0F) {
        StartingStructure1 = other.StartingStructure1;
      }
      if (other.EvasivePipsTotal1 != 0) {
        EvasivePipsTotal1 = other.EvasivePipsTotal1;
      }
      if (other.EvasivePipsCurrent1 != 0) {
        EvasivePipsCurrent1 = other.EvasivePipsCurrent1;
      }
      if (other.MoveRestrictedRegionID1.Length != 0) {
        MoveRestrictedRegionID1 = other.MoveRestrictedRegionID1;
      }
      if (other.MoveRestrictAngle1 != false) {
        MoveRestrictAngle1 = other.MoveRestrictAngle1;
      }
      if (other.moveRestrictedLookTarget1_ != null) {
        if (moveRestrictedLookTarget1_ == null) {
          MoveRestrictedLookTarget1 = new global::BattleTech.DataObjects.NestedClass();
        }
        MoveRestrictedLookTarget1.MergeFrom(other.MoveRestrictedLookTarget1);
      }
      if (other.MoveRestrictedDegreesAllowed1 != 0F) {
        MoveRestrictedDegreesAllowed1 = other.MoveRestrictedDegreesAllowed1;
      }
      if (other.ForceMeleeMovesOnly1 != false) {
        ForceMeleeMovesOnly1 = other.ForceMeleeMovesOnly1;
      }
      if (other.customHeraldryDef1_ != null) {
        if (customHeraldryDef1_ == null) {
          CustomHeraldryDef1 = new global::BattleTech.DataObjects.NestedClass();
        }
        CustomHeraldryDef1.MergeFrom(other.CustomHeraldryDef1);
      }
      if (other.previousPosition1_ != null) {
        if (previousPosition1_ == null) {
          PreviousPosition1 = new global::BattleTech.DataObjects.NestedClass();
        }
        PreviousPosition1.MergeFrom(other.PreviousPosition1);
      }
      if (other.previousRotation1_ != null) {
        if (previousRotation1_ == null) {
          PreviousRotation1 = new global::BattleTech.DataObjects.NestedClass();
        }
        PreviousRotation1.MergeFrom(other.PreviousRotation1);
      }
      if (other.WasMeleedSinceLastActivation1 != false) {
        WasMeleedSinceLastActivation1 = other.WasMeleedSinceLastActivation1;
      }
      if (other.ReceivedSolidDamageSinceLastActivation1 != false) {
        ReceivedSolidDamageSinceLastActivation1 = other.ReceivedSolidDamageSinceLastActivation1;
      }
      if (other.MeleeAttackedLastRound1 != false) {
        MeleeAttackedLastRound1 = other.MeleeAttackedLastRound1;
      }
      if (other.IsEntrenched1 != false) {
        IsEntrenched1 = other.IsEntrenched1;
      }
      // Entries from other's field 59 map are added the same way as for field 6.
      ghostSpotCounts1_.Add(other.ghostSpotCounts1_);
      if (other.IsPilotable1 != false) {
        IsPilotable1 = other.IsPilotable1;
      }
      if (other.ghostSpotCounts2_ != null) {
        if (ghostSpotCounts2_ == null) {
          GhostSpotCounts2 = new global::BattleTech.DataObjects.FlattenedArray();
        }
        GhostSpotCounts2.MergeFrom(other.GhostSpotCounts2);
      }
      if (other.loadedComponentAbilityStates1_ != null) {
        if (loadedComponentAbilityStates1_ == null) {
          LoadedComponentAbilityStates1 = new global::BattleTech.DataObjects.FlattenedArray();
        }
        LoadedComponentAbilityStates1.MergeFrom(other.LoadedComponentAbilityStates1);
      }
      // Last field, merged recursively like the other sub-messages.
      if (other.serializedStatHistory1_ != null) {
        if (serializedStatHistory1_ == null) {
          SerializedStatHistory1 = new global::BattleTech.DataObjects.NestedClass();
        }
        SerializedStatHistory1.MergeFrom(other.SerializedStatHistory1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Placing default first does not change matching; SkipLastField uses the wire type of
          // the tag just read to step over its value.
          default:
            input.SkipLastField();
            break;
          case 10: {
            // ReadString returns a non-null string, so the setter's null check always passes here.
            InternalUid1 = input.ReadString();
            break;
          }
          case 18: {
            // An existing sub-message is reused, so a field that appears twice in the input is
            // merged rather than replaced, per protobuf rules.
            if (encounterTags1_ == null) {
              EncounterTags1 = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(EncounterTags1);
            break;
          }
          case 26: {
            if (statCollection1_ == null) {
              StatCollection1 = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(StatCollection1);
            break;
          }
          case 32: {
            // Tag 32 carries a varint; if the field repeats, the later value overwrites the
            // earlier one.
            LastTargetedPhaseNumber1 = input.ReadInt32();
            break;
          }
          case 42: {
            if (mostRecentMeleeTarget1_ == null) {
              MostRecentMeleeTarget1 = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(MostRecentMeleeTarget1);
            break;
          }
          case 50: {
            // Each tag-50 occurrence carries one key/value entry, which AddEntriesFrom decodes
            // with the field 6 codec.
            lastTargetedPhaseNumberByAttackerGUID1_.AddEntriesFrom(input, _map_lastTargetedPhaseNumberByAttackerGUID1_codec);
            break;
          }
          case 56: {
            // Tag 56 is field 7 as a varint bool; it is set through the Obsolete property.
            IsShutDown1 = input.ReadBool();
            break;
          }
          case 66: {
            TeamId1 = input.ReadString();
            break;
          }
          case 74: {
            SpawnerId1 = input.ReadString();
            break;
          }
          case 82: {
            LanceId1 = input.ReadString();
            break;
          }
          case 90: {
            if (currentPosition1_ == null) {
              CurrentPosition1 = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(CurrentPosition1);
            break;
          }
          case 98: {
            if (currentRotation1_ == null) {
              CurrentRotation1 = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(CurrentRotation1);
            break;
          }
          case 104: {
            JumpedLastRound1 = input.ReadBool();
            break;
          }
          case 112: {
            SprintedLastRound1 = input.ReadBool();
            break;
          }
          case 120: {
            MovedLastRound1 = input.ReadBool();
            break;
          }
          // Field 16's two-byte tag decodes to the single value 128, the same number WriteTo emits
          // as the bytes 128 and 1.
          case 128: {
            BracedLastRound1 = input.ReadBool();
            break;
          }
          case 136: {
            SensorShadowedLastRound1 = input.ReadBool();
            break;
          }
          case 144: {
            HasFiredThisRound1 = input.ReadBool();
            break;
          }
          case 152: {
            NeedsInstabilityCheck1 = input.ReadBool();
            break;
          }
          case 160: {
            IsUnsteady1 = input.ReadBool();
            break;
          }
          case 168: {
            HasSpottedEnemiesVO1 = input.ReadBool();
            break;
          }
          case 178: {
            OverriddenPilotDisplayName1 = input.ReadString();
            break;
          }
          case 189: {
            // Tag 189 is field 23 with wire type 5, so ReadFloat consumes exactly 4 bytes.
            DistMovedThisRound1 = input.ReadFloat();
            break;
          }
          case 192: {
            UnderscoreIsShutDown1 = input.ReadBool();
            break;
          }
          case 200: {
            SerializableHasHandledDeath1 = input.ReadBool();
            break;
          }
          case 210: {
            if (serializableDeathMethod1_ == null) {
              SerializableDeathMethod1 = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(SerializableDeathMethod1);
            break;
          }
          case 216: {
            SerializableDeathLocation1 = input.ReadInt32();
            break;
          }
          case 226: {
            UnderscoreTeamID1 = input.ReadString();
            break;
          }
          case 234: {
            UnderscoreSpawnerID1 = input.ReadString();
            break;
          }
          case 242: {
            UnderscoreLanceID1 = input.ReadString();
            break;
          }
          case 250: {
            if (imaginaryLaserWeapon1_ == null) {
              ImaginaryLaserWeapon1 = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(ImaginaryLaserWeapon1);
            break;
          }
          case 258: {
            // Tag 258 for Weapons1; its two wire bytes 130 and 2 arrive here as one decoded
            // number.
            if (weapons1_ == null) {
              Weapons1 = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(Weapons1);
            break;
          }
          case 266: {
            if (ammoBoxes1_ == null) {
              AmmoBoxes1 = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(AmmoBoxes1);
            break;
          }
          case 274: {
            if (jumpjets1_ == null) {
              Jumpjets1 = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(Jumpjets1);
            break;
          }
          case 282: {
            if (behaviorTree1_ == null) {
              BehaviorTree1 = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(BehaviorTree1);
            break;
          }
          case 288: {
            Initiative1 = input.ReadInt32();
            break;
          }
          case 296: {
            IsInterruptActor1 = input.ReadBool();
            break;
          }
          case 304: {
            HasActivatedThisRound1 = input.ReadBool();
            break;
          }
          case 312: {
            HasBegunActivation1 = input.ReadBool();
            break;
          }
          case 320: {
            HasMovedThisRound1 = input.ReadBool();
            break;
          }
          case 328: {
            StoodUpThisRound1 = input.ReadBool();
            break;
          }
          case 336: {
            ThisUnitChecksEncounterCells1 = input.ReadBool();
            break;
          }
          case 349: {
            // Tag 349 (field 43, fixed32); field 44 follows at 357.
            StartingArmor1 = input.ReadFloat();
            break;
          }
          case 357: {
            StartingStructure1 = input.ReadFloat();
            break;
          }
          case 360: {
            EvasivePipsTotal1 = input.ReadInt32();
            break;
          }
          case 368: {
            EvasivePipsCurrent1 = input.ReadInt32();
            break;
          }
          case 378: {
            MoveRestrictedRegionID1 = input.ReadString();
            break;
          }
          case 384: {
            MoveRestrictAngle1 = input.ReadBool();
            break;
          }
          case 394: {
            if (moveRestrictedLookTarget1_ == null) {
              MoveRestrictedLookTarget1 = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(MoveRestrictedLookTarget1);
            break;
          }
          case 405: {
            // Tag 405 is field 50 with wire type 5, read as a 4-byte float.
            MoveRestrictedDegreesAllowed1 = input.ReadFloat();
            break;
          }
          case 408: {
            ForceMeleeMovesOnly1 = input.ReadBool();
            break;
          }
          case 418: {
            if (customHeraldryDef1_ == null) {
              CustomHeraldryDef1 = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(CustomHeraldryDef1);
            break;
          }
          case 426: {
            if (previousPosition1_ == null) {
              PreviousPosition1 = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(PreviousPosition1);
            break;
          }
          case 434: {
            if (previousRotation1_ == null) {
              PreviousRotation1 = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(PreviousRotation1);
            break;
          }
          case 440: {
            WasMeleedSinceLastActivation1 = input.ReadBool();
            break;
          }
          case 448: {
            ReceivedSolidDamageSinceLastActivation1 = input.ReadBool();
            break;
          }
          case 456: {
            MeleeAttackedLastRound1 = input.ReadBool();
            break;
          }
          case 464: {
            IsEntrenched1 = input.ReadBool();
            break;
          }
          case 474: {
            // Each tag-474 record adds one entry to the field 59 map.
            ghostSpotCounts1_.AddEntriesFrom(input, _map_ghostSpotCounts1_codec);
            break;
          }
          case 480: {
            IsPilotable1 = input.ReadBool();
            break;
          }
          case 490: {
            if (ghostSpotCounts2_ == null) {
              GhostSpotCounts2 = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(GhostSpotCounts2);
            break;
          }
          case 498: {
            if (loadedComponentAbilityStates1_ == null) {
              LoadedComponentAbilityStates1 = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(LoadedComponentAbilityStates1);
            break;
          }
          case 506: {
            // Tag 506, field 63, is the highest tag this switch recognizes; anything larger goes
            // to default.
            if (serializedStatHistory1_ == null) {
              SerializedStatHistory1 = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(SerializedStatHistory1);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
