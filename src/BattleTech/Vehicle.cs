/*
 * Models a combat vehicle as an actor whose armor, structure, speed and damage state live in the
 * statCollection, under per-location stat names built by the GetStringFor helpers. The constructor
 * stores the def and pilot. Init then builds the weapon, ammo and misc components and calls
 * InitStats, which seeds the stats and starting totals on a fresh start; a load from save restores
 * state through Hydrate and InitFromSave instead. Hits flow from TakeWeaponDamage into
 * DamageLocation, which drains a location's armor and then its structure, updates the location's
 * damage level and flags death when structure reaches zero. Movement callbacks record the distance
 * moved, which later feeds the evasive pip calculation, and InitGameRep attaches pooled prefabs
 * for the body and each weapon.
 */
using System;
using System.Collections.Generic;
using BattleTech.Data;
using UnityEngine;
using BattleTech.Rendering;
using Localize;
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA.Logging;

namespace BattleTech
{
	[Serializable]
	[SerializableContract( "Vehicle" )]
	public class Vehicle : AbstractActor
	{
		/// <summary>
		/// Casts the shared _gameRep with as, so this is null when no representation has been built
		/// or it is not a VehicleRepresentation; several methods below null-check it for that
		/// reason.
		/// </summary>
		public VehicleRepresentation GameRep { get { return _gameRep as VehicleRepresentation; } }

		public override PilotableActorDef PilotableActorDef { get { return VehicleDef; } }
		public VehicleDef VehicleDef { get; protected set; }

		public override UnitType UnitType { get { return UnitType.Vehicle; } }

		/// <summary>
		/// Pathing, movement and hardpoint data all come from the chassis, so VehicleDef and its
		/// Chassis must be set before any of these overrides is read.
		/// </summary>
		public override PathingCapabilitiesDef PathingCaps { get { return VehicleDef.Chassis.PathingCapDef; } }

		public override MovementCapabilitiesDef MovementCaps { get { return VehicleDef.Chassis.MovementCapDef; } }

		public override HardpointDataDef HardpointData { get { return VehicleDef.Chassis.HardpointDataDef; } }

		#region Unit identity
		public override string UnitName { get { return VehicleDef.Chassis.Description.Name; } }

		/// <summary>
		/// Vehicles have no variant name, so an empty string is returned here rather than a chassis
		/// field.
		/// </summary>
		public override string VariantName { get { return ""; } }

		public override string Nickname { get { return VehicleDef.Description.Name; } }
		#endregion
 
		private float MoveMultiplier
		{
			get
			{
				float moveMultiplier = 0;
				return 1.0f - moveMultiplier;
			}
		}

		public float tonnage { get { return VehicleDef.Chassis.Tonnage; } }
		public WeightClass weightClass { get { return VehicleDef.Chassis.weightClass; } }
		public VehicleMovementType movementType {get{return VehicleDef.Chassis.movementType;}}

		#region CombatActor
		/// <summary>
		/// Walk, backward and melee-engage distances all use CruiseSpeed, and sprint uses
		/// FlankSpeed. Both are stats seeded in InitStats from the movement caps, so effects that
		/// modify those stats change these ranges too.
		/// </summary>
		public override float MaxWalkDistance { get { return this.CruiseSpeed * this.MoveMultiplier; } }
		public override float MaxSprintDistance { get { return this.FlankSpeed * this.MoveMultiplier; } }
		public override bool CanSprint { get { return true; } }
		public override float MaxBackwardDistance { get { return this.CruiseSpeed * this.MoveMultiplier; } }
		public override float MaxMeleeEngageRangeDistance { get { return (this.CruiseSpeed) * this.MoveMultiplier; } }
        public override float SensorSignatureFromDef { get { return VehicleDef.Chassis.Signature; } }
		public override float Radius { get { return VehicleDef.Chassis.Radius; } }

        #endregion CombatActor

		public Pilot pilot { get; protected set; }

		#region Pilot accessors
		/// <summary>
		/// Each skill falls back to a vehicle default constant when no pilot is attached, so these
		/// getters stay usable on a vehicle built without a pilot object.
		/// </summary>
		public override int SkillGunnery { get { return pilot == null ? Combat.Constants.Skills.VehicleDefaultGunnery : pilot.Gunnery; } }
		public override int SkillGuts { get { return pilot == null ? Combat.Constants.Skills.VehicleDefaultGuts : pilot.Guts; } }
		public override int SkillPiloting { get { return pilot == null ? Combat.Constants.Skills.VehicleDefaultPiloting : pilot.Piloting; } }
		public override int SkillTactics { get { return pilot == null ? Combat.Constants.Skills.VehicleDefaultTactics : pilot.Tactics; } }
		/// <summary>
		/// Returns null instead of throwing when the def or chassis is missing, so callers such as
		/// the debug logging must expect a null Description.
		/// </summary>
		public override DescriptionDef Description { get { if ((VehicleDef == null) || (VehicleDef.Chassis == null)) { return null; } return VehicleDef.Chassis.Description; } }
		#endregion

		public float CruiseSpeed { get { return statCollection.GetValue<float>("CruiseSpeed"); } }

		public float FlankSpeed { get { return statCollection.GetValue<float>("FlankSpeed"); } }

		/// <summary>
		/// Vehicles cannot jump, so jump distance is fixed at zero.
		/// </summary>
		public float JumpDistance { get { return 0f; } }

		public float TurnRadius { get { return statCollection.GetValue<float>("TurnRadius"); } }

		#region Designer's Mask & Visibility
		/// <summary>
		/// Evasion for vehicles needs both the global VehiclesGetEvasive switch and the base
		/// actor's own evasive state; turning the switch off removes evasion from every vehicle.
		/// </summary>
		public override bool IsEvasive { get { return Combat.Constants.ResolutionConstants.VehiclesGetEvasive && base.IsEvasive; } }

		/// <summary>
		/// Recomputes pips from the movement recorded this round (DistMovedThisRound is set in
		/// OnAnyMovementComplete), sets both current and total to the same value, and announces the
		/// change so UI and listeners pick it up.
		/// </summary>
		protected override void RecalcEvasivePips()
		{
			int newPips = GetEvasivePipsResult(this.DistMovedThisRound, this.JumpedLastRound, this.SprintedLastRound, this.MeleeAttackedLastRound);

			this.EvasivePipsCurrent = newPips;
			this.EvasivePipsTotal = newPips;

			this.Combat.MessageCenter.PublishMessage(new EvasiveChangedMessage(this.GUID, this.EvasivePipsCurrent));
		}

		/// <summary>
		/// Looks up a speed bracket for the distance moved; an index of -1 means no bracket applies
		/// and gives zero pips. A jump adds one pip, the result is capped at the MaxEvasivePips
		/// stat, and then it is scaled by the vehicle multiplier and truncated by the int cast. For
		/// example, a bracket worth 3 pips with a cap of 4 and a multiplier of 0.5 gives 1.5, which
		/// truncates to 1. The sprint and melee arguments do not change the result here.
		/// </summary>
		public override int GetEvasivePipsResult(float distMoved, bool isJump, bool isSprint, bool isMelee)
		{
			int index = Combat.ToHit.GetTargetSpeedIndex(distMoved);
			int calcPips = index > -1 ? Combat.Constants.ToHit.EvasivePipsMovingTarget[index] : 0;

			if(isJump)
			{
				calcPips += 1;
			}

			calcPips = Mathf.Min(calcPips, statCollection.GetValue<int>("MaxEvasivePips"));

			// The cap is applied before the multiplier, so the result can fall below
			// MaxEvasivePips but never rise above it unless the multiplier is greater than 1.
			calcPips = (int) (calcPips * Combat.Constants.ResolutionConstants.VehicleEvasiveResultMultiplier);

			return calcPips;
		}

		/// <summary>
		/// When VehiclesGetGuarded is off, the inherited guard level is clamped to at most 1, so a
		/// base level of 2 reports as 1 and a level of 0 stays 0.
		/// </summary>
		public override int GuardLevel
		{
			get
			{
				if ( Combat.Constants.ResolutionConstants.VehiclesGetGuarded )
				{
					return base.GuardLevel;
				}

				return Mathf.Min( 1, base.GuardLevel );
			}
		}

		public override bool HasBulwarkAbility
		{
			get { return false; }
		}
		#endregion // designer's Mask

		#region Armor & Structure
		// NOTE: this hardcoded breakakge is necessary because in this version of the code we don't know of a way to go from location string id -> VehicleChassisLocations
		public float TurretArmor
		{
			// Each of the properties below reads one location's stat by its generated name; turret
			// stats exist only when the chassis has a turret, because InitStats adds them only in
			// that case.
			get { return statCollection.GetValue<float>(GetStringForArmorLocation(VehicleChassisLocations.Turret)); }
		}
		public float TurretStructure
		{
			get { return statCollection.GetValue<float>(GetStringForStructureLocation(VehicleChassisLocations.Turret)); }
		}
		public LocationDamageLevel TurretDamageLevel
		{
			get { return statCollection.GetValue<LocationDamageLevel>(GetStringForStructureDamageLevel(VehicleChassisLocations.Turret)); }
		}

		public float FrontArmor
		{
			get { return statCollection.GetValue<float>(GetStringForArmorLocation(VehicleChassisLocations.Front)); }
		}
		public float FrontStructure
		{
			get { return statCollection.GetValue<float>(GetStringForStructureLocation(VehicleChassisLocations.Front)); }
		}
		public LocationDamageLevel FrontDamageLevel
		{
			get { return statCollection.GetValue<LocationDamageLevel>(GetStringForStructureDamageLevel(VehicleChassisLocations.Front)); }
		}

		public float RearArmor
		{
			get { return statCollection.GetValue<float>(GetStringForArmorLocation(VehicleChassisLocations.Rear)); }
		}
		public float RearStructure
		{
			get { return statCollection.GetValue<float>(GetStringForStructureLocation(VehicleChassisLocations.Rear)); }
		}
		public LocationDamageLevel RearDamageLevel
		{
			get { return statCollection.GetValue<LocationDamageLevel>(GetStringForStructureDamageLevel(VehicleChassisLocations.Rear)); }
		}

		public float LeftSideArmor
		{
			get { return statCollection.GetValue<float>(GetStringForArmorLocation(VehicleChassisLocations.Left)); }
		}
		public float LeftSideStructure
		{
			get { return statCollection.GetValue<float>(GetStringForStructureLocation(VehicleChassisLocations.Left)); }
		}
		public LocationDamageLevel LeftSideDamageLevel
		{
			get { return statCollection.GetValue<LocationDamageLevel>(GetStringForStructureDamageLevel(VehicleChassisLocations.Left)); }
		}

		public float RightSideArmor
		{
			get { return statCollection.GetValue<float>(GetStringForArmorLocation(VehicleChassisLocations.Right)); }
		}
		public float RightSideStructure
		{
			get { return statCollection.GetValue<float>(GetStringForStructureLocation(VehicleChassisLocations.Right)); }
		}
		public LocationDamageLevel RightSideDamageLevel
		{
			get { return statCollection.GetValue<LocationDamageLevel>(GetStringForStructureDamageLevel(VehicleChassisLocations.Right)); }
		}

		private HostilityMatrix HostilityMatrix { get { return Combat.HostilityMatrix; } }

		/// <summary>
		/// Reads the level straight from the component; the vehicle adds no extra logic here.
		/// </summary>
		public ComponentDamageLevel GetComponentDamageLevel(MechComponent mechComponent)
		{
			return mechComponent.DamageLevel;
		}

		/// <summary>
		/// Maps a location to an upper-case label; any other value, such as None, returns null.
		/// </summary>
		public static string GetLongChassisLocation(VehicleChassisLocations location)
		{
			switch (location)
			{
				case VehicleChassisLocations.Turret:
					return "TURRET";
				case VehicleChassisLocations.Front:
					return "FRONT";
				case VehicleChassisLocations.Rear:
					return "REAR";
				case VehicleChassisLocations.Left:
					return "LEFT";
				case VehicleChassisLocations.Right:
					return "RIGHT";
			}

			return null;
		}

		/// <summary>
		/// These three builders produce the stat names used both to create stats in InitStats and
		/// to read or modify them everywhere else, so a name changed here must stay consistent
		/// across all of those uses. Unlisted locations return null.
		/// </summary>
		public string GetStringForArmorLocation(VehicleChassisLocations location)
		{
			switch (location)
			{
				case VehicleChassisLocations.Turret:
					return "Turret.Armor";
				case VehicleChassisLocations.Front:
					return "Front.Armor";
				case VehicleChassisLocations.Rear:
					return "Rear.Armor";
				case VehicleChassisLocations.Left:
					return "LeftSide.Armor";
				case VehicleChassisLocations.Right:
					return "RightSide.Armor";
			}

			return null;
		}

		public string GetStringForStructureLocation(VehicleChassisLocations location)
		{
			switch (location)
			{
				case VehicleChassisLocations.Turret:
					return "Turret.Structure";
				case VehicleChassisLocations.Front:
					return "Front.Structure";
				case VehicleChassisLocations.Rear:
					return "Rear.Structure";
				case VehicleChassisLocations.Left:
					return "LeftSide.Structure";
				case VehicleChassisLocations.Right:
					return "RightSide.Structure";
			}

			return null;
		}

		public string GetStringForStructureDamageLevel(VehicleChassisLocations location)
		{
			switch (location)
			{
				case VehicleChassisLocations.Turret:
					return "Turret.DamageLevel";
				case VehicleChassisLocations.Front:
					return "Front.DamageLevel";
				case VehicleChassisLocations.Rear:
					return "Rear.DamageLevel";
				case VehicleChassisLocations.Left:
					return "LeftSide.DamageLevel";
				case VehicleChassisLocations.Right:
					return "RightSide.DamageLevel";
			}

			return null;
		}


		/// <summary>
		/// The base class addresses locations by int; these overrides cast the int straight to
		/// VehicleChassisLocations, so callers must pass vehicle location values.
		/// </summary>
		public override float ArmorForLocation(int loc)
		{
			return GetCurrentArmor((VehicleChassisLocations)loc);
		}

		public override float MaxArmorForLocation(int loc)
		{
			return GetMaxArmor((VehicleChassisLocations)loc);
		}

		public override float StructureForLocation(int loc)
		{
			return GetCurrentStructure((VehicleChassisLocations)loc);
		}

		public override float MaxStructureForLocation(int loc)
		{
			return GetMaxStructure((VehicleChassisLocations)loc);
		}

		public float GetCurrentArmor(VehicleChassisLocations location)
		{
			return statCollection.GetValue<float>(GetStringForArmorLocation(location));
		}

		/// <summary>
		/// Uses the statistic's default value rather than its current one, which is the amount the
		/// stat was created with in InitStats. A location with no stat, such as the turret on a
		/// turretless chassis, reports 0.
		/// </summary>
		public float GetMaxArmor(VehicleChassisLocations location)
		{
			string maxArmorForLocationStatName = GetStringForArmorLocation(location);
			Statistic maxArmorStat = statCollection.GetStatistic(maxArmorForLocationStatName);

			if (maxArmorStat == null)
			{
				return 0.0f;
			}

			return maxArmorStat.DefaultValue<float>();
		}

		public float GetCurrentStructure(VehicleChassisLocations location)
		{
			return this.StatCollection.GetValue<float>(GetStringForStructureLocation(location));
		}

		/// <summary>
		/// Reads the def's InternalStructure for the location, not a stat, so effects that change
		/// the structure stat do not change this maximum.
		/// </summary>
		public float GetMaxStructure(VehicleChassisLocations location)
		{
			return this.VehicleDef.GetChassisLocationDef(location).InternalStructure;
		}

		public LocationDamageLevel GetLocationDamageLevel(VehicleChassisLocations location)
		{
			return this.StatCollection.GetValue<LocationDamageLevel>(GetStringForStructureDamageLevel(location));
		}

		public override UnitRole StaticUnitRole { get { return UnitRole.Vehicle; } }

		/// <summary>
		/// Converts the structure lost into a fraction of the maximum and picks a level: at least
		/// 1.0 is Destroyed, at least 0.71 NonFunctional, at least 0.41 Penalized, otherwise
		/// Functional. For example, 30 remaining of 100 gives 0.70, which is Penalized. The stat is
		/// written only when the level changes, and the previous level is returned so the caller
		/// can compare it with the new one.
		/// </summary>
		public LocationDamageLevel UpdateLocationDamageLevel(VehicleChassisLocations location, string sourceID, int stackItemUID)
		{
			LocationDamageLevel previousLevel = this.GetLocationDamageLevel(location);
			float damagePercent = 1.0f - this.GetCurrentStructure(location) / this.GetMaxStructure(location);
			LocationDamageLevel newLevel;

			if (damagePercent >= 1.0f)
			{
				newLevel = LocationDamageLevel.Destroyed;
			}
			else if (damagePercent >= 0.71f)
			{
				newLevel = LocationDamageLevel.NonFunctional;
			}
			else if (damagePercent >= 0.41f)
			{
				newLevel = LocationDamageLevel.Penalized;
			}
			else
			{
				newLevel = LocationDamageLevel.Functional;
			}

			if (newLevel != previousLevel)
			{
				this.StatCollection.ModifyStat<LocationDamageLevel>(sourceID, stackItemUID, GetStringForStructureDamageLevel(location), StatCollection.StatOperation.Set, newLevel, -1, true);
			}

			return previousLevel;
		}

		/// <summary>
		/// A location counts as destroyed once its structure stat is zero or below, regardless of
		/// its stored damage level.
		/// </summary>
		public bool IsLocationDestroyed(VehicleChassisLocations location)
		{
			return this.GetCurrentStructure(location) <= 0;
		}
		#endregion

		/// <summary>
		/// Holds every inventory component that is neither a weapon nor an ammo box; it is filled
		/// in Init and saved and restored under the "MiscComponents" key.
		/// </summary>
		public List<MechComponent> miscComponents = new List<MechComponent>();

		#region Init
		// This constructor is used with data loaded into the vehicle by the encounter pre-processor
		public Vehicle(VehicleDef vehicleDef, PilotDef pilotDef, ZENVORIA.Collections.TagSet additionalTags,
			string UID, CombatGameState combat, string spawnerId, HeraldryDef customHeraldryDef)
		{
			// The pilot is built from the supplied def here, so the skill getters and IsDead can
			// reach it from construction onward.
			this.VehicleDef = vehicleDef;
			this.pilot = new Pilot(pilotDef, "", false);
			this.CustomHeraldryDef = customHeraldryDef;

			// InitAbstractActor runs before the encounter tags are added and before Pathing is
			// created, so those steps come after the actor's identity and combat state are in
			// place.
			this.InitAbstractActor(UID, spawnerId, combat);

			if (additionalTags != null)
			{
				this.encounterTags.AddRange(additionalTags);
			}

			this.Pathing = new Pathing(this);
		}

		/// <summary>
		/// Has two paths. On a load from save it re-runs actor setup, restores the pilot and reruns
		/// InitStats, whose save branch skips stat creation. On a fresh start it builds the
		/// components, then calls InitStats and enables the weapons.
		/// </summary>
		public override void Init(Vector3 position, float facing, bool checkEncounterCells)
		{
			base.Init(position, facing, checkEncounterCells);

			// Component UIDs are the inventory order as strings ("0", "1", and so on), so
			// reordering the inventory changes which UID each component gets.
			int componentUID = 0;
			this.isPilotable = true;
			if (this.Combat.IsLoadingFromSave)
			{
				this.InitAbstractActor(this.uid, spawnerGUID, this.Combat);
				this.pilot.CombatInitFromSave();
				this.InitStats();
				this.ResetPathing(false);
			}
			else
			{
				foreach (VehicleComponentRef componentRef in this.VehicleDef.Inventory)
				{
					string componentUIDOutput = componentUID.ToString();

					// Every component goes into allComponents as well as its typed list; InitStats
					// and the effect methods walk allComponents, so a component left out of it
					// would never be initialised.
					if (componentRef.ComponentDefType == ComponentType.Weapon)
					{
						Weapon weapon = new Weapon(this, this.Combat, componentRef, componentUIDOutput);
						this.Weapons.Add(weapon);
						this.allComponents.Add(weapon);
					}
					else if (componentRef.ComponentDefType == ComponentType.AmmunitionBox)
					{
						AmmunitionBox ammunitionBox = new AmmunitionBox(this, componentRef, componentUIDOutput);
						this.ammoBoxes.Add(ammunitionBox);
						this.allComponents.Add(ammunitionBox);
					}
					else
					{
						MechComponent component = new MechComponent(this, this.Combat, componentRef, componentUIDOutput);
						this.miscComponents.Add(component);
						this.allComponents.Add(component);
					}

					componentUID++;
				}

				// A separate weapon built from the def's imaginaryLaserWeaponRef, with an ID
				// derived from the actor uid. It is not added to Weapons or allComponents, so it
				// is enabled and reset here and initialised on its own in InitStats.
				ImaginaryLaserWeapon = new Weapon(this, this.Combat, this.VehicleDef.imaginaryLaserWeaponRef, uid + "_ImaginaryLaser");
				ImaginaryLaserWeapon.EnableWeapon();
				ImaginaryLaserWeapon.ResetWeapon();

				// InitStats must run after the component lists are filled, because it initialises
				// every entry in allComponents and assigns ammo to weapons.
				this.InitStats();
				this.ResetPathing(false);

				// Weapons are enabled only after their stats exist, which is why this loop comes
				// after InitStats.
				for (int i = 0; i < this.Weapons.Count; i++)
				{
					this.Weapons[i].EnableWeapon();
				}
			}
		}

		/// <summary>
		/// Global multipliers applied to a vehicle's def armor and structure when the location
		/// stats are created.
		/// </summary>
		public float ArmorMultiplier { get { return Combat.Constants.CombatValueMultipliers.ArmorMultiplierVehicle; } }
		public float StructureMultiplier { get { return Combat.Constants.CombatValueMultipliers.StructureMultiplierVehicle; } }

		/// <summary>
		/// The pilot is initialised first. On a fresh start the initiative is set from the weight
		/// class and the stats are created. On a load from save only auras are refreshed, since the
		/// stats come back with the saved state. Both paths then rebuild the LOS positions and the
		/// abilities.
		/// </summary>
		protected override void InitStats()
		{
			base.InitStats();
			this.pilot.Init(this.Combat, this);

			if (!this.Combat.IsLoadingFromSave)
			{
				// A weight class outside these four cases leaves Initiative at whatever value it
				// already had before BaseInitiative is recorded.
				switch (this.VehicleDef.Chassis.weightClass)
				{
					case WeightClass.LIGHT:
						this.Initiative = this.Combat.Constants.Phase.PhaseLightVehicle;
						break;
					case WeightClass.MEDIUM:
						this.Initiative = this.Combat.Constants.Phase.PhaseMediumVehicle;
						break;
					case WeightClass.HEAVY:
						this.Initiative = this.Combat.Constants.Phase.PhaseHeavyVehicle;
						break;
					case WeightClass.ASSAULT:
						this.Initiative = this.Combat.Constants.Phase.PhaseAssaultVehicle;
						break;
				}

				statCollection.AddStatistic<int>("BaseInitiative", this.Initiative);
				statCollection.AddStatistic<int>("TurnRadius", this.VehicleDef.Chassis.TurnRadius);
				this.StatCollection.AddStatistic<float>("SpotterDistanceMultiplier", this.VehicleDef.Chassis.SpotterDistanceMultiplier);
				this.StatCollection.AddStatistic<float>("SpotterDistanceAbsolute", 0.0f);
				this.StatCollection.AddStatistic<float>("SpottingVisibilityMultiplier", this.VehicleDef.Chassis.VisibilityMultiplier);
				this.StatCollection.AddStatistic<float>("SpottingVisibilityAbsolute", 0.0f);
				this.StatCollection.AddStatistic<float>("SensorDistanceMultiplier", this.VehicleDef.Chassis.SensorRangeMultiplier);
				this.StatCollection.AddStatistic<float>("SensorDistanceAbsolute", 0.0f);
				this.StatCollection.AddStatistic<float>("SensorSignatureModifier", this.VehicleDef.Chassis.Signature);
				// CruiseSpeed and FlankSpeed are stored as stats, taken from the movement caps'
				// walk and sprint distances, so the speed properties above and the movement ranges
				// derived from them can be modified by effects.
				statCollection.AddStatistic<float>("CruiseSpeed", this.MovementCaps.MaxWalkDistance);
				statCollection.AddStatistic<float>("FlankSpeed", this.MovementCaps.MaxSprintDistance);

				// Turret stats are created only when the chassis has a turret; the code that reads
				// turret stats elsewhere checks HasTurret first for this reason.
				if (this.VehicleDef.Chassis.HasTurret)
				{
					// Armor comes from the def's assigned armor and structure from the chassis,
					// each scaled by its vehicle multiplier. For example, assigned armor of 40
					// with a multiplier of 1.5 gives a stat of 60.
					statCollection.AddStatistic<float>(GetStringForArmorLocation(VehicleChassisLocations.Turret), this.VehicleDef.Turret.AssignedArmor * this.ArmorMultiplier);
					statCollection.AddStatistic<float>(GetStringForStructureLocation(VehicleChassisLocations.Turret), this.VehicleDef.Chassis.Turret.InternalStructure * this.StructureMultiplier);

					statCollection.AddStatistic<LocationDamageLevel>(GetStringForStructureDamageLevel(VehicleChassisLocations.Turret), this.VehicleDef.Turret.DamageLevel);
				}

				statCollection.AddStatistic<float>(GetStringForArmorLocation(VehicleChassisLocations.Front), this.VehicleDef.Front.AssignedArmor * this.ArmorMultiplier);
				statCollection.AddStatistic<float>(GetStringForStructureLocation(VehicleChassisLocations.Front), this.VehicleDef.Chassis.Front.InternalStructure * this.StructureMultiplier);
				statCollection.AddStatistic<LocationDamageLevel>(GetStringForStructureDamageLevel(VehicleChassisLocations.Front), this.VehicleDef.Front.DamageLevel);

				statCollection.AddStatistic<float>(GetStringForArmorLocation(VehicleChassisLocations.Rear), this.VehicleDef.Rear.AssignedArmor * this.ArmorMultiplier);
				statCollection.AddStatistic<float>(GetStringForStructureLocation(VehicleChassisLocations.Rear), this.VehicleDef.Chassis.Rear.InternalStructure * this.StructureMultiplier);
				statCollection.AddStatistic<LocationDamageLevel>(GetStringForStructureDamageLevel(VehicleChassisLocations.Rear), this.VehicleDef.Rear.DamageLevel);

				statCollection.AddStatistic<float>(GetStringForArmorLocation(VehicleChassisLocations.Left), this.VehicleDef.Left.AssignedArmor * this.ArmorMultiplier);
				statCollection.AddStatistic<float>(GetStringForStructureLocation(VehicleChassisLocations.Left), this.VehicleDef.Chassis.Left.InternalStructure * this.StructureMultiplier);
				statCollection.AddStatistic<LocationDamageLevel>(GetStringForStructureDamageLevel(VehicleChassisLocations.Left), this.VehicleDef.Left.DamageLevel);

				statCollection.AddStatistic<float>(GetStringForArmorLocation(VehicleChassisLocations.Right), this.VehicleDef.Right.AssignedArmor * this.ArmorMultiplier);
				statCollection.AddStatistic<float>(GetStringForStructureLocation(VehicleChassisLocations.Right), this.VehicleDef.Chassis.Right.InternalStructure * this.StructureMultiplier);
				statCollection.AddStatistic<LocationDamageLevel>(GetStringForStructureDamageLevel(VehicleChassisLocations.Right), this.VehicleDef.Right.DamageLevel);

				this.InitEffectStats();

				// Components are initialised before ammo is assigned and alpha strikes are
				// counted, so those steps can work with the component stats.
				foreach (MechComponent component in this.allComponents)
				{
					component.Init();
					component.InitStats();
				}

				this.AssignAmmoToWeapons();
				this.CalcAndSetAlphaStrikesRemaining();

				ImaginaryLaserWeapon.Init();

				// Totals are taken from the stats just created, so they include the multipliers;
				// SummaryArmorMax, SummaryStructureMax and HealthAsRatio use them as the
				// full-health reference.
				this.StartingStructure = (this.VehicleDef.Chassis.HasTurret ? this.TurretStructure : 0) + this.LeftSideStructure + this.RightSideStructure + this.FrontStructure + this.RearStructure;
				this.StartingArmor = (this.VehicleDef.Chassis.HasTurret ? this.TurretArmor : 0) + this.LeftSideArmor + this.RightSideArmor + this.FrontArmor + this.RearArmor;

				// Passive self effects are started only after all stats and starting totals are in
				// place.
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

			// Copies the chassis LOS source and target points into a pair of arrays each: the
			// original points and working copies that UpdateLOSPositions can move. The highest
			// source y is tracked starting from zero, so it never drops below 0.
			this.HighestLOSPosition = Vector3.zero;
			this.originalLOSSourcePositions = new Vector3[this.VehicleDef.Chassis.LOSSourcePositions.Length];
			this.losSourcePositions = new Vector3[this.VehicleDef.Chassis.LOSSourcePositions.Length];
			for (int i = 0; i < this.losSourcePositions.Length; i++)
			{
				FakeVector3 sourcePos = this.VehicleDef.Chassis.LOSSourcePositions[i];
				this.originalLOSSourcePositions[i] = new Vector3(sourcePos.x, sourcePos.y, sourcePos.z);
				this.losSourcePositions[i] = this.originalLOSSourcePositions[i];

				if (this.originalLOSSourcePositions[i].y > this.HighestLOSPosition.y)
				{
					this.HighestLOSPosition.y = this.originalLOSSourcePositions[i].y;
				}
			}
			this.originalLOSTargetPositions = new Vector3[this.VehicleDef.Chassis.LOSTargetPositions.Length];
			this.losTargetPositions = new Vector3[this.VehicleDef.Chassis.LOSTargetPositions.Length];
			for (int j = 0; j < this.losTargetPositions.Length; j++)
			{
				FakeVector3 targetPos = this.VehicleDef.Chassis.LOSTargetPositions[j];
				this.originalLOSTargetPositions[j] = new Vector3(targetPos.x, targetPos.y, targetPos.z);
				this.losTargetPositions[j] = this.originalLOSTargetPositions[j];
			}

			UpdateLOSPositions();

			// On a fresh start this counts as the first round of the fight; on a load it does not,
			// which lets ability setup tell the two apart.
			bool isFirstRoundOfFight = !this.Combat.IsLoadingFromSave;
			this.pilot.InitAbilities(isFirstRoundOfFight, this.Combat.IsLoadingFromSave);
			this.InitAbilities(isFirstRoundOfFight);
			// The pilot's aura abilities are added to the actor's list, so they act through the
			// vehicle.
			this.AuraAbilities.AddRange(this.pilot.AuraAbilities);
		}

		// init stat collection on construction
		protected override void InitEffectStats()
		{
			base.InitEffectStats();
		}

		// set up any friendly / enemy effects that may have random durations.
		public override void InitPassiveTeamEffects()
		{
			// Base team effects run first, then each component adds its own.
			base.InitPassiveTeamEffects();

			foreach (MechComponent component in this.allComponents)
			{
				component.InitPassiveTeamEffects();
			}
		}

		/// <summary>
		/// Takes a pooled prefab named by the chassis, binds its VehicleRepresentation, enables the
		/// Animator and initialises the representation. When no parent transform is given, the
		/// object is moved to the actor's current position and rotation. It then builds each
		/// weapon's representation and fades the vehicle in.
		/// </summary>
		public override void InitGameRep(Transform parentTransform)
		{
			if ((this.VehicleDef == null) || (this.VehicleDef.Chassis == null))
			{
				initLogger.LogError(string.Format("VehicleDef null {0} Chassis null {1}", this.VehicleDef == null, this.VehicleDef != null));
			}

			string chassisPrefabName = this.VehicleDef.Chassis.PrefabIdentifier;
			if(initLogger.IsLogEnabled)
			{
				initLogger.Log("InitGameRep Loading this -" + chassisPrefabName);
			}
			GameObject pooledInstantiate = this.Combat.DataManager.PooledInstantiate(chassisPrefabName, BattleTechResourceType.Prefab);
			
			if ( pooledInstantiate == null )
			{
				initLogger.LogError( string.Format( "GameRep for prefab {0} is null!" ,  chassisPrefabName));
			}

			this._gameRep = pooledInstantiate.GetComponent<VehicleRepresentation>();
			Animator component = pooledInstantiate.GetComponent<Animator>();
			component.enabled = true;
			this.GameRep.Init(this, parentTransform, false);
			if (parentTransform == null)
			{
				pooledInstantiate.transform.position = this.currentPosition;
				pooledInstantiate.transform.rotation = this.currentRotation;
			}
			// Shared across the weapon loop and passed by ref, so each prefab name is chosen with
			// the names already used by earlier weapons in view.
			List<string> prefabNamesUsed = new List<string>();
			foreach (Weapon weapon in this.Weapons)
			{
				if ((weapon == null) || (weapon.baseComponentRef == null))
				{
					initLogger.LogError( string.Format ( "weapon null {0} baseComponentRef null {1}" , weapon == null , weapon != null));
				}

				// A prefab name is worked out only once per component ref; hasPrefabName caches
				// the result for later calls. The lookup uses the hardpoint data, the chassis
				// prefab base and the lower-cased mount location.
				if (!weapon.baseComponentRef.hasPrefabName)
				{
					if (weapon.vehicleComponentRef == null)
					{
						initLogger.LogError("weapon.vehicleComponentRef is null");
					}
					weapon.baseComponentRef.prefabName = MechHardpointRules.GetComponentPrefabName(this.VehicleDef.Chassis.HardpointDataDef,
						weapon.baseComponentRef, this.VehicleDef.Chassis.PrefabBase, weapon.vehicleComponentRef.MountedLocation.ToString().ToLower(), ref prefabNamesUsed);
					weapon.baseComponentRef.hasPrefabName = true;
				}
				// Turret-mounted weapons attach to the turret transform and everything else to the
				// body, as GetAttachTransform decides.
				Transform attachTransform = this.GetAttachTransform(weapon.vehicleComponentRef.MountedLocation);
				weapon.InitGameRep(weapon.baseComponentRef.prefabName, attachTransform, this.LogDisplayName);
				this.GameRep.weaponReps.Add(weapon.weaponRep);
			}

			this.GameRep.RefreshEdgeCache();
			this.GameRep.FadeIn(1.0f);

			// After a load, a living vehicle carrying an ECM ghost aura gets its looping ECM
			// effects back. The method returns after the first match, so the effects are started
			// once even if several components or status effects qualify.
			if (!this.IsDead && this.Combat.IsLoadingFromSave && this.AuraComponents != null)
			{
				foreach (MechComponent auraComponent in this.AuraComponents)
				{
					for (int i = 0; i < auraComponent.componentDef.statusEffects.Length; i++)
					{
						if (auraComponent.componentDef.statusEffects[i].targetingData.auraEffectType == AuraEffectType.ECM_GHOST)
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
		/// Turret-mounted items use the turret attach point only when the chassis actually has a
		/// turret; otherwise they fall back to the body attach point.
		/// </summary>
		public Transform GetAttachTransform(VehicleChassisLocations location)
		{
			if (this.VehicleDef.Chassis.HasTurret && (location == VehicleChassisLocations.Turret))
			{
				return this.GameRep.TurretAttach;
			}

			return this.GameRep.BodyAttach;
		}

		/// <summary>
		/// Checks run in order: full LOS or a ghost blip shows the display name, any level from
		/// Blip3Position up shows the tonnage, Blip1Type shows a generic label, and lower levels
		/// show "?".
		/// </summary>
		public override Text GetActorInfoFromVisLevel(VisibilityLevel visLevel)
		{
			if (visLevel == VisibilityLevel.LOSFull || visLevel == VisibilityLevel.BlipGhost)
			{
				return new Text(this.DisplayName);
			}
			else if (visLevel >= VisibilityLevel.Blip3Position)
			{
				return new Text("VEHICLE, {0}t", this.VehicleDef.Chassis.Tonnage);
			}
			else if (visLevel == VisibilityLevel.Blip1Type)
			{
				return new Text("UNKNOWN VEHICLE");
			}
			else
			{
				return new Text("?");
			}
		}

		/// <summary>
		/// Returns one entry per weapon in Weapons order; the imaginary laser is not in that list,
		/// so it never appears here.
		/// </summary>
		public override List<Text> GetWeaponNameStrings()
		{
			List<Text> weaponNames = new List<Text>();
			for (var i = 0; i < Weapons.Count; i++)
			{
				weaponNames.Add(new Text(Weapons[i].weaponDef.Description.Name));
			}
			return weaponNames;
		}

		public override Pilot GetPilot()
		{
			return pilot;
		}
		#endregion

		#region Damage & Combat
		/// <summary>
		/// Vehicles report every target as inside their firing arc, so arc checks never block a
		/// vehicle's shot.
		/// </summary>
		public override bool IsTargetPositionInFiringArc(ICombatant targetUnit, Vector3 attackPosition, Quaternion attackRotation, Vector3 targetPosition)
		{
			return true;
		}

		/// <summary>
		/// Hit location resolution is handed to the shared hit location logic, with the int
		/// called-shot value cast to a vehicle location and the result cast back to int for the
		/// base API.
		/// </summary>
		public override int GetHitLocation(AbstractActor attacker, Vector3 attackPosition, float hitLocationRoll, int calledShotLocation, float bonusMultiplier)
		{
			return (int)this.Combat.HitLocation.GetHitLocation(attackPosition, this, hitLocationRoll, (VehicleChassisLocations)calledShotLocation, bonusMultiplier);
		}

		public override List<int> GetPossibleHitLocations(AbstractActor attacker)
		{
			return this.Combat.HitLocation.GetPossibleHitLocations(attacker, this);
		}

		/// <summary>
		/// No secondary location is used, so None and a zero multiplier are passed for it.
		/// </summary>
		public override int GetAdjacentHitLocation(Vector3 attackPosition, float randomRoll, int previousHitLocation, float originalMultiplier = 1.0f, float adjacentMultiplier = 1.0f)
		{
			return (int)this.Combat.HitLocation.GetAdjacentHitLocation(attackPosition, this, randomRoll, (VehicleChassisLocations)previousHitLocation, originalMultiplier, adjacentMultiplier, VehicleChassisLocations.None, 0f);
		}

		public override Vector3 GetImpactPosition(AbstractActor attacker, Vector3 attackPosition, Weapon weapon, ref int hitLocation, ref AttackDirection attackDirection, ref string secondaryTargetId, ref int secondaryHitLocation)
		{
			return this.Combat.LOS.GetImpactPosition(attacker, this, attackPosition, weapon, ref hitLocation, ref attackDirection, ref secondaryTargetId, ref secondaryHitLocation);
		}

		/// <summary>
		/// A pilot that is present and incapacitated makes the vehicle non-operational; a null
		/// pilot leaves the base result unchanged.
		/// </summary>
		public override bool IsOperational
		{
			get
			{
				bool result = true;
				if (this.pilot != null && this.pilot.IsIncapacitated)
				{
					result = false;
				}

				return base.IsOperational && result;
			}
		}

		public override bool IsAvailableThisPhase
		{
			get
			{
				return base.IsAvailableThisPhase && !this.pilot.IsIncapacitated;
			}
		}

		public override float CurrentArmor { get { return this.SummaryArmorCurrent; } }

		/// <summary>
		/// Sums armor over the four body sides, and the turret when one exists, so a turretless
		/// vehicle never reads the missing turret stat.
		/// </summary>
		public override float SummaryArmorCurrent
		{
			get
			{
				return (this.VehicleDef.Chassis.HasTurret ? this.TurretArmor : 0) + this.LeftSideArmor + this.RightSideArmor + this.FrontArmor + this.RearArmor;
			}
		}

		public override float SummaryArmorMax
		{
			get
			{
				return StartingArmor;
			}
		}

		/// <summary>
		/// Reports zero once the vehicle counts as dead, even if some location still has structure
		/// left.
		/// </summary>
		public override float SummaryStructureCurrent
		{
			get
			{
				if (this.IsDead)
				{
					return 0.0f;
				}

				return (this.VehicleDef.Chassis.HasTurret ? this.TurretStructure : 0) + this.LeftSideStructure + this.RightSideStructure + this.FrontStructure + this.RearStructure;
			}
		}

		public override float SummaryStructureMax
		{
			get
			{
				return StartingStructure;
			}
		}

		/// <summary>
		/// True as soon as any location's armor is zero or less; TakeWeaponDamage compares this
		/// before and after a hit to detect the moment structure first becomes exposed.
		/// </summary>
		public override bool IsAnyStructureExposed
		{
			get
			{
				return (this.VehicleDef.Chassis.HasTurret && this.TurretArmor <= 0) || (this.LeftSideArmor <= 0) ||
				(this.RightSideArmor <= 0) || (this.FrontArmor <= 0) || (this.RearArmor <= 0);
			}
		}

		/// <summary>
		/// Squares the remaining fraction of armor plus structure, so damage lowers the ratio
		/// faster than a linear scale would. For example, 150 remaining of 300 gives 0.5, which is
		/// reported as 0.25.
		/// </summary>
		public override float HealthAsRatio
		{
			get
			{
				if (IsDead)
				{
					return 0.0f;
				}

				float structure = this.SummaryStructureCurrent;
				float armor = this.SummaryArmorCurrent;
				float ratio = (structure + armor) / (this.StartingStructure + this.StartingArmor);

				return ratio * ratio;
			}
		}

		/// <summary>
		/// Dead when the pilot is incapacitated or has ejected, when any body location's structure
		/// is at or below zero (the turret only if the chassis has one), or once death has already
		/// been handled.
		/// </summary>
		public override bool IsDead
		{
			get
			{
				bool lostLocationOrPilot = this.pilot.IsIncapacitated || this.pilot.HasEjected || (this.VehicleDef.Chassis != null && this.VehicleDef.Chassis.HasTurret && this.TurretStructure <= 0) ||
							(this.FrontStructure <= 0) || (this.RightSideStructure <= 0) || (this.LeftSideStructure <= 0) || (this.RearStructure <= 0);

				return lostLocationOrPilot || this.HasHandledDeath;
			}
		}
		#endregion

		#region Movement
		/// <summary>
		/// A normal move runs the base handling first and then the shared completion path; a sprint
		/// goes through the shared path without that base call.
		/// </summary>
		public override void OnMoveComplete(List<WayPoint> waypoints, Vector3 finalPosition, Quaternion finalHeading, int stackItemUID, List<DesignMaskDef> remainingMasks, bool isMelee)
		{
			base.OnMoveComplete( waypoints, finalPosition, finalHeading, stackItemUID, remainingMasks, isMelee );
			OnMoveOrSprintComplete(waypoints, finalPosition, finalHeading, stackItemUID, remainingMasks);
		}

		/// <summary>
		/// Keeps the representation's blip in step with the actor's position; the null check lets
		/// this run before a representation exists.
		/// </summary>
		public override void OnPositionUpdate(Vector3 position, Quaternion heading, int stackItemUID, bool updateDesignMask, List<DesignMaskDef> remainingMasks = null, bool skipLogging = false)
		{
			base.OnPositionUpdate(position, heading, stackItemUID, updateDesignMask, remainingMasks, skipLogging);

			if(this.GameRep != null)
				this.GameRep.SetBlipPositionRotation(position, heading);
		}

		public override void OnSprintComplete(List<WayPoint> waypoints, Vector3 finalPosition, Quaternion finalHeading, int stackItemUID, List<DesignMaskDef> remainingMasks)
		{
			OnMoveOrSprintComplete(waypoints, finalPosition, finalHeading, stackItemUID, remainingMasks);
		}

		/// <summary>
		/// Distance is measured along the waypoint path from PreviousPosition, not as a straight
		/// line, so a winding route counts in full.
		/// </summary>
		protected override void OnMoveOrSprintComplete(List<WayPoint> waypoints, Vector3 finalPosition, Quaternion finalHeading, int stackItemUID, List<DesignMaskDef> remainingMasks)
		{
			float distMoved = WayPoint.GetDistFromWaypointList(PreviousPosition, waypoints);
			OnAnyMovementComplete(distMoved, finalPosition, finalHeading, stackItemUID, remainingMasks);
		}

		/// <summary>
		/// DistMovedThisRound is recorded here and later feeds RecalcEvasivePips. The position is
		/// then updated with design masks applied, the move phase is closed out, and the
		/// end-of-move message is published last, after all of that state is set.
		/// </summary>
		private void OnAnyMovementComplete(float distMoved, Vector3 finalPosition, Quaternion finalHeading, int stackItemUID, List<DesignMaskDef> remainingMasks)
		{
			DistMovedThisRound = distMoved;
			this.currentPosition = finalPosition;
			this.currentRotation = finalHeading;

			if (this.GameRep != null)
			{
				this.GameRep.RefreshSurfaceType(false);
			}

			MovingToPosition = null;
			OnPositionUpdate(finalPosition, finalHeading, stackItemUID, true, remainingMasks);
			OnMovePhaseComplete(remainingMasks);

			this.Combat.MessageCenter.PublishMessage(new ActorMoveEndMessage(this.GUID));
		}

		/// <summary>
		/// Applies any design masks left over from the path, walking the list from the end, then
		/// the mask the vehicle now stands on, before the base handling finishes the phase.
		/// </summary>
		protected override void OnMovePhaseComplete(List<DesignMaskDef> remainingMasksToApply)
		{
			if (remainingMasksToApply != null)
			{
				for (int i = remainingMasksToApply.Count - 1; i >= 0; i--)
				{
					activationLogger.LogWarning(string.Format("STICKY FIX: Applying unadded sticky effect {0} at end of movement", remainingMasksToApply[i].Description.Name));
					ApplyDesignMaskStickyEffect(remainingMasksToApply[i], -1);
				}
			}
			this.ApplyDesignMaskStickyEffect(this.occupiedDesignMask, -1);
			base.OnMovePhaseComplete(remainingMasksToApply);
		}
		#endregion

		/// <summary>
		/// Works out the armor an attack from this direction can expect to meet, as a weighted
		/// average over the hit table. For example, weights Front 4, Left 1 and Right 1 give a
		/// total of 6; with 60 front armor the front contributes 60 × 4/6 = 40, and each side
		/// contributes its armor times 1/6. With no table for the direction the result is 0.
		/// </summary>
		protected override float EvaluateExpectedArmorFromAttackDirection(AttackDirection attackDirection)
		{
			float expectedArmor = 0.0f;
			Dictionary<VehicleChassisLocations, int> hitTable = this.Combat.HitLocation.GetVehicleHitTable(attackDirection);
			if (hitTable != null)
			{
				float totalWeight = 0.0f;
				foreach (VehicleChassisLocations location in hitTable.Keys)
				{
					int weight = hitTable[location];
					totalWeight += weight;
				}
				foreach (VehicleChassisLocations location in hitTable.Keys)
				{
					int weight = hitTable[location];
					float locationPercent = weight / totalWeight;
					float locationArmor = this.ArmorForLocation((int)location) * locationPercent;

					expectedArmor += locationArmor;
				}
			}
			return expectedArmor;
		}

		public override ZENVORIA.Collections.TagSet GetStaticUnitTags()
		{
			return this.VehicleDef.VehicleTags;
		}

		/// <summary>
		/// The representation's highlight colour is set here, so GameRep must exist before a
		/// vehicle joins a team.
		/// </summary>
		public override void AddToTeam(Team team)
		{
			base.AddToTeam(team);
			this.pilot.AddToTeam(team);
			this.GameRep.SetHighlightColor(Combat, team);
		}

		public override void RemoveFromTeam()
		{
			base.RemoveFromTeam();
			this.pilot.RemoveFromTeam();
		}

		/// <summary>
		/// Zeroing the front structure is enough for IsDead to report true, after which the base
		/// debug kill proceeds.
		/// </summary>
		public override void DEBUG_KillActor()
		{
			string structStringId = GetStringForStructureLocation(VehicleChassisLocations.Front);
			this.StatCollection.ModifyStat<float>("-1", -1, structStringId, StatCollection.StatOperation.Set, 0f);
			base.DEBUG_KillActor();
		}

		/// <summary>
		/// Applies damage to armor first and then to structure at one location. It returns after
		/// the armor step when nothing is left over, flags death when the structure reaches zero,
		/// and calls HandleDeath immediately rather than waiting for the attack sequence to
		/// resolve. None and Invalid are rejected with false.
		/// </summary>
		public bool DEBUG_DamageLocation(VehicleChassisLocations vLoc, float totalDamage, AbstractActor attacker = null)
		{
			if (vLoc == VehicleChassisLocations.None || vLoc == VehicleChassisLocations.Invalid)
			{
				return false;
			}

			string attackerId = attacker == null ? "DEBUG" : attacker.GUID;

			attackLogger.Log(this.Description.Name + " DamageLocation: Debug deals " + totalDamage + " damage to " + vLoc.ToString());
			this.Combat.MessageCenter.PublishMessage(new TakeDamageMessage("DEBUG_DamageLocation", this.GUID, totalDamage, vLoc));

			float remainingDamage = totalDamage;
			float currentArmor = this.GetCurrentArmor(vLoc);
			if (currentArmor > 0)
			{
				float modDamage = Mathf.Min(totalDamage, currentArmor);
				attackLogger.Log(this.DisplayName + ": " + vLoc + " takes " + modDamage + " armor damage");
				this.applyArmorStatDamage(vLoc, modDamage, default(WeaponHitInfo));
				remainingDamage = totalDamage - modDamage;
			}

			if (remainingDamage <= 0)
			{
				return true;
			}

			float currentStructure = this.GetCurrentStructure(vLoc);
			if (currentStructure > 0)
			{
				float modDamage = Mathf.Min(remainingDamage, currentStructure);
				attackLogger.Log(this.DisplayName + ": " + vLoc + " takes " + modDamage + " structure damage");
				this.applyStructureStatDamage(vLoc, modDamage, default(WeaponHitInfo));
				remainingDamage -= modDamage;
				if (this.GetCurrentStructure(vLoc) <= 0)
				{
					this.FlagForDeath("Location Destroyed: " + vLoc.ToString(), DeathMethod.VehicleLocationDestroyed, DamageType.Weapon, (int)vLoc, -1, attackerId, false);
				}
			}

			this.HandleDeath(attackerId);

			return true;
		}

		/// <summary>
		/// Snapshots structure exposure before applying the hit, so the floatie and the exposed
		/// message are sent only on the hit that first exposes structure, not on later ones.
		/// </summary>
		public override void TakeWeaponDamage(WeaponHitInfo hitInfo, int hitLocation, Weapon weapon, float damageAmount, float directStructureDamage, int hitIndex, DamageType damageType)
		{
			if(attackLogger.IsLogEnabled)
			{
				attackLogger.Log(string.Format("SEQ:{0}: WEAP:{1} HITLOC: {2} Base Damage: {3}",hitInfo.attackSequenceId,hitInfo.attackWeaponIndex,hitLocation,damageAmount));
			}
			AttackImpactQuality impactQuality = hitInfo.hitQualities[hitIndex];

			if(attackLogger.IsLogEnabled)
			{
				attackLogger.Log(string.Format("SEQ:{0}: WEAP:{1} HITLOC: {2} Adjusted Damage: {3}",hitInfo.attackSequenceId,hitInfo.attackWeaponIndex,hitLocation,damageAmount));
			}
			bool wasStructureExposedBeforeDamage = this.IsAnyStructureExposed;
			this.DamageLocation(hitInfo, hitLocation, (VehicleChassisLocations)hitLocation, weapon, damageAmount, directStructureDamage, impactQuality);
			if (!wasStructureExposedBeforeDamage && IsAnyStructureExposed)
			{
				this.Combat.MessageCenter.PublishMessage(new FloatieMessage(hitInfo.attackerId, this.GUID, Strings.T("STRUCTURE EXPOSED"), FloatieMessage.MessageNature.CriticalHit));
				this.Combat.MessageCenter.PublishMessage(new OnStructureExposedMessage(hitInfo.attackerId, this.GUID));
			}
    }

    /// <summary>
    /// Scales the base melee damage by the weapon category's vehicle multiplier; with a multiplier
    /// of 0.5, 40 incoming becomes 20.
    /// </summary>
    public override float GetAdjustedDamageForMelee(float incomingDamage, WeaponCategoryValue weaponCategroyValue)
    {
      return base.GetAdjustedDamageForMelee(incomingDamage, weaponCategroyValue) * weaponCategroyValue.VehicleDamageMultiplier;
    }

		public override void ResolveWeaponDamage(WeaponHitInfo hitInfo)
		{
			//Deprecated
		}

		public override void ResolveWeaponDamage(WeaponHitInfo hitInfo, Weapon weapon, MeleeAttackType meleeAttackType)
		{
			//Deprecated
		}

		public override void ResolveAttackSequence(string sourceID, int sequenceID, int stackItemID, AttackDirection attackDirection)
		{
			// Don't call MechResolveAttackSequence as it primarily handles stuff that is not relevant to Vehicles
			// Need to call base.ResolveAttackSequence first because that's what marks this attack resolution as "handled"
			base.ResolveAttackSequence(sourceID, sequenceID, stackItemID, attackDirection);
			// One value is drawn from the shared network random stream on every resolution,
			// whatever the pilot's state, so the stream advances the same way each time this runs.
			float prevGutsRoll = this.Combat.NetworkRandom.Float(); // NOTE: Needs to be handled better if/when composites are supported!
			if (attackLogger.IsDebugEnabled)
			{
				attackLogger.LogDebug(string.Format("Grabbing guts roll directly from NetworkRandom since sequence {0} has ended. Value {1}.", sequenceID, prevGutsRoll));
			}

			// Pilot checks run after the base resolution, then the effect manager is told the
			// attack is complete.
			this.CheckPilotStatus(prevGutsRoll, stackItemID, sourceID);

			this.Combat.EffectManager.OnAttackComplete(this);
		}

		/// <summary>
		/// Damage is spent in stages at one location. Armor absorbs up to its current value;
		/// leftover armor damage then hits structure, and the direct structure damage is capped at
		/// whatever structure remains after that. For example, with 10 armor, 20 structure, 25
		/// damage and 5 direct, the armor takes 10, the structure takes 15 and then 5, and the
		/// location is flagged destroyed. Damage beyond the location's structure is not carried to
		/// another location here.
		/// </summary>
		private bool DamageLocation(WeaponHitInfo hitInfo, int originalHitLoc, VehicleChassisLocations vLoc, Weapon weapon, float totalArmorDamage, float directStructureDamage, AttackImpactQuality impactQuality)
		{
			if (vLoc == VehicleChassisLocations.None || vLoc == VehicleChassisLocations.Invalid)
			{
				return false;
			}

			// The attack sequence is marked as having done damage before any stat changes, even
			// when the hit lands only on armor.
			AttackDirector.AttackSequence attackSequence = this.Combat.AttackDirector.GetAttackSequence(hitInfo.attackSequenceId);
			if (attackSequence != null)
			{
				attackSequence.FlagAttackDidDamage(this.GUID);
			}

			// If the turret is destroyed, apply damage to the rear instead
			if (vLoc == VehicleChassisLocations.Turret && this.GetCurrentStructure(VehicleChassisLocations.Turret) <= 0)
			{
				// A hit on a destroyed turret is redirected to the rear, so the rest of the
				// method, and the damage message, use Rear.
				vLoc = VehicleChassisLocations.Rear;
			}

			float remainingArmorDamage = totalArmorDamage;
			float remainingStructureDamage = directStructureDamage;

			float currentArmor = this.GetCurrentArmor(vLoc);
			if (currentArmor > 0)
			{
				float modArmorDamage = Mathf.Min(totalArmorDamage, currentArmor);
				if (attackLogger.IsLogEnabled)
				{
					attackLogger.Log(string.Format("SEQ:{0}: WEAP:{1} HITLOC: {2} ({3}) Armor damage: {4}",hitInfo.attackSequenceId,hitInfo.attackWeaponIndex,originalHitLoc,vLoc.ToString(),modArmorDamage));
				}
				applyArmorStatDamage(vLoc, modArmorDamage, hitInfo);
				remainingArmorDamage = totalArmorDamage - modArmorDamage;
			}

			// When armor soaks the whole hit and there is no direct structure damage, the message
			// is published and the method stops without touching structure.
			if (remainingArmorDamage <= 0 && remainingStructureDamage <= 0)
			{
				this.Combat.MessageCenter.PublishMessage(new TakeDamageMessage(hitInfo.attackerId, this.GUID, totalArmorDamage, vLoc));
				return true;
			}

			// The variable reused here now holds the structure value; if structure is already at
			// or below zero, the structure step is skipped and only the message is sent.
			currentArmor = this.GetCurrentStructure(vLoc);
			if (currentArmor > 0)
			{
				float modArmorDamage = Mathf.Min(remainingArmorDamage, currentArmor);
				if (attackLogger.IsLogEnabled)
				{
					attackLogger.Log(string.Format("SEQ:{0}: WEAP:{1} HITLOC: {2} ({3}) Structure damage: {4}", hitInfo.attackSequenceId, hitInfo.attackWeaponIndex, originalHitLoc, vLoc.ToString(), modArmorDamage));
				}
				this.applyStructureStatDamage(vLoc, modArmorDamage, hitInfo);
				remainingArmorDamage -= modArmorDamage;
				currentArmor = this.GetCurrentStructure(vLoc);
				float modStructureDamage = Mathf.Min(remainingStructureDamage, currentArmor);

				if (attackLogger.IsLogEnabled)
				{
					attackLogger.Log(string.Format("SEQ:{0}: WEAP:{1} HITLOC: {2} ({3}) Structure damage: {4}", hitInfo.attackSequenceId, hitInfo.attackWeaponIndex, originalHitLoc, vLoc.ToString(), modStructureDamage));
				}
				this.applyStructureStatDamage(vLoc, modStructureDamage, hitInfo);
				remainingStructureDamage -= modStructureDamage;

				if (this.GetCurrentStructure(vLoc) <= 0)
				{
					this.FlagForDeath("Location Destroyed: " + vLoc.ToString(), DeathMethod.VehicleLocationDestroyed, DamageType.Weapon, (int)vLoc, hitInfo.stackItemUID, hitInfo.attackerId, false);
				}
			}
			
			// The published amount is the incoming total, not the amount actually absorbed.
			this.Combat.MessageCenter.PublishMessage(new TakeDamageMessage(hitInfo.attackerId, this.GUID, totalArmorDamage, vLoc));
			return true;
		}

		/// <summary>
		/// Places a floatie at the location's hit position, shifted by a random offset up to 5
		/// units, and publishes it only when a representation exists.
		/// </summary>
		private void showFloatie(string sourceGuid, VehicleChassisLocations location, FloatieMessage.MessageNature nature, string dmgText, float fontSize)
		{
			if (this.GameRep != null)
			{
				Vector3 hitPos = this.GameRep.GetHitPosition((int)location);
				Vector3 offset = UnityEngine.Random.insideUnitSphere * 5;

				hitPos = hitPos + offset;

				FloatieMessage message = new FloatieMessage(sourceGuid, this.GUID, dmgText, fontSize, nature, hitPos.x, hitPos.y, hitPos.z);

				this.Combat.MessageCenter.PublishMessage(message);
			}
		}

		/// <summary>
		/// Subtracts from the location's armor stat, credited to the attacker and stack item in
		/// hitInfo, then runs the armor-damaged hook with the same amount.
		/// </summary>
		private void applyArmorStatDamage(VehicleChassisLocations location, float damage, WeaponHitInfo hitInfo)
		{
			string locationStatName = GetStringForArmorLocation(location);
			statCollection.ModifyStat(hitInfo.attackerId, hitInfo.stackItemUID, locationStatName, StatCollection.StatOperation.Float_Subtract, damage, -1, true);

			this.OnArmorDamaged((int)location, hitInfo, damage);
		}

		/// <summary>
		/// After subtracting structure, the location's damage level is recomputed. The returned
		/// former level is compared with the stored new level, and persistent damage effects play
		/// only when the level has risen.
		/// </summary>
		private void applyStructureStatDamage(VehicleChassisLocations location, float damage, WeaponHitInfo hitInfo)
		{
			string locationStatName = GetStringForStructureLocation(location);
			statCollection.ModifyStat(hitInfo.attackerId, hitInfo.stackItemUID, locationStatName, StatCollection.StatOperation.Float_Subtract, damage, -1, true);

			this.OnStructureDamaged(hitInfo, damage);

			// update structure damage state
			LocationDamageLevel formerLevel = this.UpdateLocationDamageLevel(location, hitInfo.attackerId, hitInfo.stackItemUID);

			LocationDamageLevel newLevel = this.GetLocationDamageLevel(location);
			if (this.GameRep != null && newLevel > formerLevel && newLevel >= LocationDamageLevel.Functional)
			{
				this.GameRep.PlayPersistentDamageVFX((int)location);
			}
		}

		/// <summary>
		/// Only pilot incapacitation is checked, and death is attributed to the rear location; the
		/// guts roll passed in does not affect the outcome here.
		/// </summary>
		private void CheckPilotStatus(float gutsRoll, int stackItemID, string sourceID)
		{
			if (this.pilot.IsIncapacitated)
			{
				this.FlagForDeath("Pilot Killed", DeathMethod.PilotKilled, DamageType.Weapon, (int)VehicleChassisLocations.Rear, stackItemID, sourceID, false);
			}
		}

		/// <summary>
		/// Guarded so death is handled only once, and only after something has flagged it; repeated
		/// calls after that do nothing.
		/// </summary>
		public override void HandleDeath(string attackerGUID)
		{
			if ( this.IsFlaggedForDeath && !this.HasHandledDeath )
			{
				base.HandleDeath( attackerGUID );

				if ( attackLogger.IsLogEnabled )
				{
					attackLogger.Log( this.Description.Name + " HAS DIED. EXPLOSIONS GO HERE" );
				}

				if ( this.GameRep != null )
				{
					this.GameRep.HandleDeath(this.DeathMethod, this._deathLocation);
				}
			}
		}

		/// <summary>
		/// Component effects are cancelled before the actor's own; restarting follows the same
		/// order below.
		/// </summary>
		public override void CancelCreatedEffects()
		{
			foreach (MechComponent component in this.allComponents)
			{
				component.CancelCreatedEffects();
			}

			base.CancelCreatedEffects();
		}

		public override void RestartCreatedEffects()
		{
			foreach (MechComponent component in this.allComponents)
			{
				component.RestartPassiveEffects();
			}

			base.RestartCreatedEffects();
		}

        /// <summary>
        /// Do not use this constructor. For Deserializtion ONLY.
        /// </summary>
        public Vehicle() { ; }

        /// <summary>
        /// Refreshes the ground surface and joins the stored team; AddToTeam needs GameRep, so this
        /// runs after the representation is built.
        /// </summary>
        public override void SecondaryInit()
		{
			this.GameRep.RefreshSurfaceType(true);
			this.AddToTeam(team);
		}

		/// <summary>
		/// Pathing is rebuilt after the base restore, and the def then reloads its own data through
		/// the data manager.
		/// </summary>
		public override void InitFromSave(BattleTech.Data.DataManager dataManager)
		{
			base.InitFromSave(dataManager);
			this.Pathing = new Pathing(this);
			this.VehicleDef.InitFromSave(dataManager);
		}

		/// <summary>
		/// Restores the def, misc components and pilot under the same keys that Dehydrate writes,
		/// so the two methods must be changed together. Misc components are appended to
		/// allComponents so that later effect and init loops include them.
		/// </summary>
		public override void Hydrate(BattleTech.Save.Test.SerializableReferenceContainer references, CombatGameState loadedState)
		{
			base.Hydrate(references, loadedState);

			VehicleDef = references.GetItem<VehicleDef>(this, "VehicleDef");

			if (references.HasItemList(this, "MiscComponents"))
			{
				this.miscComponents = references.GetItemList<MechComponent>(this, "MiscComponents");
				this.allComponents.AddRange(this.miscComponents);
			}

			this.pilot = references.GetItem<Pilot>(this, "Pilot");
			if (this.pilot != null)
			{
				this.pilot.Hydrate(loadedState, references);
			}
		}

		/// <summary>
		/// The pilot dehydrates its own data before being added as a reference under "Pilot"; a
		/// null pilot is still stored under that key.
		/// </summary>
		public override void Dehydrate(BattleTech.Save.Test.SerializableReferenceContainer references)
		{
			base.Dehydrate(references);

			references.AddItem<VehicleDef>(this, "VehicleDef", this.VehicleDef);

			references.AddItemList<MechComponent>(this, "MiscComponents", this.miscComponents);

			if (this.pilot != null)
			{
				this.pilot.Dehydrate(references);
			}

			references.AddItem<Pilot>(this, "Pilot", this.pilot);
		}
	}
}
