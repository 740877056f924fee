/*
 * Fills the spawn points of one lance spawner from a lance definition. The constructor copies the
 * spawner's spawn-point list and loads dictionaries of every mech, vehicle, turret and lance
 * definition, keyed by id. MakeLance works only on non-manual spawners: it looks up the lance
 * definition, copies its difficulty and cost onto the spawner, then calls InitUnitDefs.
 * InitUnitDefs gives the i-th unit of the definition to the i-th spawn point and resets any spawn
 * points left over to the "none" ids.
 */
using System;
using System.Collections.Generic;
using fastJSON;
using ZENVORIA.Collections;
using ZENVORIA.Logging;

namespace BattleTech
{
    public class LanceMaker
    {
        /// <summary>
        /// Key into allLanceDefs, read by MakeLance.
        /// </summary>
        private string lanceDefId;
        private LanceSpawnerGameLogic lanceSpawner;
       
        /// <summary>
        /// Ordered spawn points; index i receives the i-th unit of the lance definition.
        /// </summary>
        private List<UnitSpawnPointGameLogic> unitSpawners;
        
        /// <summary>
        /// Each dictionary is filled once in the constructor and keyed by definition id.
        /// </summary>
        private Dictionary<string, MechDef> allMechDefs;
        private Dictionary<string, VehicleDef> allVehicleDefs;
        private Dictionary<string, TurretDef> allTurretDefs;
        private Dictionary<string, LanceDef> allLanceDefs;

        private BattleTechResourceLocator resourceLocator;

        [NonSerialized]
        [JsonIgnore]
        private static readonly ILog logger = Logger.GetLogger("EncounterLogic");

        public LanceMaker(string lanceDefId, LanceSpawnerGameLogic lanceSpawner)
        {
            resourceLocator = new BattleTechResourceLocator();
            resourceLocator = resourceLocator;

            this.lanceDefId = lanceDefId;
            this.lanceSpawner = lanceSpawner;

            // A new list, so adding to or removing from unitSpawners leaves the spawner's own list
            // unchanged.
            unitSpawners = new List<UnitSpawnPointGameLogic>(lanceSpawner.unitSpawnPointGameLogicList);

            PopulateUnitSpawners();

            // MakeLance depends on these dictionaries, so it must run after construction.
            allVehicleDefs = BattleTechResourceLoader.PopulateDefDictionary<VehicleDef>(BattleTechResourceType.VehicleDef);
            allTurretDefs = BattleTechResourceLoader.PopulateDefDictionary<TurretDef>(BattleTechResourceType.TurretDef);
            allMechDefs = BattleTechResourceLoader.PopulateDefDictionary<MechDef>(BattleTechResourceType.MechDef);
            allLanceDefs = BattleTechResourceLoader.PopulateDefDictionary<LanceDef>(BattleTechResourceType.LanceDef);
        } 

        public void MakeLance()
        {
            // Manual spawners keep the spawn points they were configured with; nothing is
            // assigned.
            if (!lanceSpawner.IsManual)
            {

                LanceDef lanceDef = new LanceDef();

                // The indexer throws KeyNotFoundException if lanceDefId is not a loaded lance
                // definition.
                lanceDef = allLanceDefs[lanceDefId];

                // Execution continues after logging; InitUnitDefs checks for null again and then
                // resets every spawn point to empty.
                if (lanceDef.LanceUnits == null)
                {
                    logger.LogError("No units found in lanceDef: " + lanceDef.Description.Id);
                }

                lanceSpawner.lanceDifficulty = lanceDef.Difficulty;
                lanceSpawner.lanceCost = lanceDef.Description.Cost;

                InitUnitDefs(lanceDef);
            }
        }

        private void InitUnitDefs(LanceDef lanceDef)
        {
            int counter = 0;

            if (lanceDef.LanceUnits != null)
            {
                foreach (LanceDef.Unit item in lanceDef.LanceUnits)
                {
                    // Units beyond the number of spawn points are skipped, because counter stops
                    // growing. With 5 units and 4 spawn points, the fifth unit is ignored.
                    if (counter < unitSpawners.Count)
                    {
                        unitSpawners[counter].unitType = item.unitType;
                        unitSpawners[counter].pilotDefId = item.pilotId;

                        // A tagged unit skips the dictionary lookup: the literal "Tagged" is
                        // stored as the def id and the unit's tag set is copied as given.
                        if (item.unitId == "Tagged")
                        {
                            switch (item.unitType)
                            {
                                case UnitType.Mech:
                                    unitSpawners[counter].mechDefId = item.unitId;
                                   
                                    unitSpawners[counter].unitTagSet = item.unitTagSet;

                                    break;

                                case UnitType.Vehicle:                    
                                    unitSpawners[counter].vehicleDefId = item.unitId;
                                  
                                    unitSpawners[counter].unitTagSet = item.unitTagSet;

                                    break;

                                case UnitType.Turret:                                       
                                    unitSpawners[counter].turretDefId = item.unitId;
                                    
                                    unitSpawners[counter].unitTagSet = item.unitTagSet;

                                    break;

                                // Only Mech, Vehicle and Turret are accepted. Anything else throws
                                // after earlier spawn points have already been changed.
                                default:
                                    throw new ArgumentException("LanceMaker.InitUnitDefs had invalid unitType: " + item.unitType);
                            }
                        }
                        else
                        {
                            // A concrete id is looked up in the dictionary for its type, and a
                            // missing id throws KeyNotFoundException. The stored id comes from the
                            // definition's description and the tags from the definition.
                            switch (item.unitType)
                            {
                                case UnitType.Mech:
                                    MechDef mechDef = allMechDefs[item.unitId];
                                    // Only the def id field for this unit type is written; the
                                    // other two keep whatever they held before.
                                    unitSpawners[counter].mechDefId = mechDef.Description.Id;
                                    unitSpawners[counter].unitTagSet = mechDef.MechTags;
                                    
                                    break;

                                case UnitType.Vehicle:
                                    VehicleDef vehicleDef = allVehicleDefs[item.unitId];                          
                                    unitSpawners[counter].vehicleDefId = vehicleDef.Description.Id;
                                    unitSpawners[counter].unitTagSet = vehicleDef.VehicleTags;
                                                                   
                                    break;

                                case UnitType.Turret:
                                    TurretDef turretDef = allTurretDefs[item.unitId];
                                    unitSpawners[counter].turretDefId = turretDef.Description.Id;
                                    unitSpawners[counter].unitTagSet = turretDef.TurretTags;
                                                                   
                                    break;

                                default:
                                    throw new ArgumentException("LanceMaker.InitUnitDefs had invalid unitType: " + item.unitType);
                            }
                        }
                        // counter advances only when a unit is assigned, so it also marks where
                        // the empty-fill loop starts.
                        counter++;
                    }
                }
            }

            // make sure all unit spawners fill with empties
            while (counter < unitSpawners.Count)
            {
                // With 2 units and 4 spawn points, indexes 2 and 3 get all three "none" ids, type
                // Mech and null tags.
                unitSpawners[counter].mechDefId = UnitSpawnPointGameLogic.MechDef_None;
                unitSpawners[counter].vehicleDefId = UnitSpawnPointGameLogic.VehicleDef_None;
                unitSpawners[counter].turretDefId = UnitSpawnPointGameLogic.TurretDef_None;
                unitSpawners[counter].unitType = UnitType.Mech;
                unitSpawners[counter].unitTagSet = null;
                counter++;
            }
        }

        private void PopulateUnitSpawners()
        {
            foreach (UnitSpawnPointGameLogic unitSpawner in unitSpawners)
            {
                if (unitSpawners.IndexOf(unitSpawner) >= unitSpawners.Count)
                {
                    UnitSpawnPointGameLogic tempUnitSpawnPointGameLogic = unitSpawner;
                    unitSpawners.Add(tempUnitSpawnPointGameLogic);
                }
            }
        }

        /// <summary>
        /// Checks mechs, then vehicles, then turrets, and the first match wins. An id found in none
        /// is logged and treated as a Mech.
        /// </summary>
        private UnitType GetUnitTypeFromUnitId(string unitDefinitionId)
        {
            if (allMechDefs.ContainsKey(unitDefinitionId))
                return UnitType.Mech;
            else if (allVehicleDefs.ContainsKey(unitDefinitionId))
                return UnitType.Vehicle;
            else if (allTurretDefs.ContainsKey(unitDefinitionId))
                return UnitType.Turret;
            logger.LogError("GetUnitTypeFromUnitId had an invalid def id! "+unitDefinitionId);
            return UnitType.Mech;
        }

        /// <summary>
        /// "vehicle" is tested before "turret", so a set holding both yields Vehicle, and a set
        /// holding neither yields Mech. A null set throws NullReferenceException on the Contains
        /// call.
        /// </summary>
        private UnitType GetUnitTypeFromTags(TagSet unitTags)
        {
            if (unitTags.Contains("vehicle"))
            {
                return UnitType.Vehicle;
            }
            else if (unitTags.Contains("turret"))
            {
                return UnitType.Turret;
            }
            return UnitType.Mech;
        }
    }
}
