/*
 * Stores the saved state of one escort-and-defend encounter layer as a Protocol Buffers message
 * and converts it to and from the protobuf binary wire format. Each of the 46 fields has a
 * field-number constant, a private backing field and a property. Numbers and bools default to zero
 * or false, strings and bytes default to empty, and message-typed fields (NestedClass, EnumMember,
 * FlattenedArray) default to null, which means absent. The copy constructor and Clone make deep
 * copies, and Equals and GetHashCode compare field by field. CalculateSize and WriteTo emit only
 * non-default fields in ascending field-number order, while the two MergeFrom overloads fold
 * another instance or an input stream into this one.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Reflection;

namespace BattleTech.DataObjects
{
	/// <summary>
	/// Implements the generic and non-generic IMessage interfaces so the protobuf runtime can
	/// parse, size, write and describe it. IEquatable provides value comparison and IDeepCloneable
	/// provides Clone. Instances are mutable and take no locks. If one instance is shared between
	/// threads while a setter or MergeFrom runs, other threads can see it half-updated.
	/// </summary>
	public sealed class EscortAndDefendLayerGameLogicDataContract : IMessage<EscortAndDefendLayerGameLogicDataContract>, IMessage, IEquatable<EscortAndDefendLayerGameLogicDataContract>, IDeepCloneable<EscortAndDefendLayerGameLogicDataContract>
	{
		/// <summary>
		/// One parser is shared by all callers. Its factory lambda creates an empty instance for
		/// every parse, and the runtime fills that instance from the bytes through
		/// MergeFrom(CodedInputStream), so parsing never alters an existing object.
		/// </summary>
		private static readonly MessageParser<EscortAndDefendLayerGameLogicDataContract> _parser = new MessageParser<EscortAndDefendLayerGameLogicDataContract>(() => new EscortAndDefendLayerGameLogicDataContract());

		/// <summary>
		/// DebuggerNonUserCode lets a debugger with Just My Code enabled step over these members
		/// instead of into them.
		/// </summary>
		[DebuggerNonUserCode]
		public static MessageParser<EscortAndDefendLayerGameLogicDataContract> Parser
		{
			get { return _parser; }
		}

		[DebuggerNonUserCode]
		public static MessageDescriptor Descriptor
		{
			// Looks up the schema by position 120 in the message list of
			// DataObjectsReflection.Descriptor. That position must match this message's place in
			// the file descriptor, otherwise JSON formatting, ToString and reflection would
			// describe a different message's fields.
			get { return DataObjectsReflection.Descriptor.MessageTypes[120]; }
		}

		[DebuggerNonUserCode]
		MessageDescriptor IMessage.Descriptor
		{
			// The explicit interface member forwards to the static descriptor, so code that holds
			// only an IMessage sees the same schema.
			get { return Descriptor; }
		}

		/// <summary>
		/// Leaves every field at its initializer: strings are "", MachineBytes1 is
		/// ByteString.Empty, numbers are 0, bools are false and all message fields are null.
		/// WriteTo emits nothing for this state and CalculateSize returns 0.
		/// </summary>
		[DebuggerNonUserCode]
		public EscortAndDefendLayerGameLogicDataContract()
		{
		}

		[DebuggerNonUserCode]
		public EscortAndDefendLayerGameLogicDataContract(EscortAndDefendLayerGameLogicDataContract other) : this()
		{
			// Message-field setters accept null without a check, so an absent EscortChunk1 in
			// other stays absent in the copy rather than becoming an empty message.
			EscortChunk1 = other.escortChunk1_ != null ? other.EscortChunk1.Clone() : null;
			DefendXUnitsChunk1 = other.defendXUnitsChunk1_ != null ? other.DefendXUnitsChunk1.Clone() : null;
			DestroyXUnitsChunk1 = other.destroyXUnitsChunk1_ != null ? other.DestroyXUnitsChunk1.Clone() : null;
			// Writes the backing field directly and skips the setter's CheckNotNull. This needs no
			// check because other's string fields start as "" and can only be set through the
			// null-checking setter or MergeFrom's ReadString.
			encounterName1_ = other.encounterName1_;
			encounterDescription1_ = other.encounterDescription1_;
			// Value copy. A 0 here will also be left out of WriteTo and CalculateSize, exactly as
			// in other.
			estimatedBattleValue1_ = other.estimatedBattleValue1_;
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
			// Both instances share the same ByteString. ByteString content cannot be changed, so
			// changing one instance's bytes means assigning a new ByteString, and the other
			// instance is not affected.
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

		[DebuggerNonUserCode]
		public EscortAndDefendLayerGameLogicDataContract Clone()
		{
			// Goes through the copy constructor, so the result is a separate object that is equal
			// to this one and shares no mutable sub-message with it.
			return new EscortAndDefendLayerGameLogicDataContract(this);
		}

		/// <summary>
		/// Each FieldNumber constant is the protobuf field number that WriteTo, CalculateSize and
		/// MergeFrom(CodedInputStream) build their tags from. Renumbering one without changing
		/// those tags would make stored bytes decode into the wrong field or be skipped.
		/// </summary>
		public const int EscortChunk1FieldNumber = 1;
		/// <summary>
		/// Null means the field is absent. WriteTo, CalculateSize and GetHashCode all test this
		/// backing field rather than the property before touching the sub-message.
		/// </summary>
		private NestedClass escortChunk1_;
		[DebuggerNonUserCode]
		public NestedClass EscortChunk1
		{
			get { return escortChunk1_; }
			set { escortChunk1_ = value; }
		}

		public const int DefendXUnitsChunk1FieldNumber = 2;
		private NestedClass defendXUnitsChunk1_;
		[DebuggerNonUserCode]
		public NestedClass DefendXUnitsChunk1
		{
			get { return defendXUnitsChunk1_; }
			set { defendXUnitsChunk1_ = value; }
		}

		public const int DestroyXUnitsChunk1FieldNumber = 3;
		private NestedClass destroyXUnitsChunk1_;
		[DebuggerNonUserCode]
		public NestedClass DestroyXUnitsChunk1
		{
			get { return destroyXUnitsChunk1_; }
			set { destroyXUnitsChunk1_ = value; }
		}

		public const int EncounterName1FieldNumber = 4;
		/// <summary>
		/// The empty string is both the default and the value that is never written. After a write
		/// and parse, an empty name and a name that was never set look the same.
		/// </summary>
		private string encounterName1_ = "";
		[DebuggerNonUserCode]
		public string EncounterName1
		{
			get { return encounterName1_; }
			// ProtoPreconditions.CheckNotNull throws ArgumentNullException for null and otherwise
			// returns the value. Because of this, code elsewhere can call EncounterName1.Length
			// without a null test.
			set { encounterName1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
		}

		public const int EncounterDescription1FieldNumber = 5;
		private string encounterDescription1_ = "";
		[DebuggerNonUserCode]
		public string EncounterDescription1
		{
			get { return encounterDescription1_; }
			set { encounterDescription1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
		}

		public const int EstimatedBattleValue1FieldNumber = 6;
		/// <summary>
		/// Zero is the default and is not serialized. Reading it back gives 0 whether it was set to
		/// 0 or never set.
		/// </summary>
		private int estimatedBattleValue1_;
		[DebuggerNonUserCode]
		public int EstimatedBattleValue1
		{
			get { return estimatedBattleValue1_; }
			set { estimatedBattleValue1_ = value; }
		}

		public const int IncludeInBuild1FieldNumber = 7;
		/// <summary>
		/// EnumMember is used here as a message class, not a C# enum: it is created with new,
		/// merged with MergeFrom and written with WriteMessage. It is therefore nullable and is
		/// compared and hashed as a sub-message.
		/// </summary>
		private EnumMember includeInBuild1_;
		[DebuggerNonUserCode]
		public EnumMember IncludeInBuild1
		{
			get { return includeInBuild1_; }
			set { includeInBuild1_ = value; }
		}

		public const int EncounterPlayStyle1FieldNumber = 8;
		private EnumMember encounterPlayStyle1_;
		[DebuggerNonUserCode]
		public EnumMember EncounterPlayStyle1
		{
			get { return encounterPlayStyle1_; }
			set { encounterPlayStyle1_ = value; }
		}

		public const int SupportedContractType1FieldNumber = 9;
		private EnumMember supportedContractType1_;
		[DebuggerNonUserCode]
		public EnumMember SupportedContractType1
		{
			get { return supportedContractType1_; }
			set { supportedContractType1_ = value; }
		}

		public const int Version1FieldNumber = 10;
		/// <summary>
		/// MergeFrom copies other's Version1 only when it is nonzero. For example, merging an
		/// instance with Version1 0 into one with Version1 3 leaves 3 in place.
		/// </summary>
		private int version1_;
		[DebuggerNonUserCode]
		public int Version1
		{
			get { return version1_; }
			set { version1_ = value; }
		}

		public const int LastVersionApplied1FieldNumber = 11;
		private int lastVersionApplied1_;
		[DebuggerNonUserCode]
		public int LastVersionApplied1
		{
			get { return lastVersionApplied1_; }
			set { lastVersionApplied1_ = value; }
		}

		public const int Path1FieldNumber = 12;
		private string path1_ = "";
		[DebuggerNonUserCode]
		public string Path1
		{
			get { return path1_; }
			set { path1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
		}

		public const int ResponseGroup1FieldNumber = 13;
		private NestedClass responseGroup1_;
		[DebuggerNonUserCode]
		public NestedClass ResponseGroup1
		{
			get { return responseGroup1_; }
			set { responseGroup1_ = value; }
		}

		public const int EncounterObjectGuid1FieldNumber = 14;
		private string encounterObjectGuid1_ = "";
		[DebuggerNonUserCode]
		public string EncounterObjectGuid1
		{
			get { return encounterObjectGuid1_; }
			set { encounterObjectGuid1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
		}

		public const int EncounterTags1FieldNumber = 15;
		private NestedClass encounterTags1_;
		[DebuggerNonUserCode]
		public NestedClass EncounterTags1
		{
			get { return encounterTags1_; }
			set { encounterTags1_ = value; }
		}

		public const int EncounterObjectGameLogicList1FieldNumber = 16;
		/// <summary>
		/// FlattenedArray is handled like the other sub-messages. It is null when absent, cloned on
		/// copy, merged recursively, and written with a two-byte tag because its field number is
		/// above 15.
		/// </summary>
		private FlattenedArray encounterObjectGameLogicList1_;
		[DebuggerNonUserCode]
		public FlattenedArray EncounterObjectGameLogicList1
		{
			get { return encounterObjectGameLogicList1_; }
			set { encounterObjectGameLogicList1_ = value; }
		}

		public const int Position1FieldNumber = 17;
		private NestedClass position1_;
		[DebuggerNonUserCode]
		public NestedClass Position1
		{
			get { return position1_; }
			set { position1_ = value; }
		}

		public const int LocalPosition1FieldNumber = 18;
		private NestedClass localPosition1_;
		[DebuggerNonUserCode]
		public NestedClass LocalPosition1
		{
			get { return localPosition1_; }
			set { localPosition1_ = value; }
		}

		public const int Rotation1FieldNumber = 19;
		private NestedClass rotation1_;
		[DebuggerNonUserCode]
		public NestedClass Rotation1
		{
			get { return rotation1_; }
			set { rotation1_ = value; }
		}

		public const int EncounterObjectName1FieldNumber = 20;
		private string encounterObjectName1_ = "";
		[DebuggerNonUserCode]
		public string EncounterObjectName1
		{
			get { return encounterObjectName1_; }
			set { encounterObjectName1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
		}

		public const int StartingFogOfWarVisibility1FieldNumber = 21;
		private EnumMember startingFogOfWarVisibility1_;
		[DebuggerNonUserCode]
		public EnumMember StartingFogOfWarVisibility1
		{
			get { return startingFogOfWarVisibility1_; }
			set { startingFogOfWarVisibility1_ = value; }
		}

		public const int DialogueSoundBank1FieldNumber = 22;
		private EnumMember dialogueSoundBank1_;
		/// <summary>
		/// Despite the Obsolete attribute, this field is still copied, compared, hashed, sized,
		/// written and read like every other field, so its data survives a round trip.
		/// </summary>
		[Obsolete]
		[DebuggerNonUserCode]
		public EnumMember DialogueSoundBank1
		{
			get { return dialogueSoundBank1_; }
			set { dialogueSoundBank1_ = value; }
		}

		public const int UseContract1FieldNumber = 23;
		/// <summary>
		/// False is the default and is not serialized. Only true values reach the wire.
		/// </summary>
		private bool useContract1_;
		[DebuggerNonUserCode]
		public bool UseContract1
		{
			get { return useContract1_; }
			set { useContract1_ = value; }
		}

		public const int ContractDefIndex1FieldNumber = 24;
		private int contractDefIndex1_;
		[DebuggerNonUserCode]
		public int ContractDefIndex1
		{
			get { return contractDefIndex1_; }
			set { contractDefIndex1_ = value; }
		}

		public const int ContractDefId1FieldNumber = 25;
		private string contractDefId1_ = "";
		[DebuggerNonUserCode]
		public string ContractDefId1
		{
			get { return contractDefId1_; }
			set { contractDefId1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
		}

		public const int IsValid1FieldNumber = 26;
		private bool isValid1_;
		[DebuggerNonUserCode]
		public bool IsValid1
		{
			get { return isValid1_; }
			set { isValid1_ = value; }
		}

		public const int ShowDetectionRangeForAllUnits1FieldNumber = 27;
		private bool showDetectionRangeForAllUnits1_;
		[DebuggerNonUserCode]
		public bool ShowDetectionRangeForAllUnits1
		{
			get { return showDetectionRangeForAllUnits1_; }
			set { showDetectionRangeForAllUnits1_ = value; }
		}

		public const int AudioEventDefId1FieldNumber = 28;
		private string audioEventDefId1_ = "";
		[DebuggerNonUserCode]
		public string AudioEventDefId1
		{
			get { return audioEventDefId1_; }
			set { audioEventDefId1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
		}

		public const int NeedsToLoadPrefabData1FieldNumber = 29;
		private bool needsToLoadPrefabData1_;
		[DebuggerNonUserCode]
		public bool NeedsToLoadPrefabData1
		{
			get { return needsToLoadPrefabData1_; }
			set { needsToLoadPrefabData1_ = value; }
		}

		public const int PlotOverrideEntryList1FieldNumber = 30;
		private FlattenedArray plotOverrideEntryList1_;
		[DebuggerNonUserCode]
		public FlattenedArray PlotOverrideEntryList1
		{
			get { return plotOverrideEntryList1_; }
			set { plotOverrideEntryList1_ = value; }
		}

		public const int TeamDefinitionList1FieldNumber = 31;
		private FlattenedArray teamDefinitionList1_;
		[Obsolete]
		[DebuggerNonUserCode]
		public FlattenedArray TeamDefinitionList1
		{
			get { return teamDefinitionList1_; }
			set { teamDefinitionList1_ = value; }
		}

		public const int AlertAllLancesOnSpawn1FieldNumber = 32;
		private bool alertAllLancesOnSpawn1_;
		[DebuggerNonUserCode]
		public bool AlertAllLancesOnSpawn1
		{
			get { return alertAllLancesOnSpawn1_; }
			set { alertAllLancesOnSpawn1_ = value; }
		}

		public const int MachineBytes1FieldNumber = 33;
		/// <summary>
		/// Starts as ByteString.Empty, and the setter rejects null. MachineBytes1.Length is
		/// therefore always valid in the size, write and hash code.
		/// </summary>
		private ByteString machineBytes1_ = ByteString.Empty;
		[DebuggerNonUserCode]
		public ByteString MachineBytes1
		{
			get { return machineBytes1_; }
			set { machineBytes1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
		}

		public const int MessageMemory1FieldNumber = 34;
		private NestedClass messageMemory1_;
		[DebuggerNonUserCode]
		public NestedClass MessageMemory1
		{
			get { return messageMemory1_; }
			set { messageMemory1_ = value; }
		}

		public const int SubscribedToSignals1FieldNumber = 35;
		private bool subscribedToSignals1_;
		[DebuggerNonUserCode]
		public bool SubscribedToSignals1
		{
			get { return subscribedToSignals1_; }
			set { subscribedToSignals1_ = value; }
		}

		public const int SubscribedToMessages1FieldNumber = 36;
		private bool subscribedToMessages1_;
		[DebuggerNonUserCode]
		public bool SubscribedToMessages1
		{
			get { return subscribedToMessages1_; }
			set { subscribedToMessages1_ = value; }
		}

		public const int AllEncounterObjectGameLogics1FieldNumber = 37;
		private FlattenedArray allEncounterObjectGameLogics1_;
		[DebuggerNonUserCode]
		public FlattenedArray AllEncounterObjectGameLogics1
		{
			get { return allEncounterObjectGameLogics1_; }
			set { allEncounterObjectGameLogics1_ = value; }
		}

		public const int KilledOneEnemyUnit1FieldNumber = 38;
		private bool killedOneEnemyUnit1_;
		[DebuggerNonUserCode]
		public bool KilledOneEnemyUnit1
		{
			get { return killedOneEnemyUnit1_; }
			set { killedOneEnemyUnit1_ = value; }
		}

		public const int CompletedAnObjective1FieldNumber = 39;
		private bool completedAnObjective1_;
		[DebuggerNonUserCode]
		public bool CompletedAnObjective1
		{
			get { return completedAnObjective1_; }
			set { completedAnObjective1_ = value; }
		}

		public const int AllDestructibleObjectGroups1FieldNumber = 40;
		private FlattenedArray allDestructibleObjectGroups1_;
		[DebuggerNonUserCode]
		public FlattenedArray AllDestructibleObjectGroups1
		{
			get { return allDestructibleObjectGroups1_; }
			set { allDestructibleObjectGroups1_ = value; }
		}

		public const int AllEncounterObjectGameLogicGuids1FieldNumber = 41;
		private FlattenedArray allEncounterObjectGameLogicGuids1_;
		[DebuggerNonUserCode]
		public FlattenedArray AllEncounterObjectGameLogicGuids1
		{
			get { return allEncounterObjectGameLogicGuids1_; }
			set { allEncounterObjectGameLogicGuids1_ = value; }
		}

		public const int SavedMessageMemory1FieldNumber = 42;
		private bool savedMessageMemory1_;
		[DebuggerNonUserCode]
		public bool SavedMessageMemory1
		{
			get { return savedMessageMemory1_; }
			set { savedMessageMemory1_ = value; }
		}

		public const int BuiltItemRegistry1FieldNumber = 43;
		private bool builtItemRegistry1_;
		[DebuggerNonUserCode]
		public bool BuiltItemRegistry1
		{
			get { return builtItemRegistry1_; }
			set { builtItemRegistry1_ = value; }
		}

		public const int CollapsedFlimsyX1FieldNumber = 44;
		private FlattenedArray collapsedFlimsyX1_;
		[DebuggerNonUserCode]
		public FlattenedArray CollapsedFlimsyX1
		{
			get { return collapsedFlimsyX1_; }
			set { collapsedFlimsyX1_ = value; }
		}

		public const int CollapsedFlimsyZ1FieldNumber = 45;
		private FlattenedArray collapsedFlimsyZ1_;
		[DebuggerNonUserCode]
		public FlattenedArray CollapsedFlimsyZ1
		{
			get { return collapsedFlimsyZ1_; }
			set { collapsedFlimsyZ1_ = value; }
		}

		public const int SupportedContractTypeID1FieldNumber = 46;
		private string supportedContractTypeID1_ = "";
		[DebuggerNonUserCode]
		public string SupportedContractTypeID1
		{
			get { return supportedContractTypeID1_; }
			set { supportedContractTypeID1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
		}

		[DebuggerNonUserCode]
		public override bool Equals(object other)
		{
			// The as cast yields null for a non-matching type, and the typed overload turns null
			// into false.
			return Equals(other as EscortAndDefendLayerGameLogicDataContract);
		}

		[DebuggerNonUserCode]
		public bool Equals(EscortAndDefendLayerGameLogicDataContract other)
		{
			// A null argument is never equal to this instance. When both references point to the
			// same object, the answer is true without comparing any fields.
			if (ReferenceEquals(other, null)) return false;
			if (ReferenceEquals(other, this)) return true;
			// object.Equals treats two nulls as equal and a null versus a non-null as unequal, and
			// otherwise calls the sub-message's own Equals. An absent chunk therefore differs from
			// an empty but present chunk.
			if (!object.Equals(EscortChunk1, other.EscortChunk1)) return false;
			if (!object.Equals(DefendXUnitsChunk1, other.DefendXUnitsChunk1)) return false;
			if (!object.Equals(DestroyXUnitsChunk1, other.DestroyXUnitsChunk1)) return false;
			// String inequality in C# compares characters ordinally, so names that differ only in
			// letter case make the instances unequal.
			if (EncounterName1 != other.EncounterName1) return false;
			if (EncounterDescription1 != other.EncounterDescription1) return false;
			if (EstimatedBattleValue1 != other.EstimatedBattleValue1) return false;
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
			// The obsolete field still takes part in equality, so two instances that differ only
			// in DialogueSoundBank1 are not equal.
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
			// ByteString overloads the equality operators to compare byte contents, so two
			// separate ByteString objects holding the same bytes count as equal.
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

		[DebuggerNonUserCode]
		public override int GetHashCode()
		{
			// Starts at 1 and XORs in the hash of each non-default field. Skipping default fields
			// keeps the hash consistent with Equals, because a default value and an unset value
			// are the same value. Because XOR lets equal contributions cancel, different messages
			// can collide. For example, true hashes to 1, so UseContract1 alone gives 1^1 = 0, and
			// adding IsValid1 gives back 1, the same hash as an empty message. Equals still tells
			// these apart.
			int hash = 1;
			if (escortChunk1_ != null) hash ^= EscortChunk1.GetHashCode();
			if (defendXUnitsChunk1_ != null) hash ^= DefendXUnitsChunk1.GetHashCode();
			if (destroyXUnitsChunk1_ != null) hash ^= DestroyXUnitsChunk1.GetHashCode();
			// Strings contribute only when non-empty, matching the rule that an empty string is
			// the default.
			if (EncounterName1.Length != 0) hash ^= EncounterName1.GetHashCode();
			if (EncounterDescription1.Length != 0) hash ^= EncounterDescription1.GetHashCode();
			if (EstimatedBattleValue1 != 0) hash ^= EstimatedBattleValue1.GetHashCode();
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
			// A bool contributes only when true. A false bool would add false.GetHashCode(), which
			// is 0, so the result is the same either way.
			if (UseContract1) hash ^= UseContract1.GetHashCode();
			if (ContractDefIndex1 != 0) hash ^= ContractDefIndex1.GetHashCode();
			if (ContractDefId1.Length != 0) hash ^= ContractDefId1.GetHashCode();
			if (IsValid1) hash ^= IsValid1.GetHashCode();
			if (ShowDetectionRangeForAllUnits1) hash ^= ShowDetectionRangeForAllUnits1.GetHashCode();
			if (AudioEventDefId1.Length != 0) hash ^= AudioEventDefId1.GetHashCode();
			if (NeedsToLoadPrefabData1) hash ^= NeedsToLoadPrefabData1.GetHashCode();
			if (plotOverrideEntryList1_ != null) hash ^= PlotOverrideEntryList1.GetHashCode();
			if (teamDefinitionList1_ != null) hash ^= TeamDefinitionList1.GetHashCode();
			if (AlertAllLancesOnSpawn1) hash ^= AlertAllLancesOnSpawn1.GetHashCode();
			// ByteString hashes its contents, so equal bytes in different objects give the same
			// contribution.
			if (MachineBytes1.Length != 0) hash ^= MachineBytes1.GetHashCode();
			if (messageMemory1_ != null) hash ^= MessageMemory1.GetHashCode();
			if (SubscribedToSignals1) hash ^= SubscribedToSignals1.GetHashCode();
			if (SubscribedToMessages1) hash ^= SubscribedToMessages1.GetHashCode();
			if (allEncounterObjectGameLogics1_ != null) hash ^= AllEncounterObjectGameLogics1.GetHashCode();
			if (KilledOneEnemyUnit1) hash ^= KilledOneEnemyUnit1.GetHashCode();
			if (CompletedAnObjective1) hash ^= CompletedAnObjective1.GetHashCode();
			if (allDestructibleObjectGroups1_ != null) hash ^= AllDestructibleObjectGroups1.GetHashCode();
			if (allEncounterObjectGameLogicGuids1_ != null) hash ^= AllEncounterObjectGameLogicGuids1.GetHashCode();
			if (SavedMessageMemory1) hash ^= SavedMessageMemory1.GetHashCode();
			if (BuiltItemRegistry1) hash ^= BuiltItemRegistry1.GetHashCode();
			if (collapsedFlimsyX1_ != null) hash ^= CollapsedFlimsyX1.GetHashCode();
			if (collapsedFlimsyZ1_ != null) hash ^= CollapsedFlimsyZ1.GetHashCode();
			if (SupportedContractTypeID1.Length != 0) hash ^= SupportedContractTypeID1.GetHashCode();
			return hash;
		}

		[DebuggerNonUserCode]
		public override string ToString()
		{
			// Produces JSON text through the Descriptor, suitable for logs and debugging. The
			// output format is not meant to be parsed back.
			return JsonFormatter.ToDiagnosticString(this);
		}

		[DebuggerNonUserCode]
		public void WriteTo(CodedOutputStream output)
		{
			if (escortChunk1_ != null)
			{
				// Tag 10 is field 1 times 8 plus wire type 2 (length-delimited), which is 1*8+2 =
				// 10 and fits in one byte.
				output.WriteRawTag(10);
				// WriteMessage writes the sub-message's byte length as a varint and then its
				// encoded fields, so a reader can skip or bound the sub-message.
				output.WriteMessage(EscortChunk1);
			}
			if (defendXUnitsChunk1_ != null)
			{
				output.WriteRawTag(18);
				output.WriteMessage(DefendXUnitsChunk1);
			}
			if (destroyXUnitsChunk1_ != null)
			{
				output.WriteRawTag(26);
				output.WriteMessage(DestroyXUnitsChunk1);
			}
			if (EncounterName1.Length != 0)
			{
				output.WriteRawTag(34);
				output.WriteString(EncounterName1);
			}
			if (EncounterDescription1.Length != 0)
			{
				output.WriteRawTag(42);
				output.WriteString(EncounterDescription1);
			}
			if (EstimatedBattleValue1 != 0)
			{
				// Tag 48 is field 6 with wire type 0, which is 6*8+0 = 48. The int is written as a
				// varint, and a negative value is sign-extended to ten bytes.
				output.WriteRawTag(48);
				output.WriteInt32(EstimatedBattleValue1);
			}
			if (includeInBuild1_ != null)
			{
				output.WriteRawTag(58);
				output.WriteMessage(IncludeInBuild1);
			}
			if (encounterPlayStyle1_ != null)
			{
				output.WriteRawTag(66);
				output.WriteMessage(EncounterPlayStyle1);
			}
			if (supportedContractType1_ != null)
			{
				output.WriteRawTag(74);
				output.WriteMessage(SupportedContractType1);
			}
			if (Version1 != 0)
			{
				output.WriteRawTag(80);
				output.WriteInt32(Version1);
			}
			if (LastVersionApplied1 != 0)
			{
				output.WriteRawTag(88);
				output.WriteInt32(LastVersionApplied1);
			}
			if (Path1.Length != 0)
			{
				output.WriteRawTag(98);
				output.WriteString(Path1);
			}
			if (responseGroup1_ != null)
			{
				output.WriteRawTag(106);
				output.WriteMessage(ResponseGroup1);
			}
			if (EncounterObjectGuid1.Length != 0)
			{
				output.WriteRawTag(114);
				output.WriteString(EncounterObjectGuid1);
			}
			if (encounterTags1_ != null)
			{
				output.WriteRawTag(122);
				output.WriteMessage(EncounterTags1);
			}
			if (encounterObjectGameLogicList1_ != null)
			{
				// Field 16 as length-delimited gives 16*8+2 = 130, which needs two varint bytes.
				// The low seven bits, 2, with the continuation bit 128 give 130, and the remaining
				// 130>>7 = 1 gives the second byte, hence the pair 130, 1.
				output.WriteRawTag(130, 1);
				output.WriteMessage(EncounterObjectGameLogicList1);
			}
			if (position1_ != null)
			{
				output.WriteRawTag(138, 1);
				output.WriteMessage(Position1);
			}
			if (localPosition1_ != null)
			{
				output.WriteRawTag(146, 1);
				output.WriteMessage(LocalPosition1);
			}
			if (rotation1_ != null)
			{
				output.WriteRawTag(154, 1);
				output.WriteMessage(Rotation1);
			}
			if (EncounterObjectName1.Length != 0)
			{
				output.WriteRawTag(162, 1);
				output.WriteString(EncounterObjectName1);
			}
			if (startingFogOfWarVisibility1_ != null)
			{
				output.WriteRawTag(170, 1);
				output.WriteMessage(StartingFogOfWarVisibility1);
			}
			if (dialogueSoundBank1_ != null)
			{
				output.WriteRawTag(178, 1);
				output.WriteMessage(DialogueSoundBank1);
			}
			if (UseContract1)
			{
				output.WriteRawTag(184, 1);
				// WriteBool writes one varint byte of 1. This branch is reached only when the
				// value is true.
				output.WriteBool(UseContract1);
			}
			if (ContractDefIndex1 != 0)
			{
				output.WriteRawTag(192, 1);
				output.WriteInt32(ContractDefIndex1);
			}
			if (ContractDefId1.Length != 0)
			{
				output.WriteRawTag(202, 1);
				output.WriteString(ContractDefId1);
			}
			if (IsValid1)
			{
				output.WriteRawTag(208, 1);
				output.WriteBool(IsValid1);
			}
			if (ShowDetectionRangeForAllUnits1)
			{
				output.WriteRawTag(216, 1);
				output.WriteBool(ShowDetectionRangeForAllUnits1);
			}
			if (AudioEventDefId1.Length != 0)
			{
				output.WriteRawTag(226, 1);
				output.WriteString(AudioEventDefId1);
			}
			if (NeedsToLoadPrefabData1)
			{
				output.WriteRawTag(232, 1);
				output.WriteBool(NeedsToLoadPrefabData1);
			}
			if (plotOverrideEntryList1_ != null)
			{
				output.WriteRawTag(242, 1);
				output.WriteMessage(PlotOverrideEntryList1);
			}
			if (teamDefinitionList1_ != null)
			{
				output.WriteRawTag(250, 1);
				output.WriteMessage(TeamDefinitionList1);
			}
			if (AlertAllLancesOnSpawn1)
			{
				// Field 32 with wire type 0 gives 32*8 = 256. The low seven bits are 0, so the
				// first byte is 0+128 = 128, and 256>>7 = 2 is the second byte.
				output.WriteRawTag(128, 2);
				output.WriteBool(AlertAllLancesOnSpawn1);
			}
			if (MachineBytes1.Length != 0)
			{
				output.WriteRawTag(138, 2);
				// WriteBytes writes the length prefix and then the raw bytes, which use wire type
				// 2 like strings and sub-messages.
				output.WriteBytes(MachineBytes1);
			}
			if (messageMemory1_ != null)
			{
				output.WriteRawTag(146, 2);
				output.WriteMessage(MessageMemory1);
			}
			if (SubscribedToSignals1)
			{
				output.WriteRawTag(152, 2);
				output.WriteBool(SubscribedToSignals1);
			}
			if (SubscribedToMessages1)
			{
				output.WriteRawTag(160, 2);
				output.WriteBool(SubscribedToMessages1);
			}
			if (allEncounterObjectGameLogics1_ != null)
			{
				output.WriteRawTag(170, 2);
				output.WriteMessage(AllEncounterObjectGameLogics1);
			}
			if (KilledOneEnemyUnit1)
			{
				output.WriteRawTag(176, 2);
				output.WriteBool(KilledOneEnemyUnit1);
			}
			if (CompletedAnObjective1)
			{
				output.WriteRawTag(184, 2);
				output.WriteBool(CompletedAnObjective1);
			}
			if (allDestructibleObjectGroups1_ != null)
			{
				output.WriteRawTag(194, 2);
				output.WriteMessage(AllDestructibleObjectGroups1);
			}
			if (allEncounterObjectGameLogicGuids1_ != null)
			{
				output.WriteRawTag(202, 2);
				output.WriteMessage(AllEncounterObjectGameLogicGuids1);
			}
			if (SavedMessageMemory1)
			{
				output.WriteRawTag(208, 2);
				output.WriteBool(SavedMessageMemory1);
			}
			if (BuiltItemRegistry1)
			{
				output.WriteRawTag(216, 2);
				output.WriteBool(BuiltItemRegistry1);
			}
			if (collapsedFlimsyX1_ != null)
			{
				output.WriteRawTag(226, 2);
				output.WriteMessage(CollapsedFlimsyX1);
			}
			if (collapsedFlimsyZ1_ != null)
			{
				output.WriteRawTag(234, 2);
				output.WriteMessage(CollapsedFlimsyZ1);
			}
			if (SupportedContractTypeID1.Length != 0)
			{
				output.WriteRawTag(242, 2);
				// Tag 370 is field 46 with wire type 2, which is 46*8+2 = 370 and encodes as 242,
				// 2. This is the highest tag this class writes.
				output.WriteString(SupportedContractTypeID1);
			}
		}

		[DebuggerNonUserCode]
		public int CalculateSize()
		{
			// Returns the exact byte count WriteTo will produce by applying the same conditions in
			// the same order. Tags for fields 1 to 15 are below 128 and take one byte, while
			// fields 16 to 46 produce tags from 130 to 370 and take two bytes, which is why the
			// constant changes from 1 to 2 partway down.
			int size = 0;
			// ComputeMessageSize includes the sub-message's length prefix. For example, a 5-byte
			// chunk costs 1 length byte plus 5 bytes, and the tag makes the total 7.
			if (escortChunk1_ != null) size += 1 + CodedOutputStream.ComputeMessageSize(EscortChunk1);
			if (defendXUnitsChunk1_ != null) size += 1 + CodedOutputStream.ComputeMessageSize(DefendXUnitsChunk1);
			if (destroyXUnitsChunk1_ != null) size += 1 + CodedOutputStream.ComputeMessageSize(DestroyXUnitsChunk1);
			if (EncounterName1.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(EncounterName1);
			if (EncounterDescription1.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(EncounterDescription1);
			// ComputeInt32Size gives the varint length of the value. For example, 300 takes 2
			// bytes, making the field 3 bytes in all, while any negative value takes 10 bytes,
			// making it 11.
			if (EstimatedBattleValue1 != 0) size += 1 + CodedOutputStream.ComputeInt32Size(EstimatedBattleValue1);
			if (includeInBuild1_ != null) size += 1 + CodedOutputStream.ComputeMessageSize(IncludeInBuild1);
			if (encounterPlayStyle1_ != null) size += 1 + CodedOutputStream.ComputeMessageSize(EncounterPlayStyle1);
			if (supportedContractType1_ != null) size += 1 + CodedOutputStream.ComputeMessageSize(SupportedContractType1);
			if (Version1 != 0) size += 1 + CodedOutputStream.ComputeInt32Size(Version1);
			if (LastVersionApplied1 != 0) size += 1 + CodedOutputStream.ComputeInt32Size(LastVersionApplied1);
			if (Path1.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(Path1);
			if (responseGroup1_ != null) size += 1 + CodedOutputStream.ComputeMessageSize(ResponseGroup1);
			if (EncounterObjectGuid1.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(EncounterObjectGuid1);
			if (encounterTags1_ != null) size += 1 + CodedOutputStream.ComputeMessageSize(EncounterTags1);
			// First two-byte tag: field 16's tag of 130 no longer fits in seven bits.
			if (encounterObjectGameLogicList1_ != null) size += 2 + CodedOutputStream.ComputeMessageSize(EncounterObjectGameLogicList1);
			if (position1_ != null) size += 2 + CodedOutputStream.ComputeMessageSize(Position1);
			if (localPosition1_ != null) size += 2 + CodedOutputStream.ComputeMessageSize(LocalPosition1);
			if (rotation1_ != null) size += 2 + CodedOutputStream.ComputeMessageSize(Rotation1);
			if (EncounterObjectName1.Length != 0) size += 2 + CodedOutputStream.ComputeStringSize(EncounterObjectName1);
			if (startingFogOfWarVisibility1_ != null) size += 2 + CodedOutputStream.ComputeMessageSize(StartingFogOfWarVisibility1);
			if (dialogueSoundBank1_ != null) size += 2 + CodedOutputStream.ComputeMessageSize(DialogueSoundBank1);
			// Two tag bytes plus one value byte, because a true bool always encodes as the single
			// varint byte 1.
			if (UseContract1) size += 2 + 1;
			if (ContractDefIndex1 != 0) size += 2 + CodedOutputStream.ComputeInt32Size(ContractDefIndex1);
			if (ContractDefId1.Length != 0) size += 2 + CodedOutputStream.ComputeStringSize(ContractDefId1);
			if (IsValid1) size += 2 + 1;
			if (ShowDetectionRangeForAllUnits1) size += 2 + 1;
			if (AudioEventDefId1.Length != 0) size += 2 + CodedOutputStream.ComputeStringSize(AudioEventDefId1);
			if (NeedsToLoadPrefabData1) size += 2 + 1;
			if (plotOverrideEntryList1_ != null) size += 2 + CodedOutputStream.ComputeMessageSize(PlotOverrideEntryList1);
			if (teamDefinitionList1_ != null) size += 2 + CodedOutputStream.ComputeMessageSize(TeamDefinitionList1);
			if (AlertAllLancesOnSpawn1) size += 2 + 1;
			// ComputeBytesSize counts the length prefix plus the content. For example, 200 bytes
			// of data need a 2-byte prefix, so the field costs 2+2+200 = 204.
			if (MachineBytes1.Length != 0) size += 2 + CodedOutputStream.ComputeBytesSize(MachineBytes1);
			if (messageMemory1_ != null) size += 2 + CodedOutputStream.ComputeMessageSize(MessageMemory1);
			if (SubscribedToSignals1) size += 2 + 1;
			if (SubscribedToMessages1) size += 2 + 1;
			if (allEncounterObjectGameLogics1_ != null) size += 2 + CodedOutputStream.ComputeMessageSize(AllEncounterObjectGameLogics1);
			if (KilledOneEnemyUnit1) size += 2 + 1;
			if (CompletedAnObjective1) size += 2 + 1;
			if (allDestructibleObjectGroups1_ != null) size += 2 + CodedOutputStream.ComputeMessageSize(AllDestructibleObjectGroups1);
			if (allEncounterObjectGameLogicGuids1_ != null) size += 2 + CodedOutputStream.ComputeMessageSize(AllEncounterObjectGameLogicGuids1);
			if (SavedMessageMemory1) size += 2 + 1;
			if (BuiltItemRegistry1) size += 2 + 1;
			if (collapsedFlimsyX1_ != null) size += 2 + CodedOutputStream.ComputeMessageSize(CollapsedFlimsyX1);
			if (collapsedFlimsyZ1_ != null) size += 2 + CodedOutputStream.ComputeMessageSize(CollapsedFlimsyZ1);
			if (SupportedContractTypeID1.Length != 0) size += 2 + CodedOutputStream.ComputeStringSize(SupportedContractTypeID1);
			return size;
		}

		[DebuggerNonUserCode]
		public void MergeFrom(EscortAndDefendLayerGameLogicDataContract other)
		{
			// A null source is a no-op rather than an error.
			if (other == null)
			{
				return;
			}
			if (other.escortChunk1_ != null)
			{
				// Creates an empty target before merging so that this instance gets its own
				// sub-message filled from other's, rather than holding a reference to other's
				// object.
				if (escortChunk1_ == null) escortChunk1_ = new NestedClass();
				EscortChunk1.MergeFrom(other.EscortChunk1);
			}
			if (other.defendXUnitsChunk1_ != null)
			{
				if (defendXUnitsChunk1_ == null) defendXUnitsChunk1_ = new NestedClass();
				DefendXUnitsChunk1.MergeFrom(other.DefendXUnitsChunk1);
			}
			if (other.destroyXUnitsChunk1_ != null)
			{
				if (destroyXUnitsChunk1_ == null) destroyXUnitsChunk1_ = new NestedClass();
				DestroyXUnitsChunk1.MergeFrom(other.DestroyXUnitsChunk1);
			}
			// Merging replaces the whole string. A non-empty name in other overwrites this one,
			// and an empty name in other keeps this one.
			if (other.EncounterName1.Length != 0) EncounterName1 = other.EncounterName1;
			if (other.EncounterDescription1.Length != 0) EncounterDescription1 = other.EncounterDescription1;
			// Zero is treated as "not set", so other can never set EstimatedBattleValue1 back to 0
			// through a merge.
			if (other.EstimatedBattleValue1 != 0) EstimatedBattleValue1 = other.EstimatedBattleValue1;
			if (other.includeInBuild1_ != null)
			{
				if (includeInBuild1_ == null) includeInBuild1_ = new EnumMember();
				IncludeInBuild1.MergeFrom(other.IncludeInBuild1);
			}
			if (other.encounterPlayStyle1_ != null)
			{
				if (encounterPlayStyle1_ == null) encounterPlayStyle1_ = new EnumMember();
				EncounterPlayStyle1.MergeFrom(other.EncounterPlayStyle1);
			}
			if (other.supportedContractType1_ != null)
			{
				if (supportedContractType1_ == null) supportedContractType1_ = new EnumMember();
				SupportedContractType1.MergeFrom(other.SupportedContractType1);
			}
			if (other.Version1 != 0) Version1 = other.Version1;
			if (other.LastVersionApplied1 != 0) LastVersionApplied1 = other.LastVersionApplied1;
			if (other.Path1.Length != 0) Path1 = other.Path1;
			if (other.responseGroup1_ != null)
			{
				if (responseGroup1_ == null) responseGroup1_ = new NestedClass();
				ResponseGroup1.MergeFrom(other.ResponseGroup1);
			}
			if (other.EncounterObjectGuid1.Length != 0) EncounterObjectGuid1 = other.EncounterObjectGuid1;
			if (other.encounterTags1_ != null)
			{
				if (encounterTags1_ == null) encounterTags1_ = new NestedClass();
				EncounterTags1.MergeFrom(other.EncounterTags1);
			}
			if (other.encounterObjectGameLogicList1_ != null)
			{
				if (encounterObjectGameLogicList1_ == null) encounterObjectGameLogicList1_ = new FlattenedArray();
				EncounterObjectGameLogicList1.MergeFrom(other.EncounterObjectGameLogicList1);
			}
			if (other.position1_ != null)
			{
				if (position1_ == null) position1_ = new NestedClass();
				Position1.MergeFrom(other.Position1);
			}
			if (other.localPosition1_ != null)
			{
				if (localPosition1_ == null) localPosition1_ = new NestedClass();
				LocalPosition1.MergeFrom(other.LocalPosition1);
			}
			if (other.rotation1_ != null)
			{
				if (rotation1_ == null) rotation1_ = new NestedClass();
				Rotation1.MergeFrom(other.Rotation1);
			}
			if (other.EncounterObjectName1.Length != 0) EncounterObjectName1 = other.EncounterObjectName1;
			if (other.startingFogOfWarVisibility1_ != null)
			{
				if (startingFogOfWarVisibility1_ == null) startingFogOfWarVisibility1_ = new EnumMember();
				StartingFogOfWarVisibility1.MergeFrom(other.StartingFogOfWarVisibility1);
			}
			if (other.dialogueSoundBank1_ != null)
			{
				if (dialogueSoundBank1_ == null) dialogueSoundBank1_ = new EnumMember();
				DialogueSoundBank1.MergeFrom(other.DialogueSoundBank1);
			}
			// Bools are copied only when true, so a merge can turn a flag on but never off.
			if (other.UseContract1) UseContract1 = other.UseContract1;
			if (other.ContractDefIndex1 != 0) ContractDefIndex1 = other.ContractDefIndex1;
			if (other.ContractDefId1.Length != 0) ContractDefId1 = other.ContractDefId1;
			if (other.IsValid1) IsValid1 = other.IsValid1;
			if (other.ShowDetectionRangeForAllUnits1) ShowDetectionRangeForAllUnits1 = other.ShowDetectionRangeForAllUnits1;
			if (other.AudioEventDefId1.Length != 0) AudioEventDefId1 = other.AudioEventDefId1;
			if (other.NeedsToLoadPrefabData1) NeedsToLoadPrefabData1 = other.NeedsToLoadPrefabData1;
			if (other.plotOverrideEntryList1_ != null)
			{
				if (plotOverrideEntryList1_ == null) plotOverrideEntryList1_ = new FlattenedArray();
				PlotOverrideEntryList1.MergeFrom(other.PlotOverrideEntryList1);
			}
			if (other.teamDefinitionList1_ != null)
			{
				if (teamDefinitionList1_ == null) teamDefinitionList1_ = new FlattenedArray();
				TeamDefinitionList1.MergeFrom(other.TeamDefinitionList1);
			}
			if (other.AlertAllLancesOnSpawn1) AlertAllLancesOnSpawn1 = other.AlertAllLancesOnSpawn1;
			// Assigns other's ByteString reference. Its contents cannot change, so the two
			// instances sharing it cannot affect each other.
			if (other.MachineBytes1.Length != 0) MachineBytes1 = other.MachineBytes1;
			if (other.messageMemory1_ != null)
			{
				if (messageMemory1_ == null) messageMemory1_ = new NestedClass();
				MessageMemory1.MergeFrom(other.MessageMemory1);
			}
			if (other.SubscribedToSignals1) SubscribedToSignals1 = other.SubscribedToSignals1;
			if (other.SubscribedToMessages1) SubscribedToMessages1 = other.SubscribedToMessages1;
			if (other.allEncounterObjectGameLogics1_ != null)
			{
				if (allEncounterObjectGameLogics1_ == null) allEncounterObjectGameLogics1_ = new FlattenedArray();
				AllEncounterObjectGameLogics1.MergeFrom(other.AllEncounterObjectGameLogics1);
			}
			if (other.KilledOneEnemyUnit1) KilledOneEnemyUnit1 = other.KilledOneEnemyUnit1;
			if (other.CompletedAnObjective1) CompletedAnObjective1 = other.CompletedAnObjective1;
			if (other.allDestructibleObjectGroups1_ != null)
			{
				if (allDestructibleObjectGroups1_ == null) allDestructibleObjectGroups1_ = new FlattenedArray();
				AllDestructibleObjectGroups1.MergeFrom(other.AllDestructibleObjectGroups1);
			}
			if (other.allEncounterObjectGameLogicGuids1_ != null)
			{
				if (allEncounterObjectGameLogicGuids1_ == null) allEncounterObjectGameLogicGuids1_ = new FlattenedArray();
				AllEncounterObjectGameLogicGuids1.MergeFrom(other.AllEncounterObjectGameLogicGuids1);
			}
			if (other.SavedMessageMemory1) SavedMessageMemory1 = other.SavedMessageMemory1;
			if (other.BuiltItemRegistry1) BuiltItemRegistry1 = other.BuiltItemRegistry1;
			if (other.collapsedFlimsyX1_ != null)
			{
				if (collapsedFlimsyX1_ == null) collapsedFlimsyX1_ = new FlattenedArray();
				CollapsedFlimsyX1.MergeFrom(other.CollapsedFlimsyX1);
			}
			if (other.collapsedFlimsyZ1_ != null)
			{
				if (collapsedFlimsyZ1_ == null) collapsedFlimsyZ1_ = new FlattenedArray();
				CollapsedFlimsyZ1.MergeFrom(other.CollapsedFlimsyZ1);
			}
			if (other.SupportedContractTypeID1.Length != 0) SupportedContractTypeID1 = other.SupportedContractTypeID1;
		}

		[DebuggerNonUserCode]
		public void MergeFrom(CodedInputStream input)
		{
			uint tag;
			// The tag is the full decoded varint, so two-byte tags arrive here as single numbers
			// such as 130 or 256.
			while ((tag = input.ReadTag()) != 0)
			{
				switch (tag)
				{
					// Any tag not listed, including a known field number sent with a different
					// wire type, is skipped. For example, field 6 sent length-delimited has tag
					// 6*8+2 = 50, matches no case and is discarded. Case order in a C# switch does
					// not matter, so listing default first changes nothing.
					default:
						input.SkipLastField();
						break;
					// Each case value must equal the tag that WriteTo emits for the same field,
					// otherwise that field would be silently skipped on read.
					case 10:
						if (escortChunk1_ == null) escortChunk1_ = new NestedClass();
						// ReadMessage reads the length prefix and merges that many bytes into the
						// existing object, so a chunk that appears twice in the input combines
						// both parts.
						input.ReadMessage(escortChunk1_);
						break;
					case 18:
						if (defendXUnitsChunk1_ == null) defendXUnitsChunk1_ = new NestedClass();
						input.ReadMessage(defendXUnitsChunk1_);
						break;
					case 26:
						if (destroyXUnitsChunk1_ == null) destroyXUnitsChunk1_ = new NestedClass();
						input.ReadMessage(destroyXUnitsChunk1_);
						break;
					case 34:
						// The property setter receives the decoded UTF-8 string. ReadString does
						// not return null, so the setter's null check passes.
						EncounterName1 = input.ReadString();
						break;
					case 42:
						EncounterDescription1 = input.ReadString();
						break;
					case 48:
						// ReadInt32 accepts the ten-byte encoding of negative numbers that
						// WriteInt32 produces.
						EstimatedBattleValue1 = input.ReadInt32();
						break;
					case 58:
						if (includeInBuild1_ == null) includeInBuild1_ = new EnumMember();
						input.ReadMessage(includeInBuild1_);
						break;
					case 66:
						if (encounterPlayStyle1_ == null) encounterPlayStyle1_ = new EnumMember();
						input.ReadMessage(encounterPlayStyle1_);
						break;
					case 74:
						if (supportedContractType1_ == null) supportedContractType1_ = new EnumMember();
						input.ReadMessage(supportedContractType1_);
						break;
					case 80:
						Version1 = input.ReadInt32();
						break;
					case 88:
						LastVersionApplied1 = input.ReadInt32();
						break;
					case 98:
						Path1 = input.ReadString();
						break;
					case 106:
						if (responseGroup1_ == null) responseGroup1_ = new NestedClass();
						input.ReadMessage(responseGroup1_);
						break;
					case 114:
						EncounterObjectGuid1 = input.ReadString();
						break;
					case 122:
						if (encounterTags1_ == null) encounterTags1_ = new NestedClass();
						input.ReadMessage(encounterTags1_);
						break;
					// WriteTo's bytes 130, 1 decode as 2 + 1*128 = 130, which happens to equal the
					// first byte. This is field 16 as a length-delimited FlattenedArray.
					case 130:
						if (encounterObjectGameLogicList1_ == null) encounterObjectGameLogicList1_ = new FlattenedArray();
						input.ReadMessage(encounterObjectGameLogicList1_);
						break;
					case 138:
						if (position1_ == null) position1_ = new NestedClass();
						input.ReadMessage(position1_);
						break;
					case 146:
						if (localPosition1_ == null) localPosition1_ = new NestedClass();
						input.ReadMessage(localPosition1_);
						break;
					case 154:
						if (rotation1_ == null) rotation1_ = new NestedClass();
						input.ReadMessage(rotation1_);
						break;
					case 162:
						EncounterObjectName1 = input.ReadString();
						break;
					case 170:
						if (startingFogOfWarVisibility1_ == null) startingFogOfWarVisibility1_ = new EnumMember();
						input.ReadMessage(startingFogOfWarVisibility1_);
						break;
					case 178:
						if (dialogueSoundBank1_ == null) dialogueSoundBank1_ = new EnumMember();
						input.ReadMessage(dialogueSoundBank1_);
						break;
					case 184:
						// ReadBool treats any nonzero varint as true, so a stored value other than
						// 1 still reads back as true.
						UseContract1 = input.ReadBool();
						break;
					case 192:
						ContractDefIndex1 = input.ReadInt32();
						break;
					case 202:
						ContractDefId1 = input.ReadString();
						break;
					case 208:
						IsValid1 = input.ReadBool();
						break;
					case 216:
						ShowDetectionRangeForAllUnits1 = input.ReadBool();
						break;
					case 226:
						AudioEventDefId1 = input.ReadString();
						break;
					case 232:
						NeedsToLoadPrefabData1 = input.ReadBool();
						break;
					case 242:
						if (plotOverrideEntryList1_ == null) plotOverrideEntryList1_ = new FlattenedArray();
						input.ReadMessage(plotOverrideEntryList1_);
						break;
					case 250:
						if (teamDefinitionList1_ == null) teamDefinitionList1_ = new FlattenedArray();
						input.ReadMessage(teamDefinitionList1_);
						break;
					// WriteTo's bytes 128, 2 decode as 0 + 2*128 = 256, which is field 32 as a
					// varint.
					case 256:
						AlertAllLancesOnSpawn1 = input.ReadBool();
						break;
					case 266:
						// ReadBytes returns a ByteString that the non-null setter accepts. A later
						// occurrence of tag 266 replaces these bytes instead of appending to them.
						MachineBytes1 = input.ReadBytes();
						break;
					case 274:
						if (messageMemory1_ == null) messageMemory1_ = new NestedClass();
						input.ReadMessage(messageMemory1_);
						break;
					case 280:
						SubscribedToSignals1 = input.ReadBool();
						break;
					case 288:
						SubscribedToMessages1 = input.ReadBool();
						break;
					case 298:
						if (allEncounterObjectGameLogics1_ == null) allEncounterObjectGameLogics1_ = new FlattenedArray();
						input.ReadMessage(allEncounterObjectGameLogics1_);
						break;
					case 304:
						KilledOneEnemyUnit1 = input.ReadBool();
						break;
					case 312:
						CompletedAnObjective1 = input.ReadBool();
						break;
					case 322:
						if (allDestructibleObjectGroups1_ == null) allDestructibleObjectGroups1_ = new FlattenedArray();
						input.ReadMessage(allDestructibleObjectGroups1_);
						break;
					case 330:
						if (allEncounterObjectGameLogicGuids1_ == null) allEncounterObjectGameLogicGuids1_ = new FlattenedArray();
						input.ReadMessage(allEncounterObjectGameLogicGuids1_);
						break;
					case 336:
						SavedMessageMemory1 = input.ReadBool();
						break;
					case 344:
						BuiltItemRegistry1 = input.ReadBool();
						break;
					case 354:
						if (collapsedFlimsyX1_ == null) collapsedFlimsyX1_ = new FlattenedArray();
						input.ReadMessage(collapsedFlimsyX1_);
						break;
					case 362:
						if (collapsedFlimsyZ1_ == null) collapsedFlimsyZ1_ = new FlattenedArray();
						input.ReadMessage(collapsedFlimsyZ1_);
						break;
					case 370:
						// Tag 370 is field 46, the last field. A higher field number from newer
						// data falls through to the default case and is skipped.
						SupportedContractTypeID1 = input.ReadString();
						break;
				}
			}
		}
	}
}
