/*
 * Runs one mech through combat. It builds the mech's weapons, ammo boxes, jumpjets and other parts
 * from its MechDef, and it keeps armor, structure, damage levels, heat, stability and the prone
 * flag as named entries in the actor's stat collection. Incoming weapon damage goes from armor
 * into structure, then into passthrough locations, and can trigger crits, location destruction and
 * death flags. Heat from firing, movement and engine damage builds in a pending pool until
 * AddTempHeat folds it into current heat; ReconcileHeat then applies overheat damage and clamps. A
 * mech is created by the constructor or restored by InitFromSave and Hydrate, then goes through
 * Init (which runs InitStats) and InitGameRep; Dehydrate needs the game representation to exist.
 */
using System.Runtime.CompilerServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Localize;
using BattleTech.Data;
using BattleTech.Serialization;
using BattleTech.Save.Test;
using BattleTech.Rendering.UrbanWarfare;
using UnityEngine;
using UnityEngine.AI;
using ZENVORIA;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using BattleTech.Designed;
using Harmony;
using BattleTech.UI;
using FogOfWar;
using BattleTech.Framework;
using fastJSON;

namespace BattleTech
{
	/// <summary>
	/// Mech actor. Most of its live state sits in statCollection under string keys such as
	/// "LeftLeg.Structure" or "CurrentHeat". Those keys are created in InitStats and resolved
	/// through the GetStringFor* tables, so a key renamed in one place must be renamed in all of
	/// them.
	/// </summary>
	[SerializableContract("Mech")]
	public class Mech : AbstractActor
	{
		/// <summary>
		/// Holds the components that are not weapons, ammo boxes or jumpjets. Init fills it from
		/// the MechDef inventory and Hydrate fills it from a save. GetHeatSinkDissipation looks for
		/// heat sinks only in this list.
		/// </summary>
		[SerializableMember(SerializationTarget.SaveGame)]
		public List<MechComponent> miscComponents = new List<MechComponent>();

		/// <summary>
		/// Shared by every mech. It records heat gains, heat sinking and the final heat value after
		/// each reconcile.
		/// </summary>
		[NonSerialized, JsonIgnore]
		public static readonly ILog heatLogger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.Heat", LogLevel.Warning);

		/// <summary>
		/// Shared log for instability gains, regains, unsteady changes and the knockdown danger
		/// messages.
		/// </summary>
		[NonSerialized, JsonIgnore]
		public static readonly ILog stabilityLogger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.Stability", LogLevel.Warning);

		/// <summary>
		/// Log for CheckForInstability and for both halves of a knockdown, BeginKnockdown and
		/// CompleteKnockdown.
		/// </summary>
		[NonSerialized, JsonIgnore]
		private static readonly ILog knockdownLogger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.MechFallSequence");

		/// <summary>
		/// Used by DamageLocation for a debug line per location hit, keyed by attack group, weapon
		/// and hit index.
		/// </summary>
		[NonSerialized, JsonIgnore]
		public static readonly ILog attackSequenceLogger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.AttackSequence", LogLevel.Warning);

		/// <summary>
		/// Reused on every GetStats call. It is cleared first, so the returned dictionary reflects
		/// only the latest call.
		/// </summary>
		private StatsGatherer statsGatherer = new StatsGatherer();

		/// <summary>
		/// Built in Init from the MechDef melee weapon ref with the uid suffix "_Melee". It is
		/// saved and restored through Dehydrate and Hydrate under the key "MeleeWeapon".
		/// </summary>
		[SerializableMember(SerializationTarget.SaveGame)]
		public Weapon MeleeWeapon;

		/// <summary>
		/// Built in Init from the MechDef DFA weapon ref with the uid suffix "_DFA". It is saved
		/// and restored through Dehydrate and Hydrate under the key "DFAWeapon".
		/// </summary>
		[SerializableMember(SerializationTarget.SaveGame)]
		public Weapon DFAWeapon;

		/// <summary>
		/// Saved with the game. The class only exposes it through CurrentTorsoRotation.
		/// </summary>
		[SerializableMember(SerializationTarget.SaveGame), JsonSerialized]
		protected Quaternion currentTorsoRotation;

		/// <summary>
		/// Saved with the game. The class only exposes it through PreviousTorsoRotation.
		/// </summary>
		[SerializableMember(SerializationTarget.SaveGame), JsonSerialized]
		protected Quaternion previousTorsoRotation;

		/// <summary>
		/// Lists which mech meleed this one and in which phase. Entries are pruned by
		/// expireOldMeleeRevengeRecords before each use. The constructor and InitFromSave both
		/// start it as an empty list.
		/// </summary>
		[SerializableMember(SerializationTarget.SaveGame)]
		private List<MeleeRevengeRecord> meleeRevengeRecords;

		/// <summary>
		/// BeginKnockdown sets this to true and CompleteKnockdown clears it. While it is true,
		/// IsOrWillBeProne is true, so further instability is ignored and a second knockdown cannot
		/// start.
		/// </summary>
		[JsonSerialized]
		protected bool _isBecomingProne;

		/// <summary>
		/// The MaxHeat property reads the "MaxHeat" stat, not this field.
		/// </summary>
		[JsonSerialized]
		protected int _maxHeat;

		/// <summary>
		/// Backed by the "Stability" stat, so every write lands in the stat collection and is saved
		/// with it. Higher values mean more instability: AddInstability adds positive amounts for
		/// hits and negative amounts for recovery.
		/// </summary>
		[JsonSerialized]
		protected float _stability
		{
			get
			{
				return StatCollection.GetValue<float>("Stability");
			}
			set
			{
				StatCollection.Set<float>("Stability", value);
			}
		}

		/// <summary>
		/// Backed by the "CurrentHeat" stat. Heat that takes effect at once (environment,
		/// EndMoveHeat, direct adjustments, heat sinks) is written here, while firing and movement
		/// heat waits in _tempHeat.
		/// </summary>
		[JsonSerialized]
		protected int _heat
		{
			get
			{
				return statCollection.GetValue<int>("CurrentHeat");
			}
			set
			{
				statCollection.Set<int>("CurrentHeat", value);
			}
		}

		/// <summary>
		/// Pending heat from weapons, walking, sprinting, jumping, engine damage and external
		/// sources. It reaches _heat only through AddTempHeat, which then resets it to zero.
		/// </summary>
		[JsonSerialized]
		protected int _tempHeat;

		/// <summary>
		/// Backed by the "IsProne" stat, so the prone state is saved with the stat collection.
		/// </summary>
		[JsonSerialized]
		protected bool _isProne
		{
			get
			{
				return statCollection.GetValue<bool>("IsProne");
			}
			set
			{
				statCollection.Set<bool>("IsProne", value);
			}
		}

		/// <summary>
		/// Typed view of _gameRep. It is null before InitGameRep or when the stored representation
		/// is not a MechRepresentation, which is why many methods check GameRep for null first.
		/// </summary>
		public new MechRepresentation GameRep
		{
			get
			{
				return this._gameRep as MechRepresentation;
			}
		}

		public override PilotableActorDef PilotableActorDef
		{
			get
			{
				return this.MechDef;
			}
		}

		public MechDef MechDef
		{
			get;
			protected set;
		}

		public override UnitType UnitType
		{
			get
			{
				return UnitType.Mech;
			}
		}

		public override PathingCapabilitiesDef PathingCaps
		{
			get
			{
				return this.MechDef.Chassis.PathingCapDef;
			}
		}

		public override MovementCapabilitiesDef MovementCaps
		{
			get
			{
				return this.MechDef.Chassis.MovementCapDef;
			}
		}

		public override HardpointDataDef HardpointData
		{
			get
			{
				return this.MechDef.Chassis.HardpointDataDef;
			}
		}

		public override string UnitName
		{
			get
			{
				return this.MechDef.Chassis.Description.Name;
			}
		}

		public override string VariantName
		{
			get
			{
				return this.MechDef.Chassis.VariantName;
			}
		}

		public override string Nickname
		{
			get
			{
				return this.MechDef.Description.Name;
			}
		}

		/// <summary>
		/// Speed factor shared by walk, sprint and backward distances. It starts at 1 and subtracts
		/// penalties for overheating and for each damaged leg, then is floored at MinMoveSpeed.
		/// With an overheat penalty of 0.1 and one leg at the yellow level costing 0.2, the result
		/// is 1 - 0.3 = 0.7.
		/// </summary>
		private float MoveMultiplier
		{
			get
			{
				float movePenalty = 0f;
				if (this.IsOverheated)
				{
					movePenalty += Combat.Constants.MoveConstants.OverheatedMovePenalty;
				}
				LocationDamageLevel leftLegDamage = this.GetLocationDamageLevel(ChassisLocations.LeftLeg);
				LocationDamageLevel rightLegDamage = this.GetLocationDamageLevel(ChassisLocations.RightLeg);
				// Relies on the enum order Functional < Penalized < higher levels. A destroyed
				// leg, judged by structure at or below zero rather than by the damage-level stat,
				// takes the destroyed penalty instead of the red one, not in addition to it.
				if (leftLegDamage > LocationDamageLevel.Functional)
				{
					if (this.IsLocationDestroyed(ChassisLocations.LeftLeg))
					{
						movePenalty += Combat.Constants.MoveConstants.LegDestroyedPenalty;
					}
					else if (leftLegDamage > LocationDamageLevel.Penalized)
					{
						movePenalty += Combat.Constants.MoveConstants.LegDamageRedPenalty;
					}
					else
					{
						movePenalty += Combat.Constants.MoveConstants.LegDamageYellowPenalty;
					}
				}
				if (rightLegDamage > LocationDamageLevel.Functional)
				{
					if (this.IsLocationDestroyed(ChassisLocations.RightLeg))
					{
						movePenalty += Combat.Constants.MoveConstants.LegDestroyedPenalty;
					}
					else if (rightLegDamage > LocationDamageLevel.Penalized)
					{
						movePenalty += Combat.Constants.MoveConstants.LegDamageRedPenalty;
					}
					else
					{
						movePenalty += Combat.Constants.MoveConstants.LegDamageYellowPenalty;
					}
				}
				// The floor keeps a badly damaged mech able to move. Penalties summing past 1
				// still leave MinMoveSpeed.
				return Mathf.Max(Combat.Constants.MoveConstants.MinMoveSpeed, 1f - movePenalty);
			}
		}

		/// <summary>
		/// Stat-driven walk speed scaled by damage. For example, a WalkSpeed of 120 with a
		/// multiplier of 0.7 gives 84.
		/// </summary>
		public override float MaxWalkDistance
		{
			get
			{
				return this.WalkSpeed * this.MoveMultiplier;
			}
		}

		public override float MaxSprintDistance
		{
			get
			{
				return this.RunSpeed * this.MoveMultiplier;
			}
		}

		/// <summary>
		/// Sprinting is refused once a leg is destroyed, while unsteady, or after firing this
		/// round.
		/// </summary>
		public override bool CanSprint
		{
			get
			{
				return !this.IsLegged && !this.IsUnsteady && !base.HasFiredThisRound;
			}
		}

		/// <summary>
		/// Uses structure at or below zero, not the damage-level stat, so it agrees with
		/// IsLocationDestroyed.
		/// </summary>
		public bool IsLegged
		{
			get
			{
				return this.IsLocationDestroyed(ChassisLocations.LeftLeg) || this.IsLocationDestroyed(ChassisLocations.RightLeg);
			}
		}

		/// <summary>
		/// Backing up uses the walk speed, not the sprint speed, with the same damage multiplier.
		/// </summary>
		public override float MaxBackwardDistance
		{
			get
			{
				return this.WalkSpeed * this.MoveMultiplier;
			}
		}

		/// <summary>
		/// The melee approach range is the full damaged walk distance.
		/// </summary>
		public override float MaxMeleeEngageRangeDistance
		{
			get
			{
				return this.MaxWalkDistance;
			}
		}

		public override float SensorSignatureFromDef
		{
			get
			{
				return this.MechDef.Chassis.Signature;
			}
		}

		public override float Radius
		{
			get
			{
				return this.MechDef.Chassis.Radius;
			}
		}

		public Pilot pilot
		{
			get;
			protected set;
		}

		/// <summary>
		/// Without a pilot, gunnery falls back to the mech default constant. Guts, piloting and
		/// tactics below fall back to the turret defaults.
		/// </summary>
		public override int SkillGunnery
		{
			get
			{
				if (this.pilot == null)
				{
					return Combat.Constants.Skills.MechDefaultGunnery;
				}
				return this.pilot.Gunnery;
			}
		}

		public override int SkillGuts
		{
			get
			{
				if (this.pilot == null)
				{
					return Combat.Constants.Skills.TurretDefaultGuts;
				}
				return this.pilot.Guts;
			}
		}

		public override int SkillPiloting
		{
			get
			{
				if (this.pilot == null)
				{
					return Combat.Constants.Skills.TurretDefaultPiloting;
				}
				return this.pilot.Piloting;
			}
		}

		public override int SkillTactics
		{
			get
			{
				if (this.pilot == null)
				{
					return Combat.Constants.Skills.TurretDefaultTactics;
				}
				return this.pilot.Tactics;
			}
		}

		public Quaternion CurrentTorsoRotation
		{
			get
			{
				return this.currentTorsoRotation;
			}
		}

		public Quaternion PreviousTorsoRotation
		{
			get
			{
				return this.previousTorsoRotation;
			}
		}

		/// <summary>
		/// Returns null until MechDef is set, for example on an instance that has not yet been
		/// hydrated.
		/// </summary>
		public override DescriptionDef Description
		{
			get
			{
				if (this.MechDef == null)
				{
					return null;
				}
				return this.MechDef.Description;
			}
		}

		public float tonnage
		{
			get
			{
				return this.MechDef.Chassis.Tonnage;
			}
		}

		public WeightClass weightClass
		{
			get
			{
				return this.MechDef.Chassis.weightClass;
			}
		}

		public override int BaseInitiative
		{
			get
			{
				// Both branches return base.BaseInitiative, so interleaved mode does not change
				// the value.
				if (Combat.TurnDirector.IsInterleaved)
				{
					bool isProne = this.IsProne;
					return base.BaseInitiative;
				}
				return base.BaseInitiative;
			}
		}

		/// <summary>
		/// This is accumulated instability, not remaining balance: zero is fully steady and
		/// MaxStability is the knockdown level.
		/// </summary>
		public float CurrentStability
		{
			get
			{
				return this._stability;
			}
		}

		public float MaxStability
		{
			get
			{
				return this.statCollection.GetValue<float>("MaxStability");
			}
		}

		public float MinStability
		{
			get
			{
				return this.statCollection.GetValue<float>("MinStability");
			}
		}

		/// <summary>
		/// The stat holds a percentage of MaxStability. With a stat of 50 and a MaxStability of
		/// 120, the threshold is 60.
		/// </summary>
		public float UnsteadyThreshold
		{
			get
			{
				return this.statCollection.GetValue<float>("UnsteadyThreshold") * this.MaxStability / 100f;
			}
		}

		/// <summary>
		/// Knockdown immunity forces the result to 0, which keeps CheckForInstability's 100% test
		/// from ever passing. Otherwise this is instability over MaxStability; a MaxStability of
		/// zero yields an infinite or NaN float.
		/// </summary>
		public float StabilityPercentage
		{
			get
			{
				if (!this.StatCollection.GetValue<bool>("KnockdownImmunity"))
				{
					return this.CurrentStability / this.MaxStability;
				}
				return 0f;
			}
		}

		/// <summary>
		/// Setting the same value again does nothing. A real change refreshes the visibility cache
		/// against every living combatant and updates this actor in the fog-of-war system.
		/// </summary>
		public override bool IsProne
		{
			get
			{
				return this._isProne;
			}
			protected set
			{
				if (value != this._isProne)
				{
					this._isProne = value;
					base.UpdateVisibilityCache(Combat.GetAllLivingCombatants());
					LazySingletonBehavior<FogOfWarView>.Instance.FowSystem.UpdateViewer(this);
				}
			}
		}

		public bool IsBecomingProne
		{
			get
			{
				return this._isBecomingProne;
			}
		}

		/// <summary>
		/// Counts a knockdown in progress as prone. Instability additions and HandleKnockdown use
		/// this to avoid stacking falls.
		/// </summary>
		public bool IsOrWillBeProne
		{
			get
			{
				return this.IsProne || this.IsBecomingProne;
			}
		}

		/// <summary>
		/// Reads the "TurnRadius" stat, which InitStats seeds from the chassis.
		/// </summary>
		public int turnRadius
		{
			get
			{
				return this.statCollection.GetValue<int>("TurnRadius");
			}
		}

		/// <summary>
		/// Each of these location getters reads the live stat by its fixed name. The names must
		/// match those InitStats creates and those returned by GetStringForArmorLocation,
		/// GetStringForStructureLocation and GetStringForStructureDamageLevel.
		/// </summary>
		public float HeadArmor
		{
			get
			{
				return this.statCollection.GetValue<float>("Head.Armor");
			}
		}

		public float HeadStructure
		{
			get
			{
				return this.statCollection.GetValue<float>("Head.Structure");
			}
		}

		public LocationDamageLevel HeadDamageLevel
		{
			get
			{
				return this.statCollection.GetValue<LocationDamageLevel>("Head.DamageLevel");
			}
		}

		public float CenterTorsoFrontArmor
		{
			get
			{
				return this.statCollection.GetValue<float>("CenterTorso.Armor");
			}
		}

		public float CenterTorsoRearArmor
		{
			get
			{
				return this.statCollection.GetValue<float>("CenterTorso.RearArmor");
			}
		}

		public float CenterTorsoStructure
		{
			get
			{
				return this.statCollection.GetValue<float>("CenterTorso.Structure");
			}
		}

		public LocationDamageLevel CenterTorsoDamageLevel
		{
			get
			{
				return this.statCollection.GetValue<LocationDamageLevel>("CenterTorso.DamageLevel");
			}
		}

		public float LeftTorsoFrontArmor
		{
			get
			{
				return this.statCollection.GetValue<float>("LeftTorso.Armor");
			}
		}

		public float LeftTorsoRearArmor
		{
			get
			{
				return this.statCollection.GetValue<float>("LeftTorso.RearArmor");
			}
		}

		public float LeftTorsoStructure
		{
			get
			{
				return this.statCollection.GetValue<float>("LeftTorso.Structure");
			}
		}

		public LocationDamageLevel LeftTorsoDamageLevel
		{
			get
			{
				return this.statCollection.GetValue<LocationDamageLevel>("LeftTorso.DamageLevel");
			}
		}

		public float RightTorsoFrontArmor
		{
			get
			{
				return this.statCollection.GetValue<float>("RightTorso.Armor");
			}
		}

		public float RightTorsoRearArmor
		{
			get
			{
				return this.statCollection.GetValue<float>("RightTorso.RearArmor");
			}
		}

		public float RightTorsoStructure
		{
			get
			{
				return this.statCollection.GetValue<float>("RightTorso.Structure");
			}
		}

		public LocationDamageLevel RightTorsoDamageLevel
		{
			get
			{
				return this.statCollection.GetValue<LocationDamageLevel>("RightTorso.DamageLevel");
			}
		}

		public float LeftArmArmor
		{
			get
			{
				return this.statCollection.GetValue<float>("LeftArm.Armor");
			}
		}

		public float LeftArmStructure
		{
			get
			{
				return this.statCollection.GetValue<float>("LeftArm.Structure");
			}
		}

		public LocationDamageLevel LeftArmDamageLevel
		{
			get
			{
				return this.statCollection.GetValue<LocationDamageLevel>("LeftArm.DamageLevel");
			}
		}

		public float RightArmArmor
		{
			get
			{
				return this.statCollection.GetValue<float>("RightArm.Armor");
			}
		}

		public float RightArmStructure
		{
			get
			{
				return this.statCollection.GetValue<float>("RightArm.Structure");
			}
		}

		public LocationDamageLevel RightArmDamageLevel
		{
			get
			{
				return this.statCollection.GetValue<LocationDamageLevel>("RightArm.DamageLevel");
			}
		}

		public float LeftLegArmor
		{
			get
			{
				return this.statCollection.GetValue<float>("LeftLeg.Armor");
			}
		}

		public float LeftLegStructure
		{
			get
			{
				return this.statCollection.GetValue<float>("LeftLeg.Structure");
			}
		}

		public LocationDamageLevel LeftLegDamageLevel
		{
			get
			{
				return this.statCollection.GetValue<LocationDamageLevel>("LeftLeg.DamageLevel");
			}
		}

		public float RightLegArmor
		{
			get
			{
				return this.statCollection.GetValue<float>("RightLeg.Armor");
			}
		}

		public float RightLegStructure
		{
			get
			{
				return this.statCollection.GetValue<float>("RightLeg.Structure");
			}
		}

		public LocationDamageLevel RightLegDamageLevel
		{
			get
			{
				return this.statCollection.GetValue<LocationDamageLevel>("RightLeg.DamageLevel");
			}
		}

		/// <summary>
		/// The int is an ArmorLocation value, the form in which the base actor API passes hit
		/// locations.
		/// </summary>
		public override float ArmorForLocation(int loc)
		{
			return this.GetCurrentArmor((ArmorLocation)loc);
		}

		public override float MaxArmorForLocation(int loc)
		{
			return this.GetMaxArmor((ArmorLocation)loc);
		}

		/// <summary>
		/// Maps the armor location to its chassis location and reads that location's structure
		/// stat.
		/// </summary>
		public override float StructureForLocation(int loc)
		{
			ChassisLocations chassisLocationFromArmorLocation = MechStructureRules.GetChassisLocationFromArmorLocation((ArmorLocation)loc);
			return this.GetCurrentStructure(chassisLocationFromArmorLocation);
		}

		public override float MaxStructureForLocation(int loc)
		{
			ChassisLocations chassisLocationFromArmorLocation = MechStructureRules.GetChassisLocationFromArmorLocation((ArmorLocation)loc);
			return this.GetMaxStructure(chassisLocationFromArmorLocation);
		}

		/// <summary>
		/// Returns the component's own level; the mech keeps no separate copy.
		/// </summary>
		public ComponentDamageLevel GetComponentDamageLevel(MechComponent mechComponent)
		{
			return mechComponent.DamageLevel;
		}

		/// <summary>
		/// Short UI labels. Combined masks and None fall to the default case and return null.
		/// </summary>
		public static Text GetAbbreviatedChassisLocation(ChassisLocations location)
		{
			switch (location)
			{
			case ChassisLocations.Head:
				return new Text("H", new object[0]);
			case ChassisLocations.LeftArm:
				return new Text("LA", new object[0]);
			case ChassisLocations.LeftTorso:
				return new Text("LT", new object[0]);
			case ChassisLocations.CenterTorso:
				return new Text("CT", new object[0]);
			case ChassisLocations.RightTorso:
				return new Text("RT", new object[0]);
			case ChassisLocations.RightArm:
				return new Text("RA", new object[0]);
			case ChassisLocations.LeftLeg:
				return new Text("LL", new object[0]);
			case ChassisLocations.RightLeg:
				return new Text("RL", new object[0]);
			default:
				return null;
			}
		}

		/// <summary>
		/// Full UI labels for the eight single chassis locations; anything else returns null.
		/// </summary>
		public static Text GetLongChassisLocation(ChassisLocations location)
		{
			switch (location)
			{
			case ChassisLocations.Head:
				return new Text("HEAD", new object[0]);
			case ChassisLocations.LeftArm:
				return new Text("LEFT ARM", new object[0]);
			case ChassisLocations.LeftTorso:
				return new Text("LEFT TORSO", new object[0]);
			case ChassisLocations.CenterTorso:
				return new Text("CENTER TORSO", new object[0]);
			case ChassisLocations.RightTorso:
				return new Text("RIGHT TORSO", new object[0]);
			case ChassisLocations.RightArm:
				return new Text("RIGHT ARM", new object[0]);
			case ChassisLocations.LeftLeg:
				return new Text("LEFT LEG", new object[0]);
			case ChassisLocations.RightLeg:
				return new Text("RIGHT LEG", new object[0]);
			default:
				return null;
			}
		}

		/// <summary>
		/// Same as the chassis labels, plus separate labels for the three rear torso armor facings.
		/// </summary>
		public static Text GetLongArmorLocation(ArmorLocation location)
		{
			switch (location)
			{
			case ArmorLocation.Head:
				return new Text("HEAD", new object[0]);
			case ArmorLocation.LeftArm:
				return new Text("LEFT ARM", new object[0]);
			case ArmorLocation.LeftTorso:
				return new Text("LEFT TORSO", new object[0]);
			case ArmorLocation.CenterTorso:
				return new Text("CENTER TORSO", new object[0]);
			case ArmorLocation.RightTorso:
				return new Text("RIGHT TORSO", new object[0]);
			case ArmorLocation.RightArm:
				return new Text("RIGHT ARM", new object[0]);
			case ArmorLocation.LeftLeg:
				return new Text("LEFT LEG", new object[0]);
			case ArmorLocation.RightLeg:
				return new Text("RIGHT LEG", new object[0]);
			case ArmorLocation.LeftTorsoRear:
				return new Text("LEFT TORSO (REAR)", new object[0]);
			case ArmorLocation.CenterTorsoRear:
				return new Text("CENTER TORSO (REAR)", new object[0]);
			case ArmorLocation.RightTorsoRear:
				return new Text("RIGHT TORSO (REAR)", new object[0]);
			default:
				return null;
			}
		}

		/// <summary>
		/// Maps an armor location to its stat key. Rear facings map to the owning torso's
		/// ".RearArmor" key. Any other value returns null, which is then passed to the stat
		/// collection by the getters that use it.
		/// </summary>
		public string GetStringForArmorLocation(ArmorLocation location)
		{
			switch (location)
			{
			case ArmorLocation.Head:
				return "Head.Armor";
			case ArmorLocation.LeftArm:
				return "LeftArm.Armor";
			case ArmorLocation.LeftTorso:
				return "LeftTorso.Armor";
			case ArmorLocation.CenterTorso:
				return "CenterTorso.Armor";
			case ArmorLocation.RightTorso:
				return "RightTorso.Armor";
			case ArmorLocation.RightArm:
				return "RightArm.Armor";
			case ArmorLocation.LeftLeg:
				return "LeftLeg.Armor";
			case ArmorLocation.RightLeg:
				return "RightLeg.Armor";
			case ArmorLocation.LeftTorsoRear:
				return "LeftTorso.RearArmor";
			case ArmorLocation.CenterTorsoRear:
				return "CenterTorso.RearArmor";
			case ArmorLocation.RightTorsoRear:
				return "RightTorso.RearArmor";
			default:
				return null;
			}
		}

		/// <summary>
		/// Maps a single chassis location to its ".Structure" stat key; combined masks return null.
		/// </summary>
		public string GetStringForStructureLocation(ChassisLocations location)
		{
			switch (location)
			{
			case ChassisLocations.Head:
				return "Head.Structure";
			case ChassisLocations.LeftArm:
				return "LeftArm.Structure";
			case ChassisLocations.LeftTorso:
				return "LeftTorso.Structure";
			case ChassisLocations.CenterTorso:
				return "CenterTorso.Structure";
			case ChassisLocations.RightTorso:
				return "RightTorso.Structure";
			case ChassisLocations.RightArm:
				return "RightArm.Structure";
			case ChassisLocations.LeftLeg:
				return "LeftLeg.Structure";
			case ChassisLocations.RightLeg:
				return "RightLeg.Structure";
			default:
				return null;
			}
		}

		/// <summary>
		/// Maps a single chassis location to its ".DamageLevel" stat key; combined masks return
		/// null.
		/// </summary>
		public string GetStringForStructureDamageLevel(ChassisLocations location)
		{
			switch (location)
			{
			case ChassisLocations.Head:
				return "Head.DamageLevel";
			case ChassisLocations.LeftArm:
				return "LeftArm.DamageLevel";
			case ChassisLocations.LeftTorso:
				return "LeftTorso.DamageLevel";
			case ChassisLocations.CenterTorso:
				return "CenterTorso.DamageLevel";
			case ChassisLocations.RightTorso:
				return "RightTorso.DamageLevel";
			case ChassisLocations.RightArm:
				return "RightArm.DamageLevel";
			case ChassisLocations.LeftLeg:
				return "LeftLeg.DamageLevel";
			case ChassisLocations.RightLeg:
				return "RightLeg.DamageLevel";
			default:
				return null;
			}
		}

		public float GetCurrentArmor(ArmorLocation location)
		{
			return this.statCollection.GetValue<float>(this.GetStringForArmorLocation(location));
		}

		/// <summary>
		/// Reads the stat's default value rather than its current value, giving the armor value the
		/// stat started with.
		/// </summary>
		public float GetMaxArmor(ArmorLocation location)
		{
			return this.statCollection.GetStatistic(this.GetStringForArmorLocation(location)).DefaultValue<float>();
		}

		public float GetCurrentStructure(ChassisLocations location)
		{
			return this.StatCollection.GetValue<float>(this.GetStringForStructureLocation(location));
		}

		/// <summary>
		/// Comes from the chassis LocationDef, not from the structure stat.
		/// </summary>
		public float GetMaxStructure(ChassisLocations location)
		{
			return this.MechDef.GetChassisLocationDef(location).InternalStructure;
		}

		public LocationDamageLevel GetLocationDamageLevel(ChassisLocations location)
		{
			return this.StatCollection.GetValue<LocationDamageLevel>(this.GetStringForStructureDamageLevel(location));
		}

		/// <summary>
		/// Recomputes the level from the fraction of structure lost. Lost ≥1 gives Destroyed, ≥0.71
		/// NonFunctional, ≥0.41 Penalized, and anything less Functional. For example, with a max of
		/// 40 and 20 left, 0.5 is lost, giving Penalized; with 10 left, 0.75 is lost, giving
		/// NonFunctional. The stat is written only on a change, attributed to sourceID and
		/// stackItemUID. The previous level is returned; callers read the new one with
		/// GetLocationDamageLevel.
		/// </summary>
		public LocationDamageLevel UpdateLocationDamageLevel(ChassisLocations location, string sourceID, int stackItemUID)
		{
			LocationDamageLevel previousDamageLevel = this.GetLocationDamageLevel(location);
			float structureLost = 1f - this.GetCurrentStructure(location) / this.GetMaxStructure(location);
			LocationDamageLevel newDamageLevel = previousDamageLevel;
			if (structureLost >= 1f)
			{
				newDamageLevel = LocationDamageLevel.Destroyed;
			}
			else if (structureLost >= 0.71f)
			{
				newDamageLevel = LocationDamageLevel.NonFunctional;
			}
			else if (structureLost >= 0.41f)
			{
				newDamageLevel = LocationDamageLevel.Penalized;
			}
			else
			{
				newDamageLevel = LocationDamageLevel.Functional;
			}
			if (newDamageLevel != previousDamageLevel)
			{
				this.StatCollection.ModifyStat<LocationDamageLevel>(sourceID, stackItemUID, this.GetStringForStructureDamageLevel(location), StatCollection.StatOperation.Set, newDamageLevel, -1, true);
			}
			return previousDamageLevel;
		}

		/// <summary>
		/// Judged by the structure stat alone, so a location counts as destroyed the moment its
		/// structure reaches zero, before any damage-level update.
		/// </summary>
		public bool IsLocationDestroyed(ChassisLocations location)
		{
			return this.GetCurrentStructure(location) <= 0f;
		}

		/// <summary>
		/// The stat name is built from the enum name, matching the per-source stats InitStats
		/// creates from Enum.GetNames.
		/// </summary>
		public float StabilityDefense(InstabilitySource instabilityType)
		{
			string arg = instabilityType.ToString();
			string statName = string.Format("StabilityDefense.{0}", arg);
			return this.statCollection.GetValue<float>(statName);
		}

		/// <summary>
		/// Location is a bit mask, so passing a combined mask collects components from every
		/// location it covers. ComponentType.NotSet matches every type.
		/// </summary>
		public List<MechComponent> GetComponentsForLocation(ChassisLocations locations, ComponentType componentType)
		{
			List<MechComponent> list = new List<MechComponent>();
			using (List<MechComponent>.Enumerator enumerator = this.allComponents.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					MechComponent mechComponent = enumerator.Current;
					if ((mechComponent.Location & (int)locations) > 0)
					{
						if (componentType == ComponentType.NotSet || componentType == mechComponent.componentType)
						{
							list.Add(mechComponent);
						}
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Builds a slot list in allComponents order, where each component fills inventorySize
		/// consecutive entries, then pads it with nulls up to the location's InventorySlots. With 6
		/// slots, A of size 2 and B of size 1, the list is [A, A, B, null, null, null].
		/// </summary>
		public MechComponent GetComponentInSlot(ChassisLocations location, int index)
		{
			List<MechComponent> list = new List<MechComponent>();
			int slotsFilled = 0;
			using (List<MechComponent>.Enumerator enumerator = this.allComponents.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					MechComponent mechComponent = enumerator.Current;
					if ((mechComponent.Location & (int)location) > 0)
					{
						for (int i = 0; i < mechComponent.inventorySize; i++)
						{
							list.Add(mechComponent);
							slotsFilled++;
						}
					}
				}
			}
			LocationDef chassisLocationDef = this.MechDef.GetChassisLocationDef(location);
			while (list.Count < chassisLocationDef.InventorySlots)
			{
				list.Add(null);
			}
			// In search mode the scan starts at index and walks forward, wrapping, for at most
			// InventorySlots steps, returning the first slot holding a component that is not
			// destroyed. In the example, index 4 finds null at 4 and 5, wraps to 0, and returns A.
			// Without search mode, list[index] is returned as is, which may be null or a destroyed
			// part.
			if (Combat.Constants.ResolutionConstants.SearchForValidCritSlot)
			{
				for (int j = 0; j < chassisLocationDef.InventorySlots; j++)
				{
					// Wraps an index past the end back to the start. With 6 entries, index 7
					// becomes 1.
					if (index >= list.Count)
					{
						index %= list.Count;
					}
					if (index < list.Count && list[index] != null && list[index].DamageLevel < ComponentDamageLevel.Destroyed)
					{
						return list[index];
					}
					index++;
				}
			}
			else if (index < list.Count)
			{
				return list[index];
			}
			return null;
		}

		/// <summary>
		/// Debug dump of the actor, its stat collection, every component's stats and the pilot's
		/// stats. Component keys include the list index and name, so two parts with the same name
		/// still get separate keys. The pilot is read without a null check.
		/// </summary>
		public Dictionary<string, string> GetStats()
		{
			this.statsGatherer.Clear();
			this.statsGatherer.Add("UnitName", this.UnitName);
			this.statsGatherer.Add("GUID", this.GUID);
			this.statsGatherer.Add("Team GUID", (this.team != null) ? this.team.GUID : "TEAM IS NULL");
			this.statsGatherer.Add("Flagged For Death", this.IsFlaggedForDeath);
			this.statsGatherer.Add("Handle Death", this.HasHandledDeath);
			this.statsGatherer.Add("Current Heat", this.CurrentHeat);
			this.statsGatherer.Add("Current Stability", this.CurrentStability);
			this.statsGatherer.Add("Is Past Max heat", this.IsPastMaxHeat);
			this.statsGatherer.Add("Is Operational", this.IsOperational);
			this.statsGatherer.Add("Can Move", this.CanMove);
			this.statsGatherer.Add("Current Position", string.Format("X:{0} Y:{1} Z:{2}\n", this.currentPosition.x, this.currentPosition.y, this.currentPosition.z));
			Vector3 eulerAngles = this.currentRotation.eulerAngles;
			this.statsGatherer.Add("Current Rotation", string.Format("X:{0} Y:{1} Z:{2}\n", eulerAngles.x, eulerAngles.y, eulerAngles.z));
			this.statsGatherer.Add("Is Interupt Actor", this.IsInterruptActor);
			this.statsGatherer.Add("Has Activated This Round", this.HasActivatedThisRound);
			this.statsGatherer.Add("Has Moved This Round", this.HasMovedThisRound);
			this.statsGatherer.Add("Stood Up This Round", this.StoodUpThisRound);
			this.statsGatherer.Add("Has Fired This Round", this.HasFiredThisRound);
			this.statsGatherer.Add("Jumped Last Round", this.JumpedLastRound);
			this.statsGatherer.Add("Sprinted Last Round", this.SprintedLastRound);
			this.statsGatherer.Add("Is Marked", this.IsMarked);
			// Every mech stat is copied under the prefix "MechStatCollection ", so it cannot
			// collide with the summary keys above.
			foreach (KeyValuePair<string, string> keyValuePair in this.statCollection.GetStatKeyValues())
			{
				this.statsGatherer.Add("MechStatCollection " + keyValuePair.Key, keyValuePair.Value);
			}
			for (int i = 0; i < this.allComponents.Count; i++)
			{
				MechComponent mechComponent = this.allComponents[i];
				foreach (KeyValuePair<string, string> componentStat in mechComponent.StatCollection.GetStatKeyValues())
				{
					this.statsGatherer.Add(string.Format("MechComponentStatCollection {0} {1} {2}", i, mechComponent.Name, componentStat.Key), componentStat.Value);
				}
			}
			foreach (KeyValuePair<string, string> pilotStat in this.pilot.StatCollection.GetStatKeyValues())
			{
				this.statsGatherer.Add("MechPilotStatCollection " + pilotStat.Key, pilotStat.Value);
			}
			return this.statsGatherer.GetDictionary();
		}

		/// <summary>
		/// Test-tools-only round trip: the stat collection is serialized for every target,
		/// deserialized, and the copy replaces the live collection.
		/// </summary>
		public void StatCollectionSerializationTest()
		{
			if (!DebugBridge.TestToolsEnabled)
			{
				return;
			}
			StatCollection statCollection = Serializer.Deserialize<StatCollection>(Serializer.Serialize<StatCollection>(this.statCollection, SerializationTarget.All, TargetMaskOperation.HAS_ANY), SerializationTarget.All, TargetMaskOperation.HAS_ANY, null);
			this.statCollection = statCollection;
		}

		/// <summary>
		/// Current and total pips are set to the same fresh value from this round's movement, and a
		/// message tells listeners of the change.
		/// </summary>
		protected override void RecalcEvasivePips()
		{
			int evasivePipsResult = this.GetEvasivePipsResult(this.DistMovedThisRound, this.JumpedLastRound, this.SprintedLastRound, this.MeleeAttackedLastRound);
			this.EvasivePipsCurrent = evasivePipsResult;
			this.EvasivePipsTotal = evasivePipsResult;
			Combat.MessageCenter.PublishMessage(new EvasiveChangedMessage(this.GUID, this.EvasivePipsCurrent));
		}

		/// <summary>
		/// The base pips come from a table indexed by the speed bracket of the distance moved, or 0
		/// when GetTargetSpeedIndex returns -1. A jump adds one, and the sum is capped at
		/// "MaxEvasivePips". The bonus for moving more than 12 units is added after the cap, so it
		/// can push the total past it. For example, a table value of 3 plus a jump gives 4, a cap
		/// of 4 keeps 4, and a bonus of 1 makes 5.
		/// </summary>
		public override int GetEvasivePipsResult(float distMoved, bool isJump, bool isSprint, bool isMelee)
		{
			int targetSpeedIndex = Combat.ToHit.GetTargetSpeedIndex(distMoved);
			int evasivePips = (targetSpeedIndex > -1) ? Combat.Constants.ToHit.EvasivePipsMovingTarget[targetSpeedIndex] : 0;
			if (isJump)
			{
				evasivePips++;
			}
			evasivePips = Mathf.Min(evasivePips, this.statCollection.GetValue<int>("MaxEvasivePips"));
			if (distMoved > 12f)
			{
				evasivePips += this.statCollection.GetValue<int>("EvasivePipsGainedAdditional");
			}
			return evasivePips;
		}

		/// <summary>
		/// Dissipation from internal and installed sinks, truncated to int, plus any flat
		/// "HeatSinkCapacity" stat bonus. AdjustedHeatsinkCapacity scales this further.
		/// </summary>
		public int HeatSinkCapacity
		{
			get
			{
				return (int)this.GetHeatSinkDissipation() + this.statCollection.GetValue<int>("HeatSinkCapacity");
			}
		}

		public float WalkSpeed
		{
			get
			{
				return this.statCollection.GetValue<float>("WalkSpeed");
			}
		}

		public float RunSpeed
		{
			get
			{
				return this.statCollection.GetValue<float>("RunSpeed");
			}
		}

		public float EngageRangeModifier
		{
			get
			{
				return this.statCollection.GetValue<float>("EngageRangeModifier");
			}
		}

		public override UnitRole StaticUnitRole
		{
			get
			{
				return this.MechDef.UnitRole;
			}
		}

		/// <summary>
		/// Dead or prone mechs cannot brace. Bracing marks the mech braced and entrenched and
		/// lowers instability under the Bracing floor. With a game representation present, it also
		/// triggers the melee transition animation.
		/// </summary>
		public override void ApplyBraced()
		{
			if (this.IsDead || this.IsProne)
			{
				return;
			}
			base.ApplyBraced();
			this.BracedLastRound = true;
			this.IsEntrenched = true;
			this.ApplyInstabilityReduction(StabilityChangeSource.Bracing);
			if (this.GameRep != null)
			{
				this.GameRep.TriggerMeleeTransition(true);
			}
		}

		/// <summary>
		/// Acts only if the pilot has an ability whose targeting is ConfirmCoolantVent. It shows
		/// the floatie and VFX, creates the coolant-vent effect, starts the ability's cooldown,
		/// sets IsCoolantVenting, and announces the activation.
		/// </summary>
		public override void VentCoolant()
		{
			Ability ability = this.pilot.Abilities.Find((Ability x) => x.Def.Targeting == AbilityDef.TargetingType.ConfirmCoolantVent);
			if (ability != null)
			{
				Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(new ShowActorInfoSequence(this, "COOLANT VENT", FloatieMessage.MessageNature.Buff, true)));
				this.GameRep.PlayVFX(1, Combat.Constants.VFXNames.heat_coolantVent, true, Vector3.zero, true, -1f);
				if (this.GameRep != null)
				{
					WwiseManager.PostEvent<AudioEventList_mech>(AudioEventList_mech.mech_coolant_vent, this.GameRep.audioObject, null, null);
				}
				this.CreateEffect(Combat.Constants.ResolutionConstants.CoolantVentEffect, ability, this.GUID, 0, this, false);
				ability.ActivateCooldown();
				this.IsCoolantVenting = true;
				Combat.MessageCenter.PublishMessage(new AbilityActivatedMessage(this.GUID, this.GUID, ability.Def.Id, this.currentPosition, this.currentPosition));
			}
		}

		public override bool CanBeEntrenched
		{
			get
			{
				return true;
			}
		}

		public override bool HasBulwarkAbility
		{
			get
			{
				return base.HasBulwarkAbility;
			}
		}

		/// <summary>
		/// Zero when not operational, when prone, or with no working jumpjets. Otherwise the
		/// working jet count indexes MoveTable, clamped to its last entry, and the result is scaled
		/// by "JumpDistanceMultiplier". With a 9-entry table, 12 jets use entry 8.
		/// </summary>
		public float JumpDistance
		{
			get
			{
				if (!this.IsOperational || this.IsProne)
				{
					return 0f;
				}
				int workingJumpjets = this.WorkingJumpjets;
				if (workingJumpjets < 1)
				{
					return 0f;
				}
				if (workingJumpjets >= Combat.Constants.MoveConstants.MoveTable.Length)
				{
					return Combat.Constants.MoveConstants.MoveTable[Combat.Constants.MoveConstants.MoveTable.Length - 1] * this.StatCollection.GetValue<float>("JumpDistanceMultiplier");
				}
				return Combat.Constants.MoveConstants.MoveTable[workingJumpjets] * this.StatCollection.GetValue<float>("JumpDistanceMultiplier");
			}
		}

		public Mech()
		{
		}

		/// <summary>
		/// MechDef and the pilot are set before InitAbstractActor runs. Battle value comes from the
		/// def's cost, and extra tags are appended when given. Components and stats are not built
		/// here; that happens in Init.
		/// </summary>
		public Mech(MechDef mDef, PilotDef pilotDef, TagSet additionalTags, string UID, CombatGameState combat, string spawnerId, HeraldryDef customHeraldryDef)
		{
			this.MechDef = mDef;
			this.pilot = new Pilot(pilotDef, "", false);
			this.CustomHeraldryDef = customHeraldryDef;
			base.InitAbstractActor(UID, spawnerId, combat);
			this.SetBattleValue(mDef.Description.Cost);
			if (additionalTags != null)
			{
				this.encounterTags.AddRange(additionalTags);
			}
			this.Pathing = new Pathing(this);
			this.JumpPathing = new JumpPathing(this);
			this.meleeRevengeRecords = new List<MeleeRevengeRecord>();
		}

		/// <summary>
		/// The same flag adds or removes both handlers, so calling with false undoes a subscribe
		/// made with true.
		/// </summary>
		protected override void SubscribeMessages(bool subscribe)
		{
			base.SubscribeMessages(subscribe);
			Combat.MessageCenter.Subscribe(MessageCenterMessageType.DebugModifyStatMessage, new ReceiveMessageCenterMessage(this.DebugModifyStatMessageHandler), subscribe);
			Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActionButtonResultMessage, new ReceiveMessageCenterMessage(this.OnActionButtonResult), subscribe);
		}

		/// <summary>
		/// Heat and eject buttons affect only mechs on the local player's team. A MinHeatTo90
		/// highlight sets the next-activation heat floor to 90, and any other action resets it to
		/// -1, its InitStats default. Suppressing All or Eject grants head-shot immunity and blocks
		/// ejection; Highlight or Reset restores both.
		/// </summary>
		private void OnActionButtonResult(MessageCenterMessage message)
		{
			ActionButtonResultMessage actionButtonResultMessage = message as ActionButtonResultMessage;
			if (this.team == Combat.LocalPlayerTeam)
			{
				if (actionButtonResultMessage.button == ActionButtonIdentifier.MinHeatTo90)
				{
					if (actionButtonResultMessage.action == ActionButtonAction.Highlight)
					{
						this.MinHeatNextActivation = 90;
					}
					else
					{
						this.MinHeatNextActivation = -1;
					}
				}
				else if (actionButtonResultMessage.button == ActionButtonIdentifier.All || actionButtonResultMessage.button == ActionButtonIdentifier.Eject)
				{
					if (actionButtonResultMessage.action == ActionButtonAction.Supress)
					{
						this.statCollection.Set<bool>("HeadShotImmunity", true);
						this.pilot.CanEject = false;
					}
					else if (actionButtonResultMessage.action == ActionButtonAction.Highlight || actionButtonResultMessage.action == ActionButtonAction.Reset)
					{
						this.statCollection.Set<bool>("HeadShotImmunity", false);
						this.pilot.CanEject = true;
					}
				}
			}
			// The story shutdown button affects friendly mechs whose pilot can be head-shot. It
			// plays a fake overheat shutdown on the representation without changing heat.
			if (actionButtonResultMessage.button == ActionButtonIdentifier.Story1BShutdown && this.team.IsFriendly(Combat.LocalPlayerTeam) && actionButtonResultMessage.action == ActionButtonAction.Highlight && this.pilot.CanBeHeadShot)
			{
				this.GameRep.IsFakeOverheated = true;
				this.GameRep.PlayShutdownAnim();
			}
		}

		/// <summary>
		/// Test-tools-only. It acts only when the message GUID matches this mech.
		/// </summary>
		private void DebugModifyStatMessageHandler(MessageCenterMessage message)
		{
			if (!DebugBridge.TestToolsEnabled)
			{
				return;
			}
			DebugModifyStatMessage debugModifyStatMessage = (DebugModifyStatMessage)message;
			if (this.GUID != debugModifyStatMessage.GUID)
			{
				return;
			}
			if (debugModifyStatMessage.Stat == DebugModifyStatMessage.AvailableStat.STABILITY)
			{
				Mech.stabilityLogger.Log("modifying instability");
				this.AddInstability(debugModifyStatMessage.Amount, StabilityChangeSource.Debug, null);
				return;
			}
			if (debugModifyStatMessage.Stat == DebugModifyStatMessage.AvailableStat.UNSTEADY)
			{
				// The amount works as a flag: below 0.5 clears unsteady, otherwise sets it. Each
				// branch acts only when the state actually changes.
				if (debugModifyStatMessage.Amount < 0.5f)
				{
					if (this.IsUnsteady)
					{
						Mech.stabilityLogger.Log("clearing unsteady");
						this.ClearUnsteady();
						Combat.MessageCenter.PublishMessage(new StabilityChangedMessage(this.GUID, this._stability));
					}
				}
				else if (!this.IsUnsteady)
				{
					Mech.stabilityLogger.Log("making unsteady");
					this.ApplyUnsteady();
					Combat.MessageCenter.PublishMessage(new StabilityChangedMessage(this.GUID, this._stability));
				}
			}
		}

		public int CurrentHeat
		{
			get
			{
				return this._heat;
			}
		}

		/// <summary>
		/// -1 means no floor is requested. OnActionButtonResult sets 90 or -1.
		/// </summary>
		public int MinHeatNextActivation
		{
			get
			{
				return this.statCollection.GetValue<int>("MinHeatNextActivation");
			}
			set
			{
				this.statCollection.Set<int>("MinHeatNextActivation", value);
			}
		}

		public int OverheatLevel
		{
			get
			{
				return this.statCollection.GetValue<int>("OverheatLevel");
			}
		}

		/// <summary>
		/// Strictly above the level. OverheatLevel is MaxHeat times the overheat constant,
		/// truncated in InitStats; with 150 and 0.66 that is 99, so heat 99 is not overheated and
		/// heat 100 is.
		/// </summary>
		public bool IsOverheated
		{
			get
			{
				return this.CurrentHeat > this.OverheatLevel;
			}
		}

		public bool HasAppliedHeatSinks
		{
			get;
			private set;
		}

		/// <summary>
		/// Falls back to a divisor of 100 when MaxHeat is not positive. With heat 75 and a MaxHeat
		/// of 150, the ratio is 0.5.
		/// </summary>
		public float CurrentHeatAsRatio
		{
			get
			{
				return this.CurrentHeat / ((this.MaxHeat > 0) ? this.MaxHeat : 100f);
			}
		}

		public int MaxHeat
		{
			get
			{
				return this.StatCollection.GetValue<int>("MaxHeat");
			}
		}

		public int TempHeat
		{
			get
			{
				return this._tempHeat;
			}
		}

		/// <summary>
		/// Uses &gt;=, and ClampHeatToMinMax caps heat at MaxHeat, so heat pinned at the cap makes
		/// IsOperational false.
		/// </summary>
		public bool IsPastMaxHeat
		{
			get
			{
				return this.CurrentHeat >= this.MaxHeat;
			}
		}

		/// <summary>
		/// Adds three conditions to the base check: heat below max, a pilot that is absent or not
		/// incapacitated, and not shut down.
		/// </summary>
		public override bool IsOperational
		{
			get
			{
				bool notPastMaxHeat = !this.IsPastMaxHeat;
				bool pilotConscious = true;
				if (this.pilot != null && this.pilot.IsIncapacitated)
				{
					pilotConscious = false;
				}
				return base.IsOperational && notPastMaxHeat && pilotConscious && !this.IsShutDown;
			}
		}

		public override bool CanMove
		{
			get
			{
				return base.CanMove && !this.IsProne;
			}
		}

		/// <summary>
		/// Reads pilot.IsIncapacitated directly, so this property needs a pilot.
		/// </summary>
		public override bool IsAvailableThisPhase
		{
			get
			{
				return base.IsAvailableThisPhase && !this.pilot.IsIncapacitated;
			}
		}

		/// <summary>
		/// There are two paths. When loading a save, components already exist from Hydrate, so only
		/// actor, weapon and pilot save state are reattached before InitStats. For a fresh mech,
		/// components are built from the inventory first, because InitStats initializes every
		/// component and assigns ammo to weapons.
		/// </summary>
		public override void Init(Vector3 position, float facing, bool checkEncounterCells)
		{
			base.Init(position, facing, checkEncounterCells);
			this.isPilotable = true;
			if (Combat.IsLoadingFromSave)
			{
				base.InitAbstractActor(this.uid, this.spawnerGUID, Combat);
				this.MeleeWeapon.InitFromSave(Combat, this);
				this.DFAWeapon.InitFromSave(Combat, this);
				this.pilot.CombatInitFromSave();
				this.InitStats();
				this.ResetPathing(false);
				return;
			}
			// Each inventory entry gets its index as a string uid, counted across all component
			// types in inventory order.
			int componentIndex = 0;
			for (int i = 0; i < this.MechDef.Inventory.Length; i++)
			{
				MechComponentRef mechComponentRef = this.MechDef.Inventory[i];
				// The DataManager is attached before RefreshComponentDef so the ref can resolve
				// its component def.
				mechComponentRef.DataManager = this.MechDef.DataManager;
				mechComponentRef.RefreshComponentDef();
				if (mechComponentRef.ComponentDefType == ComponentType.Weapon)
				{
					Weapon weapon = new Weapon(this, Combat, mechComponentRef, componentIndex.ToString());
					this.Weapons.Add(weapon);
					this.allComponents.Add(weapon);
				}
				else if (mechComponentRef.ComponentDefType == ComponentType.AmmunitionBox)
				{
					AmmunitionBox ammunitionBox = new AmmunitionBox(this, mechComponentRef, componentIndex.ToString());
					this.ammoBoxes.Add(ammunitionBox);
					this.allComponents.Add(ammunitionBox);
				}
				else if (mechComponentRef.ComponentDefType == ComponentType.JumpJet)
				{
					Jumpjet jumpjet = new Jumpjet(this, mechComponentRef, componentIndex.ToString());
					this.jumpjets.Add(jumpjet);
					this.allComponents.Add(jumpjet);
				}
				else
				{
					MechComponent mechComponent = new MechComponent(this, Combat, mechComponentRef, componentIndex.ToString());
					this.miscComponents.Add(mechComponent);
					this.allComponents.Add(mechComponent);
				}
				componentIndex++;
			}
			if (AbstractActor.initLogger.IsDebugEnabled)
			{
				for (int j = 0; j < this.Weapons.Count; j++)
				{
					AbstractActor.initLogger.LogDebug(string.Format("Mech {0} on team {1} has weapon {2} with uid {3}", new object[]
					{
						this.UnitName,
						(this.team != null) ? this.team.GUID : "NO TEAM YET",
						this.Weapons[j].Name,
						this.Weapons[j].uid
					}));
				}
			}
			// The melee, DFA and imaginary laser weapons are built from refs on the MechDef, not
			// from the inventory. Their uids combine the mech uid with a suffix, so they cannot
			// clash with the inventory indices.
			this.MechDef.meleeWeaponRef.DataManager = this.MechDef.DataManager;
			this.MechDef.meleeWeaponRef.RefreshComponentDef();
			this.MeleeWeapon = new Weapon(this, Combat, this.MechDef.meleeWeaponRef, this.uid + "_Melee");
			this.MeleeWeapon.EnableWeapon();
			this.MeleeWeapon.ResetWeapon();
			this.MechDef.dfaWeaponRef.DataManager = this.MechDef.DataManager;
			this.MechDef.dfaWeaponRef.RefreshComponentDef();
			this.DFAWeapon = new Weapon(this, Combat, this.MechDef.dfaWeaponRef, this.uid + "_DFA");
			this.DFAWeapon.EnableWeapon();
			this.DFAWeapon.ResetWeapon();
			this.MechDef.imaginaryLaserWeaponRef.DataManager = this.MechDef.DataManager;
			this.MechDef.imaginaryLaserWeaponRef.RefreshComponentDef();
			this.ImaginaryLaserWeapon = new Weapon(this, Combat, this.MechDef.imaginaryLaserWeaponRef, this.uid + "_ImaginaryLaser");
			this.ImaginaryLaserWeapon.EnableWeapon();
			this.ImaginaryLaserWeapon.ResetWeapon();
			// Stats are created only after every component and weapon exists. Pathing is reset
			// afterwards, once speed and turn stats are in place.
			this.InitStats();
			this.ResetPathing(false);
			for (int k = 0; k < this.Weapons.Count; k++)
			{
				this.Weapons[k].EnableWeapon();
			}
		}

		/// <summary>
		/// Weight-class scaling applied to assigned armor in InitStats. An unknown class uses 1.
		/// </summary>
		public float ArmorMultiplier
		{
			get
			{
				switch (this.weightClass)
				{
				case WeightClass.ASSAULT:
					return Combat.Constants.CombatValueMultipliers.ArmorMultiplierAssault;
				case WeightClass.HEAVY:
					return Combat.Constants.CombatValueMultipliers.ArmorMultiplierHeavy;
				case WeightClass.MEDIUM:
					return Combat.Constants.CombatValueMultipliers.ArmorMultiplierMedium;
				case WeightClass.LIGHT:
					return Combat.Constants.CombatValueMultipliers.ArmorMultiplierLight;
				default:
					return 1f;
				}
			}
		}

		/// <summary>
		/// Weight-class scaling applied to starting structure in InitStats. An unknown class uses
		/// 1.
		/// </summary>
		public float StructureMultiplier
		{
			get
			{
				switch (this.weightClass)
				{
				case WeightClass.ASSAULT:
					return Combat.Constants.CombatValueMultipliers.StructureMultiplierAssault;
				case WeightClass.HEAVY:
					return Combat.Constants.CombatValueMultipliers.StructureMultiplierHeavy;
				case WeightClass.MEDIUM:
					return Combat.Constants.CombatValueMultipliers.StructureMultiplierMedium;
				case WeightClass.LIGHT:
					return Combat.Constants.CombatValueMultipliers.StructureMultiplierLight;
				default:
					return 1f;
				}
			}
		}

		/// <summary>
		/// On a fresh mech this creates every mech stat, seeding initiative from weight class and
		/// location armor and structure from the MechDef times the weight-class multipliers. It
		/// then initializes components, assigns ammo, snapshots starting armor and structure, and
		/// starts passive self effects. On load, stats come from the save and only aura components
		/// are refreshed. Both paths then rebuild LOS points and initialize the pilot and
		/// abilities.
		/// </summary>
		protected override void InitStats()
		{
			if (!Combat.IsLoadingFromSave)
			{
				base.InitStats();
				switch (this.MechDef.Chassis.weightClass)
				{
				case WeightClass.LIGHT:
					this.Initiative = Combat.Constants.Phase.PhaseLight;
					break;
				case WeightClass.MEDIUM:
					this.Initiative = Combat.Constants.Phase.PhaseMedium;
					break;
				case WeightClass.HEAVY:
					this.Initiative = Combat.Constants.Phase.PhaseHeavy;
					break;
				case WeightClass.ASSAULT:
					this.Initiative = Combat.Constants.Phase.PhaseAssault;
					break;
				}
				// "BaseInitiative" takes the phase chosen above. An unlisted weight class keeps
				// whatever Initiative the base setup left.
				this.statCollection.AddStatistic<int>("BaseInitiative", this.Initiative);
				this.statCollection.AddStatistic<int>("TurnRadius", this.MechDef.Chassis.TurnRadius);
				this.statCollection.AddStatistic<int>("MaxJumpjets", this.MechDef.Chassis.MaxJumpjets);
				this.StatCollection.AddStatistic<float>("SpotterDistanceMultiplier", this.MechDef.Chassis.SpotterDistanceMultiplier);
				this.StatCollection.AddStatistic<float>("SpotterDistanceAbsolute", 0f);
				this.StatCollection.AddStatistic<float>("SpottingVisibilityMultiplier", this.MechDef.Chassis.VisibilityMultiplier);
				this.StatCollection.AddStatistic<float>("SpottingVisibilityAbsolute", 0f);
				this.StatCollection.AddStatistic<float>("SensorDistanceMultiplier", this.MechDef.Chassis.SensorRangeMultiplier);
				this.StatCollection.AddStatistic<float>("SensorDistanceAbsolute", 0f);
				this.StatCollection.AddStatistic<float>("SensorSignatureModifier", this.MechDef.Chassis.Signature);
				this.statCollection.AddStatistic<float>("MinStability", 0f);
				this.statCollection.AddStatistic<float>("MaxStability", this.MechDef.Chassis.Stability);
				this.StatCollection.AddStatistic<float>("UnsteadyThreshold", Combat.Constants.ResolutionConstants.DefaultUnsteadyThreshold);
				// OverheatLevel is stored as an absolute heat value, not a ratio, so IsOverheated
				// can compare it straight against current heat.
				this.StatCollection.AddStatistic<int>("MaxHeat", Combat.Constants.Heat.MaxHeat);
				this.StatCollection.AddStatistic<int>("OverheatLevel", (int)(Combat.Constants.Heat.MaxHeat * Combat.Constants.Heat.OverheatLevel));
				this.statCollection.AddStatistic<int>("MinHeatNextActivation", -1);
				this.statCollection.AddStatistic<int>("HeatSinkCapacity", 0);
				this.StatCollection.AddStatistic<bool>("IgnoreHeatToHitPenalties", false);
				this.StatCollection.AddStatistic<bool>("IgnoreHeatMovementPenalties", false);
				this.statCollection.AddStatistic<int>("EndMoveHeat", 0);
				this.statCollection.AddStatistic<float>("WalkSpeed", this.MovementCaps.MaxWalkDistance);
				this.statCollection.AddStatistic<float>("RunSpeed", this.MovementCaps.MaxSprintDistance);
				this.statCollection.AddStatistic<float>("EngageRangeModifier", this.MechDef.Chassis.EngageRangeModifier);
				this.statCollection.AddStatistic<float>("DFASelfDamage", this.MechDef.Chassis.DFASelfDamage);
				this.statCollection.AddStatistic<bool>("DFACausesSelfUnsteady", true);
				this.statCollection.AddStatistic<int>("EvasivePipsGainedAdditional", 0);
				this.statCollection.AddStatistic<int>("MeleeHitPushBackPhases", 0);
				this.statCollection.AddStatistic<bool>("HeadShotImmunity", false);
				// Heat, stability and prone start at zero and false here. The _heat, _stability
				// and _isProne accessors read and write these exact stats.
				this.statCollection.AddStatistic<int>("CurrentHeat", 0);
				this.statCollection.AddStatistic<float>("Stability", 0f);
				this.statCollection.AddStatistic<bool>("IsProne", false);
				// Stats are created in enum-name order and paired with StabilityDefenses by index,
				// so the chassis array needs an entry for every InstabilitySource name.
				string[] instabilitySourceNames = Enum.GetNames(typeof(InstabilitySource));
				for (int i = 0; i < instabilitySourceNames.Length; i++)
				{
					string statName = string.Format("StabilityDefense.{0}", instabilitySourceNames[i]);
					this.statCollection.AddStatistic<float>(statName, this.MechDef.Chassis.StabilityDefenses[i]);
				}
				this.statCollection.AddStatistic<float>("ReceivedInstabilityMultiplier", 1f);
				if (AbstractActor.initLogger.IsLogEnabled)
				{
					AbstractActor.initLogger.Log(string.Concat(new object[]
					{
						this.DisplayName,
						" applying armor/structure multiplier: ",
						this.ArmorMultiplier,
						"/",
						this.StructureMultiplier
					}));
				}
				// Armor and structure both start scaled by weight class, and each location's
				// damage level is copied from the MechDef.
				this.statCollection.AddStatistic<float>("Head.Armor", this.MechDef.Head.AssignedArmor * this.ArmorMultiplier);
				this.statCollection.AddStatistic<float>("Head.Structure", this.MechDef.Head.CurrentInternalStructure * this.StructureMultiplier);
				this.statCollection.AddStatistic<LocationDamageLevel>("Head.DamageLevel", this.MechDef.Head.DamageLevel);
				this.statCollection.AddStatistic<float>("CenterTorso.Armor", this.MechDef.CenterTorso.AssignedArmor * this.ArmorMultiplier);
				this.statCollection.AddStatistic<float>("CenterTorso.RearArmor", this.MechDef.CenterTorso.AssignedRearArmor * this.ArmorMultiplier);
				this.statCollection.AddStatistic<float>("CenterTorso.Structure", this.MechDef.CenterTorso.CurrentInternalStructure * this.StructureMultiplier);
				this.statCollection.AddStatistic<LocationDamageLevel>("CenterTorso.DamageLevel", this.MechDef.CenterTorso.DamageLevel);
				this.statCollection.AddStatistic<float>("LeftTorso.Armor", this.MechDef.LeftTorso.AssignedArmor * this.ArmorMultiplier);
				this.statCollection.AddStatistic<float>("LeftTorso.RearArmor", this.MechDef.LeftTorso.AssignedRearArmor * this.ArmorMultiplier);
				this.statCollection.AddStatistic<float>("LeftTorso.Structure", this.MechDef.LeftTorso.CurrentInternalStructure * this.StructureMultiplier);
				this.statCollection.AddStatistic<LocationDamageLevel>("LeftTorso.DamageLevel", this.MechDef.LeftTorso.DamageLevel);
				this.statCollection.AddStatistic<float>("RightTorso.Armor", this.MechDef.RightTorso.AssignedArmor * this.ArmorMultiplier);
				this.statCollection.AddStatistic<float>("RightTorso.RearArmor", this.MechDef.RightTorso.AssignedRearArmor * this.ArmorMultiplier);
				this.statCollection.AddStatistic<float>("RightTorso.Structure", this.MechDef.RightTorso.CurrentInternalStructure * this.StructureMultiplier);
				this.statCollection.AddStatistic<LocationDamageLevel>("RightTorso.DamageLevel", this.MechDef.RightTorso.DamageLevel);
				this.statCollection.AddStatistic<float>("LeftArm.Armor", this.MechDef.LeftArm.AssignedArmor * this.ArmorMultiplier);
				this.statCollection.AddStatistic<float>("LeftArm.Structure", this.MechDef.LeftArm.CurrentInternalStructure * this.StructureMultiplier);
				this.statCollection.AddStatistic<LocationDamageLevel>("LeftArm.DamageLevel", this.MechDef.LeftArm.DamageLevel);
				this.statCollection.AddStatistic<float>("RightArm.Armor", this.MechDef.RightArm.AssignedArmor * this.ArmorMultiplier);
				this.statCollection.AddStatistic<float>("RightArm.Structure", this.MechDef.RightArm.CurrentInternalStructure * this.StructureMultiplier);
				this.statCollection.AddStatistic<LocationDamageLevel>("RightArm.DamageLevel", this.MechDef.RightArm.DamageLevel);
				this.statCollection.AddStatistic<float>("LeftLeg.Armor", this.MechDef.LeftLeg.AssignedArmor * this.ArmorMultiplier);
				this.statCollection.AddStatistic<float>("LeftLeg.Structure", this.MechDef.LeftLeg.CurrentInternalStructure * this.StructureMultiplier);
				this.statCollection.AddStatistic<LocationDamageLevel>("LeftLeg.DamageLevel", this.MechDef.LeftLeg.DamageLevel);
				this.statCollection.AddStatistic<float>("RightLeg.Armor", this.MechDef.RightLeg.AssignedArmor * this.ArmorMultiplier);
				this.statCollection.AddStatistic<float>("RightLeg.Structure", this.MechDef.RightLeg.CurrentInternalStructure * this.StructureMultiplier);
				this.statCollection.AddStatistic<LocationDamageLevel>("RightLeg.DamageLevel", this.MechDef.RightLeg.DamageLevel);
				this.InitEffectStats();
				foreach (MechComponent mechComponent in this.allComponents)
				{
					mechComponent.Init();
					mechComponent.InitStats();
				}
				this.MeleeWeapon.Init();
				this.MeleeWeapon.InitStats();
				this.DFAWeapon.Init();
				this.DFAWeapon.InitStats();
				this.ImaginaryLaserWeapon.Init();
				this.AssignAmmoToWeapons();
				this.CalcAndSetAlphaStrikesRemaining();
				// Taken after every location stat exists. SummaryArmorMax, SummaryStructureMax and
				// HealthAsRatio measure against these scaled starting totals.
				this.StartingStructure = this.SummaryStructureCurrent;
				this.StartingArmor = this.SummaryArmorCurrent;
				foreach (MechComponent component in this.allComponents)
				{
					component.InitPassiveSelfEffects();
				}
			}
			else
			{
				foreach (MechComponent component in this.allComponents)
				{
					component.UpdateToAuraIfNeeded();
				}
			}
			// Chassis LOS points are scaled by the test scale constant and kept in both original
			// and working arrays. HighestLOSPosition tracks only the largest source-point height.
			this.HighestLOSPosition = Vector3.zero;
			float scaleMultiplier = Combat.Constants.CombatValueMultipliers.TEST_MechScaleMultiplier;
			this.originalLOSSourcePositions = new Vector3[this.MechDef.Chassis.LOSSourcePositions.Length];
			this.losSourcePositions = new Vector3[this.MechDef.Chassis.LOSSourcePositions.Length];
			for (int j = 0; j < this.losSourcePositions.Length; j++)
			{
				FakeVector3 sourcePoint = this.MechDef.Chassis.LOSSourcePositions[j];
				this.originalLOSSourcePositions[j] = new Vector3(sourcePoint.x * scaleMultiplier, sourcePoint.y * scaleMultiplier, sourcePoint.z * scaleMultiplier);
				this.LOSSourcePositions[j] = this.originalLOSSourcePositions[j];
				if (this.originalLOSSourcePositions[j].y > this.HighestLOSPosition.y)
				{
					this.HighestLOSPosition.y = this.originalLOSSourcePositions[j].y;
				}
			}
			this.originalLOSTargetPositions = new Vector3[this.MechDef.Chassis.LOSTargetPositions.Length];
			this.losTargetPositions = new Vector3[this.MechDef.Chassis.LOSTargetPositions.Length];
			for (int k = 0; k < this.losTargetPositions.Length; k++)
			{
				FakeVector3 targetPoint = this.MechDef.Chassis.LOSTargetPositions[k];
				this.originalLOSTargetPositions[k] = new Vector3(targetPoint.x * scaleMultiplier, targetPoint.y * scaleMultiplier, targetPoint.z * scaleMultiplier);
				this.losTargetPositions[k] = this.originalLOSTargetPositions[k];
			}
			this.UpdateLOSPositions();
			// The pilot is initialized on both paths. The flag tells pilot and mech ability setup
			// whether this is a fresh start or a save load.
			this.pilot.Init(Combat, this);
			bool notLoadingFromSave = !Combat.IsLoadingFromSave;
			this.pilot.InitAbilities(notLoadingFromSave, Combat.IsLoadingFromSave);
			this.InitAbilities(notLoadingFromSave);
			this.AuraAbilities.AddRange(this.pilot.AuraAbilities);
		}

		protected override void InitEffectStats()
		{
			base.InitEffectStats();
		}

		public override void InitPassiveTeamEffects()
		{
			base.InitPassiveTeamEffects();
			foreach (MechComponent mechComponent in this.allComponents)
			{
				mechComponent.InitPassiveTeamEffects();
			}
		}

		/// <summary>
		/// Instantiates the chassis prefab from the pool, then assigns and mounts a prefab for each
		/// non-weapon component, weapon and support weapon. usedPrefabNames is passed by ref
		/// through every lookup, so each pick sees the names chosen before it, and
		/// CreateBlankPrefabs gets the full list for each location afterwards.
		/// </summary>
		public override void InitGameRep(Transform parentTransform)
		{
			string prefabIdentifier = this.MechDef.Chassis.PrefabIdentifier;
			if (AbstractActor.initLogger.IsLogEnabled)
			{
				AbstractActor.initLogger.Log("InitGameRep Loading this -" + prefabIdentifier);
			}
			GameObject gameObject = Combat.DataManager.PooledInstantiate(prefabIdentifier, BattleTechResourceType.Prefab, default(Vector3?), default(Quaternion?), null);
			this._gameRep = gameObject.GetComponent<MechRepresentation>();
			gameObject.GetComponent<Animator>().enabled = true;
			this.GameRep.Init(this, parentTransform, false);
			// With no parent, the prefab is placed at the mech's current position and rotation.
			if (parentTransform == null)
			{
				gameObject.transform.position = this.currentPosition;
				gameObject.transform.rotation = this.currentRotation;
			}
			List<string> usedPrefabNames = new List<string>();
			foreach (MechComponent mechComponent in this.allComponents)
			{
				if (mechComponent.componentType != ComponentType.Weapon)
				{
					mechComponent.baseComponentRef.prefabName = MechHardpointRules.GetComponentPrefabName(this.MechDef.Chassis.HardpointDataDef, mechComponent.baseComponentRef, this.MechDef.Chassis.PrefabBase, mechComponent.mechComponentRef.MountedLocation.ToString().ToLower(), ref usedPrefabNames);
					mechComponent.baseComponentRef.hasPrefabName = true;
					// An empty prefab name means the component gets no visual, and nothing is
					// added to the representation's lists.
					if (!string.IsNullOrEmpty(mechComponent.baseComponentRef.prefabName))
					{
						Transform attachTransform = this.GetAttachTransform(mechComponent.mechComponentRef.MountedLocation);
						mechComponent.InitGameRep(mechComponent.baseComponentRef.prefabName, attachTransform, this.LogDisplayName);
						this.GameRep.miscComponentReps.Add(mechComponent.componentRep);
					}
				}
			}
			foreach (Weapon weapon in this.Weapons)
			{
				weapon.baseComponentRef.prefabName = MechHardpointRules.GetComponentPrefabName(this.MechDef.Chassis.HardpointDataDef, weapon.baseComponentRef, this.MechDef.Chassis.PrefabBase, weapon.mechComponentRef.MountedLocation.ToString().ToLower(), ref usedPrefabNames);
				weapon.baseComponentRef.hasPrefabName = true;
				if (!string.IsNullOrEmpty(weapon.baseComponentRef.prefabName))
				{
					Transform attachTransform = this.GetAttachTransform(weapon.mechComponentRef.MountedLocation);
					weapon.InitGameRep(weapon.baseComponentRef.prefabName, attachTransform, this.LogDisplayName);
					this.GameRep.weaponReps.Add(weapon.weaponRep);
					// Some weapons also get a separate mounting-point piece. It is initialized as
					// a WeaponRepresentation and added to weaponReps alongside the weapon.
					string componentMountingPointPrefabName = MechHardpointRules.GetComponentMountingPointPrefabName(this.MechDef, weapon.mechComponentRef);
					if (!string.IsNullOrEmpty(componentMountingPointPrefabName))
					{
						WeaponRepresentation mountingPointRep = Combat.DataManager.PooledInstantiate(componentMountingPointPrefabName, BattleTechResourceType.Prefab, default(Vector3?), default(Quaternion?), null).GetComponent<WeaponRepresentation>();
						mountingPointRep.Init(this, attachTransform, true, this.LogDisplayName, weapon.Location);
						this.GameRep.weaponReps.Add(mountingPointRep);
					}
				}
			}
			foreach (MechComponent supportComponent in this.supportComponents)
			{
				Weapon supportWeapon = supportComponent as Weapon;
				if (supportWeapon != null)
				{
					supportWeapon.baseComponentRef.prefabName = MechHardpointRules.GetComponentPrefabName(this.MechDef.Chassis.HardpointDataDef, supportWeapon.baseComponentRef, this.MechDef.Chassis.PrefabBase, supportWeapon.mechComponentRef.MountedLocation.ToString().ToLower(), ref usedPrefabNames);
					supportWeapon.baseComponentRef.hasPrefabName = true;
					if (!string.IsNullOrEmpty(supportWeapon.baseComponentRef.prefabName))
					{
						Transform attachTransform = this.GetAttachTransform(supportWeapon.mechComponentRef.MountedLocation);
						supportWeapon.InitGameRep(supportWeapon.baseComponentRef.prefabName, attachTransform, this.LogDisplayName);
						this.GameRep.miscComponentReps.Add(supportWeapon.weaponRep);
					}
				}
			}
			this.CreateBlankPrefabs(usedPrefabNames, ChassisLocations.CenterTorso);
			this.CreateBlankPrefabs(usedPrefabNames, ChassisLocations.LeftTorso);
			this.CreateBlankPrefabs(usedPrefabNames, ChassisLocations.RightTorso);
			this.CreateBlankPrefabs(usedPrefabNames, ChassisLocations.LeftArm);
			this.CreateBlankPrefabs(usedPrefabNames, ChassisLocations.RightArm);
			this.CreateBlankPrefabs(usedPrefabNames, ChassisLocations.Head);
			// Melee and DFA fall back to the generic melee prefab when no name was assigned. Melee
			// reads its name from baseComponentRef, DFA from mechComponentRef.
			if (!this.MeleeWeapon.baseComponentRef.hasPrefabName)
			{
				this.MeleeWeapon.baseComponentRef.prefabName = "chrPrfWeap_generic_melee";
				this.MeleeWeapon.baseComponentRef.hasPrefabName = true;
			}
			Transform meleeAttachTransform = this.GetAttachTransform(this.MeleeWeapon.mechComponentRef.MountedLocation);
			this.MeleeWeapon.InitGameRep(this.MeleeWeapon.baseComponentRef.prefabName, meleeAttachTransform, this.LogDisplayName);
			if (!this.DFAWeapon.mechComponentRef.hasPrefabName)
			{
				this.DFAWeapon.mechComponentRef.prefabName = "chrPrfWeap_generic_melee";
				this.DFAWeapon.mechComponentRef.hasPrefabName = true;
			}
			Transform dfaAttachTransform = this.GetAttachTransform(this.DFAWeapon.mechComponentRef.MountedLocation);
			this.DFAWeapon.InitGameRep(this.DFAWeapon.mechComponentRef.prefabName, dfaAttachTransform, this.LogDisplayName);
			bool usePlaceholderUnfinished = this.MechDef.MechTags.Contains("PlaceholderUnfinishedMaterial");
			bool usePlaceholderImpostor = this.MechDef.MechTags.Contains("PlaceholderImpostorMaterial");
			// When both placeholder tags are present, the impostor material is assigned second on
			// each renderer, so it is the one that remains.
			if (usePlaceholderUnfinished || usePlaceholderImpostor)
			{
				SkinnedMeshRenderer[] componentsInChildren = this.GameRep.GetComponentsInChildren<SkinnedMeshRenderer>(true);
				for (int i = 0; i < componentsInChildren.Length; i++)
				{
					if (usePlaceholderUnfinished)
					{
						componentsInChildren[i].sharedMaterial = Combat.DataManager.TextureManager.PlaceholderUnfinishedMaterial;
					}
					if (usePlaceholderImpostor)
					{
						componentsInChildren[i].sharedMaterial = Combat.DataManager.TextureManager.PlaceholderImpostorMaterial;
					}
				}
			}
			this.GameRep.RefreshEdgeCache();
			this.GameRep.FadeIn(1f);
			// When a save is loaded, a living mech with an ECM ghost aura replays its two looping
			// ECM effects. The method returns after the first match, so they play once even if
			// several aura effects qualify.
			if (!this.IsDead && Combat.IsLoadingFromSave && this.AuraComponents != null)
			{
				foreach (MechComponent auraComponent in this.AuraComponents)
				{
					for (int j = 0; j < auraComponent.componentDef.statusEffects.Length; j++)
					{
						if (auraComponent.componentDef.statusEffects[j].targetingData.auraEffectType == AuraEffectType.ECM_GHOST)
						{
							string vfxName = "vfxPrfPrtl_ECM_loop";
							this.GameRep.PlayVFXAt(this.GameRep.thisTransform, Vector3.zero, vfxName, true, Vector3.zero, false, -1f);
							this.GameRep.PlayVFXAt(this.GameRep.thisTransform, Vector3.zero, "vfxPrfPrtl_ECMcarrierAura_loop", true, Vector3.zero, false, -1f);
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Spawns every blank filler prefab the hardpoint rules name for this location, attaches it
		/// to that location's transform, and registers it with the weapon representations.
		/// </summary>
		private void CreateBlankPrefabs(List<string> usedPrefabNames, ChassisLocations location)
		{
			List<string> componentBlankNames = MechHardpointRules.GetComponentBlankNames(usedPrefabNames, this.MechDef, location);
			Transform attachTransform = this.GetAttachTransform(location);
			for (int i = 0; i < componentBlankNames.Count; i++)
			{
				WeaponRepresentation blankRep = Combat.DataManager.PooledInstantiate(componentBlankNames[i], BattleTechResourceType.Prefab, default(Vector3?), default(Quaternion?), null).GetComponent<WeaponRepresentation>();
				blankRep.Init(this, attachTransform, true, this.LogDisplayName, (int)location);
				this.GameRep.weaponReps.Add(blankRep);
			}
		}

		/// <summary>
		/// Fully seen or ghosted mechs show name and variant, but an enemy in an active network
		/// game shows the chassis name rather than the custom nickname. Sensor blips at
		/// Blip4Maximum or above show tonnage only, which relies on the enum's ordering; Blip1Type
		/// shows "UNKNOWN MECH", and anything else shows "?".
		/// </summary>
		public override Text GetActorInfoFromVisLevel(VisibilityLevel visLevel)
		{
			if (visLevel == VisibilityLevel.LOSFull || visLevel == VisibilityLevel.BlipGhost)
			{
				bool isNetworkEnemy = Combat.NetworkGameInstance != null && Combat.NetworkGameInstance.IsNetworkGameActive() && Combat.HostilityMatrix.IsLocalPlayerEnemy(this.team.GUID);
				return new Text("{0} - {1}", new object[]
				{
					isNetworkEnemy ? this.UnitName : this.Nickname,
					this.VariantName
				});
			}
			if (visLevel >= VisibilityLevel.Blip4Maximum)
			{
				return new Text("MECH, {0}t", new object[]
				{
					this.MechDef.Chassis.Tonnage
				});
			}
			if (visLevel == VisibilityLevel.Blip1Type)
			{
				return new Text("UNKNOWN MECH", new object[0]);
			}
			return new Text("?", new object[0]);
		}

		/// <summary>
		/// Returns one label per mounted weapon, in Weapons order. Melee and DFA are not in that
		/// list.
		/// </summary>
		public override List<Text> GetWeaponNameStrings()
		{
			List<Text> list = new List<Text>();
			for (int i = 0; i < this.Weapons.Count; i++)
			{
				list.Add(new Text(this.Weapons[i].weaponDef.Description.Name, new object[0]));
			}
			return list;
		}

		public override Pilot GetPilot()
		{
			return this.pilot;
		}

		/// <summary>
		/// Delegates to the combat hit-location service. Ints cross this API as ArmorLocation
		/// values.
		/// </summary>
		public override int GetHitLocation(AbstractActor attacker, Vector3 attackPosition, float hitLocationRoll, int calledShotLocation, float bonusMultiplier)
		{
			return (int)Combat.HitLocation.GetHitLocation(attackPosition, this, hitLocationRoll, (ArmorLocation)calledShotLocation, bonusMultiplier);
		}

		public override List<int> GetPossibleHitLocations(AbstractActor attacker)
		{
			return Combat.HitLocation.GetPossibleHitLocations(attacker, this);
		}

		public override int GetAdjacentHitLocation(Vector3 attackPosition, float randomRoll, int previousHitLocation, float originalMultiplier = 1f, float adjacentMultiplier = 1f)
		{
			// The trailing arguments pass no excluded location and a zero weight for the adjacent
			// lookup.
			return (int)Combat.HitLocation.GetAdjacentHitLocation(attackPosition, this, randomRoll, (ArmorLocation)previousHitLocation, originalMultiplier, adjacentMultiplier, ArmorLocation.None, 0f);
		}

		public override Vector3 GetImpactPosition(AbstractActor attacker, Vector3 attackPosition, Weapon weapon, ref int hitLocation, ref AttackDirection attackDirection, ref string secondaryTargetId, ref int secondaryHitLocation)
		{
			return Combat.LOS.GetImpactPosition(attacker, this, attackPosition, weapon, ref hitLocation, ref attackDirection, ref secondaryTargetId, ref secondaryHitLocation);
		}

		/// <summary>
		/// Sum of all eleven armor facings, front and rear, from the live stats.
		/// </summary>
		public override float CurrentArmor
		{
			get
			{
				return this.HeadArmor + this.LeftArmArmor + this.LeftTorsoFrontArmor + this.LeftTorsoRearArmor + this.CenterTorsoFrontArmor + this.CenterTorsoRearArmor + this.RightTorsoFrontArmor + this.RightTorsoRearArmor + this.RightArmArmor + this.LeftLegArmor + this.RightLegArmor;
			}
		}

		/// <summary>
		/// Same eleven-facing sum as CurrentArmor. InitStats snapshots it into StartingArmor.
		/// </summary>
		public override float SummaryArmorCurrent
		{
			get
			{
				return this.HeadArmor + this.LeftArmArmor + this.LeftTorsoFrontArmor + this.LeftTorsoRearArmor + this.CenterTorsoFrontArmor + this.CenterTorsoRearArmor + this.RightTorsoFrontArmor + this.RightTorsoRearArmor + this.RightArmArmor + this.LeftLegArmor + this.RightLegArmor;
			}
		}

		public override float SummaryArmorMax
		{
			get
			{
				return this.StartingArmor;
			}
		}

		/// <summary>
		/// Forced to zero once dead, so destroyed mechs report no remaining structure even if some
		/// locations still hold some.
		/// </summary>
		public override float SummaryStructureCurrent
		{
			get
			{
				if (this.IsDead)
				{
					return 0f;
				}
				return this.HeadStructure + this.LeftArmStructure + this.LeftTorsoStructure + this.CenterTorsoStructure + this.RightTorsoStructure + this.RightArmStructure + this.LeftLegStructure + this.RightLegStructure;
			}
		}

		public override float SummaryStructureMax
		{
			get
			{
				return this.StartingStructure;
			}
		}

		/// <summary>
		/// Combined armor and structure over the starting totals, squared. Half of everything left
		/// gives 0.25, so the ratio falls faster than linearly as damage builds.
		/// </summary>
		public override float HealthAsRatio
		{
			get
			{
				if (this.IsDead)
				{
					return 0f;
				}
				float summaryStructureCurrent = this.SummaryStructureCurrent;
				float summaryArmorCurrent = this.SummaryArmorCurrent;
				float ratio = (summaryStructureCurrent + summaryArmorCurrent) / (this.StartingStructure + this.StartingArmor);
				return ratio * ratio;
			}
		}

		/// <summary>
		/// True as soon as any single facing, rear included, has no armor. TakeWeaponDamage
		/// compares this before and after a hit to detect the first exposure.
		/// </summary>
		public override bool IsAnyStructureExposed
		{
			get
			{
				return this.HeadArmor <= 0f || this.LeftArmArmor <= 0f || this.LeftTorsoFrontArmor <= 0f || this.LeftTorsoRearArmor <= 0f || this.CenterTorsoFrontArmor <= 0f || this.CenterTorsoRearArmor <= 0f || this.RightTorsoFrontArmor <= 0f || this.RightTorsoRearArmor <= 0f || this.RightArmArmor <= 0f || this.LeftLegArmor <= 0f || this.RightLegArmor <= 0f;
			}
		}

		/// <summary>
		/// Dead if the pilot is incapacitated or ejected, if head or center torso structure is
		/// gone, or if both legs are gone. Otherwise it reports whether death has already been
		/// handled.
		/// </summary>
		public override bool IsDead
		{
			get
			{
				if (!this.pilot.IsIncapacitated && !this.pilot.HasEjected && this.HeadStructure > 0f && this.CenterTorsoStructure > 0f && (this.LeftLegStructure > 0f || this.RightLegStructure > 0f))
				{
					return this.HasHandledDeath;
				}
				return true;
			}
		}

		/// <summary>
		/// Adds a flat instability amount. It is ignored while prone or falling, and amounts within
		/// 0.001 of zero are skipped, though the log line is still written.
		/// </summary>
		public void AddAbsoluteInstability(float amt, StabilityChangeSource source, string sourceGuid)
		{
			if (this.IsOrWillBeProne)
			{
				return;
			}
			if (Mathf.Abs(amt) > 0.001f)
			{
				this.AddInstability(amt, source, sourceGuid);
			}
			if (Mech.stabilityLogger.IsLogEnabled)
			{
				Mech.stabilityLogger.Log(string.Format("V^V^V^V^V {0} takes Stability Damage (Absolute) from {1}: {2} / Current Instability: {3} / Max Instability: {4}", new object[]
				{
					this.Description.Name,
					source,
					amt,
					this._stability,
					this.MaxStability
				}));
			}
		}

		/// <summary>
		/// Adds a fraction of MaxStability, truncated to a whole number. With a MaxStability of
		/// 100, 0.25 adds 25 and -0.3 removes 30, but 0.005 gives 0.5, passes the 0.01 test, and
		/// truncates to 0. It is ignored while prone or falling.
		/// </summary>
		public void AddRelativeInstability(float amt, StabilityChangeSource source, string sourceGUID)
		{
			if (this.IsOrWillBeProne)
			{
				return;
			}
			float instability = (float)this.MaxStability * amt;
			if (Mathf.Abs(instability) > 0.01f)
			{
				this.AddInstability((int)instability, source, sourceGUID);
			}
			if (Mech.stabilityLogger.IsLogEnabled)
			{
				if (amt > 0f)
				{
					Mech.stabilityLogger.Log(string.Format("V^V^V^V^V {0} takes Stability Damage (Relative) from {1}: {2} = {3} / Current Instability: {4} / Max Instability: {5}", new object[]
					{
						this.Description.Name,
						source,
						amt,
						instability,
						this._stability,
						this.MaxStability
					}));
				}
				else
				{
					Mech.stabilityLogger.Log(string.Format("V^V^V^V^V {0} regains Stability (Relative): {1} = {2} / Current Instability: {3} / Max Instability: {4}", new object[]
					{
						this.Description.Name,
						amt,
						instability,
						this._stability,
						this.MaxStability
					}));
				}
			}
		}

		/// <summary>
		/// Chooses how many stability levels a recovery from this source may drop; every listed
		/// source has its own constant. Sources without an entry get a floor of 0, so their
		/// reductions are limited only by the zero bound in AddInstability's caller path.
		/// </summary>
		public float GetMinStability(StabilityChangeSource source, float oldStability)
		{
			switch (source)
			{
			case StabilityChangeSource.Moving:
				return this.GetMinStability(oldStability, Combat.Constants.ResolutionConstants.StabilityDumpMoving);
			case StabilityChangeSource.Jumping:
				return this.GetMinStability(oldStability, Combat.Constants.ResolutionConstants.StabilityDumpJumping);
			case StabilityChangeSource.RemainingStationary:
				return this.GetMinStability(oldStability, Combat.Constants.ResolutionConstants.StabilityDumpStationary);
			case StabilityChangeSource.Bracing:
				return this.GetMinStability(oldStability, Combat.Constants.ResolutionConstants.StabilityDumpBracing);
			case StabilityChangeSource.StandingUp:
				return this.GetMinStability(oldStability, Combat.Constants.ResolutionConstants.StabilityDumpStoodUp);
			case StabilityChangeSource.DeferWithAbility:
				return this.GetMinStability(oldStability, Combat.Constants.ResolutionConstants.StabilityDumpAbilityDefer);
			case StabilityChangeSource.DFA:
				return this.GetMinStability(oldStability, Combat.Constants.ResolutionConstants.StabilityDumpDFA);
			case StabilityChangeSource.Falling:
				return this.GetMinStability(oldStability, Combat.Constants.ResolutionConstants.StabilityDumpFalling);
			default:
				return 0f;
			}
		}

		/// <summary>
		/// Splits MaxStability into equal levels, snaps the old value down to the start of its
		/// level (plus 0.01), then drops the given number of levels. With a max of 100 and 4
		/// levels, each level is 25: old 60 snaps to 50.01, and one level lower gives 25.01. The
		/// result is clamped between MinStability and MaxStability.
		/// </summary>
		public float GetMinStability(float oldStability, int numLevelsToDump)
		{
			float levelSize = this.MaxStability / Combat.Constants.ResolutionConstants.StabilityLevels;
			float minStability = oldStability - oldStability % levelSize + 0.01f;
			minStability -= levelSize * numLevelsToDump;
			minStability = Mathf.Max(this.MinStability, minStability);
			return Mathf.Min(this.MaxStability, minStability);
		}

		/// <summary>
		/// Positive amounts mark the mech for the next instability check and are capped at
		/// MaxStability. Reductions beyond -0.001 are floored at the source's level limit, and
		/// dropping below the unsteady threshold while unsteady clears it and refreshes pathing.
		/// Every call publishes the new value.
		/// </summary>
		private void AddInstability(float amt, StabilityChangeSource source, string sourceGuid)
		{
			if (amt > 0f)
			{
				this.NeedsInstabilityCheck = true;
			}
			float oldStability = this._stability;
			this._stability += amt;
			// Amounts between -0.001 and 0 fall through to the cap branch, so they are not
			// floored.
			if (amt < -0.001f)
			{
				float minStability = this.GetMinStability(source, oldStability);
				if (this._stability < minStability)
				{
					this._stability = minStability;
				}
				if (this.IsUnsteady && this._stability < this.UnsteadyThreshold)
				{
					this.ClearUnsteady();
					this.ResetPathing(false);
				}
			}
			else if (this._stability > this.MaxStability)
			{
				this._stability = this.MaxStability;
			}
			Combat.MessageCenter.PublishMessage(new StabilityChangedMessage(this.GUID, this._stability));
		}

		/// <summary>
		/// Returns the mech to zero instability and no pending check, clears unsteady, and
		/// refreshes pathing.
		/// </summary>
		private void ResetInstability()
		{
			this.NeedsInstabilityCheck = false;
			this._stability = 0f;
			this.ClearUnsteady();
			this.ResetPathing(false);
			Combat.MessageCenter.PublishMessage(new StabilityChangedMessage(this.GUID, this._stability));
		}

		/// <summary>
		/// The floatie appears near the hit location, jittered by up to 5 units in a random
		/// direction so that stacked numbers do not overlap. Nothing is shown without a game
		/// representation.
		/// </summary>
		private void ShowFloatie(string sourceGuid, ArmorLocation location, FloatieMessage.MessageNature nature, string dmgText, float fontSize)
		{
			if (this.GameRep != null)
			{
				Vector3 vector = this.GameRep.GetHitPosition((int)location);
				vector += UnityEngine.Random.insideUnitSphere * 5f;
				FloatieMessage message = new FloatieMessage(sourceGuid, this.GUID, dmgText, fontSize, nature, vector.x, vector.y, vector.z);
				Combat.MessageCenter.PublishMessage(message);
			}
		}

		/// <summary>
		/// Applies one hit to one armor location and recurses into passthrough locations. Armor
		/// absorbs up to its current value, the rest goes to structure, and direct structure damage
		/// bypasses armor entirely. For example, 25 damage against 10 armor and 8 structure: armor
		/// takes 10, structure 8, the location is destroyed, and 7 passes through. Returns false
		/// only for None or Invalid.
		/// </summary>
		private bool DamageLocation(int originalHitLoc, WeaponHitInfo hitInfo, ArmorLocation aLoc, Weapon weapon, float totalArmorDamage, float directStructureDamage, int hitIndex, AttackImpactQuality impactQuality, DamageType damageType)
		{
			if (aLoc == ArmorLocation.None || aLoc == ArmorLocation.Invalid)
			{
				return false;
			}
			if (Mech.attackSequenceLogger.IsDebugEnabled)
			{
				Mech.attackSequenceLogger.LogDebug(string.Format("[Mech.DamageLocation] GUID {4}, Group {3}, Weapon {0}, Hit Index {5}, Location {1}, Total Damage {2}", new object[]
				{
					hitInfo.attackWeaponIndex,
					aLoc.ToString(),
					totalArmorDamage,
					hitInfo.attackGroupIndex,
					this.GUID,
					hitIndex
				}));
			}
			AttackDirector.AttackSequence attackSequence = Combat.AttackDirector.GetAttackSequence(hitInfo.attackSequenceId);
			if (AbstractActor.damageLogger.IsLogEnabled)
			{
				AbstractActor.damageLogger.Log(string.Format("{0} takes {1} Damage to its {2} from {3} (ID {4})", new object[]
				{
					this.Description.Name,
					totalArmorDamage,
					aLoc.ToString(),
					weapon.Name,
					hitInfo.attackWeaponIndex
				}));
			}
			// Only real attack sequences are flagged and recorded for multiplayer verification, so
			// calls without a registered sequence skip both.
			if (attackSequence != null)
			{
				attackSequence.FlagAttackDidDamage(this.GUID);
				Combat.MultiplayerGameVerification.RecordMechDamage(this.GUID, originalHitLoc, hitInfo, aLoc, weapon, totalArmorDamage, hitIndex, impactQuality);
			}
			float remainingDamage = totalArmorDamage;
			float remainingDirectDamage = directStructureDamage;
			float currentArmor = this.GetCurrentArmor(aLoc);
			if (currentArmor > 0f)
			{
				float appliedArmorDamage = Mathf.Min(totalArmorDamage, currentArmor);
				if (AbstractActor.attackLogger.IsLogEnabled)
				{
					AbstractActor.attackLogger.Log(string.Format("SEQ:{0}: WEAP:{1} HITLOC: {2} ({3}) Armor damage: {4}", new object[]
					{
						hitInfo.attackSequenceId,
						hitInfo.attackWeaponIndex,
						originalHitLoc,
						aLoc.ToString(),
						appliedArmorDamage
					}));
				}
				if (AbstractActor.damageLogger.IsLogEnabled)
				{
					float armorLeft = currentArmor - appliedArmorDamage;
					AbstractActor.damageLogger.Log(string.Format("==== Armor Damage: {0} / {1} || Now: {2}", appliedArmorDamage, currentArmor, armorLeft));
				}
				this.ApplyArmorStatDamage(aLoc, appliedArmorDamage, hitInfo);
				remainingDamage = totalArmorDamage - appliedArmorDamage;
			}
			// Armor soaked everything and there is no direct damage, so one damage message is sent
			// and nothing reaches structure.
			if (remainingDamage <= 0f && remainingDirectDamage <= 0f)
			{
				Combat.MessageCenter.PublishMessage(new TakeDamageMessage(hitInfo.attackerId, this.GUID, totalArmorDamage, aLoc));
				return true;
			}
			ChassisLocations chassisLocationFromArmorLocation = MechStructureRules.GetChassisLocationFromArmorLocation(aLoc);
			Vector3 vector = Vector3.one;
			// Direction for destruction VFX: from the weapon's first effect transform toward the
			// hit location, normalized, with height fixed at 0.5 and length scaled by damage. It
			// stays Vector3.one without a representation or weapon rep.
			if (this.GameRep != null && weapon.weaponRep != null)
			{
				Vector3 position = weapon.weaponRep.vfxTransforms[0].position;
				vector = this.GameRep.GetVFXTransform((int)chassisLocationFromArmorLocation).position - position;
				vector.Normalize();
				vector.y = 0.5f;
				vector *= totalArmorDamage;
			}
			float currentStructure = this.GetCurrentStructure(chassisLocationFromArmorLocation);
			if (currentStructure > 0f)
			{
				float appliedStructureDamage = Mathf.Min(remainingDamage, currentStructure);
				float structureLeft = currentStructure - appliedStructureDamage;
				if (AbstractActor.attackLogger.IsLogEnabled)
				{
					AbstractActor.attackLogger.Log(string.Format("SEQ:{0}: WEAP:{1} HITLOC: {2} ({3}) Structure damage: {4}", new object[]
					{
						hitInfo.attackSequenceId,
						hitInfo.attackWeaponIndex,
						originalHitLoc,
						chassisLocationFromArmorLocation.ToString(),
						appliedStructureDamage
					}));
				}
				if (AbstractActor.damageLogger.IsLogEnabled)
				{
					AbstractActor.damageLogger.Log(string.Format("==== Structure Damage: {0} / {1} || Now: {2}", appliedStructureDamage, currentStructure, structureLeft));
				}
				this.ApplyStructureStatDamage(chassisLocationFromArmorLocation, appliedStructureDamage, hitInfo);
				remainingDamage -= appliedStructureDamage;
				// Direct damage is applied after regular damage and limited to the structure still
				// left. Any excess stays in remainingDirectDamage for the passthrough.
				float appliedDirectDamage = Math.Min(remainingDirectDamage, structureLeft);
				if (AbstractActor.attackLogger.IsLogEnabled)
				{
					AbstractActor.attackLogger.Log(string.Format("SEQ:{0}: WEAP:{1} HITLOC: {2} ({3}) Structure damage: {4}", new object[]
					{
						hitInfo.attackSequenceId,
						hitInfo.attackWeaponIndex,
						originalHitLoc,
						chassisLocationFromArmorLocation.ToString(),
						appliedDirectDamage
					}));
				}
				if (AbstractActor.damageLogger.IsLogEnabled)
				{
					AbstractActor.damageLogger.Log(string.Format("==== Structure Damage: {0} / {1} || Now: {2}", appliedDirectDamage, structureLeft, structureLeft - appliedDirectDamage));
				}
				this.ApplyStructureStatDamage(chassisLocationFromArmorLocation, appliedDirectDamage, hitInfo);
				remainingDirectDamage -= appliedDirectDamage;
				structureLeft -= appliedDirectDamage;
				// The second test requires that structure actually dropped during this call, so a
				// location already at zero is not destroyed again here.
				if (this.IsLocationDestroyed(chassisLocationFromArmorLocation) && structureLeft < currentStructure)
				{
					this.NukeStructureLocation(hitInfo, originalHitLoc, chassisLocationFromArmorLocation, vector, damageType);
				}
			}
			else if ((this.IsDead && remainingDamage > 0f) || remainingDirectDamage > 0f)
			{
				this.ShowFloatie(hitInfo.attackerId, MechStructureRules.GetArmorFromChassisLocation(chassisLocationFromArmorLocation), FloatieMessage.MessageNature.StructureDamage, string.Format("{0}", (int)Mathf.Max(1f, remainingDamage + remainingDirectDamage)), Combat.Constants.CombatUIConstants.floatieSizeMedium);
			}
			// Every location visited sends a message carrying the original total damage for that
			// location, not just the amount it absorbed.
			Combat.MessageCenter.PublishMessage(new TakeDamageMessage(hitInfo.attackerId, this.GUID, totalArmorDamage, aLoc));
			if (remainingDamage > 0f || remainingDirectDamage > 0f)
			{
				// The next location depends on the attack direction recorded for this hit index.
				// The leftover regular and direct damage continue there with the same hit context.
				ArmorLocation passthroughLocation = MechStructureRules.GetPassthroughLocation(aLoc, hitInfo.attackDirections[hitIndex]);
				if (AbstractActor.attackLogger.IsLogEnabled)
				{
					AbstractActor.attackLogger.Log(string.Format("SEQ:{0}: WEAP:{1} HITLOC: {2} ({3}) Passing {4} damage through to {5}", new object[]
					{
						hitInfo.attackSequenceId,
						hitInfo.attackWeaponIndex,
						originalHitLoc,
						chassisLocationFromArmorLocation.ToString(),
						remainingDamage,
						passthroughLocation.ToString()
					}));
				}
				if (AbstractActor.damageLogger.IsLogEnabled)
				{
					AbstractActor.damageLogger.Log(string.Format("==== {0} Armor Destroyed: {1} Damage applied to {2}", chassisLocationFromArmorLocation.ToString(), remainingDamage, passthroughLocation.ToString()));
				}
				return this.DamageLocation(originalHitLoc, hitInfo, passthroughLocation, weapon, remainingDamage, remainingDirectDamage, hitIndex, impactQuality, damageType);
			}
			return true;
		}

		/// <summary>
		/// Rolls a crit for one location using two cached random values: the first is compared with
		/// the crit chance, and the second picks the slot. With 12 slots and a second value of 0.5,
		/// slot 6 is tried. An empty slot ends the attempt with no crit.
		/// </summary>
		private void CheckForCrit(WeaponHitInfo hitInfo, ChassisLocations location, Weapon weapon)
		{
			if (weapon == null)
			{
				AbstractActor.attackLogger.LogError("CheckForCrit had a null weapon!");
				return;
			}
			if (AbstractActor.attackLogger.IsLogEnabled)
			{
				AbstractActor.attackLogger.Log(string.Format("SEQ:{0}: WEAP:{1} Loc:{2} Base crit chance: {3:P2}", new object[]
				{
					hitInfo.attackSequenceId,
					hitInfo.attackWeaponIndex,
					location.ToString(),
					Combat.CritChance.GetBaseCritChance(this, location, true)
				}));
			}
			if (AbstractActor.attackLogger.IsLogEnabled)
			{
				AbstractActor.attackLogger.Log(string.Format("SEQ:{0}: WEAP:{1} Loc:{2} Modifiers : {3}", new object[]
				{
					hitInfo.attackSequenceId,
					hitInfo.attackWeaponIndex,
					location.ToString(),
					Combat.CritChance.GetCritMultiplierDescription(this, weapon)
				}));
			}
			float critChance = Combat.CritChance.GetCritChance(this, location, weapon, true);
			float[] randomFromCache = Combat.AttackDirector.GetRandomFromCache(hitInfo, 2);
			if (AbstractActor.attackLogger.IsLogEnabled)
			{
				AbstractActor.attackLogger.Log(string.Format("SEQ:{0}: WEAP:{1} Loc:{2} Final crit chance: {3:P2}", new object[]
				{
					hitInfo.attackSequenceId,
					hitInfo.attackWeaponIndex,
					location.ToString(),
					critChance
				}));
			}
			if (AbstractActor.attackLogger.IsLogEnabled)
			{
				AbstractActor.attackLogger.Log(string.Format("SEQ:{0}: WEAP:{1} Loc:{2} Crit roll: {3:P2}", new object[]
				{
					hitInfo.attackSequenceId,
					hitInfo.attackWeaponIndex,
					location.ToString(),
					randomFromCache[0]
				}));
			}
			if (randomFromCache[0] > critChance)
			{
				if (AbstractActor.attackLogger.IsLogEnabled)
				{
					AbstractActor.attackLogger.Log(string.Format("SEQ:{0}: WEAP:{1} Loc:{2} No crit", hitInfo.attackSequenceId, hitInfo.attackWeaponIndex, location.ToString()));
				}
				return;
			}
			// Truncation maps the random value in [0, 1) onto the slot range. GetComponentInSlot
			// may then move to another slot in search mode.
			int slotIndex = (int)(this.MechDef.GetChassisLocationDef(location).InventorySlots * randomFromCache[1]);
			MechComponent componentInSlot = this.GetComponentInSlot(location, slotIndex);
			if (componentInSlot == null)
			{
				if (AbstractActor.attackLogger.IsLogEnabled)
				{
					AbstractActor.attackLogger.Log(string.Format("SEQ:{0}: WEAP:{1} Loc:{2} Critical Hit! No component in slot {3}", new object[]
					{
						hitInfo.attackSequenceId,
						hitInfo.attackWeaponIndex,
						location.ToString(),
						slotIndex
					}));
				}
				return;
			}
			if (AbstractActor.attackLogger.IsLogEnabled)
			{
				AbstractActor.attackLogger.Log(string.Format("SEQ:{0}: WEAP:{1} Loc:{2} Critical Hit! Found {3} in slot {4}", new object[]
				{
					hitInfo.attackSequenceId,
					hitInfo.attackWeaponIndex,
					location.ToString(),
					componentInSlot.Name,
					slotIndex
				}));
			}
			Weapon critWeapon = componentInSlot as Weapon;
			AmmunitionBox ammunitionBox = componentInSlot as AmmunitionBox;
			Jumpjet jumpjet = componentInSlot as Jumpjet;
			HeatSinkDef heatSinkDef = componentInSlot.componentDef as HeatSinkDef;
			bool isWeapon = critWeapon != null;
			// Crit audio always plays when the representation exists. The component VFX checks use
			// the damage level before this crit, so a part's first crit plays none of them.
			if (this.GameRep != null)
			{
				if (weapon.weaponRep != null && weapon.weaponRep.HasWeaponEffect)
				{
					WwiseManager.SetSwitch<AudioSwitch_weapon_type>(weapon.weaponRep.WeaponEffect.weaponImpactType, this.GameRep.audioObject);
				}
				else
				{
					WwiseManager.SetSwitch<AudioSwitch_weapon_type>(AudioSwitch_weapon_type.laser_medium, this.GameRep.audioObject);
				}
				WwiseManager.SetSwitch<AudioSwitch_surface_type>(AudioSwitch_surface_type.mech_critical_hit, this.GameRep.audioObject);
				WwiseManager.PostEvent<AudioEventList_impact>(AudioEventList_impact.impact_weapon, this.GameRep.audioObject, null, null);
				WwiseManager.PostEvent<AudioEventList_explosion>(AudioEventList_explosion.explosion_small, this.GameRep.audioObject, null, null);
				// The music cue depends on side: one for the local player's mechs, another for
				// hostile mechs, and none for friendly mechs controlled by someone else.
				if (this.team.LocalPlayerControlsTeam)
				{
					AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "critical_hit_friendly ", null, null);
				}
				else if (!this.team.IsFriendly(Combat.LocalPlayerTeam))
				{
					AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "critical_hit_enemy", null, null);
				}
				if (jumpjet == null && heatSinkDef == null && ammunitionBox == null && componentInSlot.DamageLevel > ComponentDamageLevel.Functional)
				{
					this.GameRep.PlayComponentCritVFX((int)location);
				}
				if (ammunitionBox != null && componentInSlot.DamageLevel > ComponentDamageLevel.Functional)
				{
					this.GameRep.PlayVFX((int)location, Combat.Constants.VFXNames.componentDestruction_AmmoExplosion, true, Vector3.zero, true, -1f);
				}
			}
			AttackDirector.AttackSequence attackSequence = Combat.AttackDirector.GetAttackSequence(hitInfo.attackSequenceId);
			if (attackSequence != null)
			{
				attackSequence.FlagAttackScoredCrit(this.GUID, critWeapon, ammunitionBox);
			}
			// A functional weapon drops to Penalized, a functional non-weapon is destroyed
			// outright, and any part already damaged is destroyed. A destroyed part stays
			// destroyed, but DamageComponent is still called with that level.
			ComponentDamageLevel componentDamageLevel = componentInSlot.DamageLevel;
			if (componentDamageLevel == ComponentDamageLevel.Functional)
			{
				if (isWeapon)
				{
					componentDamageLevel = ComponentDamageLevel.Penalized;
					Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(new ShowActorInfoSequence(this, new Text("{0} CRIT", new object[]
					{
						componentInSlot.UIName
					}), FloatieMessage.MessageNature.CriticalHit, true)));
				}
				else
				{
					componentDamageLevel = ComponentDamageLevel.Destroyed;
					Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(new ShowActorInfoSequence(this, new Text("{0} DESTROYED", new object[]
					{
						componentInSlot.UIName
					}), FloatieMessage.MessageNature.ComponentDestroyed, true)));
				}
			}
			else if (componentDamageLevel != ComponentDamageLevel.Destroyed)
			{
				componentDamageLevel = ComponentDamageLevel.Destroyed;
				Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(new ShowActorInfoSequence(this, new Text("{0} DESTROYED", new object[]
				{
					componentInSlot.UIName
				}), FloatieMessage.MessageNature.ComponentDestroyed, true)));
			}
			componentInSlot.DamageComponent(hitInfo, componentDamageLevel, true);
			if (AbstractActor.attackLogger.IsLogEnabled)
			{
				AbstractActor.attackLogger.Log(string.Format("SEQ:{0}: WEAP:{1} Loc:{2} Critical: {3} new damage state: {4}", new object[]
				{
					hitInfo.attackSequenceId,
					hitInfo.attackWeaponIndex,
					location.ToString(),
					componentInSlot.Name,
					componentDamageLevel
				}));
			}
		}

		/// <summary>
		/// Subtracts through ModifyStat so the change is attributed to the attacker and stack item.
		/// Any head armor damage also flags the pilot for a head-hit injury.
		/// </summary>
		public void ApplyArmorStatDamage(ArmorLocation location, float damage, WeaponHitInfo hitInfo)
		{
			this.statCollection.ModifyStat<float>(hitInfo.attackerId, hitInfo.stackItemUID, this.GetStringForArmorLocation(location), StatCollection.StatOperation.Float_Subtract, damage, -1, true);
			this.OnArmorDamaged((int)location, hitInfo, damage);
			if (location == ArmorLocation.Head)
			{
				this.pilot.SetNeedsInjury(InjuryReason.HeadHit);
			}
		}

		/// <summary>
		/// Subtracts structure, then recomputes the location's damage level. Persistent damage VFX
		/// plays only when the level worsens to Penalized or beyond. Location-specific effects then
		/// run with the old and new levels; combined masks match no case and get none.
		/// </summary>
		public void ApplyStructureStatDamage(ChassisLocations location, float damage, WeaponHitInfo hitInfo)
		{
			this.statCollection.ModifyStat<float>(hitInfo.attackerId, hitInfo.stackItemUID, this.GetStringForStructureLocation(location), StatCollection.StatOperation.Float_Subtract, damage, -1, true);
			this.OnStructureDamaged(hitInfo, damage);
			LocationDamageLevel previousDamageLevel = this.UpdateLocationDamageLevel(location, hitInfo.attackerId, hitInfo.stackItemUID);
			LocationDamageLevel newDamageLevel = this.GetLocationDamageLevel(location);
			if (AbstractActor.damageLogger.IsLogEnabled && newDamageLevel != previousDamageLevel)
			{
				AbstractActor.damageLogger.Log(string.Format("==== {0} Structure Degraded: {1} to {2}", location.ToString(), previousDamageLevel.ToString(), newDamageLevel.ToString()));
			}
			if (this.GameRep != null && newDamageLevel > previousDamageLevel && newDamageLevel >= LocationDamageLevel.Penalized)
			{
				this.GameRep.PlayPersistentDamageVFX((int)location);
			}
			switch (location)
			{
			case ChassisLocations.Head:
				this.ApplyHeadStructureEffects(location, previousDamageLevel, newDamageLevel, hitInfo);
				return;
			case ChassisLocations.LeftArm:
			case ChassisLocations.RightArm:
				this.ApplyArmStructureEffects(location, previousDamageLevel, newDamageLevel, hitInfo.attackerId, hitInfo.stackItemUID);
				return;
			case ChassisLocations.LeftTorso:
			case ChassisLocations.RightTorso:
				this.ApplySideTorsoStructureEffects(location, previousDamageLevel, newDamageLevel, hitInfo.attackerId, hitInfo.stackItemUID);
				return;
			case ChassisLocations.CenterTorso:
				this.ApplyCenterTorsoStructureEffects(location, previousDamageLevel, newDamageLevel, hitInfo.attackerId, hitInfo.stackItemUID);
				return;
			case ChassisLocations.LeftLeg:
			case ChassisLocations.RightLeg:
				this.ApplyLegStructureEffects(location, previousDamageLevel, newDamageLevel, hitInfo.attackerId, hitInfo.stackItemUID);
				return;
			default:
				return;
			}
		}

		/// <summary>
		/// The head flags a pilot injury on every structure hit, even without a level change. On
		/// destruction the pilot is lethally injured as a head shot, crediting the weapon and
		/// attacker from the attack sequence named in hitInfo.
		/// </summary>
		private void ApplyHeadStructureEffects(ChassisLocations location, LocationDamageLevel oldDamageLevel, LocationDamageLevel newDamageLevel, WeaponHitInfo hitInfo)
		{
			this.pilot.SetNeedsInjury(InjuryReason.HeadHit);
			if (newDamageLevel == oldDamageLevel)
			{
				return;
			}
			if (newDamageLevel == LocationDamageLevel.Destroyed)
			{
				AttackDirector.AttackSequence attackSequence = Combat.AttackDirector.GetAttackSequence(hitInfo.attackSequenceId);
				this.pilot.LethalInjurePilot(Combat.Constants, hitInfo.attackerId, hitInfo.stackItemUID, true, DamageType.HeadShot, attackSequence.GetWeapon(hitInfo.attackGroupIndex, hitInfo.attackWeaponIndex), attackSequence.attacker);
				Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(new ShowActorInfoSequence(this, "PILOT: LETHAL DAMAGE!", FloatieMessage.MessageNature.PilotInjury, true)));
			}
		}

		/// <summary>
		/// Only destruction of a side torso adds instability, as a fraction of MaxStability.
		/// </summary>
		private void ApplySideTorsoStructureEffects(ChassisLocations location, LocationDamageLevel oldDamageLevel, LocationDamageLevel newDamageLevel, string sourceID, int stackItemUID)
		{
			if (newDamageLevel == oldDamageLevel)
			{
				return;
			}
			if (newDamageLevel == LocationDamageLevel.Destroyed)
			{
				this.AddRelativeInstability(Combat.Constants.PilotingConstants.SideTorsoBlackRelativeInstability, StabilityChangeSource.BodyPartDestroyed, sourceID);
			}
		}

		/// <summary>
		/// Center torso damage adds instability when it reaches Penalized and again at
		/// NonFunctional, each time with the engine damage audio for that level.
		/// </summary>
		private void ApplyCenterTorsoStructureEffects(ChassisLocations location, LocationDamageLevel oldDamageLevel, LocationDamageLevel newDamageLevel, string sourceID, int stackItemUID)
		{
			if (newDamageLevel == oldDamageLevel)
			{
				return;
			}
			if (newDamageLevel == LocationDamageLevel.Penalized)
			{
				this.AddRelativeInstability(Combat.Constants.PilotingConstants.CenterTorsoYellowRelativeInstability, StabilityChangeSource.BodyPartDamaged, sourceID);
				if (this.GameRep != null)
				{
					WwiseManager.SetSwitch<AudioSwitch_mech_engine_damaged_mildly_yesno>(AudioSwitch_mech_engine_damaged_mildly_yesno.damaged_mildly_yes, this.GameRep.audioObject);
					WwiseManager.PostEvent<AudioEventList_mech>(AudioEventList_mech.mech_engine_damaged_mildly, this.GameRep.audioObject, null, null);
					return;
				}
			}
			else if (newDamageLevel == LocationDamageLevel.NonFunctional)
			{
				this.AddRelativeInstability(Combat.Constants.PilotingConstants.CenterTorsoYellowRelativeInstability, StabilityChangeSource.BodyPartDamaged, sourceID);
				if (this.GameRep != null)
				{
					WwiseManager.SetSwitch<AudioSwitch_mech_engine_damaged_badly_yesno>(AudioSwitch_mech_engine_damaged_badly_yesno.damaged_badly_yes, this.GameRep.audioObject);
					WwiseManager.PostEvent<AudioEventList_mech>(AudioEventList_mech.mech_engine_damaged_badly, this.GameRep.audioObject, null, null);
				}
			}
		}

		/// <summary>
		/// Only destruction of an arm adds instability, as a fraction of MaxStability.
		/// </summary>
		private void ApplyArmStructureEffects(ChassisLocations location, LocationDamageLevel oldDamageLevel, LocationDamageLevel newDamageLevel, string sourceID, int stackItemUID)
		{
			if (newDamageLevel == oldDamageLevel)
			{
				return;
			}
			if (newDamageLevel == LocationDamageLevel.Destroyed)
			{
				this.AddRelativeInstability(Combat.Constants.PilotingConstants.ArmBlackRelativeInstability, StabilityChangeSource.BodyPartDestroyed, sourceID);
			}
		}

		/// <summary>
		/// Every leg structure hit adds instability, even without a level change. Destruction adds
		/// a further 1.0, the full MaxStability. Any level change refreshes pathing and the
		/// leg-damage animation flags.
		/// </summary>
		private void ApplyLegStructureEffects(ChassisLocations location, LocationDamageLevel oldDamageLevel, LocationDamageLevel newDamageLevel, string sourceID, int stackItemUID)
		{
			this.AddRelativeInstability(Combat.Constants.PilotingConstants.LegDamageRelativeInstability, StabilityChangeSource.BodyPartDamaged, sourceID);
			if (newDamageLevel == oldDamageLevel)
			{
				return;
			}
			if (newDamageLevel == LocationDamageLevel.Destroyed)
			{
				this.AddRelativeInstability(1f, StabilityChangeSource.LegDestroyed, sourceID);
			}
			this.ResetPathing(false);
			if (this.GameRep != null)
			{
				this.GameRep.UpdateLegDamageAnimFlags(this.LeftLegDamageLevel, this.RightLegDamageLevel);
			}
		}

		/// <summary>
		/// Destroys a location outright. Remaining structure is subtracted so the level becomes
		/// Destroyed and per-location effects fire. Then the destruction consequences run, every
		/// armor facing of that location is zeroed, and a dependent location still standing is
		/// destroyed recursively, with hit location 0 and a default direction.
		/// </summary>
		public void NukeStructureLocation(WeaponHitInfo hitInfo, int hitLoc, ChassisLocations location, Vector3 attackDirection, DamageType damageType)
		{
			if (AbstractActor.attackLogger.IsLogEnabled)
			{
				AbstractActor.attackLogger.Log(string.Format("SEQ:{0}: WEAP:{1} HITLOC: {2} ({3}) Location destroyed!", new object[]
				{
					hitInfo.stackItemUID,
					hitInfo.attackWeaponIndex,
					hitLoc,
					location.ToString()
				}));
			}
			if (AbstractActor.damageLogger.IsLogEnabled)
			{
				AbstractActor.damageLogger.Log(string.Format("==== Location Destroyed: {0}", location.ToString()));
			}
			this.ApplyStructureStatDamage(location, this.GetCurrentStructure(location), hitInfo);
			this.OnLocationDestroyed(location, attackDirection, hitInfo, damageType);
			ArmorLocation armorFromChassisLocation = MechStructureRules.GetArmorFromChassisLocation(location);
			// Includes every real ArmorLocation value whose bits overlap this chassis location's
			// armor mask. For a side torso, that covers both the front and the rear facing.
			foreach (ArmorLocation armorLocation in Enum.GetValues(typeof(ArmorLocation)))
			{
				if (armorLocation > ArmorLocation.None && armorLocation < ArmorLocation.Invalid && (armorLocation & armorFromChassisLocation) != ArmorLocation.None)
				{
					this.ApplyArmorStatDamage(armorLocation, this.GetCurrentArmor(armorLocation), hitInfo);
				}
			}
			ChassisLocations dependentLocation = MechStructureRules.GetDependentLocation(location);
			if (dependentLocation != ChassisLocations.None && !this.IsLocationDestroyed(dependentLocation))
			{
				this.NukeStructureLocation(hitInfo, 0, dependentLocation, Vector3.one, damageType);
			}
		}

		/// <summary>
		/// Recomputes the permanent instability floor from scratch. Each destroyed single location
		/// adds LocationDestroyedPermanentStabilityLoss × MaxStability, counting only legs when the
		/// legs-only rule is on. With a loss of 0.1, a max of 100 and one leg gone, the floor is
		/// 10, and current instability is raised to at least that.
		/// </summary>
		private void UpdateMinStability(WeaponHitInfo hitInfo)
		{
			float value = 0f;
			foreach (ChassisLocations chassisLocations in Enum.GetValues(typeof(ChassisLocations)))
			{
				// The nested switches skip None, All and the combined masks Arms, Legs, Torso and
				// MainBody, so only single locations are counted.
				switch (chassisLocations)
				{
				case ChassisLocations.None:
				case ChassisLocations.All:
					break;
				default:
					switch (chassisLocations)
					{
					case ChassisLocations.Arms:
					case ChassisLocations.Legs:
						break;
					default:
						switch (chassisLocations)
						{
						case ChassisLocations.Torso:
						case ChassisLocations.MainBody:
							continue;
						}
						if (!Combat.Constants.PilotingConstants.OnlyPermanentLossFromLegs || chassisLocations == ChassisLocations.LeftLeg || chassisLocations == ChassisLocations.RightLeg)
						{
							if (this.IsLocationDestroyed(chassisLocations))
							{
								value += Combat.Constants.PilotingConstants.LocationDestroyedPermanentStabilityLoss * this.MaxStability;
							}
						}
						break;
					}
					break;
				}
			}
			this.StatCollection.ModifyStat<float>(hitInfo.attackerId, hitInfo.stackItemUID, "MinStability", StatCollection.StatOperation.Set, value, -1, true);
			if (this._stability < this.MinStability)
			{
				this._stability = this.MinStability;
			}
			Combat.MessageCenter.PublishMessage(new StabilityChangedMessage(this.GUID));
		}

		/// <summary>
		/// Handles what follows a destroyed location: a floatie (except for head and center torso),
		/// attack-sequence flags, leg consequences, destruction of every component in that
		/// location, the new permanent stability floor, death detection and VFX.
		/// </summary>
		private void OnLocationDestroyed(ChassisLocations location, Vector3 attackDirection, WeaponHitInfo hitInfo, DamageType damageType)
		{
			switch (location)
			{
			case ChassisLocations.Head:
			case ChassisLocations.CenterTorso:
				break;
			default:
			{
				Text arg = new Text("{0} DESTROYED", new object[]
				{
					Mech.GetAbbreviatedChassisLocation(location)
				});
				Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(new ShowActorInfoSequence(this, arg, FloatieMessage.MessageNature.LocationDestroyed, true)));
				break;
			}
			}
			AttackDirector.AttackSequence attackSequence = Combat.AttackDirector.GetAttackSequence(hitInfo.attackSequenceId);
			if (attackSequence != null)
			{
				attackSequence.FlagAttackDestroyedAnyLocation(this.GUID);
			}
			// Losing a leg sets run speed to zero and flags a knockdown. The attacker is flagged
			// for losing its own leg when it is the attacker, and a target of the sequence gets
			// the leg and knockdown flags.
			if (location == ChassisLocations.LeftLeg || location == ChassisLocations.RightLeg)
			{
				string sourceId = attackSequence == null ? "debug" : attackSequence.attacker.GUID;
				int sequenceId = attackSequence == null ? -1 : attackSequence.attackSequenceIdx;
				this.statCollection.ModifyStat<float>(sourceId, sequenceId, "RunSpeed", StatCollection.StatOperation.Set, 0f, -1, true);
				this.FlagForKnockdown();
				if (attackSequence != null)
				{
					if (this == attackSequence.attacker)
					{
						attackSequence.FlagAttackDestroyedAttackerLeg();
					}
					else if (attackSequence.allAffectedTargetIds.Contains(this.GUID))
					{
						attackSequence.FlagAttackDestroyedLeg(this.GUID);
						attackSequence.FlagAttackCausedKnockdown(this.GUID);
					}
				}
			}
			using (List<MechComponent>.Enumerator enumerator = this.allComponents.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					MechComponent mechComponent = enumerator.Current;
					// Matches only components whose Location equals this exact location, unlike
					// the bit-mask tests used elsewhere.
					if (mechComponent.Location == (int)location)
					{
						mechComponent.DamageComponent(hitInfo, ComponentDamageLevel.Destroyed, false);
						if (AbstractActor.damageLogger.IsLogEnabled)
						{
							AbstractActor.damageLogger.Log(string.Format("====@@@ Component Destroyed: {0}", mechComponent.Name));
						}
						if (attackSequence != null)
						{
							Weapon weapon = mechComponent as Weapon;
							AmmunitionBox ammunitionBox = mechComponent as AmmunitionBox;
							attackSequence.FlagAttackScoredCrit(this.GUID, weapon, ammunitionBox);
						}
					}
				}
			}
			this.UpdateMinStability(hitInfo);
			DeathMethod deathMethod = DeathMethod.NOT_SET;
			string deathReason = "";
			if (location == ChassisLocations.CenterTorso)
			{
				deathMethod = DeathMethod.CenterTorsoDestruction;
				deathReason = "Location Destroyed: " + location.ToString();
			}
			else if (location == ChassisLocations.Head)
			{
				deathMethod = DeathMethod.HeadDestruction;
				deathReason = "Location Destroyed: " + location.ToString();
			}
			else if (location == ChassisLocations.LeftLeg || location == ChassisLocations.RightLeg)
			{
				// A leg counts as death only when both legs have no structure left.
				if (this.LeftLegStructure <= 0f && this.RightLegStructure <= 0f)
				{
					deathMethod = DeathMethod.LegDestruction;
					deathReason = "Location Destroyed: " + location.ToString();
				}
			}
			// An ammo explosion in the head or center torso replaces the destruction method and
			// reason set above.
			if (damageType == DamageType.AmmoExplosion && (location == ChassisLocations.CenterTorso || location == ChassisLocations.Head))
			{
				deathMethod = DeathMethod.AmmoExplosion;
				deathReason = "Ammo Explosion: " + location.ToString();
			}
			if (deathMethod != DeathMethod.NOT_SET)
			{
				this.FlagForDeath(deathReason, deathMethod, damageType, (int)location, hitInfo.stackItemUID, hitInfo.attackerId, false);
			}
			else if ((location == ChassisLocations.LeftTorso || location == ChassisLocations.RightTorso) && Combat.Constants.PilotingConstants.InjuryFromSideTorsoDestruction)
			{
				Pilot pilot = this.GetPilot();
				if (pilot != null)
				{
					pilot.SetNeedsInjury(InjuryReason.SideTorsoDestroyed);
				}
			}
			if (this.GameRep != null)
			{
				this.GameRep.PlayComponentDestroyedVFX((int)location, attackDirection);
			}
		}

		/// <summary>
		/// Armor weighted by the hit table for this direction. Weights 4, 2 and 2 on facings
		/// holding 40, 20 and 20 armor give 40·4/8 + 20·2/8 + 20·2/8 = 30. A null table yields 0.
		/// </summary>
		protected override float EvaluateExpectedArmorFromAttackDirection(AttackDirection attackDirection)
		{
			float expectedArmor = 0f;
			Dictionary<ArmorLocation, int> mechHitTable = Combat.HitLocation.GetMechHitTable(attackDirection, false);
			if (mechHitTable != null)
			{
				float totalWeight = 0f;
				foreach (ArmorLocation key in mechHitTable.Keys)
				{
					totalWeight += mechHitTable[key];
				}
				foreach (ArmorLocation location in mechHitTable.Keys)
				{
					int weight = mechHitTable[location];
					float weightedArmor = this.ArmorForLocation((int)location) * weight / totalWeight;
					expectedArmor += weightedArmor;
				}
			}
			return expectedArmor;
		}

		/// <summary>
		/// Arms and legs have their own attach points. The head, torsos and any other value use the
		/// torso attach point. Throws without a game representation.
		/// </summary>
		public Transform GetAttachTransform(ChassisLocations location)
		{
			if (this.GameRep == null)
			{
				throw new ArgumentNullException("GetAttachTransform requires a valid GameRep!");
			}
			if (location == ChassisLocations.LeftArm)
			{
				return this.GameRep.LeftArmAttach;
			}
			if (location == ChassisLocations.RightArm)
			{
				return this.GameRep.RightArmAttach;
			}
			if (location == ChassisLocations.LeftLeg)
			{
				return this.GameRep.LeftLegAttach;
			}
			if (location == ChassisLocations.RightLeg)
			{
				return this.GameRep.RightLegAttach;
			}
			return this.GameRep.TorsoAttach;
		}

		/// <summary>
		/// The test is done in the horizontal plane. A building the mech is standing on is always
		/// in arc, matched by its GUID or by that GUID plus ".Building". Otherwise the full angle
		/// between the facing and the flattened target direction must be under FiringArcDegrees, so
		/// with 90 a target 60° off-axis is in arc.
		/// </summary>
		public override bool IsTargetPositionInFiringArc(ICombatant targetUnit, Vector3 attackPosition, Quaternion attackRotation, Vector3 targetPosition)
		{
			Vector3 vector = targetPosition - attackPosition;
			vector.y = 0f;
			if (targetUnit.Type == TaggedObjectType.Building)
			{
				Building building = targetUnit as Building;
				if (building != null && !string.IsNullOrEmpty(this.standingOnBuildingGuid))
				{
					string value = this.standingOnBuildingGuid + ".Building";
					if (this.standingOnBuildingGuid == building.GUID || value == building.GUID)
					{
						return true;
					}
				}
			}
			Quaternion quaternion = Quaternion.LookRotation(vector);
			return Quaternion.Angle(attackRotation, quaternion) < Combat.Constants.ToHit.FiringArcDegrees;
		}

		/// <summary>
		/// Looks for an active effect on this mech whose description id is the melee charge
		/// ability.
		/// </summary>
		public bool HasChargeAbilityActive()
		{
			List<Effect> allEffectsTargeting = Combat.EffectManager.GetAllEffectsTargeting(this);
			for (int i = 0; i < allEffectsTargeting.Count; i++)
			{
				if (allEffectsTargeting[i].EffectData.Description.Id == "AbilityDefMeleeCharge")
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Checks run in order and the first failure sets the message: not operational, prone,
		/// target dead, target not an actor. Only then is a melee path tried.
		/// </summary>
		public bool CanEngageTarget(ICombatant target, out string debugMsg)
		{
			if (!this.IsOperational)
			{
				debugMsg = "cannot melee because mech is not operational";
				return false;
			}
			if (this.IsProne)
			{
				debugMsg = "cannot melee because mech is prone";
				return false;
			}
			if (target.IsDead)
			{
				debugMsg = "cannot melee because target is dead";
				return false;
			}
			AbstractActor abstractActor = target as AbstractActor;
			if (abstractActor == null)
			{
				debugMsg = "target is not an abstract actor, can't melee";
				return false;
			}
			if (this.Pathing.CanMeleeMoveTo(abstractActor))
			{
				debugMsg = "found path, returning true";
				return true;
			}
			debugMsg = "no path found to melee target, returning false";
			return false;
		}

		public override bool CanEngageTarget(ICombatant target)
		{
			string text;
			return this.CanEngageTarget(target, out text);
		}

		/// <summary>
		/// Needs only a working jumpjet. CanDFATargetFromPosition adds the other conditions.
		/// </summary>
		public bool CanDFA
		{
			get
			{
				return this.WorkingJumpjets > 0;
			}
		}

		/// <summary>
		/// Requires an operational, standing mech with jumpjets that has not moved this round and
		/// has LOS to an actor target. The distance is measured from the given position to the
		/// target's current position against JumpDistance; the landing spot search result is
		/// returned and the spot itself discarded.
		/// </summary>
		public override bool CanDFATargetFromPosition(ICombatant target, Vector3 position)
		{
			if (!this.IsOperational || this.IsProne || this.WorkingJumpjets < 1 || base.HasMovedThisRound)
			{
				return false;
			}
			AbstractActor abstractActor = target as AbstractActor;
			if (abstractActor == null)
			{
				return false;
			}
			if (!base.HasLOSToTargetUnit(abstractActor))
			{
				return false;
			}
			if (Vector3.Distance(position, target.CurrentPosition) > this.JumpDistance)
			{
				return false;
			}
			Vector3 vector;
			return this.JumpPathing.FindValidMeleeLandingSpot(abstractActor, out vector);
		}

		/// <summary>
		/// Walking heat goes into the pending pool before the shared completion steps run.
		/// </summary>
		public override void OnMoveComplete(List<WayPoint> waypoints, Vector3 finalPosition, Quaternion finalHeading, int stackItemUID, List<DesignMaskDef> remainingMasks, bool isMelee)
		{
			base.OnMoveComplete(waypoints, finalPosition, finalHeading, stackItemUID, remainingMasks, isMelee);
			this.AddWalkHeat();
			this.OnMoveOrSprintComplete(waypoints, finalPosition, finalHeading, stackItemUID, remainingMasks);
		}

		/// <summary>
		/// Keeps the sensor blip in step with the actor's new position and heading. This needs a
		/// game representation.
		/// </summary>
		public override void OnPositionUpdate(Vector3 position, Quaternion heading, int stackItemUID, bool updateDesignMask, List<DesignMaskDef> remainingMasks = null, bool skipLogging = false)
		{
			base.OnPositionUpdate(position, heading, stackItemUID, updateDesignMask, remainingMasks, skipLogging);
			this.GameRep.SetBlipPositionRotation(position, heading);
		}

		/// <summary>
		/// Adds sprint heat, then runs the shared completion.
		/// </summary>
		public override void OnSprintComplete(List<WayPoint> waypoints, Vector3 finalPosition, Quaternion finalHeading, int stackItemUID, List<DesignMaskDef> remainingMasks)
		{
			this.AddSprintHeat();
			this.OnMoveOrSprintComplete(waypoints, finalPosition, finalHeading, stackItemUID, remainingMasks);
		}

		/// <summary>
		/// Runs movement completion with zero distance at the current spot, so end-of-move
		/// stability and heat rules apply after a startup.
		/// </summary>
		public void OnStartupComplete(int stackItemUID)
		{
			this.OnAnyMovementComplete(0f, this.currentPosition, this.currentRotation, stackItemUID, null);
		}

		/// <summary>
		/// Distance is measured along the waypoint path from the previous position, not in a
		/// straight line.
		/// </summary>
		protected override void OnMoveOrSprintComplete(List<WayPoint> waypoints, Vector3 finalPosition, Quaternion finalHeading, int sequenceUID, List<DesignMaskDef> remainingMasks)
		{
			float distFromWaypointList = WayPoint.GetDistFromWaypointList(base.PreviousPosition, waypoints);
			this.OnAnyMovementComplete(distFromWaypointList, finalPosition, finalHeading, sequenceUID, remainingMasks);
		}

		/// <summary>
		/// Jump distance is the straight line from the previous position. It sets the jump heat and
		/// is recorded as the distance moved.
		/// </summary>
		public void OnJumpComplete(Vector3 finalPosition, Quaternion finalHeading, int sequenceUID)
		{
			float distanceJumped = Vector3.Distance(base.PreviousPosition, finalPosition);
			this.AddJumpHeat(distanceJumped);
			this.OnAnyMovementComplete(distanceJumped, finalPosition, finalHeading, sequenceUID, null);
		}

		/// <summary>
		/// Order matters: distance and pose are stored first, the surface is refreshed, and the
		/// pending destination is cleared. Then the position update applies design masks,
		/// OnMovePhaseComplete applies stability and EndMoveHeat, and finally the move-end message
		/// goes out.
		/// </summary>
		private void OnAnyMovementComplete(float distMoved, Vector3 finalPosition, Quaternion finalHeading, int stackItemUID, List<DesignMaskDef> remainingMasks)
		{
			this.DistMovedThisRound = distMoved;
			this.currentPosition = finalPosition;
			this.currentRotation = finalHeading;
			if (this.GameRep != null)
			{
				this.GameRep.RefreshSurfaceType(false);
			}
			this.MovingToPosition = null;
			this.OnPositionUpdate(finalPosition, finalHeading, stackItemUID, true, remainingMasks, false);
			this.OnMovePhaseComplete(remainingMasks);
			Combat.MessageCenter.PublishMessage(new ActorMoveEndMessage(this.GUID));
		}

		/// <summary>
		/// With the "DeferResetsInstability" stat, deferring also lowers instability under the
		/// ability-defer floor and shows a floatie, before the base defer runs.
		/// </summary>
		public override bool DeferUnit()
		{
			if (this.statCollection.GetValue<bool>("DeferResetsInstability"))
			{
				this.ApplyInstabilityReduction(StabilityChangeSource.DeferWithAbility);
				Combat.MessageCenter.PublishMessage(new FloatieMessage(this.GUID, this.GUID, "MASTER TACTICIAN", FloatieMessage.MessageNature.Buff));
			}
			return base.DeferUnit();
		}

		/// <summary>
		/// Applies the active morale def's inspired effect and, if allowed, a free stand-up. The
		/// floatie is centered only when the def wants a camera highlight and the mech is friendly
		/// or fully visible to the local player. The turn director is notified, and the team pays
		/// the inspire cost as negative morale.
		/// </summary>
		public void InspireActor(string sourceID, int stackItemID)
		{
			AbstractActor.attackLogger.Log(string.Format("MORALE: {0} is inspired", this.LogDisplayName));
			MoraleConstantsDef activeMoraleDef = Combat.Constants.GetActiveMoraleDef(this.Combat);
			this.CreateEffect(activeMoraleDef.InspiredEffect, null, sourceID, stackItemID, this, false);
			if (activeMoraleDef.FreeStandUpAction)
			{
				this.DoFreeStandUpAction();
			}
			bool isLocalPlayerFriendly = Combat.LocalPlayerTeam.IsFriendly(this.team);
			bool isLocalPlayerCurrentTeam = Combat.LocalPlayerTeam.VisibilityToTarget(this) == VisibilityLevel.LOSFull;
			bool showInCenter = activeMoraleDef.CameraHighlight && (isLocalPlayerFriendly || isLocalPlayerCurrentTeam);
			string message = activeMoraleDef.InspiredEffect.Description.Name;
			Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(new ShowActorInfoSequence(this, message, FloatieMessage.MessageNature.Inspiration, showInCenter)));
			WwiseManager.PostEvent<AudioEventList_ui>(AudioEventList_ui.ui_callout_inspired_buff, WwiseManager.GlobalAudioObject, null, null);
			AudioEventManager.PlayPilotVO(VOEvents.Pilot_Inspired, this, null, null, true);
			Combat.TurnDirector.NotifyInspiredAction();
			// Auto-inspire with a positive cost is logged as an error, but the cost is still paid
			// below.
			if (activeMoraleDef.AutoInspire && activeMoraleDef.InspireCost > 0)
			{
				AbstractActor.attackLogger.LogError("ERROR: morale is set to AutoInspire, but cost is greater than 0... could cause a loop!");
			}
			this.team.ModifyMorale(activeMoraleDef.InspireCost * -1);
		}

		/// <summary>
		/// Matching inspired effects are collected first and cancelled in a second pass, so no
		/// cancellation happens while the effect list is being walked.
		/// </summary>
		public void RemoveInspiration()
		{
			MoraleConstantsDef activeMoraleDef = Combat.Constants.GetActiveMoraleDef(this.Combat);
			List<Effect> allEffectsTargeting = Combat.EffectManager.GetAllEffectsTargeting(this);
			List<Effect> list = new List<Effect>();
			for (int i = 0; i < allEffectsTargeting.Count; i++)
			{
				if (allEffectsTargeting[i].EffectData.Description.Id == activeMoraleDef.InspiredEffect.Description.Id)
				{
					list.Add(allEffectsTargeting[i]);
				}
			}
			for (int j = 0; j < list.Count; j++)
			{
				Combat.EffectManager.CancelEffect(list[j], false);
			}
		}

		/// <summary>
		/// Acts only when prone. It publishes a stand invocation marked as not net-routed.
		/// </summary>
		public void DoFreeStandUpAction()
		{
			if (this.IsProne)
			{
				AbstractActor.attackLogger.Log(string.Format("MORALE: {0} performing free stand-up action", this.LogDisplayName));
				MechStandInvocation mechStandInvocation = new MechStandInvocation(this);
				mechStandInvocation.IsNetRouted = false;
				Combat.MessageCenter.PublishMessage(mechStandInvocation);
			}
		}

		/// <summary>
		/// The pilot joins the same team, and the representation's highlight color is updated. This
		/// needs a game representation.
		/// </summary>
		public override void AddToTeam(Team team)
		{
			base.AddToTeam(team);
			this.pilot.AddToTeam(team);
			this.GameRep.SetHighlightColor(this.Combat, team);
		}

		public override void RemoveFromTeam()
		{
			base.RemoveFromTeam();
			this.pilot.RemoveFromTeam();
		}

		/// <summary>
		/// Zeroes head structure first, so IsDead holds when the base kill runs.
		/// </summary>
		public override void DEBUG_KillActor()
		{
			this.statCollection.ModifyStat<float>("-1", -1, this.GetStringForStructureLocation(ChassisLocations.Head), StatCollection.StatOperation.Set, 0f, -1, true);
			base.DEBUG_KillActor();
		}

		/// <summary>
		/// Debug damage that follows DamageLocation's armor-then-structure order without direct
		/// structure damage or crits. It uses a default hit info for stat changes, handles death
		/// before passing leftover damage on, and always passes through as a front attack.
		/// </summary>
		public void DEBUG_DamageLocation(ArmorLocation aLoc, float totalDamage, AbstractActor attacker, DamageType damageType)
		{
			if (aLoc == ArmorLocation.None || aLoc == ArmorLocation.Invalid)
			{
				return;
			}
			string sourceId = (attacker == null) ? "DEBUG" : attacker.GUID;
			Combat.MessageCenter.PublishMessage(new TakeDamageMessage("DEBUG_DamageLocation", this.GUID, -1f));
			float remainingDamage = totalDamage;
			float currentArmor = this.GetCurrentArmor(aLoc);
			Combat.MessageCenter.PublishMessage(new TakeDamageMessage("DEBUG_DamageLocation", this.GUID, totalDamage, aLoc));
			if (currentArmor > 0f)
			{
				float armorDamage = Mathf.Min(totalDamage, currentArmor);
				if (AbstractActor.damageLogger.IsLogEnabled)
				{
					float armorLeft = currentArmor - armorDamage;
					AbstractActor.damageLogger.Log(string.Format("==== Armor Damage: {0} / {1} || Now: {2}", armorDamage, currentArmor, armorLeft));
				}
				this.ApplyArmorStatDamage(aLoc, armorDamage, default(WeaponHitInfo));
				remainingDamage = totalDamage - armorDamage;
			}
			if (remainingDamage <= 0f)
			{
				return;
			}
			ChassisLocations chassisLocationFromArmorLocation = MechStructureRules.GetChassisLocationFromArmorLocation(aLoc);
			float currentStructure = this.GetCurrentStructure(chassisLocationFromArmorLocation);
			if (currentStructure > 0f)
			{
				float structureDamage = Mathf.Min(remainingDamage, currentStructure);
				if (AbstractActor.damageLogger.IsLogEnabled)
				{
					float structureLeft = currentStructure - structureDamage;
					AbstractActor.damageLogger.Log(string.Format("==== Structure Damage: {0} / {1} || Now: {2}", structureDamage, currentStructure, structureLeft));
				}
				this.ApplyStructureStatDamage(chassisLocationFromArmorLocation, structureDamage, default(WeaponHitInfo));
				remainingDamage -= structureDamage;
				// A synthetic front-facing hit info stands in for a real attack, so the
				// destruction path has an attacker id and direction.
				if (this.IsLocationDestroyed(chassisLocationFromArmorLocation))
				{
					Vector3 vector = Vector3.one;
					if (attacker != null)
					{
						vector = this.CurrentPosition - attacker.CurrentPosition;
						vector.Normalize();
					}
					WeaponHitInfo hitInfo = new WeaponHitInfo(0, 0, 0, 0, sourceId, this.GUID, 1, null, null, null, null, null, null, null, new AttackDirection[]
					{
						AttackDirection.FromFront
					}, null, null, null);
					this.NukeStructureLocation(hitInfo, (int)chassisLocationFromArmorLocation, chassisLocationFromArmorLocation, vector, damageType);
				}
			}
			if (remainingDamage <= 0f)
			{
				return;
			}
			this.HandleDeath(sourceId);
			ArmorLocation passthroughLocation = MechStructureRules.GetPassthroughLocation(aLoc, AttackDirection.FromFront);
			this.DEBUG_DamageLocation(passthroughLocation, remainingDamage, attacker, damageType);
		}

		/// <summary>
		/// Debug crit on a random component whose location bits overlap the target location.
		/// Functional weapons become Misaligned and other functional parts Penalized; Misaligned
		/// becomes Penalized; anything else short of Destroyed is destroyed.
		/// </summary>
		public void DEBUG_CritLocation(ArmorLocation targetLocation)
		{
			ChassisLocations chassisLocationFromArmorLocation = MechStructureRules.GetChassisLocationFromArmorLocation(targetLocation);
			List<MechComponent> list = new List<MechComponent>();
			using (List<MechComponent>.Enumerator enumerator = this.allComponents.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					MechComponent mechComponent = enumerator.Current;
					if ((mechComponent.Location & (int)chassisLocationFromArmorLocation) > 0)
					{
						list.Add(mechComponent);
					}
				}
			}
			if (list.Count < 1)
			{
				if (AbstractActor.attackLogger.IsLogEnabled)
				{
					AbstractActor.attackLogger.Log(string.Format("Debug_CritLocation: no crittable components in {0}", chassisLocationFromArmorLocation.ToString()));
				}
				return;
			}
			int index = UnityEngine.Random.Range(0, list.Count);
			MechComponent critComponent = list[index];
			if (critComponent == null)
			{
				return;
			}
			if (AbstractActor.attackLogger.IsLogEnabled)
			{
				AbstractActor.attackLogger.Log(string.Format("DEBUG: Critical Hit! Found {0}", critComponent.Name));
			}
			Weapon weapon = critComponent as Weapon;
			AmmunitionBox ammunitionBox = critComponent as AmmunitionBox;
			Jumpjet jumpjet = critComponent as Jumpjet;
			HeatSinkDef heatSinkDef = critComponent.componentDef as HeatSinkDef;
			bool isWeapon = weapon != null;
			if (this.GameRep != null)
			{
				WwiseManager.SetSwitch<AudioSwitch_weapon_type>(AudioSwitch_weapon_type.laser_medium, this.GameRep.audioObject);
				WwiseManager.SetSwitch<AudioSwitch_surface_type>(AudioSwitch_surface_type.mech_critical_hit, this.GameRep.audioObject);
				WwiseManager.PostEvent<AudioEventList_impact>(AudioEventList_impact.impact_weapon, this.GameRep.audioObject, null, null);
				WwiseManager.PostEvent<AudioEventList_explosion>(AudioEventList_explosion.explosion_small, this.GameRep.audioObject, null, null);
				if (jumpjet == null && heatSinkDef == null && ammunitionBox == null && critComponent.DamageLevel > ComponentDamageLevel.Functional)
				{
					this.GameRep.PlayComponentCritVFX((int)chassisLocationFromArmorLocation);
				}
				if (ammunitionBox != null && critComponent.DamageLevel > ComponentDamageLevel.Functional)
				{
					this.GameRep.PlayVFX((int)chassisLocationFromArmorLocation, Combat.Constants.VFXNames.componentDestruction_AmmoExplosion, true, Vector3.zero, true, -1f);
				}
			}
			ComponentDamageLevel componentDamageLevel = critComponent.DamageLevel;
			if (componentDamageLevel == ComponentDamageLevel.Functional)
			{
				if (isWeapon)
				{
					componentDamageLevel = ComponentDamageLevel.Misaligned;
				}
				else
				{
					componentDamageLevel = ComponentDamageLevel.Penalized;
				}
				Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(new ShowActorInfoSequence(this, new Text("{0} CRIT", new object[]
				{
					critComponent.UIName
				}), FloatieMessage.MessageNature.CriticalHit, true)));
			}
			else if (componentDamageLevel == ComponentDamageLevel.Misaligned)
			{
				componentDamageLevel = ComponentDamageLevel.Penalized;
				Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(new ShowActorInfoSequence(this, new Text("{0} CRIT", new object[]
				{
					critComponent.UIName
				}), FloatieMessage.MessageNature.CriticalHit, true)));
			}
			else if (componentDamageLevel != ComponentDamageLevel.Destroyed)
			{
				componentDamageLevel = ComponentDamageLevel.Destroyed;
				Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(new ShowActorInfoSequence(this, new Text("{0} DESTROYED", new object[]
				{
					critComponent.UIName
				}), FloatieMessage.MessageNature.ComponentDestroyed, true)));
			}
			// The placeholder hit info carries -1 ids and a front direction, so DamageComponent
			// has a valid direction array.
			WeaponHitInfo hitInfo = new WeaponHitInfo(-1, -1, -1, -1, "", "", -1, null, null, null, null, null, null, null, new AttackDirection[]
			{
				AttackDirection.FromFront
			}, null, null, null);
			critComponent.DamageComponent(hitInfo, componentDamageLevel, true);
			if (AbstractActor.attackLogger.IsLogEnabled)
			{
				AbstractActor.attackLogger.Log(string.Format("Loc:{0} Critical: {1} new damage state: {2}", chassisLocationFromArmorLocation.ToString(), critComponent.Name, componentDamageLevel));
			}
		}

		/// <summary>
		/// Melee and DFA weapons get their new-round update. The heat-sink flag is reset so sinking
		/// can run again this round.
		/// </summary>
		public override List<IStackSequence> OnNewRound(int round)
		{
			this.MeleeWeapon.OnNewRound();
			this.DFAWeapon.OnNewRound();
			this.HasAppliedHeatSinks = false;
			return base.OnNewRound(round);
		}

		/// <summary>
		/// Sticky masks the move path did not apply are applied now, in reverse order, followed by
		/// the mask the mech ends on. Instability then drops under a floor chosen by movement: not
		/// moved or under 1 unit counts as stationary, a jump uses the jumping floor, and a walk
		/// uses the moving floor; a sprint gets no reduction.
		/// </summary>
		protected override void OnMovePhaseComplete(List<DesignMaskDef> remainingMasksToApply)
		{
			if (remainingMasksToApply != null)
			{
				for (int i = remainingMasksToApply.Count - 1; i >= 0; i--)
				{
					AbstractActor.activationLogger.LogWarning(string.Format("STICKY FIX: Applying unadded sticky effect {0} at end of movement", remainingMasksToApply[i].Description.Name));
					this.ApplyDesignMaskStickyEffect(remainingMasksToApply[i], -1);
				}
			}
			this.ApplyDesignMaskStickyEffect(this.occupiedDesignMask, -1);
			if (!this.HasMovedThisRound || this.DistMovedThisRound < 1f)
			{
				this.ApplyInstabilityReduction(StabilityChangeSource.RemainingStationary);
			}
			else if (this.JumpedLastRound)
			{
				this.ApplyInstabilityReduction(StabilityChangeSource.Jumping);
			}
			else if (!this.SprintedLastRound)
			{
				this.ApplyInstabilityReduction(StabilityChangeSource.Moving);
			}
			// EndMoveHeat goes straight into current heat, not the pending pool. The floatie
			// format adds a sign, so 5 shows "+5 HEAT" and -3 shows "-3 HEAT".
			int value = this.statCollection.GetValue<int>("EndMoveHeat");
			if (value != 0)
			{
				this._heat += value;
				if (Mech.heatLogger.IsLogEnabled)
				{
					Mech.heatLogger.Log(string.Format("Mech {0} gains {1} heat from EndMoveHeat", this.DisplayName, value));
				}
				Combat.MessageCenter.PublishMessage(new HeatChangedMessage(this.GUID));
				FloatieMessage.MessageNature nature = (value > 0) ? FloatieMessage.MessageNature.Debuff : FloatieMessage.MessageNature.Buff;
				Combat.MessageCenter.PublishMessage(new FloatieMessage(this.GUID, this.GUID, new Text("{0:+#;-#} HEAT", new object[]
				{
					value
				}), nature));
			}
			base.OnMovePhaseComplete(remainingMasksToApply);
		}

		/// <summary>
		/// A second end-of-activation call in the same round does nothing. Otherwise the pilot
		/// status check follows the base handling.
		/// </summary>
		public override void OnActivationEnd(string sourceID, int stackItemID)
		{
			if (this.HasActivatedThisRound)
			{
				return;
			}
			base.OnActivationEnd(sourceID, stackItemID);
			this.CheckPilotStatusAfterActivation(sourceID, stackItemID);
		}

		/// <summary>
		/// Firing heat waits in the pending pool until AddTempHeat.
		/// </summary>
		public override void AddWeaponHeat(Weapon weapon, int amt)
		{
			if (Mech.heatLogger.IsLogEnabled)
			{
				Mech.heatLogger.Log(string.Format("Mech {0} gains {1} heat from firing {2}", this.LogDisplayName, amt, weapon.Name));
			}
			this._tempHeat += amt;
		}

		/// <summary>
		/// Heat from outside sources, such as heat-damage weapons, also waits in the pending pool.
		/// </summary>
		public override void AddExternalHeat(string reason, int amt)
		{
			if (Mech.heatLogger.IsLogEnabled)
			{
				Mech.heatLogger.Log(string.Format("Mech {0} gains {1} heat. Reason: {2}", this.LogDisplayName, amt, reason));
			}
			this._tempHeat += amt;
		}

		/// <summary>
		/// The global multiplier is applied and then truncated. With a base of 5 and ×1.5, walking
		/// heat is 7.
		/// </summary>
		public int WalkHeat
		{
			get
			{
				return (int)(Combat.Constants.Heat.WalkHeat * Combat.Constants.Heat.GlobalHeatIncreaseMultiplier);
			}
		}

		public void AddWalkHeat()
		{
			if (Mech.heatLogger.IsLogEnabled)
			{
				Mech.heatLogger.Log(string.Format("Mech {0} gains {1} heat from walking", this.LogDisplayName, this.WalkHeat));
			}
			this._tempHeat += this.WalkHeat;
		}

		public int SprintHeat
		{
			get
			{
				return (int)(Combat.Constants.Heat.SprintHeat * Combat.Constants.Heat.GlobalHeatIncreaseMultiplier);
			}
		}

		public void AddSprintHeat()
		{
			if (Mech.heatLogger.IsLogEnabled)
			{
				Mech.heatLogger.Log(string.Format("Mech {0} gains {1} heat from sprinting", this.LogDisplayName, this.SprintHeat));
			}
			this._tempHeat += this.SprintHeat;
		}

		/// <summary>
		/// Each started jump unit costs JumpHeatPerUnit, with JumpHeatMin as the least. With a unit
		/// of 30, 95 units jumped is 3 + 1 = 4 units; at 3 per unit that is 12, above a minimum of
		/// 9. The global multiplier applies last, and the result is truncated.
		/// </summary>
		public int CalcJumpHeat(float distJumped)
		{
			int heatUnits = (int)(distJumped / (float)Combat.Constants.Heat.JumpHeatUnitSize) + 1;
			return (int)((float)Mathf.Max(Combat.Constants.Heat.JumpHeatMin, heatUnits * Combat.Constants.Heat.JumpHeatPerUnit) * Combat.Constants.Heat.GlobalHeatIncreaseMultiplier);
		}

		public void AddJumpHeat(float distJumped)
		{
			int amount = this.CalcJumpHeat(distJumped);
			if (Mech.heatLogger.IsLogEnabled)
			{
				Mech.heatLogger.Log(string.Format("Mech {0} gains {1} heat from jumping", this.LogDisplayName, amount));
			}
			this._tempHeat += amount;
		}

		/// <summary>
		/// Engine damage heat is pending heat, scaled by the global multiplier and truncated.
		/// </summary>
		public void AddEngineDamageHeat()
		{
			int engineHeat = (int)(Combat.Constants.Heat.EngineDamageHeat * Combat.Constants.Heat.GlobalHeatIncreaseMultiplier);
			if (Mech.heatLogger.IsLogEnabled)
			{
				Mech.heatLogger.Log(string.Format("Mech {0} gains {1} heat from engine damage", this.DisplayName, engineHeat));
			}
			this._tempHeat += engineHeat;
		}

		/// <summary>
		/// The occupied mask and the map biome each add their per-turn heat, scaled and truncated,
		/// directly to current heat.
		/// </summary>
		public void AddEnvironmentHeat()
		{
			if (this.occupiedDesignMask != null && this.occupiedDesignMask.heatPerTurn != 0)
			{
				int maskHeat = (int)(this.occupiedDesignMask.heatPerTurn * Combat.Constants.Heat.GlobalHeatIncreaseMultiplier);
				if (Mech.heatLogger.IsLogEnabled)
				{
					Mech.heatLogger.Log(string.Concat(new object[]
					{
						"Mech ",
						this.DisplayName,
						" gains ",
						maskHeat,
						" heat from standing in ",
						this.occupiedDesignMask.Id
					}));
				}
				this._heat += maskHeat;
			}
			if (Combat.MapMetaData.biomeDesignMask != null && Combat.MapMetaData.biomeDesignMask.heatPerTurn != 0)
			{
				int biomeHeat = (int)(Combat.MapMetaData.biomeDesignMask.heatPerTurn * Combat.Constants.Heat.GlobalHeatIncreaseMultiplier);
				if (Mech.heatLogger.IsLogEnabled)
				{
					Mech.heatLogger.Log(string.Concat(new object[]
					{
						"Mech ",
						this.DisplayName,
						" gains ",
						biomeHeat,
						" heat from biome mask ",
						Combat.MapMetaData.biomeDesignMask.Id
					}));
				}
				this._heat += biomeHeat;
			}
		}

		/// <summary>
		/// Adds engine heat when the center torso is NonFunctional or worse, adds environment heat,
		/// and returns a heat sequence that includes the sink step. The caller publishes it.
		/// </summary>
		public MechHeatSequence GenerateEndOfTurnHeat(IStackSequence previousSequence)
		{
			if (this.GetLocationDamageLevel(ChassisLocations.CenterTorso) >= LocationDamageLevel.NonFunctional)
			{
				this.AddEngineDamageHeat();
			}
			this.AddEnvironmentHeat();
			return this.GetHeatSequence(previousSequence.RootSequenceGUID, true, false, this.GUID);
		}

		/// <summary>
		/// Builds the heat sequence and pushes it onto the stack at once.
		/// </summary>
		public void GenerateAndPublishHeatSequence(int rootSequenceGUID, bool performHeatSinkStep, bool useStartupHeatSinks, string instigatorID)
		{
			MechHeatSequence heatSequence = this.GetHeatSequence(rootSequenceGUID, performHeatSinkStep, useStartupHeatSinks, instigatorID);
			Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(heatSequence));
		}

		public MechHeatSequence GetHeatSequence(int rootSequenceGUID, bool performHeatSinkStep, bool applyStartupHeatSinks, string instigatorID)
		{
			return new MechHeatSequence(this, performHeatSinkStep, applyStartupHeatSinks, instigatorID)
			{
				RootSequenceGUID = rootSequenceGUID
			};
		}

		/// <summary>
		/// Folds the pending pool into current heat and empties it. No clamping or heat damage
		/// happens here; ReconcileHeat does that.
		/// </summary>
		public void AddTempHeat()
		{
			this._heat += this.TempHeat;
			this._tempHeat = 0;
		}

		/// <summary>
		/// Structure damage dealt to each location per overheat check, by weight class; an unknown
		/// class uses 1.
		/// </summary>
		public float DamageFromOverheat()
		{
			switch (this.weightClass)
			{
			case WeightClass.LIGHT:
				return Combat.Constants.Heat.CriticalHeatPerLocationLight;
			case WeightClass.MEDIUM:
				return Combat.Constants.Heat.CriticalHeatPerLocationMedium;
			case WeightClass.HEAVY:
				return Combat.Constants.Heat.CriticalHeatPerLocationHeavy;
			case WeightClass.ASSAULT:
				return Combat.Constants.Heat.CriticalHeatPerLocationAssault;
			default:
				return 1f;
			}
		}

		/// <summary>
		/// Checks the seven locations that overheat damages; the head is not among them.
		/// </summary>
		public bool OverheatWillCauseLocationLoss()
		{
			float heatDamage = this.DamageFromOverheat();
			List<ChassisLocations> list = new List<ChassisLocations>
			{
				ChassisLocations.LeftArm,
				ChassisLocations.LeftTorso,
				ChassisLocations.CenterTorso,
				ChassisLocations.RightTorso,
				ChassisLocations.RightArm,
				ChassisLocations.LeftLeg,
				ChassisLocations.RightLeg
			};
			for (int i = 0; i < list.Count; i++)
			{
				ChassisLocations loc = list[i];
				if (this.WillStructureDamageDestroyLocation(loc, heatDamage))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Death follows if the center torso would fall, or if a side torso would fall while the
		/// pilot has at most one health left. With TotalHealth 3 and 2 injuries, that margin is 1.
		/// </summary>
		public bool OverheatWillCauseDeath()
		{
			float heatDamage = this.DamageFromOverheat();
			if (this.WillStructureDamageDestroyLocation(ChassisLocations.CenterTorso, heatDamage))
			{
				return true;
			}
			if (this.pilot.TotalHealth - this.pilot.Injuries <= 1)
			{
				if (this.WillStructureDamageDestroyLocation(ChassisLocations.LeftTorso, heatDamage) || this.WillStructureDamageDestroyLocation(ChassisLocations.RightTorso, heatDamage))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// A location already destroyed reports false. Otherwise the damage must meet or exceed the
		/// remaining structure.
		/// </summary>
		public bool WillStructureDamageDestroyLocation(ChassisLocations loc, float damage)
		{
			if (this.IsLocationDestroyed(loc))
			{
				return false;
			}
			string statName = this.GetStringForStructureLocation(loc);
			return this.statCollection.GetValue<float>(statName) <= damage;
		}

		/// <summary>
		/// Acts only when overheated. Equal structure damage goes to each of the seven non-head
		/// locations, marked as self-inflicted when the heat came from this mech. Death is handled
		/// next, and a surviving mech falls only if a knockdown was already flagged.
		/// </summary>
		private void CheckForHeatDamage(int stackID, string attackerID)
		{
			if (this.IsOverheated)
			{
				Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(new ShowActorInfoSequence(this, new Text("HEAT CRITICAL", new object[0]), FloatieMessage.MessageNature.Debuff, true)));
				float heatDamage = this.DamageFromOverheat();
				if (heatDamage > 0.01f)
				{
					Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(new ShowActorInfoSequence(this, "STRUCTURE DAMAGED", FloatieMessage.MessageNature.Debuff, true)));
					Combat.MessageCenter.PublishMessage(new ReportMechOverheatedMessage(this));
					if (Mech.heatLogger.IsLogEnabled)
					{
						Mech.heatLogger.Log(string.Format("Mech {0} receives {1} point{2} structure damage to each location from excessive heat", this.DisplayName, heatDamage, heatDamage > 1.01f ? "s" : ""));
					}
					// A synthetic front-facing hit carrying the stack id gives the stat changes
					// and any location destruction a context.
					WeaponHitInfo fakeHit = new WeaponHitInfo(stackID, -1, -1, -1, "", "", -1, null, null, null, null, null, null, null, new AttackDirection[]
					{
						AttackDirection.FromFront
					}, null, null, null);
					this.ApplyHeatDamage(ChassisLocations.LeftArm, fakeHit, heatDamage, attackerID == this.GUID);
					this.ApplyHeatDamage(ChassisLocations.LeftTorso, fakeHit, heatDamage, attackerID == this.GUID);
					this.ApplyHeatDamage(ChassisLocations.CenterTorso, fakeHit, heatDamage, attackerID == this.GUID);
					this.ApplyHeatDamage(ChassisLocations.RightTorso, fakeHit, heatDamage, attackerID == this.GUID);
					this.ApplyHeatDamage(ChassisLocations.RightArm, fakeHit, heatDamage, attackerID == this.GUID);
					this.ApplyHeatDamage(ChassisLocations.LeftLeg, fakeHit, heatDamage, attackerID == this.GUID);
					this.ApplyHeatDamage(ChassisLocations.RightLeg, fakeHit, heatDamage, attackerID == this.GUID);
				}
				else
				{
					Mech.heatLogger.Log(string.Format("Mech {0} avoids structure damage from excessive heat", this.DisplayName));
				}
				this.HandleDeath(attackerID);
				if (!this.IsDead)
				{
					this.HandleKnockdown(stackID, attackerID, Vector2.one, null);
				}
			}
		}

		/// <summary>
		/// Destroyed locations are skipped. A location that reaches zero here is destroyed with an
		/// overheat damage type. Hit positions come from the game representation, so this needs
		/// one.
		/// </summary>
		private void ApplyHeatDamage(ChassisLocations location, WeaponHitInfo fakeHit, float damageAmount, bool selfDamage)
		{
			if (!this.IsLocationDestroyed(location))
			{
				this.ApplyStructureStatDamage(location, damageAmount, fakeHit);
				Vector3 hitPosition = this.GameRep.GetHitPosition((int)location);
				FloatieMessage message = new FloatieMessage(this.GUID, this.GUID, string.Format("{0}", (int)Mathf.Max(1f, damageAmount)), Combat.Constants.CombatUIConstants.floatieSizeMedium, FloatieMessage.MessageNature.StructureDamage, hitPosition.x, hitPosition.y, hitPosition.z);
				Combat.MessageCenter.PublishMessage(message);
				if (Mech.heatLogger.IsLogEnabled)
				{
					Mech.heatLogger.Log(string.Format("-- Mech {0} receives {1} points structure damage to {2} from excessive heat", this.DisplayName, damageAmount, location));
				}
				if (this.IsLocationDestroyed(location))
				{
					this.NukeStructureLocation(fakeHit, 0, location, Vector3.one, selfDamage ? DamageType.MechOverheatSelf : DamageType.MechOverheat);
				}
			}
		}

		/// <summary>
		/// Heat that the startup step can remove, as a share of MaxHeat.
		/// </summary>
		public int StartupHeatSinkCapacity
		{
			get
			{
				return (int)(this.MaxHeat * Combat.Constants.Heat.StartupSinkRatio);
			}
		}

		/// <summary>
		/// The heat-sink total is scaled by the occupied mask, the biome mask and the global
		/// constant, skipping mask multipliers that are about 1, then truncated. Capacity 30 with a
		/// 0.5 mask and a global value of 1 gives 15.
		/// </summary>
		public int AdjustedHeatsinkCapacity
		{
			get
			{
				float multiplier = 1f;
				if (this.occupiedDesignMask != null && !Mathf.Approximately(this.occupiedDesignMask.heatSinkMultiplier, 1f))
				{
					multiplier *= this.occupiedDesignMask.heatSinkMultiplier;
				}
				if (Combat.MapMetaData.biomeDesignMask != null && !Mathf.Approximately(Combat.MapMetaData.biomeDesignMask.heatSinkMultiplier, 1f))
				{
					multiplier *= Combat.MapMetaData.biomeDesignMask.heatSinkMultiplier;
				}
				multiplier *= Combat.Constants.Heat.GlobalHeatSinkMultiplier;
				return (int)(this.HeatSinkCapacity * multiplier);
			}
		}

		/// <summary>
		/// Caps heat at MaxHeat × (1 - StartupSinkRatio) rather than subtracting. With 150 and 0.5
		/// the cap is 75: heat 120 drops to 75 and heat 60 stays.
		/// </summary>
		public void ApplyStartupHeatSinks(int stackID)
		{
			int startupHeatCap = (int)(this.MaxHeat * (1f - Combat.Constants.Heat.StartupSinkRatio));
			if (startupHeatCap < this._heat)
			{
				this._heat = startupHeatCap;
			}
			this.HasAppliedHeatSinks = true;
			Mech.heatLogger.Log(string.Format("Mech {0} sinks to startup heat level; result heat = {1}", this.DisplayName, this._heat));
			this.ReconcileHeat(stackID, this.GUID);
		}

		/// <summary>
		/// Subtracts the adjusted capacity. Heat can go negative briefly; ReconcileHeat then clamps
		/// it to 0.
		/// </summary>
		public void ApplyHeatSinks(int stackID)
		{
			int adjustedHeatsinkCapacity = this.AdjustedHeatsinkCapacity;
			if (this.occupiedDesignMask != null && !Mathf.Approximately(this.occupiedDesignMask.heatSinkMultiplier, 1f))
			{
				Mech.heatLogger.Log(string.Format("Mech {0} sinks heat at {1:P0} rate from standing in {2}", this.DisplayName, this.occupiedDesignMask.heatSinkMultiplier, this.occupiedDesignMask.Id));
			}
			if (Combat.MapMetaData.biomeDesignMask != null && !Mathf.Approximately(Combat.MapMetaData.biomeDesignMask.heatSinkMultiplier, 1f))
			{
				Mech.heatLogger.Log(string.Format("Mech {0} sinks heat at {1:P0} rate from biome mask {2}", this.DisplayName, Combat.MapMetaData.biomeDesignMask.heatSinkMultiplier, Combat.MapMetaData.biomeDesignMask.Id));
			}
			this._heat -= adjustedHeatsinkCapacity;
			this.HasAppliedHeatSinks = true;
			Mech.heatLogger.Log(string.Format("Mech {0} sinks {1} points of heat; result heat = {2}", this.DisplayName, adjustedHeatsinkCapacity, this._heat));
			this.ReconcileHeat(stackID, this.GUID);
		}

		/// <summary>
		/// Adds the amount to current heat. Reconciling can be deferred when the caller will
		/// reconcile later.
		/// </summary>
		public void AdjustHeatDirectly(int amount, int stackID, string attackerGUID, bool reconcileHeatImmediately = true)
		{
			this._heat += amount;
			Mech.heatLogger.Log(string.Format("Mech {0} adds {1} points of heat directly; result heat = {2}", this.DisplayName, amount, this._heat));
			if (reconcileHeatImmediately)
			{
				this.ReconcileHeat(stackID, attackerGUID);
			}
		}

		/// <summary>
		/// Scales current heat and truncates. HandleDeath passes 0f, which picks this overload, so
		/// heat is set to zero and reconciled.
		/// </summary>
		public void AdjustHeatDirectly(float multiplier, int stackID, string attackerGUID)
		{
			this._heat = (int)(this._heat * multiplier);
			Mech.heatLogger.Log(string.Format("Mech {0} heat multiplied by {1}; result heat = {2}", this.DisplayName, multiplier, this._heat));
			this.ReconcileHeat(stackID, attackerGUID);
		}

		/// <summary>
		/// Heat damage is checked before clamping, so heat over the overheat level still causes
		/// damage on this pass. Heat is then held between 0 and MaxHeat and announced.
		/// </summary>
		public void ReconcileHeat(int stackID, string attackerGUID)
		{
			this.CheckForHeatDamage(stackID, attackerGUID);
			this.ClampHeatToMinMax();
			Mech.heatLogger.Log(string.Concat(new object[]
			{
				"Mech ",
				this.DisplayName,
				" final heat = ",
				this._heat,
				" out of ",
				this.MaxHeat
			}));
			if (!this.IsShutDown && this.IsOverheated)
			{
				Mech.heatLogger.Log("Mech " + this.DisplayName + " is past heat threshold 2");
			}
			Combat.MessageCenter.PublishMessage(new HeatChangedMessage(this.GUID, this._heat));
		}

		/// <summary>
		/// Internal sinks count as InternalHeatSinkCount × the default capacity. Every heat sink in
		/// miscComponents that is not destroyed adds its own capacity. For example, 10 internal at
		/// 3 plus two sinks at 3 gives 36.
		/// </summary>
		public float GetHeatSinkDissipation()
		{
			float dissipation = 0f;
			dissipation += Combat.Constants.Heat.InternalHeatSinkCount * Combat.Constants.Heat.DefaultHeatSinkDissipationCapacity;
			for (int i = 0; i < this.miscComponents.Count; i++)
			{
				MechComponent mechComponent = this.miscComponents[i];
				if (mechComponent.DamageLevel != ComponentDamageLevel.Destroyed)
				{
					if (mechComponent.componentType == ComponentType.HeatSink)
					{
						HeatSinkDef heatSinkDef = mechComponent.componentDef as HeatSinkDef;
						if (heatSinkDef != null)
						{
							dissipation += heatSinkDef.DissipationCapacity;
						}
						else
						{
							// A HeatSink-type component without a HeatSinkDef adds nothing and is
							// logged.
							Mech.initLogger.LogError(string.Concat(new object[]
							{
								"Heat sink component on ",
								this.DisplayName,
								"has wrong componentDef in inventory slot ",
								i,
								"!"
							}));
						}
					}
				}
			}
			return dissipation;
		}

		public void ClampHeatToMinMax()
		{
			this._heat = Mathf.Clamp(this._heat, 0, this.MaxHeat);
		}

		/// <summary>
		/// Shutdown inherits the heat sequence's instigator and root, so it resolves within the
		/// same stack chain.
		/// </summary>
		public void GenerateOverheatedSequence(MechHeatSequence previousSequence)
		{
			MechShutdownSequence mechShutdownSequence = new MechShutdownSequence(this, previousSequence.InstigatorID);
			mechShutdownSequence.RootSequenceGUID = previousSequence.RootSequenceGUID;
			Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(mechShutdownSequence));
		}

		/// <summary>
		/// Startup is rooted under the given sequence.
		/// </summary>
		public void GenerateStartupSequence(IStackSequence previousSequence)
		{
			MechStartupSequence mechStartupSequence = new MechStartupSequence(this);
			mechStartupSequence.RootSequenceGUID = previousSequence.RootSequenceGUID;
			Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(mechStartupSequence));
		}

		/// <summary>
		/// A fall starts only when a knockdown was flagged and the mech is alive and neither prone
		/// nor already falling.
		/// </summary>
		public override void HandleKnockdown(int previousStackID, string sourceID, Vector2 attackDirection, SequenceFinished fallSequenceCompletedCallback)
		{
			if (this.IsFlaggedForKnockdown && !this.IsDead && !this.IsOrWillBeProne)
			{
				this.GenerateFallSequence(previousStackID, sourceID, attackDirection, fallSequenceCompletedCallback);
			}
		}

		/// <summary>
		/// Clears the flag first, so a second HandleKnockdown cannot queue a duplicate fall. A
		/// positive previous stack id becomes the root; otherwise the fall is its own root.
		/// Movement, melee, guard and entrench state for the round are reset.
		/// </summary>
		public void GenerateFallSequence(int previousStackID, string sourceID, Vector2 attackDirection, SequenceFinished fallSequenceCompletedCallback)
		{
			this.IsFlaggedForKnockdown = false;
			MechFallSequence mechFallSequence = new MechFallSequence(this, sourceID, attackDirection);
			mechFallSequence.CompletedCallback = fallSequenceCompletedCallback;
			if (previousStackID > 0)
			{
				mechFallSequence.RootSequenceGUID = previousStackID;
			}
			else
			{
				mechFallSequence.RootSequenceGUID = mechFallSequence.SequenceGUID;
			}
			Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(mechFallSequence));
			this.DistMovedThisRound = 0f;
			this.JumpedLastRound = false;
			this.SprintedLastRound = false;
			this.MovedLastRound = false;
			this.MeleeAttackedLastRound = false;
			this.RemoveGuarded();
			this.IsEntrenched = false;
		}

		/// <summary>
		/// Passes the weight-class constant as a relative amount. When that amount is negative, the
		/// source selects the floor through GetMinStability. An unknown class changes nothing.
		/// </summary>
		public void ApplyInstabilityReduction(StabilityChangeSource source)
		{
			switch (this.weightClass)
			{
			case WeightClass.LIGHT:
				this.AddRelativeInstability(Combat.Constants.PilotingConstants.InstabilityReductionLight, source, this.GUID);
				return;
			case WeightClass.MEDIUM:
				this.AddRelativeInstability(Combat.Constants.PilotingConstants.InstabilityReductionMedium, source, this.GUID);
				return;
			case WeightClass.HEAVY:
				this.AddRelativeInstability(Combat.Constants.PilotingConstants.InstabilityReductionHeavy, source, this.GUID);
				return;
			case WeightClass.ASSAULT:
				this.AddRelativeInstability(Combat.Constants.PilotingConstants.InstabilityReductionAssault, source, this.GUID);
				return;
			default:
				return;
			}
		}

		/// <summary>
		/// Old records are pruned before the new one is stored with the current total phase count.
		/// Being meleed also removes guarded status and sets the activation flag.
		/// </summary>
		public void OnMeleed(Mech meleeingMech)
		{
			this.expireOldMeleeRevengeRecords();
			MeleeRevengeRecord item = new MeleeRevengeRecord(meleeingMech, Combat.TurnDirector.TotalElapsedPhases);
			this.meleeRevengeRecords.Add(item);
			this.RemoveGuarded();
			this.WasMeleedSinceLastActivation = true;
		}

		/// <summary>
		/// True only for a living attacker with a record still inside the window.
		/// </summary>
		public bool IsMeleeRevengeTarget(Mech otherMech)
		{
			this.expireOldMeleeRevengeRecords();
			for (int i = 0; i < this.meleeRevengeRecords.Count; i++)
			{
				MeleeRevengeRecord meleeRevengeRecord = this.meleeRevengeRecords[i];
				if (meleeRevengeRecord.attacker != null && !meleeRevengeRecord.attacker.IsDead && meleeRevengeRecord.attacker == otherMech)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The window length comes from this mech's behavior tree. With phase 20 and a window of 3,
		/// a record from phase 16 (4 ago) is removed and one from phase 17 is kept.
		/// </summary>
		private void expireOldMeleeRevengeRecords()
		{
			int phaseNow = Combat.TurnDirector.TotalElapsedPhases;
			int meleeWindow = this.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Int_MeleeRevengeWindowPhaseCount).IntVal;
			this.meleeRevengeRecords.RemoveAll((MeleeRevengeRecord x) => phaseNow - x.attackPhase > meleeWindow);
		}

		/// <summary>
		/// A solid hit sets the activation flag. The exposure state is sampled before the hit, so
		/// the "STRUCTURE EXPOSED" floatie and message fire only on the hit that first strips a
		/// facing.
		/// </summary>
		public override void TakeWeaponDamage(WeaponHitInfo hitInfo, int hitLocation, Weapon weapon, float damageAmount, float directStructureDamage, int hitIndex, DamageType damageType)
		{
			if (AbstractActor.attackLogger.IsLogEnabled)
			{
				AbstractActor.attackLogger.Log(string.Format("TakeWeaponDamage SEQ:{0}: WEAP:{1} HITLOC: {2} Base Damage: {3}", new object[]
				{
					hitInfo.attackSequenceId,
					hitInfo.attackWeaponIndex,
					hitLocation,
					damageAmount
				}));
			}
			AttackImpactQuality attackImpactQuality = hitInfo.hitQualities[hitIndex];
			if (attackImpactQuality == AttackImpactQuality.Solid)
			{
				this.ReceivedSolidDamageSinceLastActivation = true;
			}
			if (AbstractActor.attackLogger.IsLogEnabled)
			{
				AbstractActor.attackLogger.Log(string.Format("SEQ:{0}: WEAP:{1} HITLOC: {2} Damage: {3}", new object[]
				{
					hitInfo.attackSequenceId,
					hitInfo.attackWeaponIndex,
					hitLocation,
					damageAmount
				}));
			}
			if (AbstractActor.damageLogger.IsLogEnabled)
			{
				ArmorLocation location = (ArmorLocation)hitLocation;
				AbstractActor.damageLogger.Log(string.Format("WEAPON: {0} (ID {1}) HITLOCATION: {2} // Damage: {3}", new object[]
				{
					weapon.Name,
					hitInfo.attackWeaponIndex,
					location.ToString(),
					damageAmount
				}));
			}
			bool isAnyStructureExposed = this.IsAnyStructureExposed;
			this.DamageLocation(hitLocation, hitInfo, (ArmorLocation)hitLocation, weapon, damageAmount, directStructureDamage, hitIndex, attackImpactQuality, damageType);
			if (!isAnyStructureExposed && this.IsAnyStructureExposed)
			{
				Combat.MessageCenter.PublishMessage(new FloatieMessage(hitInfo.attackerId, this.GUID, "STRUCTURE EXPOSED", FloatieMessage.MessageNature.CriticalHit));
				Combat.MessageCenter.PublishMessage(new OnStructureExposedMessage(hitInfo.attackerId, this.GUID));
			}
		}

		/// <summary>
		/// Finds the weapon and melee type from the attack sequence, then runs the full resolution.
		/// </summary>
		public override void ResolveWeaponDamage(WeaponHitInfo hitInfo)
		{
			AttackDirector.AttackSequence attackSequence = Combat.AttackDirector.GetAttackSequence(hitInfo.attackSequenceId);
			Weapon weapon = attackSequence.GetWeapon(hitInfo.attackGroupIndex, hitInfo.attackWeaponIndex);
			MeleeAttackType meleeAttackType = attackSequence.meleeAttackType;
			this.ResolveWeaponDamage(hitInfo, weapon, meleeAttackType);
		}

		/// <summary>
		/// Per-shot damage is adjusted for the attacker's design mask when the weapon has a parent,
		/// then for this mech's mask and the line of fire. Crits are rolled for each consolidated
		/// hit location that has no armor left, or every location when the weapon deals structure
		/// damage, unless that location is already destroyed.
		/// </summary>
		public override void ResolveWeaponDamage(WeaponHitInfo hitInfo, Weapon weapon, MeleeAttackType meleeAttackType)
		{
			AttackDirector.AttackSequence attackSequence = Combat.AttackDirector.GetAttackSequence(hitInfo.attackSequenceId);
			float damage;
			float structureDamage;
			if (weapon.parent == null)
			{
				damage = weapon.DamagePerShot;
				structureDamage = weapon.StructureDamagePerShot;
			}
			else
			{
				damage = weapon.DamagePerShotAdjusted(weapon.parent.occupiedDesignMask);
				structureDamage = weapon.StructureDamagePerShotAdjusted(weapon.parent.occupiedDesignMask);
			}
			LineOfFireLevel lineOfFireLevel = Combat.FindActorByGUID(hitInfo.attackerId).VisibilityCache.VisibilityToTarget(this).LineOfFireLevel;
			damage = GetAdjustedDamage(damage, weapon.WeaponCategoryValue, this.occupiedDesignMask, lineOfFireLevel, false);
			structureDamage = GetAdjustedDamage(structureDamage, weapon.WeaponCategoryValue, this.occupiedDesignMask, lineOfFireLevel, false);
			Dictionary<int, float> dictionary = hitInfo.ConsolidateCriticalHitInfo(this.GUID, damage);
			foreach (KeyValuePair<int, float> keyValuePair in dictionary)
			{
				if (keyValuePair.Key != (int)ArmorLocation.None && keyValuePair.Key != (int)ArmorLocation.Invalid && (this.ArmorForLocation(keyValuePair.Key) <= 0f || structureDamage > 0f))
				{
					ChassisLocations location = MechStructureRules.GetChassisLocationFromArmorLocation((ArmorLocation)keyValuePair.Key);
					if (!this.IsLocationDestroyed(location))
					{
						this.CheckForCrit(hitInfo, location, weapon);
					}
				}
			}
			// Each shot that hit a real location adds its quality-adjusted heat to the pending
			// pool. The sequence is flagged once if any did.
			if (weapon.HeatDamagePerShot > 0f)
			{
				bool anyShotHit = false;
				for (int i = 0; i < hitInfo.numberOfShots; i++)
				{
					if (hitInfo.DidShotHitTarget(this.GUID, i) && hitInfo.ShotHitLocation(i) != (int)ArmorLocation.None && hitInfo.ShotHitLocation(i) != (int)ArmorLocation.Invalid)
					{
						anyShotHit = true;
						this.AddExternalHeat(string.Format("Heat Damage from {0}", weapon.Description.Name), (int)weapon.HeatDamagePerShotAdjusted(hitInfo.hitQualities[i]));
					}
				}
				if (anyShotHit && attackSequence != null)
				{
					attackSequence.FlagAttackDidHeatDamage(this.GUID);
				}
			}
			// Instability from every shot is consolidated with the glancing, normal and solid
			// multipliers, then scaled by the received-instability stat and the entrench
			// multiplier before being added as a flat amount.
			float damageAmount = hitInfo.ConsolidateInstability(this.GUID, weapon.Instability(), Combat.Constants.ResolutionConstants.GlancingBlowDamageMultiplier, Combat.Constants.ResolutionConstants.NormalBlowDamageMultiplier, Combat.Constants.ResolutionConstants.SolidBlowDamageMultiplier);
			damageAmount *= this.statCollection.GetValue<float>("ReceivedInstabilityMultiplier");
			damageAmount *= this.EntrenchedMultiplier;
			this.AddAbsoluteInstability(damageAmount, StabilityChangeSource.Attack, hitInfo.attackerId);
		}

		/// <summary>
		/// Runs only when a gain since the last check set the flag (or in test mode), and never for
		/// prone, falling or dead mechs. Reaching 100% knocks down only a mech that is already
		/// unsteady; otherwise passing the threshold just makes it unsteady. With a threshold of
		/// 60, reaching 70 makes it unsteady, and a later full bar knocks it down.
		/// </summary>
		public override bool CheckForInstability()
		{
			Mech.knockdownLogger.Log(string.Concat(new object[]
			{
				"CheckForInstability on: ",
				this.DisplayName,
				". stabilitypercentage: ",
				this.StabilityPercentage,
				", isunsteady? ",
				this.IsUnsteady.ToString()
			}));
			if (!Mech.TEST_KNOCKDOWN && !this.NeedsInstabilityCheck)
			{
				return false;
			}
			if (this.IsOrWillBeProne || this.IsDead)
			{
				return false;
			}
			this.NeedsInstabilityCheck = false;
			if ((this.StabilityPercentage >= 1f && this.IsUnsteady) || Mech.TEST_KNOCKDOWN)
			{
				if (Mech.stabilityLogger.IsLogEnabled)
				{
					Mech.stabilityLogger.Log(string.Format("!!!!!!DANGER!!!!!! {0}'s Instability at 100%", this.DisplayName));
				}
				this.FlagForKnockdown();
				return true;
			}
			if (this._stability > this.UnsteadyThreshold && !this.IsUnsteady)
			{
				this.ApplyUnsteady();
			}
			return false;
		}

		/// <summary>
		/// The unsteady animation follows the state when a representation exists.
		/// </summary>
		public override void ApplyUnsteady()
		{
			base.ApplyUnsteady();
			if (this.GameRep != null)
			{
				this.GameRep.SetUnsteadyAnim(true);
			}
		}

		/// <summary>
		/// The unsteady animation is switched off when a representation exists.
		/// </summary>
		public override void ClearUnsteady()
		{
			base.ClearUnsteady();
			if (this.GameRep != null)
			{
				this.GameRep.SetUnsteadyAnim(false);
			}
		}

		/// <summary>
		/// First half of a knockdown: it refuses dead, prone or already falling mechs, shows the
		/// floatie, marks the fall as begun and plays the animation. CompleteKnockdown finishes it.
		/// </summary>
		public void BeginKnockdown(Vector2 attackDirection)
		{
			if (this.IsDead || this.IsProne)
			{
				Mech.knockdownLogger.LogWarning(string.Format("{0} BeginKnockdown failed. IsDead: {1} or IsProne: {2}", this.DisplayName, this.IsDead, this.IsProne));
				return;
			}
			if (this.IsBecomingProne)
			{
				Mech.knockdownLogger.LogWarning(this.DisplayName + " BeginKnockdown failed. A knockdown has already begun");
				return;
			}
			Combat.MessageCenter.PublishMessage(new FloatieMessage("-1", this.GUID, "KNOCKDOWN", FloatieMessage.MessageNature.Fall));
			this._isBecomingProne = true;
			Mech.knockdownLogger.Log(this.DisplayName + " Begin Knockdown!");
			if (this.GameRep != null)
			{
				this.GameRep.PlayKnockdownAnim(attackDirection);
			}
		}

		/// <summary>
		/// Makes the mech prone, clears the falling flag, removes evasive pips and pushes the unit
		/// one phase later. Unless testing, the pilot takes one injury: an incapacitated pilot is
		/// flagged and handled as dead, and zero injuries afterwards is reported as an ignored
		/// injury.
		/// </summary>
		public void CompleteKnockdown(string sourceID, int stackItemUID)
		{
			if (this.IsDead || this.IsProne)
			{
				Mech.knockdownLogger.LogWarning(string.Format("{0} ApplyKnockdown failed. IsDead: {1} or IsProne: {2}", this.DisplayName, this.IsDead, this.IsProne));
				return;
			}
			this.IsProne = true;
			this._isBecomingProne = false;
			this.DumpAllEvasivePips();
			Mech.knockdownLogger.Log(this.DisplayName + " ApplyKnockdown!");
			this.ForceUnitOnePhaseDown(sourceID, stackItemUID, sourceID == this.GUID);
			if (!Mech.TEST_KNOCKDOWN)
			{
				if (Mech.stabilityLogger.IsLogEnabled)
				{
					Mech.stabilityLogger.Log(string.Format("!!!!!!DANGER!!!!!! PILOT INJURED", new object[0]));
				}
				DamageType damageType = sourceID == this.GUID ? DamageType.KnockdownSelf : DamageType.Knockdown;
				AbstractActor attacker = Combat.FindActorByGUID(sourceID);
				this.pilot.InjurePilot(sourceID, stackItemUID, 1, damageType, null, attacker);
				if (this.pilot.IsIncapacitated)
				{
					this.FlagForDeath("Pilot Killed", DeathMethod.PilotKilled, damageType, 1, stackItemUID, sourceID, false);
					Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(new ShowActorInfoSequence(this, new Text("KNOCKDOWN: PILOT INCAPACITATED!", new object[0]), FloatieMessage.MessageNature.PilotInjury, true)));
					this.HandleDeath(sourceID);
					return;
				}
				if (this.pilot.Injuries == 0)
				{
					Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(new ShowActorInfoSequence(this, new Text("KNOCKDOWN: INJURY IGNORED", new object[0]), FloatieMessage.MessageNature.PilotInjury, true)));
					return;
				}
				Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(new ShowActorInfoSequence(this, new Text("KNOCKDOWN: PILOT INJURED", new object[0]), FloatieMessage.MessageNature.PilotInjury, true)));
				if (this.GameRep != null)
				{
					AudioEventManager.SetPilotVOSwitch<AudioSwitch_dialog_dark_light>(AudioSwitch_dialog_dark_light.dark, this);
					AudioEventManager.PlayPilotVO(VOEvents.Pilot_TakeDamage, this, null, null, true);
					if (this.team.LocalPlayerControlsTeam)
					{
						AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "friendly_warrior_injured", null, null);
						return;
					}
					AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "enemy_warrior_injured", null, null);
					return;
				}
			}
			else if (Mech.stabilityLogger.IsLogEnabled)
			{
				Mech.stabilityLogger.Log(string.Format("TEST KNOCKDOWN - NO INJURY", new object[0]));
			}
		}

		/// <summary>
		/// Clears prone, marks the stand-up, refreshes pathing, and lowers instability under the
		/// stood-up floor.
		/// </summary>
		public override void StandFromProne()
		{
			this.IsProne = false;
			this.StoodUpThisRound = true;
			this.ResetPathing(true);
			this.ApplyInstabilityReduction(StabilityChangeSource.StandingUp);
			if (this.GameRep != null)
			{
				this.GameRep.PlayStandAnim();
			}
			if (Mech.stabilityLogger.IsLogEnabled)
			{
				Mech.stabilityLogger.Log(string.Format("V^V^V^V^V {0} Stands Up: Stability Restored to ({1} / {2} Instability)", this.Description.Name, this._stability, this.MaxStability));
			}
		}

		/// <summary>
		/// Moves the unit one phase earlier and braces it. The explicit bracing reduction still
		/// runs when ApplyBraced returns early for a prone or dead mech.
		/// </summary>
		public override void ApplyMoraleDefendEffects(string sourceID, int stackItemID)
		{
			this.ForceUnitOnePhaseUp(sourceID, stackItemID, true);
			this.ApplyBraced();
			this.ApplyInstabilityReduction(StabilityChangeSource.Bracing);
		}

		/// <summary>
		/// After the base resolution, the pilot status check runs and effects are told the attack
		/// finished.
		/// </summary>
		public override void ResolveAttackSequence(string sourceID, int sequenceID, int stackItemID, AttackDirection attackDirection)
		{
			base.ResolveAttackSequence(sourceID, sequenceID, stackItemID, attackDirection);
			this.CheckPilotStatusFromAttack(sourceID, sequenceID, stackItemID);
			Combat.EffectManager.OnAttackComplete(this);
		}

		/// <summary>
		/// After the base ejection, head armor and structure are set to zero and every head
		/// component is destroyed under an "EJECTED" hit context.
		/// </summary>
		public override void EjectPilot(string sourceID, int stackItemID, DeathMethod deathMethod, bool isSilent)
		{
			base.EjectPilot(sourceID, stackItemID, deathMethod, isSilent);
			WeaponHitInfo hitInfo = new WeaponHitInfo(0, 0, 0, 0, "EJECTED", this.GUID, 1, null, null, null, null, null, null, null, new AttackDirection[]
			{
				AttackDirection.FromFront
			}, null, null, null);
			this.statCollection.ModifyStat<float>(sourceID, stackItemID, this.GetStringForArmorLocation(ArmorLocation.Head), StatCollection.StatOperation.Set, 0f, -1, true);
			this.statCollection.ModifyStat<float>(sourceID, stackItemID, this.GetStringForStructureLocation(ChassisLocations.Head), StatCollection.StatOperation.Set, 0f, -1, true);
			foreach (MechComponent mechComponent in this.allComponents)
			{
				if (mechComponent.Location == (int)ChassisLocations.Head)
				{
					mechComponent.DamageComponent(hitInfo, ComponentDamageLevel.Destroyed, false);
					if (AbstractActor.damageLogger.IsLogEnabled)
					{
						AbstractActor.damageLogger.Log(string.Format("====@@@ Component Destroyed: {0}", mechComponent.Name));
					}
				}
			}
			Combat.MessageCenter.PublishMessage(new FloatieMessage(sourceID, this.GUID, "HEAD DESTROYED", FloatieMessage.MessageNature.ComponentDestroyed));
		}

		/// <summary>
		/// The post-activation check is a death check.
		/// </summary>
		private void CheckPilotStatusAfterActivation(string sourceID, int stackItemID)
		{
			this.HandleDeath(sourceID);
		}

		/// <summary>
		/// Runs once, and only for a mech flagged for death. The representation plays the death for
		/// the stored method and location, and heat is multiplied to zero and reconciled.
		/// </summary>
		public override void HandleDeath(string attackerGUID)
		{
			if (!this.IsFlaggedForDeath || this.HasHandledDeath)
			{
				return;
			}
			base.HandleDeath(attackerGUID);
			if (AbstractActor.attackLogger.IsLogEnabled)
			{
				AbstractActor.attackLogger.Log(this.Description.Name + " HAS DIED. EXPLOSIONS GO HERE");
			}
			if (this.GameRep != null)
			{
				this.GameRep.HandleDeath(this.DeathMethod, this._deathLocation);
			}
			this.AdjustHeatDirectly(0f, -1, this.GUID);
		}

		/// <summary>
		/// On load, the representation restores the dead look without replaying death logic.
		/// </summary>
		public void HandleDeathOnLoad()
		{
			if (this.GameRep != null)
			{
				this.GameRep.HandleDeathOnLoad(this.DeathMethod, this._deathLocation);
			}
		}

		/// <summary>
		/// Every component cancels its created effects before the actor's own are cancelled.
		/// </summary>
		public override void CancelCreatedEffects()
		{
			using (List<MechComponent>.Enumerator enumerator = this.allComponents.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					MechComponent mechComponent = enumerator.Current;
					mechComponent.CancelCreatedEffects(false);
				}
			}
			base.CancelCreatedEffects();
		}

		/// <summary>
		/// Every component restarts its passive effects before the actor's own restart.
		/// </summary>
		public override void RestartCreatedEffects()
		{
			using (List<MechComponent>.Enumerator enumerator = this.allComponents.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					MechComponent mechComponent = enumerator.Current;
					mechComponent.RestartPassiveEffects(false);
				}
			}
			base.RestartCreatedEffects();
		}

		/// <summary>
		/// If any candidate node is unsafe, only safe nodes are scored; otherwise all are. Each
		/// node is scored with the eight-way facing toward the target, and the best wins. If every
		/// node is unsafe, none is scored and the first node is returned; an empty list throws from
		/// the indexer.
		/// </summary>
		public Vector3 FindBestPositionToMeleeFrom(AbstractActor targetActor, List<PathNode> meleePathNodes)
		{
			float bestScore = float.MinValue;
			int bestIndex = 0;
			bool anyUnsafe = false;
			for (int i = 0; i < meleePathNodes.Count; i++)
			{
				Vector3 position = meleePathNodes[i].Position;
				if (!DynamicLongRangePathfinder.IsLocationSafe(this.Combat, position))
				{
					anyUnsafe = true;
					break;
				}
			}
			for (int j = 0; j < meleePathNodes.Count; j++)
			{
				PathNode pathNode = meleePathNodes[j];
				Vector3 nodePosition = pathNode.Position;
				if (!anyUnsafe || DynamicLongRangePathfinder.IsLocationSafe(this.Combat, nodePosition))
				{
					int rotationIndex = PathingUtil.FloatAngleTo8Angle(PathingUtil.GetAngle(targetActor.CurrentPosition - nodePosition));
					float score = this.EvaluateMeleePosition(targetActor, nodePosition, rotationIndex, pathNode);
					if (score > bestScore)
					{
						bestIndex = j;
						bestScore = score;
					}
				}
			}
			return meleePathNodes[bestIndex].Position;
		}

		/// <summary>
		/// Melee scoring comes from the behavior tree's influence map at that position and facing.
		/// </summary>
		private float EvaluateMeleePosition(AbstractActor targetActor, Vector3 pos, int rotationIndex, PathNode pathNode)
		{
			return this.BehaviorTree.influenceMapEvaluator.GetEvaluationAtPositionOrientation(pos, rotationIndex, MoveType.Melee, pathNode);
		}

		/// <summary>
		/// Builds a MechDef snapshot of current state. Components are copied with their damage
		/// levels, and each single location gets current armor, rear armor (-1 outside the torsos)
		/// and structure. Every location's damage level is written as Functional.
		/// </summary>
		public MechDef ToMechDef()
		{
			MechDef mechDef = new MechDef(this.MechDef, null, true);
			List<LocationLoadoutDef> locations = new List<LocationLoadoutDef>();
			List<MechComponentRef> inventory = new List<MechComponentRef>();
			foreach (MechComponent mechComponent in this.allComponents)
			{
				MechComponentRef mechComponentRef = new MechComponentRef(mechComponent.mechComponentRef, null);
				mechComponentRef.DamageLevel = mechComponent.DamageLevel;
				inventory.Add(mechComponentRef);
			}
			foreach (ChassisLocations chassisLocations in Enum.GetValues(typeof(ChassisLocations)))
			{
				switch (chassisLocations)
				{
				case ChassisLocations.None:
				case ChassisLocations.All:
					break;
				default:
					switch (chassisLocations)
					{
					case ChassisLocations.Arms:
					case ChassisLocations.Legs:
						break;
					default:
						switch (chassisLocations)
						{
						case ChassisLocations.Torso:
						case ChassisLocations.MainBody:
							continue;
						}
						float currentArmor = 0f;
						float currentRearArmor = -1f;
						float currentStructure = 0f;
						// The chassis location value is cast to an ArmorLocation to look up the
						// front armor stat name.
						string stringForArmorLocation = this.GetStringForArmorLocation((ArmorLocation)chassisLocations);
						if (!string.IsNullOrEmpty(stringForArmorLocation))
						{
							currentArmor = this.statCollection.GetValue<float>(stringForArmorLocation);
						}
						else
						{
							Mech.initLogger.LogError("Cannot find\tarmor for: " + chassisLocations);
						}
						string stringForStructureLocation = this.GetStringForStructureLocation(chassisLocations);
						if (!string.IsNullOrEmpty(stringForStructureLocation))
						{
							currentStructure = this.statCollection.GetValue<float>(stringForStructureLocation);
						}
						else
						{
							Mech.initLogger.LogError("Cannot find\tstructure for: " + chassisLocations);
						}
						if (chassisLocations == ChassisLocations.LeftTorso)
						{
							currentRearArmor = this.LeftTorsoRearArmor;
						}
						else if (chassisLocations == ChassisLocations.RightTorso)
						{
							currentRearArmor = this.RightTorsoRearArmor;
						}
						else if (chassisLocations == ChassisLocations.CenterTorso)
						{
							currentRearArmor = this.CenterTorsoRearArmor;
						}
						LocationLoadoutDef locationLoadoutDef = this.MechDef.GetLocationLoadoutDef(chassisLocations);
						LocationLoadoutDef item = new LocationLoadoutDef(chassisLocations, currentArmor, currentRearArmor, currentStructure, (float)locationLoadoutDef.AssignedArmor, locationLoadoutDef.AssignedRearArmor, LocationDamageLevel.Functional);
						locations.Add(item);
						break;
					}
					break;
				}
			}
			mechDef.SetInventory(inventory.ToArray());
			mechDef.SetLocations(locations.ToArray());
			return mechDef;
		}

		public override float MaxSpeed
		{
			get
			{
				return this.MechDef.Chassis.TopSpeed;
			}
		}

		public override TagSet GetStaticUnitTags()
		{
			return this.MechDef.MechTags;
		}

		/// <summary>
		/// Test switch: CheckForInstability then knocks down on any pending check, and
		/// CompleteKnockdown skips pilot injury.
		/// </summary>
		public new static bool TEST_KNOCKDOWN = false;

		/// <summary>
		/// Set once SecondaryInit has run.
		/// </summary>
		public bool hasLoadState;

		/// <summary>
		/// Captured in Dehydrate from the animator's "MeleeEngaged" value and saved with the game.
		/// </summary>
		[SerializableMember(SerializationTarget.SaveGame)]
		public bool inMeleeIdle;

		/// <summary>
		/// Second-stage setup needing the representation: surface refresh, team join (which also
		/// sets highlight color), and load animation.
		/// </summary>
		public override void SecondaryInit()
		{
			this.GameRep.RefreshSurfaceType(true);
			this.AddToTeam(this.team);
			this.hasLoadState = true;
			this.GameRep.SetLoadAnimation();
		}

		/// <summary>
		/// Pathing objects and melee revenge records are rebuilt fresh, not restored, and the
		/// MechDef is reattached to the data manager.
		/// </summary>
		public override void InitFromSave(DataManager dataManager)
		{
			base.InitFromSave(dataManager);
			this.Pathing = new Pathing(this);
			this.JumpPathing = new JumpPathing(this);
			this.meleeRevengeRecords = new List<MeleeRevengeRecord>();
			this.MechDef.InitFromSave(dataManager);
		}

		/// <summary>
		/// Each restored misc component is also appended to allComponents, so crit, heat and slot
		/// lookups see it. Melee and DFA weapons and the pilot are hydrated only when present.
		/// </summary>
		public override void Hydrate(SerializableReferenceContainer references, CombatGameState loadedState)
		{
			base.Hydrate(references, loadedState);
			this.miscComponents = references.GetItemList<MechComponent>(this, "MiscComps");
			foreach (MechComponent mechComponent in this.miscComponents)
			{
				mechComponent.Hydrate(references);
				this.allComponents.Add(mechComponent);
			}
			this.MeleeWeapon = references.GetItem<Weapon>(this, "MeleeWeapon");
			if (this.MeleeWeapon != null)
			{
				this.MeleeWeapon.Hydrate(references);
			}
			this.DFAWeapon = references.GetItem<Weapon>(this, "DFAWeapon");
			if (this.DFAWeapon != null)
			{
				this.DFAWeapon.Hydrate(references);
			}
			this.MechDef = references.GetItem<MechDef>(this, "MechDef");
			this.pilot = references.GetItem<Pilot>(this, "Pilot");
			if (this.pilot != null)
			{
				this.pilot.Hydrate(loadedState, references);
			}
		}

		/// <summary>
		/// References are stored under the same keys Hydrate reads. The melee-idle flag is read
		/// from the animator, so a game representation must exist when saving.
		/// </summary>
		public override void Dehydrate(SerializableReferenceContainer references)
		{
			base.Dehydrate(references);
			references.AddItemList<MechComponent>(this, "MiscComps", this.miscComponents);
			references.AddItem<Weapon>(this, "MeleeWeapon", this.MeleeWeapon);
			references.AddItem<Weapon>(this, "DFAWeapon", this.DFAWeapon);
			references.AddItem<MechDef>(this, "MechDef", this.MechDef);
			this.inMeleeIdle = (this.GameRep.thisAnimator.GetFloat("MeleeEngaged") >= 0.5f);
			if (this.pilot != null)
			{
				this.pilot.Dehydrate(references);
			}
			references.AddItem<Pilot>(this, "Pilot", this.pilot);
		}
	}
}
