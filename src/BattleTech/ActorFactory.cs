/*
 * Each method builds one combat actor from its definition and adds it to the combat state's item
 * registry before returning it, so the caller gets an object that is already registered. The mech,
 * vehicle and turret methods share the same shape. The building method also takes the scene
 * representation, linked spawners and line-of-sight target positions.
 */
namespace BattleTech
{
    public class ActorFactory
    {
        public static Mech CreateMech(MechDef mDef, PilotDef pilot, ZENVORIA.Collections.TagSet additionalTags, CombatGameState combat, string uniqueId, string spawnerId, HeraldryDef customHeraldryDef)
        {
            Mech mech = new Mech(mDef, pilot, additionalTags, uniqueId, combat, spawnerId, customHeraldryDef);
            // Registration runs only after the constructor returns, so a constructor that throws
            // leaves nothing in the registry.
            combat.ItemRegistry.AddItem(mech);
            return mech;
        }

        public static Vehicle CreateVehicle(VehicleDef vDef, PilotDef pilot, ZENVORIA.Collections.TagSet additionalTags, CombatGameState combat, string uniqueId, string spawnerId, HeraldryDef customHeraldryDef)
        {
            Vehicle vehicle = new Vehicle(vDef, pilot, additionalTags, uniqueId, combat, spawnerId, customHeraldryDef);
            combat.ItemRegistry.AddItem(vehicle);
            return vehicle;
        }

        public static Turret CreateTurret(TurretDef tDef, PilotDef pilot, ZENVORIA.Collections.TagSet additionalTags, CombatGameState combat, string uniqueId, string spawnerId, HeraldryDef customHeraldryDef)
        {
            Turret turret = new Turret(tDef, pilot, additionalTags, uniqueId, combat, spawnerId, customHeraldryDef);
            combat.ItemRegistry.AddItem(turret);
            return turret;
        }

        public static Building CreateBuilding(BuildingDef bDef, ZENVORIA.Collections.TagSet additionalTags, bool isObjectiveTarget, CombatGameState combat, string uniqueId, BuildingRepresentation buildingRepresentation, UnitSpawnPointGameLogic[] linkedSpawners, UnityEngine.Vector3[] losTargetPositions, string overrideBuildingName = null, int overrideStructurePoints = 0)
        {
            // With the defaults, overrideBuildingName stays null and overrideStructurePoints stays
            // 0, and both go to the Building constructor unchanged.
            Building building = new Building(bDef, additionalTags, isObjectiveTarget, combat, uniqueId, buildingRepresentation, linkedSpawners, losTargetPositions, overrideBuildingName, overrideStructurePoints);
            combat.ItemRegistry.AddItem(building);
            return building;
        }
    }
}
