/*
 * Static stats for a turret chassis, kept in two formats: JSON through IJsonTemplated, and a
 * binary SerializationStream through ISaveable, where Size, Save and Load must list the same
 * values in the same order. Movement, pathing and hardpoint data are named by ID strings. Setting
 * any of these IDs through its property immediately tries to resolve it from the DataManager, and
 * Refresh retries all three once dependencies arrive. GatherDependencies queues the chassis prefab
 * only for request weights above 10, and DependenciesLoaded applies the same weight rule before
 * refreshing.
 */
using System;
using BattleTech.Data;
using BattleTech.Designed;
using BattleTech.Rendering.MechCustomization;
using ZENVORIA.Util;
using ProtoBuf;
using fastJSON;
using UnityEngine;
namespace BattleTech
{
    /// <summary>
    /// Static turret chassis data. Movement, pathing and hardpoint data are held by ID and resolved
    /// through the DataManager. All three are refreshed by Refresh; only the hardpoint data is
    /// counted as a dependency.
    /// </summary>
    public class TurretChassisDef : IJsonTemplated, ISaveable, DataManager.ILoadDependencies
    {
        /// <summary>
        /// Not serialized. It is set by GatherDependencies, by owners such as TurretDef, or through
        /// the DataManager property, and each Refresh method skips its lookup while it is null.
        /// </summary>
        [JsonIgnore]
        private DataManager dataManager;
		[JsonIgnore]
        public DataManager DataManager { get { return this.dataManager; } set { this.dataManager = value; } }
        public DescriptionDef Description { get; private set; }
        public string PrefabIdentifier { get; private set; }
        public string PrefabBase { get; private set; }
        public WeightClass weightClass { get; private set; }
        public float Tonnage { get; private set; }
        public int InventorySlots { get; private set; }
        public int MaxArmor { get; private set; }
        public int MaxInternalStructure { get; private set; }
        public int BattleValue { get; private set; }
        public float SpotterDistanceMultiplier { get; private set; }
        public float VisibilityMultiplier { get; private set; }
        public float SensorRangeMultiplier { get; private set; }
        public float Signature { get; private set; }
        public float Radius { get; private set; }
        public float FiringArcDegrees { get; private set; }
        /// <summary>
        /// These positions are public fields marked for JSON, but Size, Save and Load leave them
        /// out, so they are not carried through the binary stream.
        /// </summary>
        [JsonSerialized]
        public FakeVector3[] LOSSourcePositions;
        [JsonSerialized]
        public FakeVector3[] LOSTargetPositions;
        [JsonIgnore]
        public TurretComponentRef imaginaryLaserWeaponRef;
        /// <summary>
        /// Set only by the long constructor and by JSON; the binary Save and Load do not write or
        /// read hardpoints.
        /// </summary>
        public HardpointDef[] Hardpoints { get; private set; }
        protected string movementCapDefID;
        /// <summary>
        /// The setter resolves MovementCapDef right away. When the DataManager is null or lacks the
        /// ID, MovementCapDef keeps whatever it held before, which may belong to an earlier ID.
        /// </summary>
        public string MovementCapDefID {
            get {
                return this.movementCapDefID;
            }
            protected set {
                this.movementCapDefID = value;
                this.RefreshMovementCaps();
            }
        }
        [JsonIgnore]
        public MovementCapabilitiesDef MovementCapDef { get; protected set; }
        protected string pathingCapDefID;
        /// <summary>
        /// Same rule as MovementCapDefID, applied to PathingCapDef.
        /// </summary>
        public string PathingCapDefID {
            get {
                return this.pathingCapDefID;
            }
            protected set {
                this.pathingCapDefID = value;
                this.RefreshPathingCaps();
            }
        }
        [JsonIgnore]
        public PathingCapabilitiesDef PathingCapDef { get; protected set; }
        protected string hardpointDataDefID;
        /// <summary>
        /// Same rule, applied to HardpointDataDef, which DependenciesLoaded uses to decide
        /// readiness.
        /// </summary>
        public string HardpointDataDefID {
            get {
                return this.hardpointDataDefID;
            }
            protected set {
                this.hardpointDataDefID = value;
                this.RefreshHardpointData();
            }
        }
        [JsonIgnore]
        public HardpointDataDef HardpointDataDef { get; protected set; }
        public TurretChassisDef()
        {
        }
        /// <summary>
        /// The SpotterRangeModifier argument is stored as SpotterDistanceMultiplier. The three
        /// capability IDs are not set here, so their defs stay null until the IDs arrive from JSON
        /// or Load. The Hardpoints array is kept as passed, not duplicated.
        /// </summary>
        public TurretChassisDef(DescriptionDef Description, string PrefabIdentifier, string PrefabBase, WeightClass weightClass, float Tonnage, int inventorySlots, int MaxArmor, int maxStructure, int BattleValue, float SpotterRangeModifier, float VisibilityMultiplier, float SensorRangeMultiplier, float Signature, float Radius, float FiringArcDegrees  , HardpointDef[] Hardpoints)
        {
            this.Description = Description;
            this.PrefabIdentifier = PrefabIdentifier;
            this.PrefabBase = PrefabBase;
            this.weightClass = weightClass;
            this.Tonnage = Tonnage;
            this.InventorySlots = inventorySlots;
            this.MaxArmor = MaxArmor;
            this.MaxInternalStructure = maxStructure;
            this.BattleValue = BattleValue;
            this.SpotterDistanceMultiplier = SpotterRangeModifier;
            this.VisibilityMultiplier = VisibilityMultiplier;
            this.SensorRangeMultiplier = SensorRangeMultiplier;
            this.Signature = Signature;
            this.Radius = Radius;
            this.FiringArcDegrees = FiringArcDegrees;
            this.Hardpoints = Hardpoints;
        }
        /// <summary>
        /// Looks up the def only when a DataManager is present and has the ID; a failed lookup
        /// leaves the old value in place rather than clearing it. The two methods below follow the
        /// same pattern.
        /// </summary>
        public void RefreshMovementCaps() {
            if (this.dataManager != null && this.dataManager.MovementCapabilitiesDefs.Exists(this.MovementCapDefID)) {
                this.MovementCapDef = this.DataManager.MovementCapabilitiesDefs.Get(this.MovementCapDefID);
            }
        }

        public void RefreshPathingCaps() {
            if (this.dataManager != null && this.DataManager.PathingCapabilitiesDefs.Exists(this.PathingCapDefID)) {
                this.PathingCapDef = this.DataManager.PathingCapabilitiesDefs.Get(this.PathingCapDefID);
            }
        }

        public void RefreshHardpointData() {
            if (this.dataManager != null && this.DataManager.HardpointDataDefs.Exists(this.HardpointDataDefID)) {
                this.HardpointDataDef = this.DataManager.HardpointDataDefs.Get(this.HardpointDataDefID);
            }
        }
        /// <summary>
        /// Fails without a DataManager or while the hardpoint data def is absent. For loadWeight
        /// above 10, the prefab named by PrefabIdentifier must also exist: weight 10 skips that
        /// check, and weight 11 applies it. After refreshing, the result is whether
        /// HardpointDataDef resolved.
        /// </summary>
        public bool DependenciesLoaded(uint loadWeight)
        {
            if(this.dataManager == null || !this.dataManager.HardpointDataDefs.Exists(this.HardpointDataDefID))
            {
                return false;
            }
            if(loadWeight > 10U && !this.DataManager.Exists(BattleTechResourceType.Prefab, this.PrefabIdentifier))
            {
                return false;
            }
            this.Refresh();
            return this.HardpointDataDef != null;
        }

        /// <summary>
        /// Movement and pathing defs are refreshed here too, as well as when their IDs are set.
        /// </summary>
        public void Refresh() {
            this.RefreshMovementCaps();
            this.RefreshPathingCaps();
            this.RefreshHardpointData();
        }

        public void GatherDependencies(DataManager dataManager, DataManager.DependencyLoadRequest dependencyLoad, uint activeRequestWeight)
        {
            // The DataManager is overwritten even when the argument is null. The prefab is queued
            // only for activeRequestWeight 11 or more, and Refresh is registered so the resolved
            // defs are filled in once loading finishes.
            this.DataManager = dataManager;
            if(activeRequestWeight > 10U)
            {
                dependencyLoad.RequestResource(BattleTechResourceType.Prefab, PrefabIdentifier);
            }
            dependencyLoad.RequestResource(BattleTechResourceType.HardpointDataDef, this.HardpointDataDefID);
            dependencyLoad.RegisterLoadCompleteCallback(new System.Action(this.Refresh));
        }
        public string ToJSON() {
            return JSONSerializationUtility.ToJSON<TurretChassisDef>(this);
        }

        public void FromJSON(string json) {
            JSONSerializationUtility.FromJSON<TurretChassisDef>(this, json);
        }

        /// <summary>
        /// Builds a sample heavy chassis with one hardpoint whose weapon category is the not-set
        /// value. It has 50 tons, 1 slot, 100 each for armor, structure and battle value,
        /// multipliers of 1, signature 0, radius 4 and a 90-degree firing arc.
        /// </summary>
        public string GenerateJSONTemplate() {
            HardpointDef[] hardpoints = new HardpointDef[1];
            hardpoints[0] = new HardpointDef(WeaponCategoryEnumeration.GetNotSetValue(), false);
            var turretChassisDef = new TurretChassisDef(new DescriptionDef(), "TurretTemplatePrefabName", "turret", WeightClass.HEAVY, 50f, 1, 100, 100, 100, 1f, 1f, 1f, 0f, 4f, 90f, hardpoints);
            return JSONSerializationUtility.ToJSON<TurretChassisDef>(turretChassisDef);
        }

        /// <summary>
        /// Totals the same items Save writes: the description, six strings (prefab identifier,
        /// prefab base, weight class name and three IDs), four ints and seven floats. Tonnage's
        /// float is counted before the weight class string here, the reverse of Save's order, which
        /// leaves the sum unchanged.
        /// </summary>
        public virtual int Size()
        {
            return this.Description.Size() + ZENVORIA.Util.Serialization.StorageSpaceString(this.PrefabIdentifier) + ZENVORIA.Util.Serialization.StorageSpaceString(this.PrefabBase) + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.StorageSpaceString(this.weightClass.ToString()) + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.StorageSpaceString(this.movementCapDefID) + ZENVORIA.Util.Serialization.StorageSpaceString(this.pathingCapDefID) + ZENVORIA.Util.Serialization.StorageSpaceString(this.hardpointDataDefID);
        }

        public virtual bool ShouldSave()
        {
            return true;
        }
        public virtual void Save(SerializationStream stream)
        {
            this.Description.Save(stream);
            stream.PutString(this.PrefabIdentifier);
            stream.PutString(this.PrefabBase);
            // The weight class goes out as its enum name, which Load turns back into a value with
            // Enum.Parse.
            stream.PutString(this.weightClass.ToString());
            stream.PutFloat(this.Tonnage);
            stream.PutInt(this.InventorySlots);
            stream.PutInt(this.MaxArmor);
            stream.PutInt(this.MaxInternalStructure);
            stream.PutInt(this.BattleValue);
            stream.PutFloat(this.SpotterDistanceMultiplier);
            stream.PutFloat(this.VisibilityMultiplier);
            stream.PutFloat(this.SensorRangeMultiplier);
            stream.PutFloat(this.Signature);
            stream.PutFloat(this.Radius);
            stream.PutFloat(this.FiringArcDegrees);
            stream.PutString(this.movementCapDefID);
            stream.PutString(this.pathingCapDefID);
            stream.PutString(this.hardpointDataDefID);
        }
        /// <summary>
        /// Reads values in exactly Save's order; any change to one must be made to the other and to
        /// Size.
        /// </summary>
        public virtual void Load(SerializationStream stream)
        {
            this.Description = new DescriptionDef();
            this.Description.Load(stream);
            this.PrefabIdentifier = stream.GetString();
            this.PrefabBase = stream.GetString();
            // Enum.Parse throws if the stored name is not a WeightClass member.
            this.weightClass = (WeightClass)Enum.Parse(typeof(WeightClass), stream.GetString());
            this.Tonnage = stream.GetFloat();
            this.InventorySlots = stream.GetInt();
            this.MaxArmor = stream.GetInt();
            this.MaxInternalStructure = stream.GetInt();
            this.BattleValue = stream.GetInt();
            this.SpotterDistanceMultiplier = stream.GetFloat();
            this.VisibilityMultiplier = stream.GetFloat();
            this.SensorRangeMultiplier = stream.GetFloat();
            this.Signature = stream.GetFloat();
            this.Radius = stream.GetFloat();
            this.FiringArcDegrees = stream.GetFloat();
            // The IDs are assigned through their properties, so each one tries to resolve its def
            // right away; this succeeds only if a DataManager was set before Load.
            this.MovementCapDefID = stream.GetString();
            this.PathingCapDefID = stream.GetString();
            this.HardpointDataDefID = stream.GetString();
        }
        public virtual void LoadComplete()
        {
        }
    }
}
