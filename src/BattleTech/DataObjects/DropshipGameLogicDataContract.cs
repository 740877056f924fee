#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {
#region Messages
/// <summary>
/// A sealed message type that implements IMessage&lt;T&gt;, which lets the protobuf runtime parse
/// it, write it, size it and merge it without reflection. Each field has a backing field, a public
/// property and a FieldNumber constant. The methods below visit the fields in ascending
/// field-number order, and the binary tags in WriteTo, CalculateSize and
/// MergeFrom(CodedInputStream) are all derived from those numbers.
/// </summary>
public sealed class DropshipGameLogicDataContract: pb::IMessage<DropshipGameLogicDataContract> {
  /// <summary>
  /// A single shared parser whose factory creates an empty instance. Parsing a buffer creates that
  /// instance and then fills it through MergeFrom(CodedInputStream), so every parse starts from
  /// default field values.
  /// </summary>
  private static readonly pb::MessageParser<DropshipGameLogicDataContract> _parser = new pb::MessageParser<DropshipGameLogicDataContract>(() => new DropshipGameLogicDataContract());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<DropshipGameLogicDataContract> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Picks this type's descriptor by its position in the message list of the
    // DataObjectsReflection file descriptor. The index must match where this message sits in that
    // list, or reflection-based tools such as JsonFormatter will read the wrong schema.
    get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[116]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    // Explicit interface implementation, so code that holds only an IMessage reaches the same
    // static descriptor as code that uses the concrete type.
    get { return Descriptor; }
  }

  /// <summary>
  /// The parameterless constructor does nothing. Strings keep their "" initializers, MachineBytes1
  /// stays ByteString.Empty, numbers and flags stay zero or false, and every message-typed field
  /// stays null, which means "not present".
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public DropshipGameLogicDataContract() {
  }

  /// <summary>
  /// Deep copy used by Clone. Each nested message is cloned, so later changes to the copy's
  /// sub-messages do not reach the source. A null sub-message stays null, so an absent field stays
  /// absent and does not become an empty message.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public DropshipGameLogicDataContract(DropshipGameLogicDataContract other) : this() {
    // Goes through the property setters, but those setters only store the value, so passing null
    // here just keeps the field absent.
    StartingAnimationState1 = other.startingAnimationState1_ != null ? other.StartingAnimationState1.Clone() : null;
    CurrentAnimationState1 = other.currentAnimationState1_ != null ? other.CurrentAnimationState1.Clone() : null;
    HACKactivateChunkAfterLand1 = other.hACKactivateChunkAfterLand1_ != null ? other.HACKactivateChunkAfterLand1.Clone() : null;
    // Scalars and strings are assigned straight to the backing fields and skip CheckNotNull. The
    // source's fields can't be null anyway, because its setters and initializers never allow it.
    isBridge1_ = other.isBridge1_;
    isObjectiveTarget1_ = other.isObjectiveTarget1_;
    placedOnBuildingGuid1_ = other.placedOnBuildingGuid1_;
    encounterObjectGuid1_ = other.encounterObjectGuid1_;
    EncounterTags1 = other.encounterTags1_ != null ? other.EncounterTags1.Clone() : null;
    Position1 = other.position1_ != null ? other.Position1.Clone() : null;
    LocalPosition1 = other.localPosition1_ != null ? other.LocalPosition1.Clone() : null;
    Rotation1 = other.rotation1_ != null ? other.Rotation1.Clone() : null;
    encounterObjectName1_ = other.encounterObjectName1_;
    LosTargetCalcs1 = other.losTargetCalcs1_ != null ? other.LosTargetCalcs1.Clone() : null;
    LosTargetPositions1 = other.losTargetPositions1_ != null ? other.LosTargetPositions1.Clone() : null;
    LosTargetPositionHolderList1 = other.losTargetPositionHolderList1_ != null ? other.LosTargetPositionHolderList1.Clone() : null;
    BuildingShellList1 = other.buildingShellList1_ != null ? other.BuildingShellList1.Clone() : null;
    DropshipType1 = other.dropshipType1_ != null ? other.DropshipType1.Clone() : null;
    overrideBuildingName1_ = other.overrideBuildingName1_;
    // The ByteString is shared, not copied. That is enough because a ByteString can't be changed
    // after creation, so neither message can alter the other's bytes through it.
    machineBytes1_ = other.machineBytes1_;
    MessageMemory1 = other.messageMemory1_ != null ? other.MessageMemory1.Clone() : null;
    subscribedToSignals1_ = other.subscribedToSignals1_;
    subscribedToMessages1_ = other.subscribedToMessages1_;
    buildingDestroyed1_ = other.buildingDestroyed1_;
    builtItemRegistry1_ = other.builtItemRegistry1_;
    autoMarkDropshipLandingZone1_ = other.autoMarkDropshipLandingZone1_;
    savedMessageMemory1_ = other.savedMessageMemory1_;
    forcedDropoffComplete1_ = other.forcedDropoffComplete1_;
    ignoreDropship1_ = other.ignoreDropship1_;
    hasDropshipLeft1_ = other.hasDropshipLeft1_;
    DropshipAnimationStyle1 = other.dropshipAnimationStyle1_ != null ? other.DropshipAnimationStyle1.Clone() : null;
    TerrainMaskLeftWhenDestroyed1 = other.terrainMaskLeftWhenDestroyed1_ != null ? other.TerrainMaskLeftWhenDestroyed1.Clone() : null;
    overrideStructurePoints1_ = other.overrideStructurePoints1_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public DropshipGameLogicDataContract Clone() {
    // Returns a new instance built by the copy constructor, so nested messages are deep-copied and
    // strings and bytes are shared.
    return new DropshipGameLogicDataContract(this);
  }

  /// <summary>
  /// Field numbers are the protobuf identity of each field. The wire tag is (number &lt;&lt; 3) |
  /// wireType. For example, field 1 holds a length-delimited message (wire type 2), so its tag is 8
  /// + 2 = 10, which matches WriteRawTag(10) and case 10 below.
  /// </summary>
  public const int StartingAnimationState1FieldNumber = 1;
  /// <summary>
  /// A null value means the field is absent. It is then skipped by WriteTo, CalculateSize,
  /// GetHashCode and MergeFrom, and Equals treats it as different from a present but empty
  /// EnumMember.
  /// </summary>
  private global::BattleTech.DataObjects.EnumMember startingAnimationState1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.EnumMember StartingAnimationState1 {
    get { return startingAnimationState1_; }
    set {
      startingAnimationState1_ = value;
    }
  }

  public const int CurrentAnimationState1FieldNumber = 2;
  private global::BattleTech.DataObjects.EnumMember currentAnimationState1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.EnumMember CurrentAnimationState1 {
    get { return currentAnimationState1_; }
    set {
      currentAnimationState1_ = value;
    }
  }

  public const int HACKactivateChunkAfterLand1FieldNumber = 3;
  private global::BattleTech.DataObjects.NestedClass hACKactivateChunkAfterLand1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.NestedClass HACKactivateChunkAfterLand1 {
    get { return hACKactivateChunkAfterLand1_; }
    set {
      hACKactivateChunkAfterLand1_ = value;
    }
  }

  public const int IsBridge1FieldNumber = 4;
  private bool isBridge1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IsBridge1 {
    get { return isBridge1_; }
    set {
      isBridge1_ = value;
    }
  }

  public const int IsObjectiveTarget1FieldNumber = 5;
  private bool isObjectiveTarget1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IsObjectiveTarget1 {
    get { return isObjectiveTarget1_; }
    set {
      isObjectiveTarget1_ = value;
    }
  }

  public const int PlacedOnBuildingGuid1FieldNumber = 6;
  /// <summary>
  /// Starts as "" rather than null, so Length checks in WriteTo, CalculateSize, GetHashCode and
  /// MergeFrom never need a null test. An empty string counts as "unset" and is not written.
  /// </summary>
  private string placedOnBuildingGuid1_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string PlacedOnBuildingGuid1 {
    get { return placedOnBuildingGuid1_; }
    set {
      // CheckNotNull throws ArgumentNullException on null. This keeps the invariant that the
      // string is never null. To clear the field, assign "" instead.
      placedOnBuildingGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int EncounterObjectGuid1FieldNumber = 7;
  private string encounterObjectGuid1_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string EncounterObjectGuid1 {
    get { return encounterObjectGuid1_; }
    set {
      encounterObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int EncounterTags1FieldNumber = 8;
  private global::BattleTech.DataObjects.NestedClass encounterTags1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.NestedClass EncounterTags1 {
    get { return encounterTags1_; }
    set {
      encounterTags1_ = value;
    }
  }

  public const int Position1FieldNumber = 9;
  private global::BattleTech.DataObjects.NestedClass position1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.NestedClass Position1 {
    get { return position1_; }
    set {
      position1_ = value;
    }
  }

  public const int LocalPosition1FieldNumber = 10;
  private global::BattleTech.DataObjects.NestedClass localPosition1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.NestedClass LocalPosition1 {
    get { return localPosition1_; }
    set {
      localPosition1_ = value;
    }
  }

  public const int Rotation1FieldNumber = 11;
  private global::BattleTech.DataObjects.NestedClass rotation1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.NestedClass Rotation1 {
    get { return rotation1_; }
    set {
      rotation1_ = value;
    }
  }

  public const int EncounterObjectName1FieldNumber = 12;
  private string encounterObjectName1_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string EncounterObjectName1 {
    get { return encounterObjectName1_; }
    set {
      encounterObjectName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int LosTargetCalcs1FieldNumber = 13;
  private global::BattleTech.DataObjects.NestedClass losTargetCalcs1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.NestedClass LosTargetCalcs1 {
    get { return losTargetCalcs1_; }
    set {
      losTargetCalcs1_ = value;
    }
  }

  public const int LosTargetPositions1FieldNumber = 14;
  private global::BattleTech.DataObjects.FlattenedArray losTargetPositions1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Obsolete]
  public global::BattleTech.DataObjects.FlattenedArray LosTargetPositions1 {
    get { return losTargetPositions1_; }
    set {
      losTargetPositions1_ = value;
    }
  }

  public const int LosTargetPositionHolderList1FieldNumber = 15;
  private global::BattleTech.DataObjects.FlattenedArray losTargetPositionHolderList1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.FlattenedArray LosTargetPositionHolderList1 {
    get { return losTargetPositionHolderList1_; }
    set {
      losTargetPositionHolderList1_ = value;
    }
  }

  public const int BuildingShellList1FieldNumber = 16;
  private global::BattleTech.DataObjects.FlattenedArray buildingShellList1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Obsolete]
  public global::BattleTech.DataObjects.FlattenedArray BuildingShellList1 {
    get { return buildingShellList1_; }
    set {
      buildingShellList1_ = value;
    }
  }

  public const int DropshipType1FieldNumber = 17;
  private global::BattleTech.DataObjects.EnumMember dropshipType1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.EnumMember DropshipType1 {
    get { return dropshipType1_; }
    set {
      dropshipType1_ = value;
    }
  }

  public const int OverrideBuildingName1FieldNumber = 18;
  private string overrideBuildingName1_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string OverrideBuildingName1 {
    get { return overrideBuildingName1_; }
    set {
      overrideBuildingName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int MachineBytes1FieldNumber = 19;
  /// <summary>
  /// Starts as the shared empty ByteString. A zero-length value is treated as unset and is never
  /// written.
  /// </summary>
  private pb::ByteString machineBytes1_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString MachineBytes1 {
    get { return machineBytes1_; }
    set {
      // Like the string setters, this rejects null, so MachineBytes1.Length is always safe to
      // read.
      machineBytes1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int MessageMemory1FieldNumber = 20;
  private global::BattleTech.DataObjects.NestedClass messageMemory1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.NestedClass MessageMemory1 {
    get { return messageMemory1_; }
    set {
      messageMemory1_ = value;
    }
  }

  public const int SubscribedToSignals1FieldNumber = 21;
  private bool subscribedToSignals1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool SubscribedToSignals1 {
    get { return subscribedToSignals1_; }
    set {
      subscribedToSignals1_ = value;
    }
  }

  public const int SubscribedToMessages1FieldNumber = 22;
  private bool subscribedToMessages1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool SubscribedToMessages1 {
    get { return subscribedToMessages1_; }
    set {
      subscribedToMessages1_ = value;
    }
  }

  public const int BuildingDestroyed1FieldNumber = 23;
  private bool buildingDestroyed1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool BuildingDestroyed1 {
    get { return buildingDestroyed1_; }
    set {
      buildingDestroyed1_ = value;
    }
  }

  public const int BuiltItemRegistry1FieldNumber = 24;
  /// <summary>
  /// Another field marked Obsolete. It is still handled as field 24 with varint tag 192 = 24
  /// &lt;&lt; 3.
  /// </summary>
  private bool builtItemRegistry1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Obsolete]
  public bool BuiltItemRegistry1 {
    get { return builtItemRegistry1_; }
    set {
      builtItemRegistry1_ = value;
    }
  }

  public const int AutoMarkDropshipLandingZone1FieldNumber = 25;
  private bool autoMarkDropshipLandingZone1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool AutoMarkDropshipLandingZone1 {
    get { return autoMarkDropshipLandingZone1_; }
    set {
      autoMarkDropshipLandingZone1_ = value;
    }
  }

  public const int SavedMessageMemory1FieldNumber = 26;
  private bool savedMessageMemory1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool SavedMessageMemory1 {
    get { return savedMessageMemory1_; }
    set {
      savedMessageMemory1_ = value;
    }
  }

  public const int ForcedDropoffComplete1FieldNumber = 27;
  private bool forcedDropoffComplete1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool ForcedDropoffComplete1 {
    get { return forcedDropoffComplete1_; }
    set {
      forcedDropoffComplete1_ = value;
    }
  }

  public const int IgnoreDropship1FieldNumber = 28;
  private bool ignoreDropship1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IgnoreDropship1 {
    get { return ignoreDropship1_; }
    set {
      ignoreDropship1_ = value;
    }
  }

  public const int HasDropshipLeft1FieldNumber = 29;
  private bool hasDropshipLeft1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasDropshipLeft1 {
    get { return hasDropshipLeft1_; }
    set {
      hasDropshipLeft1_ = value;
    }
  }

  public const int DropshipAnimationStyle1FieldNumber = 30;
  private global::BattleTech.DataObjects.EnumMember dropshipAnimationStyle1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.EnumMember DropshipAnimationStyle1 {
    get { return dropshipAnimationStyle1_; }
    set {
      dropshipAnimationStyle1_ = value;
    }
  }

  public const int TerrainMaskLeftWhenDestroyed1FieldNumber = 31;
  private global::BattleTech.DataObjects.EnumMember terrainMaskLeftWhenDestroyed1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BattleTech.DataObjects.EnumMember TerrainMaskLeftWhenDestroyed1 {
    get { return terrainMaskLeftWhenDestroyed1_; }
    set {
      terrainMaskLeftWhenDestroyed1_ = value;
    }
  }

  public const int OverrideStructurePoints1FieldNumber = 32;
  /// <summary>
  /// Plain int32. Zero is the default and is never written, so a stored 0 and an absent field give
  /// the same bytes.
  /// </summary>
  private int overrideStructurePoints1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int OverrideStructurePoints1 {
    get { return overrideStructurePoints1_; }
    set {
      overrideStructurePoints1_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // The "as" cast turns any object of another type into null, and the typed overload returns
    // false for null. So comparing with a different type is false, not an exception.
    return Equals(other as DropshipGameLogicDataContract);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(DropshipGameLogicDataContract other) {
    // A null argument is never equal, even though every field of this instance might be at its
    // default.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    // Same reference means equal without comparing fields. This is a shortcut and does not change
    // the result.
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals accepts null on either side. Two nulls are equal; null against any instance is
    // not. Otherwise it hands off to the nested message's own Equals, so the comparison goes down
    // the whole tree.
    if (!object.Equals(StartingAnimationState1, other.StartingAnimationState1)) return false;
    if (!object.Equals(CurrentAnimationState1, other.CurrentAnimationState1)) return false;
    if (!object.Equals(HACKactivateChunkAfterLand1, other.HACKactivateChunkAfterLand1)) return false;
    if (IsBridge1 != other.IsBridge1) return false;
    if (IsObjectiveTarget1 != other.IsObjectiveTarget1) return false;
    // String != here is the ordinal, case-sensitive comparison in C#. "" and a later assigned ""
    // compare equal.
    if (PlacedOnBuildingGuid1 != other.PlacedOnBuildingGuid1) return false;
    if (EncounterObjectGuid1 != other.EncounterObjectGuid1) return false;
    if (!object.Equals(EncounterTags1, other.EncounterTags1)) return false;
    if (!object.Equals(Position1, other.Position1)) return false;
    if (!object.Equals(LocalPosition1, other.LocalPosition1)) return false;
    if (!object.Equals(Rotation1, other.Rotation1)) return false;
    if (EncounterObjectName1 != other.EncounterObjectName1) return false;
    if (!object.Equals(LosTargetCalcs1, other.LosTargetCalcs1)) return false;
    if (!object.Equals(LosTargetPositions1, other.LosTargetPositions1)) return false;
    if (!object.Equals(LosTargetPositionHolderList1, other.LosTargetPositionHolderList1)) return false;
    if (!object.Equals(BuildingShellList1, other.BuildingShellList1)) return false;
    if (!object.Equals(DropshipType1, other.DropshipType1)) return false;
    if (OverrideBuildingName1 != other.OverrideBuildingName1) return false;
    // ByteString defines == and != by content, so two separately read blobs with the same bytes
    // compare equal.
    if (MachineBytes1 != other.MachineBytes1) return false;
    if (!object.Equals(MessageMemory1, other.MessageMemory1)) return false;
    if (SubscribedToSignals1 != other.SubscribedToSignals1) return false;
    if (SubscribedToMessages1 != other.SubscribedToMessages1) return false;
    if (BuildingDestroyed1 != other.BuildingDestroyed1) return false;
    if (BuiltItemRegistry1 != other.BuiltItemRegistry1) return false;
    if (AutoMarkDropshipLandingZone1 != other.AutoMarkDropshipLandingZone1) return false;
    if (SavedMessageMemory1 != other.SavedMessageMemory1) return false;
    if (ForcedDropoffComplete1 != other.ForcedDropoffComplete1) return false;
    if (IgnoreDropship1 != other.IgnoreDropship1) return false;
    if (HasDropshipLeft1 != other.HasDropshipLeft1) return false;
    if (!object.Equals(DropshipAnimationStyle1, other.DropshipAnimationStyle1)) return false;
    if (!object.Equals(TerrainMaskLeftWhenDestroyed1, other.TerrainMaskLeftWhenDestroyed1)) return false;
    if (OverrideStructurePoints1 != other.OverrideStructurePoints1) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of each field that is not at its default. This skips the
    // same fields WriteTo skips, so equal messages get equal hashes. For example, if only
    // IsBridge1 is true, the true bool hashes to 1 and the result is 1 ^ 1 = 0.
    int hash = 1;
    if (startingAnimationState1_ != null) hash ^= StartingAnimationState1.GetHashCode();
    if (currentAnimationState1_ != null) hash ^= CurrentAnimationState1.GetHashCode();
    if (hACKactivateChunkAfterLand1_ != null) hash ^= HACKactivateChunkAfterLand1.GetHashCode();
    // Booleans add to the hash only when true. Since a false bool's hash is zero anyway, this
    // check only mirrors the pattern used for the other fields.
    if (IsBridge1 != false) hash ^= IsBridge1.GetHashCode();
    if (IsObjectiveTarget1 != false) hash ^= IsObjectiveTarget1.GetHashCode();
    if (PlacedOnBuildingGuid1.Length != 0) hash ^= PlacedOnBuildingGuid1.GetHashCode();
    if (EncounterObjectGuid1.Length != 0) hash ^= EncounterObjectGuid1.GetHashCode();
    if (encounterTags1_ != null) hash ^= EncounterTags1.GetHashCode();
    if (position1_ != null) hash ^= Position1.GetHashCode();
    if (localPosition1_ != null) hash ^= LocalPosition1.GetHashCode();
    if (rotation1_ != null) hash ^= Rotation1.GetHashCode();
    if (EncounterObjectName1.Length != 0) hash ^= EncounterObjectName1.GetHashCode();
    if (losTargetCalcs1_ != null) hash ^= LosTargetCalcs1.GetHashCode();
    if (losTargetPositions1_ != null) hash ^= LosTargetPositions1.GetHashCode();
    if (losTargetPositionHolderList1_ != null) hash ^= LosTargetPositionHolderList1.GetHashCode();
    if (buildingShellList1_ != null) hash ^= BuildingShellList1.GetHashCode();
    if (dropshipType1_ != null) hash ^= DropshipType1.GetHashCode();
    if (OverrideBuildingName1.Length != 0) hash ^= OverrideBuildingName1.GetHashCode();
    if (MachineBytes1.Length != 0) hash ^= MachineBytes1.GetHashCode();
    if (messageMemory1_ != null) hash ^= MessageMemory1.GetHashCode();
    if (SubscribedToSignals1 != false) hash ^= SubscribedToSignals1.GetHashCode();
    if (SubscribedToMessages1 != false) hash ^= SubscribedToMessages1.GetHashCode();
    if (BuildingDestroyed1 != false) hash ^= BuildingDestroyed1.GetHashCode();
    if (BuiltItemRegistry1 != false) hash ^= BuiltItemRegistry1.GetHashCode();
    if (AutoMarkDropshipLandingZone1 != false) hash ^= AutoMarkDropshipLandingZone1.GetHashCode();
    if (SavedMessageMemory1 != false) hash ^= SavedMessageMemory1.GetHashCode();
    if (ForcedDropoffComplete1 != false) hash ^= ForcedDropoffComplete1.GetHashCode();
    if (IgnoreDropship1 != false) hash ^= IgnoreDropship1.GetHashCode();
    if (HasDropshipLeft1 != false) hash ^= HasDropshipLeft1.GetHashCode();
    if (dropshipAnimationStyle1_ != null) hash ^= DropshipAnimationStyle1.GetHashCode();
    if (terrainMaskLeftWhenDestroyed1_ != null) hash ^= TerrainMaskLeftWhenDestroyed1.GetHashCode();
    // For an int32, GetHashCode returns the value itself, so OverrideStructurePoints1 = 5 XORs 5
    // into the running hash.
    if (OverrideStructurePoints1 != 0) hash ^= OverrideStructurePoints1.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Renders the message as JSON for logging and debugging. The output depends on the descriptor
    // above, because the formatter reads field names from it.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Writes fields in ascending field-number order, each as a tag followed by its value, and
    // skips every field at its default. The order of these blocks must stay in step with
    // CalculateSize, because the runtime sizes the output before calling this.
    if (startingAnimationState1_ != null) {
      // Tag 10 is field 1 with wire type 2 (length-delimited). WriteMessage then writes the nested
      // message's size as a varint, followed by its bytes.
      output.WriteRawTag(10);
      output.WriteMessage(StartingAnimationState1);
    }
    if (currentAnimationState1_ != null) {
      output.WriteRawTag(18);
      output.WriteMessage(CurrentAnimationState1);
    }
    if (hACKactivateChunkAfterLand1_ != null) {
      output.WriteRawTag(26);
      output.WriteMessage(HACKactivateChunkAfterLand1);
    }
    if (IsBridge1 != false) {
      // Tag 32 is field 4 with wire type 0 (varint): (4 << 3) | 0 = 32. The bool goes out as a
      // single byte, 1 for true.
      output.WriteRawTag(32);
      output.WriteBool(IsBridge1);
    }
    if (IsObjectiveTarget1 != false) {
      output.WriteRawTag(40);
      output.WriteBool(IsObjectiveTarget1);
    }
    if (PlacedOnBuildingGuid1.Length != 0) {
      // Tag 50 is field 6, length-delimited: 48 + 2. WriteString writes the UTF-8 byte length and
      // then the bytes.
      output.WriteRawTag(50);
      output.WriteString(PlacedOnBuildingGuid1);
    }
    if (EncounterObjectGuid1.Length != 0) {
      output.WriteRawTag(58);
      output.WriteString(EncounterObjectGuid1);
    }
    if (encounterTags1_ != null) {
      output.WriteRawTag(66);
      output.WriteMessage(EncounterTags1);
    }
    if (position1_ != null) {
      output.WriteRawTag(74);
      output.WriteMessage(Position1);
    }
    if (localPosition1_ != null) {
      output.WriteRawTag(82);
      output.WriteMessage(LocalPosition1);
    }
    if (rotation1_ != null) {
      output.WriteRawTag(90);
      output.WriteMessage(Rotation1);
    }
    if (EncounterObjectName1.Length != 0) {
      output.WriteRawTag(98);
      output.WriteString(EncounterObjectName1);
    }
    if (losTargetCalcs1_ != null) {
      output.WriteRawTag(106);
      output.WriteMessage(LosTargetCalcs1);
    }
    if (losTargetPositions1_ != null) {
      output.WriteRawTag(114);
      output.WriteMessage(LosTargetPositions1);
    }
    if (losTargetPositionHolderList1_ != null) {
      output.WriteRawTag(122);
      output.WriteMessage(LosTargetPositionHolderList1);
    }
    if (buildingShellList1_ != null) {
      // From field 16 on, the tag reaches 128 or more and needs two varint bytes. For field 16 the
      // tag is (16 << 3) | 2 = 130; the varint bytes are 130 & 0x7F | 0x80 = 130, then 130 >> 7 =
      // 1, which gives (130, 1).
      output.WriteRawTag(130, 1);
      output.WriteMessage(BuildingShellList1);
    }
    if (dropshipType1_ != null) {
      output.WriteRawTag(138, 1);
      output.WriteMessage(DropshipType1);
    }
    if (OverrideBuildingName1.Length != 0) {
      output.WriteRawTag(146, 1);
      output.WriteString(OverrideBuildingName1);
    }
    if (MachineBytes1.Length != 0) {
      output.WriteRawTag(154, 1);
      // WriteBytes writes the blob's length and then its raw bytes, unchanged.
      output.WriteBytes(MachineBytes1);
    }
    if (messageMemory1_ != null) {
      output.WriteRawTag(162, 1);
      output.WriteMessage(MessageMemory1);
    }
    if (SubscribedToSignals1 != false) {
      // Field 21 as a varint: 21 << 3 = 168. In varint form that is the low seven bits, 40, with
      // the continuation bit set (168), then 1, which gives (168, 1).
      output.WriteRawTag(168, 1);
      output.WriteBool(SubscribedToSignals1);
    }
    if (SubscribedToMessages1 != false) {
      output.WriteRawTag(176, 1);
      output.WriteBool(SubscribedToMessages1);
    }
    if (BuildingDestroyed1 != false) {
      output.WriteRawTag(184, 1);
      output.WriteBool(BuildingDestroyed1);
    }
    if (BuiltItemRegistry1 != false) {
      output.WriteRawTag(192, 1);
      output.WriteBool(BuiltItemRegistry1);
    }
    if (AutoMarkDropshipLandingZone1 != false) {
      output.WriteRawTag(200, 1);
      output.WriteBool(AutoMarkDropshipLandingZone1);
    }
    if (SavedMessageMemory1 != false) {
      output.WriteRawTag(208, 1);
      output.WriteBool(SavedMessageMemory1);
    }
    if (ForcedDropoffComplete1 != false) {
      output.WriteRawTag(216, 1);
      output.WriteBool(ForcedDropoffComplete1);
    }
    if (IgnoreDropship1 != false) {
      output.WriteRawTag(224, 1);
      output.WriteBool(IgnoreDropship1);
    }
    if (HasDropshipLeft1 != false) {
      output.WriteRawTag(232, 1);
      output.WriteBool(HasDropshipLeft1);
    }
    if (dropshipAnimationStyle1_ != null) {
      output.WriteRawTag(242, 1);
      output.WriteMessage(DropshipAnimationStyle1);
    }
    if (terrainMaskLeftWhenDestroyed1_ != null) {
      // Field 31, length-delimited: (31 << 3) | 2 = 250. The low seven bits, 122, with the
      // continuation bit give 250, followed by 250 >> 7 = 1.
      output.WriteRawTag(250, 1);
      output.WriteMessage(TerrainMaskLeftWhenDestroyed1);
    }
    if (OverrideStructurePoints1 != 0) {
      // Field 32 as a varint: 32 << 3 = 256. The low seven bits are 0, which with the continuation
      // bit gives 128, followed by 256 >> 7 = 2, so the tag is (128, 2).
      output.WriteRawTag(128, 2);
      // WriteInt32 writes a negative value as a ten-byte varint, because it is sign-extended to 64
      // bits. Small positive values take one or two bytes.
      output.WriteInt32(OverrideStructurePoints1);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Adds up exactly the bytes WriteTo will emit: each present field costs its tag length plus
    // its encoded value. The result is also what an enclosing message writes as this message's
    // length prefix, so any mismatch with WriteTo corrupts the surrounding data.
    int size = 0;
    if (startingAnimationState1_ != null) {
      // 1 byte for tag 10. ComputeMessageSize already includes the nested message's length prefix.
      // For example, a nested message of 3 bytes counts as 1 + (1 + 3) = 5.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(StartingAnimationState1);
    }
    if (currentAnimationState1_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(CurrentAnimationState1);
    }
    if (hACKactivateChunkAfterLand1_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(HACKactivateChunkAfterLand1);
    }
    if (IsBridge1 != false) {
      // One tag byte plus one byte for the bool.
      size += 1 + 1;
    }
    if (IsObjectiveTarget1 != false) {
      size += 1 + 1;
    }
    if (PlacedOnBuildingGuid1.Length != 0) {
      // One tag byte plus ComputeStringSize, which is the varint length of the UTF-8 byte count
      // plus the bytes. For a 36-character ASCII string that is 1 + 1 + 36 = 38.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(PlacedOnBuildingGuid1);
    }
    if (EncounterObjectGuid1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectGuid1);
    }
    if (encounterTags1_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(EncounterTags1);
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
    if (losTargetCalcs1_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(LosTargetCalcs1);
    }
    if (losTargetPositions1_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(LosTargetPositions1);
    }
    if (losTargetPositionHolderList1_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(LosTargetPositionHolderList1);
    }
    if (buildingShellList1_ != null) {
      // Two bytes, because tag 130 and every later tag need two varint bytes, as WriteTo shows.
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(BuildingShellList1);
    }
    if (dropshipType1_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(DropshipType1);
    }
    if (OverrideBuildingName1.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeStringSize(OverrideBuildingName1);
    }
    if (MachineBytes1.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeBytesSize(MachineBytes1);
    }
    if (messageMemory1_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(MessageMemory1);
    }
    if (SubscribedToSignals1 != false) {
      // Two tag bytes for tag 168 plus one byte for the bool, 3 in total.
      size += 2 + 1;
    }
    if (SubscribedToMessages1 != false) {
      size += 2 + 1;
    }
    if (BuildingDestroyed1 != false) {
      size += 2 + 1;
    }
    if (BuiltItemRegistry1 != false) {
      size += 2 + 1;
    }
    if (AutoMarkDropshipLandingZone1 != false) {
      size += 2 + 1;
    }
    if (SavedMessageMemory1 != false) {
      size += 2 + 1;
    }
    if (ForcedDropoffComplete1 != false) {
      size += 2 + 1;
    }
    if (IgnoreDropship1 != false) {
      size += 2 + 1;
    }
    if (HasDropshipLeft1 != false) {
      size += 2 + 1;
    }
    if (dropshipAnimationStyle1_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(DropshipAnimationStyle1);
    }
    if (terrainMaskLeftWhenDestroyed1_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(TerrainMaskLeftWhenDestroyed1);
    }
    if (OverrideStructurePoints1 != 0) {
      // Two tag bytes plus the int's varint size. The value 100 gives 2 + 1 = 3; any negative
      // value gives 2 + 10 = 12.
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(OverrideStructurePoints1);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(DropshipGameLogicDataContract other) {
    // Merging null leaves this instance unchanged and does not throw.
    if (other == null) {
      return;
    }
    // Nested messages are merged, not replaced. If this side is absent, an empty instance is
    // created first and the other's fields are merged into it. The result is the same as parsing
    // this message's bytes followed by the other's bytes.
    if (other.startingAnimationState1_ != null) {
      if (startingAnimationState1_ == null) {
        startingAnimationState1_ = new global::BattleTech.DataObjects.EnumMember();
      }
      // The recursive merge means this instance ends up with its own sub-message, not a shared
      // reference to the other's.
      StartingAnimationState1.MergeFrom(other.StartingAnimationState1);
    }
    if (other.currentAnimationState1_ != null) {
      if (currentAnimationState1_ == null) {
        currentAnimationState1_ = new global::BattleTech.DataObjects.EnumMember();
      }
      CurrentAnimationState1.MergeFrom(other.CurrentAnimationState1);
    }
    if (other.hACKactivateChunkAfterLand1_ != null) {
      if (hACKactivateChunkAfterLand1_ == null) {
        hACKactivateChunkAfterLand1_ = new global::BattleTech.DataObjects.NestedClass();
      }
      HACKactivateChunkAfterLand1.MergeFrom(other.HACKactivateChunkAfterLand1);
    }
    // Scalars are copied only when the other side holds a non-default value. So merging can never
    // set a field back to false, 0 or "": a true IsBridge1 stays true when merged with a message
    // whose IsBridge1 is false.
    if (other.IsBridge1 != false) {
      IsBridge1 = other.IsBridge1;
    }
    if (other.IsObjectiveTarget1 != false) {
      IsObjectiveTarget1 = other.IsObjectiveTarget1;
    }
    if (other.PlacedOnBuildingGuid1.Length != 0) {
      // The string is replaced, not joined with the old one. The last non-empty value wins.
      PlacedOnBuildingGuid1 = other.PlacedOnBuildingGuid1;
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
    if (other.losTargetCalcs1_ != null) {
      if (losTargetCalcs1_ == null) {
        losTargetCalcs1_ = new global::BattleTech.DataObjects.NestedClass();
      }
      LosTargetCalcs1.MergeFrom(other.LosTargetCalcs1);
    }
    if (other.losTargetPositions1_ != null) {
      if (losTargetPositions1_ == null) {
        losTargetPositions1_ = new global::BattleTech.DataObjects.FlattenedArray();
      }
      LosTargetPositions1.MergeFrom(other.LosTargetPositions1);
    }
    if (other.losTargetPositionHolderList1_ != null) {
      if (losTargetPositionHolderList1_ == null) {
        losTargetPositionHolderList1_ = new global::BattleTech.DataObjects.FlattenedArray();
      }
      LosTargetPositionHolderList1.MergeFrom(other.LosTargetPositionHolderList1);
    }
    if (other.buildingShellList1_ != null) {
      if (buildingShellList1_ == null) {
        buildingShellList1_ = new global::BattleTech.DataObjects.FlattenedArray();
      }
      BuildingShellList1.MergeFrom(other.BuildingShellList1);
    }
    if (other.dropshipType1_ != null) {
      if (dropshipType1_ == null) {
        dropshipType1_ = new global::BattleTech.DataObjects.EnumMember();
      }
      DropshipType1.MergeFrom(other.DropshipType1);
    }
    if (other.OverrideBuildingName1.Length != 0) {
      OverrideBuildingName1 = other.OverrideBuildingName1;
    }
    if (other.MachineBytes1.Length != 0) {
      // The byte blob is replaced as a whole, never appended. An empty blob in the other message
      // leaves the current one in place.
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
    if (other.BuildingDestroyed1 != false) {
      BuildingDestroyed1 = other.BuildingDestroyed1;
    }
    if (other.BuiltItemRegistry1 != false) {
      BuiltItemRegistry1 = other.BuiltItemRegistry1;
    }
    if (other.AutoMarkDropshipLandingZone1 != false) {
      AutoMarkDropshipLandingZone1 = other.AutoMarkDropshipLandingZone1;
    }
    if (other.SavedMessageMemory1 != false) {
      SavedMessageMemory1 = other.SavedMessageMemory1;
    }
    if (other.ForcedDropoffComplete1 != false) {
      ForcedDropoffComplete1 = other.ForcedDropoffComplete1;
    }
    if (other.IgnoreDropship1 != false) {
      IgnoreDropship1 = other.IgnoreDropship1;
    }
    if (other.HasDropshipLeft1 != false) {
      HasDropshipLeft1 = other.HasDropshipLeft1;
    }
    if (other.dropshipAnimationStyle1_ != null) {
      if (dropshipAnimationStyle1_ == null) {
        dropshipAnimationStyle1_ = new global::BattleTech.DataObjects.EnumMember();
      }
      DropshipAnimationStyle1.MergeFrom(other.DropshipAnimationStyle1);
    }
    if (other.terrainMaskLeftWhenDestroyed1_ != null) {
      if (terrainMaskLeftWhenDestroyed1_ == null) {
        terrainMaskLeftWhenDestroyed1_ = new global::BattleTech.DataObjects.EnumMember();
      }
      TerrainMaskLeftWhenDestroyed1.MergeFrom(other.TerrainMaskLeftWhenDestroyed1);
    }
    if (other.OverrideStructurePoints1 != 0) {
      // A non-zero value, negative ones included, overwrites the current one; zero leaves it
      // unchanged.
      OverrideStructurePoints1 = other.OverrideStructurePoints1;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    // Parses fields until the input runs out. It can be called on an instance that already holds
    // data, in which case the parsed values merge into it the same way MergeFrom(other) merges.
    uint tag;
    // ReadTag returns 0 at the end of the input or at the end of the current length-limited nested
    // message, and that ends the loop.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
      default:
        // Tags this class does not know are skipped and thrown away. This includes a known field
        // sent with the wrong wire type, because its tag then differs: field 4 sent
        // length-delimited arrives as 34, not 32. Nothing stores the skipped data, so WriteTo will
        // not write it back.
        input.SkipLastField();
        break;
      case 10: {
        // If the same message field appears more than once, the later occurrence is merged into
        // the existing instance rather than replacing it, following protobuf's merge rule for
        // repeated message fields.
        if (startingAnimationState1_ == null) {
          startingAnimationState1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        // ReadMessage reads the length prefix, limits reading to that many bytes, and lets the
        // nested message parse itself.
        input.ReadMessage(startingAnimationState1_);
        break;
      }
      case 18: {
        if (currentAnimationState1_ == null) {
          currentAnimationState1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        input.ReadMessage(currentAnimationState1_);
        break;
      }
      case 26: {
        if (hACKactivateChunkAfterLand1_ == null) {
          hACKactivateChunkAfterLand1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        input.ReadMessage(hACKactivateChunkAfterLand1_);
        break;
      }
      case 32: {
        // For scalars the last occurrence in the input wins. Reading false still assigns it,
        // unlike MergeFrom(other).
        IsBridge1 = input.ReadBool();
        break;
      }
      case 40: {
        IsObjectiveTarget1 = input.ReadBool();
        break;
      }
      case 50: {
        // The setter's null check always passes here, because ReadString returns "" for an empty
        // length-delimited value.
        PlacedOnBuildingGuid1 = input.ReadString();
        break;
      }
      case 58: {
        EncounterObjectGuid1 = input.ReadString();
        break;
      }
      case 66: {
        if (encounterTags1_ == null) {
          encounterTags1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        input.ReadMessage(encounterTags1_);
        break;
      }
      case 74: {
        if (position1_ == null) {
          position1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        input.ReadMessage(position1_);
        break;
      }
      case 82: {
        if (localPosition1_ == null) {
          localPosition1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        input.ReadMessage(localPosition1_);
        break;
      }
      case 90: {
        if (rotation1_ == null) {
          rotation1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        input.ReadMessage(rotation1_);
        break;
      }
      case 98: {
        EncounterObjectName1 = input.ReadString();
        break;
      }
      case 106: {
        if (losTargetCalcs1_ == null) {
          losTargetCalcs1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        input.ReadMessage(losTargetCalcs1_);
        break;
      }
      case 114: {
        if (losTargetPositions1_ == null) {
          losTargetPositions1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        input.ReadMessage(losTargetPositions1_);
        break;
      }
      case 122: {
        if (losTargetPositionHolderList1_ == null) {
          losTargetPositionHolderList1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        input.ReadMessage(losTargetPositionHolderList1_);
        break;
      }
      // The switch compares the whole decoded tag value, so field 16's two-byte tag (130, 1) shows
      // up here as the single number 130.
      case 130: {
        if (buildingShellList1_ == null) {
          buildingShellList1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        input.ReadMessage(buildingShellList1_);
        break;
      }
      case 138: {
        if (dropshipType1_ == null) {
          dropshipType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        input.ReadMessage(dropshipType1_);
        break;
      }
      case 146: {
        OverrideBuildingName1 = input.ReadString();
        break;
      }
      case 154: {
        // The blob is replaced by whatever this occurrence holds. Earlier occurrences of field 19
        // are not concatenated.
        MachineBytes1 = input.ReadBytes();
        break;
      }
      case 162: {
        if (messageMemory1_ == null) {
          messageMemory1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        input.ReadMessage(messageMemory1_);
        break;
      }
      case 168: {
        SubscribedToSignals1 = input.ReadBool();
        break;
      }
      case 176: {
        SubscribedToMessages1 = input.ReadBool();
        break;
      }
      case 184: {
        BuildingDestroyed1 = input.ReadBool();
        break;
      }
      case 192: {
        BuiltItemRegistry1 = input.ReadBool();
        break;
      }
      case 200: {
        AutoMarkDropshipLandingZone1 = input.ReadBool();
        break;
      }
      case 208: {
        SavedMessageMemory1 = input.ReadBool();
        break;
      }
      case 216: {
        ForcedDropoffComplete1 = input.ReadBool();
        break;
      }
      case 224: {
        IgnoreDropship1 = input.ReadBool();
        break;
      }
      case 232: {
        HasDropshipLeft1 = input.ReadBool();
        break;
      }
      case 242: {
        if (dropshipAnimationStyle1_ == null) {
          dropshipAnimationStyle1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        input.ReadMessage(dropshipAnimationStyle1_);
        break;
      }
      case 250: {
        if (terrainMaskLeftWhenDestroyed1_ == null) {
          terrainMaskLeftWhenDestroyed1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        input.ReadMessage(terrainMaskLeftWhenDestroyed1_);
        break;
      }
      case 256: {
        // Tag 256 is field 32 as a varint. ReadInt32 reads the full varint, so a ten-byte negative
        // value written by WriteTo comes back as the same negative int.
        OverrideStructurePoints1 = input.ReadInt32();
        break;
      }
    }
    }
  }
}

#endregion
}

#endregion
