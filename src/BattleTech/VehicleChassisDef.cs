/*
 * Describes a vehicle chassis: identity, prefab names, tonnage, movement and sensor figures, a
 * fixed-order array of location definitions, and the IDs of movement, pathing and hardpoint
 * definitions that are resolved through a DataManager. Loading runs in two phases.
 * GatherDependencies stores the manager and queues any missing resources, with a callback to
 * Refresh. DependenciesLoaded then confirms the resources exist and resolves the three
 * definitions. The ID setters and Refresh look definitions up only when a manager is set, so a
 * chassis read from JSON or a stream has no resolved definitions until a manager is supplied.
 * Save, Load and Size must keep the same field order.
 */
using System;
using System.Text;
using BattleTech.Data;
using fastJSON;
using ZENVORIA.Data;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech {
    public class VehicleChassisDef : IJsonTemplated, ISaveable, DataManager.ILoadDependencies {
        public DescriptionDef Description { get; private set; }
        public string PrefabIdentifier { get; private set; }
        public string PrefabBase { get; private set; }
        public float Tonnage { get; private set; }
        public WeightClass weightClass { get; private set; }
        public int BattleValue { get; private set; }
        public int TopSpeed { get; private set; }
        public int TurnRadius { get; private set; }
        public VehicleMovementType movementType { get; private set; }
        public float SpotterDistanceMultiplier { get; private set; }
        public float VisibilityMultiplier { get; private set; }
        public float SensorRangeMultiplier { get; private set; }
        public float Signature { get; private set; }
        public float Radius { get; private set; }
        [JsonSerialized]
        public FakeVector3[] LOSSourcePositions;
        [JsonSerialized]
        public FakeVector3[] LOSTargetPositions;

        /// <summary>
        /// Locations are indexed by position: 0 Front, 1 Left, 2 Right, 3 Rear, 4 Turret. This is
        /// the order GenerateJSONTemplate writes them in.
        /// </summary>
        [JsonSerialized]
        private VehicleLocationDef[] Locations;

        /// <summary>
        /// HasTurret is derived rather than stored: it is true exactly when there are more than
        /// four locations. The constructor, Load and FromJSON each recompute it after setting
        /// Locations.
        /// </summary>
        [JsonIgnore]
        public bool HasTurret;

        /// <summary>
        /// Backing fields for the three ID properties. Save and Size read these fields directly,
        /// while Load assigns through the properties so that each assignment also attempts
        /// resolution.
        /// </summary>
        protected string movementCapDefID;
        protected string pathingCapDefID;
        protected string hardpointDataDefID;

        /// <summary>
        /// Locations must be non-null because its length decides HasTurret: a five-entry array
        /// yields a turret, a four-entry array does not. The SpotterRangeModifier argument is
        /// stored in SpotterDistanceMultiplier.
        /// </summary>
        public VehicleChassisDef(DescriptionDef Description, string PrefabIdentifier, string PrefabBase, float Tonnage, WeightClass weightClass, int BattleValue, int TopSpeed, int TurnRadius, VehicleMovementType movementType, float SpotterRangeModifier, float VisibilityMultiplier, float SensorRangeMultiplier, float Signature, float Radius, VehicleLocationDef[] Locations) {
            this.Description = Description;
            this.PrefabIdentifier = PrefabIdentifier;
            this.PrefabBase = PrefabBase;
            this.Tonnage = Tonnage;
            this.weightClass = weightClass;
            this.BattleValue = BattleValue;
            this.TopSpeed = TopSpeed;
            this.TurnRadius = TurnRadius;
            this.movementType = movementType;
            this.SpotterDistanceMultiplier = SpotterRangeModifier;
            this.VisibilityMultiplier = VisibilityMultiplier;
            this.SensorRangeMultiplier = SensorRangeMultiplier;
            this.Signature = Signature;
            this.Radius = Radius;
            this.Locations = Locations;
            this.HasTurret = Locations.Length > 4;
        }

        public VehicleChassisDef() {
        }

        public override string ToString() {
            return string.Format("[ChassisDef: Description={0}, Identifier={1}", this.Description, this.PrefabIdentifier);
        }

        /// <summary>
        /// Each side getter returns the entry at its fixed index, or a new empty VehicleLocationDef
        /// when Locations is null; the array must be long enough for that index.
        /// </summary>
        public VehicleLocationDef Front {
            get {
                VehicleLocationDef result = new VehicleLocationDef();
                if (Locations != null) result = Locations[0];
                return result;
            }
        }

        public VehicleLocationDef Left {
            get {
                VehicleLocationDef result = new VehicleLocationDef();
                if (Locations != null) result = Locations[1];
                return result;
            }
        }

        public VehicleLocationDef Right {
            get {
                VehicleLocationDef result = new VehicleLocationDef();
                if (Locations != null) result = Locations[2];
                return result;
            }
        }

        public VehicleLocationDef Rear {
            get {
                VehicleLocationDef result = new VehicleLocationDef();
                if (Locations != null) result = Locations[3];
                return result;
            }
        }

        /// <summary>
        /// Turret also requires HasTurret, so a four-location chassis gets an empty definition here
        /// instead of an index error.
        /// </summary>
        public VehicleLocationDef Turret {
            get {
                VehicleLocationDef result = new VehicleLocationDef();
                if (Locations != null && HasTurret) result = Locations[4];
                return result;
            }
        }

        /// <summary>
        /// Enum values without a case fall through and return the new empty definition created
        /// above.
        /// </summary>
        public VehicleLocationDef GetLocationDef(VehicleChassisLocations loc) {
            VehicleLocationDef result = new VehicleLocationDef();
            switch (loc) {
                case VehicleChassisLocations.Turret:
                    if (HasTurret) {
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

        /// <summary>
        /// Setting the ID immediately tries to resolve the matching definition; the getter never
        /// resolves anything.
        /// </summary>
        public string MovementCapDefID {
            get { return this.movementCapDefID; }
            protected set {
                this.movementCapDefID = value;
                this.RefreshMovementCaps();
            }
        }
        [JsonIgnore]
        public MovementCapabilitiesDef MovementCapDef { get; protected set; }
        public string PathingCapDefID {
            get { return this.pathingCapDefID; }
            protected set {
                this.pathingCapDefID = value;
                this.RefreshPathingCaps();
            }
        }
        [JsonIgnore]
        public PathingCapabilitiesDef PathingCapDef { get; protected set; }
        public string HardpointDataDefID {
            get { return this.hardpointDataDefID; }
            protected set {
                this.hardpointDataDefID = value;
                this.RefreshHardpointData();
            }
        }
        [JsonIgnore]
        public HardpointDataDef HardpointDataDef { get; protected set; }
        /// <summary>
        /// Resolution happens only when a manager is set and the ID exists in it. Otherwise the
        /// previously resolved definition, possibly null, stays in place, so a changed ID can leave
        /// an older definition attached.
        /// </summary>
        public void RefreshMovementCaps() {
            if (this.dataManager != null && this.dataManager.MovementCapabilitiesDefs.Exists(this.MovementCapDefID)) {
                this.MovementCapDef = DataManager.MovementCapabilitiesDefs.Get(this.MovementCapDefID);
            }
        }

        public void RefreshPathingCaps() {
            if (this.dataManager != null && DataManager.PathingCapabilitiesDefs.Exists(this.PathingCapDefID)) {
                this.PathingCapDef = DataManager.PathingCapabilitiesDefs.Get(this.PathingCapDefID);
            }
        }

        public void RefreshHardpointData() {
            if (this.dataManager != null && DataManager.HardpointDataDefs.Exists(this.HardpointDataDefID)) {
                this.HardpointDataDef = DataManager.HardpointDataDefs.Get(this.HardpointDataDefID);
            }
        }
        protected DataManager dataManager;
        /// <summary>
        /// Assigning the manager resolves nothing by itself; Refresh or an ID setter must run
        /// afterwards.
        /// </summary>
        public DataManager DataManager {
            get { return this.dataManager; }
            set {
                this.dataManager = value;
            }
        }

        /// <summary>
        /// The three lookups are independent of each other, so their order does not matter.
        /// </summary>
        public void Refresh() {
            this.RefreshMovementCaps();
            this.RefreshPathingCaps();
            this.RefreshHardpointData();
        }

        /// <summary>
        /// The chassis prefab is always requested, while the three definitions are requested only
        /// when the manager lacks them. Refresh is registered to run when the request completes,
        /// which is how the definitions get resolved after a load.
        /// </summary>
        public void GatherDependencies(DataManager dataManager, DataManager.DependencyLoadRequest dependencyLoad, uint activeRequestWeight) {
            this.DataManager = dataManager;
            dependencyLoad.RequestResource(BattleTechResourceType.Prefab, this.PrefabIdentifier);
            if (!DataManager.HardpointDataDefs.Exists(this.HardpointDataDefID)) {
                dependencyLoad.RequestResource(BattleTechResourceType.HardpointDataDef, this.HardpointDataDefID);
            }
            if (!dataManager.MovementCapabilitiesDefs.Exists(this.MovementCapDefID)) {
                dependencyLoad.RequestResource(BattleTechResourceType.MovementCapabilitiesDef, this.MovementCapDefID);
            }
            if (!dataManager.PathingCapabilitiesDefs.Exists(this.PathingCapDefID)) {
                dependencyLoad.RequestResource(BattleTechResourceType.PathingCapabilitiesDef, this.PathingCapDefID);
            }
            dependencyLoad.RegisterLoadCompleteCallback(new System.Action(this.Refresh));
        }

        /// <summary>
        /// Checks run cheapest first and return false at the first gap. The prefab is required only
        /// when loadWeight exceeds 10, so at 10 or less a missing prefab still passes. Once
        /// everything exists, Refresh resolves the definitions, and the result is true only if all
        /// three came back non-null.
        /// </summary>
        public bool DependenciesLoaded(uint loadWeight) {

            if (dataManager == null || !DataManager.HardpointDataDefs.Exists(this.HardpointDataDefID))
                return false;
            if (!dataManager.MovementCapabilitiesDefs.Exists(this.MovementCapDefID) || !dataManager.PathingCapabilitiesDefs.Exists(this.PathingCapDefID))
                return false;
            if (loadWeight > 10U && !DataManager.Exists(BattleTechResourceType.Prefab, this.PrefabIdentifier)) {
                return false;
            }
            this.Refresh();
            bool hasHardpointData = this.HardpointDataDef != null;
            bool hasMovementCap = this.MovementCapDef != null;
            bool hasPathingCap = this.PathingCapDef != null;
            return hasHardpointData && hasMovementCap && hasPathingCap;
        }
        public int Size() {
            int localSize = ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            if (Locations != null && Locations.Length > 0) {
                // All locations are counted at the size of the first. For example, five entries
                // whose first measures 40 count as 200, plus one int for the count. A null or empty
                // array counts as one int.
                localSize += Locations[0].Size() * Locations.Length;
            }
            // The sum follows Save's field order: description, two strings, a float, the weight
            // class name, three ints, the movement type name, five floats, three IDs, then
            // locations. Enums are sized as their name strings because Save writes them that way.
            return this.Description.Size() + ZENVORIA.Util.Serialization.StorageSpaceString(this.PrefabIdentifier) +
                ZENVORIA.Util.Serialization.StorageSpaceString(this.PrefabBase) + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + 
                ZENVORIA.Util.Serialization.StorageSpaceString(this.weightClass.ToString()) + 
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + 
                ZENVORIA.Util.Serialization.StorageSpaceString(this.movementType.ToString()) + 
                ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + 
                ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + 
                ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.StorageSpaceString(this.movementCapDefID) + 
                ZENVORIA.Util.Serialization.StorageSpaceString(this.pathingCapDefID) + ZENVORIA.Util.Serialization.StorageSpaceString(this.hardpointDataDefID) + localSize;
        }

        public bool ShouldSave() {
            return true;
        }

        /// <summary>
        /// Enums are written as their names and read back with Enum.Parse, which throws on an
        /// unknown name, so renaming an enum member affects existing saves. Locations must be
        /// non-null here.
        /// </summary>
        public void Save(SerializationStream stream) {
            this.Description.Save(stream);
            stream.PutString(this.PrefabIdentifier);
            stream.PutString(this.PrefabBase);
            stream.PutFloat(this.Tonnage);
            stream.PutString(this.weightClass.ToString());
            stream.PutInt(this.BattleValue);
            stream.PutInt(this.TopSpeed);
            stream.PutInt(this.TurnRadius);
            stream.PutString(this.movementType.ToString());
            stream.PutFloat(this.SpotterDistanceMultiplier);
            stream.PutFloat(this.VisibilityMultiplier);
            stream.PutFloat(this.SensorRangeMultiplier);
            stream.PutFloat(this.Signature);
            stream.PutFloat(this.Radius);
            stream.PutString(this.movementCapDefID);
            stream.PutString(this.pathingCapDefID);
            stream.PutString(this.hardpointDataDefID);
            stream.PutInt(Locations.Length);
            for (int i = 0; i < Locations.Length; i++) {
                Locations[i].Save(stream);
            }
        }

        /// <summary>
        /// Reads must mirror Save's order exactly. Description must already exist because it loads
        /// in place. The IDs go through their property setters, so each one resolves at once if a
        /// manager is already set.
        /// </summary>
        public void Load(SerializationStream stream) {
            this.Description.Load(stream);
            this.PrefabIdentifier = stream.GetString();
            this.PrefabBase = stream.GetString();
            this.Tonnage = stream.GetFloat();
            this.weightClass = (WeightClass)Enum.Parse(typeof(WeightClass), stream.GetString());
            this.BattleValue = stream.GetInt();
            this.TopSpeed = stream.GetInt();
            this.TurnRadius = stream.GetInt();
            this.movementType = (VehicleMovementType)Enum.Parse(typeof(VehicleMovementType), stream.GetString());
            this.SpotterDistanceMultiplier = stream.GetFloat();
            this.VisibilityMultiplier = stream.GetFloat();
            this.SensorRangeMultiplier = stream.GetFloat();
            this.Signature = stream.GetFloat();
            this.Radius = stream.GetFloat();
            this.MovementCapDefID = stream.GetString();
            this.PathingCapDefID = stream.GetString();
            this.HardpointDataDefID = stream.GetString();
            int n = stream.GetInt();
            Locations = new VehicleLocationDef[n];
            for (int i = 0; i < n; i++) {
                Locations[i] = new VehicleLocationDef();
                Locations[i].Load(stream);
            }
            HasTurret = Locations.Length > 4;
        }

        public void LoadComplete() {
        }
        public string ToJSON() {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<VehicleChassisDef>(this);
        }

        /// <summary>
        /// Locations must be non-null after deserializing for HasTurret to be recomputed. The three
        /// definitions stay unresolved until a manager is provided.
        /// </summary>
        public void FromJSON(string json) {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<VehicleChassisDef>(this, json);
            HasTurret = Locations.Length > 4;
        }

        /// <summary>
        /// The template has all five locations, so it comes out with a turret. Each location gets
        /// one hardpoint with the not-set weapon category and zero values.
        /// </summary>
        public string GenerateJSONTemplate() {
            VehicleChassisLocations[] LocTypes = new VehicleChassisLocations[] {
                VehicleChassisLocations.Front,
                VehicleChassisLocations.Left,
                VehicleChassisLocations.Right,
                VehicleChassisLocations.Rear,
                VehicleChassisLocations.Turret
            };
            int numLocs = LocTypes.Length;

            VehicleLocationDef[] LocDefs = new VehicleLocationDef[numLocs];

            for (int i = 0; i < numLocs; i++) {
                LocDefs[i] = new VehicleLocationDef(new HardpointDef[1] { new HardpointDef(WeaponCategoryEnumeration.GetNotSetValue(), false) }, LocTypes[i], 0f, 0, 0f, 0f);
            }

            // Create the default chassis
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<VehicleChassisDef>(new VehicleChassisDef(new DescriptionDef(), "", "",
                0f, WeightClass.LIGHT, 0, 0, 0,
                VehicleMovementType.Wheeled, 1f, 1f
                , 1f, 0f, 8f, LocDefs));
        }
    }
}
