/*
 * Turns damage that has no firing weapon into one fake weapon hit for each location the attack
 * direction can reach. The target's normal weapon-damage and attack-resolution code then deals
 * with armor, structure and destruction. GetLocations takes the locations from the mech or vehicle
 * hit table, or the single structure location for anything else. ApplyDamageToAllLocations builds
 * a WeaponHitInfo with one entry per location, damages each location, and then resolves the
 * sequence once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// Damage that comes from no weapon of an attacker (artillery, a landing dropship): every location the direction
    /// exposes takes the damage, then the target resolves the hits as after an attack; heat and stability damage
    /// go straight to mechs.
    /// </summary>
    public static class DamageOrderUtility
    {
        private static List<int> GetLocations(ICombatant target, AttackDirection direction)
        {
            // Holds the location enums cast to int, so mechs, vehicles and buildings can share one
            // array type in WeaponHitInfo.
            List<int> locations = new List<int>();
            if (target is Mech)
            {
                // Only the keys of the hit table are used, not its weights, so every location that
                // can be hit from this direction is hit exactly once.
                foreach (ArmorLocation location in target.Combat.HitLocation.GetMechHitTable(direction, false).Keys)
                    locations.Add((int)location);
            }
            else if (target is Vehicle)
            {
                foreach (VehicleChassisLocations location in target.Combat.HitLocation.GetVehicleHitTable(direction, false).Keys)
                    locations.Add((int)location);
            }
            else
            {
                // Anything that is neither a mech nor a vehicle, such as a building, gets a single
                // hit on its structure.
                locations.Add((int)BuildingLocation.Structure);
            }
            return locations;
        }

        public static void ApplyDamageToAllLocations(string sourceID, int stackItemUID, int sequenceID, ICombatant target, int damage, int directStructureDamage, AttackDirection direction, DamageType damageType)
        {
            // A null or dead target takes nothing, and no attack sequence is resolved for it.
            if (target == null || target.IsDead)
            {
                return;
            }
            List<int> locations = GetLocations(target, direction);
            int count = locations.Count;
            // These are parallel arrays indexed like locations: entry i describes the hit on
            // locations[i], and the hit count passed in hitInfo must equal their length.
            AttackImpactQuality[] qualities = new AttackImpactQuality[count];
            AttackDirection[] directions = new AttackDirection[count];
            Vector3[] positions = new Vector3[count];
            for (int i = 0; i < count; i++)
            {
                // Every hit is a solid impact from the given direction, placed at the target's own
                // position because there is no shooter.
                qualities[i] = AttackImpactQuality.Solid;
                directions[i] = direction;
                positions[i] = target.CurrentPosition;
            }
            // The float, bool, int and string arrays are left at their zero values; only
            // locations, qualities, directions and positions carry data.
            WeaponHitInfo hitInfo = new WeaponHitInfo(stackItemUID, sequenceID, 0, 0, sourceID, target.GUID, count, new float[count], new float[count], new float[count], new bool[count], locations.ToArray(), new int[count], qualities, directions, positions, new string[count], new int[count]);
            AbstractActor actor = target as AbstractActor;
            // Actors are hit by their ImaginaryLaserWeapon; other targets, such as buildings, get
            // a null weapon.
            Weapon weapon = actor != null ? actor.ImaginaryLaserWeapon : null;
            for (int i = 0; i < count; i++)
            {
                // Each location takes the full damage, not a share of it. With three locations and
                // damage 20, the target takes 20 three times, 60 in all. The loop index i is
                // passed on as the hit index into hitInfo.
                target.TakeWeaponDamage(hitInfo, locations[i], weapon, damage, directStructureDamage, i, damageType);
            }
            // Called once, after all hits have landed, so the target resolves them together as it
            // would after an ordinary attack.
            target.ResolveAttackSequence(sourceID, sequenceID, stackItemUID, direction);
        }

        public static void ApplyHeatDamage(int stackItemUID, ICombatant target, int heat)
        {
            Mech mech = target as Mech;
            if (mech != null && !mech.IsDead)
            {
                // The external heat is added first; then a heat sequence is generated and
                // published for this stack item so the mech processes the new heat.
                mech.AddExternalHeat("Heat Damage", heat);
                mech.GenerateAndPublishHeatSequence(stackItemUID, true, false, mech.GUID);
            }
        }

        public static void ApplyStabilityDamage(int stackItemUID, ICombatant target, float stability)
        {
            Mech mech = target as Mech;
            if (mech != null && !mech.IsDead)
            {
                // The stack item id, as text, is recorded as the source of the instability.
                mech.AddAbsoluteInstability(stability, StabilityChangeSource.Attack, stackItemUID.ToString());
            }
        }
    }
}
