/*
 * Describes a unit to spawn for a team. It holds an identity (team GUID, unit id, pilot id, unit
 * type) and, once resolved, a mech, vehicle or turret definition and a pilot definition, each also
 * kept as a JSON string. Networking serializes only the identity and the JSON strings, while save
 * games also carry the definition objects. FromJSON rebuilds the objects from the strings, and
 * Init(DataManager) looks them up by id instead. Both paths end in Init(unitDef, pilotDef), which
 * fills the slot matching the definition's runtime type, regenerates the JSON and sets
 * Initialized.
 */
using System;
using BattleTech.Data;
using BattleTech.Serialization;
using ZENVORIA.Logging;
using UnityEngine;

namespace BattleTech
{
    [SerializableContract("Spawnable Unit")]
    public class SpawnableUnit
    {
        [SerializableMember(SerializationTarget.Networking | SerializationTarget.SaveGame)]
        public string TeamDefinitionGuid { get; private set; }

        [SerializableMember(SerializationTarget.Networking | SerializationTarget.SaveGame)]
        public string UnitId { get; private set; }

        [SerializableMember(SerializationTarget.Networking | SerializationTarget.SaveGame)]
        public string PilotId { get; private set; }

        [SerializableMember(SerializationTarget.Networking | SerializationTarget.SaveGame)]
        public UnitType unitType { get; private set; }

        /// <summary>
        /// Produced by StoreJSON. It crosses the network in place of the definition objects, which
        /// are SaveGame-only.
        /// </summary>
        [SerializableMember(SerializationTarget.Networking | SerializationTarget.SaveGame)]
        private string UnitJson;

        [SerializableMember(SerializationTarget.Networking | SerializationTarget.SaveGame)]
        private string PilotJson;

        /// <summary>
        /// Only the slot matching unitType is expected to be set. Value and FromJSON choose by
        /// unitType, whereas StoreJSON and Refresh take the first non-null slot.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public MechDef Unit { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public VehicleDef VUnit { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public TurretDef TUnit { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public PilotDef Pilot { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool Initialized { get; private set; }   // This unit has been initialized (UnitDef and pilot are available, not just Json)

        /// <summary>
        /// True when unit JSON exists but Init has not run, as for a unit received with only its
        /// Networking members. FromJSON or Init resolves it.
        /// </summary>
        public bool IsUnitializedJson
        {
            get
            {
                return !string.IsNullOrEmpty(this.UnitJson) && !Initialized;
            }
        }

        //blank constructor required by serializer. Shouldn't be used otherwise
        protected SpawnableUnit()
        {
        }

        /// <summary>
        /// Identity only: no definitions and no JSON, so Initialized stays false until
        /// Init(DataManager) looks the definitions up by id.
        /// </summary>
        public SpawnableUnit(string teamDefinitionGuid, string unitId, string pilotId, UnitType unitType)
        {
            TeamDefinitionGuid = teamDefinitionGuid;
            this.unitType = unitType;
            UnitId = unitId;
            PilotId = pilotId;
        }

        /// <summary>
        /// Copies another unit under a new team. FromJSON then rebuilds definitions from any copied
        /// JSON, replacing the shared references with fresh instances, and runs Init when both unit
        /// and pilot come back.
        /// </summary>
        public SpawnableUnit(string teamDefinitionGuid, SpawnableUnit unit)
        {
            TeamDefinitionGuid = teamDefinitionGuid;
            unitType = unit.unitType;
            UnitId = unit.UnitId;
            PilotId = unit.PilotId;

            Unit = unit.Unit;
            VUnit = unit.VUnit;
            TUnit = unit.TUnit;
            Pilot = unit.Pilot;

            UnitJson = unit.UnitJson;
            PilotJson = unit.PilotJson;

            FromJSON();
        }

        /// <summary>
        /// Copy that shares definition instances with the source. Initialized is not copied and
        /// starts false.
        /// </summary>
        public SpawnableUnit(SpawnableUnit unit)
        {
            TeamDefinitionGuid = unit.TeamDefinitionGuid;
            unitType = unit.unitType;
            UnitId = unit.UnitId;
            PilotId = unit.PilotId;

            Unit = unit.Unit;
            VUnit = unit.VUnit;
            TUnit = unit.TUnit;
            Pilot = unit.Pilot;

            UnitJson = unit.UnitJson;
            PilotJson = unit.PilotJson;
        }
        /// <summary>
        /// Type and ids come from the given definitions. Init then stores the JSON and marks the
        /// unit initialized.
        /// </summary>
        public SpawnableUnit(string teamDefinitionsGuid, PilotableActorDef unitDef, PilotDef pilotDef)
        {
            TeamDefinitionGuid = teamDefinitionsGuid;
            SetTypeAndID(unitDef, pilotDef);
            Init(unitDef, pilotDef);
        }

        /// <summary>
        /// Keeps the given pilot without running Init. Init(DataManager) later fetches only the
        /// unit, because it looks up a pilot only when Pilot is null.
        /// </summary>
        public SpawnableUnit(string teamDefinitionsGuid, string unitId, UnitType unitType, PilotDef pilotDef)
        {
            TeamDefinitionGuid = teamDefinitionsGuid;
            if (pilotDef != null)
            {
                PilotId = pilotDef.Description.Id;
            }
            this.unitType = unitType;
            UnitId = unitId;
            this.Pilot = pilotDef;
        }

        public void UpdateUnitAfterLoad(PilotableActorDef unitDef, PilotDef pilotDef)
        {
            SetTypeAndID(unitDef, pilotDef);
            Init(unitDef, pilotDef);
        }

        /// <summary>
        /// A definition of any other subclass leaves unitType unchanged but still sets UnitId. A
        /// null argument leaves its matching fields untouched.
        /// </summary>
        private void SetTypeAndID(PilotableActorDef unitDef, PilotDef pilotDef)
        {
            if (unitDef != null)
            {
                if (unitDef is MechDef)
                    unitType = UnitType.Mech;
                else if (unitDef is VehicleDef)
                    unitType = UnitType.Vehicle;
                else if (unitDef is TurretDef)
                    unitType = UnitType.Turret;
                this.UnitId = unitDef.Description.Id;
            }
            if (pilotDef != null)
            {
                PilotId = pilotDef.Description.Id;
            }
        }

        /// <summary>
        /// Serializes the first non-null of Unit, VUnit and TUnit. When all three are null,
        /// UnitJson keeps its old value; PilotJson does the same when Pilot is null.
        /// </summary>
        public void StoreJSON()
        {
            // Generate JSON for the unit.
            if (Unit != null)
            {
                UnitJson = Unit.ToJSON();
            }
            else if (VUnit != null)
            {
                UnitJson = VUnit.ToJSON();
            }
            else if (TUnit != null)
            {
                UnitJson = TUnit.ToJSON();
            }
            if (Pilot != null)
                PilotJson = Pilot.ToJSON();
        }

        public void FromJSON()
        {
            // Turn any actual json strings into actual instances.
            if (!string.IsNullOrEmpty(UnitJson))
                switch (unitType)
                {
                    case UnitType.Mech:
                        Unit = new MechDef();
                        Unit.FromJSON(UnitJson);
                        break;
                    case UnitType.Vehicle:
                        VUnit = new VehicleDef();
                        VUnit.FromJSON(UnitJson);
                        break;
                    case UnitType.Turret:
                        TUnit = new TurretDef();
                        TUnit.FromJSON(UnitJson);
                        break;
                }

            if (!string.IsNullOrEmpty(PilotJson))
            {
                Pilot = new PilotDef();
                Pilot.FromJSON(PilotJson);
            }

            // Update init state.
            PilotableActorDef unitDef = null;
            // Only the slot matching unitType is used. Init runs only when both unit and pilot
            // exist, and its StoreJSON call regenerates both strings from the new objects.
            switch (unitType)
            {
                case UnitType.Mech:
                    unitDef = Unit;
                    break;
                case UnitType.Vehicle:
                    unitDef = VUnit;
                    break;
                case UnitType.Turret:
                    unitDef = TUnit;
                    break;
            }

            if (unitDef != null && Pilot != null)
                Init(unitDef, Pilot);
        }

        /// <summary>
        /// For a mech, a MechDef already held is refreshed in place, keeping its contents;
        /// otherwise the definition is looked up by UnitId, and vehicles and turrets are always
        /// looked up this way. An unknown id yields null rather than an exception. The unit error
        /// below is logged whenever either the unit or the pilot is missing.
        /// </summary>
        public void Init(DataManager m)
        {
            PilotableActorDef unitDef = null;
            switch (unitType)
            {
                case UnitType.Mech:
                    if (RefreshCustomUnit(m))
                    {
                        unitDef = Unit;
                    }
                    else
                    {
                        unitDef = m.MechDefs.Exists(UnitId) ? m.MechDefs.Get(UnitId) : null;
                    }
                    break;
                case UnitType.Vehicle:
                    unitDef = m.VehicleDefs.Exists(UnitId) ? m.VehicleDefs.Get(UnitId) : null;
                    break;
                case UnitType.Turret:
                    unitDef = m.TurretDefs.Exists(UnitId) ? m.TurretDefs.Get(UnitId) : null;
                    break;
            }
            // An existing pilot is kept, so one set by a constructor or by JSON wins over the data
            // manager's copy.
            if (Pilot == null)
            {
                Pilot = m.PilotDefs.Exists(PilotId) ? m.PilotDefs.Get(this.PilotId) : null;
                if (Pilot == null)
                {
                    Debug.LogError(string.Format("SpawnableUnit could not rehydrate pilot {0}", this.PilotId));
                }
            }

            if (unitDef != null && Pilot != null)
                Init(unitDef, Pilot);
            else
            {
                Debug.LogError(string.Format("SpawnableUnit could not rehydrate Unit {0}", this.UnitId));
            }
        }

        /// <summary>
        /// Returns true whenever a mech definition is held, even while its dependencies are still
        /// loading, so Init(DataManager) uses Unit at once. If any dependencies were gathered,
        /// ReInitCustomUnit runs Init again once they have loaded.
        /// </summary>
        private bool RefreshCustomUnit(DataManager dataManager)
        {
            if(Unit == null || unitType != UnitType.Mech)
                return false;

            Unit.DataManager = dataManager;
            Unit.Refresh();

            DataManager.InjectedDependencyLoadRequest injectedDependencyLoadRequest = new DataManager.InjectedDependencyLoadRequest(dataManager);
            Unit.GatherDependencies(dataManager, injectedDependencyLoadRequest, 10u);
            Unit.Refresh();

            if (injectedDependencyLoadRequest.DependencyCount() > 0)
            {
                injectedDependencyLoadRequest.RegisterLoadCompleteCallback(ReInitCustomUnit);
                dataManager.InjectDependencyLoader(injectedDependencyLoadRequest, 10u);
            }
            
            return true;
        }

        /// <summary>
        /// Load-complete callback. Init regenerates the JSON from the now fully loaded mech.
        /// </summary>
        private void ReInitCustomUnit()
        {
            Init(Unit, Pilot);
        }

        /// <summary>
        /// Fills only the slot matching the runtime type and neither clears the other slots nor
        /// changes unitType; a null unitDef sets only the pilot. StoreJSON then rewrites the JSON
        /// before the unit is marked initialized.
        /// </summary>
        public void Init(PilotableActorDef unitDef, PilotDef pilotDef)
        {
            if (unitDef is MechDef)
                Unit = (MechDef) unitDef;
            else if (unitDef is VehicleDef)
                VUnit = (VehicleDef) unitDef;
            else if (unitDef is TurretDef)
                TUnit = (TurretDef) unitDef;
            Pilot = pilotDef;

            StoreJSON();
            Initialized = true;
        }

        /// <summary>
        /// False when either id is null or empty.
        /// </summary>
        public bool CanLoad()
        {
            return !string.IsNullOrEmpty(UnitId) && !string.IsNullOrEmpty(PilotId);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SpawnableUnit);
        }

        /// <summary>
        /// Team GUID and the definition objects are ignored, so the same unit and pilot under two
        /// different teams compare equal.
        /// </summary>
        public bool Equals(SpawnableUnit other)
        {
            return other != null && string.Equals(this.UnitId, other.UnitId) && string.Equals(this.PilotId, other.PilotId) && this.unitType.Equals(other.unitType);
        }

        /// <summary>
        /// Combines the same three fields Equals compares, so equal units hash alike, and a null id
        /// counts as 0. With both ids null the result is (0 * 397 ^ 0) * 397 ^ unitType's hash,
        /// which is just unitType's hash. The unchecked keyword makes the multiplications wrap on
        /// overflow even in a checked build.
        /// </summary>
        public override int GetHashCode()
        {
            return unchecked(((UnitId != null ? UnitId.GetHashCode() : 0) * 397 ^ (PilotId != null ? PilotId.GetHashCode() : 0)) * 397 ^ unitType.GetHashCode());
        }

        /// <summary>
        /// ReferenceEquals and the casts to object keep this operator from calling itself. Two
        /// nulls compare equal; exactly one null does not.
        /// </summary>
        public static bool operator ==(SpawnableUnit a, SpawnableUnit b)
        {
            if (object.ReferenceEquals(a, b))
            {
                return true;
            }

            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            return a.Equals(b);
        }

        public static bool operator !=(SpawnableUnit a, SpawnableUnit b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Battle value of the definition matching unitType; any other type gives 0.
        /// </summary>
        public int Value
        {
            get
            {
                if (unitType == UnitType.Mech)
                {
                    return Unit.BattleValue;
                }
                else if(unitType == UnitType.Turret)
                {
                    return TUnit.BattleValue;
                }
                else if(unitType == UnitType.Vehicle)
                {
                    return VUnit.BattleValue;
                }

                return 0;
            }

        }

        /// <summary>
        /// Resolves definitions through Init(DataManager), then refreshes the first non-null of
        /// Unit, VUnit and TUnit.
        /// </summary>
        public void Refresh(DataManager dataManager)
        {
            Init(dataManager);
            if (this.Unit != null)
            {
                this.Unit.Refresh();
            }
            else if(this.VUnit != null)
            {
                this.VUnit.Refresh();
            }
            else if(this.TUnit != null)
            {
                TUnit.Refresh();
            }
        }
    }
}
