/*
 * Holds the state of one obstruction object as a Protocol Buffers message with 23 fields and
 * converts it to and from the binary wire format. Values come in through the property setters, the
 * copy constructor, or the two MergeFrom overloads, and go out through WriteTo. When this message
 * is nested inside another, the runtime uses CalculateSize to write the length prefix, so
 * CalculateSize and WriteTo must agree byte for byte. Fields at their default (false, empty, zero
 * or null) are skipped by WriteTo, GetHashCode and both MergeFrom overloads, so a default value
 * and an absent one look the same on the wire. Nested NestedClass, FlattenedArray and EnumMember
 * values are deep-copied by Clone and merged field by field rather than replaced.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
namespace BattleTech.DataObjects;

/// <summary>
/// Sealed message type: it implements IMessage for the protobuf runtime, IEquatable for value
/// comparison, and IDeepCloneable so Clone returns an independent copy.
/// </summary>
[DebuggerNonUserCode]
public sealed class ObstructionGameLogicDataContract : IMessage<ObstructionGameLogicDataContract>, IMessage, IEquatable<ObstructionGameLogicDataContract>, IDeepCloneable<ObstructionGameLogicDataContract>
{
	/// <summary>
	/// Each FieldNumber constant is the protobuf number of the field declared after it. The wire
	/// tags hard-coded in WriteTo and MergeFrom are derived from these as (number &lt;&lt; 3) |
	/// wireType. For example, field 1 sent as a varint gives tag 8, and field 3 sent
	/// length-delimited gives 26, so a number changed here must also be changed in those tags.
	/// </summary>
	public const int IsBridge1FieldNumber = 1;

	private bool isBridge1_;

	public const int IsObjectiveTarget1FieldNumber = 2;

	private bool isObjectiveTarget1_;

	public const int PlacedOnBuildingGuid1FieldNumber = 3;

	/// <summary>
	/// String fields start as empty instead of null and their setters reject null, so the methods
	/// below can read .Length without a null check.
	/// </summary>
	private string placedOnBuildingGuid1_ = "";

	public const int EncounterObjectGuid1FieldNumber = 4;

	private string encounterObjectGuid1_ = "";

	public const int EncounterTags1FieldNumber = 5;

	/// <summary>
	/// Message-typed fields start as null, which means absent; the null checks in each method below
	/// decide whether they are cloned, compared, hashed, written or merged.
	/// </summary>
	private NestedClass encounterTags1_;

	public const int Position1FieldNumber = 6;

	private NestedClass position1_;

	public const int LocalPosition1FieldNumber = 7;

	private NestedClass localPosition1_;

	public const int Rotation1FieldNumber = 8;

	private NestedClass rotation1_;

	public const int EncounterObjectName1FieldNumber = 9;

	private string encounterObjectName1_ = "";

	public const int LosTargetCalcs1FieldNumber = 10;

	private NestedClass losTargetCalcs1_;

	public const int LosTargetPositions1FieldNumber = 11;

	private FlattenedArray losTargetPositions1_;

	public const int LosTargetPositionHolderList1FieldNumber = 12;

	private FlattenedArray losTargetPositionHolderList1_;

	public const int BuildingShellList1FieldNumber = 13;

	private FlattenedArray buildingShellList1_;

	public const int OverrideBuildingName1FieldNumber = 14;

	private string overrideBuildingName1_ = "";

	public const int MachineBytes1FieldNumber = 15;

	/// <summary>
	/// Starts as the shared empty ByteString, so MachineBytes1.Length is 0 and the field is skipped
	/// on write until real bytes are set.
	/// </summary>
	private ByteString machineBytes1_ = ByteString.Empty;

	public const int MessageMemory1FieldNumber = 16;

	private NestedClass messageMemory1_;

	public const int SubscribedToSignals1FieldNumber = 17;

	private bool subscribedToSignals1_;

	public const int SubscribedToMessages1FieldNumber = 18;

	private bool subscribedToMessages1_;

	public const int BuildingDestroyed1FieldNumber = 19;

	private bool buildingDestroyed1_;

	public const int BuiltItemRegistry1FieldNumber = 20;

	private bool builtItemRegistry1_;

	public const int SavedMessageMemory1FieldNumber = 21;

	private bool savedMessageMemory1_;

	public const int TerrainMaskLeftWhenDestroyed1FieldNumber = 22;

	private EnumMember terrainMaskLeftWhenDestroyed1_;

	public const int OverrideStructurePoints1FieldNumber = 23;

	/// <summary>
	/// Zero is the default and is never written, so an explicit override of 0 is read back the same
	/// as no override.
	/// </summary>
	private int overrideStructurePoints1_;

	/// <summary>
	/// Shared parser used by the runtime and by callers to build instances from bytes; it is backed
	/// by _parser at the end of the class.
	/// </summary>
	[DebuggerNonUserCode]
	public static MessageParser<ObstructionGameLogicDataContract> Parser => _parser;

	/// <summary>
	/// Looks up this message's schema by position 124 in the reflection descriptor's message list,
	/// so that position must match where this message is declared in the schema.
	/// </summary>
	[DebuggerNonUserCode]
	public static MessageDescriptor Descriptor => DataObjectsReflection.Descriptor.MessageTypes[124];

	[DebuggerNonUserCode]
	MessageDescriptor IMessage.Descriptor => Descriptor;

	[DebuggerNonUserCode]
	public ObstructionGameLogicDataContract()
	{
	}

	/// <summary>
	/// Copy constructor behind Clone. Scalars, strings and the ByteString are copied by reference
	/// or value, which is enough because they are not modified in place. Each nested message is
	/// cloned so the copy shares no mutable state with other.
	/// </summary>
	[DebuggerNonUserCode]
	public ObstructionGameLogicDataContract(ObstructionGameLogicDataContract other)
		: this()
	{
		isBridge1_ = other.isBridge1_;
		isObjectiveTarget1_ = other.isObjectiveTarget1_;
		placedOnBuildingGuid1_ = other.placedOnBuildingGuid1_;
		encounterObjectGuid1_ = other.encounterObjectGuid1_;
		// Goes through the public getter only after testing the backing field, so a null stays
		// null instead of becoming an empty clone.
		EncounterTags1 = ((other.encounterTags1_ != null) ? other.EncounterTags1.Clone() : null);
		Position1 = ((other.position1_ != null) ? other.Position1.Clone() : null);
		LocalPosition1 = ((other.localPosition1_ != null) ? other.LocalPosition1.Clone() : null);
		Rotation1 = ((other.rotation1_ != null) ? other.Rotation1.Clone() : null);
		encounterObjectName1_ = other.encounterObjectName1_;
		LosTargetCalcs1 = ((other.losTargetCalcs1_ != null) ? other.LosTargetCalcs1.Clone() : null);
		LosTargetPositions1 = ((other.losTargetPositions1_ != null) ? other.LosTargetPositions1.Clone() : null);
		LosTargetPositionHolderList1 = ((other.losTargetPositionHolderList1_ != null) ? other.LosTargetPositionHolderList1.Clone() : null);
		BuildingShellList1 = ((other.buildingShellList1_ != null) ? other.BuildingShellList1.Clone() : null);
		overrideBuildingName1_ = other.overrideBuildingName1_;
		// ByteString is immutable, so sharing the same instance between the two objects does not
		// link them.
		machineBytes1_ = other.machineBytes1_;
		MessageMemory1 = ((other.messageMemory1_ != null) ? other.MessageMemory1.Clone() : null);
		subscribedToSignals1_ = other.subscribedToSignals1_;
		subscribedToMessages1_ = other.subscribedToMessages1_;
		buildingDestroyed1_ = other.buildingDestroyed1_;
		builtItemRegistry1_ = other.builtItemRegistry1_;
		savedMessageMemory1_ = other.savedMessageMemory1_;
		TerrainMaskLeftWhenDestroyed1 = ((other.terrainMaskLeftWhenDestroyed1_ != null) ? other.TerrainMaskLeftWhenDestroyed1.Clone() : null);
		overrideStructurePoints1_ = other.overrideStructurePoints1_;
	}

	/// <summary>
	/// Deep copy through the copy constructor; merging or parsing into the result leaves this
	/// instance unchanged.
	/// </summary>
	[DebuggerNonUserCode]
	public ObstructionGameLogicDataContract Clone()
	{
		return new ObstructionGameLogicDataContract(this);
	}

	[DebuggerNonUserCode]
	public bool IsBridge1
	{
		get
		{
			return isBridge1_;
		}
		set
		{
			isBridge1_ = value;
		}
	}

	[DebuggerNonUserCode]
	public bool IsObjectiveTarget1
	{
		get
		{
			return isObjectiveTarget1_;
		}
		set
		{
			isObjectiveTarget1_ = value;
		}
	}

	[DebuggerNonUserCode]
	public string PlacedOnBuildingGuid1
	{
		get
		{
			return placedOnBuildingGuid1_;
		}
		set
		{
			// ProtoPreconditions.CheckNotNull throws ArgumentNullException on null. Assign "" to
			// clear the field, which also makes WriteTo skip it.
			placedOnBuildingGuid1_ = ProtoPreconditions.CheckNotNull(value, "value");
		}
	}

	[DebuggerNonUserCode]
	public string EncounterObjectGuid1
	{
		get
		{
			return encounterObjectGuid1_;
		}
		set
		{
			encounterObjectGuid1_ = ProtoPreconditions.CheckNotNull(value, "value");
		}
	}

	[DebuggerNonUserCode]
	public NestedClass EncounterTags1
	{
		get
		{
			return encounterTags1_;
		}
		set
		{
			// Unlike the string setters, nested message setters accept null, which marks the field
			// as absent. The instance is stored without a copy, so later changes made through the
			// caller's reference show up here.
			encounterTags1_ = value;
		}
	}

	[DebuggerNonUserCode]
	public NestedClass Position1
	{
		get
		{
			return position1_;
		}
		set
		{
			position1_ = value;
		}
	}

	[DebuggerNonUserCode]
	public NestedClass LocalPosition1
	{
		get
		{
			return localPosition1_;
		}
		set
		{
			localPosition1_ = value;
		}
	}

	[DebuggerNonUserCode]
	public NestedClass Rotation1
	{
		get
		{
			return rotation1_;
		}
		set
		{
			rotation1_ = value;
		}
	}

	[DebuggerNonUserCode]
	public string EncounterObjectName1
	{
		get
		{
			return encounterObjectName1_;
		}
		set
		{
			encounterObjectName1_ = ProtoPreconditions.CheckNotNull(value, "value");
		}
	}

	[DebuggerNonUserCode]
	public NestedClass LosTargetCalcs1
	{
		get
		{
			return losTargetCalcs1_;
		}
		set
		{
			losTargetCalcs1_ = value;
		}
	}

	/// <summary>
	/// Marked Obsolete, so code that uses it gets a warning, but this class still copies, compares,
	/// hashes, writes and parses field 11 like any other field.
	/// </summary>
	[Obsolete]
	[DebuggerNonUserCode]
	public FlattenedArray LosTargetPositions1
	{
		get
		{
			return losTargetPositions1_;
		}
		set
		{
			losTargetPositions1_ = value;
		}
	}

	[DebuggerNonUserCode]
	public FlattenedArray LosTargetPositionHolderList1
	{
		get
		{
			return losTargetPositionHolderList1_;
		}
		set
		{
			losTargetPositionHolderList1_ = value;
		}
	}

	[Obsolete]
	[DebuggerNonUserCode]
	public FlattenedArray BuildingShellList1
	{
		get
		{
			return buildingShellList1_;
		}
		set
		{
			buildingShellList1_ = value;
		}
	}

	[DebuggerNonUserCode]
	public string OverrideBuildingName1
	{
		get
		{
			return overrideBuildingName1_;
		}
		set
		{
			overrideBuildingName1_ = ProtoPreconditions.CheckNotNull(value, "value");
		}
	}

	[DebuggerNonUserCode]
	public ByteString MachineBytes1
	{
		get
		{
			return machineBytes1_;
		}
		set
		{
			// Same null rule as the strings: use ByteString.Empty to clear the bytes.
			machineBytes1_ = ProtoPreconditions.CheckNotNull(value, "value");
		}
	}

	[DebuggerNonUserCode]
	public NestedClass MessageMemory1
	{
		get
		{
			return messageMemory1_;
		}
		set
		{
			messageMemory1_ = value;
		}
	}

	[DebuggerNonUserCode]
	public bool SubscribedToSignals1
	{
		get
		{
			return subscribedToSignals1_;
		}
		set
		{
			subscribedToSignals1_ = value;
		}
	}

	[DebuggerNonUserCode]
	public bool SubscribedToMessages1
	{
		get
		{
			return subscribedToMessages1_;
		}
		set
		{
			subscribedToMessages1_ = value;
		}
	}

	[DebuggerNonUserCode]
	public bool BuildingDestroyed1
	{
		get
		{
			return buildingDestroyed1_;
		}
		set
		{
			buildingDestroyed1_ = value;
		}
	}

	[Obsolete]
	[DebuggerNonUserCode]
	public bool BuiltItemRegistry1
	{
		get
		{
			return builtItemRegistry1_;
		}
		set
		{
			builtItemRegistry1_ = value;
		}
	}

	[DebuggerNonUserCode]
	public bool SavedMessageMemory1
	{
		get
		{
			return savedMessageMemory1_;
		}
		set
		{
			savedMessageMemory1_ = value;
		}
	}

	[DebuggerNonUserCode]
	public EnumMember TerrainMaskLeftWhenDestroyed1
	{
		get
		{
			return terrainMaskLeftWhenDestroyed1_;
		}
		set
		{
			terrainMaskLeftWhenDestroyed1_ = value;
		}
	}

	[DebuggerNonUserCode]
	public int OverrideStructurePoints1
	{
		get
		{
			return overrideStructurePoints1_;
		}
		set
		{
			overrideStructurePoints1_ = value;
		}
	}

	/// <summary>
	/// Non-generic overload; a null or a value of another type becomes null through the as-cast,
	/// and the typed overload then returns false.
	/// </summary>
	[DebuggerNonUserCode]
	public override bool Equals(object other)
	{
		return Equals(other as ObstructionGameLogicDataContract);
	}

	/// <summary>
	/// Value equality over all 23 fields in field-number order. It returns false at the first
	/// difference.
	/// </summary>
	[DebuggerNonUserCode]
	public bool Equals(ObstructionGameLogicDataContract other)
	{
		if (other == null)
		{
			return false;
		}
		// A reference match skips the field-by-field checks.
		if (other == this)
		{
			return true;
		}
		if (IsBridge1 != other.IsBridge1)
		{
			return false;
		}
		if (IsObjectiveTarget1 != other.IsObjectiveTarget1)
		{
			return false;
		}
		// String == compares contents ordinally, so two different instances holding the same text
		// are equal.
		if (PlacedOnBuildingGuid1 != other.PlacedOnBuildingGuid1)
		{
			return false;
		}
		if (EncounterObjectGuid1 != other.EncounterObjectGuid1)
		{
			return false;
		}
		// object.Equals returns true when both sides are null, false when only one is, and
		// otherwise calls the nested type's own Equals. An absent message and an empty one
		// therefore differ here, although WriteTo writes a tag for the empty one and nothing for
		// the absent one.
		if (!object.Equals(EncounterTags1, other.EncounterTags1))
		{
			return false;
		}
		if (!object.Equals(Position1, other.Position1))
		{
			return false;
		}
		if (!object.Equals(LocalPosition1, other.LocalPosition1))
		{
			return false;
		}
		if (!object.Equals(Rotation1, other.Rotation1))
		{
			return false;
		}
		if (EncounterObjectName1 != other.EncounterObjectName1)
		{
			return false;
		}
		if (!object.Equals(LosTargetCalcs1, other.LosTargetCalcs1))
		{
			return false;
		}
		if (!object.Equals(LosTargetPositions1, other.LosTargetPositions1))
		{
			return false;
		}
		if (!object.Equals(LosTargetPositionHolderList1, other.LosTargetPositionHolderList1))
		{
			return false;
		}
		if (!object.Equals(BuildingShellList1, other.BuildingShellList1))
		{
			return false;
		}
		if (OverrideBuildingName1 != other.OverrideBuildingName1)
		{
			return false;
		}
		// ByteString overloads == to compare byte contents, not references.
		if (MachineBytes1 != other.MachineBytes1)
		{
			return false;
		}
		if (!object.Equals(MessageMemory1, other.MessageMemory1))
		{
			return false;
		}
		if (SubscribedToSignals1 != other.SubscribedToSignals1)
		{
			return false;
		}
		if (SubscribedToMessages1 != other.SubscribedToMessages1)
		{
			return false;
		}
		if (BuildingDestroyed1 != other.BuildingDestroyed1)
		{
			return false;
		}
		if (BuiltItemRegistry1 != other.BuiltItemRegistry1)
		{
			return false;
		}
		if (SavedMessageMemory1 != other.SavedMessageMemory1)
		{
			return false;
		}
		if (!object.Equals(TerrainMaskLeftWhenDestroyed1, other.TerrainMaskLeftWhenDestroyed1))
		{
			return false;
		}
		if (OverrideStructurePoints1 != other.OverrideStructurePoints1)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// XORs the hash of each non-default field into a seed of 1. Skipping defaults keeps the result
	/// in line with Equals, because equal objects have the same fields at their defaults.
	/// </summary>
	[DebuggerNonUserCode]
	public override int GetHashCode()
	{
		int hash = 1;
		// XOR lets equal values cancel out. true.GetHashCode() is 1, so with only IsBridge1 and
		// IsObjectiveTarget1 set the hash is 1 ^ 1 ^ 1 = 1, the same as with neither set. Equal
		// hashes do not mean equal objects.
		if (IsBridge1)
		{
			hash ^= IsBridge1.GetHashCode();
		}
		if (IsObjectiveTarget1)
		{
			hash ^= IsObjectiveTarget1.GetHashCode();
		}
		if (PlacedOnBuildingGuid1.Length != 0)
		{
			hash ^= PlacedOnBuildingGuid1.GetHashCode();
		}
		if (EncounterObjectGuid1.Length != 0)
		{
			hash ^= EncounterObjectGuid1.GetHashCode();
		}
		// Tests the backing field, so an absent message adds nothing, while an empty but present
		// one adds its own hash.
		if (encounterTags1_ != null)
		{
			hash ^= EncounterTags1.GetHashCode();
		}
		if (position1_ != null)
		{
			hash ^= Position1.GetHashCode();
		}
		if (localPosition1_ != null)
		{
			hash ^= LocalPosition1.GetHashCode();
		}
		if (rotation1_ != null)
		{
			hash ^= Rotation1.GetHashCode();
		}
		if (EncounterObjectName1.Length != 0)
		{
			hash ^= EncounterObjectName1.GetHashCode();
		}
		if (losTargetCalcs1_ != null)
		{
			hash ^= LosTargetCalcs1.GetHashCode();
		}
		if (losTargetPositions1_ != null)
		{
			hash ^= LosTargetPositions1.GetHashCode();
		}
		if (losTargetPositionHolderList1_ != null)
		{
			hash ^= LosTargetPositionHolderList1.GetHashCode();
		}
		if (buildingShellList1_ != null)
		{
			hash ^= BuildingShellList1.GetHashCode();
		}
		if (OverrideBuildingName1.Length != 0)
		{
			hash ^= OverrideBuildingName1.GetHashCode();
		}
		if (MachineBytes1.Length != 0)
		{
			hash ^= MachineBytes1.GetHashCode();
		}
		if (messageMemory1_ != null)
		{
			hash ^= MessageMemory1.GetHashCode();
		}
		if (SubscribedToSignals1)
		{
			hash ^= SubscribedToSignals1.GetHashCode();
		}
		if (SubscribedToMessages1)
		{
			hash ^= SubscribedToMessages1.GetHashCode();
		}
		if (BuildingDestroyed1)
		{
			hash ^= BuildingDestroyed1.GetHashCode();
		}
		if (BuiltItemRegistry1)
		{
			hash ^= BuiltItemRegistry1.GetHashCode();
		}
		if (SavedMessageMemory1)
		{
			hash ^= SavedMessageMemory1.GetHashCode();
		}
		if (terrainMaskLeftWhenDestroyed1_ != null)
		{
			hash ^= TerrainMaskLeftWhenDestroyed1.GetHashCode();
		}
		if (OverrideStructurePoints1 != 0)
		{
			hash ^= OverrideStructurePoints1.GetHashCode();
		}
		return hash;
	}

	/// <summary>
	/// Renders the message as diagnostic JSON through the runtime's JsonFormatter. Use it for logs
	/// and debugging only, not as a storage format.
	/// </summary>
	[DebuggerNonUserCode]
	public override string ToString()
	{
		return JsonFormatter.ToDiagnosticString(this);
	}

	/// <summary>
	/// Writes each non-default field as a tag followed by its value, in ascending field-number
	/// order. CalculateSize mirrors every branch here.
	/// </summary>
	[DebuggerNonUserCode]
	public void WriteTo(CodedOutputStream output)
	{
		if (IsBridge1)
		{
			// Tag 8 is field 1 with wire type 0 (varint): 1 << 3 | 0. WriteBool then adds one
			// byte.
			output.WriteRawTag(8);
			output.WriteBool(IsBridge1);
		}
		if (IsObjectiveTarget1)
		{
			output.WriteRawTag(16);
			output.WriteBool(IsObjectiveTarget1);
		}
		if (PlacedOnBuildingGuid1.Length != 0)
		{
			// Tag 26 is field 3 with wire type 2 (length-delimited): 3 << 3 | 2 = 26. WriteString
			// writes a varint length and then the UTF-8 bytes.
			output.WriteRawTag(26);
			output.WriteString(PlacedOnBuildingGuid1);
		}
		if (EncounterObjectGuid1.Length != 0)
		{
			output.WriteRawTag(34);
			output.WriteString(EncounterObjectGuid1);
		}
		if (encounterTags1_ != null)
		{
			output.WriteRawTag(42);
			// WriteMessage writes the nested message's size and then its bytes. A present but
			// empty nested message still costs a tag plus a zero length.
			output.WriteMessage(EncounterTags1);
		}
		if (position1_ != null)
		{
			output.WriteRawTag(50);
			output.WriteMessage(Position1);
		}
		if (localPosition1_ != null)
		{
			output.WriteRawTag(58);
			output.WriteMessage(LocalPosition1);
		}
		if (rotation1_ != null)
		{
			output.WriteRawTag(66);
			output.WriteMessage(Rotation1);
		}
		if (EncounterObjectName1.Length != 0)
		{
			output.WriteRawTag(74);
			output.WriteString(EncounterObjectName1);
		}
		if (losTargetCalcs1_ != null)
		{
			output.WriteRawTag(82);
			output.WriteMessage(LosTargetCalcs1);
		}
		if (losTargetPositions1_ != null)
		{
			output.WriteRawTag(90);
			output.WriteMessage(LosTargetPositions1);
		}
		if (losTargetPositionHolderList1_ != null)
		{
			output.WriteRawTag(98);
			output.WriteMessage(LosTargetPositionHolderList1);
		}
		if (buildingShellList1_ != null)
		{
			output.WriteRawTag(106);
			output.WriteMessage(BuildingShellList1);
		}
		if (OverrideBuildingName1.Length != 0)
		{
			output.WriteRawTag(114);
			output.WriteString(OverrideBuildingName1);
		}
		if (MachineBytes1.Length != 0)
		{
			output.WriteRawTag(122);
			output.WriteBytes(MachineBytes1);
		}
		if (messageMemory1_ != null)
		{
			// Field 16 is the first whose tag exceeds 127: 16 << 3 | 2 = 130. As a varint, 130
			// becomes the two bytes 130 and 1. Every field from 16 to 23 therefore uses a two-byte
			// tag.
			output.WriteRawTag(130, 1);
			output.WriteMessage(MessageMemory1);
		}
		if (SubscribedToSignals1)
		{
			output.WriteRawTag(136, 1);
			output.WriteBool(SubscribedToSignals1);
		}
		if (SubscribedToMessages1)
		{
			output.WriteRawTag(144, 1);
			output.WriteBool(SubscribedToMessages1);
		}
		if (BuildingDestroyed1)
		{
			output.WriteRawTag(152, 1);
			output.WriteBool(BuildingDestroyed1);
		}
		if (BuiltItemRegistry1)
		{
			output.WriteRawTag(160, 1);
			output.WriteBool(BuiltItemRegistry1);
		}
		if (SavedMessageMemory1)
		{
			output.WriteRawTag(168, 1);
			output.WriteBool(SavedMessageMemory1);
		}
		if (terrainMaskLeftWhenDestroyed1_ != null)
		{
			output.WriteRawTag(178, 1);
			output.WriteMessage(TerrainMaskLeftWhenDestroyed1);
		}
		if (OverrideStructurePoints1 != 0)
		{
			output.WriteRawTag(184, 1);
			// WriteInt32 sign-extends negative values, so a negative override takes ten value
			// bytes.
			output.WriteInt32(OverrideStructurePoints1);
		}
	}

	/// <summary>
	/// Returns the exact number of bytes WriteTo will produce. Each branch adds the tag bytes as a
	/// constant plus the encoded value size.
	/// </summary>
	[DebuggerNonUserCode]
	public int CalculateSize()
	{
		int size = 0;
		if (IsBridge1)
		{
			// One tag byte plus one byte for the bool.
			size += 2;
		}
		if (IsObjectiveTarget1)
		{
			size += 2;
		}
		if (PlacedOnBuildingGuid1.Length != 0)
		{
			// The leading 1 is the tag byte. ComputeStringSize covers the length prefix and the
			// UTF-8 bytes, so "abc" adds 1 + 1 + 3 = 5.
			size += 1 + CodedOutputStream.ComputeStringSize(PlacedOnBuildingGuid1);
		}
		if (EncounterObjectGuid1.Length != 0)
		{
			size += 1 + CodedOutputStream.ComputeStringSize(EncounterObjectGuid1);
		}
		if (encounterTags1_ != null)
		{
			// ComputeMessageSize includes the nested length prefix, and the nested message sizes
			// itself by calling its own CalculateSize.
			size += 1 + CodedOutputStream.ComputeMessageSize(EncounterTags1);
		}
		if (position1_ != null)
		{
			size += 1 + CodedOutputStream.ComputeMessageSize(Position1);
		}
		if (localPosition1_ != null)
		{
			size += 1 + CodedOutputStream.ComputeMessageSize(LocalPosition1);
		}
		if (rotation1_ != null)
		{
			size += 1 + CodedOutputStream.ComputeMessageSize(Rotation1);
		}
		if (EncounterObjectName1.Length != 0)
		{
			size += 1 + CodedOutputStream.ComputeStringSize(EncounterObjectName1);
		}
		if (losTargetCalcs1_ != null)
		{
			size += 1 + CodedOutputStream.ComputeMessageSize(LosTargetCalcs1);
		}
		if (losTargetPositions1_ != null)
		{
			size += 1 + CodedOutputStream.ComputeMessageSize(LosTargetPositions1);
		}
		if (losTargetPositionHolderList1_ != null)
		{
			size += 1 + CodedOutputStream.ComputeMessageSize(LosTargetPositionHolderList1);
		}
		if (buildingShellList1_ != null)
		{
			size += 1 + CodedOutputStream.ComputeMessageSize(BuildingShellList1);
		}
		if (OverrideBuildingName1.Length != 0)
		{
			size += 1 + CodedOutputStream.ComputeStringSize(OverrideBuildingName1);
		}
		if (MachineBytes1.Length != 0)
		{
			size += 1 + CodedOutputStream.ComputeBytesSize(MachineBytes1);
		}
		if (messageMemory1_ != null)
		{
			// Fields 16 and above add 2 for the two-byte tag shown in WriteTo.
			size += 2 + CodedOutputStream.ComputeMessageSize(MessageMemory1);
		}
		if (SubscribedToSignals1)
		{
			// Two tag bytes plus one bool byte.
			size += 3;
		}
		if (SubscribedToMessages1)
		{
			size += 3;
		}
		if (BuildingDestroyed1)
		{
			size += 3;
		}
		if (BuiltItemRegistry1)
		{
			size += 3;
		}
		if (SavedMessageMemory1)
		{
			size += 3;
		}
		if (terrainMaskLeftWhenDestroyed1_ != null)
		{
			size += 2 + CodedOutputStream.ComputeMessageSize(TerrainMaskLeftWhenDestroyed1);
		}
		if (OverrideStructurePoints1 != 0)
		{
			// Two tag bytes plus the varint size of the value. For example, 5 gives 2 + 1 = 3, and
			// -1 gives 2 + 10 = 12 because negative int32 values are sign-extended.
			size += 2 + CodedOutputStream.ComputeInt32Size(OverrideStructurePoints1);
		}
		return size;
	}

	/// <summary>
	/// Protobuf merge: only non-default values from other overwrite this instance, and nested
	/// messages are merged recursively. Setting a field to false, empty or zero in other never
	/// clears it here.
	/// </summary>
	[DebuggerNonUserCode]
	public void MergeFrom(ObstructionGameLogicDataContract other)
	{
		// A null source leaves this instance unchanged.
		if (other == null)
		{
			return;
		}
		// If this.IsBridge1 is true and other.IsBridge1 is false, the result stays true; a merge
		// can set a flag but never clear it.
		if (other.IsBridge1)
		{
			IsBridge1 = other.IsBridge1;
		}
		if (other.IsObjectiveTarget1)
		{
			IsObjectiveTarget1 = other.IsObjectiveTarget1;
		}
		if (other.PlacedOnBuildingGuid1.Length != 0)
		{
			PlacedOnBuildingGuid1 = other.PlacedOnBuildingGuid1;
		}
		if (other.EncounterObjectGuid1.Length != 0)
		{
			EncounterObjectGuid1 = other.EncounterObjectGuid1;
		}
		if (other.encounterTags1_ != null)
		{
			// Creates an empty target before merging so the nested fields of other are copied in
			// and other's instance is never stored. If both sides are present, the merge keeps
			// this instance's nested fields that other leaves at their defaults.
			if (encounterTags1_ == null)
			{
				encounterTags1_ = new NestedClass();
			}
			EncounterTags1.MergeFrom(other.EncounterTags1);
		}
		if (other.position1_ != null)
		{
			if (position1_ == null)
			{
				position1_ = new NestedClass();
			}
			Position1.MergeFrom(other.Position1);
		}
		if (other.localPosition1_ != null)
		{
			if (localPosition1_ == null)
			{
				localPosition1_ = new NestedClass();
			}
			LocalPosition1.MergeFrom(other.LocalPosition1);
		}
		if (other.rotation1_ != null)
		{
			if (rotation1_ == null)
			{
				rotation1_ = new NestedClass();
			}
			Rotation1.MergeFrom(other.Rotation1);
		}
		if (other.EncounterObjectName1.Length != 0)
		{
			EncounterObjectName1 = other.EncounterObjectName1;
		}
		if (other.losTargetCalcs1_ != null)
		{
			if (losTargetCalcs1_ == null)
			{
				losTargetCalcs1_ = new NestedClass();
			}
			LosTargetCalcs1.MergeFrom(other.LosTargetCalcs1);
		}
		if (other.losTargetPositions1_ != null)
		{
			if (losTargetPositions1_ == null)
			{
				losTargetPositions1_ = new FlattenedArray();
			}
			LosTargetPositions1.MergeFrom(other.LosTargetPositions1);
		}
		if (other.losTargetPositionHolderList1_ != null)
		{
			if (losTargetPositionHolderList1_ == null)
			{
				losTargetPositionHolderList1_ = new FlattenedArray();
			}
			LosTargetPositionHolderList1.MergeFrom(other.LosTargetPositionHolderList1);
		}
		if (other.buildingShellList1_ != null)
		{
			if (buildingShellList1_ == null)
			{
				buildingShellList1_ = new FlattenedArray();
			}
			BuildingShellList1.MergeFrom(other.BuildingShellList1);
		}
		if (other.OverrideBuildingName1.Length != 0)
		{
			OverrideBuildingName1 = other.OverrideBuildingName1;
		}
		if (other.MachineBytes1.Length != 0)
		{
			// Replaces the bytes as a whole; they are not appended.
			MachineBytes1 = other.MachineBytes1;
		}
		if (other.messageMemory1_ != null)
		{
			if (messageMemory1_ == null)
			{
				messageMemory1_ = new NestedClass();
			}
			MessageMemory1.MergeFrom(other.MessageMemory1);
		}
		if (other.SubscribedToSignals1)
		{
			SubscribedToSignals1 = other.SubscribedToSignals1;
		}
		if (other.SubscribedToMessages1)
		{
			SubscribedToMessages1 = other.SubscribedToMessages1;
		}
		if (other.BuildingDestroyed1)
		{
			BuildingDestroyed1 = other.BuildingDestroyed1;
		}
		if (other.BuiltItemRegistry1)
		{
			BuiltItemRegistry1 = other.BuiltItemRegistry1;
		}
		if (other.SavedMessageMemory1)
		{
			SavedMessageMemory1 = other.SavedMessageMemory1;
		}
		if (other.terrainMaskLeftWhenDestroyed1_ != null)
		{
			if (terrainMaskLeftWhenDestroyed1_ == null)
			{
				terrainMaskLeftWhenDestroyed1_ = new EnumMember();
			}
			TerrainMaskLeftWhenDestroyed1.MergeFrom(other.TerrainMaskLeftWhenDestroyed1);
		}
		if (other.OverrideStructurePoints1 != 0)
		{
			OverrideStructurePoints1 = other.OverrideStructurePoints1;
		}
	}

	/// <summary>
	/// Parses wire data into this instance. Fields already set are not reset first, so parsing into
	/// a used instance merges the new data into it.
	/// </summary>
	[DebuggerNonUserCode]
	public void MergeFrom(CodedInputStream input)
	{
		uint tag;
		// ReadTag returns 0 at the end of the input or of the enclosing length-limited nested
		// message, which ends the loop.
		while ((tag = input.ReadTag()) != 0)
		{
			switch (tag)
			{
			default:
				// Unknown tags, including a known field number sent with the wrong wire type, are
				// skipped and discarded. Nothing keeps them, so they are lost when the message is
				// written again.
				input.SkipLastField();
				break;
			case 8u:
				// Scalar fields take the last value on the wire when a tag repeats.
				IsBridge1 = input.ReadBool();
				break;
			case 16u:
				IsObjectiveTarget1 = input.ReadBool();
				break;
			case 26u:
				PlacedOnBuildingGuid1 = input.ReadString();
				break;
			case 34u:
				EncounterObjectGuid1 = input.ReadString();
				break;
			case 42u:
				// A message field that appears more than once is merged into the same instance,
				// not replaced, which matches how MergeFrom(other) treats nested values.
				if (encounterTags1_ == null)
				{
					encounterTags1_ = new NestedClass();
				}
				input.ReadMessage(encounterTags1_);
				break;
			case 50u:
				if (position1_ == null)
				{
					position1_ = new NestedClass();
				}
				input.ReadMessage(position1_);
				break;
			case 58u:
				if (localPosition1_ == null)
				{
					localPosition1_ = new NestedClass();
				}
				input.ReadMessage(localPosition1_);
				break;
			case 66u:
				if (rotation1_ == null)
				{
					rotation1_ = new NestedClass();
				}
				input.ReadMessage(rotation1_);
				break;
			case 74u:
				EncounterObjectName1 = input.ReadString();
				break;
			case 82u:
				if (losTargetCalcs1_ == null)
				{
					losTargetCalcs1_ = new NestedClass();
				}
				input.ReadMessage(losTargetCalcs1_);
				break;
			case 90u:
				if (losTargetPositions1_ == null)
				{
					losTargetPositions1_ = new FlattenedArray();
				}
				input.ReadMessage(losTargetPositions1_);
				break;
			case 98u:
				if (losTargetPositionHolderList1_ == null)
				{
					losTargetPositionHolderList1_ = new FlattenedArray();
				}
				input.ReadMessage(losTargetPositionHolderList1_);
				break;
			case 106u:
				if (buildingShellList1_ == null)
				{
					buildingShellList1_ = new FlattenedArray();
				}
				input.ReadMessage(buildingShellList1_);
				break;
			case 114u:
				OverrideBuildingName1 = input.ReadString();
				break;
			case 122u:
				MachineBytes1 = input.ReadBytes();
				break;
			// ReadTag returns the decoded varint, so the two bytes 130 and 1 written in WriteTo
			// arrive here as the single value 130.
			case 130u:
				if (messageMemory1_ == null)
				{
					messageMemory1_ = new NestedClass();
				}
				input.ReadMessage(messageMemory1_);
				break;
			case 136u:
				SubscribedToSignals1 = input.ReadBool();
				break;
			case 144u:
				SubscribedToMessages1 = input.ReadBool();
				break;
			case 152u:
				BuildingDestroyed1 = input.ReadBool();
				break;
			case 160u:
				BuiltItemRegistry1 = input.ReadBool();
				break;
			case 168u:
				SavedMessageMemory1 = input.ReadBool();
				break;
			case 178u:
				if (terrainMaskLeftWhenDestroyed1_ == null)
				{
					terrainMaskLeftWhenDestroyed1_ = new EnumMember();
				}
				input.ReadMessage(terrainMaskLeftWhenDestroyed1_);
				break;
			case 184u:
				// Reads a 32-bit value; a ten-byte negative encoding from WriteTo decodes back to
				// the original negative number.
				OverrideStructurePoints1 = input.ReadInt32();
				break;
			}
		}
	}

	/// <summary>
	/// Built with a factory that calls the parameterless constructor, so each parse starts from an
	/// all-default instance.
	/// </summary>
	private static readonly MessageParser<ObstructionGameLogicDataContract> _parser = new MessageParser<ObstructionGameLogicDataContract>(() => new ObstructionGameLogicDataContract());
}
