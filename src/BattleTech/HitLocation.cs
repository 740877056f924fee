/*
 * Picks where an attack lands on a mech or vehicle by weighted random choice over per-direction
 * hit tables held in the combat constants. The side the attacker stands on is found by comparing
 * the direction to the attacker with the target's facing, and that side selects a table. The table
 * may be copied and reweighted (head removed, a called-shot bonus, cluster multipliers around a
 * previous hit) before the shared generic picker turns a roll into a location. Helpers also list
 * the locations a direction can reach and express the attack direction as a 2D vector in the
 * target's own frame.
 */
using System;
using System.Collections.Generic;
using BattleTech.UI;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using Localize;
using UnityEngine;

namespace BattleTech
{
    public class HitLocation
    {
        /// <summary>
        /// Shared by every instance and by the static picker; the per-direction messages below are
        /// built only when this logger is enabled.
        /// </summary>
        [NonSerialized]
        [fastJSON.JsonIgnore]
        public static readonly ILog hitLogger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.Hit", LogLevel.Warning);

        [NonSerialized]
        [fastJSON.JsonIgnore]
        public static readonly ILog aiLogger = ZENVORIA.Logging.Logger.GetLogger("AI", LogLevel.Warning);

        /// <summary>
        /// Source of the hit tables, cluster tables and cluster multipliers; every lookup reads it
        /// at call time, so table changes in the constants apply to the next call.
        /// </summary>
        private readonly CombatGameState combat;

        public HitLocation(CombatGameState combat)
        {
            this.combat = combat;
        }

        /// <summary>
        /// Mech hit roll: a prone target always uses the prone table; otherwise the side is derived
        /// from positions, and the roll is spread over that table with the called-shot location's
        /// weight scaled by bonusChanceMultiplier.
        /// </summary>
        public ArmorLocation GetHitLocation(Vector3 attackPosition, Mech target, float randomRoll, ArmorLocation calledShotLocation, float bonusChanceMultiplier)
        {
            AttackDirection attackDirection = (target.IsProne ? AttackDirection.ToProne : GetAttackDirection(attackPosition, target));
            // The table is copied so removing the head below does not alter the shared table kept
            // in the constants for later attacks.
            Dictionary<ArmorLocation, int> mechHitTable = new Dictionary<ArmorLocation, int>(GetMechHitTable(attackDirection));
            if (!target.CanBeHeadShot && mechHitTable.ContainsKey(ArmorLocation.Head))
            {
                mechHitTable.Remove(ArmorLocation.Head);
            }

            if (mechHitTable != null)
            {
                return GetHitLocation(mechHitTable, randomRoll, calledShotLocation, bonusChanceMultiplier);
            }

            return ArmorLocation.None;
        }

        public List<int> GetPossibleHitLocations(AbstractActor attacker, Mech target)
        {
            return GetPossibleHitLocations(attacker.CurrentPosition, target);
        }

        /// <summary>
        /// Lists, as ints, the mech locations the attacker's side can reach: only entries with a
        /// positive weight count, so a zero-weight location is left out. Returns null when no table
        /// exists for the direction.
        /// </summary>
        public List<int> GetPossibleHitLocations(Vector3 attackerPosition, Mech target)
        {
            var attackDirection = (target.IsProne
                ? AttackDirection.ToProne
                : GetAttackDirection(attackerPosition, target));
            // Logging is switched off here so that listing possible locations leaves no table
            // message in the combat log.
            var mechHitTable = GetMechHitTable(attackDirection, false);

            if (mechHitTable != null)
            {
                List<int> validHitLocations = new List<int>();

                foreach (var entry in mechHitTable)
                {
                    if (entry.Value > 0)
                    {
                        validHitLocations.Add((int)entry.Key);
                    }
                }

                return validHitLocations;
            }

            return null;
        }

        /// <summary>
        /// Follow-up hit near a previous mech hit: starts from the cluster table for that location
        /// and side, optionally boosts the previous location and its neighbours, then rolls with
        /// the bonus location applied on top.
        /// </summary>
        public ArmorLocation GetAdjacentHitLocation(Vector3 attackPosition, Mech target, float randomRoll, ArmorLocation previousHitLocation, float originalMultiplier, float adjacentMultiplier, ArmorLocation bonusLocation, float bonusChanceMultiplier)
        {
            AttackDirection from = GetAttackDirection(attackPosition, target);
            Dictionary<ArmorLocation, int> mechClusterTable = combat.Constants.GetMechClusterTable(previousHitLocation, from);
            if (mechClusterTable != null)
            {
                // Reweighting happens only when at least one multiplier exceeds 1.01; otherwise
                // the cluster table is used unchanged, so multipliers at or below that value have
                // no effect at all.
                if (originalMultiplier > 1.01f || adjacentMultiplier > 1.01f)
                {
                    Dictionary<ArmorLocation, int> customTable = new Dictionary<ArmorLocation, int>();
                    // The adjacency result is a flag set, so the test below keeps a key only when
                    // all of its bits lie inside that set.
                    ArmorLocation adjacentLocations = MechStructureRules.GetAdjacentLocations(previousHitLocation);
                    foreach (KeyValuePair<ArmorLocation, int> kvp in mechClusterTable)
                    {
                        if (kvp.Key == previousHitLocation)
                        {
                            // Weights are truncated after scaling, e.g. 15 with multiplier 1.5
                            // gives 22, not 22.5.
                            customTable.Add(kvp.Key, (int)(kvp.Value * originalMultiplier));
                        }
                        else if ((adjacentLocations & kvp.Key) == kvp.Key)
                        {
                            customTable.Add(kvp.Key, (int)(kvp.Value * adjacentMultiplier));
                        }
                        else
                        {
                            customTable.Add(kvp.Key, kvp.Value);
                        }
                    }

                    // A new table is built rather than editing in place, so the cluster table in
                    // the constants keeps its base weights.
                    mechClusterTable = customTable;
                }

                return GetHitLocation(mechClusterTable, randomRoll, bonusLocation, bonusChanceMultiplier);
            }

            return ArmorLocation.None;
        }

        /// <summary>
        /// Maps a side to the matching mech table in the constants; any side without a case returns
        /// null, which callers treat as no location.
        /// </summary>
        public Dictionary<ArmorLocation, int> GetMechHitTable(AttackDirection from, bool log = true)
        {
            switch (from)
            {
                case AttackDirection.FromFront:
                    if (log && hitLogger.IsLogEnabled)
                    {
                        hitLogger.Log($"???????? DIRECTION: Front // TABLE: HitMechLocationFromFront");
                    }

                    return combat.Constants.HitTables.HitMechLocationFromFront;
                case AttackDirection.FromLeft:
                    if (log && hitLogger.IsLogEnabled)
                    {
                        hitLogger.Log($"???????? DIRECTION: Left // TABLE: HitMechLocationFromLeft");
                    }

                    return combat.Constants.HitTables.HitMechLocationFromLeft;
                case AttackDirection.FromRight:
                    if (log && hitLogger.IsLogEnabled)
                    {
                        hitLogger.Log($"???????? DIRECTION: Right // TABLE: HitMechLocationFromRight");
                    }

                    return combat.Constants.HitTables.HitMechLocationFromRight;
                case AttackDirection.FromBack:
                    if (log && hitLogger.IsLogEnabled)
                    {
                        hitLogger.Log($"???????? DIRECTION: Back // TABLE: HitMechLocationFromBack");
                    }

                    return combat.Constants.HitTables.HitMechLocationFromBack;
                case AttackDirection.FromTop:
                    if (log && hitLogger.IsLogEnabled)
                    {
                        hitLogger.Log($"???????? DIRECTION: Top // TABLE: HitMechLocationFromTop");
                    }

                    return combat.Constants.HitTables.HitMechLocationFromTop;
                case AttackDirection.ToProne:
                    if (log && hitLogger.IsLogEnabled)
                    {
                        hitLogger.Log($"???????? DIRECTION: Prone // TABLE: HitMechLocationProne");
                    }

                    return combat.Constants.HitTables.HitMechLocationProne;
                case AttackDirection.FromArtillery:
                    if (log && hitLogger.IsLogEnabled)
                    {
                        hitLogger.Log($"???????? DIRECTION: Prone // TABLE: HitMechLocationProne");
                    }

                    return combat.Constants.HitTables.HitMechLocationFromArtillery;
            }

            return null;
        }

        /// <summary>
        /// Vehicle hit roll: same table-and-roll path as for mechs, except a pending guaranteed
        /// rear hit from behind bypasses the roll.
        /// </summary>
        public VehicleChassisLocations GetHitLocation(Vector3 attackPosition, Vehicle target, float randomRoll, VehicleChassisLocations bonusLocation, float bonusChanceMultiplier)
        {
            AttackDirection attackDirection = GetAttackDirection(attackPosition, target);

            // See if we should guarantee a rear hit
            if (attackDirection == AttackDirection.FromBack && target.StatCollection.GetValue<bool>("GuaranteeNextBackHit"))
            {
                // The flag is cleared before returning, so it grants exactly one rear hit; attacks
                // from other sides leave it pending.
                target.StatCollection.Set<bool>("GuaranteeNextBackHit", false);
                return VehicleChassisLocations.Rear;
            }

            // Unlike the mech path, no location is removed before rolling, so the table is used as
            // stored.
            Dictionary<VehicleChassisLocations, int> vehicleHitTable = GetVehicleHitTable(attackDirection);
            if (vehicleHitTable != null)
            {
                return GetHitLocation(vehicleHitTable, randomRoll, bonusLocation, bonusChanceMultiplier);
            }

            return VehicleChassisLocations.None;
        }

        public List<int> GetPossibleHitLocations(AbstractActor attacker, Vehicle target)
        {
            return GetPossibleHitLocations(attacker.CurrentPosition, target);
        }

        /// <summary>
        /// Vehicle counterpart of the listing above; each key is cast through ArmorLocation to int,
        /// and every key in the table is listed whatever its weight.
        /// </summary>
        public List<int> GetPossibleHitLocations(Vector3 attackerPosition, Vehicle target)
        {
            var attackDirection = GetAttackDirection(attackerPosition, target);
            var vehicleHitTable = GetVehicleHitTable(attackDirection, false);

            if (vehicleHitTable != null)
            {
                List<int> validHitLocations = new List<int>();

                foreach (VehicleChassisLocations loc in vehicleHitTable.Keys)
                {
                    ArmorLocation ap = (ArmorLocation)loc;
                    validHitLocations.Add((int)ap);
                }

                return validHitLocations;
            }

            return null;
        }

        /// <summary>
        /// Vehicle follow-up hit near a previous location, built the same way as the mech version
        /// but from vehicle cluster tables and vehicle adjacency.
        /// </summary>
        public VehicleChassisLocations GetAdjacentHitLocation(Vector3 attackPosition, Vehicle target, float randomRoll, VehicleChassisLocations previousHitLocation, float originalMultiplier, float adjacentMultiplier, VehicleChassisLocations bonusLocation, float bonusChanceMultiplier)
        {
            AttackDirection from = GetAttackDirection(attackPosition, target);
            Dictionary<VehicleChassisLocations, int> vehicleClusterTable = combat.Constants.GetVehicleClusterTable(previousHitLocation, from);
            if (vehicleClusterTable != null)
            {
                // If no multiplier given, use original
                if (originalMultiplier > 1.01f || adjacentMultiplier > 1.01f)
                {
                    Dictionary<VehicleChassisLocations, int> customTable = new Dictionary<VehicleChassisLocations, int>();
                    VehicleChassisLocations adjacentLocations = VehicleStructureRules.GetAdjacentLocations(previousHitLocation);
                    foreach (KeyValuePair<VehicleChassisLocations, int> kvp in vehicleClusterTable)
                    {
                        if (kvp.Key == previousHitLocation)
                        {
                            customTable.Add(kvp.Key, (int)(kvp.Value * originalMultiplier));
                        }
                        else if ((adjacentLocations & kvp.Key) == kvp.Key)
                        {
                            customTable.Add(kvp.Key, (int)(kvp.Value * adjacentMultiplier));
                        }
                        else
                        {
                            customTable.Add(kvp.Key, kvp.Value);
                        }
                    }

                    vehicleClusterTable = customTable;
                }

                return GetHitLocation(vehicleClusterTable, randomRoll, bonusLocation, bonusChanceMultiplier);
            }

            return VehicleChassisLocations.None;
        }

        /// <summary>
        /// Maps a side to the matching vehicle table; there is no prone case, so ToProne and any
        /// other unlisted side return null.
        /// </summary>
        public Dictionary<VehicleChassisLocations, int> GetVehicleHitTable(AttackDirection from, bool log = true)
        {
            switch (from)
            {
                case AttackDirection.FromFront:
                    if (log && hitLogger.IsLogEnabled)
                    {
                        hitLogger.Log($"???????? DIRECTION: Front // TABLE: HitVehicleLocationFromFront");
                    }

                    return combat.Constants.HitTables.HitVehicleLocationFromFront;
                case AttackDirection.FromLeft:
                    if (log && hitLogger.IsLogEnabled)
                    {
                        hitLogger.Log($"???????? DIRECTION: Left // TABLE: HitVehicleLocationFromLeft");
                    }

                    return combat.Constants.HitTables.HitVehicleLocationFromLeft;
                case AttackDirection.FromRight:
                    if (log && hitLogger.IsLogEnabled)
                    {
                        hitLogger.Log($"???????? DIRECTION: Right // TABLE: HitVehicleLocationFromRight");
                    }

                    return combat.Constants.HitTables.HitVehicleLocationFromRight;
                case AttackDirection.FromBack:
                    if (log && hitLogger.IsLogEnabled)
                    {
                        hitLogger.Log($"???????? DIRECTION: Back // TABLE: HitVehicleLocationFromBack");
                    }

                    return combat.Constants.HitTables.HitVehicleLocationFromBack;
                case AttackDirection.FromTop:
                    if (log && hitLogger.IsLogEnabled)
                    {
                        hitLogger.Log($"???????? DIRECTION: Top // TABLE: HitVehicleLocationFromTop");
                    }

                    return combat.Constants.HitTables.HitVehicleLocationFromTop;
                case AttackDirection.FromArtillery:
                    if (log && hitLogger.IsLogEnabled)
                    {
                        hitLogger.Log($"???????? DIRECTION: FromArtillery // TABLE: HitVehicleLocationFromArtillery");
                    }

                    return combat.Constants.HitTables.HitVehicleLocationFromArtillery;
            }

            return null;
        }

        /// <summary>
        /// Generic weighted pick: the roll, expected in [0,1), is scaled by the total weight and
        /// the entry whose running sum first exceeds it wins. Example: A=10, B=20, C=30 with bonus
        /// B at 2.0 gives total 10+40+30=80; roll 0.3 selects 24; A reaches 10, B reaches 50 &gt;
        /// 24, so B.
        /// </summary>
        public static T GetHitLocation<T>(Dictionary<T, int> hitTable, float randomRoll, T bonusLocation, float bonusLocationMultiplier)
        {
            // The total counts every entry, zero or negative weights included, while the scan
            // below skips non-positive ones.
            int maxValidRange = 0;
            foreach (KeyValuePair<T, int> kvp in hitTable)
            {
                T key = kvp.Key;
                if (key.Equals(bonusLocation))
                {
                    maxValidRange += (int)(kvp.Value * bonusLocationMultiplier);
                }
                else
                {
                    maxValidRange += kvp.Value;
                }
            }

            // Truncation maps the roll onto whole weight units; a roll of exactly 1.0 equals the
            // total, no running sum exceeds it, and the error path below is taken.
            int selectedRange = (int)(randomRoll * maxValidRange);
            int bottomRange = 0;
            // Entries are walked in the dictionary's enumeration order, so that order decides
            // which location covers which slice of the roll.
            foreach (KeyValuePair<T, int> kvp in hitTable)
            {
                if (kvp.Value > 0)
                {
                    T key = kvp.Key;
                    if (key.Equals(bonusLocation))
                    {
                        bottomRange += (int)(kvp.Value * bonusLocationMultiplier);
                    }
                    else
                    {
                        bottomRange += kvp.Value;
                    }

                    // Strictly greater: with A=10 a selected value of 10 falls to the next entry,
                    // so each entry covers exactly its weight in values.
                    if (bottomRange > selectedRange)
                    {
                        key = kvp.Key;
                        return key;
                    }
                }
            }

            // Reached when the roll is at or beyond the total or the table has no positive weight;
            // the caller gets default(T) after the error is logged.
            hitLogger.LogError(string.Format("Error in GetHitLocation - didn't find a valid entry! {0} : {1} : {2}", randomRoll, bonusLocation.ToString(), bonusLocationMultiplier));
            return default(T);
        }

        public AttackDirection GetAttackDirection(AbstractActor attacker, ICombatant target)
        {
            return GetAttackDirection(attacker.TargetPosition, target);
        }

        /// <summary>
        /// A prone target always reports ToProne, so any table lookup that uses this overload goes
        /// to the prone entry whatever the geometry.
        /// </summary>
        public AttackDirection GetAttackDirection(Vector3 attackPosition, ICombatant target)
        {
            if (target.IsProne)
            {
                return AttackDirection.ToProne;
            }

            return GetAttackDirection(attackPosition, target.CurrentPosition, target.CurrentRotation);
        }

        /// <summary>
        /// Chooses the side whose axis (front, left, right, back in the target's rotation) points
        /// most nearly at the attacker. Example: an attacker exactly on the target's right gives
        /// dots 0, -1, 1, 0, so FromRight.
        /// </summary>
        public AttackDirection GetAttackDirection(Vector3 attackPosition, Vector3 targetPosition, Quaternion targetRotation)
        {
            Vector3 towardsAttacker = attackPosition - targetPosition;
            // The vertical difference is kept, so an attacker high above shortens the horizontal
            // part but only that part decides the side; FromTop never comes out of this method.
            towardsAttacker.Normalize();

            float[] actorDots = new float[4];
            actorDots[0] = Vector3.Dot(towardsAttacker, targetRotation * Vector3.forward);
            actorDots[1] = Vector3.Dot(towardsAttacker, targetRotation * Vector3.right * -1f);
            actorDots[2] = Vector3.Dot(towardsAttacker, targetRotation * Vector3.right);
            actorDots[3] = Vector3.Dot(towardsAttacker, targetRotation * Vector3.forward * -1f);
            int highestIndex = -1;
            // Starting below any possible dot value guarantees some index is chosen; if both
            // positions coincide the normalized vector is zero, all dots are 0 and the front wins.
            float highestValue = -1f;
            for (int i = 0; i < actorDots.Length; i++)
            {
                // Strict comparison resolves exact ties to the earlier index, so a perfect
                // diagonal front-left reports FromFront.
                if (actorDots[i] > highestValue)
                {
                    highestIndex = i;
                    highestValue = actorDots[i];
                }
            }

            switch (highestIndex)
            {
                case 0:
                    return AttackDirection.FromFront;
                case 1:
                    return AttackDirection.FromLeft;
                case 2:
                    return AttackDirection.FromRight;
                case 3:
                    return AttackDirection.FromBack;
                default:
                    return AttackDirection.None;
            }
        }

        /// <summary>
        /// Gives the same 2D convention as the local-space direction vector below: a front attack
        /// maps to (0,-1), because the vector points from attacker toward target.
        /// </summary>
        public Vector2 ConvertAttackDirectionToCardinalVector(AttackDirection attackDirection)
        {
            Vector2 v = Vector2.zero;
            switch (attackDirection)
            {
                case AttackDirection.FromBack:
                    v.x = 0f;
                    v.y = 1f;
                    break;
                case AttackDirection.FromFront:
                    v.x = 0f;
                    v.y = -1f;
                    break;
                case AttackDirection.FromLeft:
                    v.x = 1f;
                    v.y = 0f;
                    break;
                case AttackDirection.FromRight:
                    v.x = -1f;
                    v.y = 0f;
                    break;
                // Top, prone, artillery and None all fall back to the front vector.
                default:
                    v.x = 0f;
                    v.y = -1f;
                    break;
            }

            return v;
        }

        public Vector2 GetAttackDirectionVector(AbstractActor attacker, ICombatant target)
        {
            return GetAttackDirectionVector(attacker.CurrentPosition, target);
        }

        /// <summary>
        /// The vector runs from the attacker to the target. Unlike
        /// GetAttackDirection(AbstractActor, ...), which uses TargetPosition, the actor overload
        /// above passes CurrentPosition.
        /// </summary>
        public Vector2 GetAttackDirectionVector(Vector3 attackPosition, ICombatant target)
        {
            Vector3 fromTargetToAttacker = target.CurrentPosition - attackPosition;
            return GetAttackDirectionVector(target, fromTargetToAttacker);
        }

        public Vector2 GetAttackDirectionVector(ICombatant target, Vector3 direction)
        {
            // Rotation only, no translation or scale, so the inverse turns a world direction into
            // the target's local axes without moving it.
            Matrix4x4 localToWorldMatrix = Matrix4x4.TRS(Vector3.zero, target.CurrentRotation, Vector3.one);
            Matrix4x4 worldToTargetSpaceMatrix = localToWorldMatrix.inverse;
            Vector3 directionLocalSpace = worldToTargetSpaceMatrix.MultiplyVector(direction);
            // Local height is dropped and the rest normalized; a purely vertical direction
            // normalizes to the zero vector.
            Vector2 horizDir = new Vector2(directionLocalSpace.x, directionLocalSpace.z);
            horizDir.Normalize();
            return horizDir;
        }

        /// <summary>
        /// Builds a mech cluster table from a hit table using the constants' multipliers: the
        /// original location, its neighbours and all others each get their own factor, with special
        /// rules for the head.
        /// </summary>
        public Dictionary<ArmorLocation, int> GetClusterTable(ArmorLocation originalLocation, Dictionary<ArmorLocation, int> hitTable)
        {
            ArmorLocation adjacentLocations = MechStructureRules.GetAdjacentLocations(originalLocation);
            Dictionary<ArmorLocation, int> customTable = new Dictionary<ArmorLocation, int>();
            foreach (KeyValuePair<ArmorLocation, int> kvp in hitTable)
            {
                // The head is dropped when the never-cluster-head rule is on, unless the original
                // hit was itself the head.
                if (kvp.Key != ArmorLocation.Head || !combat.Constants.ToHit.ClusterChanceNeverClusterHead || originalLocation == ArmorLocation.Head)
                {
                    // This check comes first, so with the never-multiply-head rule the head keeps
                    // its base weight even when it is the original location.
                    if (kvp.Key == ArmorLocation.Head && combat.Constants.ToHit.ClusterChanceNeverMultiplyHead)
                    {
                        customTable.Add(kvp.Key, kvp.Value);
                    }
                    else if (originalLocation == kvp.Key)
                    {
                        customTable.Add(kvp.Key, (int)(kvp.Value * combat.Constants.ToHit.ClusterChanceOriginalLocationMultiplier));
                    }
                    else if ((adjacentLocations & kvp.Key) == kvp.Key)
                    {
                        customTable.Add(kvp.Key, (int)(kvp.Value * combat.Constants.ToHit.ClusterChanceAdjacentMultiplier));
                    }
                    else
                    {
                        customTable.Add(kvp.Key, (int)(kvp.Value * combat.Constants.ToHit.ClusterChanceNonadjacentMultiplier));
                    }
                }
            }

            return customTable;
        }

        /// <summary>
        /// Vehicle cluster table: only locations inside the previous location's adjacency set
        /// survive, with their weights unchanged; no multipliers from the constants are applied.
        /// </summary>
        public Dictionary<VehicleChassisLocations, int> GetClusterTable(VehicleChassisLocations originalLocation, Dictionary<VehicleChassisLocations, int> hitTable)
        {
            VehicleChassisLocations adjacentLocations = VehicleStructureRules.GetAdjacentLocations(originalLocation);
            Dictionary<VehicleChassisLocations, int> customTable = new Dictionary<VehicleChassisLocations, int>();
            foreach (KeyValuePair<VehicleChassisLocations, int> kvp in hitTable)
            {
                // The original location survives only if the adjacency set includes it.
                if ((adjacentLocations & kvp.Key) == kvp.Key)
                {
                    customTable.Add(kvp.Key, kvp.Value);
                }
            }

            return customTable;
        }
    }
}
