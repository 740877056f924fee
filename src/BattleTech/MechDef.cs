/*
 * Holds one mech's build and derives its state from it: a chassis reference, per-location armor
 * and structure loadouts, a component inventory, tags, and three built-in attack component refs,
 * from which it computes destruction, damage, armor and structure totals and battle value.
 * Constructors and CopyFrom fill the fields, then run CreateMeleeWeaponRefs,
 * InsertFixedEquipmentIntoInventory, RefreshLocationReferences and RefreshBattleValue in that
 * order. Loading has two phases: GatherDependencies hands the DataManager to every part and queues
 * missing chassis, heraldry, component and prefab resources, and DependenciesLoaded is polled
 * until they resolve, refreshing chassis, inventory and battle value as it goes. The named
 * location properties are not serialized, so they are rebuilt from Locations after JSON or save
 * loads.
 */
using BattleTech.Save;
using BattleTech.Save.SaveGameStructure;
using BattleTech.Data;
using fastJSON;
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Serialization;

using BattleTech.Save.Test;
using UnityEngine;

namespace BattleTech {
    [SerializableContract("MechDef")]
    public class MechDef : PilotableActorDef, DataManager.ILoadDependencies, ZENVORIA.Util.IJsonTemplated {
        [JsonIgnore]
        public const int MECHDEF_VERSION = 1;

        [JsonIgnore]
        [SerializableMember(SerializationTarget.SaveGame)]
        public StatCollection Stats = new StatCollection();

        [JsonIgnore]
        private ChassisDef _chassisDef;
        /// <summary>
        /// The setter wraps the assigned chassis when a prefabOverride is set and a DataManager is
        /// available. It builds a new ChassisDef from the value and the allowed prefab id that
        /// Unlocks maps the override to, so the getter returns that new object rather than the one
        /// assigned. Otherwise the value is stored as is. The check happens at assignment time, so
        /// setting prefabOverride later has no effect until Chassis is assigned again.
        /// </summary>
        public ChassisDef Chassis {
            get { return this._chassisDef; }
            set {
                if (!string.IsNullOrEmpty(this.prefabOverride) && this.dataManager != null) {
                    this._chassisDef = new ChassisDef(value,
                                       this.dataManager.Unlocks.GetAllowedPrefabIdFromPrefabId(this.prefabOverride));
                } else {
                    this._chassisDef = value;
                }
            }
        }

        /// <summary>
        /// Read only by the Chassis setter. It is saved and JSON-serialized, so it takes effect
        /// again whenever RefreshChassis or ForceChassis assigns a chassis while a DataManager is
        /// set.
        /// </summary>
        [JsonSerialized]
        [SerializableMember(SerializationTarget.SaveGame)]
        public string prefabOverride;

        /// <summary>
        /// Serialized to JSON and save games. Head through RightLeg are cached views into this
        /// array, so RefreshLocationReferences must run whenever the array is replaced.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        [JsonSerialized]
        private LocationLoadoutDef[] Locations;

        /// <summary>
        /// Serialized to JSON only, since save games carry it through Dehydrate and Hydrate as a
        /// reference list. Chassis fixed equipment sits at the front once
        /// InsertFixedEquipmentIntoInventory has run.
        /// </summary>
        [JsonSerialized]
        private MechComponentRef[] inventory;
        public MechComponentRef[] Inventory {
            get {
                return this.inventory;
            }
        }

        [JsonSerialized]
        private int simGameMechPartCost;
        /// <summary>
        /// The stock-based constructor copies this from the stock mech, and the shell constructor
        /// sets it to zero.
        /// </summary>
        public int SimGameMechPartCost {
            get { return this.simGameMechPartCost; }
        }

        public string Name {
            get { return this.Description.Name; }
        }

        /// <summary>
        /// These are set only by RefreshLocationReferences and stay null until it runs.
        /// GetLocationLoadoutDef, the armor and structure totals and ResetArmorToAssigned read them
        /// directly.
        /// </summary>
        [JsonIgnore]
        public LocationLoadoutDef Head { get; private set; }
        [JsonIgnore]
        public LocationLoadoutDef LeftArm { get; private set; }
        [JsonIgnore]
        public LocationLoadoutDef LeftTorso { get; private set; }
        [JsonIgnore]
        public LocationLoadoutDef CenterTorso { get; private set; }
        [JsonIgnore]
        public LocationLoadoutDef RightTorso { get; private set; }
        [JsonIgnore]
        public LocationLoadoutDef RightArm { get; private set; }
        [JsonIgnore]
        public LocationLoadoutDef LeftLeg { get; private set; }
        [JsonIgnore]
        public LocationLoadoutDef RightLeg { get; private set; }

        public void SetLocations(LocationLoadoutDef[] def) {
            this.Locations = def;
            this.RefreshLocationReferences();
        }

        /// <summary>
        /// Maps each entry to its named property by its Location value, so array order does not
        /// matter. Nothing is cleared first: a location missing from the array keeps its previous
        /// reference, and when two entries share a location the later one wins. Unknown locations
        /// are logged and ignored, and a null array leaves every property unchanged.
        /// </summary>
        private void RefreshLocationReferences() {
            if (this.Locations != null) {
                for (int i = 0; i < this.Locations.Length; i++) {
                    switch (this.Locations[i].Location) {
                        case ChassisLocations.Head:
                            Head = this.Locations[i];
                            break;
                        case ChassisLocations.LeftArm:
                            LeftArm = this.Locations[i];
                            break;
                        case ChassisLocations.LeftTorso:
                            LeftTorso = this.Locations[i];
                            break;
                        case ChassisLocations.CenterTorso:
                            CenterTorso = this.Locations[i];
                            break;
                        case ChassisLocations.RightTorso:
                            RightTorso = this.Locations[i];
                            break;
                        case ChassisLocations.RightArm:
                            RightArm = this.Locations[i];
                            break;
                        case ChassisLocations.LeftLeg:
                            LeftLeg = this.Locations[i];
                            break;
                        case ChassisLocations.RightLeg:
                            RightLeg = this.Locations[i];
                            break;
                        default:
                            UnityEngine.Debug.LogError(
                                "Unknown chassis location def " + this.Locations[i].Location + " found in " +
                                this.Description.Name);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// A location counts as destroyed once its current internal structure is zero or below, and
        /// armor plays no part. Its named property must already be set, because the loadout is
        /// dereferenced directly.
        /// </summary>
        public bool IsLocationDestroyed(ChassisLocations loc) {
            LocationLoadoutDef locationLoadoutDef = this.GetLocationLoadoutDef(loc);
            return locationLoadoutDef.CurrentInternalStructure <= 0f;
        }

        /// <summary>
        /// Damaged means current structure is below the chassis value for that location; armor loss
        /// alone does not count. Example: structure 18 against a chassis value of 20 is damaged,
        /// while 20 of 20 is not.
        /// </summary>
        public bool IsLocationDamaged(ChassisLocations loc) {
            LocationLoadoutDef locationLoadoutDef = this.GetLocationLoadoutDef(loc);
            LocationDef chassisLocationDef = this.GetChassisLocationDef(loc);
            return locationLoadoutDef.CurrentInternalStructure < chassisLocationDef.InternalStructure;
        }

        /// <summary>
        /// True when the head or centre torso is destroyed, or when both legs are. Losing one leg,
        /// an arm or a side torso alone leaves it false.
        /// </summary>
        public bool IsDestroyed {
            get {
                return (this.IsLocationDestroyed(ChassisLocations.Head)
                        || this.IsLocationDestroyed(ChassisLocations.CenterTorso))
                        || (this.IsLocationDestroyed(ChassisLocations.LeftLeg)
                            && this.IsLocationDestroyed(ChassisLocations.RightLeg));
            }
        }

        /// <summary>
        /// True if any of the eight locations has lost internal structure according to
        /// IsLocationDamaged; armor is ignored.
        /// </summary>
        public bool IsDamaged {
            get {
                return ((((this.IsLocationDamaged(ChassisLocations.Head)
                          || this.IsLocationDamaged(ChassisLocations.CenterTorso))
                         || (this.IsLocationDamaged(ChassisLocations.RightTorso)
                             || this.IsLocationDamaged(ChassisLocations.LeftTorso)))
                        || ((this.IsLocationDamaged(ChassisLocations.RightArm)
                             || this.IsLocationDamaged(ChassisLocations.LeftArm))
                            || (this.IsLocationDamaged(ChassisLocations.RightLeg)
                                || this.IsLocationDamaged(ChassisLocations.LeftLeg)))));
            }
        }

        /// <summary>
        /// Scans only the inventory array, so the three built-in attack refs are never counted.
        /// </summary>
        public bool HasDestroyedComponents {
            get {
                for (int i = 0; i < this.inventory.Length; i++) {
                    if (this.inventory[i].DamageLevel == ComponentDamageLevel.Destroyed) {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Returns the cached named property. It therefore yields null before
        /// RefreshLocationReferences has run, for a location absent from Locations, and for None or
        /// any value outside the eight.
        /// </summary>
        public LocationLoadoutDef GetLocationLoadoutDef(ChassisLocations loc) {
            switch (loc) {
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
                    return null;
            }
        }

        /// <summary>
        /// For None, it logs and returns a fresh default LocationDef instead of asking the chassis.
        /// Every other value is passed to Chassis, which must be set.
        /// </summary>
        public LocationDef GetChassisLocationDef(ChassisLocations location) {
            if (location == ChassisLocations.None) {
                UnityEngine.Debug.LogError("The chassis location passed is not valid");
                return new LocationDef();
            }
            return this.Chassis.GetLocationDef(location);
        }

        /// <summary>
        /// Sums front armor for all eight locations plus rear armor for the three torsos, eleven
        /// terms in all. The head, arms and legs contribute no rear value.
        /// </summary>
        public float MechDefCurrentArmor {
            get {
                return ((((((((((this.Head.CurrentArmor + this.LeftArm.CurrentArmor)
                                    + this.LeftTorso.CurrentArmor)
                                    + this.LeftTorso.CurrentRearArmor)
                                    + this.CenterTorso.CurrentArmor)
                                    + this.CenterTorso.CurrentRearArmor)
                                    + this.RightTorso.CurrentArmor)
                                    + this.RightTorso.CurrentRearArmor)
                                    + this.RightArm.CurrentArmor)
                                    + this.LeftLeg.CurrentArmor)
                                    + this.RightLeg.CurrentArmor);
            }
        }

        /// <summary>
        /// Uses the same eleven terms as MechDefCurrentArmor, with assigned values in place of
        /// current ones.
        /// </summary>
        public float MechDefAssignedArmor {
            get {
                return ((((((((((this.Head.AssignedArmor + this.LeftArm.AssignedArmor)
                                    + this.LeftTorso.AssignedArmor)
                                    + this.LeftTorso.AssignedRearArmor)
                                    + this.CenterTorso.AssignedArmor)
                                    + this.CenterTorso.AssignedRearArmor)
                                    + this.RightTorso.AssignedArmor)
                                    + this.RightTorso.AssignedRearArmor)
                                    + this.RightArm.AssignedArmor)
                                    + this.LeftLeg.AssignedArmor)
                                    + this.RightLeg.AssignedArmor);
            }
        }

        /// <summary>
        /// Computes the ceiling from the chassis, using the same eleven front and rear terms read
        /// from the chassis location maxima rather than from this mech's loadouts.
        /// </summary>
        public float MechDefAbsoluteMaxArmor {
            get {
                return ((((((((((this.Chassis.Head.MaxArmor + this.Chassis.LeftArm.MaxArmor)
                                    + this.Chassis.LeftTorso.MaxArmor)
                                    + this.Chassis.LeftTorso.MaxRearArmor)
                                    + this.Chassis.CenterTorso.MaxArmor)
                                    + this.Chassis.CenterTorso.MaxRearArmor)
                                    + this.Chassis.RightTorso.MaxArmor)
                                    + this.Chassis.RightTorso.MaxRearArmor)
                                    + this.Chassis.RightArm.MaxArmor)
                                    + this.Chassis.LeftLeg.MaxArmor)
                                    + this.Chassis.RightLeg.MaxArmor);
            }
        }

        /// <summary>
        /// Sums current internal structure over the eight locations; structure has no front and
        /// rear split.
        /// </summary>
        public float MechDefCurrentStructure {
            get {
                return (((((((this.Head.CurrentInternalStructure + this.LeftArm.CurrentInternalStructure)
                                    + this.LeftTorso.CurrentInternalStructure)
                                    + this.CenterTorso.CurrentInternalStructure)
                                    + this.RightTorso.CurrentInternalStructure)
                                    + this.RightArm.CurrentInternalStructure)
                                    + this.LeftLeg.CurrentInternalStructure)
                                    + this.RightLeg.CurrentInternalStructure);
            }
        }

        /// <summary>
        /// Sums the chassis structure for the same eight locations, the ceiling that
        /// MechDefCurrentStructure is measured against.
        /// </summary>
        public float MechDefMaxStructure {
            get {
                return (((((((this.Chassis.Head.InternalStructure + this.Chassis.LeftArm.InternalStructure)
                                    + this.Chassis.LeftTorso.InternalStructure)
                                    + this.Chassis.CenterTorso.InternalStructure)
                                    + this.Chassis.RightTorso.InternalStructure)
                                    + this.Chassis.RightArm.InternalStructure)
                                    + this.Chassis.LeftLeg.InternalStructure)
                                    + this.Chassis.RightLeg.InternalStructure);
            }
        }

        /// <summary>
        /// Restores current armor to the assigned value, rear armor included for torsos, but only
        /// in locations whose structure is at or above the chassis value. Example: a left arm at 10
        /// of 12 structure keeps its current armor, while an untouched right arm is reset.
        /// </summary>
        public void ResetArmorToAssigned() {
            if (this.Head.CurrentInternalStructure >= this.Chassis.Head.InternalStructure) {
                this.Head.CurrentArmor = this.Head.AssignedArmor;
            }
            if (this.LeftArm.CurrentInternalStructure >= this.Chassis.LeftArm.InternalStructure) {
                this.LeftArm.CurrentArmor = this.LeftArm.AssignedArmor;
            }
            if (this.LeftTorso.CurrentInternalStructure >= this.Chassis.LeftTorso.InternalStructure) {
                this.LeftTorso.CurrentArmor = this.LeftTorso.AssignedArmor;
                this.LeftTorso.CurrentRearArmor = this.LeftTorso.AssignedRearArmor;
            }
            if (this.CenterTorso.CurrentInternalStructure >= this.Chassis.CenterTorso.InternalStructure) {
                this.CenterTorso.CurrentArmor = this.CenterTorso.AssignedArmor;
                this.CenterTorso.CurrentRearArmor = this.CenterTorso.AssignedRearArmor;
            }
            if (this.RightTorso.CurrentInternalStructure >= this.Chassis.RightTorso.InternalStructure) {
                this.RightTorso.CurrentArmor = this.RightTorso.AssignedArmor;
                this.RightTorso.CurrentRearArmor = this.RightTorso.AssignedRearArmor;
            }
            if (this.RightArm.CurrentInternalStructure >= this.Chassis.RightArm.InternalStructure) {
                this.RightArm.CurrentArmor = this.RightArm.AssignedArmor;
            }
            if (this.LeftLeg.CurrentInternalStructure >= this.Chassis.LeftLeg.InternalStructure) {
                this.LeftLeg.CurrentArmor = this.LeftLeg.AssignedArmor;
            }
            if (this.RightLeg.CurrentInternalStructure >= this.Chassis.RightLeg.InternalStructure) {
                this.RightLeg.CurrentArmor = this.RightLeg.AssignedArmor;
            }
        }

        /// <summary>
        /// Holds the tags used at runtime. Save games store them through serializableMechTags,
        /// which Dehydrate fills and Hydrate reads back.
        /// </summary>
        public ZENVORIA.Collections.TagSet MechTags { get; private set; }

        /// <summary>
        /// Reflects MechTags only as of the last Dehydrate call; later tag changes appear here only
        /// after the next one.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        private string[] serializableMechTags = new string[0];

        /// <summary>
        /// Every constructor path builds these three refs through CreateMeleeWeaponRefs. They are
        /// kept outside the inventory and excluded from JSON, and save games carry them through
        /// Dehydrate and Hydrate under fixed keys.
        /// </summary>
        [JsonIgnore]
        public MechComponentRef meleeWeaponRef;

        [JsonIgnore]
        public MechComponentRef dfaWeaponRef;

        [JsonIgnore]
        public MechComponentRef imaginaryLaserWeaponRef;


        [JsonIgnore]
        [SerializableMember(SerializationTarget.SaveGame)]
        public UnitRole UnitRole;

        /// <summary>
        /// Recomputes battle value through MechStatisticsRules and writes it into Description, so
        /// the stored battle value and the description stay in step.
        /// </summary>
        public void RefreshBattleValue() {
            // Zeroed before the calculation, so if the calculation throws, the mech holds 0 rather
            // than its previous figure.
            this.battleValue = 0;

            float battleValue = 0;
            float cBillValue = 0;
            MechStatisticsRules.CalculateCBillValue(this, ref battleValue, ref cBillValue);
            // Only the battle value output is kept, truncated toward zero; for example, a computed
            // 1234.9 is stored as 1234. The C-Bill output is dropped.
            this.battleValue = (int)battleValue;

            // Description is rebuilt with every field copied except the one RenameMech fills from
            // Description.Cost, which receives BattleValue instead.
            this.Description = new DescriptionDef(
                this.Description.Id,
                this.Description.Name,
                this.Description.Details,
                this.Description.Icon,
                this.BattleValue,
                this.Description.Rarity,
                this.Description.Purchasable,
                this.Description.Manufacturer,
                this.Description.Model,
                this.Description.UIName
                );

        }

        /// <summary>
        /// GenerateJSONTemplate uses this constructor. It leaves Chassis and Locations unset, so
        /// the fixed-equipment step adds nothing and the named location properties stay null until
        /// FromJSON or a refresh fills them.
        /// </summary>
        public MechDef() {
            this.MechTags = new ZENVORIA.Collections.TagSet();
            this.inventory = new MechComponentRef[0];
            this.CreateMeleeWeaponRefs();
            this.InsertFixedEquipmentIntoInventory();
        }

        /// <summary>
        /// Builds a mech around a chassis id with eight zeroed, functional locations. The given
        /// inventory array is stored directly, not copied, unless the fixed-equipment step replaces
        /// it with a new array that has chassis items in front, which happens only if Chassis is
        /// already set here.
        /// </summary>
        public MechDef(DescriptionDef description, string chassisID, MechComponentRef[] inventory,
            DataManager dm = null) {
            this.DataManager = dm;
            this.Description = description;
            this.ChassisID = chassisID;
            this.MechTags = new ZENVORIA.Collections.TagSet();
            this.inventory = inventory;
            // The slot order is arbitrary, because RefreshLocationReferences maps entries by their
            // Location value.
            this.Locations = new LocationLoadoutDef[8];
            this.Locations[0] = new LocationLoadoutDef(ChassisLocations.Head, 0f, 0f, 0f, 0f, 0f,
                LocationDamageLevel.Functional);
            this.Locations[1] = new LocationLoadoutDef(ChassisLocations.CenterTorso, 0f, 0f, 0f, 0f, 0f,
                LocationDamageLevel.Functional);
            this.Locations[2] = new LocationLoadoutDef(ChassisLocations.LeftTorso, 0f, 0f, 0f, 0f, 0f,
                LocationDamageLevel.Functional);
            this.Locations[3] = new LocationLoadoutDef(ChassisLocations.RightTorso, 0f, 0f, 0f, 0f, 0f,
                LocationDamageLevel.Functional);
            this.Locations[4] = new LocationLoadoutDef(ChassisLocations.LeftArm, 0f, 0f, 0f, 0f, 0f,
                LocationDamageLevel.Functional);
            this.Locations[5] = new LocationLoadoutDef(ChassisLocations.RightArm, 0f, 0f, 0f, 0f, 0f,
                LocationDamageLevel.Functional);
            this.Locations[6] = new LocationLoadoutDef(ChassisLocations.LeftLeg, 0f, 0f, 0f, 0f, 0f,
                LocationDamageLevel.Functional);
            this.Locations[7] = new LocationLoadoutDef(ChassisLocations.RightLeg, 0f, 0f, 0f, 0f, 0f,
                LocationDamageLevel.Functional);
            this.CreateMeleeWeaponRefs();
            this.InsertFixedEquipmentIntoInventory();
            // Must follow creation of the array so that the named properties point at these
            // entries before RefreshBattleValue reads the mech.
            this.RefreshLocationReferences();

            this.RefreshBattleValue();

        }

        /// <summary>
        /// Unlike the previous constructor, this one builds a new ref from each given inventory ref
        /// and a new loadout from each given location. The tag set, however, is stored as given and
        /// shared with the caller.
        /// </summary>
        public MechDef(DescriptionDef description, string chassisID, MechComponentRef[] inventory,
            ZENVORIA.Collections.TagSet mechTags, LocationLoadoutDef[] locations, DataManager dm = null) {
            this.DataManager = dm;
            this.Description = description;
            this.ChassisID = chassisID;
            this.MechTags = mechTags;
            // A fresh array of the same length is used, so this mech never holds the caller's
            // array.
            this.inventory = new MechComponentRef[inventory.Length];
            for (int i = 0; i < inventory.Length; i++) {
                this.inventory[i] = new MechComponentRef(inventory[i], null);
                this.inventory[i].DataManager = this.dataManager;
                this.inventory[i].RefreshComponentDef();
            }
            this.Locations = new LocationLoadoutDef[locations.Length];
            for (int j = 0; j < locations.Length; j++) {
                this.Locations[j] = new LocationLoadoutDef(locations[j]);
            }
            this.CreateMeleeWeaponRefs();
            this.InsertFixedEquipmentIntoInventory();
            this.RefreshLocationReferences();

            this.RefreshBattleValue();
        }

        /// <summary>
        /// Instantiates a stock mech on the given chassis. The stock mech supplies Description,
        /// part cost and, through CreateLoadoutDef, the location loadouts, but none of its
        /// inventory; the inventory starts empty and receives only the chassis fixed equipment.
        /// </summary>
        public MechDef(ChassisDef chassis, string newGUID, MechDef stockMech) {
            this.Description = stockMech.Description;
            // On a new object prefabOverride is unset, so the chassis is stored without wrapping.
            this.Chassis = chassis;
            this.Chassis.DataManager = this.dataManager;
            this.chassisID = chassis.Description.Id;
            this.MechTags = new ZENVORIA.Collections.TagSet();
            this.inventory = new MechComponentRef[0];
            this.CreateMeleeWeaponRefs();
            // Runs after Chassis is set, so the chassis fixed equipment is added to the empty
            // inventory here.
            this.InsertFixedEquipmentIntoInventory();
            // Locations come from the chassis seeded with the stock mech, rather than being built
            // or copied directly as in the other constructors.
            this.Locations = chassis.CreateLoadoutDef(stockMech);
            this.GUID = newGUID;
            this.simGameMechPartCost = stockMech.simGameMechPartCost;
            this.RefreshLocationReferences();

            this.RefreshBattleValue();
               
            this.Chassis.Refresh();
        }

        /// <summary>
        /// Creates an empty shell for a chassis: no stock loadout, an inventory holding only fixed
        /// equipment, and zero part cost.
        /// </summary>
        public MechDef(ChassisDef chassis, string newGUID) {
            // Id and model get a _MECH_SHELL suffix on the full value, while name and UI name use
            // only the last underscore-separated word of the chassis id. Example: the id a_b_C
            // gives the name C_MECH_SHELL and the id a_b_C_MECH_SHELL; an id without underscores
            // is used whole.
            string[] chassisIDWords = chassis.Description.Id.Split('_');
            this.Description = new DescriptionDef(
                string.Format("{0}_MECH_SHELL", chassis.Description.Id),
                string.Format("{0}_MECH_SHELL", chassisIDWords[chassisIDWords.Length - 1]),
                "",
                chassis.Description.Icon,
                0,
                0,
                false,
                chassis.Description.Manufacturer,
                string.Format("{0}_MECH_SHELL", chassis.Description.Model),
                string.Format("{0}_MECH_SHELL", chassisIDWords[chassisIDWords.Length - 1])
            );
            this.Chassis = chassis;
            this.Chassis.DataManager = this.dataManager;
            this.chassisID = chassis.Description.Id;
            this.MechTags = new ZENVORIA.Collections.TagSet();
            this.inventory = new MechComponentRef[0];
            this.CreateMeleeWeaponRefs();
            this.InsertFixedEquipmentIntoInventory();
            this.Locations = chassis.CreateLoadoutDef(null);
            this.GUID = newGUID;
            this.simGameMechPartCost = 0;
            this.RefreshLocationReferences();

            // RefreshBattleValue rebuilds Description, replacing the zero cost given above with
            // the computed battle value.
            this.RefreshBattleValue();

            this.Chassis.Refresh();
        }

        /// <summary>
        /// Copies another mech. A null or empty newGUID keeps the source GUID, and copyInventory
        /// false starts from an empty inventory plus chassis fixed equipment.
        /// </summary>
        public MechDef(MechDef def, string newGUID = null, bool copyInventory = true) {
            this.CopyFrom(def, newGUID, copyInventory);
        }

        /// <summary>
        /// Runs a copy followed by a rename. prefabOverride is set after CopyFrom has already
        /// assigned Chassis, so the new override reaches Chassis only at its next assignment, for
        /// example through RefreshChassis.
        /// </summary>
        public MechDef(MechDef def, string name, string uiName, string id, string prefabOverride) {
            this.CopyFrom(def, null, true);
            this.RenameMech(name, id, uiName);
            this.prefabOverride = prefabOverride;
        }

        /// <summary>
        /// Description and Chassis are shared with the source, while tags, inventory refs and
        /// location loadouts are rebuilt as new objects. Changing a copied component or location
        /// therefore leaves the source untouched.
        /// </summary>
        private void CopyFrom(MechDef def, string newGUID = null, bool copyInventory = true) {
            this.dataManager = def.dataManager;
            this.Description = def.Description;
            this.ChassisID = def.chassisID;
            // Chassis is assigned before prefabOverride is copied, and this object's
            // prefabOverride is still unset at that point, so the source chassis is stored without
            // wrapping.
            this.Chassis = def.Chassis;
            this.prefabOverride = def.prefabOverride;
            this.paintTextureID = def.paintTextureID;
            this.heraldryID = def.HeraldryID;
            this.heraldryDef = def.HeraldryDef;
            this.MechTags = new ZENVORIA.Collections.TagSet(def.MechTags);
            this.simGameMechPartCost = def.simGameMechPartCost;
            if (copyInventory) {
                this.inventory = new MechComponentRef[def.inventory.Length];
                for (int i = 0; i < def.inventory.Length; i++) {
                    this.inventory[i] = new MechComponentRef(def.inventory[i], null);
                    this.inventory[i].DataManager = this.dataManager;
                    this.inventory[i].RefreshComponentDef();
                }
            } else {
                this.inventory = new MechComponentRef[0];
            }
            this.Locations = new LocationLoadoutDef[def.Locations.Length];
            for (int j = 0; j < def.Locations.Length; j++) {
                this.Locations[j] = new LocationLoadoutDef(def.Locations[j]);
            }
            this.CreateMeleeWeaponRefs();
            // Runs after the inventory copy. If copied entries are already marked as fixed
            // equipment, no second set is added in front of them.
            this.InsertFixedEquipmentIntoInventory();
            if (string.IsNullOrEmpty(newGUID)) {
                this.GUID = def.GUID;
            } else {
                this.GUID = newGUID;
            }
            this.RefreshLocationReferences();
            this.RefreshBattleValue();

        }

        /// <summary>
        /// A null or empty id or UI name keeps the current value, but the name is always replaced,
        /// even by null or empty. Every other Description field, cost included, is carried over.
        /// </summary>
        public void RenameMech(string newName, string newId = null, string newUIName = null) {
            this.Description = new DescriptionDef(
                string.IsNullOrEmpty(newId) ? this.Description.Id : newId,
                newName,
                this.Description.Details,
                this.Description.Icon,
                this.Description.Cost,
                this.Description.Rarity,
                this.Description.Purchasable,
                this.Description.Manufacturer,
                this.Description.Model,
                string.IsNullOrEmpty(newUIName) ? this.Description.UIName : newUIName
            );

        }

        /// <summary>
        /// Creates new refs on every call, discarding any def or prefab name resolved on the
        /// previous ones; their defs stay unresolved until RefreshInventory runs. All three are
        /// mounted on the centre torso.
        /// </summary>
        private void CreateMeleeWeaponRefs() {
            this.meleeWeaponRef = new MechComponentRef("Weapon_MeleeAttack", "", ComponentType.Weapon,
                ChassisLocations.CenterTorso, -1, ComponentDamageLevel.Functional, false);

            this.dfaWeaponRef = new MechComponentRef("Weapon_DFAAttack", "", ComponentType.Weapon,
                ChassisLocations.CenterTorso, -1, ComponentDamageLevel.Functional, false);

            this.imaginaryLaserWeaponRef = new MechComponentRef("Weapon_Laser_AI_Imaginary", "", ComponentType.Weapon,
                ChassisLocations.CenterTorso, -1, ComponentDamageLevel.Functional, false);
        }

        /// <summary>
        /// True only when every inventory ref and all three built-in refs have a resolved Def and a
        /// Chassis is set. With an empty inventory, only the built-in refs and the chassis matter.
        /// </summary>
        private bool RefreshComplete {
            get {
                bool complete = true;
                for (int i = 0; i < this.inventory.Length; i++) {
                    if (this.inventory[i].Def == null) {
                        complete = false;
                        break;
                    }
                }
                if (this.meleeWeaponRef.Def == null || this.dfaWeaponRef.Def == null || this.imaginaryLaserWeaponRef.Def == null) {
                    complete = false;
                }
                return complete && this.Chassis != null;
            }
        }

        /// <summary>
        /// Does nothing without a DataManager. It refreshes heraldry, then the chassis, then
        /// location references if Head is still unset, then the inventory, which needs the chassis
        /// for fixed equipment and hardpoint prefab names. Battle value is recomputed only when
        /// RefreshComplete holds; otherwise the previous value and Description are kept.
        /// </summary>
        public void Refresh() {
            if (this.dataManager == null) {
                return;
            }

            this.RefreshHeraldry();
            RefreshChassis();
            // Head serves as the marker that the named properties were built. Once it is set,
            // Refresh does not rebuild them even if Locations has changed.
            if (this.Head == null) {
                this.RefreshLocationReferences();
            }

            this.RefreshInventory();

            if (RefreshComplete) {
                this.RefreshBattleValue();
            }
        }

        /// <summary>
        /// Looks the chassis up by ChassisID and assigns it through the Chassis property, so
        /// prefabOverride wrapping applies. If the id is not in the DataManager, the current
        /// Chassis is left unchanged.
        /// </summary>
        protected override void RefreshChassis() {
            if (this.dataManager == null) {
                UnityEngine.Debug.LogError(
                    "Tried to refresh mech chassis with null datamanager: " + this.Description?.Id +
                    " Exception! but not really, I just wanted this to show up in log searches.");
                return;
            }
            if (this.dataManager.ChassisDefs.Exists(this.ChassisID)) {
                this.Chassis = this.dataManager.ChassisDefs.Get(this.ChassisID);
                this.Chassis.DataManager = this.dataManager;
                this.Chassis.Refresh();
            }
        }

        /// <summary>
        /// Goes through the Chassis setter, so prefabOverride wrapping applies. Unlike
        /// RefreshChassis, it neither gives the chassis a DataManager nor refreshes it.
        /// </summary>
        public void ForceChassis(ChassisDef def) {
            this.Chassis = def;
        }

        /// <summary>
        /// Replaces the inventory and refreshes it. The refresh also adds chassis fixed equipment
        /// in front unless an entry is already marked as fixed equipment.
        /// </summary>
        public void SetInventory(MechComponentRef[] newInventory) {
            this.inventory = newInventory;
            this.RefreshInventory();
        }

        /// <summary>
        /// Gives each inventory ref the DataManager if it lacks one, resolves its def, and picks
        /// its prefab name from the chassis hardpoint data a single time; hasPrefabName then stops
        /// later refreshes from choosing again. The same usedMountedDevices list is passed by
        /// reference to every pick in this pass, so later picks can see earlier ones. Null slots
        /// are logged and skipped.
        /// </summary>
        private void RefreshInventory() {
            // Track used mountable devices HERE
            System.Collections.Generic.List<string> usedMountedDevices = new System.Collections.Generic.List<string>();

            // Runs before the loop so that newly added fixed equipment gets its def and prefab
            // name in this same pass.
            this.InsertFixedEquipmentIntoInventory();
            for (int i = 0; i < this.inventory.Length; i++) {
                MechComponentRef mechComponentRef = this.inventory[i];
                if (mechComponentRef == null) {
                    UnityEngine.Debug.Log("Found an empty inventory slot");
                } else {
                    if (mechComponentRef.DataManager == null) {
                        mechComponentRef.DataManager = this.dataManager;
                    }
                    mechComponentRef.RefreshComponentDef();
                    // A prefab name is chosen only when the def, chassis and hardpoint data are
                    // all present. Otherwise hasPrefabName stays false and the ref is tried again
                    // on the next refresh.
                    if (!mechComponentRef.hasPrefabName && mechComponentRef.Def != null && this.Chassis != null
                        && this.Chassis.HardpointDataDef != null) {
                        mechComponentRef.prefabName = MechHardpointRules.GetComponentPrefabName(
                            this.Chassis.HardpointDataDef,
                            mechComponentRef,
                            this.Chassis.PrefabBase,
                            mechComponentRef.MountedLocation.ToString().ToLower(),
                            ref usedMountedDevices);
                        mechComponentRef.hasPrefabName = true;
                    }
                }
            }
            // The three built-in refs always receive this mech's DataManager, overwriting any they
            // held, and get the same generic prefab name once their def resolves.
            this.meleeWeaponRef.DataManager = this.dataManager;
            this.meleeWeaponRef.RefreshComponentDef();
            if (this.meleeWeaponRef.Def != null && !this.meleeWeaponRef.hasPrefabName) {
                this.meleeWeaponRef.prefabName = "chrPrfWeap_generic_melee";
                this.meleeWeaponRef.hasPrefabName = true;
            }
            this.dfaWeaponRef.DataManager = this.dataManager;
            this.dfaWeaponRef.RefreshComponentDef();
            if (this.dfaWeaponRef.Def != null && !this.dfaWeaponRef.hasPrefabName) {
                this.dfaWeaponRef.prefabName = "chrPrfWeap_generic_melee";
                this.dfaWeaponRef.hasPrefabName = true;
            }
            this.imaginaryLaserWeaponRef.DataManager = this.dataManager;
            this.imaginaryLaserWeaponRef.RefreshComponentDef();
            if (this.imaginaryLaserWeaponRef.Def != null && !this.imaginaryLaserWeaponRef.hasPrefabName) {
                this.imaginaryLaserWeaponRef.prefabName = "chrPrfWeap_generic_melee";
                this.imaginaryLaserWeaponRef.hasPrefabName = true;
            }
        }

        /// <summary>
        /// Does nothing without a chassis or when the chassis lists no fixed equipment. Entries
        /// whose SimGameUID contains FixedEquipment count as already inserted: they are all flagged
        /// through SetData with true and nothing is added, so repeated calls do not duplicate them.
        /// Otherwise one new ref per chassis item gets a fresh UID and the set goes in front of the
        /// existing entries. Example: two fixed items and five components give seven entries, fixed
        /// items first, and a second call keeps seven.
        /// </summary>
        private void InsertFixedEquipmentIntoInventory() {
            if (this.Chassis == null) {
                return;
            }
            if (this.Chassis.FixedEquipment != null && this.Chassis.FixedEquipment.Length > 0) {
                bool alreadyPresent = false;
                for (int i = 0; i < this.inventory.Length; i++) {
                    if (!string.IsNullOrEmpty(this.inventory[i].SimGameUID) &&
                        this.inventory[i].SimGameUID.Contains("FixedEquipment")) {
                        this.inventory[i].SetData(this.inventory[i].HardpointSlot, this.inventory[i].DamageLevel, true);
                        alreadyPresent = true;
                    }
                }
                if (alreadyPresent) {
                    return;
                }
                List<MechComponentRef> list = new List<MechComponentRef>();
                for (int j = 0; j < this.Chassis.FixedEquipment.Length; j++) {
                    MechComponentRef mechComponentRef = new MechComponentRef(this.Chassis.FixedEquipment[j], null);
                    mechComponentRef.DataManager = this.dataManager;
                    mechComponentRef.RefreshComponentDef();
                    // The check above relies on this prefix; a different prefix would make every
                    // call add another set.
                    mechComponentRef.SetSimGameUID($"FixedEquipment-{Guid.NewGuid().ToString()}");
                    list.Add(mechComponentRef);
                }
                list.AddRange(this.inventory);
                this.inventory = list.ToArray();
            }
        }

        /// <summary>
        /// This check is polled until it returns true. It fails early on a missing DataManager, a
        /// chassis id unknown to the DataManager, pending heraldry, or any unloaded inventory,
        /// melee or DFA ref, and it gives inventory refs the DataManager along the way. Past those
        /// checks it refreshes location references and the whole mech, so a readiness check also
        /// changes Chassis, inventory and battle value.
        /// </summary>
        public bool DependenciesLoaded(uint loadWeight) {
            if (this.dataManager == null) {
                return false;
            }
            if (!dataManager.ChassisDefs.Exists(ChassisID)) {
                return false;
            }
            // A heraldry id set without a resolved HeraldryDef means the heraldry is still
            // loading.
            if (!string.IsNullOrEmpty(this.HeraldryID) && this.HeraldryDef == null)
            {
                return false;
            }
            if (this.HeraldryDef != null && !this.HeraldryDef.DependenciesLoaded(loadWeight))
            {
                return false;
            }
            for (int i = 0; i < this.inventory.Length; i++) {
                DataManager.ILoadDependencies iloadDependencies = this.inventory[i];
                if (iloadDependencies != null) {
                    iloadDependencies.DataManager = this.dataManager;
                    if (!iloadDependencies.DependenciesLoaded(loadWeight)) {
                        return false;
                    }
                }
            }
            if (!this.meleeWeaponRef.DependenciesLoaded(loadWeight)) {
                return false;
            }
            if (!this.dfaWeaponRef.DependenciesLoaded(loadWeight)) {
                return false;
            }
            // Runs before the final checks because InventoryPrefabsLoaded needs the defs and
            // prefab names that Refresh fills in.
            this.RefreshLocationReferences();
            this.Refresh();
            return this.Chassis != null && this.Chassis.DependenciesLoaded(loadWeight) && this.InventoryPrefabsLoaded(loadWeight);
        }

        /// <summary>
        /// Requires chassis hardpoint data and, for every inventory ref, a resolved def and a
        /// chosen prefab name. The three built-in refs must have a def at any weight.
        /// </summary>
        private bool InventoryPrefabsLoaded(uint loadWeight) {
            if (this.Chassis == null) {
                return false;
            }
            if (this.Chassis.HardpointDataDef == null) {
                return false;
            }
            for (int i = 0; i < this.inventory.Length; i++) {
                if (this.inventory[i].Def == null || !this.inventory[i].hasPrefabName) {
                    return false;
                }
                // Prefab existence is checked only above weight 10. Example: at weight 10 a ref
                // with a def and a name passes, while at weight 11 its prefab must also be present
                // in the DataManager; an empty name is not checked.
                if (loadWeight > 10U && !string.IsNullOrEmpty(this.inventory[i].prefabName) && !this.dataManager.Exists(BattleTechResourceType.Prefab, this.inventory[i].prefabName)) {
                    return false;
                }
            }
            if (this.meleeWeaponRef.Def != null) {
                if (loadWeight > 10U && !string.IsNullOrEmpty(this.meleeWeaponRef.prefabName) && !this.dataManager.Exists(BattleTechResourceType.Prefab, this.meleeWeaponRef.prefabName)) {
                    return false;
                }
            } else {
                return false;
            }
            if (this.dfaWeaponRef.Def != null) {
                if (loadWeight > 10U && !string.IsNullOrEmpty(this.dfaWeaponRef.prefabName) && !this.dataManager.Exists(BattleTechResourceType.Prefab, this.dfaWeaponRef.prefabName)) {
                    return false;
                }
            } else {
                return false;
            }
            if(this.imaginaryLaserWeaponRef.Def != null)
            {
                if(loadWeight > 10U && !string.IsNullOrEmpty(this.imaginaryLaserWeaponRef.prefabName) && !this.dataManager.Exists(BattleTechResourceType.Prefab, this.imaginaryLaserWeaponRef.prefabName))
                {
                    return false;
                }
            } else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// First phase of loading: stores the DataManager on this mech, the three built-in refs,
        /// every inventory ref and the chassis. With no chassis it requests the ChassisDef by id;
        /// with one, it lets the chassis gather whatever it lacks. Heraldry is requested by id when
        /// set, and each ref not yet loaded gathers its own needs.
        /// </summary>
        public void GatherDependencies(DataManager dataManager,
            DataManager.DependencyLoadRequest dependencyLoad, uint activeRequestWeight) {
            this.dataManager = dataManager;
            this.meleeWeaponRef.DataManager = dataManager;
            this.dfaWeaponRef.DataManager = dataManager;
            this.imaginaryLaserWeaponRef.DataManager = dataManager;
            foreach (DataManager.ILoadDependencies iloadDependencies in this.inventory) {
                iloadDependencies.DataManager = dataManager;
            }
            if (this.Chassis != null) {
                this.Chassis.DataManager = dataManager;
                if (!this.Chassis.DependenciesLoaded(activeRequestWeight)) {
                    this.Chassis.GatherDependencies(dataManager, dependencyLoad, activeRequestWeight);
                }
            } else {
                dependencyLoad.RequestResource(BattleTechResourceType.ChassisDef, this.ChassisID);
            }

            if (!string.IsNullOrEmpty(this.HeraldryID))
            {
                dependencyLoad.RequestResource(BattleTechResourceType.HeraldryDef, this.HeraldryID);
            }

            for (int i = 0; i < this.inventory.Length; i++) {
                DataManager.ILoadDependencies iloadDependencies = this.inventory[i];
                if (!iloadDependencies.DependenciesLoaded(activeRequestWeight)) {
                    iloadDependencies.GatherDependencies(dataManager, dependencyLoad, activeRequestWeight);
                }
            }
            if (!this.meleeWeaponRef.DependenciesLoaded(activeRequestWeight)) {
                this.meleeWeaponRef.GatherDependencies(dataManager, dependencyLoad, activeRequestWeight);
            }
            if (!this.dfaWeaponRef.DependenciesLoaded(activeRequestWeight)) {
                this.dfaWeaponRef.GatherDependencies(dataManager, dependencyLoad, activeRequestWeight);
            }
            if (!this.imaginaryLaserWeaponRef.DependenciesLoaded(activeRequestWeight)) {
                this.imaginaryLaserWeaponRef.GatherDependencies(dataManager, dependencyLoad, activeRequestWeight);
            }
            // RequestInventoryPrefabs asks for nothing at weight 10 or below, which matches
            // InventoryPrefabsLoaded checking prefab existence only above 10.
            this.RequestInventoryPrefabs(dependencyLoad, activeRequestWeight);
            // The callback runs once the request completes, so location references and the refresh
            // run when the queued chassis and component defs can be resolved.
            dependencyLoad.RegisterLoadCompleteCallback(delegate {
                this.RefreshLocationReferences();
                this.Refresh();
            });
        }

        /// <summary>
        /// Only refs with an already resolved Def are requested, under whatever prefabName they
        /// hold at this moment.
        /// </summary>
        private void RequestInventoryPrefabs(DataManager.DependencyLoadRequest dependencyLoad, uint loadWeight) {
            if (loadWeight <= 10U) {
                return;
            }
            for (int i = 0; i < this.inventory.Length; i++) {
                if (this.inventory[i].Def != null) {
                    dependencyLoad.RequestResource(BattleTechResourceType.Prefab, this.inventory[i].prefabName);
                }
            }
            if (this.meleeWeaponRef.Def != null) {
                dependencyLoad.RequestResource(BattleTechResourceType.Prefab, this.meleeWeaponRef.prefabName);
            }
            if (this.dfaWeaponRef.Def != null) {
                dependencyLoad.RequestResource(BattleTechResourceType.Prefab, this.dfaWeaponRef.prefabName);
            }
        }

        public string ToJSON() {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<MechDef>(this);
        }

        /// <summary>
        /// The named location properties are excluded from JSON, so they are rebuilt from the
        /// deserialized Locations right away. Chassis and component defs still need a refresh with
        /// a DataManager.
        /// </summary>
        public void FromJSON(string json) {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<MechDef>(this, json);
            this.RefreshLocationReferences();
        }

        /// <summary>
        /// Serializes a default instance, which has an empty inventory and no chassis and therefore
        /// no fixed equipment.
        /// </summary>
        public string GenerateJSONTemplate() {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<MechDef>(new MechDef());
        }

        /// <summary>
        /// The chassis is resolved first so that the inventory refresh can add fixed equipment and
        /// pick prefab names from the chassis hardpoint data. Location references are rebuilt
        /// because they are not saved. A missing chassis is logged, not thrown, and
        /// InitializedFromSave is still set to true.
        /// </summary>
        public override void InitFromSave(DataManager newManager) {
            base.InitFromSave(newManager);

            this.RefreshChassis();
            this.RefreshLocationReferences();
            this.RefreshInventory();
            this.InitializedFromSave = true;
            if (this.Chassis == null)
                UnityEngine.Debug.LogError(String.Format("Mech Chassis is NULL after INIT FROM SAVE using ID {0}", this.ChassisID));
        }

        /// <summary>
        /// Restores the three built-in refs and the inventory from the container under the same
        /// keys Dehydrate writes, so a key renamed on one side breaks the other. Fixed equipment is
        /// added here only if Chassis is already set, and location references are not rebuilt;
        /// InitFromSave does both.
        /// </summary>
        public override void Hydrate(SerializableReferenceContainer References)
        {
            base.Hydrate(References);
            this.meleeWeaponRef = References.GetItem<MechComponentRef>(this, "MeleeWeaponRef");
            this.dfaWeaponRef = References.GetItem<MechComponentRef>(this, "DFAWeaponRef");
            this.imaginaryLaserWeaponRef = References.GetItem<MechComponentRef>(this, "ImaginaryLaserRef");

            List<MechComponentRef> list = References.GetItemList<MechComponentRef>(this, "Inventory");
            this.inventory = list.ToArray();
            this.InsertFixedEquipmentIntoInventory();

            // reset serializable tags
            if (serializableMechTags != null) {
                this.MechTags = new ZENVORIA.Collections.TagSet(serializableMechTags);
            }
        }

        /// <summary>
        /// Writes the built-in refs and the inventory into the container as references, and copies
        /// MechTags into serializableMechTags, the form in which save games store them.
        /// </summary>
        public override void Dehydrate(SerializableReferenceContainer References)
        {
            base.Dehydrate(References);
            References.AddItem(this, "MeleeWeaponRef", this.meleeWeaponRef);
            References.AddItem(this, "DFAWeaponRef", this.dfaWeaponRef);
            References.AddItem(this, "ImaginaryLaserRef", this.imaginaryLaserWeaponRef);

            List<MechComponentRef> list = new List<MechComponentRef>();
            foreach (MechComponentRef mechComponentRef in this.inventory)
            {
                list.Add(mechComponentRef);
            }
            References.AddItemList(this, "Inventory", list);

            // Serialize Mech Tags
            if (MechTags != null) {
                this.serializableMechTags = MechTags.ToArray();
            }
        }
    }
}
