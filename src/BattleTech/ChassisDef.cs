/*
 * Holds the definition of a mech chassis: its stats, its body locations, its fixed equipment and
 * the IDs of the movement, pathing and hardpoint definitions it depends on. An instance is filled
 * by FromJSON or by a constructor, and FromJSON and the copy constructor then index the Locations
 * array into the eight per-location properties. Loading runs in two phases through the data
 * manager. GatherDependencies queues the icon, the definitions and, above a request weight of 10,
 * the prefabs, and registers Refresh as the completion callback; DependenciesLoaded is then
 * checked until every resource exists. Refresh does nothing until a data manager is set, and it
 * must resolve HardpointDataDef before it can name the fixed equipment's prefabs.
 */
using System;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using BattleTech.Data;
using BattleTech.Serialization;
using fastJSON;
using ZENVORIA.Collections;
using ZENVORIA.Data;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech
{
	/// <summary>
	/// Implements IJsonTemplated through ToJSON, FromJSON and GenerateJSONTemplate, and
	/// DataManager.ILoadDependencies through GatherDependencies and DependenciesLoaded.
	/// </summary>
	public class ChassisDef : IJsonTemplated, DataManager.ILoadDependencies
	{
		[JsonSerialized]
		public FakeVector3[] LOSSourcePositions;

		[JsonSerialized]
		public FakeVector3[] LOSTargetPositions;

		/// <summary>
		/// refreshLocationReferences reads this array into Head through RightLeg, and
		/// CreateLoadoutDef returns one loadout per entry in the same order.
		/// </summary>
		[JsonSerialized]
		private LocationDef[] Locations;

		/// <summary>
		/// A null array means no fixed equipment, and each method checks for that before looping.
		/// </summary>
		[JsonSerialized]
		private MechComponentRef[] fixedEquipment;

		[NonSerialized]
		public int MechPartCount;

		/// <summary>
		/// This is the backing field for MovementCapDefID; assigning it directly, as the copy
		/// constructor does, skips the lookup that the property setter runs.
		/// </summary>
		protected string movementCapDefID;

		protected string pathingCapDefID;

		protected string hardpointDataDefID;

		private const BattleTechResourceType iconResourceType = BattleTechResourceType.Sprite;

		/// <summary>
		/// This field is not serialized, so it stays null until the DataManager property or
		/// GatherDependencies sets it; until then every Refresh method returns without resolving
		/// anything.
		/// </summary>
		[JsonIgnore]
		protected DataManager dataManager;

		public DescriptionDef Description { get; private set; }

		public string VariantName { get; private set; }

		public string StockRole { get; private set; }

		public string YangsThoughts { get; private set; }

		public string PrefabIdentifier { get; private set; }

		public string PrefabBase { get; private set; }

		public float Tonnage { get; private set; }

		public float InitialTonnage { get; private set; }

		public WeightClass weightClass { get; private set; }

		public int BattleValue { get; private set; }

		public int Heatsinks { get; private set; }

		public int TopSpeed { get; private set; }

		public int TurnRadius { get; private set; }

		public int MaxJumpjets { get; private set; }

		public float Stability { get; private set; }

		[Serialization.SerializableMember(Serialization.SerializationTarget.SaveGame)]
		public bool PunchesWithLeftArm { get; private set; }

		[Serialization.SerializableMember(Serialization.SerializationTarget.SaveGame)]
		public float EngageRangeModifier { get; private set; }

		[Serialization.SerializableMember(Serialization.SerializationTarget.SaveGame)]
		public float MeleeDamage { get; private set; }

		[Serialization.SerializableMember(Serialization.SerializationTarget.SaveGame)]
		public float MeleeInstability { get; private set; }

		[Serialization.SerializableMember(Serialization.SerializationTarget.SaveGame)]
		public float MeleeToHitModifier { get; private set; }

		[Serialization.SerializableMember(Serialization.SerializationTarget.SaveGame)]
		public float DFADamage { get; private set; }

		[Serialization.SerializableMember(Serialization.SerializationTarget.SaveGame)]
		public float DFAToHitModifier { get; private set; }

		[Serialization.SerializableMember(Serialization.SerializationTarget.SaveGame)]
		public float DFASelfDamage { get; private set; }

		[Serialization.SerializableMember(Serialization.SerializationTarget.SaveGame)]
		public float DFAInstability { get; private set; }

		/// <summary>
		/// GenerateJSONTemplate sizes this array to one entry per InstabilitySource name.
		/// </summary>
		public float[] StabilityDefenses { get; private set; }

		public float SpotterDistanceMultiplier { get; private set; }

		public float VisibilityMultiplier { get; private set; }

		public float SensorRangeMultiplier { get; private set; }

		public float Signature { get; private set; }

		public float Radius { get; private set; }

		/// <summary>
		/// Returns the internal array itself, so a caller that changes its elements changes this
		/// chassis.
		/// </summary>
		public MechComponentRef[] FixedEquipment
		{
			get
			{
				return this.fixedEquipment;
			}
		}

		public TagSet ChassisTags { get; private set; }

		public int MechPartMax { get; set; }

		/// <summary>
		/// Stores every argument as given, but it does not call refreshLocationReferences or set
		/// the LOS positions or capability IDs, so Head through RightLeg stay unset.
		/// DFAToHitModifier comes before DFADamage in the parameter list, in a different order from
		/// the property declarations.
		/// </summary>
		public ChassisDef(DescriptionDef Description, string VariantName, string StockRole, string YangsThoughts, string PrefabIdentifier, string PrefabBase, float Tonnage, float InitialTonnage, WeightClass weightClass, int BattleValue, int Heatsinks, int TopSpeed, int TurnRadius, int maxJumpjets, float Stability, float[] StabilityDefenses, float SpotterDistanceMultiplier, float VisibilityMultiplier, float SensorRangeMultiplier, float Signature, float Radius, bool PunchesWithLeftArm, float EngageRangeModifier, float MeleeDamage, float MeleeInstability, float MeleeToHitModifier, float DFAToHitModifier, float DFADamage, float DFASelfDamage, float DFAInstability, LocationDef[] Locations, MechComponentRef[] FixedEquipment, TagSet chassisTags)
		{
			this.Description = Description;
			this.VariantName = VariantName;
			this.StockRole = StockRole;
			this.YangsThoughts = YangsThoughts;
			this.PrefabIdentifier = PrefabIdentifier;
			this.PrefabBase = PrefabBase;
			this.Tonnage = Tonnage;
			this.InitialTonnage = InitialTonnage;
			this.weightClass = weightClass;
			this.BattleValue = BattleValue;
			this.Heatsinks = Heatsinks;
			this.TopSpeed = TopSpeed;
			this.TurnRadius = TurnRadius;
			this.MaxJumpjets = maxJumpjets;
			this.Stability = Stability;
			this.StabilityDefenses = StabilityDefenses;
			this.SpotterDistanceMultiplier = SpotterDistanceMultiplier;
			this.VisibilityMultiplier = VisibilityMultiplier;
			this.SensorRangeMultiplier = SensorRangeMultiplier;
			this.Signature = Signature;
			this.Radius = Radius;
			this.PunchesWithLeftArm = PunchesWithLeftArm;
			this.EngageRangeModifier = EngageRangeModifier;
			this.MeleeDamage = MeleeDamage;
			this.MeleeInstability = MeleeInstability;
			this.MeleeToHitModifier = MeleeToHitModifier;
			this.DFAToHitModifier = DFAToHitModifier;
			this.DFADamage = DFADamage;
			this.DFASelfDamage = DFASelfDamage;
			this.DFAInstability = DFAInstability;
			this.Locations = Locations;
			this.fixedEquipment = FixedEquipment;
			this.ChassisTags = chassisTags;
		}

		/// <summary>
		/// Builds new LocationDef, MechComponentRef and TagSet objects from the source's, so those
		/// can be edited without touching def. StabilityDefenses and both LOS arrays are assigned
		/// by reference, so the two instances share those arrays. The data manager and the resolved
		/// capability and hardpoint definitions are not carried over, so the copy resolves nothing
		/// until DataManager is set and Refresh runs.
		/// </summary>
		public ChassisDef(ChassisDef def)
		{
			this.Description = def.Description;
			this.VariantName = def.VariantName;
			this.StockRole = def.StockRole;
			this.YangsThoughts = def.YangsThoughts;
			this.PrefabIdentifier = def.PrefabIdentifier;
			this.PrefabBase = def.PrefabBase;
			this.Tonnage = def.Tonnage;
			this.InitialTonnage = def.InitialTonnage;
			this.weightClass = def.weightClass;
			this.BattleValue = def.BattleValue;
			this.Heatsinks = def.Heatsinks;
			this.TopSpeed = def.TopSpeed;
			this.TurnRadius = def.TurnRadius;
			this.MaxJumpjets = def.MaxJumpjets;
			this.Stability = def.Stability;
			this.StabilityDefenses = def.StabilityDefenses;
			this.SpotterDistanceMultiplier = def.SpotterDistanceMultiplier;
			this.VisibilityMultiplier = def.VisibilityMultiplier;
			this.SensorRangeMultiplier = def.SensorRangeMultiplier;
			this.Signature = def.Signature;
			this.Radius = def.Radius;
			this.PunchesWithLeftArm = def.PunchesWithLeftArm;
			this.EngageRangeModifier = def.EngageRangeModifier;
			this.MeleeDamage = def.MeleeDamage;
			this.MeleeInstability = def.MeleeInstability;
			this.MeleeToHitModifier = def.MeleeToHitModifier;
			this.DFAToHitModifier = def.DFAToHitModifier;
			this.DFADamage = def.DFADamage;
			this.DFASelfDamage = def.DFASelfDamage;
			this.DFAInstability = def.DFAInstability;
			this.LOSSourcePositions = def.LOSSourcePositions;
			this.LOSTargetPositions = def.LOSTargetPositions;
			if (def.Locations != null)
			{
				this.Locations = new LocationDef[def.Locations.Length];
				for (int i = 0; i < def.Locations.Length; i++)
				{
					LocationDef source = def.Locations[i];
					this.Locations[i] = new LocationDef(source);
				}
			}
			if (def.fixedEquipment != null)
			{
				this.fixedEquipment = new MechComponentRef[def.fixedEquipment.Length];
				for (int j = 0; j < def.fixedEquipment.Length; j++)
				{
					this.fixedEquipment[j] = new MechComponentRef(def.fixedEquipment[j], null);
				}
			}
			this.ChassisTags = new TagSet(def.ChassisTags);
			// These assignments go to the fields, not the properties, so no Refresh method runs
			// here; none could resolve anything yet, because the copy has no data manager.
			this.movementCapDefID = def.movementCapDefID;
			this.pathingCapDefID = def.pathingCapDefID;
			this.hardpointDataDefID = def.hardpointDataDefID;
			// This call has to come after the Locations rebuild so that Head through RightLeg
			// point at the copy's own LocationDef objects, not at def's.
			this.refreshLocationReferences();
		}

		/// <summary>
		/// Replaces only PrefabIdentifier after the full copy; PrefabBase is kept, so
		/// RefreshInventory still builds hardpoint prefab names from the source's base.
		/// </summary>
		public ChassisDef(ChassisDef def, string prefabOverride) : this(def)
		{
			this.PrefabIdentifier = prefabOverride;
		}

		/// <summary>
		/// Leaves every member at its default value; FromJSON is what fills such an instance and
		/// indexes its locations.
		/// </summary>
		public ChassisDef()
		{
		}

		/// <summary>
		/// Format index 10, labelled VisionRange, is filled from SensorRangeMultiplier.
		/// StabilityDefenses is an array, so it is formatted as its type name rather than its
		/// values.
		/// </summary>
		public override string ToString()
		{
			return string.Format("[ChassisDef: Description={0}, PrefabIdentifier= {1}, Tonnage={2}, InitialTonnage={3} Heatsinks={4}, TopSpeed={5}, TurnRadius={6}, Stability={7}, StabilityDefenses={8}, Signature={9}, VisionRange={10}, Head={11}, LeftArm={12}, LeftTorso={13}, CenterTorso={14}, RightTorso={15}, RightArm={16}, LeftLeg={17}, RightLeg={18}]", new object[]
			{
				this.Description,
				this.PrefabIdentifier,
				this.Tonnage,
				this.InitialTonnage,
				this.Heatsinks,
				this.TopSpeed,
				this.TurnRadius,
				this.Stability,
				this.StabilityDefenses,
				this.Signature,
				this.SensorRangeMultiplier,
				this.Head,
				this.LeftArm,
				this.LeftTorso,
				this.CenterTorso,
				this.RightTorso,
				this.RightArm,
				this.LeftLeg,
				this.RightLeg
			});
		}

		/// <summary>
		/// Head through RightLeg are set only by refreshLocationReferences, and each stays unset
		/// when Locations has no entry for its location.
		/// </summary>
		public LocationDef Head { get; private set; }

		public LocationDef LeftArm { get; private set; }

		public LocationDef LeftTorso { get; private set; }

		public LocationDef CenterTorso { get; private set; }

		public LocationDef RightTorso { get; private set; }

		public LocationDef RightArm { get; private set; }

		public LocationDef LeftLeg { get; private set; }

		public LocationDef RightLeg { get; private set; }

		/// <summary>
		/// Walks Locations once and stores each entry in the property for its Location. When two
		/// entries share a location, the later one wins. A property with no matching entry keeps
		/// its previous value, since nothing is cleared first.
		/// </summary>
		private void refreshLocationReferences()
		{
			for (int i = 0; i < this.Locations.Length; i++)
			{
				switch (this.Locations[i].Location)
				{
				case ChassisLocations.Head:
					this.Head = this.Locations[i];
					break;
				case ChassisLocations.LeftArm:
					this.LeftArm = this.Locations[i];
					break;
				case ChassisLocations.LeftTorso:
					this.LeftTorso = this.Locations[i];
					break;
				case ChassisLocations.CenterTorso:
					this.CenterTorso = this.Locations[i];
					break;
				case ChassisLocations.RightTorso:
					this.RightTorso = this.Locations[i];
					break;
				case ChassisLocations.RightArm:
					this.RightArm = this.Locations[i];
					break;
				case ChassisLocations.LeftLeg:
					this.LeftLeg = this.Locations[i];
					break;
				case ChassisLocations.RightLeg:
					this.RightLeg = this.Locations[i];
					break;
				// Any value outside the eight body locations is logged with the chassis name and
				// skipped, so that entry stays in Locations without a property pointing at it.
				default:
					Debug.LogError("Unknown chassis location def " + this.Locations[i].Location + " found in " + this.Description.Name);
					break;
				}
			}
		}

		/// <summary>
		/// Returns the cached property for the eight body locations and default(LocationDef) for
		/// any other value.
		/// </summary>
		public LocationDef GetLocationDef(ChassisLocations loc)
		{
			switch (loc)
			{
			case ChassisLocations.Head:
				return this.Head;
			case ChassisLocations.CenterTorso:
				return this.CenterTorso;
			case ChassisLocations.LeftTorso:
				return this.LeftTorso;
			case ChassisLocations.RightTorso:
				return this.RightTorso;
			case ChassisLocations.LeftArm:
				return this.LeftArm;
			case ChassisLocations.RightArm:
				return this.RightArm;
			case ChassisLocations.LeftLeg:
				return this.LeftLeg;
			case ChassisLocations.RightLeg:
				return this.RightLeg;
			default:
				return default(LocationDef);
			}
		}

		/// <summary>
		/// Returns one LocationLoadoutDef per entry of Locations. With a stock mech, the current
		/// and assigned front and rear armor come from that mech's loadout for the same location;
		/// without one, all four are 0. Internal structure always comes from the chassis
		/// LocationDef, and every loadout starts Functional. For example, a location with
		/// InternalStructure 12 and a null stockMech gives armor 0, rear 0, structure 12f, assigned
		/// 0 and 0.
		/// </summary>
		public LocationLoadoutDef[] CreateLoadoutDef(MechDef stockMech)
		{
			LocationLoadoutDef[] loadouts = new LocationLoadoutDef[this.Locations.Length];
			for (int i = 0; i < this.Locations.Length; i++)
			{
				LocationDef locationDef = this.Locations[i];
				ChassisLocations location = locationDef.Location;
				float numArmor = 0f;
				float numRearArmor = 0f;
				float assignedArmor = 0f;
				float assignedRearArmor = 0f;
				if (stockMech != null)
				{
					LocationLoadoutDef locationLoadoutDef = stockMech.GetLocationLoadoutDef(locationDef.Location);
					numArmor = locationLoadoutDef.CurrentArmor;
					numRearArmor = locationLoadoutDef.CurrentRearArmor;
					assignedArmor = locationLoadoutDef.AssignedArmor;
					assignedRearArmor = locationLoadoutDef.AssignedRearArmor;
				}
				LocationLoadoutDef locationLoadout = new LocationLoadoutDef(location, numArmor, numRearArmor, (float)locationDef.InternalStructure, assignedArmor, assignedRearArmor, LocationDamageLevel.Functional);
				loadouts[i] = locationLoadout;
			}
			return loadouts;
		}

		/// <summary>
		/// Setting the ID at once tries to resolve MovementCapDef; if no data manager is set or the
		/// ID is unknown, the previous definition stays.
		/// </summary>
		public string MovementCapDefID
		{
			get
			{
				return this.movementCapDefID;
			}
			protected set
			{
				this.movementCapDefID = value;
				this.RefreshMovementCaps();
			}
		}

		[JsonIgnore]
		public MovementCapabilitiesDef MovementCapDef { get; protected set; }

		public string PathingCapDefID
		{
			get
			{
				return this.pathingCapDefID;
			}
			protected set
			{
				this.pathingCapDefID = value;
				this.RefreshPathingCaps();
			}
		}

		[JsonIgnore]
		public PathingCapabilitiesDef PathingCapDef { get; protected set; }

		public string HardpointDataDefID
		{
			get
			{
				return this.hardpointDataDefID;
			}
			protected set
			{
				this.hardpointDataDefID = value;
				this.RefreshHardpointData();
			}
		}

		[JsonIgnore]
		public HardpointDataDef HardpointDataDef { get; protected set; }

		/// <summary>
		/// Looks up the definition only when a data manager is present and the ID exists; otherwise
		/// MovementCapDef is left as it was and may belong to an earlier ID.
		/// </summary>
		public void RefreshMovementCaps()
		{
			if (this.dataManager != null && this.dataManager.MovementCapabilitiesDefs.Exists(this.MovementCapDefID))
			{
				this.MovementCapDef = DataManager.MovementCapabilitiesDefs.Get(this.MovementCapDefID);
			}
		}

		/// <summary>
		/// Follows the same rule as RefreshMovementCaps, here for PathingCapDef.
		/// </summary>
		public void RefreshPathingCaps()
		{
			if (this.dataManager != null && DataManager.PathingCapabilitiesDefs.Exists(this.PathingCapDefID))
			{
				this.PathingCapDef = DataManager.PathingCapabilitiesDefs.Get(this.PathingCapDefID);
			}
		}

		/// <summary>
		/// Follows the same rule as RefreshMovementCaps, here for HardpointDataDef.
		/// RefreshInventory reads the result.
		/// </summary>
		public void RefreshHardpointData()
		{
			if (this.dataManager != null && DataManager.HardpointDataDefs.Exists(this.HardpointDataDefID))
			{
				this.HardpointDataDef = DataManager.HardpointDataDefs.Get(this.HardpointDataDefID);
			}
		}

		/// <summary>
		/// For each non-null fixed component, this passes down the chassis data manager if the
		/// component has none and re-resolves its Def. If the component has no prefab name yet, it
		/// picks one from HardpointDataDef, PrefabBase and the lowercase mounted location. The same
		/// takenHardpoints list is passed by ref to every call, so each call sees whatever the
		/// earlier calls in this loop added to it.
		/// </summary>
		private void RefreshInventory()
		{
			List<string> takenHardpoints = new List<string>();
			if (this.fixedEquipment == null)
			{
				return;
			}
			foreach (MechComponentRef mechComponentRef in this.fixedEquipment)
			{
				if (mechComponentRef != null)
				{
					if (mechComponentRef.DataManager == null)
					{
						mechComponentRef.DataManager = this.dataManager;
					}
					mechComponentRef.RefreshComponentDef();
					// A name is assigned only once the Def and the hardpoint data are both
					// resolved, and hasPrefabName then keeps it fixed. A component still missing
					// either one is tried again on the next Refresh.
					if (!mechComponentRef.hasPrefabName && mechComponentRef.Def != null && this.HardpointDataDef != null)
					{
						mechComponentRef.prefabName = MechHardpointRules.GetComponentPrefabName(this.HardpointDataDef, mechComponentRef, this.PrefabBase, mechComponentRef.MountedLocation.ToString().ToLower(), ref takenHardpoints);
						mechComponentRef.hasPrefabName = true;
					}
				}
			}
		}

		[JsonIgnore]
		public DataManager DataManager
		{
			get
			{
				return this.dataManager;
			}
			set
			{
				this.dataManager = value;
			}
		}

		/// <summary>
		/// Without a data manager this returns at once. The hardpoint data has to be resolved
		/// before RefreshInventory, which needs HardpointDataDef to name the equipment prefabs.
		/// </summary>
		public void Refresh()
		{
			if (this.dataManager == null)
			{
				return;
			}
			this.RefreshMovementCaps();
			this.RefreshPathingCaps();
			this.RefreshHardpointData();
			this.RefreshInventory();
		}

		/// <summary>
		/// Returns false while any fixed component lacks a Def or a prefab name. Above weight 10 it
		/// also returns false while a non-empty prefab name is not yet in the data manager; an
		/// empty name counts as loaded, and a null array returns true.
		/// </summary>
		private bool InventoryPrefabsLoaded(uint loadWeight)
		{
			if (this.fixedEquipment != null)
			{
				for (int i = 0; i < this.fixedEquipment.Length; i++)
				{
					if (this.fixedEquipment[i].Def == null || !this.fixedEquipment[i].hasPrefabName)
					{
						return false;
					}
					if (loadWeight > 10u && !string.IsNullOrEmpty(this.fixedEquipment[i].prefabName) && !this.dataManager.Exists(BattleTechResourceType.Prefab, this.fixedEquipment[i].prefabName))
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Checks, in order, the icon sprite (skipped when the icon is empty), the hardpoint,
		/// movement and pathing definitions, and the chassis prefab when the weight is above 10. It
		/// then hands the data manager to each fixed component and checks that component's
		/// dependencies. Weight 10 skips the prefab check, while weight 11 requires
		/// PrefabIdentifier to exist. Only when every check passes does it call Refresh, so this
		/// check also resolves the definitions.
		/// </summary>
		public bool DependenciesLoaded(uint loadWeight)
		{
			if (!string.IsNullOrEmpty(this.Description.Icon) && this.dataManager != null && !this.dataManager.Exists(BattleTechResourceType.Sprite, this.Description.Icon))
			{
				return false;
			}
			if (!this.dataManager.HardpointDataDefs.Exists(this.HardpointDataDefID))
			{
				return false;
			}
			if (!this.dataManager.MovementCapabilitiesDefs.Exists(this.MovementCapDefID) || !this.dataManager.PathingCapabilitiesDefs.Exists(this.PathingCapDefID))
			{
				return false;
			}
			if (loadWeight > 10u && !DataManager.Exists(BattleTechResourceType.Prefab, this.PrefabIdentifier))
			{
				return false;
			}
			if (this.fixedEquipment != null)
			{
				foreach (DataManager.ILoadDependencies loadDependencies in this.fixedEquipment)
				{
					if (loadDependencies != null)
					{
						loadDependencies.DataManager = this.dataManager;
						if (!loadDependencies.DependenciesLoaded(loadWeight))
						{
							return false;
						}
					}
				}
			}
			// Refresh has to run here because the prefab names that InventoryPrefabsLoaded checks
			// are assigned only by RefreshInventory.
			this.Refresh();
			// The IDs existing is not enough on its own; each Refresh step must also have stored a
			// resolved definition.
			bool hasHardpointData = this.HardpointDataDef != null;
			bool hasMovementCap = this.MovementCapDef != null;
			bool hasPathingCap = this.PathingCapDef != null;
			return hasHardpointData && hasMovementCap && hasPathingCap && this.InventoryPrefabsLoaded(loadWeight);
		}

		/// <summary>
		/// Stores the data manager on itself and on every fixed component first, so that their
		/// dependency checks can use it. Components that are not yet loaded add their own
		/// dependencies to the same request.
		/// </summary>
		public void GatherDependencies(DataManager dataManager, DataManager.DependencyLoadRequest dependencyLoad, uint activeRequestWeight)
		{
			this.DataManager = dataManager;
			if (this.fixedEquipment != null)
			{
				foreach (MechComponentRef mechComponentRef in this.fixedEquipment)
				{
					mechComponentRef.DataManager = dataManager;
				}
			}
			if (this.fixedEquipment != null)
			{
				for (int i = 0; i < this.fixedEquipment.Length; i++)
				{
					DataManager.ILoadDependencies loadDependencies = this.fixedEquipment[i];
					if (!loadDependencies.DependenciesLoaded(activeRequestWeight))
					{
						loadDependencies.GatherDependencies(dataManager, dependencyLoad, activeRequestWeight);
					}
				}
			}
			// Chassis and equipment prefabs are requested only above weight 10, the same threshold
			// DependenciesLoaded and InventoryPrefabsLoaded apply.
			if (activeRequestWeight > 10u)
			{
				dependencyLoad.RequestResource(BattleTechResourceType.Prefab, this.PrefabIdentifier);
			}
			dependencyLoad.RequestResource(BattleTechResourceType.Sprite, this.Description.Icon);
			dependencyLoad.RequestResource(BattleTechResourceType.HardpointDataDef, this.HardpointDataDefID);
			dependencyLoad.RequestResource(BattleTechResourceType.MovementCapabilitiesDef, this.MovementCapDefID);
			dependencyLoad.RequestResource(BattleTechResourceType.PathingCapabilitiesDef, this.PathingCapDefID);
			// Each request uses prefabName as it is currently stored; RefreshInventory is what
			// assigns that name.
			this.RequestInventoryPrefabs(dependencyLoad, activeRequestWeight);
			// Refresh runs once the request completes, so the definitions are resolved and the
			// equipment prefab names are assigned at that point.
			dependencyLoad.RegisterLoadCompleteCallback(new Action(this.Refresh));
		}

		/// <summary>
		/// Returns at weight 10 or below. Above that, it requests a prefab only for components
		/// whose Def is already resolved.
		/// </summary>
		private void RequestInventoryPrefabs(DataManager.DependencyLoadRequest dependencyLoad, uint activeRequestWeight)
		{
			if (activeRequestWeight <= 10u)
			{
				return;
			}
			if (this.fixedEquipment != null)
			{
				for (int i = 0; i < this.fixedEquipment.Length; i++)
				{
					if (this.fixedEquipment[i].Def != null)
					{
						dependencyLoad.RequestResource(BattleTechResourceType.Prefab, this.fixedEquipment[i].prefabName);
					}
				}
			}
		}

		public string ToJSON()
		{
			return JSONSerializationUtility.ToJSON<ChassisDef>(this);
		}

		/// <summary>
		/// After deserializing into this instance, it rebuilds Head through RightLeg so they point
		/// at the LocationDef objects that were just read.
		/// </summary>
		public void FromJSON(string json)
		{
			JSONSerializationUtility.FromJSON<ChassisDef>(this, json);
			this.refreshLocationReferences();
		}

		/// <summary>
		/// Serializes a placeholder chassis: empty strings, zero tonnage, LIGHT weight class,
		/// Stability 100, all three multipliers 1, Radius 8, melee damage and instability 1, DFA
		/// damage, self-damage and instability 1, no fixed equipment and empty tags.
		/// </summary>
		public string GenerateJSONTemplate()
		{
			// Gives one stability defense slot per InstabilitySource name.
			int count = Enum.GetNames(typeof(InstabilitySource)).Length;
			float[] stabilityDefenses = new float[count];
			for (int i = 0; i < count; i++)
			{
				stabilityDefenses[i] = 0f;
			}
			ChassisLocations[] locationIds = new ChassisLocations[]
			{
				ChassisLocations.Head,
				ChassisLocations.LeftArm,
				ChassisLocations.LeftTorso,
				ChassisLocations.CenterTorso,
				ChassisLocations.RightTorso,
				ChassisLocations.RightArm,
				ChassisLocations.LeftLeg,
				ChassisLocations.RightLeg
			};
			// count is reused here for the eight body locations.
			count = locationIds.Length;
			LocationDef[] locations = new LocationDef[count];
			for (int j = 0; j < count; j++)
			{
				// Each placeholder location gets a single hardpoint of weapon category ID 0 and
				// zero for every numeric value.
				locations[j] = new LocationDef(new HardpointDef[]
				{
					new HardpointDef(WeaponCategoryEnumeration.GetWeaponCategoryByID(0), false)
				}, locationIds[j], 0f, 0, 0f, 0f, 0f);
			}
			return JSONSerializationUtility.ToJSON<ChassisDef>(new ChassisDef(new DescriptionDef(), "", "", "", "", "", 0f, 0f, WeightClass.LIGHT, 0, 0, 0, 0, 0, 100f, stabilityDefenses, 1f, 1f, 1f, 0f, 8f, false, 0f, 1f, 1f, 0f, 0f, 1f, 1f, 1f, locations, new MechComponentRef[0], new TagSet()));
		}
	}
}
