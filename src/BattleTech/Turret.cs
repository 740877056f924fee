/*
 * Models a stationary combat unit whose whole body is a single location, held as three
 * stat-collection entries (armor, structure, damage level) under fixed keys that ignore any
 * BuildingLocation passed in. The constructor stores the def and builds a pilot. Init then creates
 * weapons and ammo boxes from the def inventory, or on a save load skips that, and InitStats seeds
 * stats, initiative, line-of-sight points and abilities. A hit flows TakeWeaponDamage to
 * DamageLocation, which spends armor before structure. ApplyStructureStatDamage recomputes the
 * damage level, and death is flagged there and later run through HandleDeath.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Data;
using BattleTech.Serialization;
using DG.Tweening;
using fastJSON;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using Localize;
using UnityEngine;

namespace BattleTech
{
	/// <summary>
	/// Armor and structure live in the stat collection rather than in fields, so saving rests on
	/// the base actor state plus the TurretDef and Pilot references written in Dehydrate and read
	/// back in Hydrate.
	/// </summary>
	[SerializableContract("Turret")]
	public class Turret : AbstractActor
	{
		/// <summary>
		/// Yields null until InitGameRep assigns _gameRep, or if the rep is not a
		/// TurretRepresentation, which is why several methods below test GameRep for null first.
		/// </summary>
		public TurretRepresentation GameRep => _gameRep as TurretRepresentation;

		public override PilotableActorDef PilotableActorDef => TurretDef;

		public TurretDef TurretDef { get; protected set; }

		public override UnitType UnitType => UnitType.Turret;

		public override string UnitName
		{
			get
			{
				// A turret made with the parameterless constructor has no def until Hydrate runs,
				// so the name falls back to a placeholder instead of throwing.
				if (TurretDef == null)
				{
					return "UNDEFINED";
				}
				return TurretDef.Chassis.Description.Name;
			}
		}

		public override string VariantName => "";

		public override string Nickname
		{
			get
			{
				if (TurretDef == null)
				{
					return "UNDEFINED";
				}
				return TurretDef.Description.Name;
			}
		}

		/// <summary>
		/// Saved with the actor via JSON and exposed read-only through CurrentTurretRotation.
		/// </summary>
		[JsonSerialized]
		protected Quaternion currentTurretRotation;

		[JsonSerialized]
		protected Quaternion previousTurretRotation;

		/// <summary>
		/// Set in the constructor or in Hydrate; IsDead, InitStats and the team methods dereference
		/// it with no null check, so it must exist before they run.
		/// </summary>
		public Pilot pilot { get; protected set; }

		/// <summary>
		/// Skills come from shared combat constants, not from the pilot def, so every turret fights
		/// with the same skill values.
		/// </summary>
		public override int SkillGunnery => Combat.Constants.Skills.TurretDefaultGunnery;

		public override int SkillGuts => Combat.Constants.Skills.TurretDefaultGuts;

		public override int SkillPiloting => Combat.Constants.Skills.TurretDefaultPiloting;

		public override int SkillTactics => Combat.Constants.Skills.TurretDefaultTactics;

		/// <summary>
		/// Null pathing and movement capabilities, together with the zero distances below, describe
		/// an actor that reports no ability to move.
		/// </summary>
		public override PathingCapabilitiesDef PathingCaps => null;

		public override MovementCapabilitiesDef MovementCaps => null;

		public override HardpointDataDef HardpointData
		{
			get
			{
				if (TurretDef == null)
				{
					return null;
				}
				return TurretDef.Chassis.HardpointDataDef;
			}
		}

		public override float MaxWalkDistance => 0f;

		public override float MaxSprintDistance => 0f;

		public override bool CanSprint => false;

		public override float MaxBackwardDistance => 0f;

		public override float MaxMeleeEngageRangeDistance => 0f;

		public override float SensorSignatureFromDef
		{
			get
			{
				if (TurretDef == null)
				{
					return 0f;
				}
				return TurretDef.Chassis.Signature;
			}
		}

		public override DescriptionDef Description
		{
			get
			{
				if (TurretDef == null)
				{
					return null;
				}
				return TurretDef.Description;
			}
		}

		public Quaternion CurrentTurretRotation => currentTurretRotation;

		public Quaternion PreviousTurretRotation => previousTurretRotation;

		public Building Building { get; protected set; }

		public override float Radius
		{
			get
			{
				if (TurretDef == null)
				{
					return 0f;
				}
				return TurretDef.Chassis.Radius;
			}
		}

		/// <summary>
		/// Reads the single armor stat; the location argument makes no difference because every key
		/// builder below ignores it.
		/// </summary>
		public float TurretArmor => statCollection.GetValue<float>(GetStringForArmorLocation(BuildingLocation.Structure));

		public float TurretStructure => statCollection.GetValue<float>(GetStringForStructureLocation(BuildingLocation.Structure));

		public LocationDamageLevel TurretDamageLevel => statCollection.GetValue<LocationDamageLevel>(GetStringForStructureDamageLevel(BuildingLocation.Structure));

		public override int GuardLevel => 0;

		public override bool IsEvasive => false;

		public ComponentDamageLevel GetComponentDamageLevel(MechComponent mechComponent)
		{
			return mechComponent.DamageLevel;
		}

		/// <summary>
		/// The location is ignored: every BuildingLocation maps to this one key, so any caller
		/// reads and writes the same armor stat.
		/// </summary>
		public string GetStringForArmorLocation(BuildingLocation location)
		{
			return "Turret.Armor";
		}

		public string GetStringForStructureLocation(BuildingLocation location)
		{
			return "Turret.Structure";
		}

		public string GetStringForStructureDamageLevel(BuildingLocation location)
		{
			return "Turret.DamageLevel";
		}

		/// <summary>
		/// The int is cast to BuildingLocation only to satisfy the base signature; because keys
		/// ignore location, any value returns the whole turret's armor.
		/// </summary>
		public override float ArmorForLocation(int loc)
		{
			return GetCurrentArmor((BuildingLocation)loc);
		}

		public override float MaxArmorForLocation(int loc)
		{
			return GetMaxArmor((BuildingLocation)loc);
		}

		public override float StructureForLocation(int loc)
		{
			return GetCurrentStructure((BuildingLocation)loc);
		}

		public override float MaxStructureForLocation(int loc)
		{
			return GetMaxStructure((BuildingLocation)loc);
		}

		public float GetCurrentArmor(BuildingLocation location)
		{
			return statCollection.GetValue<float>(GetStringForArmorLocation(location));
		}

		/// <summary>
		/// Max armor is the statistic's default value rather than its current value, so
		/// subtractions made by damage leave it unchanged.
		/// </summary>
		public float GetMaxArmor(BuildingLocation location)
		{
			return statCollection.GetStatistic(GetStringForArmorLocation(location)).DefaultValue<float>();
		}

		public float GetCurrentStructure(BuildingLocation location)
		{
			return StatCollection.GetValue<float>(GetStringForStructureLocation(location));
		}

		/// <summary>
		/// Read straight from the chassis definition, ignoring the location; TurretDef must be set.
		/// </summary>
		public float GetMaxStructure(BuildingLocation location)
		{
			return TurretDef.Chassis.MaxInternalStructure;
		}

		public LocationDamageLevel GetLocationDamageLevel(BuildingLocation location)
		{
			return StatCollection.GetValue<LocationDamageLevel>(GetStringForStructureDamageLevel(location));
		}

		public override UnitRole StaticUnitRole => UnitRole.Turret;

		/// <summary>
		/// Returns the level as it was before the update, so a caller such as
		/// ApplyStructureStatDamage compares it with GetLocationDamageLevel afterwards to see
		/// whether it rose.
		/// </summary>
		public LocationDamageLevel UpdateLocationDamageLevel(BuildingLocation location, string sourceID, int stackItemUID)
		{
			LocationDamageLevel previousDamageLevel = GetLocationDamageLevel(location);
			// Fraction of structure lost. With a max of 100: current 70 gives 0.3 (Functional), 50
			// gives 0.5 (Penalized), 25 gives 0.75 (NonFunctional) and 0 gives 1.0 (Destroyed).
			// Every threshold is inclusive.
			float structureLost = 1f - GetCurrentStructure(location) / GetMaxStructure(location);
			LocationDamageLevel newDamageLevel = previousDamageLevel;
			if (structureLost >= 1f)
			{
				newDamageLevel = LocationDamageLevel.Destroyed;
			}
			else
			{
				// A current value above the max makes structureLost negative, which lands in
				// Functional.
				if (!(structureLost >= 0.71f))
				{
					if (!(structureLost >= 0.41f))
					{
						newDamageLevel = LocationDamageLevel.Functional;
					}
					else
					{
						newDamageLevel = LocationDamageLevel.Penalized;
					}
				}
				else
				{
					newDamageLevel = LocationDamageLevel.NonFunctional;
				}
			}
			// The stat is written only on a change, so repeated calls at the same level add no
			// modifications.
			if (newDamageLevel != previousDamageLevel)
			{
				StatCollection.ModifyStat(sourceID, stackItemUID, GetStringForStructureDamageLevel(location), StatCollection.StatOperation.Set, newDamageLevel);
			}
			return previousDamageLevel;
		}

		public bool IsLocationDestroyed(BuildingLocation location)
		{
			return GetCurrentStructure(location) <= 0f;
		}

		public float ArmorMultiplier => Combat.Constants.CombatValueMultipliers.ArmorMultiplierVehicle;

		public float StructureMultiplier => Combat.Constants.CombatValueMultipliers.StructureMultiplierVehicle;

		public override float CurrentArmor => TurretArmor;

		public override float SummaryArmorCurrent => TurretArmor;

		public override float SummaryArmorMax => StartingArmor;

		public override float SummaryStructureCurrent => TurretStructure;

		public override float SummaryStructureMax => StartingStructure;

		/// <summary>
		/// Exposure means the armor stat is exactly zero; TakeWeaponDamage samples this before and
		/// after a hit to catch the moment it first happens.
		/// </summary>
		public override bool IsAnyStructureExposed => TurretArmor == 0f;

		public override float HealthAsRatio
		{
			get
			{
				if (IsDead)
				{
					return 0f;
				}
				float summaryStructureCurrent = SummaryStructureCurrent;
				float summaryArmorCurrent = SummaryArmorCurrent;
				// Combined remaining fraction, then squared. With starting structure 100 and armor
				// 100, a turret left with 50 and 50 gives 0.5, reported as 0.25.
				float remainingFraction = (summaryStructureCurrent + summaryArmorCurrent) / (StartingStructure + StartingArmor);
				return remainingFraction * remainingFraction;
			}
		}

		public override bool IsDead
		{
			get
			{
				// Dead when the pilot is incapacitated or ejected, when structure is at or below
				// zero, or when death has already been handled.
				if (!pilot.IsIncapacitated && !pilot.HasEjected && !(TurretStructure <= 0f))
				{
					return HasHandledDeath;
				}
				return true;
			}
		}

		public override Text GetActorInfoFromVisLevel(VisibilityLevel visLevel)
		{
			// Tests run in this order, so a level matched by the first test never falls through to
			// the weight-class or generic text.
			if (visLevel == VisibilityLevel.LOSFull || visLevel == VisibilityLevel.BlipGhost)
			{
				return new Text(DisplayName);
			}
			if (visLevel >= VisibilityLevel.Blip4Maximum)
			{
				return new Text("{0} TURRET", GetStringForWeightClass(TurretDef.Chassis.weightClass));
			}
			if (visLevel == VisibilityLevel.Blip1Type)
			{
				return new Text("UNKNOWN TURRET");
			}
			return new Text("?");
		}

		public override List<Text> GetWeaponNameStrings()
		{
			List<Text> list = new List<Text>();
			for (int i = 0; i < Weapons.Count; i++)
			{
				list.Add(new Text(Weapons[i].weaponDef.Description.Name));
			}
			return list;
		}

		public override Pilot GetPilot()
		{
			return pilot;
		}

		/// <summary>
		/// Leaves TurretDef and pilot null until Hydrate assigns them; properties that read
		/// TurretDef return placeholders until then.
		/// </summary>
		public Turret()
		{
		}

		public Turret(TurretDef TurretDef, PilotDef pilotDef, TagSet additionalTags, string UID, CombatGameState combat, string spawnerId, HeraldryDef customHearaldryDef)
		{
			this.TurretDef = TurretDef;
			pilot = new Pilot(pilotDef, "", false);
			CustomHeraldryDef = customHearaldryDef;
			// InitAbstractActor runs here and again at the start of Init with the same uid,
			// spawner and combat.
			InitAbstractActor(UID, spawnerId, combat);
			// Tags are optional; a null set adds nothing.
			if (additionalTags != null)
			{
				encounterTags.AddRange(additionalTags);
			}
		}

		/// <summary>
		/// Builds components from the def only for a fresh game. The save-load branch
		/// re-initialises the actor, restores the pilot and runs InitStats, then returns before the
		/// inventory loop, so that path creates no new weapons or ammo boxes.
		/// </summary>
		public override void Init(Vector3 position, float facing, bool checksEncounterCells)
		{
			InitAbstractActor(uid, spawnerGUID, Combat);
			base.Init(position, facing, checksEncounterCells);
			// Counts every inventory entry, including rejected ones, so each component ID is its
			// inventory position. Weapon, invalid item, ammo gives IDs "0" and "2".
			int componentIndex = 0;
			if (Combat.IsLoadingFromSave)
			{
				InitAbstractActor(uid, spawnerGUID, Combat);
				pilot.CombatInitFromSave();
				InitStats();
				return;
			}
			foreach (TurretComponentRef item in TurretDef.Inventory)
			{
				if (item.ComponentDefType == ComponentType.Weapon)
				{
					Weapon weapon = new Weapon(this, Combat, item, componentIndex.ToString());
					Weapons.Add(weapon);
					allComponents.Add(weapon);
				}
				else if (item.ComponentDefType == ComponentType.AmmunitionBox)
				{
					AmmunitionBox ammunitionBox = new AmmunitionBox(this, item, componentIndex.ToString());
					ammoBoxes.Add(ammunitionBox);
					allComponents.Add(ammunitionBox);
				}
				else
				{
					initLogger.LogWarning("Turret " + Description.Name + " has an invalid component in its inventory. Turrets can only mount weapons and ammo. " + item.Def.Description.Name);
				}
				componentIndex++;
			}
			// The imaginary laser gets its own ID from the uid and is enabled and reset before
			// InitStats, which later calls its Init.
			ImaginaryLaserWeapon = new Weapon(this, Combat, TurretDef.imaginaryLaserWeaponRef, uid + "_ImaginaryLaser");
			ImaginaryLaserWeapon.EnableWeapon();
			ImaginaryLaserWeapon.ResetWeapon();
			// InitStats must follow component creation because it initialises allComponents and
			// assigns ammo; weapons are enabled only after that.
			InitStats();
			for (int i = 0; i < Weapons.Count; i++)
			{
				Weapons[i].EnableWeapon();
			}
		}

		/// <summary>
		/// The base stats and pilot are set up first. A fresh game then seeds every turret stat,
		/// while a save load only refreshes component auras, since its stats come from the save.
		/// </summary>
		protected override void InitStats()
		{
			base.InitStats();
			pilot.Init(Combat, this);
			if (!Combat.IsLoadingFromSave)
			{
				// There is no default case, so a weight class outside these four leaves Initiative
				// at whatever value it already had.
				switch (TurretDef.Chassis.weightClass)
				{
				case WeightClass.LIGHT:
					Initiative = Combat.Constants.Phase.PhaseLightTurret;
					break;
				case WeightClass.MEDIUM:
					Initiative = Combat.Constants.Phase.PhaseMediumTurret;
					break;
				case WeightClass.HEAVY:
					Initiative = Combat.Constants.Phase.PhaseHeavyTurret;
					break;
				case WeightClass.ASSAULT:
					Initiative = Combat.Constants.Phase.PhaseAssaultTurret;
					break;
				}
				statCollection.AddStatistic("BaseInitiative", Initiative);
				StatCollection.AddStatistic("SpotterDistanceMultiplier", TurretDef.Chassis.SpotterDistanceMultiplier);
				StatCollection.AddStatistic("SpotterDistanceAbsolute", 0f);
				StatCollection.AddStatistic("SpottingVisibilityMultiplier", TurretDef.Chassis.VisibilityMultiplier);
				StatCollection.AddStatistic("SpottingVisibilityAbsolute", 0f);
				StatCollection.AddStatistic("SensorDistanceMultiplier", TurretDef.Chassis.SensorRangeMultiplier);
				StatCollection.AddStatistic("SensorDistanceAbsolute", 0f);
				StatCollection.AddStatistic("SensorSignatureModifier", TurretDef.Chassis.Signature);
				// Armor and structure stats are the def values scaled by the vehicle multipliers,
				// and the damage level starts at the def's DamageLevel.
				statCollection.AddStatistic(GetStringForArmorLocation(BuildingLocation.Structure), TurretDef.AssignedArmor * ArmorMultiplier);
				statCollection.AddStatistic(GetStringForStructureLocation(BuildingLocation.Structure), TurretDef.Chassis.MaxInternalStructure * StructureMultiplier);
				statCollection.AddStatistic(GetStringForStructureDamageLevel(BuildingLocation.Structure), TurretDef.DamageLevel);
				// The starting totals are captured from the freshly created stats; they are the
				// denominators for HealthAsRatio and the summary maxima.
				StartingStructure = TurretStructure;
				StartingArmor = TurretArmor;
				InitEffectStats();
				// Two loops: passive self effects start only after every component has run Init
				// and InitStats.
				foreach (MechComponent component in allComponents)
				{
					component.Init();
					component.InitStats();
				}
				foreach (MechComponent component in allComponents)
				{
					component.InitPassiveSelfEffects();
				}
				// Ammo is assigned after all weapons and boxes have been initialised in the loops
				// above.
				AssignAmmoToWeapons();
			}
			else
			{
				foreach (MechComponent component in allComponents)
				{
					component.UpdateToAuraIfNeeded();
				}
			}
			CalcAndSetAlphaStrikesRemaining();
			ImaginaryLaserWeapon.Init();
			HighestLOSPosition = Vector3.zero;
			// Both LOS arrays are rebuilt from the chassis on each call. HighestLOSPosition keeps
			// only the greatest source height, with x and z left at zero, and stays at zero if no
			// source point lies above y 0.
			originalLOSSourcePositions = new Vector3[TurretDef.Chassis.LOSSourcePositions.Length];
			losSourcePositions = new Vector3[TurretDef.Chassis.LOSSourcePositions.Length];
			for (int sourceIndex = 0; sourceIndex < losSourcePositions.Length; sourceIndex++)
			{
				FakeVector3 sourcePoint = TurretDef.Chassis.LOSSourcePositions[sourceIndex];
				originalLOSSourcePositions[sourceIndex] = new Vector3(sourcePoint.x, sourcePoint.y, sourcePoint.z);
				LOSSourcePositions[sourceIndex] = originalLOSSourcePositions[sourceIndex];
				if (originalLOSSourcePositions[sourceIndex].y > HighestLOSPosition.y)
				{
					HighestLOSPosition.y = originalLOSSourcePositions[sourceIndex].y;
				}
			}
			originalLOSTargetPositions = new Vector3[TurretDef.Chassis.LOSTargetPositions.Length];
			losTargetPositions = new Vector3[TurretDef.Chassis.LOSTargetPositions.Length];
			for (int targetIndex = 0; targetIndex < losTargetPositions.Length; targetIndex++)
			{
				FakeVector3 targetPoint = TurretDef.Chassis.LOSTargetPositions[targetIndex];
				originalLOSTargetPositions[targetIndex] = new Vector3(targetPoint.x, targetPoint.y, targetPoint.z);
				losTargetPositions[targetIndex] = originalLOSTargetPositions[targetIndex];
			}
			// Runs only after the original source and target arrays are filled.
			UpdateLOSPositions();
			// Morale is initialised only for a fresh game; a save load passes false here and true
			// as the loading flag.
			bool initializeMorale = !Combat.IsLoadingFromSave;
			pilot.InitAbilities(initializeMorale, Combat.IsLoadingFromSave);
			InitAbilities(initializeMorale);
			// The constant turret abilities are added after the pilot's own abilities are set up.
			// The pilot's aura abilities are then appended to the actor's list.
			AddTurretAbilitiesToPilot();
			AuraAbilities.AddRange(pilot.AuraAbilities);
		}

		private void AddTurretAbilitiesToPilot()
		{
			for (int i = 0; i < Combat.Constants.PilotingConstants.TurretAbilities.Length; i++)
			{
				string text = Combat.Constants.PilotingConstants.TurretAbilities[i];
				pilot.AddAbility(text);
			}
		}

		protected override void InitEffectStats()
		{
			base.InitEffectStats();
		}

		/// <summary>
		/// Runs the base team effects, then each component's, in inventory order.
		/// </summary>
		public override void InitPassiveTeamEffects()
		{
			base.InitPassiveTeamEffects();
			{
				foreach (MechComponent component in allComponents)
				{
					component.InitPassiveTeamEffects();
				}
				return;
			}
		}

		/// <summary>
		/// Spawns the pooled chassis prefab, enables its Animator and initialises the rep
		/// unparented. With no parent it places the rep at the actor's current position and
		/// rotation. It then builds each weapon's model on the rep's turret attach point.
		/// </summary>
		public override void InitGameRep(Transform parentTransform)
		{
			string prefabIdentifier = TurretDef.Chassis.PrefabIdentifier;
			initLogger.Log("InitGameRep Loading this -" + prefabIdentifier);
			GameObject gameObject = Combat.DataManager.PooledInstantiate(prefabIdentifier, BattleTechResourceType.Prefab);
			_gameRep = gameObject.GetComponent<TurretRepresentation>();
			gameObject.GetComponent<Animator>().enabled = true;
			GameRep.Init(this, parentTransform, isParented: false);
			if (parentTransform == null)
			{
				gameObject.transform.position = currentPosition;
				gameObject.transform.rotation = currentRotation;
			}
			// Shared across the loop and passed by ref, so each weapon's prefab choice sees the
			// names already taken by earlier weapons.
			List<string> tempUsedPrefabNames = new List<string>();
			foreach (Weapon weapon in Weapons)
			{
				weapon.baseComponentRef.prefabName = MechHardpointRules.GetComponentPrefabName(TurretDef.Chassis.HardpointDataDef, weapon.baseComponentRef, TurretDef.Chassis.PrefabBase, "turret", ref tempUsedPrefabNames);
				weapon.baseComponentRef.hasPrefabName = true;
				Transform turretAttach = GameRep.TurretAttach;
				weapon.InitGameRep(weapon.baseComponentRef.prefabName, turretAttach, LogDisplayName);
				GameRep.weaponReps.Add(weapon.weaponRep);
			}
			GameRep.RefreshEdgeCache();
			GameRep.FadeIn(1f);
		}

		public override bool IsTargetPositionInFiringArc(ICombatant targetUnit, Vector3 attackPosition, Quaternion attackRotation, Vector3 targetPosition)
		{
			// Height is flattened out so only the horizontal bearing counts. With FiringArcDegrees
			// 60, a target 45 degrees off the attack rotation is in arc, while one at exactly 60
			// fails the strict less-than.
			Vector3 vector = targetPosition - attackPosition;
			vector.y = 0f;
			Quaternion b = Quaternion.LookRotation(vector);
			return Quaternion.Angle(attackRotation, b) < TurretDef.FiringArcDegrees;
		}

		/// <summary>
		/// Every hit resolves to location 1 whatever the roll, called shot or multiplier, matching
		/// the one-entry list from GetPossibleHitLocations.
		/// </summary>
		public override int GetHitLocation(AbstractActor attacker, Vector3 attackPosition, float hitLocationRoll, int calledShotLocation, float bonusMultiplier)
		{
			return 1;
		}

		public override List<int> GetPossibleHitLocations(AbstractActor attacker)
		{
			return new List<int>
			{
				1
			};
		}

		public override int GetAdjacentHitLocation(Vector3 attackPosition, float randomRoll, int previousHitLocation, float originalMultiplier = 1f, float adjacentMultiplier = 1f)
		{
			return 1;
		}

		/// <summary>
		/// Impact placement is fully delegated to the combat LOS system, which may update the ref
		/// arguments.
		/// </summary>
		public override Vector3 GetImpactPosition(AbstractActor attacker, Vector3 attackPosition, Weapon weapon, ref int hitLocation, ref AttackDirection attackDirection, ref string secondaryTargetId, ref int secondaryHitLocation)
		{
			return Combat.LOS.GetImpactPosition(attacker, this, attackPosition, weapon, ref hitLocation, ref attackDirection, ref secondaryTargetId, ref secondaryHitLocation);
		}

		/// <summary>
		/// The base melee adjustment is applied first, then scaled by the weapon category's turret
		/// multiplier.
		/// </summary>
		public override float GetAdjustedDamageForMelee(float incomingDamage, WeaponCategoryValue weaponCategoryValue)
		{
			return base.GetAdjustedDamageForMelee(incomingDamage, weaponCategoryValue) * weaponCategoryValue.TurretDamageMultiplier;
		}

		/// <summary>
		/// No adjustment happens here, so the "Base" and "Adjusted" log lines record the same
		/// damageAmount.
		/// </summary>
		public override void TakeWeaponDamage(WeaponHitInfo hitInfo, int hitLocation, Weapon weapon, float damageAmount, float directStructureDamage, int hitIndex, DamageType damageType)
		{
			if (attackLogger.IsLogEnabled)
			{
				attackLogger.Log(string.Format("SEQ:{0}: WEAP:{1} HITLOC: {2} Base Damage: {3}", hitInfo.attackSequenceId, hitInfo.attackWeaponIndex, hitLocation, damageAmount));
			}
			if (attackLogger.IsLogEnabled)
			{
				attackLogger.Log(string.Format("SEQ:{0}: WEAP:{1} HITLOC: {2} Adjusted Damage: {3}", hitInfo.attackSequenceId, hitInfo.attackWeaponIndex, hitLocation, damageAmount));
			}
			if (damageLogger.IsLogEnabled)
			{
				BuildingLocation buildingLocation = (BuildingLocation)hitLocation;
				damageLogger.Log(string.Format("WEAPON: {0} (ID {1}) HITLOCATION: {2} Base Damage: {3} // Adjusted Damage: {4}", weapon.Name, hitInfo.attackWeaponIndex, buildingLocation, damageAmount, damageAmount));
			}
			// Exposure is sampled before damage so the floatie and message below fire only on the
			// first hit that strips the armor, not on later hits.
			bool isAnyStructureExposed = IsAnyStructureExposed;
			DamageLocation(hitInfo, (BuildingLocation)hitLocation, weapon, damageAmount, directStructureDamage);
			if (!isAnyStructureExposed && IsAnyStructureExposed)
			{
				Combat.MessageCenter.PublishMessage(new FloatieMessage(hitInfo.attackerId, GUID, Strings.T("STRUCTURE EXPOSED"), FloatieMessage.MessageNature.CriticalHit));
				Combat.MessageCenter.PublishMessage(new OnStructureExposedMessage(hitInfo.attackerId, GUID));
			}
		}

		/// <summary>
		/// Spends normal damage on armor first and sends the overflow into structure, then applies
		/// direct structure damage, which skips armor. Armor 30, structure 50, damage 40, direct 5:
		/// armor goes to 0, structure to 40, then to 35, and the message reports 45. None or
		/// Invalid returns false with no message.
		/// </summary>
		private bool DamageLocation(WeaponHitInfo hitInfo, BuildingLocation bLoc, Weapon weapon, float totalArmorDamage, float directStructureDamage)
		{
			if (bLoc == BuildingLocation.None || bLoc == BuildingLocation.Invalid)
			{
				return false;
			}
			AttackDirector.AttackSequence attackSequence = Combat.AttackDirector.GetAttackSequence(hitInfo.attackSequenceId);
			if (attackSequence != null)
			{
				attackSequence.FlagAttackDidDamage(GUID);
			}
			if (damageLogger.IsLogEnabled)
			{
				damageLogger.Log(string.Format("{0} takes {1} Damage to its {2} from {3} (ID {4})", Description.Name, totalArmorDamage, bLoc, weapon.Name, hitInfo.attackWeaponIndex));
			}
			float remainingDamage = totalArmorDamage;
			float remainingDirectDamage = directStructureDamage;
			float currentArmor = GetCurrentArmor(bLoc);
			if (currentArmor > 0f)
			{
				float appliedArmorDamage = Mathf.Min(totalArmorDamage, currentArmor);
				if (attackLogger.IsLogEnabled)
				{
					attackLogger.Log(string.Format("SEQ:{0}: WEAP:{1} HITLOC: {2} ({3}) Armor damage: {4}", hitInfo.attackSequenceId, hitInfo.attackWeaponIndex, (int)bLoc, bLoc, appliedArmorDamage));
				}
				if (damageLogger.IsLogEnabled)
				{
					damageLogger.Log($"==== Armor Damage: {appliedArmorDamage} / {currentArmor}");
				}
				ApplyArmorStatDamage(bLoc, appliedArmorDamage, hitInfo);
				remainingDamage = totalArmorDamage - appliedArmorDamage;
			}
			// When armor absorbed everything and there is no direct damage, only the armor amount
			// is reported.
			if (remainingDamage <= 0f && remainingDirectDamage <= 0f)
			{
				Combat.MessageCenter.PublishMessage(new TakeDamageMessage(hitInfo.attackerId, GUID, totalArmorDamage, bLoc));
				return true;
			}
			float currentStructure = GetCurrentStructure(bLoc);
			// If structure is already zero, nothing more is applied, but the message below still
			// reports the full incoming total.
			if (currentStructure > 0f)
			{
				float appliedStructureDamage = Mathf.Min(remainingDamage, currentStructure);
				if (attackLogger.IsLogEnabled)
				{
					attackLogger.Log(string.Format("SEQ:{0}: WEAP:{1} HITLOC: {2} ({3}) Structure damage: {4}", hitInfo.attackSequenceId, hitInfo.attackWeaponIndex, (int)bLoc, bLoc, appliedStructureDamage));
				}
				if (damageLogger.IsLogEnabled)
				{
					damageLogger.Log($"==== Structure Damage: {appliedStructureDamage} / {currentStructure}");
				}
				ApplyStructureStatDamage(bLoc, appliedStructureDamage, hitInfo);
				remainingDamage -= appliedStructureDamage;
				// Re-read so direct damage is capped by the structure left after the overflow,
				// never driving the stat below zero.
				currentStructure = GetCurrentStructure(bLoc);
				float appliedDirectDamage = Mathf.Min(remainingDirectDamage, currentStructure);
				if (attackLogger.IsLogEnabled)
				{
					attackLogger.Log(string.Format("SEQ:{0}: WEAP:{1} HITLOC: {2} ({3}) Structure damage: {4}", hitInfo.attackSequenceId, hitInfo.attackWeaponIndex, (int)bLoc, bLoc, appliedDirectDamage));
				}
				if (damageLogger.IsLogEnabled)
				{
					damageLogger.Log($"==== Structure Damage: {appliedDirectDamage} / {currentStructure}");
				}
				ApplyStructureStatDamage(bLoc, appliedDirectDamage, hitInfo);
				remainingDirectDamage -= appliedDirectDamage;
				// Death is only flagged here; handling it is left to ResolveWeaponDamage and
				// HandleDeath.
				if (GetCurrentStructure(bLoc) <= 0f)
				{
					FlagForDeath("Location Destroyed: " + bLoc, DeathMethod.VehicleLocationDestroyed, DamageType.Weapon, (int)bLoc, hitInfo.stackItemUID, hitInfo.attackerId, isSilent: false);
				}
			}
			Combat.MessageCenter.PublishMessage(new TakeDamageMessage(hitInfo.attackerId, GUID, totalArmorDamage + directStructureDamage, bLoc));
			return true;
		}

		private void ShowFloatie(string sourceGuid, BuildingLocation location, FloatieMessage.MessageNature nature, string dmgText, float fontSize)
		{
			if (GameRep != null)
			{
				// Jitters the floatie by a random point within 5 units of the hit position, so
				// repeated numbers do not stack on one spot. Nothing shows without a rep.
				Vector3 hitPosition = GameRep.GetHitPosition((int)location);
				Vector3 insideUnitSphere = UnityEngine.Random.insideUnitSphere;
				hitPosition += insideUnitSphere * 5f;
				FloatieMessage message = new FloatieMessage(sourceGuid, GUID, dmgText, fontSize, nature, hitPosition.x, hitPosition.y, hitPosition.z);
				Combat.MessageCenter.PublishMessage(message);
			}
		}

		private void ApplyArmorStatDamage(BuildingLocation location, float damage, WeaponHitInfo hitInfo)
		{
			// The subtraction is credited to the attacker and stack item, so the stat history
			// records who removed the armor.
			statCollection.ModifyStat(hitInfo.attackerId, hitInfo.stackItemUID, GetStringForArmorLocation(location), StatCollection.StatOperation.Float_Subtract, damage);
			OnArmorDamaged((int)location, hitInfo, damage);
		}

		private void ApplyStructureStatDamage(BuildingLocation location, float damage, WeaponHitInfo hitInfo)
		{
			statCollection.ModifyStat(hitInfo.attackerId, hitInfo.stackItemUID, GetStringForStructureLocation(location), StatCollection.StatOperation.Float_Subtract, damage);
			OnStructureDamaged(hitInfo, damage);
			// Must follow the subtraction, since the level is derived from current structure.
			// Persistent damage VFX play only when the level rose and is non-negative.
			LocationDamageLevel previousDamageLevel = UpdateLocationDamageLevel(location, hitInfo.attackerId, hitInfo.stackItemUID);
			LocationDamageLevel newDamageLevel = GetLocationDamageLevel(location);
			if (GameRep != null && newDamageLevel > previousDamageLevel && (int)newDamageLevel >= 0)
			{
				GameRep.PlayPersistentDamageVFX((int)location);
			}
		}

		public override void ResolveWeaponDamage(WeaponHitInfo hitInfo)
		{
			// IsDead includes structure at zero and earlier death handling, so this can flag a
			// turret whose damage already flagged it.
			if (IsDead)
			{
				FlagForDeath("Turret Destroyed", DeathMethod.CenterTorsoDestruction, DamageType.Weapon, 1, hitInfo.stackItemUID, hitInfo.attackerId, isSilent: false);
			}
		}

		/// <summary>
		/// The melee overload ignores the weapon and attack type and resolves like any other hit.
		/// </summary>
		public override void ResolveWeaponDamage(WeaponHitInfo hitInfo, Weapon weapon, MeleeAttackType meleeAttackType)
		{
			ResolveWeaponDamage(hitInfo);
		}

		public override void ResolveAttackSequence(string sourceID, int sequenceID, int stackItemID, AttackDirection attackDirection)
		{
			base.ResolveAttackSequence(sourceID, sequenceID, stackItemID, attackDirection);
			// The effect manager is told after the base sequence resolution completes.
			Combat.EffectManager.OnAttackComplete(this);
		}

		public void NukeTurret(Vector3 attackDirection, WeaponHitInfo hitInfo, bool wasAmmoExplosion)
		{
			attackLogger.LogWarning(DisplayName + ":  destroyed");
			// Subtracts exactly the remaining structure, which drives the damage level to
			// Destroyed. The turret is then flagged and its death handled at once, with no wait
			// for attack resolution.
			ApplyStructureStatDamage(BuildingLocation.Structure, GetCurrentStructure(BuildingLocation.Structure), hitInfo);
			FlagForDeath("Turret Destroyed", DeathMethod.CenterTorsoDestruction, DamageType.Weapon, 1, hitInfo.stackItemUID, hitInfo.attackerId, isSilent: false);
			HandleDeath(hitInfo.attackerId);
		}

		public override List<IStackSequence> OnNewRound(int round)
		{
			List<IStackSequence> list = base.OnNewRound(round);
			// A turret with no weapons keeps this false, so it falls into the out-of-ammo branch
			// at the start of a round.
			bool anyWeaponHasAmmo = false;
			for (int i = 0; i < Weapons.Count; i++)
			{
				if (Weapons[i].HasAmmo)
				{
					anyWeaponHasAmmo = true;
					break;
				}
			}
			if (!IsDead && !anyWeaponHasAmmo)
			{
				list.Add(new ShowActorInfoSequence(this, "OUT OF AMMO", FloatieMessage.MessageNature.Debuff, false));
				// Out-of-ammo death is credited to the turret's own GUID and handled immediately,
				// after the info sequence is queued for display.
				FlagForDeath("Out of Ammo", DeathMethod.Unknown, DamageType.Unknown, 1, -1, "", isSilent: false);
				HandleDeath(GUID);
			}
			return list;
		}

		public override void HandleDeath(string attackerGUID)
		{
			// Runs once only: it requires a prior FlagForDeath and skips if death was already
			// handled, so callers may invoke it freely.
			if (IsFlaggedForDeath && !HasHandledDeath)
			{
				base.HandleDeath(attackerGUID);
				attackLogger.Log(Description.Name + " HAS DIED. EXPLOSIONS GO HERE");
				if (GameRep != null)
				{
					GameRep.HandleDeath(DeathMethod, _deathLocation);
				}
			}
		}

		/// <summary>
		/// Component effects are cancelled before the base actor's, and restarted in the same order
		/// below.
		/// </summary>
		public override void CancelCreatedEffects()
		{
			foreach (MechComponent component in allComponents)
			{
				component.CancelCreatedEffects(false);
			}
			_ = pilot;
			base.CancelCreatedEffects();
		}

		public override void RestartCreatedEffects()
		{
			foreach (MechComponent component in allComponents)
			{
				component.RestartPassiveEffects(false);
			}
			_ = pilot;
			base.RestartCreatedEffects();
		}

		public override TagSet GetStaticUnitTags()
		{
			return TurretDef.TurretTags;
		}

		public override void AddToTeam(Team team)
		{
			base.AddToTeam(team);
			pilot.AddToTeam(team);
			// GameRep is dereferenced without a null check, so InitGameRep must have run before
			// the turret joins a team.
			GameRep.SetHighlightColor(Combat, team);
		}

		public override void RemoveFromTeam()
		{
			base.RemoveFromTeam();
			pilot.RemoveFromTeam();
		}

		public override void DEBUG_KillActor()
		{
			// Structure is forced to zero first, so IsDead holds before the base kill runs.
			statCollection.ModifyStat("-1", -1, GetStringForStructureLocation(BuildingLocation.Structure), StatCollection.StatOperation.Set, 0f);
			base.DEBUG_KillActor();
		}

		/// <summary>
		/// Same armor-then-structure split as DamageLocation, but with no direct damage and a
		/// default hit info. The damage message is published before any stat changes. The method
		/// ends with HandleDeath, which acts only if structure reached zero and flagged death.
		/// </summary>
		public bool DEBUG_DamageLocation(BuildingLocation bLoc, float totalDamage, AbstractActor attacker = null)
		{
			if (bLoc == BuildingLocation.None || bLoc == BuildingLocation.Invalid)
			{
				attackLogger.LogWarning("Turret unable to take damage in invalid location " + bLoc);
				return false;
			}
			// A null attacker is credited as "DEBUG".
			string attackerId = attacker == null ? "DEBUG" : attacker.GUID;
			attackLogger.Log(Description.Name + " DamageLocation: Debug deals " + totalDamage + " damage to " + bLoc);
			Combat.MessageCenter.PublishMessage(new TakeDamageMessage("DEBUG_DamageLocation", GUID, totalDamage, bLoc));
			float remainingDamage = totalDamage;
			float currentArmor = GetCurrentArmor(bLoc);
			if (currentArmor > 0f)
			{
				float armorDamage = Mathf.Min(totalDamage, currentArmor);
				attackLogger.Log(DisplayName + ": " + bLoc + " takes " + armorDamage + " armor damage");
				ApplyArmorStatDamage(bLoc, armorDamage, default);
				remainingDamage = totalDamage - armorDamage;
			}
			if (remainingDamage <= 0f)
			{
				return true;
			}
			float currentStructure = GetCurrentStructure(bLoc);
			if (currentStructure > 0f)
			{
				float structureDamage = Mathf.Min(remainingDamage, currentStructure);
				attackLogger.Log(DisplayName + ": " + bLoc + " takes " + structureDamage + " structure damage");
				ApplyStructureStatDamage(bLoc, structureDamage, default);
				remainingDamage -= structureDamage;
				if (GetCurrentStructure(bLoc) <= 0f)
				{
					FlagForDeath("Location Destroyed: " + bLoc, DeathMethod.VehicleLocationDestroyed, DamageType.Weapon, (int)bLoc, -1, attackerId, isSilent: false);
				}
			}
			HandleDeath(attackerId);
			return true;
		}

		public override void SecondaryInit()
		{
			// Refreshes the rep's surface type, then re-adds the turret to its current team, which
			// also colours the rep's highlight.
			GameRep.RefreshSurfaceType(true);
			AddToTeam(team);
		}

		public override void InitFromSave(DataManager dataManager)
		{
			base.InitFromSave(dataManager);
			// The def's save initialisation runs after the base actor's, with the same data
			// manager.
			TurretDef.InitFromSave(dataManager);
		}

		public override void Hydrate(Save.Test.SerializableReferenceContainer references, CombatGameState loadedState)
		{
			base.Hydrate(references, loadedState);
			TurretDef = references.GetItem<TurretDef>(this, "TurretDef");
			pilot = references.GetItem<Pilot>(this, "Pilot");
			// A save with no pilot leaves pilot null, which IsDead and InitStats do not tolerate.
			if (pilot != null)
			{
				pilot.Hydrate(loadedState, references);
			}
		}

		public override void Dehydrate(Save.Test.SerializableReferenceContainer references)
		{
			base.Dehydrate(references);
			references.AddItem(this, "TurretDef", TurretDef);
			// The pilot dehydrates its own state before its reference is stored; a null pilot is
			// still stored as a reference.
			if (pilot != null)
			{
				pilot.Dehydrate(references);
			}
			references.AddItem(this, "Pilot", pilot);
		}
	}
}
