/*
 * Describes one turret unit: a chassis resolved from ChassisID, current and assigned armor and
 * structure, a damage level, an array of component references, tags, and an extra imaginary laser
 * weapon reference built in the constructor. Loading runs in two steps. GatherDependencies queues
 * the chassis, heraldry, components and, for weights above 10, component prefabs, and registers
 * Refresh for completion; DependenciesLoaded later checks the same items. Refresh resolves
 * heraldry, then the chassis, then component defs. State persists through JSON, through a binary
 * stream where Size, Save and Load must agree, and through a reference container used by Hydrate
 * and Dehydrate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using BattleTech.Data;
using BattleTech.Save.Test;
using BattleTech.Serialization;
using BattleTech.UI;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using fastJSON;
using UnityEngine;
namespace BattleTech
{
    [SerializableContract("TurretDef")]
    public class TurretDef : PilotableActorDef, DataManager.ILoadDependencies, IJsonTemplated
    {
        [JsonIgnore]
        public const int TURRETDEF_VERSION = 1;
        [JsonIgnore]
        public TurretChassisDef Chassis { get; private set; }
        [JsonIgnore]
        public float FiringArcDegrees { get { return this.Chassis.FiringArcDegrees; } }
        public int CurrentArmor;
        public int CurrentInternalStructure;
        public int AssignedArmor;
        public LocationDamageLevel DamageLevel { get; private set; }
        [JsonSerialized]
        private TurretComponentRef[] inventory;
        [JsonIgnore]
        public TurretComponentRef imaginaryLaserWeaponRef;
        public IEnumerable<TurretComponentRef> Inventory
        {
            get
            {
                return this.inventory;
            }
        }
        public TagSet TurretTags { get; private set; }
        public TurretDef()
        {
            this.TurretTags = new TagSet();
            this.inventory = new TurretComponentRef[0];
            // The imaginary weapon is created with a fixed component ID, an empty simGameUID and
            // the Front location; its def is resolved later by RefreshInventory.
            this.imaginaryLaserWeaponRef = new TurretComponentRef("Weapon_Laser_AI_Imaginary", "", ComponentType.Weapon, VehicleChassisLocations.Front);
        }
        protected override void RefreshChassis()
        {
            // Logs an error and returns when no DataManager is set. The chassis is replaced only
            // when the ID exists, so an unknown ID leaves any earlier chassis in place.
            if (this.dataManager == null) {
                Debug.LogError("Tried to refresh turret chassis with null datamanager: " + Description.Id + " Exception! but not really, I just wanted this to show up in log searches.");
                return;
            }
            if (this.dataManager.TurretChassisDefs.Exists(this.ChassisID))
            {
                this.Chassis = this.dataManager.TurretChassisDefs.Get(this.ChassisID);
            }
        }
        /// <summary>
        /// Chains to the default constructor so that tags and the imaginary weapon exist; the
        /// inventory array passed in then replaces the empty one as is.
        /// </summary>
        public TurretDef(DescriptionDef description, string chassisID, int currentArmor, int currentStructure, int assignedArmor, LocationDamageLevel damageLevel, TurretComponentRef[] inventory) : this()
        {
            this.Description = description;
            this.ChassisID = chassisID;
            this.CurrentArmor = currentArmor;
            this.CurrentInternalStructure = currentStructure;
            this.AssignedArmor = assignedArmor;
            this.DamageLevel = damageLevel;
            this.inventory = inventory;
        }
        /// <summary>
        /// True when every inventory entry has its Def and the chassis is set; with an empty
        /// inventory, only the chassis counts.
        /// </summary>
        private bool RefreshComplete
        {
            get
            {
                bool result = true;
                for (int i = 0; i < this.inventory.Length; i++)
                {
                    if (this.inventory[i].Def == null)
                    {
                        result = false;
                        break;
                    }
                }
                return result && this.Chassis != null;
            }
        }

        public void Refresh()
        {
            this.RefreshHeraldry();
            this.RefreshChassis();
            this.RefreshInventory();
        }
        private void RefreshInventory()
        {
            foreach (TurretComponentRef componentRef in this.inventory)
            {
                // Entries that already carry a DataManager keep it, while the imaginary weapon
                // below always receives this turret's DataManager.
                if (componentRef.DataManager == null)
                {
                    componentRef.DataManager = this.dataManager;
                }
                componentRef.RefreshComponentDef();
            }
            this.imaginaryLaserWeaponRef.DataManager = this.dataManager;
            this.imaginaryLaserWeaponRef.RefreshComponentDef();
        }
        private bool InventoryPrefabsLoaded(uint loadWeight)
        {
            // At weight 10 or less prefabs are not required, so the check passes at once.
            if (loadWeight <= 10U)
            {
                return true;
            }
            if (this.Chassis == null)
            {
                return false;
            }
            if (this.Chassis.HardpointDataDef == null)
            {
                return false;
            }
            for (int i = 0; i < this.inventory.Length; i++)
            {
                if (this.inventory[i].Def == null)
                {
                    return false;
                }
                // A missing prefab name counts as not loaded; inventory names are assigned by
                // RequestInventoryPrefabs during gathering.
                if (!this.inventory[i].hasPrefabName)
                {
                    return false;
                }
                // An empty prefab name counts as loaded; only a non-empty name must exist as a
                // prefab in the DataManager.
                if (!string.IsNullOrEmpty(this.inventory[i].prefabName) && loadWeight > 10U && !this.dataManager.Exists(BattleTechResourceType.Prefab, this.inventory[i].prefabName))
                {
                    return false;
                }
            }
            if (imaginaryLaserWeaponRef.Def != null)
            {
                // Unlike inventory entries, the imaginary weapon is given a fallback prefab name
                // here when it lacks one, so this check also changes its state.
                if (!imaginaryLaserWeaponRef.hasPrefabName)
                {
                    imaginaryLaserWeaponRef.prefabName = "chrPrfWeap_generic_melee";
                    imaginaryLaserWeaponRef.hasPrefabName = true;
                }
                if (!string.IsNullOrEmpty(imaginaryLaserWeaponRef.prefabName) && loadWeight > 10U && !dataManager.Exists(BattleTechResourceType.Prefab, imaginaryLaserWeaponRef.prefabName))
                {
                    return false;
                }
            }
            return true;
        }
        public bool DependenciesLoaded(uint loadWeight)
        {
            if (this.dataManager == null)
            {
                return false;
            }
            if (!this.dataManager.TurretChassisDefs.Exists(this.ChassisID))
            {
                return false;
            }
            // Heraldry blocks readiness in two cases: an ID is set but no def has been resolved
            // yet, or the resolved def reports its own dependencies as unloaded.
            if ((!string.IsNullOrEmpty(this.HeraldryID) && this.HeraldryDef == null) || (this.HeraldryDef != null && !this.HeraldryDef.DependenciesLoaded(loadWeight)))
            {
                return false;
            }
            // Refresh runs before the inventory loop, so component defs and the chassis are looked
            // up from whatever has loaded so far.
            this.Refresh();
            for (int i = 0; i < this.inventory.Length; i++)
            {
                DataManager.ILoadDependencies loadDependencies = this.inventory[i];
                // Null entries are skipped; every other entry gets this DataManager before it is
                // asked.
                if (loadDependencies != null)
                {
                    loadDependencies.DataManager = this.dataManager;
                    if (!loadDependencies.DependenciesLoaded(loadWeight))
                    {
                        return false;
                    }
                }
            }
            // The chassis must be resolved and ready at this weight, and the prefab checks of
            // InventoryPrefabsLoaded apply last.
            return this.Chassis != null && this.Chassis.DependenciesLoaded(loadWeight) && this.InventoryPrefabsLoaded(loadWeight);
        }
        public void GatherDependencies(DataManager dataManager, DataManager.DependencyLoadRequest dependencyLoad, uint activeRequestWeight)
        {
            this.dataManager = dataManager;
            this.imaginaryLaserWeaponRef.DataManager = dataManager;
            // With a resolved chassis, its own gathering runs only if it is not yet ready. Without
            // one, only the chassis def itself is requested by ID here.
            if (this.Chassis != null)
            {
                this.Chassis.DataManager = dataManager;
                if (!this.Chassis.DependenciesLoaded(activeRequestWeight))
                {
                    this.Chassis.GatherDependencies(dataManager, dependencyLoad, activeRequestWeight);
                }
            }
            else
            {
                dependencyLoad.RequestResource(BattleTechResourceType.TurretChassisDef, this.chassisID);
            }
            // Heraldry is requested whether or not HeraldryID is empty.
            dependencyLoad.RequestResource(BattleTechResourceType.HeraldryDef, this.HeraldryID);
            for (int i = 0; i < this.inventory.Length; i++)
            {
                DataManager.ILoadDependencies loadDependencies = this.inventory[i];
                loadDependencies.DataManager = dataManager;
                if (!loadDependencies.DependenciesLoaded(activeRequestWeight))
                {
                    loadDependencies.GatherDependencies(dataManager, dependencyLoad, activeRequestWeight);
                }
            }
            if (!this.imaginaryLaserWeaponRef.DependenciesLoaded(activeRequestWeight))
            {
                this.imaginaryLaserWeaponRef.GatherDependencies(dataManager, dependencyLoad, activeRequestWeight);
            }
            // Prefab requests need the chassis to be resolved already, so on a pass where it is
            // still missing, none are queued.
            this.RequestInventoryPrefabs(dependencyLoad, activeRequestWeight);
            dependencyLoad.RegisterLoadCompleteCallback(new Action(this.Refresh));
        }
        /// <summary>
        /// For weights above 10 and a resolved chassis, names each component's prefab from the
        /// chassis hardpoint data and PrefabBase with the "turret" kind, and caches the name with
        /// hasPrefabName so it is computed once. The same list is passed by ref to every
        /// GetComponentPrefabName call in one pass. Components without a Def are skipped, and only
        /// non-empty names not already in the DataManager are requested.
        /// </summary>
        private void RequestInventoryPrefabs(DataManager.DependencyLoadRequest dependencyLoad, uint activeRequestWeight)
        {
            if (activeRequestWeight <= 10U || this.Chassis == null)
            {
                return;
            }
            List<string> list = new List<string>();
            for (int i = 0; i < this.inventory.Length; i++)
            {
                if (this.inventory[i].Def != null)
                {
                    if (!this.inventory[i].hasPrefabName)
                    {
                        this.inventory[i].prefabName = MechHardpointRules.GetComponentPrefabName(Chassis.HardpointDataDef, this.inventory[i], Chassis.PrefabBase, "turret", ref list);
                        this.inventory[i].hasPrefabName = true;
                    }
                    if (!string.IsNullOrEmpty(this.inventory[i].prefabName) && !this.dataManager.Exists(BattleTechResourceType.Prefab, this.inventory[i].prefabName))
                    {
                        dependencyLoad.RequestResource(BattleTechResourceType.Prefab, this.inventory[i].prefabName);
                    }
                }
            }
        }
        /// <summary>
        /// Mirrors Save: three ints for armor and structure, the damage level name, a count int
        /// plus each entry's size, then the tags. With two entries that is one count int plus both
        /// entry sizes; a null inventory adds only the count int, matching the zero Save writes.
        /// </summary>
        public override int Size()
        {
            int size = base.Size();
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            size += ZENVORIA.Util.Serialization.StorageSpaceString(this.DamageLevel.ToString());
            int inventorySize = ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            if (this.inventory != null)
            {
                for (int i = 0; i < this.inventory.Length; i++)
                {
                    inventorySize += this.inventory[i].Size();
                }
            }
            size += inventorySize;
            size += TurretTags.Size();
            return size;
        }
        public override bool ShouldSave()
        {
            return true;
        }
        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            stream.PutInt(this.CurrentArmor);
            stream.PutInt(this.CurrentInternalStructure);
            stream.PutInt(this.AssignedArmor);
            stream.PutString(this.DamageLevel.ToString());
            if (this.inventory != null)
            {
                stream.PutInt(this.inventory.Length);
                for (int i = 0; i < this.inventory.Length; i++)
                {
                    this.inventory[i].Save(stream);
                }
            }
            else
            {
                stream.PutInt(0);
            }
            this.TurretTags.Save(stream);
        }
        /// <summary>
        /// Reads in Save's order. The damage level is parsed by name and throws if the name is
        /// unknown. Every inventory entry and the tag set are new objects, and the imaginary weapon
        /// reference is left as it was.
        /// </summary>
        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            this.CurrentArmor = stream.GetInt();
            this.CurrentInternalStructure = stream.GetInt();
            this.AssignedArmor = stream.GetInt();
            this.DamageLevel = (LocationDamageLevel)Enum.Parse(typeof(LocationDamageLevel), stream.GetString());
            int arrayLength = stream.GetInt();
            this.inventory = new TurretComponentRef[arrayLength];
            for (int i = 0; i < this.inventory.Length; i++)
            {
                this.inventory[i] = new TurretComponentRef();
                this.inventory[i].Load(stream);
            }
            this.TurretTags = new TagSet();
            this.TurretTags.Load(stream);
        }
        public override void LoadComplete()
        {
            base.LoadComplete();
        }
        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<TurretDef>(this);
        }
        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<TurretDef>(this, json);
        }

        /// <summary>
        /// The template comes from a default turret, so it has an empty inventory and empty tags.
        /// </summary>
        public string GenerateJSONTemplate() {
            var turretDef = new TurretDef();
            return JSONSerializationUtility.ToJSON<TurretDef>(turretDef);
        }
        /// <summary>
        /// After the base setup, the chassis and inventory are refreshed. A chassis that still
        /// fails to resolve is logged, not thrown, and InitializedFromSave is set either way.
        /// </summary>
        public override void InitFromSave(DataManager newManager)
        {
            base.InitFromSave(newManager);
            this.RefreshChassis();
            this.RefreshInventory();
            this.InitializedFromSave = true;
            if (Chassis == null) {
                Debug.LogError($"Turret Chassis is NULL after INIT FROM SAVE using ID {ChassisID}");
            }
        }
        /// <summary>
        /// Reads the same keys Dehydrate writes, "Inventory" and "ImaginaryLaser", and replaces
        /// both the array and the imaginary weapon with the container's objects.
        /// </summary>
        public override void Hydrate(SerializableReferenceContainer references)
        {
            base.Hydrate(references);
            List<TurretComponentRef> itemList = references.GetItemList<TurretComponentRef>(this, "Inventory");
            this.inventory = itemList.ToArray();
            imaginaryLaserWeaponRef = references.GetItem<TurretComponentRef>(this, "ImaginaryLaser");
        }
        public override void Dehydrate(SerializableReferenceContainer references)
        {
            // The inventory is copied into a new list before it is added, so the container does
            // not hold this turret's array. This class adds its own items before the base class
            // does, while Hydrate restores the base first.
            List<TurretComponentRef> itemList = new List<TurretComponentRef>();
            itemList.AddRange(this.inventory);
            references.AddItemList<TurretComponentRef>(this, "Inventory", itemList);
            references.AddItem<TurretComponentRef>(this, "ImaginaryLaser", imaginaryLaserWeaponRef);
            base.Dehydrate(references);
        }
    }
}
