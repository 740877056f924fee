/*
 * Describes a vehicle built on a chassis: per-location loadouts, an inventory of component
 * references, tags, and an extra laser weapon reference that each constructor creates. A
 * DataManager drives loading. GatherDependencies hands the manager to the chassis and components
 * and queues what is missing. DependenciesLoaded confirms everything is present and runs Refresh,
 * which resolves heraldry, chassis and component definitions before totalling battle value. Binary
 * saves go through Save and Load in a fixed order, while Hydrate and Dehydrate carry the inventory
 * and the extra laser through a reference container under fixed keys.
 */
using System;
using System.Collections.Generic;
using BattleTech.Data;
using fastJSON;
using ZENVORIA.Collections;
using ZENVORIA.Data;
using ZENVORIA.Util;
using UnityEngine;
using BattleTech.Serialization;
using BattleTech.Save.Test;

namespace BattleTech {
    #region Vehicles

    [SerializableContract("VehicleDef")]
    public class VehicleDef : PilotableActorDef, DataManager.ILoadDependencies, IJsonTemplated {
        [JsonIgnore]
        public const int VEHICLEDEF_VERSION = 1;

        /// <summary>
        /// Chassis is not serialized; it is null until RefreshChassis finds ChassisID in the
        /// manager.
        /// </summary>
        [JsonIgnore]
        public VehicleChassisDef Chassis { get; private set; }
        /// <summary>
        /// Loadouts use the same index order as the chassis locations, from 0 Front to 4 Turret.
        /// </summary>
        [JsonSerialized]
        [SerializableMember(SerializationTarget.SaveGame)]
        private VehicleLocationLoadoutDef[] Locations;
        [JsonSerialized]
        private VehicleComponentRef[] inventory;
        /// <summary>
        /// This reference sits outside inventory, so it is not part of Inventory, battle value,
        /// Size or Save. It is still given the manager, refreshed, checked for prefabs and carried
        /// by Hydrate and Dehydrate.
        /// </summary>
        [JsonIgnore]
        public VehicleComponentRef imaginaryLaserWeaponRef;
        public IEnumerable<VehicleComponentRef> Inventory {
            get {
                return this.inventory;
            }
        }

        public VehicleLocationLoadoutDef Front {
            get {
                VehicleLocationLoadoutDef result = new VehicleLocationLoadoutDef();
                if (Locations != null) result = Locations[0];
                return result;
            }
        }

        public VehicleLocationLoadoutDef Left {
            get {
                VehicleLocationLoadoutDef result = new VehicleLocationLoadoutDef();
                if (Locations != null) result = Locations[1];
                return result;
            }
        }

        public VehicleLocationLoadoutDef Right {
            get {
                VehicleLocationLoadoutDef result = new VehicleLocationLoadoutDef();
                if (Locations != null) result = Locations[2];
                return result;
            }
        }

        public VehicleLocationLoadoutDef Rear {
            get {
                VehicleLocationLoadoutDef result = new VehicleLocationLoadoutDef();
                if (Locations != null) result = Locations[3];
                return result;
            }
        }

        /// <summary>
        /// Chassis must be resolved here, because the turret index is guarded by the chassis's
        /// HasTurret rather than by the loadout count.
        /// </summary>
        public VehicleLocationLoadoutDef Turret {
            get {
                VehicleLocationLoadoutDef result = new VehicleLocationLoadoutDef();
                if (Locations != null && Chassis.HasTurret) result = Locations[4];
                return result;
            }
        }

        /// <summary>
        /// Enum values without a case return the new empty loadout created above.
        /// </summary>
        public VehicleLocationLoadoutDef GetLocationLoadoutDef(VehicleChassisLocations loc) {
            VehicleLocationLoadoutDef result = new VehicleLocationLoadoutDef();
            switch (loc) {
                case VehicleChassisLocations.Turret:
                    if (Chassis.HasTurret) {
                        result = Turret;
                    } else { //If somehow this happens, let's just return the front armor and cross our fingers
                        result = Front;
                    }
                    break;
                case VehicleChassisLocations.Front:
                    result = Front;
                    break;
                case VehicleChassisLocations.Right:
                    result = Right;
                    break;
                case VehicleChassisLocations.Left:
                    result = Left;
                    break;
                case VehicleChassisLocations.Rear:
                    result = Rear;
                    break;
            }
            return result;
        }

        public VehicleLocationDef GetChassisLocationDef(VehicleChassisLocations location) {
            return this.Chassis.GetLocationDef(location);
        }

        public TagSet VehicleTags { get; private set; }
        /// <summary>
        /// Battle value is the chassis value plus each component's value: a chassis of 500 with
        /// components of 100 and 50 gives 650. Every inventory Def must be resolved, which callers
        /// check through RefreshComplete first.
        /// </summary>
        private void RefreshBattleValue() {
            battleValue = Chassis.BattleValue;
            for (int i = 0; i < inventory.Length; i++) {
                VehicleComponentRef componentRef = inventory[i];
                battleValue += componentRef.Def.BattleValue;
            }
        }

        public VehicleDef() {
            this.VehicleTags = new TagSet();
            this.inventory = new VehicleComponentRef[0];
            this.imaginaryLaserWeaponRef = new VehicleComponentRef("Weapon_Laser_AI_Imaginary", "", ComponentType.Weapon, VehicleChassisLocations.Front);
        }

        /// <summary>
        /// This constructor does not resolve Chassis, so battle value is computed here only if
        /// RefreshComplete already holds.
        /// </summary>
        public VehicleDef(DescriptionDef description, string chassisID, VehicleComponentRef[] inventory) {
            Description = description;
            this.ChassisID = chassisID;
            this.inventory = inventory;
            this.imaginaryLaserWeaponRef = new VehicleComponentRef("Weapon_Laser_AI_Imaginary", "", ComponentType.Weapon, VehicleChassisLocations.Front);
            if (this.RefreshComplete) this.RefreshBattleValue();
        }

        /// <summary>
        /// True only when every inventory reference has a resolved Def and the chassis is set; an
        /// empty inventory needs only the chassis.
        /// </summary>
        private bool RefreshComplete {
            get {
                bool result = true;
                for (int i = 0; i < inventory.Length; i++) {
                    if (inventory[i].Def == null) {
                        result = false;
                        break;
                    }
                }
                return (result && this.Chassis != null);
            }
        }

        /// <summary>
        /// Chassis and inventory must refresh before battle value, since RefreshComplete checks
        /// both.
        /// </summary>
        public void Refresh() {
            this.RefreshHeraldry();
            this.RefreshChassis();
            this.RefreshInventory();
            if (this.RefreshComplete) this.RefreshBattleValue(); 
        }
        /// <summary>
        /// Without a manager, or when the ID is unknown, Chassis keeps its current value.
        /// </summary>
        protected override void RefreshChassis() {
            if (dataManager == null) { //can happen somehow?
                Debug.LogError("Tried to refresh vehicle chassis with null datamanager: " + this.Description.Id + " Exception! but not really, I just wanted this to show up in log searches.");
                return;
            }
            if (dataManager.VehicleChassisDefs.Exists(this.ChassisID)) {
                this.Chassis = dataManager.VehicleChassisDefs.Get(this.ChassisID);
            }
        }

        /// <summary>
        /// A component keeps its own manager if it already has one, whereas the extra laser
        /// reference is always given this vehicle's manager.
        /// </summary>
        private void RefreshInventory() {
            foreach (VehicleComponentRef componentRef in this.inventory) {
                if (componentRef.DataManager == null) { componentRef.DataManager = this.dataManager; }
                componentRef.RefreshComponentDef();
            }
            imaginaryLaserWeaponRef.DataManager = dataManager;
            imaginaryLaserWeaponRef.RefreshComponentDef();
        }

        /// <summary>
        /// Prefabs matter only above load weight 10, so at 10 or less this passes at once. Above
        /// that, every component needs a resolved Def and an assigned prefab name, and a non-empty
        /// name must already be loaded. An empty name counts as nothing to load.
        /// </summary>
        private bool InventoryPrefabsLoaded(uint loadWeight) {
            if (loadWeight <= 10U) {
                return true;
            }
            if (this.Chassis == null) {
                return false;
            }
            if (this.Chassis.HardpointDataDef == null) {
                return false;
            }
            for (int i = 0; i < this.inventory.Length; i++) {
                if (this.inventory[i].Def == null) {
                    return false;
                }
                if (!this.inventory[i].hasPrefabName) {
                    return false;
                }
                if (!string.IsNullOrEmpty(this.inventory[i].prefabName) && !this.dataManager.Exists(BattleTechResourceType.Prefab, this.inventory[i].prefabName)) {
                    return false;
                }
            }
            // For the extra laser, a missing prefab name is filled in here with a generic melee
            // prefab, so this check also changes state.
            if (this.imaginaryLaserWeaponRef.Def != null) {
                if (!this.imaginaryLaserWeaponRef.hasPrefabName) {
                    this.imaginaryLaserWeaponRef.prefabName = "chrPrfWeap_generic_melee";
                    this.imaginaryLaserWeaponRef.hasPrefabName = true;
                }
                if (!string.IsNullOrEmpty(this.imaginaryLaserWeaponRef.prefabName) && !this.dataManager.Exists(BattleTechResourceType.Prefab, this.imaginaryLaserWeaponRef.prefabName)) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks run in this order: manager present, chassis ID known, heraldry resolved and
        /// loaded, then Refresh so the chassis and components resolve, then each component's own
        /// dependencies, then the chassis's dependencies and the prefabs. Calling this therefore
        /// has side effects even when it returns false.
        /// </summary>
        public bool DependenciesLoaded(uint loadWeight) {
            if (this.dataManager == null) {
                return false;
            }
            if (!this.dataManager.VehicleChassisDefs.Exists(this.ChassisID)) {
                return false;
            }
            if ((!string.IsNullOrEmpty(this.HeraldryID) && this.HeraldryDef == null) || (this.HeraldryDef != null && !this.HeraldryDef.DependenciesLoaded(loadWeight))) {
                return false;
            }
            this.Refresh();
            for (int i = 0; i < this.inventory.Length; i++)
            {
                DataManager.ILoadDependencies dependency = this.inventory[i];
                if (dependency != null) {
                    dependency.DataManager = this.dataManager;
                    if (!dependency.DependenciesLoaded(loadWeight)) return false;
                }
            }
            return (this.Chassis != null && this.Chassis.DependenciesLoaded(loadWeight) && this.InventoryPrefabsLoaded(loadWeight));
        }

        /// <summary>
        /// The manager is handed to the extra laser and to every component before anything is
        /// checked. If the chassis is already resolved, its own gathering runs only when it reports
        /// missing dependencies; otherwise only the chassis definition itself is requested here.
        /// Refresh is registered to run when the load completes.
        /// </summary>
        public void GatherDependencies(DataManager dataManager, DataManager.DependencyLoadRequest dependencyLoad, uint activeRequestWeight) {
            this.dataManager = dataManager;
            this.imaginaryLaserWeaponRef.DataManager = dataManager;
            foreach (DataManager.ILoadDependencies item in this.inventory)
            {
                item.DataManager = dataManager;
            }
            if (this.Chassis != null) {
                this.Chassis.DataManager = dataManager;
                if (!this.Chassis.DependenciesLoaded(activeRequestWeight)) {
                    this.Chassis.GatherDependencies(dataManager, dependencyLoad, activeRequestWeight);
                }
            }
            else dependencyLoad.RequestResource(BattleTechResourceType.VehicleChassisDef, this.chassisID);
            if (!string.IsNullOrEmpty(this.HeraldryID) && !dataManager.Heraldries.Exists(this.HeraldryID)) {
                dependencyLoad.RequestResource(BattleTechResourceType.HeraldryDef, this.HeraldryID);
            }
            for (int i = 0; i < inventory.Length; i++)
            {
                DataManager.ILoadDependencies dependency = inventory[i];
                if (!dependency.DependenciesLoaded(activeRequestWeight)) {
                    dependency.GatherDependencies(dataManager, dependencyLoad, activeRequestWeight);
                }
            }
            if (!this.imaginaryLaserWeaponRef.DependenciesLoaded(activeRequestWeight))
            {
                this.imaginaryLaserWeaponRef.GatherDependencies(dataManager, dependencyLoad, activeRequestWeight);
            }
            this.RequestInventoryPrefabs(dependencyLoad, activeRequestWeight);
            dependencyLoad.RegisterLoadCompleteCallback(new System.Action(this.Refresh));
        }

        /// <summary>
        /// Skipped at load weight 10 or less, matching InventoryPrefabsLoaded. For each resolved
        /// component without a prefab name, the name is chosen from the chassis hardpoint data, the
        /// chassis prefab base and the lowercased mount location, such as "front", and is then
        /// fixed by setting hasPrefabName. The requestedResources list is shared by all components
        /// in one call. Chassis and its hardpoint data must be resolved whenever any component Def
        /// is.
        /// </summary>
        private void RequestInventoryPrefabs(DataManager.DependencyLoadRequest dependencyLoad, uint activeRequestWeight) {
            if (activeRequestWeight <= 10)
            {
                return;
            }
            List<string> requestedResources = new List<string>();
           for (int i = 0; i < this.inventory.Length; i++) {
                if (this.inventory[i].Def != null) {
                    if (!this.inventory[i].hasPrefabName) {
                        inventory[i].prefabName = MechHardpointRules.GetComponentPrefabName(this.Chassis.HardpointDataDef, this.inventory[i], this.Chassis.PrefabBase,
                            this.inventory[i].MountedLocation.ToString().ToLower(), ref requestedResources);
                        this.inventory[i].hasPrefabName = true;
                    }
                    if (!string.IsNullOrEmpty(this.inventory[i].prefabName) &&
                        !this.dataManager.Exists(BattleTechResourceType.Prefab, this.inventory[i].prefabName)) {
                        dependencyLoad.RequestResource(BattleTechResourceType.Prefab, this.inventory[i].prefabName);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors Save: base data, a location count plus the first loadout's size times the count,
        /// an inventory count plus each reference's size, then tags. The extra laser reference is
        /// not counted, because Save does not write it.
        /// </summary>
        public override int Size() {
            int result = base.Size();
            int localSize = ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            if (Locations != null && Locations.Length > 0) {
                localSize += Locations[0].Size() * Locations.Length;
            }
            result += localSize;
            int storageSpaceInventory = ZENVORIA.Util.Serialization.STORAGE_SPACE_INT; //just for the count of total comps

            if (this.inventory != null) {
                for (int i = 0; i < inventory.Length; i++) {
                    storageSpaceInventory += inventory[i].Size();
                }
            }
            result += storageSpaceInventory;
            result += this.VehicleTags.Size();

            return result;
        }
        public override bool ShouldSave() {
            return true;
        }
        /// <summary>
        /// Locations must be non-null here, while a null inventory is written as a count of 0.
        /// </summary>
        public override void Save(SerializationStream stream) {
            base.Save(stream);
            stream.PutInt(Locations.Length);
            for (int i = 0; i < Locations.Length; i++) {
                Locations[i].Save(stream);
            }

            if (this.inventory != null) {
                stream.PutInt(this.inventory.Length);
                for (int i = 0; i < inventory.Length; i++)
                {
                    inventory[i].Save(stream);
                }
            } else {
                stream.PutInt(0);

            }
            this.VehicleTags.Save(stream);
        }
        /// <summary>
        /// Reads in Save's order and rebuilds the arrays and the tag set from scratch.
        /// </summary>
        public override void Load(SerializationStream stream) {
            base.Load(stream);

            int locationsCount = stream.GetInt();
            Locations = new VehicleLocationLoadoutDef[locationsCount];
            for (int i = 0; i < locationsCount; i++) {
                Locations[i] = new VehicleLocationLoadoutDef();
                Locations[i].Load(stream);
            }

            int inventoryCount = stream.GetInt();
            this.inventory = new VehicleComponentRef[inventoryCount];

            for (int i = 0; i < this.inventory.Length; i++) {
                this.inventory[i] = new VehicleComponentRef();
                this.inventory[i].Load(stream);
            }
            this.VehicleTags = new TagSet();
            this.VehicleTags.Load(stream);
            // Chassis is not read from the stream, so this runs only if a chassis was already
            // resolved beforehand.
            if (this.RefreshComplete) this.RefreshBattleValue();
        }
        public override void LoadComplete() {
            base.LoadComplete();
        }
        public string ToJSON() {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<VehicleDef>(this);
        }

        public void FromJSON(string json) {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<VehicleDef>(this, json);
        }

        public string GenerateJSONTemplate() {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<VehicleDef>(new VehicleDef());
        }

        /// <summary>
        /// Resolves chassis and component definitions against the new manager but does not
        /// recompute battle value; a missing chassis is only logged.
        /// </summary>
        public override void InitFromSave(DataManager newManager) {
            base.InitFromSave(newManager);

            this.RefreshChassis();
            this.RefreshInventory();
            this.InitializedFromSave = true;
            if (this.Chassis == null) {
                UnityEngine.Debug.LogError(string.Format("Vehicle Chassis is NULL after INIT FROM SAVE using ID {0}", this.ChassisID));
            }
        }
        /// <summary>
        /// The keys "Inventory" and "ImaginaryLaser" must match those written by Dehydrate.
        /// </summary>
        public override void Hydrate(SerializableReferenceContainer references) {
            base.Hydrate(references);
            List<VehicleComponentRef> iList = references.GetItemList<VehicleComponentRef>(this, "Inventory");
            this.inventory = iList.ToArray();
            this.imaginaryLaserWeaponRef = references.GetItem<VehicleComponentRef>(this, "ImaginaryLaser");
        }
        public override void Dehydrate(SerializableReferenceContainer references) {
            base.Dehydrate(references);
            List<VehicleComponentRef> collection = new List<VehicleComponentRef>();
            collection.AddRange(this.inventory);
            references.AddItemList<VehicleComponentRef>(this, "Inventory", collection);
            references.AddItem<VehicleComponentRef>(this, "ImaginaryLaser", this.imaginaryLaserWeaponRef);
        }
    }

    #endregion
}
