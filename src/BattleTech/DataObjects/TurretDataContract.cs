/*
 * Holds one turret's saved state as a protobuf message of 59 numbered fields (strings, int32s,
 * floats, bools, two string-to-int maps, and nested NestedClass, EnumMember and FlattenedArray
 * messages) and implements the Google.Protobuf message contract for it directly. Writing emits
 * only fields that differ from their defaults, in field-number order, and CalculateSize must
 * report exactly the bytes WriteTo produces because the library uses it for buffer sizes and
 * length prefixes. Reading goes through Parser or MergeFrom(CodedInputStream), which dispatches on
 * each wire tag, overwrites scalars and merges into nested messages. The copy constructor behind
 * Clone deep-copies nested messages and maps, and Equals and GetHashCode cover the same fields.
 * The raw tags hard-coded in WriteTo, CalculateSize and the parse switch must stay consistent with
 * the field-number constants and the two map codecs.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using System;
using System.Diagnostics;

namespace BattleTech.DataObjects
{
	/// <summary>
	/// Implementing IMessage, IEquatable and IDeepCloneable lets the protobuf library parse, write,
	/// compare and clone this type without reflection. A fresh instance has empty strings, zero
	/// numbers, false flags, null nested messages and two empty maps, which is exactly the state
	/// that serializes to zero bytes.
	/// </summary>
	public sealed class TurretDataContract : IMessage<TurretDataContract>, IMessage, IEquatable<TurretDataContract>, IDeepCloneable<TurretDataContract>
	{
		/// <summary>
		/// Shared parser whose factory builds an empty instance that parsing then fills through
		/// MergeFrom(CodedInputStream), so a message parsed from zero bytes equals a newly
		/// constructed one.
		/// </summary>
		private static readonly MessageParser<TurretDataContract> _parser = new MessageParser<TurretDataContract>(() => new TurretDataContract());

		/// <summary>
		/// Codec for the field 6 map. Each entry is written as its own length-delimited record
		/// under tag 50 (6&lt;&lt;3 | 2). Inside the entry, the key is entry field 1 (tag 10,
		/// string) and the value is entry field 2 (tag 16, varint int32). The same 50 must appear
		/// as a case in the parse switch.
		/// </summary>
		private static readonly MapField<string, int>.Codec _map_lastTargetedPhaseNumberByAttackerGUID1_codec = new MapField<string, int>.Codec(FieldCodec.ForString(10u), FieldCodec.ForInt32(16u), 50u);

		/// <summary>
		/// Same entry layout as the field 6 codec, but under tag 442, which is field 55 with wire
		/// type 2 (55*8 + 2 = 442). WriteTo, CalculateSize and the parse switch reach this map only
		/// through this codec.
		/// </summary>
		private static readonly MapField<string, int>.Codec _map_ghostSpotCounts1_codec = new MapField<string, int>.Codec(FieldCodec.ForString(10u), FieldCodec.ForInt32(16u), 442u);

		/// <summary>
		/// Field numbers are public so other code can name fields without the descriptor. Each
		/// number fixes the wire tag; here 1&lt;&lt;3 | 2 = 10 for a length-delimited string.
		/// Changing a number makes stored or transmitted messages unreadable for that field.
		/// </summary>
		public const int InternalUid1FieldNumber = 1;

		/// <summary>
		/// String fields start empty rather than null and their setters reject null. This keeps
		/// every string non-null for the life of the instance, so the class reads .Length
		/// everywhere without a null check.
		/// </summary>
		private string internalUid1_ = "";

		public const int EncounterTags1FieldNumber = 2;

		/// <summary>
		/// Nested message fields start null, and null means absent. WriteTo and CalculateSize skip
		/// them, Equals treats two nulls as equal, and MergeFrom creates an instance here only when
		/// the other side has one.
		/// </summary>
		private NestedClass encounterTags1_;

		public const int StatCollection1FieldNumber = 3;

		private NestedClass statCollection1_;

		/// <summary>
		/// Int32 field 4 uses varint wire type 0, giving tag 4&lt;&lt;3 = 32. A value of 0 is never
		/// written, so after a round trip a zero and a missing field look the same.
		/// </summary>
		public const int LastTargetedPhaseNumber1FieldNumber = 4;

		private int lastTargetedPhaseNumber1_;

		public const int MostRecentMeleeTarget1FieldNumber = 5;

		private NestedClass mostRecentMeleeTarget1_;

		public const int LastTargetedPhaseNumberByAttackerGUID1FieldNumber = 6;

		/// <summary>
		/// Readonly map with no setter. Callers add or remove entries through the getter. Only the
		/// copy constructor replaces this instance, which a constructor is allowed to do with a
		/// readonly field.
		/// </summary>
		private readonly MapField<string, int> lastTargetedPhaseNumberByAttackerGUID1_ = new MapField<string, int>();

		public const int CurrentPosition1FieldNumber = 7;

		/// <summary>
		/// Field 7 nested message: 7&lt;&lt;3 | 2 = 58, a single tag byte.
		/// </summary>
		private NestedClass currentPosition1_;

		public const int CurrentRotation1FieldNumber = 8;

		private NestedClass currentRotation1_;

		public const int JumpedLastRound1FieldNumber = 9;

		/// <summary>
		/// Bools use varint wire type 0; field 9 gives tag 9&lt;&lt;3 = 72. That is one tag byte
		/// plus one value byte, which is why CalculateSize adds 1 + 1 when the flag is set. Only
		/// true is ever written.
		/// </summary>
		private bool jumpedLastRound1_;

		public const int SprintedLastRound1FieldNumber = 10;

		private bool sprintedLastRound1_;

		public const int MovedLastRound1FieldNumber = 11;

		private bool movedLastRound1_;

		public const int BracedLastRound1FieldNumber = 12;

		private bool bracedLastRound1_;

		public const int SensorShadowedLastRound1FieldNumber = 13;

		private bool sensorShadowedLastRound1_;

		public const int HasFiredThisRound1FieldNumber = 14;

		private bool hasFiredThisRound1_;

		public const int NeedsInstabilityCheck1FieldNumber = 15;

		private bool needsInstabilityCheck1_;

		/// <summary>
		/// Field 16 is the first field needing a two-byte tag. 16&lt;&lt;3 = 128 does not fit in
		/// seven bits, so it goes on the wire as the varint bytes 128, 1 and CalculateSize charges
		/// 2 + 1 for it.
		/// </summary>
		public const int IsUnsteady1FieldNumber = 16;

		private bool isUnsteady1_;

		public const int HasSpottedEnemiesVO1FieldNumber = 17;

		private bool hasSpottedEnemiesVO1_;

		public const int OverriddenPilotDisplayName1FieldNumber = 18;

		private string overriddenPilotDisplayName1_ = "";

		public const int UnderscoreIsShutDown1FieldNumber = 19;

		private bool underscoreIsShutDown1_;

		public const int SerializableHasHandledDeath1FieldNumber = 20;

		private bool serializableHasHandledDeath1_;

		public const int SerializableDeathMethod1FieldNumber = 21;

		/// <summary>
		/// EnumMember is carried as a nested message (wire type 2, tag 21*8 + 2 = 170), not as a
		/// protobuf enum. It follows the same null-means-absent, clone and merge rules as the
		/// NestedClass fields.
		/// </summary>
		private EnumMember serializableDeathMethod1_;

		public const int SerializableDeathLocation1FieldNumber = 22;

		private int serializableDeathLocation1_;

		public const int UnderscoreTeamID1FieldNumber = 23;

		private string underscoreTeamID1_ = "";

		public const int UnderscoreSpawnerID1FieldNumber = 24;

		private string underscoreSpawnerID1_ = "";

		public const int UnderscoreLanceID1FieldNumber = 25;

		private string underscoreLanceID1_ = "";

		public const int ImaginaryLaserWeapon1FieldNumber = 26;

		private NestedClass imaginaryLaserWeapon1_;

		public const int Weapons1FieldNumber = 27;

		/// <summary>
		/// FlattenedArray fields are nested messages as well. Field 27 gives 27*8 + 2 = 218,
		/// written as the bytes 218, 1.
		/// </summary>
		private FlattenedArray weapons1_;

		public const int AmmoBoxes1FieldNumber = 28;

		private FlattenedArray ammoBoxes1_;

		public const int Jumpjets1FieldNumber = 29;

		private FlattenedArray jumpjets1_;

		public const int BehaviorTree1FieldNumber = 30;

		/// <summary>
		/// Field 30 nested message: 30*8 + 2 = 242, written as 242, 1.
		/// </summary>
		private NestedClass behaviorTree1_;

		public const int Initiative1FieldNumber = 31;

		/// <summary>
		/// Field 31 int32: 31*8 = 248, the largest tag whose second varint byte is 1 (written as
		/// 248, 1).
		/// </summary>
		private int initiative1_;

		public const int IsInterruptActor1FieldNumber = 32;

		/// <summary>
		/// Field 32 starts the next tag range: 32&lt;&lt;3 = 256 is written as the bytes 128, 2.
		/// </summary>
		private bool isInterruptActor1_;

		public const int HasActivatedThisRound1FieldNumber = 33;

		private bool hasActivatedThisRound1_;

		public const int HasBegunActivation1FieldNumber = 34;

		private bool hasBegunActivation1_;

		public const int HasMovedThisRound1FieldNumber = 35;

		private bool hasMovedThisRound1_;

		public const int StoodUpThisRound1FieldNumber = 36;

		private bool stoodUpThisRound1_;

		public const int ThisUnitChecksEncounterCells1FieldNumber = 37;

		private bool thisUnitChecksEncounterCells1_;

		public const int StartingArmor1FieldNumber = 38;

		/// <summary>
		/// Floats use fixed32 wire type 5. Field 38 therefore has tag 38*8 + 5 = 309 (bytes 181,
		/// 2), and the value always takes four bytes, hence 2 + 4 in CalculateSize.
		/// </summary>
		private float startingArmor1_;

		public const int StartingStructure1FieldNumber = 39;

		private float startingStructure1_;

		public const int EvasivePipsTotal1FieldNumber = 40;

		private int evasivePipsTotal1_;

		public const int EvasivePipsCurrent1FieldNumber = 41;

		private int evasivePipsCurrent1_;

		public const int DistMovedThisRound1FieldNumber = 42;

		/// <summary>
		/// Field 42 float: 42*8 + 5 = 341, written as 213, 2.
		/// </summary>
		private float distMovedThisRound1_;

		public const int MoveRestrictedRegionID1FieldNumber = 43;

		private string moveRestrictedRegionID1_ = "";

		public const int MoveRestrictAngle1FieldNumber = 44;

		private bool moveRestrictAngle1_;

		public const int MoveRestrictedLookTarget1FieldNumber = 45;

		private NestedClass moveRestrictedLookTarget1_;

		public const int MoveRestrictedDegreesAllowed1FieldNumber = 46;

		/// <summary>
		/// Field 46 float: 46*8 + 5 = 373, written as 245, 2.
		/// </summary>
		private float moveRestrictedDegreesAllowed1_;

		public const int ForceMeleeMovesOnly1FieldNumber = 47;

		private bool forceMeleeMovesOnly1_;

		public const int CustomHeraldryDef1FieldNumber = 48;

		/// <summary>
		/// Field 48 is the first tag whose second byte is 3: 48*8 + 2 = 386 encodes as 130, 3.
		/// </summary>
		private NestedClass customHeraldryDef1_;

		public const int PreviousPosition1FieldNumber = 49;

		private NestedClass previousPosition1_;

		public const int PreviousRotation1FieldNumber = 50;

		private NestedClass previousRotation1_;

		public const int WasMeleedSinceLastActivation1FieldNumber = 51;

		private bool wasMeleedSinceLastActivation1_;

		public const int ReceivedSolidDamageSinceLastActivation1FieldNumber = 52;

		private bool receivedSolidDamageSinceLastActivation1_;

		public const int MeleeAttackedLastRound1FieldNumber = 53;

		private bool meleeAttackedLastRound1_;

		public const int IsEntrenched1FieldNumber = 54;

		private bool isEntrenched1_;

		public const int GhostSpotCounts1FieldNumber = 55;

		/// <summary>
		/// Second string-to-int map, field 55, encoded only through _map_ghostSpotCounts1_codec.
		/// Like the field 6 map it is readonly and reached only through its getter.
		/// </summary>
		private readonly MapField<string, int> ghostSpotCounts1_ = new MapField<string, int>();

		public const int IsPilotable1FieldNumber = 56;

		/// <summary>
		/// Field 56 bool: 56*8 = 448, written as 192, 3.
		/// </summary>
		private bool isPilotable1_;

		public const int GhostSpotCounts2FieldNumber = 57;

		/// <summary>
		/// Field 57 is a separate FlattenedArray message, independent of the field 55 map. The two
		/// are serialized side by side, and nothing in this class copies data between them.
		/// </summary>
		private FlattenedArray ghostSpotCounts2_;

		public const int LoadedComponentAbilityStates1FieldNumber = 58;

		private FlattenedArray loadedComponentAbilityStates1_;

		public const int SerializedStatHistory1FieldNumber = 59;

		/// <summary>
		/// Highest field number. 59*8 + 2 = 474 is written as 218, 3, and any tag above it falls to
		/// the parser's default branch.
		/// </summary>
		private NestedClass serializedStatHistory1_;

		/// <summary>
		/// Entry point for parsing, for example Parser.ParseFrom on a byte array. It returns the
		/// same static parser on every call.
		/// </summary>
		[DebuggerNonUserCode]
		public static MessageParser<TurretDataContract> Parser
		{
			get
			{
				return _parser;
			}
		}

		/// <summary>
		/// Looks this message up at position 136 in the file-level descriptor's message list, so
		/// that list's order must match this type. Reflection-based tools such as JsonFormatter use
		/// it to find field names and types.
		/// </summary>
		[DebuggerNonUserCode]
		public static MessageDescriptor Descriptor
		{
			get
			{
				return DataObjectsReflection.Descriptor.MessageTypes[136];
			}
		}

		/// <summary>
		/// Explicit interface implementation that hands IMessage callers the same static
		/// descriptor.
		/// </summary>
		[DebuggerNonUserCode]
		MessageDescriptor IMessage.Descriptor
		{
			get
			{
				return Descriptor;
			}
		}

		/// <summary>
		/// Leaves every field at its default. Both the parser factory and the copy constructor
		/// start from here.
		/// </summary>
		[DebuggerNonUserCode]
		public TurretDataContract()
		{
		}

		/// <summary>
		/// Deep copy. Scalars and strings are assigned directly; strings are immutable, so sharing
		/// them has no effect. Nested messages are cloned only when present, so null stays null.
		/// Both maps are cloned, so the copy can change without touching other. A null other throws
		/// NullReferenceException at the first field access.
		/// </summary>
		[DebuggerNonUserCode]
		public TurretDataContract(TurretDataContract other)
			: this()
		{
			internalUid1_ = other.internalUid1_;
			// Tests the backing field but reads and clones through the property, which returns the
			// same object. The setter then stores the clone, never other's instance.
			EncounterTags1 = ((other.encounterTags1_ != null) ? other.EncounterTags1.Clone() : null);
			StatCollection1 = ((other.statCollection1_ != null) ? other.StatCollection1.Clone() : null);
			lastTargetedPhaseNumber1_ = other.lastTargetedPhaseNumber1_;
			MostRecentMeleeTarget1 = ((other.mostRecentMeleeTarget1_ != null) ? other.MostRecentMeleeTarget1.Clone() : null);
			// Replaces the empty map created by the field initializer with a clone of other's map.
			lastTargetedPhaseNumberByAttackerGUID1_ = other.lastTargetedPhaseNumberByAttackerGUID1_.Clone();
			CurrentPosition1 = ((other.currentPosition1_ != null) ? other.CurrentPosition1.Clone() : null);
			CurrentRotation1 = ((other.currentRotation1_ != null) ? other.CurrentRotation1.Clone() : null);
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
			SerializableDeathMethod1 = ((other.serializableDeathMethod1_ != null) ? other.SerializableDeathMethod1.Clone() : null);
			serializableDeathLocation1_ = other.serializableDeathLocation1_;
			underscoreTeamID1_ = other.underscoreTeamID1_;
			underscoreSpawnerID1_ = other.underscoreSpawnerID1_;
			underscoreLanceID1_ = other.underscoreLanceID1_;
			ImaginaryLaserWeapon1 = ((other.imaginaryLaserWeapon1_ != null) ? other.ImaginaryLaserWeapon1.Clone() : null);
			Weapons1 = ((other.weapons1_ != null) ? other.Weapons1.Clone() : null);
			AmmoBoxes1 = ((other.ammoBoxes1_ != null) ? other.AmmoBoxes1.Clone() : null);
			Jumpjets1 = ((other.jumpjets1_ != null) ? other.Jumpjets1.Clone() : null);
			BehaviorTree1 = ((other.behaviorTree1_ != null) ? other.BehaviorTree1.Clone() : null);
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
			MoveRestrictedLookTarget1 = ((other.moveRestrictedLookTarget1_ != null) ? other.MoveRestrictedLookTarget1.Clone() : null);
			moveRestrictedDegreesAllowed1_ = other.moveRestrictedDegreesAllowed1_;
			forceMeleeMovesOnly1_ = other.forceMeleeMovesOnly1_;
			CustomHeraldryDef1 = ((other.customHeraldryDef1_ != null) ? other.CustomHeraldryDef1.Clone() : null);
			PreviousPosition1 = ((other.previousPosition1_ != null) ? other.PreviousPosition1.Clone() : null);
			PreviousRotation1 = ((other.previousRotation1_ != null) ? other.PreviousRotation1.Clone() : null);
			wasMeleedSinceLastActivation1_ = other.wasMeleedSinceLastActivation1_;
			receivedSolidDamageSinceLastActivation1_ = other.receivedSolidDamageSinceLastActivation1_;
			meleeAttackedLastRound1_ = other.meleeAttackedLastRound1_;
			isEntrenched1_ = other.isEntrenched1_;
			// The obsolete field 55 map is cloned like the field 6 map, so copies carry it along.
			ghostSpotCounts1_ = other.ghostSpotCounts1_.Clone();
			isPilotable1_ = other.isPilotable1_;
			GhostSpotCounts2 = ((other.ghostSpotCounts2_ != null) ? other.GhostSpotCounts2.Clone() : null);
			LoadedComponentAbilityStates1 = ((other.loadedComponentAbilityStates1_ != null) ? other.LoadedComponentAbilityStates1.Clone() : null);
			SerializedStatHistory1 = ((other.serializedStatHistory1_ != null) ? other.SerializedStatHistory1.Clone() : null);
		}

		/// <summary>
		/// Returns a copy built by the copy constructor. Each nested message and map is copied
		/// through its own Clone rather than shared, so replacing or editing them on the copy
		/// leaves this instance alone.
		/// </summary>
		[DebuggerNonUserCode]
		public TurretDataContract Clone()
		{
			return new TurretDataContract(this);
		}

		/// <summary>
		/// Assigning null throws from ProtoPreconditions.CheckNotNull. Use an empty string to clear
		/// the value, which WriteTo then omits. The non-null rule is what lets Equals, GetHashCode,
		/// WriteTo and CalculateSize read .Length safely.
		/// </summary>
		[DebuggerNonUserCode]
		public string InternalUid1
		{
			get
			{
				return internalUid1_;
			}
			set
			{
				internalUid1_ = ProtoPreconditions.CheckNotNull(value, "value");
			}
		}

		/// <summary>
		/// No null check: assigning null removes the nested message, so it is neither written nor
		/// counted in the size.
		/// </summary>
		[DebuggerNonUserCode]
		public NestedClass EncounterTags1
		{
			get
			{
				return encounterTags1_;
			}
			set
			{
				encounterTags1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public NestedClass StatCollection1
		{
			get
			{
				return statCollection1_;
			}
			set
			{
				statCollection1_ = value;
			}
		}

		/// <summary>
		/// Zero is treated as unset, so MergeFrom from another message can never set this back to 0
		/// once it holds a non-zero value.
		/// </summary>
		[DebuggerNonUserCode]
		public int LastTargetedPhaseNumber1
		{
			get
			{
				return lastTargetedPhaseNumber1_;
			}
			set
			{
				lastTargetedPhaseNumber1_ = value;
			}
		}

		/// <summary>
		/// Marked obsolete, yet still written, read, compared, hashed, cloned and merged like any
		/// other field. The attribute changes no behaviour inside this class.
		/// </summary>
		[DebuggerNonUserCode]
		[Obsolete]
		public NestedClass MostRecentMeleeTarget1
		{
			get
			{
				return mostRecentMeleeTarget1_;
			}
			set
			{
				mostRecentMeleeTarget1_ = value;
			}
		}

		/// <summary>
		/// Getter only. Edits go into the returned map itself, and the same instance is serialized
		/// by WriteTo and filled by parsing.
		/// </summary>
		[DebuggerNonUserCode]
		public MapField<string, int> LastTargetedPhaseNumberByAttackerGUID1
		{
			get
			{
				return lastTargetedPhaseNumberByAttackerGUID1_;
			}
		}

		/// <summary>
		/// The getter returns the stored instance, not a copy, so changes made through it alter
		/// this message. Clone gives an independent copy.
		/// </summary>
		[DebuggerNonUserCode]
		public NestedClass CurrentPosition1
		{
			get
			{
				return currentPosition1_;
			}
			set
			{
				currentPosition1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public NestedClass CurrentRotation1
		{
			get
			{
				return currentRotation1_;
			}
			set
			{
				currentRotation1_ = value;
			}
		}

		/// <summary>
		/// False is the default and is never written. Parsing input that omits field 9 leaves the
		/// flag false, or unchanged if the instance was already set.
		/// </summary>
		[DebuggerNonUserCode]
		public bool JumpedLastRound1
		{
			get
			{
				return jumpedLastRound1_;
			}
			set
			{
				jumpedLastRound1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public bool SprintedLastRound1
		{
			get
			{
				return sprintedLastRound1_;
			}
			set
			{
				sprintedLastRound1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public bool MovedLastRound1
		{
			get
			{
				return movedLastRound1_;
			}
			set
			{
				movedLastRound1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public bool BracedLastRound1
		{
			get
			{
				return bracedLastRound1_;
			}
			set
			{
				bracedLastRound1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public bool SensorShadowedLastRound1
		{
			get
			{
				return sensorShadowedLastRound1_;
			}
			set
			{
				sensorShadowedLastRound1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public bool HasFiredThisRound1
		{
			get
			{
				return hasFiredThisRound1_;
			}
			set
			{
				hasFiredThisRound1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public bool NeedsInstabilityCheck1
		{
			get
			{
				return needsInstabilityCheck1_;
			}
			set
			{
				needsInstabilityCheck1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public bool IsUnsteady1
		{
			get
			{
				return isUnsteady1_;
			}
			set
			{
				isUnsteady1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public bool HasSpottedEnemiesVO1
		{
			get
			{
				return hasSpottedEnemiesVO1_;
			}
			set
			{
				hasSpottedEnemiesVO1_ = value;
			}
		}

		/// <summary>
		/// Same non-null rule as InternalUid1. When non-empty, the value is written under the
		/// two-byte tag 146, 1 (field 18).
		/// </summary>
		[DebuggerNonUserCode]
		public string OverriddenPilotDisplayName1
		{
			get
			{
				return overriddenPilotDisplayName1_;
			}
			set
			{
				overriddenPilotDisplayName1_ = ProtoPreconditions.CheckNotNull(value, "value");
			}
		}

		[DebuggerNonUserCode]
		public bool UnderscoreIsShutDown1
		{
			get
			{
				return underscoreIsShutDown1_;
			}
			set
			{
				underscoreIsShutDown1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public bool SerializableHasHandledDeath1
		{
			get
			{
				return serializableHasHandledDeath1_;
			}
			set
			{
				serializableHasHandledDeath1_ = value;
			}
		}

		/// <summary>
		/// Unlike the string setters, there is no null check; null means no death-method message is
		/// stored.
		/// </summary>
		[DebuggerNonUserCode]
		public EnumMember SerializableDeathMethod1
		{
			get
			{
				return serializableDeathMethod1_;
			}
			set
			{
				serializableDeathMethod1_ = value;
			}
		}

		/// <summary>
		/// Varint int32 under tag 176, 1 (field 22). Zero is not written and cannot be merged in
		/// over a non-zero value.
		/// </summary>
		[DebuggerNonUserCode]
		public int SerializableDeathLocation1
		{
			get
			{
				return serializableDeathLocation1_;
			}
			set
			{
				serializableDeathLocation1_ = value;
			}
		}

		/// <summary>
		/// Non-null rule as for every string field. Field 23 is written as 186, 1 with a length
		/// prefix.
		/// </summary>
		[DebuggerNonUserCode]
		public string UnderscoreTeamID1
		{
			get
			{
				return underscoreTeamID1_;
			}
			set
			{
				underscoreTeamID1_ = ProtoPreconditions.CheckNotNull(value, "value");
			}
		}

		[DebuggerNonUserCode]
		public string UnderscoreSpawnerID1
		{
			get
			{
				return underscoreSpawnerID1_;
			}
			set
			{
				underscoreSpawnerID1_ = ProtoPreconditions.CheckNotNull(value, "value");
			}
		}

		[DebuggerNonUserCode]
		public string UnderscoreLanceID1
		{
			get
			{
				return underscoreLanceID1_;
			}
			set
			{
				underscoreLanceID1_ = ProtoPreconditions.CheckNotNull(value, "value");
			}
		}

		[DebuggerNonUserCode]
		public NestedClass ImaginaryLaserWeapon1
		{
			get
			{
				return imaginaryLaserWeapon1_;
			}
			set
			{
				imaginaryLaserWeapon1_ = value;
			}
		}

		/// <summary>
		/// Assignment replaces the whole FlattenedArray reference, while MergeFrom merges into the
		/// existing one instead.
		/// </summary>
		[DebuggerNonUserCode]
		public FlattenedArray Weapons1
		{
			get
			{
				return weapons1_;
			}
			set
			{
				weapons1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public FlattenedArray AmmoBoxes1
		{
			get
			{
				return ammoBoxes1_;
			}
			set
			{
				ammoBoxes1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public FlattenedArray Jumpjets1
		{
			get
			{
				return jumpjets1_;
			}
			set
			{
				jumpjets1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public NestedClass BehaviorTree1
		{
			get
			{
				return behaviorTree1_;
			}
			set
			{
				behaviorTree1_ = value;
			}
		}

		/// <summary>
		/// Written as a varint. WriteInt32 sign-extends negative values to ten bytes and
		/// ComputeInt32Size reports the same length, so a negative initiative costs more bytes than
		/// a small positive one.
		/// </summary>
		[DebuggerNonUserCode]
		public int Initiative1
		{
			get
			{
				return initiative1_;
			}
			set
			{
				initiative1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public bool IsInterruptActor1
		{
			get
			{
				return isInterruptActor1_;
			}
			set
			{
				isInterruptActor1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public bool HasActivatedThisRound1
		{
			get
			{
				return hasActivatedThisRound1_;
			}
			set
			{
				hasActivatedThisRound1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public bool HasBegunActivation1
		{
			get
			{
				return hasBegunActivation1_;
			}
			set
			{
				hasBegunActivation1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public bool HasMovedThisRound1
		{
			get
			{
				return hasMovedThisRound1_;
			}
			set
			{
				hasMovedThisRound1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public bool StoodUpThisRound1
		{
			get
			{
				return stoodUpThisRound1_;
			}
			set
			{
				stoodUpThisRound1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public bool ThisUnitChecksEncounterCells1
		{
			get
			{
				return thisUnitChecksEncounterCells1_;
			}
			set
			{
				thisUnitChecksEncounterCells1_ = value;
			}
		}

		/// <summary>
		/// Zero counts as unset. A value of 0f is skipped on write and in MergeFrom, so a merge can
		/// never lower a non-zero value to zero.
		/// </summary>
		[DebuggerNonUserCode]
		public float StartingArmor1
		{
			get
			{
				return startingArmor1_;
			}
			set
			{
				startingArmor1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public float StartingStructure1
		{
			get
			{
				return startingStructure1_;
			}
			set
			{
				startingStructure1_ = value;
			}
		}

		/// <summary>
		/// Total and current pips are independent fields; nothing in this class relates one to the
		/// other.
		/// </summary>
		[DebuggerNonUserCode]
		public int EvasivePipsTotal1
		{
			get
			{
				return evasivePipsTotal1_;
			}
			set
			{
				evasivePipsTotal1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public int EvasivePipsCurrent1
		{
			get
			{
				return evasivePipsCurrent1_;
			}
			set
			{
				evasivePipsCurrent1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public float DistMovedThisRound1
		{
			get
			{
				return distMovedThisRound1_;
			}
			set
			{
				distMovedThisRound1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public string MoveRestrictedRegionID1
		{
			get
			{
				return moveRestrictedRegionID1_;
			}
			set
			{
				moveRestrictedRegionID1_ = ProtoPreconditions.CheckNotNull(value, "value");
			}
		}

		[DebuggerNonUserCode]
		public bool MoveRestrictAngle1
		{
			get
			{
				return moveRestrictAngle1_;
			}
			set
			{
				moveRestrictAngle1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public NestedClass MoveRestrictedLookTarget1
		{
			get
			{
				return moveRestrictedLookTarget1_;
			}
			set
			{
				moveRestrictedLookTarget1_ = value;
			}
		}

		/// <summary>
		/// Any float is stored as given, including NaN. Equals then treats two distinct messages
		/// holding NaN here as unequal.
		/// </summary>
		[DebuggerNonUserCode]
		public float MoveRestrictedDegreesAllowed1
		{
			get
			{
				return moveRestrictedDegreesAllowed1_;
			}
			set
			{
				moveRestrictedDegreesAllowed1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public bool ForceMeleeMovesOnly1
		{
			get
			{
				return forceMeleeMovesOnly1_;
			}
			set
			{
				forceMeleeMovesOnly1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public NestedClass CustomHeraldryDef1
		{
			get
			{
				return customHeraldryDef1_;
			}
			set
			{
				customHeraldryDef1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public NestedClass PreviousPosition1
		{
			get
			{
				return previousPosition1_;
			}
			set
			{
				previousPosition1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public NestedClass PreviousRotation1
		{
			get
			{
				return previousRotation1_;
			}
			set
			{
				previousRotation1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public bool WasMeleedSinceLastActivation1
		{
			get
			{
				return wasMeleedSinceLastActivation1_;
			}
			set
			{
				wasMeleedSinceLastActivation1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public bool ReceivedSolidDamageSinceLastActivation1
		{
			get
			{
				return receivedSolidDamageSinceLastActivation1_;
			}
			set
			{
				receivedSolidDamageSinceLastActivation1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public bool MeleeAttackedLastRound1
		{
			get
			{
				return meleeAttackedLastRound1_;
			}
			set
			{
				meleeAttackedLastRound1_ = value;
			}
		}

		[DebuggerNonUserCode]
		public bool IsEntrenched1
		{
			get
			{
				return isEntrenched1_;
			}
			set
			{
				isEntrenched1_ = value;
			}
		}

		/// <summary>
		/// Obsolete accessor for the field 55 map. The map still takes part in Equals, GetHashCode,
		/// WriteTo, CalculateSize, both MergeFrom overloads and cloning.
		/// </summary>
		[DebuggerNonUserCode]
		[Obsolete]
		public MapField<string, int> GhostSpotCounts1
		{
			get
			{
				return ghostSpotCounts1_;
			}
		}

		[DebuggerNonUserCode]
		public bool IsPilotable1
		{
			get
			{
				return isPilotable1_;
			}
			set
			{
				isPilotable1_ = value;
			}
		}

		/// <summary>
		/// A separate field 57 message, unrelated in code to the field 55 map; both can be present
		/// at once.
		/// </summary>
		[DebuggerNonUserCode]
		public FlattenedArray GhostSpotCounts2
		{
			get
			{
				return ghostSpotCounts2_;
			}
			set
			{
				ghostSpotCounts2_ = value;
			}
		}

		[DebuggerNonUserCode]
		public FlattenedArray LoadedComponentAbilityStates1
		{
			get
			{
				return loadedComponentAbilityStates1_;
			}
			set
			{
				loadedComponentAbilityStates1_ = value;
			}
		}

		/// <summary>
		/// Last field, number 59. It follows the same null-means-absent handling as the other
		/// nested messages.
		/// </summary>
		[DebuggerNonUserCode]
		public NestedClass SerializedStatHistory1
		{
			get
			{
				return serializedStatHistory1_;
			}
			set
			{
				serializedStatHistory1_ = value;
			}
		}

		/// <summary>
		/// The as-cast turns any argument that is not a TurretDataContract into null, which the
		/// typed overload answers with false.
		/// </summary>
		[DebuggerNonUserCode]
		public override bool Equals(object other)
		{
			return Equals(other as TurretDataContract);
		}

		/// <summary>
		/// Compares field by field in field-number order and returns false at the first difference.
		/// Nested messages go through object.Equals, which is true for two nulls and otherwise
		/// calls their own Equals. Maps compare entries rather than instance identity.
		/// </summary>
		[DebuggerNonUserCode]
		public bool Equals(TurretDataContract other)
		{
			if (other == null)
			{
				return false;
			}
			// The reference check lets a message equal itself even when a float field holds NaN,
			// which would fail the != comparisons further down.
			if (object.ReferenceEquals(other, this))
			{
				return true;
			}
			// String != in C# compares values ordinally, not references, so equal text from
			// different sources matches.
			if (InternalUid1 != other.InternalUid1)
			{
				return false;
			}
			if (!object.Equals(EncounterTags1, other.EncounterTags1))
			{
				return false;
			}
			if (!object.Equals(StatCollection1, other.StatCollection1))
			{
				return false;
			}
			if (LastTargetedPhaseNumber1 != other.LastTargetedPhaseNumber1)
			{
				return false;
			}
			if (!object.Equals(MostRecentMeleeTarget1, other.MostRecentMeleeTarget1))
			{
				return false;
			}
			// Two separately built maps with the same key-value pairs compare equal here.
			if (!LastTargetedPhaseNumberByAttackerGUID1.Equals(other.LastTargetedPhaseNumberByAttackerGUID1))
			{
				return false;
			}
			if (!object.Equals(CurrentPosition1, other.CurrentPosition1))
			{
				return false;
			}
			if (!object.Equals(CurrentRotation1, other.CurrentRotation1))
			{
				return false;
			}
			if (JumpedLastRound1 != other.JumpedLastRound1)
			{
				return false;
			}
			if (SprintedLastRound1 != other.SprintedLastRound1)
			{
				return false;
			}
			if (MovedLastRound1 != other.MovedLastRound1)
			{
				return false;
			}
			if (BracedLastRound1 != other.BracedLastRound1)
			{
				return false;
			}
			if (SensorShadowedLastRound1 != other.SensorShadowedLastRound1)
			{
				return false;
			}
			if (HasFiredThisRound1 != other.HasFiredThisRound1)
			{
				return false;
			}
			if (NeedsInstabilityCheck1 != other.NeedsInstabilityCheck1)
			{
				return false;
			}
			if (IsUnsteady1 != other.IsUnsteady1)
			{
				return false;
			}
			if (HasSpottedEnemiesVO1 != other.HasSpottedEnemiesVO1)
			{
				return false;
			}
			if (OverriddenPilotDisplayName1 != other.OverriddenPilotDisplayName1)
			{
				return false;
			}
			if (UnderscoreIsShutDown1 != other.UnderscoreIsShutDown1)
			{
				return false;
			}
			if (SerializableHasHandledDeath1 != other.SerializableHasHandledDeath1)
			{
				return false;
			}
			if (!object.Equals(SerializableDeathMethod1, other.SerializableDeathMethod1))
			{
				return false;
			}
			if (SerializableDeathLocation1 != other.SerializableDeathLocation1)
			{
				return false;
			}
			if (UnderscoreTeamID1 != other.UnderscoreTeamID1)
			{
				return false;
			}
			if (UnderscoreSpawnerID1 != other.UnderscoreSpawnerID1)
			{
				return false;
			}
			if (UnderscoreLanceID1 != other.UnderscoreLanceID1)
			{
				return false;
			}
			if (!object.Equals(ImaginaryLaserWeapon1, other.ImaginaryLaserWeapon1))
			{
				return false;
			}
			// object.Equals handles null on either side before calling FlattenedArray.Equals.
			if (!object.Equals(Weapons1, other.Weapons1))
			{
				return false;
			}
			if (!object.Equals(AmmoBoxes1, other.AmmoBoxes1))
			{
				return false;
			}
			if (!object.Equals(Jumpjets1, other.Jumpjets1))
			{
				return false;
			}
			if (!object.Equals(BehaviorTree1, other.BehaviorTree1))
			{
				return false;
			}
			if (Initiative1 != other.Initiative1)
			{
				return false;
			}
			if (IsInterruptActor1 != other.IsInterruptActor1)
			{
				return false;
			}
			if (HasActivatedThisRound1 != other.HasActivatedThisRound1)
			{
				return false;
			}
			if (HasBegunActivation1 != other.HasBegunActivation1)
			{
				return false;
			}
			if (HasMovedThisRound1 != other.HasMovedThisRound1)
			{
				return false;
			}
			if (StoodUpThisRound1 != other.StoodUpThisRound1)
			{
				return false;
			}
			if (ThisUnitChecksEncounterCells1 != other.ThisUnitChecksEncounterCells1)
			{
				return false;
			}
			// Floats compare with !=. So 0f and -0f count as equal, and NaN never equals NaN; for
			// example, two clones both holding NaN armour are unequal.
			if (StartingArmor1 != other.StartingArmor1)
			{
				return false;
			}
			if (StartingStructure1 != other.StartingStructure1)
			{
				return false;
			}
			if (EvasivePipsTotal1 != other.EvasivePipsTotal1)
			{
				return false;
			}
			if (EvasivePipsCurrent1 != other.EvasivePipsCurrent1)
			{
				return false;
			}
			if (DistMovedThisRound1 != other.DistMovedThisRound1)
			{
				return false;
			}
			if (MoveRestrictedRegionID1 != other.MoveRestrictedRegionID1)
			{
				return false;
			}
			if (MoveRestrictAngle1 != other.MoveRestrictAngle1)
			{
				return false;
			}
			if (!object.Equals(MoveRestrictedLookTarget1, other.MoveRestrictedLookTarget1))
			{
				return false;
			}
			if (MoveRestrictedDegreesAllowed1 != other.MoveRestrictedDegreesAllowed1)
			{
				return false;
			}
			if (ForceMeleeMovesOnly1 != other.ForceMeleeMovesOnly1)
			{
				return false;
			}
			if (!object.Equals(CustomHeraldryDef1, other.CustomHeraldryDef1))
			{
				return false;
			}
			if (!object.Equals(PreviousPosition1, other.PreviousPosition1))
			{
				return false;
			}
			if (!object.Equals(PreviousRotation1, other.PreviousRotation1))
			{
				return false;
			}
			if (WasMeleedSinceLastActivation1 != other.WasMeleedSinceLastActivation1)
			{
				return false;
			}
			if (ReceivedSolidDamageSinceLastActivation1 != other.ReceivedSolidDamageSinceLastActivation1)
			{
				return false;
			}
			if (MeleeAttackedLastRound1 != other.MeleeAttackedLastRound1)
			{
				return false;
			}
			if (IsEntrenched1 != other.IsEntrenched1)
			{
				return false;
			}
			// The obsolete map still takes part in equality, so messages differing only in it are
			// unequal.
			if (!GhostSpotCounts1.Equals(other.GhostSpotCounts1))
			{
				return false;
			}
			if (IsPilotable1 != other.IsPilotable1)
			{
				return false;
			}
			if (!object.Equals(GhostSpotCounts2, other.GhostSpotCounts2))
			{
				return false;
			}
			if (!object.Equals(LoadedComponentAbilityStates1, other.LoadedComponentAbilityStates1))
			{
				return false;
			}
			if (!object.Equals(SerializedStatHistory1, other.SerializedStatHistory1))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Starts at 1 and XORs in the hash of each field that is not at its default, skipping
		/// exactly what WriteTo skips, so equal messages get equal hashes. XOR is
		/// order-independent, and each true flag contributes true.GetHashCode() = 1. Setting only
		/// JumpedLastRound1 and MovedLastRound1 therefore gives 1 ^ 1 ^ 1 = 1 before the map hashes
		/// are mixed in, the same as setting neither; hash codes are allowed to collide like this.
		/// </summary>
		[DebuggerNonUserCode]
		public override int GetHashCode()
		{
			int hash = 1;
			// A zero-length string is skipped, matching WriteTo.
			if (InternalUid1.Length != 0)
			{
				hash ^= InternalUid1.GetHashCode();
			}
			if (encounterTags1_ != null)
			{
				hash ^= EncounterTags1.GetHashCode();
			}
			if (statCollection1_ != null)
			{
				hash ^= StatCollection1.GetHashCode();
			}
			if (LastTargetedPhaseNumber1 != 0)
			{
				hash ^= LastTargetedPhaseNumber1.GetHashCode();
			}
			if (mostRecentMeleeTarget1_ != null)
			{
				hash ^= MostRecentMeleeTarget1.GetHashCode();
			}
			// Maps are mixed in unconditionally. Each map derives its hash from its entries, so
			// maps that compare equal in Equals contribute the same value.
			hash ^= LastTargetedPhaseNumberByAttackerGUID1.GetHashCode();
			if (currentPosition1_ != null)
			{
				hash ^= CurrentPosition1.GetHashCode();
			}
			if (currentRotation1_ != null)
			{
				hash ^= CurrentRotation1.GetHashCode();
			}
			if (JumpedLastRound1)
			{
				hash ^= JumpedLastRound1.GetHashCode();
			}
			if (SprintedLastRound1)
			{
				hash ^= SprintedLastRound1.GetHashCode();
			}
			if (MovedLastRound1)
			{
				hash ^= MovedLastRound1.GetHashCode();
			}
			if (BracedLastRound1)
			{
				hash ^= BracedLastRound1.GetHashCode();
			}
			if (SensorShadowedLastRound1)
			{
				hash ^= SensorShadowedLastRound1.GetHashCode();
			}
			if (HasFiredThisRound1)
			{
				hash ^= HasFiredThisRound1.GetHashCode();
			}
			if (NeedsInstabilityCheck1)
			{
				hash ^= NeedsInstabilityCheck1.GetHashCode();
			}
			if (IsUnsteady1)
			{
				hash ^= IsUnsteady1.GetHashCode();
			}
			if (HasSpottedEnemiesVO1)
			{
				hash ^= HasSpottedEnemiesVO1.GetHashCode();
			}
			if (OverriddenPilotDisplayName1.Length != 0)
			{
				hash ^= OverriddenPilotDisplayName1.GetHashCode();
			}
			if (UnderscoreIsShutDown1)
			{
				hash ^= UnderscoreIsShutDown1.GetHashCode();
			}
			if (SerializableHasHandledDeath1)
			{
				hash ^= SerializableHasHandledDeath1.GetHashCode();
			}
			if (serializableDeathMethod1_ != null)
			{
				hash ^= SerializableDeathMethod1.GetHashCode();
			}
			if (SerializableDeathLocation1 != 0)
			{
				hash ^= SerializableDeathLocation1.GetHashCode();
			}
			if (UnderscoreTeamID1.Length != 0)
			{
				hash ^= UnderscoreTeamID1.GetHashCode();
			}
			if (UnderscoreSpawnerID1.Length != 0)
			{
				hash ^= UnderscoreSpawnerID1.GetHashCode();
			}
			if (UnderscoreLanceID1.Length != 0)
			{
				hash ^= UnderscoreLanceID1.GetHashCode();
			}
			if (imaginaryLaserWeapon1_ != null)
			{
				hash ^= ImaginaryLaserWeapon1.GetHashCode();
			}
			if (weapons1_ != null)
			{
				hash ^= Weapons1.GetHashCode();
			}
			if (ammoBoxes1_ != null)
			{
				hash ^= AmmoBoxes1.GetHashCode();
			}
			if (jumpjets1_ != null)
			{
				hash ^= Jumpjets1.GetHashCode();
			}
			if (behaviorTree1_ != null)
			{
				hash ^= BehaviorTree1.GetHashCode();
			}
			if (Initiative1 != 0)
			{
				hash ^= Initiative1.GetHashCode();
			}
			if (IsInterruptActor1)
			{
				hash ^= IsInterruptActor1.GetHashCode();
			}
			if (HasActivatedThisRound1)
			{
				hash ^= HasActivatedThisRound1.GetHashCode();
			}
			if (HasBegunActivation1)
			{
				hash ^= HasBegunActivation1.GetHashCode();
			}
			if (HasMovedThisRound1)
			{
				hash ^= HasMovedThisRound1.GetHashCode();
			}
			if (StoodUpThisRound1)
			{
				hash ^= StoodUpThisRound1.GetHashCode();
			}
			if (ThisUnitChecksEncounterCells1)
			{
				hash ^= ThisUnitChecksEncounterCells1.GetHashCode();
			}
			// Skipping 0f also skips -0f, since -0f != 0f is false. This matches Equals, which
			// treats the two as equal.
			if (StartingArmor1 != 0f)
			{
				hash ^= StartingArmor1.GetHashCode();
			}
			if (StartingStructure1 != 0f)
			{
				hash ^= StartingStructure1.GetHashCode();
			}
			if (EvasivePipsTotal1 != 0)
			{
				hash ^= EvasivePipsTotal1.GetHashCode();
			}
			if (EvasivePipsCurrent1 != 0)
			{
				hash ^= EvasivePipsCurrent1.GetHashCode();
			}
			if (DistMovedThisRound1 != 0f)
			{
				hash ^= DistMovedThisRound1.GetHashCode();
			}
			if (MoveRestrictedRegionID1.Length != 0)
			{
				hash ^= MoveRestrictedRegionID1.GetHashCode();
			}
			if (MoveRestrictAngle1)
			{
				hash ^= MoveRestrictAngle1.GetHashCode();
			}
			if (moveRestrictedLookTarget1_ != null)
			{
				hash ^= MoveRestrictedLookTarget1.GetHashCode();
			}
			if (MoveRestrictedDegreesAllowed1 != 0f)
			{
				hash ^= MoveRestrictedDegreesAllowed1.GetHashCode();
			}
			if (ForceMeleeMovesOnly1)
			{
				hash ^= ForceMeleeMovesOnly1.GetHashCode();
			}
			if (customHeraldryDef1_ != null)
			{
				hash ^= CustomHeraldryDef1.GetHashCode();
			}
			if (previousPosition1_ != null)
			{
				hash ^= PreviousPosition1.GetHashCode();
			}
			if (previousRotation1_ != null)
			{
				hash ^= PreviousRotation1.GetHashCode();
			}
			if (WasMeleedSinceLastActivation1)
			{
				hash ^= WasMeleedSinceLastActivation1.GetHashCode();
			}
			if (ReceivedSolidDamageSinceLastActivation1)
			{
				hash ^= ReceivedSolidDamageSinceLastActivation1.GetHashCode();
			}
			if (MeleeAttackedLastRound1)
			{
				hash ^= MeleeAttackedLastRound1.GetHashCode();
			}
			if (IsEntrenched1)
			{
				hash ^= IsEntrenched1.GetHashCode();
			}
			// The obsolete map contributes to the hash just like the field 6 map.
			hash ^= GhostSpotCounts1.GetHashCode();
			if (IsPilotable1)
			{
				hash ^= IsPilotable1.GetHashCode();
			}
			if (ghostSpotCounts2_ != null)
			{
				hash ^= GhostSpotCounts2.GetHashCode();
			}
			if (loadedComponentAbilityStates1_ != null)
			{
				hash ^= LoadedComponentAbilityStates1.GetHashCode();
			}
			if (serializedStatHistory1_ != null)
			{
				hash ^= SerializedStatHistory1.GetHashCode();
			}
			return hash;
		}

		/// <summary>
		/// Renders the message as JSON through JsonFormatter.ToDiagnosticString, for logs and
		/// debugging rather than as a storage format.
		/// </summary>
		[DebuggerNonUserCode]
		public override string ToString()
		{
			return JsonFormatter.ToDiagnosticString(this);
		}

		/// <summary>
		/// Writes each non-default field as a precomputed raw tag followed by its value, in
		/// ascending field-number order. The two maps are written through their codecs at their
		/// field positions. The output must match CalculateSize byte for byte, because an enclosing
		/// message's length prefix for this message comes from that size.
		/// </summary>
		[DebuggerNonUserCode]
		public void WriteTo(CodedOutputStream output)
		{
			if (InternalUid1.Length != 0)
			{
				// 10 is tag 1<<3 | 2. WriteString puts the UTF-8 byte length before the bytes.
				output.WriteRawTag(10);
				output.WriteString(InternalUid1);
			}
			if (encounterTags1_ != null)
			{
				output.WriteRawTag(18);
				// WriteMessage writes the nested message's size as a prefix, then its fields.
				output.WriteMessage(EncounterTags1);
			}
			if (statCollection1_ != null)
			{
				output.WriteRawTag(26);
				output.WriteMessage(StatCollection1);
			}
			if (LastTargetedPhaseNumber1 != 0)
			{
				output.WriteRawTag(32);
				output.WriteInt32(LastTargetedPhaseNumber1);
			}
			if (mostRecentMeleeTarget1_ != null)
			{
				output.WriteRawTag(42);
				output.WriteMessage(MostRecentMeleeTarget1);
			}
			// Writes one tag-50 record per entry, and nothing when the map is empty.
			lastTargetedPhaseNumberByAttackerGUID1_.WriteTo(output, _map_lastTargetedPhaseNumberByAttackerGUID1_codec);
			if (currentPosition1_ != null)
			{
				output.WriteRawTag(58);
				output.WriteMessage(CurrentPosition1);
			}
			if (currentRotation1_ != null)
			{
				output.WriteRawTag(66);
				output.WriteMessage(CurrentRotation1);
			}
			if (JumpedLastRound1)
			{
				output.WriteRawTag(72);
				output.WriteBool(JumpedLastRound1);
			}
			if (SprintedLastRound1)
			{
				output.WriteRawTag(80);
				output.WriteBool(SprintedLastRound1);
			}
			if (MovedLastRound1)
			{
				output.WriteRawTag(88);
				output.WriteBool(MovedLastRound1);
			}
			if (BracedLastRound1)
			{
				output.WriteRawTag(96);
				output.WriteBool(BracedLastRound1);
			}
			if (SensorShadowedLastRound1)
			{
				output.WriteRawTag(104);
				output.WriteBool(SensorShadowedLastRound1);
			}
			if (HasFiredThisRound1)
			{
				output.WriteRawTag(112);
				output.WriteBool(HasFiredThisRound1);
			}
			if (NeedsInstabilityCheck1)
			{
				output.WriteRawTag(120);
				output.WriteBool(NeedsInstabilityCheck1);
			}
			if (IsUnsteady1)
			{
				// From field 16 on, tags take two bytes; 128, 1 is the varint form of 128 = 16<<3.
				output.WriteRawTag(128, 1);
				output.WriteBool(IsUnsteady1);
			}
			if (HasSpottedEnemiesVO1)
			{
				output.WriteRawTag(136, 1);
				output.WriteBool(HasSpottedEnemiesVO1);
			}
			if (OverriddenPilotDisplayName1.Length != 0)
			{
				output.WriteRawTag(146, 1);
				output.WriteString(OverriddenPilotDisplayName1);
			}
			if (UnderscoreIsShutDown1)
			{
				output.WriteRawTag(152, 1);
				output.WriteBool(UnderscoreIsShutDown1);
			}
			if (SerializableHasHandledDeath1)
			{
				output.WriteRawTag(160, 1);
				output.WriteBool(SerializableHasHandledDeath1);
			}
			if (serializableDeathMethod1_ != null)
			{
				output.WriteRawTag(170, 1);
				output.WriteMessage(SerializableDeathMethod1);
			}
			if (SerializableDeathLocation1 != 0)
			{
				output.WriteRawTag(176, 1);
				output.WriteInt32(SerializableDeathLocation1);
			}
			if (UnderscoreTeamID1.Length != 0)
			{
				output.WriteRawTag(186, 1);
				output.WriteString(UnderscoreTeamID1);
			}
			if (UnderscoreSpawnerID1.Length != 0)
			{
				output.WriteRawTag(194, 1);
				output.WriteString(UnderscoreSpawnerID1);
			}
			if (UnderscoreLanceID1.Length != 0)
			{
				output.WriteRawTag(202, 1);
				output.WriteString(UnderscoreLanceID1);
			}
			if (imaginaryLaserWeapon1_ != null)
			{
				output.WriteRawTag(210, 1);
				output.WriteMessage(ImaginaryLaserWeapon1);
			}
			if (weapons1_ != null)
			{
				output.WriteRawTag(218, 1);
				output.WriteMessage(Weapons1);
			}
			if (ammoBoxes1_ != null)
			{
				output.WriteRawTag(226, 1);
				output.WriteMessage(AmmoBoxes1);
			}
			if (jumpjets1_ != null)
			{
				output.WriteRawTag(234, 1);
				output.WriteMessage(Jumpjets1);
			}
			if (behaviorTree1_ != null)
			{
				output.WriteRawTag(242, 1);
				output.WriteMessage(BehaviorTree1);
			}
			if (Initiative1 != 0)
			{
				output.WriteRawTag(248, 1);
				output.WriteInt32(Initiative1);
			}
			if (IsInterruptActor1)
			{
				// Field 32: 32<<3 = 256 goes out as 128, 2.
				output.WriteRawTag(128, 2);
				output.WriteBool(IsInterruptActor1);
			}
			if (HasActivatedThisRound1)
			{
				output.WriteRawTag(136, 2);
				output.WriteBool(HasActivatedThisRound1);
			}
			if (HasBegunActivation1)
			{
				output.WriteRawTag(144, 2);
				output.WriteBool(HasBegunActivation1);
			}
			if (HasMovedThisRound1)
			{
				output.WriteRawTag(152, 2);
				output.WriteBool(HasMovedThisRound1);
			}
			if (StoodUpThisRound1)
			{
				output.WriteRawTag(160, 2);
				output.WriteBool(StoodUpThisRound1);
			}
			if (ThisUnitChecksEncounterCells1)
			{
				output.WriteRawTag(168, 2);
				output.WriteBool(ThisUnitChecksEncounterCells1);
			}
			if (StartingArmor1 != 0f)
			{
				// 181, 2 encodes 309 = 38<<3 | 5, the fixed32 tag that WriteFloat's four bytes
				// require.
				output.WriteRawTag(181, 2);
				output.WriteFloat(StartingArmor1);
			}
			if (StartingStructure1 != 0f)
			{
				output.WriteRawTag(189, 2);
				output.WriteFloat(StartingStructure1);
			}
			if (EvasivePipsTotal1 != 0)
			{
				output.WriteRawTag(192, 2);
				output.WriteInt32(EvasivePipsTotal1);
			}
			if (EvasivePipsCurrent1 != 0)
			{
				output.WriteRawTag(200, 2);
				output.WriteInt32(EvasivePipsCurrent1);
			}
			if (DistMovedThisRound1 != 0f)
			{
				output.WriteRawTag(213, 2);
				output.WriteFloat(DistMovedThisRound1);
			}
			if (MoveRestrictedRegionID1.Length != 0)
			{
				output.WriteRawTag(218, 2);
				output.WriteString(MoveRestrictedRegionID1);
			}
			if (MoveRestrictAngle1)
			{
				output.WriteRawTag(224, 2);
				output.WriteBool(MoveRestrictAngle1);
			}
			if (moveRestrictedLookTarget1_ != null)
			{
				output.WriteRawTag(234, 2);
				output.WriteMessage(MoveRestrictedLookTarget1);
			}
			if (MoveRestrictedDegreesAllowed1 != 0f)
			{
				output.WriteRawTag(245, 2);
				output.WriteFloat(MoveRestrictedDegreesAllowed1);
			}
			if (ForceMeleeMovesOnly1)
			{
				output.WriteRawTag(248, 2);
				output.WriteBool(ForceMeleeMovesOnly1);
			}
			if (customHeraldryDef1_ != null)
			{
				// Field 48: 48<<3 | 2 = 386 encodes as 130, 3.
				output.WriteRawTag(130, 3);
				output.WriteMessage(CustomHeraldryDef1);
			}
			if (previousPosition1_ != null)
			{
				output.WriteRawTag(138, 3);
				output.WriteMessage(PreviousPosition1);
			}
			if (previousRotation1_ != null)
			{
				output.WriteRawTag(146, 3);
				output.WriteMessage(PreviousRotation1);
			}
			if (WasMeleedSinceLastActivation1)
			{
				output.WriteRawTag(152, 3);
				output.WriteBool(WasMeleedSinceLastActivation1);
			}
			if (ReceivedSolidDamageSinceLastActivation1)
			{
				output.WriteRawTag(160, 3);
				output.WriteBool(ReceivedSolidDamageSinceLastActivation1);
			}
			if (MeleeAttackedLastRound1)
			{
				output.WriteRawTag(168, 3);
				output.WriteBool(MeleeAttackedLastRound1);
			}
			if (IsEntrenched1)
			{
				output.WriteRawTag(176, 3);
				output.WriteBool(IsEntrenched1);
			}
			// Map field 55 is written between fields 54 and 56, keeping field-number order. Its
			// tag, 442, comes from the codec rather than a raw tag here.
			ghostSpotCounts1_.WriteTo(output, _map_ghostSpotCounts1_codec);
			if (IsPilotable1)
			{
				output.WriteRawTag(192, 3);
				output.WriteBool(IsPilotable1);
			}
			if (ghostSpotCounts2_ != null)
			{
				output.WriteRawTag(202, 3);
				output.WriteMessage(GhostSpotCounts2);
			}
			if (loadedComponentAbilityStates1_ != null)
			{
				output.WriteRawTag(210, 3);
				output.WriteMessage(LoadedComponentAbilityStates1);
			}
			if (serializedStatHistory1_ != null)
			{
				output.WriteRawTag(218, 3);
				// Last write, field 59 under tag bytes 218, 3; nothing follows, since no end
				// marker is written for a protobuf message.
				output.WriteMessage(SerializedStatHistory1);
			}
		}

		/// <summary>
		/// Adds tag bytes plus payload for every field WriteTo would write. That is one tag byte
		/// for fields 1 to 15 and two for 16 to 59, one byte per true bool, four per float, and
		/// library-computed lengths for strings, varints and nested messages. Example with both
		/// maps empty: only InternalUid1 = "abc" and IsUnsteady1 = true gives 1 + (1 + 3) + 2 + 1 =
		/// 8 bytes.
		/// </summary>
		[DebuggerNonUserCode]
		public int CalculateSize()
		{
			int size = 0;
			if (InternalUid1.Length != 0)
			{
				// ComputeStringSize already includes the length prefix, so the leading 1 is only
				// the tag byte.
				size += 1 + CodedOutputStream.ComputeStringSize(InternalUid1);
			}
			if (encounterTags1_ != null)
			{
				// ComputeMessageSize includes the nested message's length prefix as well as its
				// body.
				size += 1 + CodedOutputStream.ComputeMessageSize(EncounterTags1);
			}
			if (statCollection1_ != null)
			{
				size += 1 + CodedOutputStream.ComputeMessageSize(StatCollection1);
			}
			if (LastTargetedPhaseNumber1 != 0)
			{
				size += 1 + CodedOutputStream.ComputeInt32Size(LastTargetedPhaseNumber1);
			}
			if (mostRecentMeleeTarget1_ != null)
			{
				size += 1 + CodedOutputStream.ComputeMessageSize(MostRecentMeleeTarget1);
			}
			// The map size covers each entry's tag, length prefix, key and value, so no separate
			// tag byte is added here.
			size += lastTargetedPhaseNumberByAttackerGUID1_.CalculateSize(_map_lastTargetedPhaseNumberByAttackerGUID1_codec);
			if (currentPosition1_ != null)
			{
				size += 1 + CodedOutputStream.ComputeMessageSize(CurrentPosition1);
			}
			if (currentRotation1_ != null)
			{
				size += 1 + CodedOutputStream.ComputeMessageSize(CurrentRotation1);
			}
			if (JumpedLastRound1)
			{
				// One tag byte plus one byte for the value true.
				size += 1 + 1;
			}
			if (SprintedLastRound1)
			{
				size += 1 + 1;
			}
			if (MovedLastRound1)
			{
				size += 1 + 1;
			}
			if (BracedLastRound1)
			{
				size += 1 + 1;
			}
			if (SensorShadowedLastRound1)
			{
				size += 1 + 1;
			}
			if (HasFiredThisRound1)
			{
				size += 1 + 1;
			}
			if (NeedsInstabilityCheck1)
			{
				size += 1 + 1;
			}
			if (IsUnsteady1)
			{
				// From field 16 the tag is two bytes, so each set flag costs 2 + 1.
				size += 2 + 1;
			}
			if (HasSpottedEnemiesVO1)
			{
				size += 2 + 1;
			}
			if (OverriddenPilotDisplayName1.Length != 0)
			{
				size += 2 + CodedOutputStream.ComputeStringSize(OverriddenPilotDisplayName1);
			}
			if (UnderscoreIsShutDown1)
			{
				size += 2 + 1;
			}
			if (SerializableHasHandledDeath1)
			{
				size += 2 + 1;
			}
			if (serializableDeathMethod1_ != null)
			{
				size += 2 + CodedOutputStream.ComputeMessageSize(SerializableDeathMethod1);
			}
			if (SerializableDeathLocation1 != 0)
			{
				size += 2 + CodedOutputStream.ComputeInt32Size(SerializableDeathLocation1);
			}
			if (UnderscoreTeamID1.Length != 0)
			{
				size += 2 + CodedOutputStream.ComputeStringSize(UnderscoreTeamID1);
			}
			if (UnderscoreSpawnerID1.Length != 0)
			{
				size += 2 + CodedOutputStream.ComputeStringSize(UnderscoreSpawnerID1);
			}
			if (UnderscoreLanceID1.Length != 0)
			{
				size += 2 + CodedOutputStream.ComputeStringSize(UnderscoreLanceID1);
			}
			if (imaginaryLaserWeapon1_ != null)
			{
				size += 2 + CodedOutputStream.ComputeMessageSize(ImaginaryLaserWeapon1);
			}
			if (weapons1_ != null)
			{
				size += 2 + CodedOutputStream.ComputeMessageSize(Weapons1);
			}
			if (ammoBoxes1_ != null)
			{
				size += 2 + CodedOutputStream.ComputeMessageSize(AmmoBoxes1);
			}
			if (jumpjets1_ != null)
			{
				size += 2 + CodedOutputStream.ComputeMessageSize(Jumpjets1);
			}
			if (behaviorTree1_ != null)
			{
				size += 2 + CodedOutputStream.ComputeMessageSize(BehaviorTree1);
			}
			if (Initiative1 != 0)
			{
				size += 2 + CodedOutputStream.ComputeInt32Size(Initiative1);
			}
			if (IsInterruptActor1)
			{
				size += 2 + 1;
			}
			if (HasActivatedThisRound1)
			{
				size += 2 + 1;
			}
			if (HasBegunActivation1)
			{
				size += 2 + 1;
			}
			if (HasMovedThisRound1)
			{
				size += 2 + 1;
			}
			if (StoodUpThisRound1)
			{
				size += 2 + 1;
			}
			if (ThisUnitChecksEncounterCells1)
			{
				size += 2 + 1;
			}
			if (StartingArmor1 != 0f)
			{
				// Fixed32 floats take four bytes whatever their value.
				size += 2 + 4;
			}
			if (StartingStructure1 != 0f)
			{
				size += 2 + 4;
			}
			if (EvasivePipsTotal1 != 0)
			{
				size += 2 + CodedOutputStream.ComputeInt32Size(EvasivePipsTotal1);
			}
			if (EvasivePipsCurrent1 != 0)
			{
				size += 2 + CodedOutputStream.ComputeInt32Size(EvasivePipsCurrent1);
			}
			if (DistMovedThisRound1 != 0f)
			{
				size += 2 + 4;
			}
			if (MoveRestrictedRegionID1.Length != 0)
			{
				size += 2 + CodedOutputStream.ComputeStringSize(MoveRestrictedRegionID1);
			}
			if (MoveRestrictAngle1)
			{
				size += 2 + 1;
			}
			if (moveRestrictedLookTarget1_ != null)
			{
				size += 2 + CodedOutputStream.ComputeMessageSize(MoveRestrictedLookTarget1);
			}
			if (MoveRestrictedDegreesAllowed1 != 0f)
			{
				size += 2 + 4;
			}
			if (ForceMeleeMovesOnly1)
			{
				size += 2 + 1;
			}
			if (customHeraldryDef1_ != null)
			{
				size += 2 + CodedOutputStream.ComputeMessageSize(CustomHeraldryDef1);
			}
			if (previousPosition1_ != null)
			{
				size += 2 + CodedOutputStream.ComputeMessageSize(PreviousPosition1);
			}
			if (previousRotation1_ != null)
			{
				size += 2 + CodedOutputStream.ComputeMessageSize(PreviousRotation1);
			}
			if (WasMeleedSinceLastActivation1)
			{
				size += 2 + 1;
			}
			if (ReceivedSolidDamageSinceLastActivation1)
			{
				size += 2 + 1;
			}
			if (MeleeAttackedLastRound1)
			{
				size += 2 + 1;
			}
			if (IsEntrenched1)
			{
				size += 2 + 1;
			}
			// Size of the field 55 map, counted by its codec just as WriteTo writes it.
			size += ghostSpotCounts1_.CalculateSize(_map_ghostSpotCounts1_codec);
			if (IsPilotable1)
			{
				size += 2 + 1;
			}
			if (ghostSpotCounts2_ != null)
			{
				size += 2 + CodedOutputStream.ComputeMessageSize(GhostSpotCounts2);
			}
			if (loadedComponentAbilityStates1_ != null)
			{
				size += 2 + CodedOutputStream.ComputeMessageSize(LoadedComponentAbilityStates1);
			}
			if (serializedStatHistory1_ != null)
			{
				size += 2 + CodedOutputStream.ComputeMessageSize(SerializedStatHistory1);
			}
			return size;
		}

		/// <summary>
		/// Copies into this message only what other has set. Non-empty strings, non-zero numbers
		/// and true flags overwrite; present nested messages are merged into this message's own
		/// instance, which is created when absent; map entries are added. A default value in other
		/// never clears anything here: merging an other with IsUnsteady1 = false leaves a true
		/// IsUnsteady1 true. A null other is ignored.
		/// </summary>
		[DebuggerNonUserCode]
		public void MergeFrom(TurretDataContract other)
		{
			if (other == null)
			{
				return;
			}
			// Checks length rather than null because the strings are never null, and an empty
			// string means unset.
			if (other.InternalUid1.Length != 0)
			{
				InternalUid1 = other.InternalUid1;
			}
			if (other.encounterTags1_ != null)
			{
				if (encounterTags1_ == null)
				{
					// Creates an empty target rather than storing other's instance, so this
					// message never holds the same nested object as other.
					encounterTags1_ = new NestedClass();
				}
				EncounterTags1.MergeFrom(other.EncounterTags1);
			}
			if (other.statCollection1_ != null)
			{
				if (statCollection1_ == null)
				{
					statCollection1_ = new NestedClass();
				}
				StatCollection1.MergeFrom(other.StatCollection1);
			}
			if (other.LastTargetedPhaseNumber1 != 0)
			{
				LastTargetedPhaseNumber1 = other.LastTargetedPhaseNumber1;
			}
			if (other.mostRecentMeleeTarget1_ != null)
			{
				if (mostRecentMeleeTarget1_ == null)
				{
					mostRecentMeleeTarget1_ = new NestedClass();
				}
				MostRecentMeleeTarget1.MergeFrom(other.MostRecentMeleeTarget1);
			}
			// Adds each entry of other's map into this map. The map instance itself is kept, since
			// the field is readonly.
			lastTargetedPhaseNumberByAttackerGUID1_.Add(other.lastTargetedPhaseNumberByAttackerGUID1_);
			if (other.currentPosition1_ != null)
			{
				if (currentPosition1_ == null)
				{
					currentPosition1_ = new NestedClass();
				}
				CurrentPosition1.MergeFrom(other.CurrentPosition1);
			}
			if (other.currentRotation1_ != null)
			{
				if (currentRotation1_ == null)
				{
					currentRotation1_ = new NestedClass();
				}
				CurrentRotation1.MergeFrom(other.CurrentRotation1);
			}
			if (other.JumpedLastRound1)
			{
				JumpedLastRound1 = other.JumpedLastRound1;
			}
			if (other.SprintedLastRound1)
			{
				SprintedLastRound1 = other.SprintedLastRound1;
			}
			if (other.MovedLastRound1)
			{
				MovedLastRound1 = other.MovedLastRound1;
			}
			if (other.BracedLastRound1)
			{
				BracedLastRound1 = other.BracedLastRound1;
			}
			if (other.SensorShadowedLastRound1)
			{
				SensorShadowedLastRound1 = other.SensorShadowedLastRound1;
			}
			if (other.HasFiredThisRound1)
			{
				HasFiredThisRound1 = other.HasFiredThisRound1;
			}
			if (other.NeedsInstabilityCheck1)
			{
				NeedsInstabilityCheck1 = other.NeedsInstabilityCheck1;
			}
			if (other.IsUnsteady1)
			{
				IsUnsteady1 = other.IsUnsteady1;
			}
			if (other.HasSpottedEnemiesVO1)
			{
				HasSpottedEnemiesVO1 = other.HasSpottedEnemiesVO1;
			}
			if (other.OverriddenPilotDisplayName1.Length != 0)
			{
				OverriddenPilotDisplayName1 = other.OverriddenPilotDisplayName1;
			}
			if (other.UnderscoreIsShutDown1)
			{
				UnderscoreIsShutDown1 = other.UnderscoreIsShutDown1;
			}
			if (other.SerializableHasHandledDeath1)
			{
				SerializableHasHandledDeath1 = other.SerializableHasHandledDeath1;
			}
			// EnumMember is merged like any nested message rather than replaced.
			if (other.serializableDeathMethod1_ != null)
			{
				if (serializableDeathMethod1_ == null)
				{
					serializableDeathMethod1_ = new EnumMember();
				}
				SerializableDeathMethod1.MergeFrom(other.SerializableDeathMethod1);
			}
			if (other.SerializableDeathLocation1 != 0)
			{
				SerializableDeathLocation1 = other.SerializableDeathLocation1;
			}
			if (other.UnderscoreTeamID1.Length != 0)
			{
				UnderscoreTeamID1 = other.UnderscoreTeamID1;
			}
			if (other.UnderscoreSpawnerID1.Length != 0)
			{
				UnderscoreSpawnerID1 = other.UnderscoreSpawnerID1;
			}
			if (other.UnderscoreLanceID1.Length != 0)
			{
				UnderscoreLanceID1 = other.UnderscoreLanceID1;
			}
			if (other.imaginaryLaserWeapon1_ != null)
			{
				if (imaginaryLaserWeapon1_ == null)
				{
					imaginaryLaserWeapon1_ = new NestedClass();
				}
				ImaginaryLaserWeapon1.MergeFrom(other.ImaginaryLaserWeapon1);
			}
			if (other.weapons1_ != null)
			{
				if (weapons1_ == null)
				{
					weapons1_ = new FlattenedArray();
				}
				Weapons1.MergeFrom(other.Weapons1);
			}
			if (other.ammoBoxes1_ != null)
			{
				if (ammoBoxes1_ == null)
				{
					ammoBoxes1_ = new FlattenedArray();
				}
				AmmoBoxes1.MergeFrom(other.AmmoBoxes1);
			}
			if (other.jumpjets1_ != null)
			{
				if (jumpjets1_ == null)
				{
					jumpjets1_ = new FlattenedArray();
				}
				Jumpjets1.MergeFrom(other.Jumpjets1);
			}
			if (other.behaviorTree1_ != null)
			{
				if (behaviorTree1_ == null)
				{
					behaviorTree1_ = new NestedClass();
				}
				BehaviorTree1.MergeFrom(other.BehaviorTree1);
			}
			if (other.Initiative1 != 0)
			{
				Initiative1 = other.Initiative1;
			}
			if (other.IsInterruptActor1)
			{
				IsInterruptActor1 = other.IsInterruptActor1;
			}
			if (other.HasActivatedThisRound1)
			{
				HasActivatedThisRound1 = other.HasActivatedThisRound1;
			}
			if (other.HasBegunActivation1)
			{
				HasBegunActivation1 = other.HasBegunActivation1;
			}
			if (other.HasMovedThisRound1)
			{
				HasMovedThisRound1 = other.HasMovedThisRound1;
			}
			if (other.StoodUpThisRound1)
			{
				StoodUpThisRound1 = other.StoodUpThisRound1;
			}
			if (other.ThisUnitChecksEncounterCells1)
			{
				ThisUnitChecksEncounterCells1 = other.ThisUnitChecksEncounterCells1;
			}
			// The != 0f test treats -0f in other as unset too.
			if (other.StartingArmor1 != 0f)
			{
				StartingArmor1 = other.StartingArmor1;
			}
			if (other.StartingStructure1 != 0f)
			{
				StartingStructure1 = other.StartingStructure1;
			}
			if (other.EvasivePipsTotal1 != 0)
			{
				EvasivePipsTotal1 = other.EvasivePipsTotal1;
			}
			if (other.EvasivePipsCurrent1 != 0)
			{
				EvasivePipsCurrent1 = other.EvasivePipsCurrent1;
			}
			if (other.DistMovedThisRound1 != 0f)
			{
				DistMovedThisRound1 = other.DistMovedThisRound1;
			}
			if (other.MoveRestrictedRegionID1.Length != 0)
			{
				MoveRestrictedRegionID1 = other.MoveRestrictedRegionID1;
			}
			if (other.MoveRestrictAngle1)
			{
				MoveRestrictAngle1 = other.MoveRestrictAngle1;
			}
			if (other.moveRestrictedLookTarget1_ != null)
			{
				if (moveRestrictedLookTarget1_ == null)
				{
					moveRestrictedLookTarget1_ = new NestedClass();
				}
				MoveRestrictedLookTarget1.MergeFrom(other.MoveRestrictedLookTarget1);
			}
			if (other.MoveRestrictedDegreesAllowed1 != 0f)
			{
				MoveRestrictedDegreesAllowed1 = other.MoveRestrictedDegreesAllowed1;
			}
			if (other.ForceMeleeMovesOnly1)
			{
				ForceMeleeMovesOnly1 = other.ForceMeleeMovesOnly1;
			}
			if (other.customHeraldryDef1_ != null)
			{
				if (customHeraldryDef1_ == null)
				{
					customHeraldryDef1_ = new NestedClass();
				}
				CustomHeraldryDef1.MergeFrom(other.CustomHeraldryDef1);
			}
			if (other.previousPosition1_ != null)
			{
				if (previousPosition1_ == null)
				{
					previousPosition1_ = new NestedClass();
				}
				PreviousPosition1.MergeFrom(other.PreviousPosition1);
			}
			if (other.previousRotation1_ != null)
			{
				if (previousRotation1_ == null)
				{
					previousRotation1_ = new NestedClass();
				}
				PreviousRotation1.MergeFrom(other.PreviousRotation1);
			}
			if (other.WasMeleedSinceLastActivation1)
			{
				WasMeleedSinceLastActivation1 = other.WasMeleedSinceLastActivation1;
			}
			if (other.ReceivedSolidDamageSinceLastActivation1)
			{
				ReceivedSolidDamageSinceLastActivation1 = other.ReceivedSolidDamageSinceLastActivation1;
			}
			if (other.MeleeAttackedLastRound1)
			{
				MeleeAttackedLastRound1 = other.MeleeAttackedLastRound1;
			}
			if (other.IsEntrenched1)
			{
				IsEntrenched1 = other.IsEntrenched1;
			}
			// The obsolete map is merged the same way as the field 6 map.
			ghostSpotCounts1_.Add(other.ghostSpotCounts1_);
			if (other.IsPilotable1)
			{
				IsPilotable1 = other.IsPilotable1;
			}
			if (other.ghostSpotCounts2_ != null)
			{
				if (ghostSpotCounts2_ == null)
				{
					ghostSpotCounts2_ = new FlattenedArray();
				}
				GhostSpotCounts2.MergeFrom(other.GhostSpotCounts2);
			}
			if (other.loadedComponentAbilityStates1_ != null)
			{
				if (loadedComponentAbilityStates1_ == null)
				{
					loadedComponentAbilityStates1_ = new FlattenedArray();
				}
				LoadedComponentAbilityStates1.MergeFrom(other.LoadedComponentAbilityStates1);
			}
			if (other.serializedStatHistory1_ != null)
			{
				if (serializedStatHistory1_ == null)
				{
					serializedStatHistory1_ = new NestedClass();
				}
				SerializedStatHistory1.MergeFrom(other.SerializedStatHistory1);
			}
		}

		/// <summary>
		/// Reads tags until ReadTag returns 0, which happens at end of input or at the end of an
		/// enclosing nested message's length limit. It dispatches on the full tag, so a known field
		/// number arriving with an unexpected wire type falls to default and is skipped rather than
		/// misread. Scalars and strings take the last value seen. Nested messages merge into any
		/// existing instance, so a field repeated on the wire combines instead of replacing.
		/// </summary>
		[DebuggerNonUserCode]
		public void MergeFrom(CodedInputStream input)
		{
			uint tag;
			while ((tag = input.ReadTag()) != 0)
			{
				switch (tag)
				{
				default:
					// Skips unrecognised fields. This class keeps no store for them, so a round
					// trip through it drops fields it does not know.
					input.SkipLastField();
					break;
				case 10u:
					// Goes through the property setter; ReadString returns an empty string for a
					// zero-length value, so the non-null check passes.
					InternalUid1 = input.ReadString();
					break;
				case 18u:
					// Reuses an instance that is already present, whether set before parsing or
					// created by an earlier occurrence of tag 18.
					if (encounterTags1_ == null)
					{
						encounterTags1_ = new NestedClass();
					}
					// ReadMessage reads a length prefix and merges that many bytes into the given
					// instance.
					input.ReadMessage(encounterTags1_);
					break;
				case 26u:
					if (statCollection1_ == null)
					{
						statCollection1_ = new NestedClass();
					}
					input.ReadMessage(statCollection1_);
					break;
				case 32u:
					// ReadInt32 reads a varint and keeps the low 32 bits, the inverse of
					// WriteInt32's sign extension.
					LastTargetedPhaseNumber1 = input.ReadInt32();
					break;
				case 42u:
					if (mostRecentMeleeTarget1_ == null)
					{
						mostRecentMeleeTarget1_ = new NestedClass();
					}
					input.ReadMessage(mostRecentMeleeTarget1_);
					break;
				case 50u:
					// Each tag-50 occurrence carries one entry, which AddEntriesFrom decodes with
					// the codec and stores under its key.
					lastTargetedPhaseNumberByAttackerGUID1_.AddEntriesFrom(input, _map_lastTargetedPhaseNumberByAttackerGUID1_codec);
					break;
				case 58u:
					if (currentPosition1_ == null)
					{
						currentPosition1_ = new NestedClass();
					}
					input.ReadMessage(currentPosition1_);
					break;
				case 66u:
					if (currentRotation1_ == null)
					{
						currentRotation1_ = new NestedClass();
					}
					input.ReadMessage(currentRotation1_);
					break;
				case 72u:
					JumpedLastRound1 = input.ReadBool();
					break;
				case 80u:
					SprintedLastRound1 = input.ReadBool();
					break;
				case 88u:
					MovedLastRound1 = input.ReadBool();
					break;
				case 96u:
					BracedLastRound1 = input.ReadBool();
					break;
				case 104u:
					SensorShadowedLastRound1 = input.ReadBool();
					break;
				case 112u:
					HasFiredThisRound1 = input.ReadBool();
					break;
				case 120u:
					NeedsInstabilityCheck1 = input.ReadBool();
					break;
				// 128 is the decoded tag value; on the wire it arrived as the two bytes 128, 1
				// that WriteTo emits.
				case 128u:
					IsUnsteady1 = input.ReadBool();
					break;
				case 136u:
					HasSpottedEnemiesVO1 = input.ReadBool();
					break;
				case 146u:
					OverriddenPilotDisplayName1 = input.ReadString();
					break;
				case 152u:
					UnderscoreIsShutDown1 = input.ReadBool();
					break;
				case 160u:
					SerializableHasHandledDeath1 = input.ReadBool();
					break;
				case 170u:
					if (serializableDeathMethod1_ == null)
					{
						serializableDeathMethod1_ = new EnumMember();
					}
					input.ReadMessage(serializableDeathMethod1_);
					break;
				case 176u:
					SerializableDeathLocation1 = input.ReadInt32();
					break;
				case 186u:
					UnderscoreTeamID1 = input.ReadString();
					break;
				case 194u:
					UnderscoreSpawnerID1 = input.ReadString();
					break;
				case 202u:
					UnderscoreLanceID1 = input.ReadString();
					break;
				case 210u:
					if (imaginaryLaserWeapon1_ == null)
					{
						imaginaryLaserWeapon1_ = new NestedClass();
					}
					input.ReadMessage(imaginaryLaserWeapon1_);
					break;
				case 218u:
					if (weapons1_ == null)
					{
						weapons1_ = new FlattenedArray();
					}
					input.ReadMessage(weapons1_);
					break;
				case 226u:
					if (ammoBoxes1_ == null)
					{
						ammoBoxes1_ = new FlattenedArray();
					}
					input.ReadMessage(ammoBoxes1_);
					break;
				case 234u:
					if (jumpjets1_ == null)
					{
						jumpjets1_ = new FlattenedArray();
					}
					input.ReadMessage(jumpjets1_);
					break;
				case 242u:
					if (behaviorTree1_ == null)
					{
						behaviorTree1_ = new NestedClass();
					}
					input.ReadMessage(behaviorTree1_);
					break;
				case 248u:
					Initiative1 = input.ReadInt32();
					break;
				// 256 is field 32 with varint wire type, sent as 128, 2.
				case 256u:
					IsInterruptActor1 = input.ReadBool();
					break;
				case 264u:
					HasActivatedThisRound1 = input.ReadBool();
					break;
				case 272u:
					HasBegunActivation1 = input.ReadBool();
					break;
				case 280u:
					HasMovedThisRound1 = input.ReadBool();
					break;
				case 288u:
					StoodUpThisRound1 = input.ReadBool();
					break;
				case 296u:
					ThisUnitChecksEncounterCells1 = input.ReadBool();
					break;
				// 309 = 38<<3 | 5: a fixed32 value, read as four little-endian bytes.
				case 309u:
					StartingArmor1 = input.ReadFloat();
					break;
				case 317u:
					StartingStructure1 = input.ReadFloat();
					break;
				case 320u:
					EvasivePipsTotal1 = input.ReadInt32();
					break;
				case 328u:
					EvasivePipsCurrent1 = input.ReadInt32();
					break;
				case 341u:
					// 341 = 42<<3 | 5, the fixed32 tag for the distance float.
					DistMovedThisRound1 = input.ReadFloat();
					break;
				case 346u:
					MoveRestrictedRegionID1 = input.ReadString();
					break;
				case 352u:
					MoveRestrictAngle1 = input.ReadBool();
					break;
				case 362u:
					if (moveRestrictedLookTarget1_ == null)
					{
						moveRestrictedLookTarget1_ = new NestedClass();
					}
					input.ReadMessage(moveRestrictedLookTarget1_);
					break;
				case 373u:
					MoveRestrictedDegreesAllowed1 = input.ReadFloat();
					break;
				case 376u:
					ForceMeleeMovesOnly1 = input.ReadBool();
					break;
				case 386u:
					if (customHeraldryDef1_ == null)
					{
						customHeraldryDef1_ = new NestedClass();
					}
					input.ReadMessage(customHeraldryDef1_);
					break;
				case 394u:
					if (previousPosition1_ == null)
					{
						previousPosition1_ = new NestedClass();
					}
					input.ReadMessage(previousPosition1_);
					break;
				case 402u:
					if (previousRotation1_ == null)
					{
						previousRotation1_ = new NestedClass();
					}
					input.ReadMessage(previousRotation1_);
					break;
				case 408u:
					WasMeleedSinceLastActivation1 = input.ReadBool();
					break;
				case 416u:
					ReceivedSolidDamageSinceLastActivation1 = input.ReadBool();
					break;
				case 424u:
					MeleeAttackedLastRound1 = input.ReadBool();
					break;
				case 432u:
					IsEntrenched1 = input.ReadBool();
					break;
				// Field 55 map entries; the tag matches the one built into
				// _map_ghostSpotCounts1_codec.
				case 442u:
					ghostSpotCounts1_.AddEntriesFrom(input, _map_ghostSpotCounts1_codec);
					break;
				case 448u:
					IsPilotable1 = input.ReadBool();
					break;
				case 458u:
					if (ghostSpotCounts2_ == null)
					{
						ghostSpotCounts2_ = new FlattenedArray();
					}
					input.ReadMessage(ghostSpotCounts2_);
					break;
				case 466u:
					if (loadedComponentAbilityStates1_ == null)
					{
						loadedComponentAbilityStates1_ = new FlattenedArray();
					}
					input.ReadMessage(loadedComponentAbilityStates1_);
					break;
				// Last known field, 474 = 59<<3 | 2. Any higher field number reaches the default
				// branch and is skipped.
				case 474u:
					if (serializedStatHistory1_ == null)
					{
						serializedStatHistory1_ = new NestedClass();
					}
					input.ReadMessage(serializedStatHistory1_);
					break;
				}
			}
		}
	}
}
