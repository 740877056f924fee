/*
 * Holds one vehicle unit's saved state as a protobuf message with fifty-nine numbered fields, and
 * converts it to and from the protobuf binary wire format. Scalars and strings sit in private
 * backing fields behind properties. Nested values are other message types held by reference and
 * left null when unset, and two string-to-int maps live in read-only MapField instances. WriteTo
 * and CalculateSize walk the fields in the same ascending order and must agree byte for byte,
 * because a nested message's length prefix is taken from CalculateSize before its bytes are
 * written. MergeFrom(CodedInputStream) undoes WriteTo one tag at a time,
 * MergeFrom(VehicleDataContract) overlays another instance, and Clone, Equals and GetHashCode each
 * cover the same full field set.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {
  /// <summary>
  /// The debugger attribute, repeated on every member, makes Just My Code stepping pass over this
  /// class; it does not change serialization. The interfaces let the protobuf library parse, write,
  /// compare and deep-copy the type without knowing it by name.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class VehicleDataContract : pb::IMessage<VehicleDataContract>, pb::IMessage, global::System.IEquatable<VehicleDataContract>, pb::IDeepCloneable<VehicleDataContract> {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Fetches the descriptor by position in the file descriptor exposed by
      // DataObjectsReflection, so this index and the order of message types in that list have to
      // match. Reflection-driven code, such as the JSON formatter used by ToString, reads field
      // names and types from this descriptor.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[137]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // The explicit interface member forwards to the static property, so code that holds only an
      // IMessage reaches the same descriptor instance.
      get { return Descriptor; }
    }

    /// <summary>
    /// One parser is shared by the whole process. Its factory builds a fresh empty instance for
    /// each parse, and MergeFrom(CodedInputStream) then fills it, so two parsed messages never
    /// share nested objects or maps.
    /// </summary>
    private static readonly pb::MessageParser<VehicleDataContract> _parser = new pb::MessageParser<VehicleDataContract>(() => new VehicleDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<VehicleDataContract> Parser { get { return _parser; } }

    /// <summary>
    /// Leaves every field at its default: strings "", numbers 0, bools false, nested messages null
    /// and both maps empty. WriteTo writes nothing for such an instance, and CalculateSize returns
    /// 0.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public VehicleDataContract() {
    }

    /// <summary>
    /// Deep-copy constructor used by Clone. Nested messages are tested through the source's backing
    /// fields, so the source's getters are only called when there is something to copy.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public VehicleDataContract(VehicleDataContract other) : this() {
      // Strings are copied by reference, which is harmless because .NET strings are immutable;
      // numbers and bools are copied by value.
      internalUid1_ = other.internalUid1_;
      // When the source has a nested message, the copy receives that message's own Clone, so later
      // edits to the copy's nested state cannot reach the source. An unset field stays null rather
      // than becoming an empty message, which keeps WriteTo, CalculateSize and Equals treating it
      // as absent.
      EncounterTags1 = other.encounterTags1_ != null ? other.EncounterTags1.Clone() : null;
      StatCollection1 = other.statCollection1_ != null ? other.StatCollection1.Clone() : null;
      lastTargetedPhaseNumber1_ = other.lastTargetedPhaseNumber1_;
      MostRecentMeleeTarget1 = other.mostRecentMeleeTarget1_ != null ? other.MostRecentMeleeTarget1.Clone() : null;
      // The map backing field is readonly, so it can only be replaced inside a constructor.
      // MapField.Clone gives the copy its own dictionary with the same string keys and int values,
      // so adding or removing keys on one instance does not affect the other.
      lastTargetedPhaseNumberByAttackerGUID1_ = other.lastTargetedPhaseNumberByAttackerGUID1_.Clone();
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
      underscoreIsShutDown1_ = other.underscoreIsShutDown1_;
      serializableHasHandledDeath1_ = other.serializableHasHandledDeath1_;
      // The EnumMember value follows the same rule as the other nested messages: cloned when
      // present, null when absent.
      SerializableDeathMethod1 = other.serializableDeathMethod1_ != null ? other.SerializableDeathMethod1.Clone() : null;
      serializableDeathLocation1_ = other.serializableDeathLocation1_;
      underscoreTeamID1_ = other.underscoreTeamID1_;
      underscoreSpawnerID1_ = other.underscoreSpawnerID1_;
      underscoreLanceID1_ = other.underscoreLanceID1_;
      ImaginaryLaserWeapon1 = other.imaginaryLaserWeapon1_ != null ? other.ImaginaryLaserWeapon1.Clone() : null;
      // The FlattenedArray fields are cloned like the other nested messages, so the copy never
      // aliases the source's arrays.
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
      distMovedThisRound1_ = other.distMovedThisRound1_;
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
      // The obsolete map is still copied in full. The Obsolete attribute only produces compiler
      // warnings at use sites; it does not stop this class from copying, comparing, writing or
      // reading the field.
      ghostSpotCounts1_ = other.ghostSpotCounts1_.Clone();
      isPilotable1_ = other.isPilotable1_;
      GhostSpotCounts2 = other.ghostSpotCounts2_ != null ? other.GhostSpotCounts2.Clone() : null;
      LoadedComponentAbilityStates1 = other.loadedComponentAbilityStates1_ != null ? other.LoadedComponentAbilityStates1.Clone() : null;
      SerializedStatHistory1 = other.serializedStatHistory1_ != null ? other.SerializedStatHistory1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public VehicleDataContract Clone() {
      // Returns an independent deep copy by running the copy constructor on this instance; the
      // result is Equals to this instance until either one changes.
      return new VehicleDataContract(this);
    }

    /// <summary>
    /// String backing fields start as "" rather than null. Together with the null-checking setter,
    /// this lets WriteTo, CalculateSize, GetHashCode and MergeFrom test Length without ever
    /// dereferencing null.
    /// </summary>
    private string internalUid1_ = "";
    /// <summary>
    /// The field number is the field's identity on the wire. The tag byte 10 that WriteTo emits for
    /// it is 1 &lt;&lt; 3 | 2, meaning field 1 with the length-delimited wire type. Renumbering a
    /// field would make bytes written earlier decode into a different field or be skipped.
    /// </summary>
    public const int InternalUid1FieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string InternalUid1 {
      get { return internalUid1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, which keeps the backing field
        // non-null. To clear the field, assign "", which WriteTo then omits.
        internalUid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// For nested messages, null means unset. The setter has no check, so assigning null clears the
    /// field, and WriteTo, CalculateSize and GetHashCode then skip it.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass encounterTags1_;
    /// <summary>
    /// Field 2 is length-delimited, so its tag is 2 &lt;&lt; 3 | 2 = 18, the value in WriteTo and
    /// in the matching case of MergeFrom(CodedInputStream).
    /// </summary>
    public const int EncounterTags1FieldNumber = 2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.NestedClass EncounterTags1 {
      get { return encounterTags1_; }
      set {
        encounterTags1_ = value;
      }
    }

    private global::BattleTech.DataObjects.NestedClass statCollection1_;
    public const int StatCollection1FieldNumber = 3;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.NestedClass StatCollection1 {
      get { return statCollection1_; }
      set {
        statCollection1_ = value;
      }
    }

    private int lastTargetedPhaseNumber1_;
    /// <summary>
    /// An int field uses the varint wire type 0, so its tag is 4 &lt;&lt; 3 | 0 = 32. Zero is the
    /// default and is never written.
    /// </summary>
    public const int LastTargetedPhaseNumber1FieldNumber = 4;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int LastTargetedPhaseNumber1 {
      get { return lastTargetedPhaseNumber1_; }
      set {
        lastTargetedPhaseNumber1_ = value;
      }
    }

    private global::BattleTech.DataObjects.NestedClass mostRecentMeleeTarget1_;
    public const int MostRecentMeleeTarget1FieldNumber = 5;
    /// <summary>
    /// Other code that reads or writes this property gets a compiler warning. Inside this class,
    /// field 5 is still cloned, compared, hashed, written under tag 42 and read back like any other
    /// nested message.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.ObsoleteAttribute()]
    public global::BattleTech.DataObjects.NestedClass MostRecentMeleeTarget1 {
      get { return mostRecentMeleeTarget1_; }
      set {
        mostRecentMeleeTarget1_ = value;
      }
    }

    /// <summary>
    /// Each map entry goes on the wire as its own small message under tag 6 &lt;&lt; 3 | 2 = 50. An
    /// empty map contributes no bytes at all.
    /// </summary>
    public const int LastTargetedPhaseNumberByAttackerGUID1FieldNumber = 6;
    /// <summary>
    /// Inside each entry, ForString(10) encodes the key as entry field 1 (1 &lt;&lt; 3 | 2), and
    /// ForInt32(16) encodes the value as entry field 2 (2 &lt;&lt; 3 | 0). The last argument, 50,
    /// is the outer tag and must equal the case label that MergeFrom(CodedInputStream) uses for
    /// this map.
    /// </summary>
    private static readonly pbc::MapField<string, int>.Codec _map_lastTargetedPhaseNumberByAttackerGUID1_codec
        = new pbc::MapField<string, int>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForInt32(16), 50);
    /// <summary>
    /// The map is created inline and is readonly, so it is never null. Callers change its contents
    /// through the getter instead of replacing the object.
    /// </summary>
    private readonly pbc::MapField<string, int> lastTargetedPhaseNumberByAttackerGUID1_ = new pbc::MapField<string, int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::MapField<string, int> LastTargetedPhaseNumberByAttackerGUID1 {
      // There is only a getter. To fill or empty the map, use the MapField's own Add, indexer or
      // Clear members.
      get { return lastTargetedPhaseNumberByAttackerGUID1_; }
    }

    private global::BattleTech.DataObjects.NestedClass currentPosition1_;
    public const int CurrentPosition1FieldNumber = 7;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.NestedClass CurrentPosition1 {
      get { return currentPosition1_; }
      set {
        currentPosition1_ = value;
      }
    }

    private global::BattleTech.DataObjects.NestedClass currentRotation1_;
    public const int CurrentRotation1FieldNumber = 8;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.NestedClass CurrentRotation1 {
      get { return currentRotation1_; }
      set {
        currentRotation1_ = value;
      }
    }

    /// <summary>
    /// Bools are varints, so field 9 gets tag 9 &lt;&lt; 3 | 0 = 72 and carries a single byte 1
    /// when true. False is the default and is not written.
    /// </summary>
    private bool jumpedLastRound1_;
    public const int JumpedLastRound1FieldNumber = 9;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool JumpedLastRound1 {
      get { return jumpedLastRound1_; }
      set {
        jumpedLastRound1_ = value;
      }
    }

    private bool sprintedLastRound1_;
    public const int SprintedLastRound1FieldNumber = 10;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool SprintedLastRound1 {
      get { return sprintedLastRound1_; }
      set {
        sprintedLastRound1_ = value;
      }
    }

    private bool movedLastRound1_;
    public const int MovedLastRound1FieldNumber = 11;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool MovedLastRound1 {
      get { return movedLastRound1_; }
      set {
        movedLastRound1_ = value;
      }
    }

    private bool bracedLastRound1_;
    public const int BracedLastRound1FieldNumber = 12;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool BracedLastRound1 {
      get { return bracedLastRound1_; }
      set {
        bracedLastRound1_ = value;
      }
    }

    private bool sensorShadowedLastRound1_;
    public const int SensorShadowedLastRound1FieldNumber = 13;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool SensorShadowedLastRound1 {
      get { return sensorShadowedLastRound1_; }
      set {
        sensorShadowedLastRound1_ = value;
      }
    }

    private bool hasFiredThisRound1_;
    public const int HasFiredThisRound1FieldNumber = 14;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool HasFiredThisRound1 {
      get { return hasFiredThisRound1_; }
      set {
        hasFiredThisRound1_ = value;
      }
    }

    private bool needsInstabilityCheck1_;
    public const int NeedsInstabilityCheck1FieldNumber = 15;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool NeedsInstabilityCheck1 {
      get { return needsInstabilityCheck1_; }
      set {
        needsInstabilityCheck1_ = value;
      }
    }

    private bool isUnsteady1_;
    public const int IsUnsteady1FieldNumber = 16;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsUnsteady1 {
      get { return isUnsteady1_; }
      set {
        isUnsteady1_ = value;
      }
    }

    private bool hasSpottedEnemiesVO1_;
    public const int HasSpottedEnemiesVO1FieldNumber = 17;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool HasSpottedEnemiesVO1 {
      get { return hasSpottedEnemiesVO1_; }
      set {
        hasSpottedEnemiesVO1_ = value;
      }
    }

    /// <summary>
    /// From field 16 on, the tag no longer fits in one byte. Here 18 &lt;&lt; 3 | 2 = 146, which is
    /// at least 128, so the varint is the two bytes 146 and 1, as in WriteTo, and CalculateSize
    /// charges 2 bytes for the tag.
    /// </summary>
    private string overriddenPilotDisplayName1_ = "";
    public const int OverriddenPilotDisplayName1FieldNumber = 18;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string OverriddenPilotDisplayName1 {
      get { return overriddenPilotDisplayName1_; }
      set {
        overriddenPilotDisplayName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    private bool underscoreIsShutDown1_;
    public const int UnderscoreIsShutDown1FieldNumber = 19;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool UnderscoreIsShutDown1 {
      get { return underscoreIsShutDown1_; }
      set {
        underscoreIsShutDown1_ = value;
      }
    }

    private bool serializableHasHandledDeath1_;
    public const int SerializableHasHandledDeath1FieldNumber = 20;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool SerializableHasHandledDeath1 {
      get { return serializableHasHandledDeath1_; }
      set {
        serializableHasHandledDeath1_ = value;
      }
    }

    /// <summary>
    /// Unlike the NestedClass fields, this one holds an EnumMember message, but it follows the same
    /// null-means-unset rule and the same create-then-merge handling when read.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember serializableDeathMethod1_;
    public const int SerializableDeathMethod1FieldNumber = 21;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.EnumMember SerializableDeathMethod1 {
      get { return serializableDeathMethod1_; }
      set {
        serializableDeathMethod1_ = value;
      }
    }

    /// <summary>
    /// Field 22 is a varint int: 22 &lt;&lt; 3 | 0 = 176, which is written as the bytes 176 and 1.
    /// Zero is not written, so a stored 0 cannot be told apart from unset.
    /// </summary>
    private int serializableDeathLocation1_;
    public const int SerializableDeathLocation1FieldNumber = 22;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int SerializableDeathLocation1 {
      get { return serializableDeathLocation1_; }
      set {
        serializableDeathLocation1_ = value;
      }
    }

    /// <summary>
    /// The three string fields 23 to 25 share the same pattern: "" by default, null rejected by the
    /// setter, and omitted on the wire while empty.
    /// </summary>
    private string underscoreTeamID1_ = "";
    public const int UnderscoreTeamID1FieldNumber = 23;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string UnderscoreTeamID1 {
      get { return underscoreTeamID1_; }
      set {
        underscoreTeamID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    private string underscoreSpawnerID1_ = "";
    public const int UnderscoreSpawnerID1FieldNumber = 24;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string UnderscoreSpawnerID1 {
      get { return underscoreSpawnerID1_; }
      set {
        underscoreSpawnerID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    private string underscoreLanceID1_ = "";
    public const int UnderscoreLanceID1FieldNumber = 25;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string UnderscoreLanceID1 {
      get { return underscoreLanceID1_; }
      set {
        underscoreLanceID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    private global::BattleTech.DataObjects.NestedClass imaginaryLaserWeapon1_;
    public const int ImaginaryLaserWeapon1FieldNumber = 26;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.NestedClass ImaginaryLaserWeapon1 {
      get { return imaginaryLaserWeapon1_; }
      set {
        imaginaryLaserWeapon1_ = value;
      }
    }

    /// <summary>
    /// Field 27 holds a FlattenedArray message. Its tag is 27 &lt;&lt; 3 | 2 = 218, written as 218
    /// and 1, and the array is null until set or read.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray weapons1_;
    public const int Weapons1FieldNumber = 27;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.FlattenedArray Weapons1 {
      get { return weapons1_; }
      set {
        weapons1_ = value;
      }
    }

    private global::BattleTech.DataObjects.FlattenedArray ammoBoxes1_;
    public const int AmmoBoxes1FieldNumber = 28;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.FlattenedArray AmmoBoxes1 {
      get { return ammoBoxes1_; }
      set {
        ammoBoxes1_ = value;
      }
    }

    private global::BattleTech.DataObjects.FlattenedArray jumpjets1_;
    public const int Jumpjets1FieldNumber = 29;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.FlattenedArray Jumpjets1 {
      get { return jumpjets1_; }
      set {
        jumpjets1_ = value;
      }
    }

    private global::BattleTech.DataObjects.NestedClass behaviorTree1_;
    public const int BehaviorTree1FieldNumber = 30;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.NestedClass BehaviorTree1 {
      get { return behaviorTree1_; }
      set {
        behaviorTree1_ = value;
      }
    }

    /// <summary>
    /// Initiative uses int32 varint encoding, so a negative value such as -1 is sign-extended and
    /// costs 10 bytes on the wire, plus 2 for the tag of field 31 (248 and 1).
    /// </summary>
    private int initiative1_;
    public const int Initiative1FieldNumber = 31;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Initiative1 {
      get { return initiative1_; }
      set {
        initiative1_ = value;
      }
    }

    /// <summary>
    /// Field 32 is the first whose tag reaches 256: 32 &lt;&lt; 3 | 0 = 256, written as the bytes
    /// 128 and 2.
    /// </summary>
    private bool isInterruptActor1_;
    public const int IsInterruptActor1FieldNumber = 32;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsInterruptActor1 {
      get { return isInterruptActor1_; }
      set {
        isInterruptActor1_ = value;
      }
    }

    private bool hasActivatedThisRound1_;
    public const int HasActivatedThisRound1FieldNumber = 33;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool HasActivatedThisRound1 {
      get { return hasActivatedThisRound1_; }
      set {
        hasActivatedThisRound1_ = value;
      }
    }

    private bool hasBegunActivation1_;
    public const int HasBegunActivation1FieldNumber = 34;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool HasBegunActivation1 {
      get { return hasBegunActivation1_; }
      set {
        hasBegunActivation1_ = value;
      }
    }

    private bool hasMovedThisRound1_;
    public const int HasMovedThisRound1FieldNumber = 35;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool HasMovedThisRound1 {
      get { return hasMovedThisRound1_; }
      set {
        hasMovedThisRound1_ = value;
      }
    }

    private bool stoodUpThisRound1_;
    public const int StoodUpThisRound1FieldNumber = 36;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool StoodUpThisRound1 {
      get { return stoodUpThisRound1_; }
      set {
        stoodUpThisRound1_ = value;
      }
    }

    private bool thisUnitChecksEncounterCells1_;
    public const int ThisUnitChecksEncounterCells1FieldNumber = 37;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool ThisUnitChecksEncounterCells1 {
      get { return thisUnitChecksEncounterCells1_; }
      set {
        thisUnitChecksEncounterCells1_ = value;
      }
    }

    /// <summary>
    /// Floats use wire type 5, a fixed 4-byte little-endian value. The tag is 38 &lt;&lt; 3 | 5 =
    /// 309, written as 181 and 2, so the field costs 6 bytes whenever it is non-zero.
    /// </summary>
    private float startingArmor1_;
    public const int StartingArmor1FieldNumber = 38;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public float StartingArmor1 {
      get { return startingArmor1_; }
      set {
        startingArmor1_ = value;
      }
    }

    private float startingStructure1_;
    public const int StartingStructure1FieldNumber = 39;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public float StartingStructure1 {
      get { return startingStructure1_; }
      set {
        startingStructure1_ = value;
      }
    }

    /// <summary>
    /// The two evasive-pip counters, fields 40 and 41, are ordinary varint ints with tags 320 and
    /// 328.
    /// </summary>
    private int evasivePipsTotal1_;
    public const int EvasivePipsTotal1FieldNumber = 40;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int EvasivePipsTotal1 {
      get { return evasivePipsTotal1_; }
      set {
        evasivePipsTotal1_ = value;
      }
    }

    private int evasivePipsCurrent1_;
    public const int EvasivePipsCurrent1FieldNumber = 41;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int EvasivePipsCurrent1 {
      get { return evasivePipsCurrent1_; }
      set {
        evasivePipsCurrent1_ = value;
      }
    }

    /// <summary>
    /// Field 42 is another fixed 4-byte float, with tag 42 &lt;&lt; 3 | 5 = 341.
    /// </summary>
    private float distMovedThisRound1_;
    public const int DistMovedThisRound1FieldNumber = 42;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public float DistMovedThisRound1 {
      get { return distMovedThisRound1_; }
      set {
        distMovedThisRound1_ = value;
      }
    }

    /// <summary>
    /// Field 43 is a length-delimited string, with tag 43 &lt;&lt; 3 | 2 = 346.
    /// </summary>
    private string moveRestrictedRegionID1_ = "";
    public const int MoveRestrictedRegionID1FieldNumber = 43;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string MoveRestrictedRegionID1 {
      get { return moveRestrictedRegionID1_; }
      set {
        moveRestrictedRegionID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    private bool moveRestrictAngle1_;
    public const int MoveRestrictAngle1FieldNumber = 44;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool MoveRestrictAngle1 {
      get { return moveRestrictAngle1_; }
      set {
        moveRestrictAngle1_ = value;
      }
    }

    private global::BattleTech.DataObjects.NestedClass moveRestrictedLookTarget1_;
    public const int MoveRestrictedLookTarget1FieldNumber = 45;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.NestedClass MoveRestrictedLookTarget1 {
      get { return moveRestrictedLookTarget1_; }
      set {
        moveRestrictedLookTarget1_ = value;
      }
    }

    /// <summary>
    /// Field 46 is a fixed 4-byte float, with tag 46 &lt;&lt; 3 | 5 = 373.
    /// </summary>
    private float moveRestrictedDegreesAllowed1_;
    public const int MoveRestrictedDegreesAllowed1FieldNumber = 46;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public float MoveRestrictedDegreesAllowed1 {
      get { return moveRestrictedDegreesAllowed1_; }
      set {
        moveRestrictedDegreesAllowed1_ = value;
      }
    }

    private bool forceMeleeMovesOnly1_;
    public const int ForceMeleeMovesOnly1FieldNumber = 47;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool ForceMeleeMovesOnly1 {
      get { return forceMeleeMovesOnly1_; }
      set {
        forceMeleeMovesOnly1_ = value;
      }
    }

    private global::BattleTech.DataObjects.NestedClass customHeraldryDef1_;
    public const int CustomHeraldryDef1FieldNumber = 48;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.NestedClass CustomHeraldryDef1 {
      get { return customHeraldryDef1_; }
      set {
        customHeraldryDef1_ = value;
      }
    }

    private global::BattleTech.DataObjects.NestedClass previousPosition1_;
    public const int PreviousPosition1FieldNumber = 49;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.NestedClass PreviousPosition1 {
      get { return previousPosition1_; }
      set {
        previousPosition1_ = value;
      }
    }

    private global::BattleTech.DataObjects.NestedClass previousRotation1_;
    public const int PreviousRotation1FieldNumber = 50;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.NestedClass PreviousRotation1 {
      get { return previousRotation1_; }
      set {
        previousRotation1_ = value;
      }
    }

    private bool wasMeleedSinceLastActivation1_;
    public const int WasMeleedSinceLastActivation1FieldNumber = 51;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool WasMeleedSinceLastActivation1 {
      get { return wasMeleedSinceLastActivation1_; }
      set {
        wasMeleedSinceLastActivation1_ = value;
      }
    }

    private bool receivedSolidDamageSinceLastActivation1_;
    public const int ReceivedSolidDamageSinceLastActivation1FieldNumber = 52;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool ReceivedSolidDamageSinceLastActivation1 {
      get { return receivedSolidDamageSinceLastActivation1_; }
      set {
        receivedSolidDamageSinceLastActivation1_ = value;
      }
    }

    private bool meleeAttackedLastRound1_;
    public const int MeleeAttackedLastRound1FieldNumber = 53;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool MeleeAttackedLastRound1 {
      get { return meleeAttackedLastRound1_; }
      set {
        meleeAttackedLastRound1_ = value;
      }
    }

    private bool isEntrenched1_;
    public const int IsEntrenched1FieldNumber = 54;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsEntrenched1 {
      get { return isEntrenched1_; }
      set {
        isEntrenched1_ = value;
      }
    }

    /// <summary>
    /// The second map is field 55. Its entries use tag 55 &lt;&lt; 3 | 2 = 442, and the inner key
    /// and value tags match those of the first map.
    /// </summary>
    public const int GhostSpotCounts1FieldNumber = 55;
    private static readonly pbc::MapField<string, int>.Codec _map_ghostSpotCounts1_codec
        = new pbc::MapField<string, int>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForInt32(16), 442);
    /// <summary>
    /// Like the first map, this one is readonly and never null. The Obsolete attribute on its
    /// getter warns callers but does not change how this class handles it.
    /// </summary>
    private readonly pbc::MapField<string, int> ghostSpotCounts1_ = new pbc::MapField<string, int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.ObsoleteAttribute()]
    public pbc::MapField<string, int> GhostSpotCounts1 {
      get { return ghostSpotCounts1_; }
    }

    private bool isPilotable1_;
    public const int IsPilotable1FieldNumber = 56;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsPilotable1 {
      get { return isPilotable1_; }
      set {
        isPilotable1_ = value;
      }
    }

    /// <summary>
    /// Field 57 holds a FlattenedArray message and is nullable like the other nested fields.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray ghostSpotCounts2_;
    public const int GhostSpotCounts2FieldNumber = 57;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.FlattenedArray GhostSpotCounts2 {
      get { return ghostSpotCounts2_; }
      set {
        ghostSpotCounts2_ = value;
      }
    }

    private global::BattleTech.DataObjects.FlattenedArray loadedComponentAbilityStates1_;
    public const int LoadedComponentAbilityStates1FieldNumber = 58;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.FlattenedArray LoadedComponentAbilityStates1 {
      get { return loadedComponentAbilityStates1_; }
      set {
        loadedComponentAbilityStates1_ = value;
      }
    }

    /// <summary>
    /// Field 59 is the highest field number. Its tag is 59 &lt;&lt; 3 | 2 = 474, written as 218 and
    /// 3, so every field still needs at most 2 tag bytes.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass serializedStatHistory1_;
    public const int SerializedStatHistory1FieldNumber = 59;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.NestedClass SerializedStatHistory1 {
      get { return serializedStatHistory1_; }
      set {
        serializedStatHistory1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      // The `as` cast gives null for a null argument or for any other type, and the typed overload
      // turns that null into false.
      return Equals(other as VehicleDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(VehicleDataContract other) {
      // A null argument is never equal; comparing an instance with itself returns true without
      // checking any field.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String != compares content with ordinal equality, so two different string objects holding
      // the same characters count as equal.
      if (InternalUid1 != other.InternalUid1) return false;
      // object.Equals returns true when both sides are null and false when only one is, and
      // otherwise defers to the nested message's own Equals. An unset field therefore never
      // matches a set but empty one.
      if (!object.Equals(EncounterTags1, other.EncounterTags1)) return false;
      if (!object.Equals(StatCollection1, other.StatCollection1)) return false;
      if (LastTargetedPhaseNumber1 != other.LastTargetedPhaseNumber1) return false;
      if (!object.Equals(MostRecentMeleeTarget1, other.MostRecentMeleeTarget1)) return false;
      // MapField.Equals compares the two maps' keys and the value under each key, not whether they
      // are the same object.
      if (!LastTargetedPhaseNumberByAttackerGUID1.Equals(other.LastTargetedPhaseNumberByAttackerGUID1)) return false;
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
      // Floats are compared with !=, so the two sides must hold numerically equal values to match.
      if (StartingArmor1 != other.StartingArmor1) return false;
      if (StartingStructure1 != other.StartingStructure1) return false;
      if (EvasivePipsTotal1 != other.EvasivePipsTotal1) return false;
      if (EvasivePipsCurrent1 != other.EvasivePipsCurrent1) return false;
      if (DistMovedThisRound1 != other.DistMovedThisRound1) return false;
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
      if (!GhostSpotCounts1.Equals(other.GhostSpotCounts1)) return false;
      if (IsPilotable1 != other.IsPilotable1) return false;
      if (!object.Equals(GhostSpotCounts2, other.GhostSpotCounts2)) return false;
      if (!object.Equals(LoadedComponentAbilityStates1, other.LoadedComponentAbilityStates1)) return false;
      if (!object.Equals(SerializedStatHistory1, other.SerializedStatHistory1)) return false;
      // Reached only when every one of the fifty-nine fields matched.
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // The hash starts at 1, and each field that differs from its default XORs in its own hash.
      // Fields left at their defaults add nothing, so two instances that are Equals always produce
      // the same value.
      int hash = 1;
      // An empty string adds nothing, matching WriteTo, which also skips it.
      if (InternalUid1.Length != 0) hash ^= InternalUid1.GetHashCode();
      if (encounterTags1_ != null) hash ^= EncounterTags1.GetHashCode();
      if (statCollection1_ != null) hash ^= StatCollection1.GetHashCode();
      if (LastTargetedPhaseNumber1 != 0) hash ^= LastTargetedPhaseNumber1.GetHashCode();
      if (mostRecentMeleeTarget1_ != null) hash ^= MostRecentMeleeTarget1.GetHashCode();
      // Maps are always mixed in, even when empty. Two equal maps hash alike, so this still agrees
      // with Equals.
      hash ^= LastTargetedPhaseNumberByAttackerGUID1.GetHashCode();
      if (currentPosition1_ != null) hash ^= CurrentPosition1.GetHashCode();
      if (currentRotation1_ != null) hash ^= CurrentRotation1.GetHashCode();
      // bool.GetHashCode is 1 for true, so two true flags cancel each other. Starting from 1,
      // setting JumpedLastRound1 gives 1 ^ 1 = 0, and then setting SprintedLastRound1 gives 0 ^ 1
      // = 1. Such collisions are allowed because Equals makes the final decision.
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
      if (Initiative1 != 0) hash ^= Initiative1.GetHashCode();
      if (IsInterruptActor1 != false) hash ^= IsInterruptActor1.GetHashCode();
      if (HasActivatedThisRound1 != false) hash ^= HasActivatedThisRound1.GetHashCode();
      if (HasBegunActivation1 != false) hash ^= HasBegunActivation1.GetHashCode();
      if (HasMovedThisRound1 != false) hash ^= HasMovedThisRound1.GetHashCode();
      if (StoodUpThisRound1 != false) hash ^= StoodUpThisRound1.GetHashCode();
      if (ThisUnitChecksEncounterCells1 != false) hash ^= ThisUnitChecksEncounterCells1.GetHashCode();
      // A float contributes its own GetHashCode, and only when it is non-zero.
      if (StartingArmor1 != 0F) hash ^= StartingArmor1.GetHashCode();
      if (StartingStructure1 != 0F) hash ^= StartingStructure1.GetHashCode();
      if (EvasivePipsTotal1 != 0) hash ^= EvasivePipsTotal1.GetHashCode();
      if (EvasivePipsCurrent1 != 0) hash ^= EvasivePipsCurrent1.GetHashCode();
      if (DistMovedThisRound1 != 0F) hash ^= DistMovedThisRound1.GetHashCode();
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
      // The obsolete map is hashed unconditionally, just like the first map.
      hash ^= GhostSpotCounts1.GetHashCode();
      if (IsPilotable1 != false) hash ^= IsPilotable1.GetHashCode();
      if (ghostSpotCounts2_ != null) hash ^= GhostSpotCounts2.GetHashCode();
      if (loadedComponentAbilityStates1_ != null) hash ^= LoadedComponentAbilityStates1.GetHashCode();
      if (serializedStatHistory1_ != null) hash ^= SerializedStatHistory1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      // Produces JSON text built from the descriptor's field names, suitable for logs and
      // debugging output.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in ascending field-number order, and any field at its default is
      // skipped. CalculateSize follows the same order and the same skip rules.
      if (InternalUid1.Length != 0) {
        // WriteRawTag takes the already-encoded tag bytes. WriteString then writes the UTF-8 byte
        // length as a varint, followed by the bytes themselves.
        output.WriteRawTag(10);
        output.WriteString(InternalUid1);
      }
      if (encounterTags1_ != null) {
        output.WriteRawTag(18);
        // WriteMessage writes the nested message's size first and then its bytes, which is why
        // CalculateSize has to be exact at every level.
        output.WriteMessage(EncounterTags1);
      }
      if (statCollection1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(StatCollection1);
      }
      if (LastTargetedPhaseNumber1 != 0) {
        output.WriteRawTag(32);
        // WriteInt32 writes a varint, so values from 0 to 127 take one byte and negative values
        // take ten.
        output.WriteInt32(LastTargetedPhaseNumber1);
      }
      if (mostRecentMeleeTarget1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(MostRecentMeleeTarget1);
      }
      // The map writes one tagged entry per key and nothing when it is empty. Its place between
      // fields 5 and 7 keeps the output in ascending field order.
      lastTargetedPhaseNumberByAttackerGUID1_.WriteTo(output, _map_lastTargetedPhaseNumberByAttackerGUID1_codec);
      if (currentPosition1_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(CurrentPosition1);
      }
      if (currentRotation1_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(CurrentRotation1);
      }
      if (JumpedLastRound1 != false) {
        output.WriteRawTag(72);
        // A true bool is written as the single varint byte 1.
        output.WriteBool(JumpedLastRound1);
      }
      if (SprintedLastRound1 != false) {
        output.WriteRawTag(80);
        output.WriteBool(SprintedLastRound1);
      }
      if (MovedLastRound1 != false) {
        output.WriteRawTag(88);
        output.WriteBool(MovedLastRound1);
      }
      if (BracedLastRound1 != false) {
        output.WriteRawTag(96);
        output.WriteBool(BracedLastRound1);
      }
      if (SensorShadowedLastRound1 != false) {
        output.WriteRawTag(104);
        output.WriteBool(SensorShadowedLastRound1);
      }
      if (HasFiredThisRound1 != false) {
        output.WriteRawTag(112);
        output.WriteBool(HasFiredThisRound1);
      }
      if (NeedsInstabilityCheck1 != false) {
        output.WriteRawTag(120);
        output.WriteBool(NeedsInstabilityCheck1);
      }
      if (IsUnsteady1 != false) {
        // Field 16 is the first two-byte tag: 16 << 3 | 0 = 128 becomes 128 (the low seven bits,
        // zero here, plus the continuation bit) followed by 1.
        output.WriteRawTag(128, 1);
        output.WriteBool(IsUnsteady1);
      }
      if (HasSpottedEnemiesVO1 != false) {
        output.WriteRawTag(136, 1);
        output.WriteBool(HasSpottedEnemiesVO1);
      }
      if (OverriddenPilotDisplayName1.Length != 0) {
        output.WriteRawTag(146, 1);
        output.WriteString(OverriddenPilotDisplayName1);
      }
      if (UnderscoreIsShutDown1 != false) {
        output.WriteRawTag(152, 1);
        output.WriteBool(UnderscoreIsShutDown1);
      }
      if (SerializableHasHandledDeath1 != false) {
        output.WriteRawTag(160, 1);
        output.WriteBool(SerializableHasHandledDeath1);
      }
      if (serializableDeathMethod1_ != null) {
        output.WriteRawTag(170, 1);
        output.WriteMessage(SerializableDeathMethod1);
      }
      if (SerializableDeathLocation1 != 0) {
        output.WriteRawTag(176, 1);
        output.WriteInt32(SerializableDeathLocation1);
      }
      if (UnderscoreTeamID1.Length != 0) {
        output.WriteRawTag(186, 1);
        output.WriteString(UnderscoreTeamID1);
      }
      if (UnderscoreSpawnerID1.Length != 0) {
        output.WriteRawTag(194, 1);
        output.WriteString(UnderscoreSpawnerID1);
      }
      if (UnderscoreLanceID1.Length != 0) {
        output.WriteRawTag(202, 1);
        output.WriteString(UnderscoreLanceID1);
      }
      if (imaginaryLaserWeapon1_ != null) {
        output.WriteRawTag(210, 1);
        output.WriteMessage(ImaginaryLaserWeapon1);
      }
      if (weapons1_ != null) {
        output.WriteRawTag(218, 1);
        output.WriteMessage(Weapons1);
      }
      if (ammoBoxes1_ != null) {
        output.WriteRawTag(226, 1);
        output.WriteMessage(AmmoBoxes1);
      }
      if (jumpjets1_ != null) {
        output.WriteRawTag(234, 1);
        output.WriteMessage(Jumpjets1);
      }
      if (behaviorTree1_ != null) {
        output.WriteRawTag(242, 1);
        output.WriteMessage(BehaviorTree1);
      }
      if (Initiative1 != 0) {
        output.WriteRawTag(248, 1);
        output.WriteInt32(Initiative1);
      }
      if (IsInterruptActor1 != false) {
        // 32 << 3 | 0 = 256 encodes as 128 and 2: the low seven bits are zero and the remaining
        // value is 2.
        output.WriteRawTag(128, 2);
        output.WriteBool(IsInterruptActor1);
      }
      if (HasActivatedThisRound1 != false) {
        output.WriteRawTag(136, 2);
        output.WriteBool(HasActivatedThisRound1);
      }
      if (HasBegunActivation1 != false) {
        output.WriteRawTag(144, 2);
        output.WriteBool(HasBegunActivation1);
      }
      if (HasMovedThisRound1 != false) {
        output.WriteRawTag(152, 2);
        output.WriteBool(HasMovedThisRound1);
      }
      if (StoodUpThisRound1 != false) {
        output.WriteRawTag(160, 2);
        output.WriteBool(StoodUpThisRound1);
      }
      if (ThisUnitChecksEncounterCells1 != false) {
        output.WriteRawTag(168, 2);
        output.WriteBool(ThisUnitChecksEncounterCells1);
      }
      if (StartingArmor1 != 0F) {
        // Tag 309 encodes as 181 and 2, and WriteFloat then writes exactly 4 bytes, which matches
        // the fixed 2 + 4 that CalculateSize charges.
        output.WriteRawTag(181, 2);
        output.WriteFloat(StartingArmor1);
      }
      if (StartingStructure1 != 0F) {
        output.WriteRawTag(189, 2);
        output.WriteFloat(StartingStructure1);
      }
      if (EvasivePipsTotal1 != 0) {
        output.WriteRawTag(192, 2);
        output.WriteInt32(EvasivePipsTotal1);
      }
      if (EvasivePipsCurrent1 != 0) {
        output.WriteRawTag(200, 2);
        output.WriteInt32(EvasivePipsCurrent1);
      }
      if (DistMovedThisRound1 != 0F) {
        output.WriteRawTag(213, 2);
        output.WriteFloat(DistMovedThisRound1);
      }
      if (MoveRestrictedRegionID1.Length != 0) {
        output.WriteRawTag(218, 2);
        output.WriteString(MoveRestrictedRegionID1);
      }
      if (MoveRestrictAngle1 != false) {
        output.WriteRawTag(224, 2);
        output.WriteBool(MoveRestrictAngle1);
      }
      if (moveRestrictedLookTarget1_ != null) {
        output.WriteRawTag(234, 2);
        output.WriteMessage(MoveRestrictedLookTarget1);
      }
      if (MoveRestrictedDegreesAllowed1 != 0F) {
        output.WriteRawTag(245, 2);
        output.WriteFloat(MoveRestrictedDegreesAllowed1);
      }
      if (ForceMeleeMovesOnly1 != false) {
        output.WriteRawTag(248, 2);
        output.WriteBool(ForceMeleeMovesOnly1);
      }
      if (customHeraldryDef1_ != null) {
        // 48 << 3 | 2 = 386 encodes as 130 and 3: the low seven bits are 2, plus the continuation
        // bit, and 386 >> 7 is 3.
        output.WriteRawTag(130, 3);
        output.WriteMessage(CustomHeraldryDef1);
      }
      if (previousPosition1_ != null) {
        output.WriteRawTag(138, 3);
        output.WriteMessage(PreviousPosition1);
      }
      if (previousRotation1_ != null) {
        output.WriteRawTag(146, 3);
        output.WriteMessage(PreviousRotation1);
      }
      if (WasMeleedSinceLastActivation1 != false) {
        output.WriteRawTag(152, 3);
        output.WriteBool(WasMeleedSinceLastActivation1);
      }
      if (ReceivedSolidDamageSinceLastActivation1 != false) {
        output.WriteRawTag(160, 3);
        output.WriteBool(ReceivedSolidDamageSinceLastActivation1);
      }
      if (MeleeAttackedLastRound1 != false) {
        output.WriteRawTag(168, 3);
        output.WriteBool(MeleeAttackedLastRound1);
      }
      if (IsEntrenched1 != false) {
        output.WriteRawTag(176, 3);
        output.WriteBool(IsEntrenched1);
      }
      // The obsolete map is written between fields 54 and 56 to keep the ascending order, and it
      // writes nothing when empty.
      ghostSpotCounts1_.WriteTo(output, _map_ghostSpotCounts1_codec);
      if (IsPilotable1 != false) {
        output.WriteRawTag(192, 3);
        output.WriteBool(IsPilotable1);
      }
      if (ghostSpotCounts2_ != null) {
        output.WriteRawTag(202, 3);
        output.WriteMessage(GhostSpotCounts2);
      }
      if (loadedComponentAbilityStates1_ != null) {
        output.WriteRawTag(210, 3);
        output.WriteMessage(LoadedComponentAbilityStates1);
      }
      if (serializedStatHistory1_ != null) {
        // The last field written is field 59, under tag 474, which encodes as 218 and 3.
        output.WriteRawTag(218, 3);
        output.WriteMessage(SerializedStatHistory1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // The number before each + is the length of that field's raw tag in WriteTo: 1 byte for
      // fields 1 to 15 and 2 bytes for fields 16 to 59. Any change to a tag in WriteTo needs the
      // same change here.
      int size = 0;
      if (InternalUid1.Length != 0) {
        // ComputeStringSize counts the varint length prefix plus the UTF-8 bytes. For example,
        // "abc" gives 1 + 3 = 4, so the field adds 5 bytes in total.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(InternalUid1);
      }
      if (encounterTags1_ != null) {
        // ComputeMessageSize calls the nested message's CalculateSize and adds the size of its
        // length prefix, so sizes are recomputed down the whole tree on every call.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(EncounterTags1);
      }
      if (statCollection1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(StatCollection1);
      }
      if (LastTargetedPhaseNumber1 != 0) {
        // ComputeInt32Size is 1 for a value of 5 but 10 for -1. A LastTargetedPhaseNumber1 of -1
        // therefore adds 1 + 10 = 11 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LastTargetedPhaseNumber1);
      }
      if (mostRecentMeleeTarget1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MostRecentMeleeTarget1);
      }
      // The map computes its own total, including each entry's outer tag, length prefix, key and
      // value. An empty map adds 0.
      size += lastTargetedPhaseNumberByAttackerGUID1_.CalculateSize(_map_lastTargetedPhaseNumberByAttackerGUID1_codec);
      if (currentPosition1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CurrentPosition1);
      }
      if (currentRotation1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CurrentRotation1);
      }
      if (JumpedLastRound1 != false) {
        // A true bool in fields 1 to 15 costs one tag byte plus one value byte.
        size += 1 + 1;
      }
      if (SprintedLastRound1 != false) {
        size += 1 + 1;
      }
      if (MovedLastRound1 != false) {
        size += 1 + 1;
      }
      if (BracedLastRound1 != false) {
        size += 1 + 1;
      }
      if (SensorShadowedLastRound1 != false) {
        size += 1 + 1;
      }
      if (HasFiredThisRound1 != false) {
        size += 1 + 1;
      }
      if (NeedsInstabilityCheck1 != false) {
        size += 1 + 1;
      }
      if (IsUnsteady1 != false) {
        // From field 16 on, a bool costs 2 tag bytes plus 1 value byte, which is 3.
        size += 2 + 1;
      }
      if (HasSpottedEnemiesVO1 != false) {
        size += 2 + 1;
      }
      if (OverriddenPilotDisplayName1.Length != 0) {
        // Same as the one-byte-tag strings, but with 2 tag bytes, because field 18's tag is 146
        // and 1.
        size += 2 + pb::CodedOutputStream.ComputeStringSize(OverriddenPilotDisplayName1);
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
        // Initiative1 = 300 gives 2 + 2 = 4 bytes, while -1 gives 2 + 10 = 12.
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
        // A non-zero float always costs 2 tag bytes plus 4 fixed value bytes, whatever its
        // magnitude.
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
      if (DistMovedThisRound1 != 0F) {
        size += 2 + 4;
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
      // The obsolete map contributes its own computed total, which is 0 when empty.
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
      // A total that differs from what WriteTo emits would corrupt the length prefix of any
      // message that contains this one.
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(VehicleDataContract other) {
      // Merging from null leaves this instance unchanged.
      if (other == null) {
        return;
      }
      // Scalars and strings are copied only when the other instance's value is non-default. A
      // merge can therefore never reset a field to 0, false or "": if this instance has "a" and
      // the other has "", the result keeps "a".
      if (other.InternalUid1.Length != 0) {
        InternalUid1 = other.InternalUid1;
      }
      // For nested messages, an empty instance is created here when needed, and the other message
      // is merged into it recursively rather than stored. This instance never holds the other's
      // nested object itself.
      if (other.encounterTags1_ != null) {
        if (encounterTags1_ == null) {
          encounterTags1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        EncounterTags1.MergeFrom(other.EncounterTags1);
      }
      if (other.statCollection1_ != null) {
        if (statCollection1_ == null) {
          statCollection1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        StatCollection1.MergeFrom(other.StatCollection1);
      }
      // An int is copied only when non-zero, so this instance's 7 survives a merge from an
      // instance holding 0.
      if (other.LastTargetedPhaseNumber1 != 0) {
        LastTargetedPhaseNumber1 = other.LastTargetedPhaseNumber1;
      }
      if (other.mostRecentMeleeTarget1_ != null) {
        if (mostRecentMeleeTarget1_ == null) {
          mostRecentMeleeTarget1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        MostRecentMeleeTarget1.MergeFrom(other.MostRecentMeleeTarget1);
      }
      // The other map's entries are added to this map; keys already here that the other lacks are
      // kept.
      lastTargetedPhaseNumberByAttackerGUID1_.Add(other.lastTargetedPhaseNumberByAttackerGUID1_);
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
      // Because only true is ever copied, merging can turn a flag on but never off.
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
      if (other.UnderscoreIsShutDown1 != false) {
        UnderscoreIsShutDown1 = other.UnderscoreIsShutDown1;
      }
      if (other.SerializableHasHandledDeath1 != false) {
        SerializableHasHandledDeath1 = other.SerializableHasHandledDeath1;
      }
      if (other.serializableDeathMethod1_ != null) {
        if (serializableDeathMethod1_ == null) {
          serializableDeathMethod1_ = new global::BattleTech.DataObjects.EnumMember();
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
          imaginaryLaserWeapon1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        ImaginaryLaserWeapon1.MergeFrom(other.ImaginaryLaserWeapon1);
      }
      if (other.weapons1_ != null) {
        if (weapons1_ == null) {
          weapons1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        Weapons1.MergeFrom(other.Weapons1);
      }
      if (other.ammoBoxes1_ != null) {
        if (ammoBoxes1_ == null) {
          ammoBoxes1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        AmmoBoxes1.MergeFrom(other.AmmoBoxes1);
      }
      if (other.jumpjets1_ != null) {
        if (jumpjets1_ == null) {
          jumpjets1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        Jumpjets1.MergeFrom(other.Jumpjets1);
      }
      if (other.behaviorTree1_ != null) {
        if (behaviorTree1_ == null) {
          behaviorTree1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        BehaviorTree1.MergeFrom(other.BehaviorTree1);
      }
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
      // A float is copied only when it is non-zero.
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
      if (other.DistMovedThisRound1 != 0F) {
        DistMovedThisRound1 = other.DistMovedThisRound1;
      }
      if (other.MoveRestrictedRegionID1.Length != 0) {
        MoveRestrictedRegionID1 = other.MoveRestrictedRegionID1;
      }
      if (other.MoveRestrictAngle1 != false) {
        MoveRestrictAngle1 = other.MoveRestrictAngle1;
      }
      if (other.moveRestrictedLookTarget1_ != null) {
        if (moveRestrictedLookTarget1_ == null) {
          moveRestrictedLookTarget1_ = new global::BattleTech.DataObjects.NestedClass();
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
          customHeraldryDef1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        CustomHeraldryDef1.MergeFrom(other.CustomHeraldryDef1);
      }
      if (other.previousPosition1_ != null) {
        if (previousPosition1_ == null) {
          previousPosition1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        PreviousPosition1.MergeFrom(other.PreviousPosition1);
      }
      if (other.previousRotation1_ != null) {
        if (previousRotation1_ == null) {
          previousRotation1_ = new global::BattleTech.DataObjects.NestedClass();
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
      // The obsolete map is merged the same way as the first map.
      ghostSpotCounts1_.Add(other.ghostSpotCounts1_);
      if (other.IsPilotable1 != false) {
        IsPilotable1 = other.IsPilotable1;
      }
      if (other.ghostSpotCounts2_ != null) {
        if (ghostSpotCounts2_ == null) {
          ghostSpotCounts2_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        GhostSpotCounts2.MergeFrom(other.GhostSpotCounts2);
      }
      if (other.loadedComponentAbilityStates1_ != null) {
        if (loadedComponentAbilityStates1_ == null) {
          loadedComponentAbilityStates1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        LoadedComponentAbilityStates1.MergeFrom(other.LoadedComponentAbilityStates1);
      }
      if (other.serializedStatHistory1_ != null) {
        if (serializedStatHistory1_ == null) {
          serializedStatHistory1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        SerializedStatHistory1.MergeFrom(other.SerializedStatHistory1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. Each tag value combines
      // the field number and the wire type, so a field arriving with an unexpected wire type
      // produces a tag that matches no case.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and dropped, so fields this class does not define are lost
            // when the message is read and written again. For instance, field 1 sent as a varint
            // has tag 8, not 10, and is skipped.
            input.SkipLastField();
            break;
          case 10: {
            // The string goes through the setter, and if the tag appears more than once, the last
            // occurrence wins.
            InternalUid1 = input.ReadString();
            break;
          }
          case 18: {
            // The nested message is created only if absent, and ReadMessage merges into it. A
            // field that appears twice in the input therefore combines both occurrences instead of
            // keeping only the last.
            if (encounterTags1_ == null) {
              encounterTags1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(encounterTags1_);
            break;
          }
          case 26: {
            if (statCollection1_ == null) {
              statCollection1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(statCollection1_);
            break;
          }
          case 32: {
            LastTargetedPhaseNumber1 = input.ReadInt32();
            break;
          }
          case 42: {
            if (mostRecentMeleeTarget1_ == null) {
              mostRecentMeleeTarget1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(mostRecentMeleeTarget1_);
            break;
          }
          case 50: {
            // Each occurrence of tag 50 carries one entry, which is read and added to the map.
            lastTargetedPhaseNumberByAttackerGUID1_.AddEntriesFrom(input, _map_lastTargetedPhaseNumberByAttackerGUID1_codec);
            break;
          }
          case 58: {
            if (currentPosition1_ == null) {
              currentPosition1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(currentPosition1_);
            break;
          }
          case 66: {
            if (currentRotation1_ == null) {
              currentRotation1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(currentRotation1_);
            break;
          }
          case 72: {
            JumpedLastRound1 = input.ReadBool();
            break;
          }
          case 80: {
            SprintedLastRound1 = input.ReadBool();
            break;
          }
          case 88: {
            MovedLastRound1 = input.ReadBool();
            break;
          }
          case 96: {
            BracedLastRound1 = input.ReadBool();
            break;
          }
          case 104: {
            SensorShadowedLastRound1 = input.ReadBool();
            break;
          }
          case 112: {
            HasFiredThisRound1 = input.ReadBool();
            break;
          }
          case 120: {
            NeedsInstabilityCheck1 = input.ReadBool();
            break;
          }
          // The case labels compare decoded tag values, not raw bytes: the bytes 128 and 1 written
          // for field 16 decode to 128.
          case 128: {
            IsUnsteady1 = input.ReadBool();
            break;
          }
          case 136: {
            HasSpottedEnemiesVO1 = input.ReadBool();
            break;
          }
          case 146: {
            OverriddenPilotDisplayName1 = input.ReadString();
            break;
          }
          case 152: {
            UnderscoreIsShutDown1 = input.ReadBool();
            break;
          }
          case 160: {
            SerializableHasHandledDeath1 = input.ReadBool();
            break;
          }
          case 170: {
            if (serializableDeathMethod1_ == null) {
              serializableDeathMethod1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(serializableDeathMethod1_);
            break;
          }
          case 176: {
            SerializableDeathLocation1 = input.ReadInt32();
            break;
          }
          case 186: {
            UnderscoreTeamID1 = input.ReadString();
            break;
          }
          case 194: {
            UnderscoreSpawnerID1 = input.ReadString();
            break;
          }
          case 202: {
            UnderscoreLanceID1 = input.ReadString();
            break;
          }
          case 210: {
            if (imaginaryLaserWeapon1_ == null) {
              imaginaryLaserWeapon1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(imaginaryLaserWeapon1_);
            break;
          }
          case 218: {
            if (weapons1_ == null) {
              weapons1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(weapons1_);
            break;
          }
          case 226: {
            if (ammoBoxes1_ == null) {
              ammoBoxes1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(ammoBoxes1_);
            break;
          }
          case 234: {
            if (jumpjets1_ == null) {
              jumpjets1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(jumpjets1_);
            break;
          }
          case 242: {
            if (behaviorTree1_ == null) {
              behaviorTree1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(behaviorTree1_);
            break;
          }
          case 248: {
            Initiative1 = input.ReadInt32();
            break;
          }
          // Tag 256 is field 32 with wire type 0, written on the wire as 128 and 2.
          case 256: {
            IsInterruptActor1 = input.ReadBool();
            break;
          }
          case 264: {
            HasActivatedThisRound1 = input.ReadBool();
            break;
          }
          case 272: {
            HasBegunActivation1 = input.ReadBool();
            break;
          }
          case 280: {
            HasMovedThisRound1 = input.ReadBool();
            break;
          }
          case 288: {
            StoodUpThisRound1 = input.ReadBool();
            break;
          }
          case 296: {
            ThisUnitChecksEncounterCells1 = input.ReadBool();
            break;
          }
          // Tag 309 is field 38 with wire type 5. A float sent as a varint would arrive as 304 and
          // fall to the default skip.
          case 309: {
            StartingArmor1 = input.ReadFloat();
            break;
          }
          case 317: {
            StartingStructure1 = input.ReadFloat();
            break;
          }
          case 320: {
            EvasivePipsTotal1 = input.ReadInt32();
            break;
          }
          case 328: {
            EvasivePipsCurrent1 = input.ReadInt32();
            break;
          }
          // Tag 341 is field 42 with wire type 5, read as 4 fixed bytes.
          case 341: {
            DistMovedThisRound1 = input.ReadFloat();
            break;
          }
          case 346: {
            MoveRestrictedRegionID1 = input.ReadString();
            break;
          }
          case 352: {
            MoveRestrictAngle1 = input.ReadBool();
            break;
          }
          case 362: {
            if (moveRestrictedLookTarget1_ == null) {
              moveRestrictedLookTarget1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(moveRestrictedLookTarget1_);
            break;
          }
          case 373: {
            MoveRestrictedDegreesAllowed1 = input.ReadFloat();
            break;
          }
          case 376: {
            ForceMeleeMovesOnly1 = input.ReadBool();
            break;
          }
          case 386: {
            if (customHeraldryDef1_ == null) {
              customHeraldryDef1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(customHeraldryDef1_);
            break;
          }
          case 394: {
            if (previousPosition1_ == null) {
              previousPosition1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(previousPosition1_);
            break;
          }
          case 402: {
            if (previousRotation1_ == null) {
              previousRotation1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(previousRotation1_);
            break;
          }
          case 408: {
            WasMeleedSinceLastActivation1 = input.ReadBool();
            break;
          }
          case 416: {
            ReceivedSolidDamageSinceLastActivation1 = input.ReadBool();
            break;
          }
          case 424: {
            MeleeAttackedLastRound1 = input.ReadBool();
            break;
          }
          case 432: {
            IsEntrenched1 = input.ReadBool();
            break;
          }
          // Each tag 442 carries one entry of the obsolete map, added in the same way as the
          // entries of the first map.
          case 442: {
            ghostSpotCounts1_.AddEntriesFrom(input, _map_ghostSpotCounts1_codec);
            break;
          }
          case 448: {
            IsPilotable1 = input.ReadBool();
            break;
          }
          case 458: {
            if (ghostSpotCounts2_ == null) {
              ghostSpotCounts2_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(ghostSpotCounts2_);
            break;
          }
          case 466: {
            if (loadedComponentAbilityStates1_ == null) {
              loadedComponentAbilityStates1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(loadedComponentAbilityStates1_);
            break;
          }
          // Tag 474, field 59, is the last case. Any higher field number is handled by the default
          // branch and discarded.
          case 474: {
            if (serializedStatHistory1_ == null) {
              serializedStatHistory1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(serializedStatHistory1_);
            break;
          }
        }
      }
    }

  }

}
