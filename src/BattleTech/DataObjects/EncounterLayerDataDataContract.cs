/*
 * Holds one encounter-layer record as a Google.Protobuf message with 43 numbered fields and
 * converts it to and from the protobuf binary wire format. Reading goes through Parser or
 * MergeFrom(CodedInputStream), which sends each incoming tag to one field; writing needs
 * CalculateSize and WriteTo to agree byte for byte on which fields are present and how long their
 * tags are. A field counts as present only when it differs from its default (empty string or
 * bytes, zero, false, null nested message), and that rule also governs hashing and
 * MergeFrom(other). Nested values are EnumMember, NestedClass and FlattenedArray messages, which
 * merge and clone themselves.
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
  /// Each field is a plain backing variable with no separate presence flag. A scalar holding its
  /// default therefore looks the same as one never set, both on the wire and in Equals. Instances
  /// are mutable and hold no locks, so sharing one across threads while setting fields or merging
  /// needs outside coordination.
  /// </summary>
  public sealed class EncounterLayerDataDataContract : pb::IMessage<EncounterLayerDataDataContract> {
    /// <summary>
    /// Shared parser whose factory hands out a fresh, all-default instance. Google.Protobuf parse
    /// calls fill that instance through MergeFrom(CodedInputStream), so parsing empty input yields
    /// a message with every field at its default rather than null.
    /// </summary>
    private static readonly pb::MessageParser<EncounterLayerDataDataContract> _parser = new pb::MessageParser<EncounterLayerDataDataContract>(() => new EncounterLayerDataDataContract());
    /// <summary>
    /// Static entry point for parsing, for example
    /// EncounterLayerDataDataContract.Parser.ParseFrom(bytes). Each call builds a new instance, so
    /// results never share state with one another.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<EncounterLayerDataDataContract> Parser { get { return _parser; } }

    /// <summary>
    /// Looks up this message's reflection metadata by its position in the MessageTypes list of the
    /// DataObjectsReflection file descriptor. The index must match where this message sits in that
    /// list; if it drifts, JSON formatting and reflection would describe a different message's
    /// fields.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[273]; }
    }

    /// <summary>
    /// Explicit interface member that forwards to the static Descriptor, so code holding only a
    /// pb::IMessage reaches the same metadata as code using the concrete type.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Leaves every field at its initializer: strings "", MachineBytes1 ByteString.Empty, numbers
    /// 0, bools false and nested messages null. That all-default state is what MergeFrom and the
    /// parser start from.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EncounterLayerDataDataContract() {
    }

    /// <summary>
    /// Copy constructor used by Clone. Strings, ByteString and scalars are assigned straight to the
    /// backing fields; nested messages are passed through their own Clone calls instead of being
    /// assigned by reference.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EncounterLayerDataDataContract(EncounterLayerDataDataContract other) : this() {
      // Strings are immutable in .NET, so sharing the reference with the source is enough. Writing
      // the field directly skips CheckNotNull, which is harmless here because the source's string
      // fields already hold non-null values.
      encounterName1_ = other.encounterName1_;
      encounterDescription1_ = other.encounterDescription1_;
      estimatedBattleValue1_ = other.estimatedBattleValue1_;
      // The null test reads the source's backing field, so an absent nested message stays null in
      // the copy instead of being created empty. An empty instance would count as present and
      // would change WriteTo, CalculateSize, GetHashCode and Equals.
      IncludeInBuild1 = other.includeInBuild1_ != null ? other.IncludeInBuild1.Clone() : null;
      EncounterPlayStyle1 = other.encounterPlayStyle1_ != null ? other.EncounterPlayStyle1.Clone() : null;
      SupportedContractType1 = other.supportedContractType1_ != null ? other.SupportedContractType1.Clone() : null;
      version1_ = other.version1_;
      lastVersionApplied1_ = other.lastVersionApplied1_;
      path1_ = other.path1_;
      ResponseGroup1 = other.responseGroup1_ != null ? other.ResponseGroup1.Clone() : null;
      encounterObjectGuid1_ = other.encounterObjectGuid1_;
      EncounterTags1 = other.encounterTags1_ != null ? other.EncounterTags1.Clone() : null;
      EncounterObjectGameLogicList1 = other.encounterObjectGameLogicList1_ != null ? other.EncounterObjectGameLogicList1.Clone() : null;
      Position1 = other.position1_ != null ? other.Position1.Clone() : null;
      LocalPosition1 = other.localPosition1_ != null ? other.LocalPosition1.Clone() : null;
      Rotation1 = other.rotation1_ != null ? other.Rotation1.Clone() : null;
      encounterObjectName1_ = other.encounterObjectName1_;
      StartingFogOfWarVisibility1 = other.startingFogOfWarVisibility1_ != null ? other.StartingFogOfWarVisibility1.Clone() : null;
      DialogueSoundBank1 = other.dialogueSoundBank1_ != null ? other.DialogueSoundBank1.Clone() : null;
      useContract1_ = other.useContract1_;
      contractDefIndex1_ = other.contractDefIndex1_;
      contractDefId1_ = other.contractDefId1_;
      isValid1_ = other.isValid1_;
      showDetectionRangeForAllUnits1_ = other.showDetectionRangeForAllUnits1_;
      audioEventDefId1_ = other.audioEventDefId1_;
      needsToLoadPrefabData1_ = other.needsToLoadPrefabData1_;
      PlotOverrideEntryList1 = other.plotOverrideEntryList1_ != null ? other.PlotOverrideEntryList1.Clone() : null;
      TeamDefinitionList1 = other.teamDefinitionList1_ != null ? other.TeamDefinitionList1.Clone() : null;
      alertAllLancesOnSpawn1_ = other.alertAllLancesOnSpawn1_;
      // ByteString is immutable in Google.Protobuf, so the copy and the source can share one
      // instance without either seeing the other's later changes.
      machineBytes1_ = other.machineBytes1_;
      MessageMemory1 = other.messageMemory1_ != null ? other.MessageMemory1.Clone() : null;
      subscribedToSignals1_ = other.subscribedToSignals1_;
      subscribedToMessages1_ = other.subscribedToMessages1_;
      AllEncounterObjectGameLogics1 = other.allEncounterObjectGameLogics1_ != null ? other.AllEncounterObjectGameLogics1.Clone() : null;
      killedOneEnemyUnit1_ = other.killedOneEnemyUnit1_;
      completedAnObjective1_ = other.completedAnObjective1_;
      AllDestructibleObjectGroups1 = other.allDestructibleObjectGroups1_ != null ? other.AllDestructibleObjectGroups1.Clone() : null;
      AllEncounterObjectGameLogicGuids1 = other.allEncounterObjectGameLogicGuids1_ != null ? other.AllEncounterObjectGameLogicGuids1.Clone() : null;
      savedMessageMemory1_ = other.savedMessageMemory1_;
      builtItemRegistry1_ = other.builtItemRegistry1_;
      CollapsedFlimsyX1 = other.collapsedFlimsyX1_ != null ? other.CollapsedFlimsyX1.Clone() : null;
      CollapsedFlimsyZ1 = other.collapsedFlimsyZ1_ != null ? other.CollapsedFlimsyZ1.Clone() : null;
      supportedContractTypeID1_ = other.supportedContractTypeID1_;
    }

    /// <summary>
    /// Returns a separate message built by the copy constructor. Assigning a new value to a
    /// property of the clone leaves the original untouched, and nested messages are copied through
    /// their own Clone.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EncounterLayerDataDataContract Clone() {
      return new EncounterLayerDataDataContract(this);
    }

    /// <summary>Field number for the "EncounterName1" field.</summary>
    public const int EncounterName1FieldNumber = 1;
    /// <summary>
    /// String fields start as "" rather than null, and their setters pass values through
    /// ProtoPreconditions.CheckNotNull, which throws ArgumentNullException on null. Callers can
    /// thus use .Length on any string property, as GetHashCode, WriteTo and CalculateSize do,
    /// without a null test.
    /// </summary>
    private string encounterName1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterName1 {
      get { return encounterName1_; }
      set {
        encounterName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "EncounterDescription1" field.</summary>
    public const int EncounterDescription1FieldNumber = 2;
    private string encounterDescription1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterDescription1 {
      get { return encounterDescription1_; }
      set {
        encounterDescription1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "EstimatedBattleValue1" field.</summary>
    public const int EstimatedBattleValue1FieldNumber = 3;
    /// <summary>
    /// Int32 scalar with default 0. A value of 0 is treated as unset: it is not written, not hashed
    /// and not copied by MergeFrom(other). Negative values are legal and, as plain int32 on the
    /// wire, take ten bytes each.
    /// </summary>
    private int estimatedBattleValue1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int EstimatedBattleValue1 {
      get { return estimatedBattleValue1_; }
      set {
        estimatedBattleValue1_ = value;
      }
    }

    /// <summary>Field number for the "IncludeInBuild1" field.</summary>
    public const int IncludeInBuild1FieldNumber = 4;
    /// <summary>
    /// Nested message field. Null means absent; the setter accepts null, and assigning null removes
    /// the field from output, hash and equality. An empty but non-null instance still counts as
    /// present and is written as a tag plus a zero length.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember includeInBuild1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember IncludeInBuild1 {
      get { return includeInBuild1_; }
      set {
        includeInBuild1_ = value;
      }
    }

    /// <summary>Field number for the "EncounterPlayStyle1" field.</summary>
    public const int EncounterPlayStyle1FieldNumber = 5;
    private global::BattleTech.DataObjects.EnumMember encounterPlayStyle1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember EncounterPlayStyle1 {
      get { return encounterPlayStyle1_; }
      set {
        encounterPlayStyle1_ = value;
      }
    }

    /// <summary>Field number for the "SupportedContractType1" field.</summary>
    public const int SupportedContractType1FieldNumber = 6;
    private global::BattleTech.DataObjects.EnumMember supportedContractType1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember SupportedContractType1 {
      get { return supportedContractType1_; }
      set {
        supportedContractType1_ = value;
      }
    }

    /// <summary>Field number for the "Version1" field.</summary>
    public const int Version1FieldNumber = 7;
    /// <summary>
    /// Int32 kept like the others: a value of 0 cannot be told apart from a field that was never
    /// set, so parsing and then re-serializing a 0 produces no bytes for field 7.
    /// </summary>
    private int version1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Version1 {
      get { return version1_; }
      set {
        version1_ = value;
      }
    }

    /// <summary>Field number for the "LastVersionApplied1" field.</summary>
    public const int LastVersionApplied1FieldNumber = 8;
    private int lastVersionApplied1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int LastVersionApplied1 {
      get { return lastVersionApplied1_; }
      set {
        lastVersionApplied1_ = value;
      }
    }

    /// <summary>Field number for the "Path1" field.</summary>
    public const int Path1FieldNumber = 9;
    private string path1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Path1 {
      get { return path1_; }
      set {
        path1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ResponseGroup1" field.</summary>
    public const int ResponseGroup1FieldNumber = 10;
    /// <summary>
    /// NestedClass messages, like EnumMember and FlattenedArray, are owned by this instance once
    /// assigned; the setter stores the given reference, so a caller that keeps and mutates it also
    /// changes this message.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass responseGroup1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass ResponseGroup1 {
      get { return responseGroup1_; }
      set {
        responseGroup1_ = value;
      }
    }

    /// <summary>Field number for the "EncounterObjectGuid1" field.</summary>
    public const int EncounterObjectGuid1FieldNumber = 11;
    private string encounterObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterObjectGuid1 {
      get { return encounterObjectGuid1_; }
      set {
        encounterObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "EncounterTags1" field.</summary>
    public const int EncounterTags1FieldNumber = 12;
    private global::BattleTech.DataObjects.NestedClass encounterTags1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass EncounterTags1 {
      get { return encounterTags1_; }
      set {
        encounterTags1_ = value;
      }
    }

    /// <summary>Field number for the "EncounterObjectGameLogicList1" field.</summary>
    public const int EncounterObjectGameLogicList1FieldNumber = 13;
    /// <summary>
    /// FlattenedArray field; merging two messages that both hold one combines them through
    /// FlattenedArray.MergeFrom rather than replacing the left side.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray encounterObjectGameLogicList1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray EncounterObjectGameLogicList1 {
      get { return encounterObjectGameLogicList1_; }
      set {
        encounterObjectGameLogicList1_ = value;
      }
    }

    /// <summary>Field number for the "Position1" field.</summary>
    public const int Position1FieldNumber = 14;
    private global::BattleTech.DataObjects.NestedClass position1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Position1 {
      get { return position1_; }
      set {
        position1_ = value;
      }
    }

    /// <summary>Field number for the "LocalPosition1" field.</summary>
    public const int LocalPosition1FieldNumber = 15;
    private global::BattleTech.DataObjects.NestedClass localPosition1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass LocalPosition1 {
      get { return localPosition1_; }
      set {
        localPosition1_ = value;
      }
    }

    /// <summary>Field number for the "Rotation1" field.</summary>
    public const int Rotation1FieldNumber = 16;
    /// <summary>
    /// Field numbers 16 and higher no longer fit a one-byte tag, so from here on WriteTo emits two
    /// tag bytes and CalculateSize adds 2 instead of 1 per present field.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass rotation1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Rotation1 {
      get { return rotation1_; }
      set {
        rotation1_ = value;
      }
    }

    /// <summary>Field number for the "EncounterObjectName1" field.</summary>
    public const int EncounterObjectName1FieldNumber = 17;
    private string encounterObjectName1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterObjectName1 {
      get { return encounterObjectName1_; }
      set {
        encounterObjectName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "StartingFogOfWarVisibility1" field.</summary>
    public const int StartingFogOfWarVisibility1FieldNumber = 18;
    private global::BattleTech.DataObjects.EnumMember startingFogOfWarVisibility1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember StartingFogOfWarVisibility1 {
      get { return startingFogOfWarVisibility1_; }
      set {
        startingFogOfWarVisibility1_ = value;
      }
    }

    /// <summary>Field number for the "DialogueSoundBank1" field.</summary>
    public const int DialogueSoundBank1FieldNumber = 19;
    private global::BattleTech.DataObjects.EnumMember dialogueSoundBank1_;
    /// <summary>
    ///DO NOT USE
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public global::BattleTech.DataObjects.EnumMember DialogueSoundBank1 {
      get { return dialogueSoundBank1_; }
      set {
        dialogueSoundBank1_ = value;
      }
    }

    /// <summary>Field number for the "UseContract1" field.</summary>
    public const int UseContract1FieldNumber = 20;
    /// <summary>
    /// Bool scalar with default false. Only true is written, and only true in a source message
    /// changes this one during MergeFrom(other), so a merge cannot turn a true flag back to false.
    /// </summary>
    private bool useContract1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool UseContract1 {
      get { return useContract1_; }
      set {
        useContract1_ = value;
      }
    }

    /// <summary>Field number for the "ContractDefIndex1" field.</summary>
    public const int ContractDefIndex1FieldNumber = 21;
    /// <summary>
    /// Int32 scalar; as with the other numbers, merging a source whose value is 0 leaves this field
    /// unchanged.
    /// </summary>
    private int contractDefIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ContractDefIndex1 {
      get { return contractDefIndex1_; }
      set {
        contractDefIndex1_ = value;
      }
    }

    /// <summary>Field number for the "ContractDefId1" field.</summary>
    public const int ContractDefId1FieldNumber = 22;
    private string contractDefId1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ContractDefId1 {
      get { return contractDefId1_; }
      set {
        contractDefId1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "IsValid1" field.</summary>
    public const int IsValid1FieldNumber = 23;
    private bool isValid1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsValid1 {
      get { return isValid1_; }
      set {
        isValid1_ = value;
      }
    }

    /// <summary>Field number for the "ShowDetectionRangeForAllUnits1" field.</summary>
    public const int ShowDetectionRangeForAllUnits1FieldNumber = 24;
    private bool showDetectionRangeForAllUnits1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ShowDetectionRangeForAllUnits1 {
      get { return showDetectionRangeForAllUnits1_; }
      set {
        showDetectionRangeForAllUnits1_ = value;
      }
    }

    /// <summary>Field number for the "AudioEventDefId1" field.</summary>
    public const int AudioEventDefId1FieldNumber = 25;
    private string audioEventDefId1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AudioEventDefId1 {
      get { return audioEventDefId1_; }
      set {
        audioEventDefId1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "NeedsToLoadPrefabData1" field.</summary>
    public const int NeedsToLoadPrefabData1FieldNumber = 26;
    private bool needsToLoadPrefabData1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool NeedsToLoadPrefabData1 {
      get { return needsToLoadPrefabData1_; }
      set {
        needsToLoadPrefabData1_ = value;
      }
    }

    /// <summary>Field number for the "PlotOverrideEntryList1" field.</summary>
    public const int PlotOverrideEntryList1FieldNumber = 27;
    private global::BattleTech.DataObjects.FlattenedArray plotOverrideEntryList1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray PlotOverrideEntryList1 {
      get { return plotOverrideEntryList1_; }
      set {
        plotOverrideEntryList1_ = value;
      }
    }

    /// <summary>Field number for the "TeamDefinitionList1" field.</summary>
    public const int TeamDefinitionList1FieldNumber = 28;
    /// <summary>
    /// Obsolete like DialogueSoundBank1, but still taking part in every serialization, merge and
    /// comparison path of this class.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray teamDefinitionList1_;
    /// <summary>
    ///DO NOT USE
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public global::BattleTech.DataObjects.FlattenedArray TeamDefinitionList1 {
      get { return teamDefinitionList1_; }
      set {
        teamDefinitionList1_ = value;
      }
    }

    /// <summary>Field number for the "AlertAllLancesOnSpawn1" field.</summary>
    public const int AlertAllLancesOnSpawn1FieldNumber = 29;
    private bool alertAllLancesOnSpawn1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool AlertAllLancesOnSpawn1 {
      get { return alertAllLancesOnSpawn1_; }
      set {
        alertAllLancesOnSpawn1_ = value;
      }
    }

    /// <summary>Field number for the "MachineBytes1" field.</summary>
    public const int MachineBytes1FieldNumber = 30;
    /// <summary>
    /// Bytes field starting as ByteString.Empty. The setter rejects null through CheckNotNull, so
    /// the empty ByteString is the only way to express an absent value.
    /// </summary>
    private pb::ByteString machineBytes1_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString MachineBytes1 {
      get { return machineBytes1_; }
      set {
        machineBytes1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MessageMemory1" field.</summary>
    public const int MessageMemory1FieldNumber = 31;
    private global::BattleTech.DataObjects.NestedClass messageMemory1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass MessageMemory1 {
      get { return messageMemory1_; }
      set {
        messageMemory1_ = value;
      }
    }

    /// <summary>Field number for the "SubscribedToSignals1" field.</summary>
    public const int SubscribedToSignals1FieldNumber = 32;
    private bool subscribedToSignals1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SubscribedToSignals1 {
      get { return subscribedToSignals1_; }
      set {
        subscribedToSignals1_ = value;
      }
    }

    /// <summary>Field number for the "SubscribedToMessages1" field.</summary>
    public const int SubscribedToMessages1FieldNumber = 33;
    private bool subscribedToMessages1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SubscribedToMessages1 {
      get { return subscribedToMessages1_; }
      set {
        subscribedToMessages1_ = value;
      }
    }

    /// <summary>Field number for the "AllEncounterObjectGameLogics1" field.</summary>
    public const int AllEncounterObjectGameLogics1FieldNumber = 34;
    private global::BattleTech.DataObjects.FlattenedArray allEncounterObjectGameLogics1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray AllEncounterObjectGameLogics1 {
      get { return allEncounterObjectGameLogics1_; }
      set {
        allEncounterObjectGameLogics1_ = value;
      }
    }

    /// <summary>Field number for the "KilledOneEnemyUnit1" field.</summary>
    public const int KilledOneEnemyUnit1FieldNumber = 35;
    private bool killedOneEnemyUnit1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool KilledOneEnemyUnit1 {
      get { return killedOneEnemyUnit1_; }
      set {
        killedOneEnemyUnit1_ = value;
      }
    }

    /// <summary>Field number for the "CompletedAnObjective1" field.</summary>
    public const int CompletedAnObjective1FieldNumber = 36;
    private bool completedAnObjective1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CompletedAnObjective1 {
      get { return completedAnObjective1_; }
      set {
        completedAnObjective1_ = value;
      }
    }

    /// <summary>Field number for the "AllDestructibleObjectGroups1" field.</summary>
    public const int AllDestructibleObjectGroups1FieldNumber = 37;
    private global::BattleTech.DataObjects.FlattenedArray allDestructibleObjectGroups1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray AllDestructibleObjectGroups1 {
      get { return allDestructibleObjectGroups1_; }
      set {
        allDestructibleObjectGroups1_ = value;
      }
    }

    /// <summary>Field number for the "AllEncounterObjectGameLogicGuids1" field.</summary>
    public const int AllEncounterObjectGameLogicGuids1FieldNumber = 38;
    private global::BattleTech.DataObjects.FlattenedArray allEncounterObjectGameLogicGuids1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray AllEncounterObjectGameLogicGuids1 {
      get { return allEncounterObjectGameLogicGuids1_; }
      set {
        allEncounterObjectGameLogicGuids1_ = value;
      }
    }

    /// <summary>Field number for the "SavedMessageMemory1" field.</summary>
    public const int SavedMessageMemory1FieldNumber = 39;
    private bool savedMessageMemory1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SavedMessageMemory1 {
      get { return savedMessageMemory1_; }
      set {
        savedMessageMemory1_ = value;
      }
    }

    /// <summary>Field number for the "BuiltItemRegistry1" field.</summary>
    public const int BuiltItemRegistry1FieldNumber = 40;
    private bool builtItemRegistry1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool BuiltItemRegistry1 {
      get { return builtItemRegistry1_; }
      set {
        builtItemRegistry1_ = value;
      }
    }

    /// <summary>Field number for the "CollapsedFlimsyX1" field.</summary>
    public const int CollapsedFlimsyX1FieldNumber = 41;
    private global::BattleTech.DataObjects.FlattenedArray collapsedFlimsyX1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray CollapsedFlimsyX1 {
      get { return collapsedFlimsyX1_; }
      set {
        collapsedFlimsyX1_ = value;
      }
    }

    /// <summary>Field number for the "CollapsedFlimsyZ1" field.</summary>
    public const int CollapsedFlimsyZ1FieldNumber = 42;
    private global::BattleTech.DataObjects.FlattenedArray collapsedFlimsyZ1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray CollapsedFlimsyZ1 {
      get { return collapsedFlimsyZ1_; }
      set {
        collapsedFlimsyZ1_ = value;
      }
    }

    /// <summary>Field number for the "SupportedContractTypeID1" field.</summary>
    public const int SupportedContractTypeID1FieldNumber = 43;
    /// <summary>
    /// Highest field number in the message. Its tag is the largest handled here and is checked last
    /// in WriteTo and CalculateSize, which emit fields in ascending field-number order.
    /// </summary>
    private string supportedContractTypeID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SupportedContractTypeID1 {
      get { return supportedContractTypeID1_; }
      set {
        supportedContractTypeID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// The "as" cast turns any other type, or null, into null, which the typed overload then
    /// reports as unequal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as EncounterLayerDataDataContract);
    }

    /// <summary>
    /// Value equality over all 43 fields. Two distinct instances match only if every string,
    /// number, bool and bytes value is equal and every nested message is either null on both sides
    /// or equal by its own Equals.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(EncounterLayerDataDataContract other) {
      // A null argument is never equal; the reference check below is a shortcut for comparing an
      // instance with itself.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String != in C# compares content with ordinal rules, so case or culture differences make
      // two messages unequal.
      if (EncounterName1 != other.EncounterName1) return false;
      if (EncounterDescription1 != other.EncounterDescription1) return false;
      if (EstimatedBattleValue1 != other.EstimatedBattleValue1) return false;
      // object.Equals returns true when both sides are null, false when exactly one is null, and
      // otherwise defers to the nested message's Equals. An absent field and an empty but present
      // nested message therefore compare as unequal.
      if (!object.Equals(IncludeInBuild1, other.IncludeInBuild1)) return false;
      if (!object.Equals(EncounterPlayStyle1, other.EncounterPlayStyle1)) return false;
      if (!object.Equals(SupportedContractType1, other.SupportedContractType1)) return false;
      if (Version1 != other.Version1) return false;
      if (LastVersionApplied1 != other.LastVersionApplied1) return false;
      if (Path1 != other.Path1) return false;
      if (!object.Equals(ResponseGroup1, other.ResponseGroup1)) return false;
      if (EncounterObjectGuid1 != other.EncounterObjectGuid1) return false;
      if (!object.Equals(EncounterTags1, other.EncounterTags1)) return false;
      if (!object.Equals(EncounterObjectGameLogicList1, other.EncounterObjectGameLogicList1)) return false;
      if (!object.Equals(Position1, other.Position1)) return false;
      if (!object.Equals(LocalPosition1, other.LocalPosition1)) return false;
      if (!object.Equals(Rotation1, other.Rotation1)) return false;
      if (EncounterObjectName1 != other.EncounterObjectName1) return false;
      if (!object.Equals(StartingFogOfWarVisibility1, other.StartingFogOfWarVisibility1)) return false;
      if (!object.Equals(DialogueSoundBank1, other.DialogueSoundBank1)) return false;
      if (UseContract1 != other.UseContract1) return false;
      if (ContractDefIndex1 != other.ContractDefIndex1) return false;
      if (ContractDefId1 != other.ContractDefId1) return false;
      if (IsValid1 != other.IsValid1) return false;
      if (ShowDetectionRangeForAllUnits1 != other.ShowDetectionRangeForAllUnits1) return false;
      if (AudioEventDefId1 != other.AudioEventDefId1) return false;
      if (NeedsToLoadPrefabData1 != other.NeedsToLoadPrefabData1) return false;
      if (!object.Equals(PlotOverrideEntryList1, other.PlotOverrideEntryList1)) return false;
      if (!object.Equals(TeamDefinitionList1, other.TeamDefinitionList1)) return false;
      if (AlertAllLancesOnSpawn1 != other.AlertAllLancesOnSpawn1) return false;
      // ByteString overloads != to compare contents, so two separately read byte strings with the
      // same bytes are equal here.
      if (MachineBytes1 != other.MachineBytes1) return false;
      if (!object.Equals(MessageMemory1, other.MessageMemory1)) return false;
      if (SubscribedToSignals1 != other.SubscribedToSignals1) return false;
      if (SubscribedToMessages1 != other.SubscribedToMessages1) return false;
      if (!object.Equals(AllEncounterObjectGameLogics1, other.AllEncounterObjectGameLogics1)) return false;
      if (KilledOneEnemyUnit1 != other.KilledOneEnemyUnit1) return false;
      if (CompletedAnObjective1 != other.CompletedAnObjective1) return false;
      if (!object.Equals(AllDestructibleObjectGroups1, other.AllDestructibleObjectGroups1)) return false;
      if (!object.Equals(AllEncounterObjectGameLogicGuids1, other.AllEncounterObjectGameLogicGuids1)) return false;
      if (SavedMessageMemory1 != other.SavedMessageMemory1) return false;
      if (BuiltItemRegistry1 != other.BuiltItemRegistry1) return false;
      if (!object.Equals(CollapsedFlimsyX1, other.CollapsedFlimsyX1)) return false;
      if (!object.Equals(CollapsedFlimsyZ1, other.CollapsedFlimsyZ1)) return false;
      if (SupportedContractTypeID1 != other.SupportedContractTypeID1) return false;
      return true;
    }

    /// <summary>
    /// Hash that agrees with Equals: equal messages skip the same default fields and XOR the same
    /// nested and scalar hashes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field. Example: a message whose only
      // set field is EstimatedBattleValue1 = 5 hashes to 1 ^ 5 = 4, because int.GetHashCode
      // returns the value itself. A message with every field at its default hashes to 1.
      int hash = 1;
      if (EncounterName1.Length != 0) hash ^= EncounterName1.GetHashCode();
      if (EncounterDescription1.Length != 0) hash ^= EncounterDescription1.GetHashCode();
      if (EstimatedBattleValue1 != 0) hash ^= EstimatedBattleValue1.GetHashCode();
      // Presence is tested on the backing field, the same test WriteTo and Equals depend on, so a
      // null nested message adds nothing to the hash.
      if (includeInBuild1_ != null) hash ^= IncludeInBuild1.GetHashCode();
      if (encounterPlayStyle1_ != null) hash ^= EncounterPlayStyle1.GetHashCode();
      if (supportedContractType1_ != null) hash ^= SupportedContractType1.GetHashCode();
      if (Version1 != 0) hash ^= Version1.GetHashCode();
      if (LastVersionApplied1 != 0) hash ^= LastVersionApplied1.GetHashCode();
      if (Path1.Length != 0) hash ^= Path1.GetHashCode();
      if (responseGroup1_ != null) hash ^= ResponseGroup1.GetHashCode();
      if (EncounterObjectGuid1.Length != 0) hash ^= EncounterObjectGuid1.GetHashCode();
      if (encounterTags1_ != null) hash ^= EncounterTags1.GetHashCode();
      if (encounterObjectGameLogicList1_ != null) hash ^= EncounterObjectGameLogicList1.GetHashCode();
      if (position1_ != null) hash ^= Position1.GetHashCode();
      if (localPosition1_ != null) hash ^= LocalPosition1.GetHashCode();
      if (rotation1_ != null) hash ^= Rotation1.GetHashCode();
      if (EncounterObjectName1.Length != 0) hash ^= EncounterObjectName1.GetHashCode();
      if (startingFogOfWarVisibility1_ != null) hash ^= StartingFogOfWarVisibility1.GetHashCode();
      if (dialogueSoundBank1_ != null) hash ^= DialogueSoundBank1.GetHashCode();
      if (UseContract1 != false) hash ^= UseContract1.GetHashCode();
      if (ContractDefIndex1 != 0) hash ^= ContractDefIndex1.GetHashCode();
      if (ContractDefId1.Length != 0) hash ^= ContractDefId1.GetHashCode();
      if (IsValid1 != false) hash ^= IsValid1.GetHashCode();
      if (ShowDetectionRangeForAllUnits1 != false) hash ^= ShowDetectionRangeForAllUnits1.GetHashCode();
      if (AudioEventDefId1.Length != 0) hash ^= AudioEventDefId1.GetHashCode();
      if (NeedsToLoadPrefabData1 != false) hash ^= NeedsToLoadPrefabData1.GetHashCode();
      if (plotOverrideEntryList1_ != null) hash ^= PlotOverrideEntryList1.GetHashCode();
      if (teamDefinitionList1_ != null) hash ^= TeamDefinitionList1.GetHashCode();
      if (AlertAllLancesOnSpawn1 != false) hash ^= AlertAllLancesOnSpawn1.GetHashCode();
      // Only non-empty bytes contribute, matching the rule that empty bytes are not written.
      if (MachineBytes1.Length != 0) hash ^= MachineBytes1.GetHashCode();
      if (messageMemory1_ != null) hash ^= MessageMemory1.GetHashCode();
      if (SubscribedToSignals1 != false) hash ^= SubscribedToSignals1.GetHashCode();
      if (SubscribedToMessages1 != false) hash ^= SubscribedToMessages1.GetHashCode();
      if (allEncounterObjectGameLogics1_ != null) hash ^= AllEncounterObjectGameLogics1.GetHashCode();
      if (KilledOneEnemyUnit1 != false) hash ^= KilledOneEnemyUnit1.GetHashCode();
      if (CompletedAnObjective1 != false) hash ^= CompletedAnObjective1.GetHashCode();
      if (allDestructibleObjectGroups1_ != null) hash ^= AllDestructibleObjectGroups1.GetHashCode();
      if (allEncounterObjectGameLogicGuids1_ != null) hash ^= AllEncounterObjectGameLogicGuids1.GetHashCode();
      if (SavedMessageMemory1 != false) hash ^= SavedMessageMemory1.GetHashCode();
      if (BuiltItemRegistry1 != false) hash ^= BuiltItemRegistry1.GetHashCode();
      if (collapsedFlimsyX1_ != null) hash ^= CollapsedFlimsyX1.GetHashCode();
      if (collapsedFlimsyZ1_ != null) hash ^= CollapsedFlimsyZ1.GetHashCode();
      if (SupportedContractTypeID1.Length != 0) hash ^= SupportedContractTypeID1.GetHashCode();
      return hash;
    }

    /// <summary>
    /// Debug text built by Google.Protobuf's JsonFormatter from the descriptor, so its field names
    /// come from the reflection metadata rather than from the C# property names.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // ToDiagnosticString renders JSON for inspection and logging; it is not meant to be parsed
      // back through this class's binary reader.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes each present field as a varint tag followed by its value, in ascending field-number
    /// order. The set of fields written and the tag bytes used here must match CalculateSize
    /// exactly, since callers size buffers from that result before writing.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (EncounterName1.Length != 0) {
        // Tag 10 is field 1 shifted left three bits with wire type 2 (length-delimited): (1 << 3)
        // | 2 = 10. WriteString then adds the UTF-8 byte length as a varint and the bytes
        // themselves.
        output.WriteRawTag(10);
        output.WriteString(EncounterName1);
      }
      if (EncounterDescription1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(EncounterDescription1);
      }
      if (EstimatedBattleValue1 != 0) {
        // Tag 24 is (3 << 3) | 0, wire type 0 for a varint; WriteInt32 sign-extends negative
        // values, so -1 becomes ten bytes.
        output.WriteRawTag(24);
        output.WriteInt32(EstimatedBattleValue1);
      }
      if (includeInBuild1_ != null) {
        // Nested messages use wire type 2: (4 << 3) | 2 = 34. WriteMessage prefixes the nested
        // message's own CalculateSize result as a length so the reader knows where it ends.
        output.WriteRawTag(34);
        output.WriteMessage(IncludeInBuild1);
      }
      if (encounterPlayStyle1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(EncounterPlayStyle1);
      }
      if (supportedContractType1_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(SupportedContractType1);
      }
      if (Version1 != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(Version1);
      }
      if (LastVersionApplied1 != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(LastVersionApplied1);
      }
      if (Path1.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(Path1);
      }
      if (responseGroup1_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(ResponseGroup1);
      }
      if (EncounterObjectGuid1.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(EncounterObjectGuid1);
      }
      if (encounterTags1_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(EncounterTags1);
      }
      if (encounterObjectGameLogicList1_ != null) {
        output.WriteRawTag(106);
        output.WriteMessage(EncounterObjectGameLogicList1);
      }
      if (position1_ != null) {
        output.WriteRawTag(114);
        output.WriteMessage(Position1);
      }
      if (localPosition1_ != null) {
        output.WriteRawTag(122);
        output.WriteMessage(LocalPosition1);
      }
      if (rotation1_ != null) {
        // Field 16 gives tag (16 << 3) | 2 = 130, which is too large for one varint byte. Its low
        // seven bits, 2, go out with the continuation bit set as 130, and the remaining 130 >> 7 =
        // 1 follows, giving bytes 130, 1.
        output.WriteRawTag(130, 1);
        output.WriteMessage(Rotation1);
      }
      if (EncounterObjectName1.Length != 0) {
        output.WriteRawTag(138, 1);
        output.WriteString(EncounterObjectName1);
      }
      if (startingFogOfWarVisibility1_ != null) {
        output.WriteRawTag(146, 1);
        output.WriteMessage(StartingFogOfWarVisibility1);
      }
      if (dialogueSoundBank1_ != null) {
        output.WriteRawTag(154, 1);
        output.WriteMessage(DialogueSoundBank1);
      }
      if (UseContract1 != false) {
        // Field 20 as a varint bool: 20 << 3 = 160, written as 160, 1. WriteBool then emits one
        // byte, so a true flag takes three bytes in all.
        output.WriteRawTag(160, 1);
        output.WriteBool(UseContract1);
      }
      if (ContractDefIndex1 != 0) {
        output.WriteRawTag(168, 1);
        output.WriteInt32(ContractDefIndex1);
      }
      if (ContractDefId1.Length != 0) {
        output.WriteRawTag(178, 1);
        output.WriteString(ContractDefId1);
      }
      if (IsValid1 != false) {
        output.WriteRawTag(184, 1);
        output.WriteBool(IsValid1);
      }
      if (ShowDetectionRangeForAllUnits1 != false) {
        output.WriteRawTag(192, 1);
        output.WriteBool(ShowDetectionRangeForAllUnits1);
      }
      if (AudioEventDefId1.Length != 0) {
        output.WriteRawTag(202, 1);
        output.WriteString(AudioEventDefId1);
      }
      if (NeedsToLoadPrefabData1 != false) {
        output.WriteRawTag(208, 1);
        output.WriteBool(NeedsToLoadPrefabData1);
      }
      if (plotOverrideEntryList1_ != null) {
        output.WriteRawTag(218, 1);
        output.WriteMessage(PlotOverrideEntryList1);
      }
      if (teamDefinitionList1_ != null) {
        output.WriteRawTag(226, 1);
        output.WriteMessage(TeamDefinitionList1);
      }
      if (AlertAllLancesOnSpawn1 != false) {
        output.WriteRawTag(232, 1);
        output.WriteBool(AlertAllLancesOnSpawn1);
      }
      if (MachineBytes1.Length != 0) {
        output.WriteRawTag(242, 1);
        // WriteBytes writes the length varint and then the raw bytes unchanged; no text encoding
        // is applied.
        output.WriteBytes(MachineBytes1);
      }
      if (messageMemory1_ != null) {
        output.WriteRawTag(250, 1);
        output.WriteMessage(MessageMemory1);
      }
      if (SubscribedToSignals1 != false) {
        // Field 32 has tag 32 << 3 = 256; its low seven bits are 0, so the first byte is 128 (only
        // the continuation bit) and the second is 256 >> 7 = 2.
        output.WriteRawTag(128, 2);
        output.WriteBool(SubscribedToSignals1);
      }
      if (SubscribedToMessages1 != false) {
        output.WriteRawTag(136, 2);
        output.WriteBool(SubscribedToMessages1);
      }
      if (allEncounterObjectGameLogics1_ != null) {
        output.WriteRawTag(146, 2);
        output.WriteMessage(AllEncounterObjectGameLogics1);
      }
      if (KilledOneEnemyUnit1 != false) {
        output.WriteRawTag(152, 2);
        output.WriteBool(KilledOneEnemyUnit1);
      }
      if (CompletedAnObjective1 != false) {
        output.WriteRawTag(160, 2);
        output.WriteBool(CompletedAnObjective1);
      }
      if (allDestructibleObjectGroups1_ != null) {
        output.WriteRawTag(170, 2);
        output.WriteMessage(AllDestructibleObjectGroups1);
      }
      if (allEncounterObjectGameLogicGuids1_ != null) {
        output.WriteRawTag(178, 2);
        output.WriteMessage(AllEncounterObjectGameLogicGuids1);
      }
      if (SavedMessageMemory1 != false) {
        output.WriteRawTag(184, 2);
        output.WriteBool(SavedMessageMemory1);
      }
      if (BuiltItemRegistry1 != false) {
        output.WriteRawTag(192, 2);
        output.WriteBool(BuiltItemRegistry1);
      }
      if (collapsedFlimsyX1_ != null) {
        output.WriteRawTag(202, 2);
        output.WriteMessage(CollapsedFlimsyX1);
      }
      if (collapsedFlimsyZ1_ != null) {
        output.WriteRawTag(210, 2);
        output.WriteMessage(CollapsedFlimsyZ1);
      }
      if (SupportedContractTypeID1.Length != 0) {
        // Field 43 string: (43 << 3) | 2 = 346. 346 & 127 = 90, plus the continuation bit gives
        // 218, and 346 >> 7 = 2, so the tag bytes are 218, 2.
        output.WriteRawTag(218, 2);
        output.WriteString(SupportedContractTypeID1);
      }
    }

    /// <summary>
    /// Returns the exact number of bytes WriteTo will produce, by applying the same presence tests
    /// and adding the tag length to each value's encoded length. It is recomputed on every call,
    /// with no caching.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Example: with only EncounterName1 = "abc" set, ComputeStringSize gives 1 length byte plus
      // 3 data bytes, and the tag adds 1, so the result is 5.
      int size = 0;
      if (EncounterName1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterName1);
      }
      if (EncounterDescription1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterDescription1);
      }
      if (EstimatedBattleValue1 != 0) {
        // ComputeInt32Size reports the varint length of the value, for example 1 byte for 5 and 10
        // bytes for any negative number such as -1, giving 11 with the tag.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(EstimatedBattleValue1);
      }
      if (includeInBuild1_ != null) {
        // ComputeMessageSize includes both the nested message's size and the varint that prefixes
        // it, mirroring WriteMessage.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IncludeInBuild1);
      }
      if (encounterPlayStyle1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(EncounterPlayStyle1);
      }
      if (supportedContractType1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SupportedContractType1);
      }
      if (Version1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Version1);
      }
      if (LastVersionApplied1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LastVersionApplied1);
      }
      if (Path1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Path1);
      }
      if (responseGroup1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ResponseGroup1);
      }
      if (EncounterObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectGuid1);
      }
      if (encounterTags1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(EncounterTags1);
      }
      if (encounterObjectGameLogicList1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(EncounterObjectGameLogicList1);
      }
      if (position1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Position1);
      }
      if (localPosition1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LocalPosition1);
      }
      if (rotation1_ != null) {
        // The 2 counts the two tag bytes needed by field numbers 16 and above, matching the pairs
        // passed to WriteRawTag in WriteTo.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Rotation1);
      }
      if (EncounterObjectName1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectName1);
      }
      if (startingFogOfWarVisibility1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(StartingFogOfWarVisibility1);
      }
      if (dialogueSoundBank1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DialogueSoundBank1);
      }
      if (UseContract1 != false) {
        // Two tag bytes plus one byte for the bool value; a bool never needs more than one varint
        // byte.
        size += 2 + 1;
      }
      if (ContractDefIndex1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(ContractDefIndex1);
      }
      if (ContractDefId1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ContractDefId1);
      }
      if (IsValid1 != false) {
        size += 2 + 1;
      }
      if (ShowDetectionRangeForAllUnits1 != false) {
        size += 2 + 1;
      }
      if (AudioEventDefId1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(AudioEventDefId1);
      }
      if (NeedsToLoadPrefabData1 != false) {
        size += 2 + 1;
      }
      if (plotOverrideEntryList1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(PlotOverrideEntryList1);
      }
      if (teamDefinitionList1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(TeamDefinitionList1);
      }
      if (AlertAllLancesOnSpawn1 != false) {
        size += 2 + 1;
      }
      if (MachineBytes1.Length != 0) {
        // ComputeBytesSize covers the length prefix and the raw bytes, so 3 bytes of data add 2 +
        // 1 + 3 = 6.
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
      if (allEncounterObjectGameLogics1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AllEncounterObjectGameLogics1);
      }
      if (KilledOneEnemyUnit1 != false) {
        size += 2 + 1;
      }
      if (CompletedAnObjective1 != false) {
        size += 2 + 1;
      }
      if (allDestructibleObjectGroups1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AllDestructibleObjectGroups1);
      }
      if (allEncounterObjectGameLogicGuids1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AllEncounterObjectGameLogicGuids1);
      }
      if (SavedMessageMemory1 != false) {
        size += 2 + 1;
      }
      if (BuiltItemRegistry1 != false) {
        size += 2 + 1;
      }
      if (collapsedFlimsyX1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CollapsedFlimsyX1);
      }
      if (collapsedFlimsyZ1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CollapsedFlimsyZ1);
      }
      if (SupportedContractTypeID1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(SupportedContractTypeID1);
      }
      return size;
    }

    /// <summary>
    /// Merges another in-memory message into this one in place. Non-default scalars, strings and
    /// bytes from the source overwrite this instance's values, and present nested messages are
    /// merged recursively, so values set only here are kept.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(EncounterLayerDataDataContract other) {
      // A null source is ignored rather than raising an error, leaving this instance unchanged.
      if (other == null) {
        return;
      }
      // Only non-empty source strings are copied, so merging cannot clear a field. Example: with
      // this.Path1 = "a", merging a source whose Path1 is "" keeps "a", while a source with "b"
      // replaces it.
      if (other.EncounterName1.Length != 0) {
        EncounterName1 = other.EncounterName1;
      }
      if (other.EncounterDescription1.Length != 0) {
        EncounterDescription1 = other.EncounterDescription1;
      }
      if (other.EstimatedBattleValue1 != 0) {
        EstimatedBattleValue1 = other.EstimatedBattleValue1;
      }
      // When the source has a nested message, an empty one is created here if needed and the
      // source is merged into it. The source's instance is never stored directly, so later changes
      // to the source do not leak into this message.
      if (other.includeInBuild1_ != null) {
        if (includeInBuild1_ == null) {
          includeInBuild1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        IncludeInBuild1.MergeFrom(other.IncludeInBuild1);
      }
      if (other.encounterPlayStyle1_ != null) {
        if (encounterPlayStyle1_ == null) {
          encounterPlayStyle1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        EncounterPlayStyle1.MergeFrom(other.EncounterPlayStyle1);
      }
      if (other.supportedContractType1_ != null) {
        if (supportedContractType1_ == null) {
          supportedContractType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        SupportedContractType1.MergeFrom(other.SupportedContractType1);
      }
      // Example: with this.Version1 = 3, a source with Version1 = 0 leaves 3 in place, and a
      // source with 7 sets it to 7.
      if (other.Version1 != 0) {
        Version1 = other.Version1;
      }
      if (other.LastVersionApplied1 != 0) {
        LastVersionApplied1 = other.LastVersionApplied1;
      }
      if (other.Path1.Length != 0) {
        Path1 = other.Path1;
      }
      if (other.responseGroup1_ != null) {
        if (responseGroup1_ == null) {
          responseGroup1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        ResponseGroup1.MergeFrom(other.ResponseGroup1);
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
      if (other.encounterObjectGameLogicList1_ != null) {
        if (encounterObjectGameLogicList1_ == null) {
          encounterObjectGameLogicList1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        EncounterObjectGameLogicList1.MergeFrom(other.EncounterObjectGameLogicList1);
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
      if (other.startingFogOfWarVisibility1_ != null) {
        if (startingFogOfWarVisibility1_ == null) {
          startingFogOfWarVisibility1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        StartingFogOfWarVisibility1.MergeFrom(other.StartingFogOfWarVisibility1);
      }
      if (other.dialogueSoundBank1_ != null) {
        if (dialogueSoundBank1_ == null) {
          dialogueSoundBank1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        DialogueSoundBank1.MergeFrom(other.DialogueSoundBank1);
      }
      // Bools follow the same rule: only a true source value is copied, so a true flag here
      // survives a merge with a false one.
      if (other.UseContract1 != false) {
        UseContract1 = other.UseContract1;
      }
      if (other.ContractDefIndex1 != 0) {
        ContractDefIndex1 = other.ContractDefIndex1;
      }
      if (other.ContractDefId1.Length != 0) {
        ContractDefId1 = other.ContractDefId1;
      }
      if (other.IsValid1 != false) {
        IsValid1 = other.IsValid1;
      }
      if (other.ShowDetectionRangeForAllUnits1 != false) {
        ShowDetectionRangeForAllUnits1 = other.ShowDetectionRangeForAllUnits1;
      }
      if (other.AudioEventDefId1.Length != 0) {
        AudioEventDefId1 = other.AudioEventDefId1;
      }
      if (other.NeedsToLoadPrefabData1 != false) {
        NeedsToLoadPrefabData1 = other.NeedsToLoadPrefabData1;
      }
      if (other.plotOverrideEntryList1_ != null) {
        if (plotOverrideEntryList1_ == null) {
          plotOverrideEntryList1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        PlotOverrideEntryList1.MergeFrom(other.PlotOverrideEntryList1);
      }
      if (other.teamDefinitionList1_ != null) {
        if (teamDefinitionList1_ == null) {
          teamDefinitionList1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        TeamDefinitionList1.MergeFrom(other.TeamDefinitionList1);
      }
      if (other.AlertAllLancesOnSpawn1 != false) {
        AlertAllLancesOnSpawn1 = other.AlertAllLancesOnSpawn1;
      }
      // Bytes are replaced as a whole by a non-empty source value; the two byte strings are not
      // concatenated.
      if (other.MachineBytes1.Length != 0) {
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
      if (other.allEncounterObjectGameLogics1_ != null) {
        if (allEncounterObjectGameLogics1_ == null) {
          allEncounterObjectGameLogics1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        AllEncounterObjectGameLogics1.MergeFrom(other.AllEncounterObjectGameLogics1);
      }
      if (other.KilledOneEnemyUnit1 != false) {
        KilledOneEnemyUnit1 = other.KilledOneEnemyUnit1;
      }
      if (other.CompletedAnObjective1 != false) {
        CompletedAnObjective1 = other.CompletedAnObjective1;
      }
      if (other.allDestructibleObjectGroups1_ != null) {
        if (allDestructibleObjectGroups1_ == null) {
          allDestructibleObjectGroups1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        AllDestructibleObjectGroups1.MergeFrom(other.AllDestructibleObjectGroups1);
      }
      if (other.allEncounterObjectGameLogicGuids1_ != null) {
        if (allEncounterObjectGameLogicGuids1_ == null) {
          allEncounterObjectGameLogicGuids1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        AllEncounterObjectGameLogicGuids1.MergeFrom(other.AllEncounterObjectGameLogicGuids1);
      }
      if (other.SavedMessageMemory1 != false) {
        SavedMessageMemory1 = other.SavedMessageMemory1;
      }
      if (other.BuiltItemRegistry1 != false) {
        BuiltItemRegistry1 = other.BuiltItemRegistry1;
      }
      if (other.collapsedFlimsyX1_ != null) {
        if (collapsedFlimsyX1_ == null) {
          collapsedFlimsyX1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        CollapsedFlimsyX1.MergeFrom(other.CollapsedFlimsyX1);
      }
      if (other.collapsedFlimsyZ1_ != null) {
        if (collapsedFlimsyZ1_ == null) {
          collapsedFlimsyZ1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        CollapsedFlimsyZ1.MergeFrom(other.CollapsedFlimsyZ1);
      }
      if (other.SupportedContractTypeID1.Length != 0) {
        SupportedContractTypeID1 = other.SupportedContractTypeID1;
      }
    }

    /// <summary>
    /// Reads the binary form of this message from the stream and merges it into the current values.
    /// Scalars and strings read later replace earlier ones, while nested messages accumulate. It is
    /// the counterpart of WriteTo and is what Parser calls on a fresh instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 when the input, or the current nested-message limit, is exhausted, which
      // ends the loop. Each non-zero tag is the whole varint, field number and wire type together.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed below, including a known field number arriving with a different
            // wire type, is skipped through SkipLastField. Such data is dropped rather than kept,
            // so writing this message back out will not contain it.
            input.SkipLastField();
            break;
          // 10 is field 1 with wire type 2, the same tag WriteTo emits for EncounterName1. The
          // string goes through the property setter, and ReadString returns "" for a zero-length
          // value, so the non-null rule holds.
          case 10: {
            EncounterName1 = input.ReadString();
            break;
          }
          case 18: {
            EncounterDescription1 = input.ReadString();
            break;
          }
          case 24: {
            // A value read here replaces any earlier value, so when field 3 appears twice in the
            // input the last occurrence wins.
            EstimatedBattleValue1 = input.ReadInt32();
            break;
          }
          case 34: {
            // A nested message is created only when its tag is seen. ReadMessage then reads the
            // length prefix and merges the bounded bytes into the existing instance, so a field
            // repeated in the input is merged into one instance rather than replaced.
            if (includeInBuild1_ == null) {
              includeInBuild1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(includeInBuild1_);
            break;
          }
          case 42: {
            if (encounterPlayStyle1_ == null) {
              encounterPlayStyle1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(encounterPlayStyle1_);
            break;
          }
          case 50: {
            if (supportedContractType1_ == null) {
              supportedContractType1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(supportedContractType1_);
            break;
          }
          case 56: {
            Version1 = input.ReadInt32();
            break;
          }
          case 64: {
            LastVersionApplied1 = input.ReadInt32();
            break;
          }
          case 74: {
            Path1 = input.ReadString();
            break;
          }
          case 82: {
            if (responseGroup1_ == null) {
              responseGroup1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(responseGroup1_);
            break;
          }
          case 90: {
            EncounterObjectGuid1 = input.ReadString();
            break;
          }
          case 98: {
            if (encounterTags1_ == null) {
              encounterTags1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(encounterTags1_);
            break;
          }
          case 106: {
            if (encounterObjectGameLogicList1_ == null) {
              encounterObjectGameLogicList1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(encounterObjectGameLogicList1_);
            break;
          }
          case 114: {
            if (position1_ == null) {
              position1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(position1_);
            break;
          }
          case 122: {
            if (localPosition1_ == null) {
              localPosition1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(localPosition1_);
            break;
          }
          // The switch compares the full decoded tag, so 130 here stands for the two bytes 130, 1
          // that WriteTo emits for field 16; the same applies to every case of 128 or more.
          case 130: {
            if (rotation1_ == null) {
              rotation1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(rotation1_);
            break;
          }
          case 138: {
            EncounterObjectName1 = input.ReadString();
            break;
          }
          case 146: {
            if (startingFogOfWarVisibility1_ == null) {
              startingFogOfWarVisibility1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(startingFogOfWarVisibility1_);
            break;
          }
          case 154: {
            if (dialogueSoundBank1_ == null) {
              dialogueSoundBank1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(dialogueSoundBank1_);
            break;
          }
          // 160 is (20 << 3) | 0, a varint bool; ReadBool treats any non-zero varint as true.
          case 160: {
            UseContract1 = input.ReadBool();
            break;
          }
          case 168: {
            ContractDefIndex1 = input.ReadInt32();
            break;
          }
          case 178: {
            ContractDefId1 = input.ReadString();
            break;
          }
          case 184: {
            IsValid1 = input.ReadBool();
            break;
          }
          case 192: {
            ShowDetectionRangeForAllUnits1 = input.ReadBool();
            break;
          }
          case 202: {
            AudioEventDefId1 = input.ReadString();
            break;
          }
          case 208: {
            NeedsToLoadPrefabData1 = input.ReadBool();
            break;
          }
          case 218: {
            if (plotOverrideEntryList1_ == null) {
              plotOverrideEntryList1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(plotOverrideEntryList1_);
            break;
          }
          case 226: {
            if (teamDefinitionList1_ == null) {
              teamDefinitionList1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(teamDefinitionList1_);
            break;
          }
          case 232: {
            AlertAllLancesOnSpawn1 = input.ReadBool();
            break;
          }
          case 242: {
            // ReadBytes returns a new ByteString holding the length-prefixed data, which replaces
            // MachineBytes1 entirely.
            MachineBytes1 = input.ReadBytes();
            break;
          }
          case 250: {
            if (messageMemory1_ == null) {
              messageMemory1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(messageMemory1_);
            break;
          }
          // 256 is (32 << 3) | 0, the value decoded from the bytes 128, 2 written for
          // SubscribedToSignals1.
          case 256: {
            SubscribedToSignals1 = input.ReadBool();
            break;
          }
          case 264: {
            SubscribedToMessages1 = input.ReadBool();
            break;
          }
          case 274: {
            if (allEncounterObjectGameLogics1_ == null) {
              allEncounterObjectGameLogics1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(allEncounterObjectGameLogics1_);
            break;
          }
          case 280: {
            KilledOneEnemyUnit1 = input.ReadBool();
            break;
          }
          case 288: {
            CompletedAnObjective1 = input.ReadBool();
            break;
          }
          case 298: {
            if (allDestructibleObjectGroups1_ == null) {
              allDestructibleObjectGroups1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(allDestructibleObjectGroups1_);
            break;
          }
          case 306: {
            if (allEncounterObjectGameLogicGuids1_ == null) {
              allEncounterObjectGameLogicGuids1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(allEncounterObjectGameLogicGuids1_);
            break;
          }
          case 312: {
            SavedMessageMemory1 = input.ReadBool();
            break;
          }
          case 320: {
            BuiltItemRegistry1 = input.ReadBool();
            break;
          }
          case 330: {
            if (collapsedFlimsyX1_ == null) {
              collapsedFlimsyX1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(collapsedFlimsyX1_);
            break;
          }
          case 338: {
            if (collapsedFlimsyZ1_ == null) {
              collapsedFlimsyZ1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(collapsedFlimsyZ1_);
            break;
          }
          // 346 is (43 << 3) | 2, decoded from the bytes 218, 2, and is the last field this reader
          // knows; higher field numbers fall to the default branch and are skipped.
          case 346: {
            SupportedContractTypeID1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

#endregion

}

#endregion Designer generated code
