/*
 * Scores and chooses attacks for an AI-controlled unit. MakeAttackOrder is the entry point: it
 * scores the lance's designated target and then the other living enemies in turn through
 * MakeAttackOrderForTarget. That method builds candidate weapon subsets per attack type, ranks
 * them with AttackEvaluation.EvaluateAttacks, and turns the most damaging set that passes the
 * heat, melee, DFA and accuracy checks into a called-shot, multi-target or plain attack order. The
 * remaining helpers read armor, structure and stability off targets to produce damage levels,
 * hit-point estimates and chances. A StringBuilder on the unit's behavior tree gathers shoot debug
 * text for the whole decision, and the call that created it flushes it to the AI log cache.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BattleTech;
using UnityEngine;

/// <summary>
/// Holds no state of its own; the only shared state it touches is the shoot debug builder on the
/// unit's behavior tree and, for a while, a target's evasive pip count.
/// </summary>
public static class AttackEvaluator
{
    /// <summary>
    /// Returns how stripped the target's most damaged hittable location is, from 0 (full armor
    /// everywhere) to 1 (some location has no armor left), as the maximum of 1 - armor/maxArmor
    /// over the locations the attacker could hit. Example: locations at 40/40 and 30/40 give 0 and
    /// 0.25, so the result is 0.25. Returns 0 when no hit locations are reported.
    /// </summary>
    public static float MaxDamageLevel(AbstractActor attackingUnit, ICombatant targetUnit)
    {
        float result = 0;

        List<int> locations = targetUnit.GetPossibleHitLocations(attackingUnit);
        for (int i = 0; i < locations.Count; i++)
        {
            float locationDamageLevel = 0;
            float maxArmor = targetUnit.MaxArmorForLocation(locations[i]);
            // Guards the ratio below against a zero maximum; such a location pushes the result
            // straight to 1.
            if (maxArmor == 0)
            {
                // treat as already damaged
                locationDamageLevel = 1;
            }
            else
            {
                float damageFrac = targetUnit.ArmorForLocation(locations[i])/maxArmor;
                locationDamageLevel = 1-damageFrac;
            }

            result = Mathf.Max(result, locationDamageLevel);
        }

        return result;
    }

    /// <summary>
    /// Estimates the chance that an attack of the given total damage reaches internal structure,
    /// averaging a per-location score over the hittable locations. weaponSpreadWeight blends
    /// between damage spread over the shots (0) and all damage landing on one location (1);
    /// Mathf.Lerp clamps it to that range. The 0.05 floor is both the minimum result and the early
    /// result for non-positive damage, no hit locations or no shots.
    /// </summary>
    public static float ChanceToCauseStructuralDamage(AbstractActor attackingUnit, ICombatant targetUnit, float damage, float weaponSpreadWeight)
    {
        float baseResult = 0.05f;

        List<int> locations = targetUnit.GetPossibleHitLocations(attackingUnit);
        // Only weapons AIUtil reports as in range count toward the shot total.
        List<Weapon> weaponsInRange = AIUtil.WeaponsInRange(attackingUnit, targetUnit);
        int numShotsFiring = 0;
        for (int i=0;i<weaponsInRange.Count;i++)
        {
            // Each weapon contributes between its ShotsWhenFired (weight 0) and a single shot
            // (weight 1), rounded. Example: weapons with 4 and 1 shots give 4 + 1 = 5 shots at
            // weight 0 and 1 + 1 = 2 at weight 1.
            numShotsFiring += Mathf.RoundToInt(Mathf.Lerp(weaponsInRange[i].ShotsWhenFired, 1, weaponSpreadWeight));
        }
        if (damage <= 0 || locations.Count == 0 ||  numShotsFiring <= 0)
        { 
            return baseResult;
        }

        // Scales how much the remaining-structure fraction adds to each location's score; read
        // from the attacker's behavior variables.
        float structureExplosionChancePerPointMultipler = attackingUnit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_StructuralDamagePercentageMultiplier).FloatVal;
        // Damage per location: at weight 0 the total is split over the smaller of the shot count
        // and the hit locations minus one, at weight 1 it is the whole total. Example: 60 damage,
        // 5 shots and 8 locations give 60 / min(5, 7) = 12 at weight 0.
        float averageDamage = Mathf.Lerp(damage / Mathf.Min(numShotsFiring, locations.Count - 1), damage, weaponSpreadWeight);
        float netResult = 0;
        int locationsEvaluated = 0;
        for (int j = 0; j < locations.Count; j++)
        {
            // Location value 1 is left out of both the score and the count.
            if (locations[j] != 1)
            {
                float armor = targetUnit.ArmorForLocation(locations[j]);
                float damageGoingToStructure = averageDamage - armor;
                float structure = targetUnit.StructureForLocation(locations[j]);
                float maxStructure = targetUnit.MaxStructureForLocation(locations[j]);

                // Locations with no structure left, or none at all, are neither scored nor
                // counted.
                if (structure <= 0 || maxStructure == 0)
                {
                    continue;
                }

                // Only locations whose armor the average hit exceeds add to the score; the others
                // still count in locationsEvaluated and so pull the average down.
                if (averageDamage > armor)
                {
                    
                    // Fraction of maximum structure left after the overflow. Example: 12 damage on
                    // 10 armor sends 2 into structure; with 20 of 20 structure the fraction is (20
                    // - 2) / 20 = 0.9, adding 1 + 0.9 × the multiplier. The fraction goes negative
                    // when the overflow exceeds the remaining structure.
                    float structureFrac = (structure - damageGoingToStructure)/ maxStructure;
                    netResult += 1 + structureFrac * structureExplosionChancePerPointMultipler;
                }
                locationsEvaluated++;
                
            }
        }
        // Average score over the evaluated locations, floored at baseResult.
        return Mathf.Max(netResult/locationsEvaluated, baseResult);
    }

    /// <summary>
    /// Estimates the fewest hit points between an attack and the target's destruction, per kind of
    /// target: Mech, Vehicle, Building or Turret, with -1 for any other combatant. For a mech it
    /// adds the weaker of head and center-torso structure to the weakest weighted armor among
    /// center torso front and rear and, when IsLegged is set, one leg.
    /// </summary>
    public static float MinHitPoints(ICombatant targetUnit)
    {
        Mech mech = targetUnit as Mech;
        if (mech != null)
        {
            // Starts at float.MaxValue so the first Mathf.Min takes the real value.
            float minHeadAndCoreArmor = float.MaxValue;

            float minHeadAndCoreStructure = Mathf.Min(mech.GetCurrentStructure(ChassisLocations.Head),
                                                      mech.GetCurrentStructure(ChassisLocations.CenterTorso));
            // Armor is scaled by behavior-variable multipliers before comparing, so a multiplier
            // above 1 makes that location count as tougher. Example: head structure 16 and center
            // torso structure 40 give 16; center torso armor 50 and rear armor 20 with multipliers
            // of 1 give 20; the result is 36.
            minHeadAndCoreArmor = Mathf.Min(minHeadAndCoreArmor, mech.ArmorForLocation((int)ArmorLocation.CenterTorso) * mech.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_CenterTorsoArmorMultiplier).FloatVal);
            minHeadAndCoreArmor = Mathf.Min(minHeadAndCoreArmor, mech.ArmorForLocation((int)ArmorLocation.CenterTorsoRear) * mech.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_CenterTorsoRearArmorMultiplier).FloatVal);
            float remainingLegArmorMultiplier = mech.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_RemainingLegArmorMultiplier).FloatVal;
            // When IsLegged is set, one leg's structure and weighted armor also join the minimums:
            // the right leg if the left is destroyed, otherwise the left leg.
            if (mech.IsLegged)
            {
                if (mech.IsLocationDestroyed(ChassisLocations.LeftLeg))
                {
                    minHeadAndCoreStructure = Mathf.Min(minHeadAndCoreStructure, mech.GetCurrentStructure(ChassisLocations.RightLeg));
                    minHeadAndCoreArmor = Mathf.Min(minHeadAndCoreArmor, mech.ArmorForLocation((int)ArmorLocation.RightLeg) * remainingLegArmorMultiplier);
                }
                else
                {
                    minHeadAndCoreStructure = Mathf.Min(minHeadAndCoreStructure, mech.GetCurrentStructure(ChassisLocations.LeftLeg));
                    minHeadAndCoreArmor = Mathf.Min(minHeadAndCoreArmor, mech.ArmorForLocation((int)ArmorLocation.LeftLeg) * remainingLegArmorMultiplier);
                }
            }

            // The weakest structure and the weakest armor can come from different locations; the
            // sum pairs them regardless.
            return minHeadAndCoreArmor + minHeadAndCoreStructure;
        }
        else if (targetUnit as Vehicle != null)
        {
            float minHitPoints = float.MaxValue;
            // Walks every VehicleChassisLocations value except Invalid, All, None and MainBody and
            // keeps the smallest armor + structure sum. Example: locations at 20 + 10 and 15 + 5
            // give 20.
            foreach (VehicleChassisLocations location in Enum.GetValues(typeof(VehicleChassisLocations)))
            {
                if (location == VehicleChassisLocations.Invalid ||
                    location == VehicleChassisLocations.All ||
                    location == VehicleChassisLocations.None ||
                    location == VehicleChassisLocations.MainBody)
                {
                    continue;
                }

                float armor = targetUnit.ArmorForLocation((int)location);
                float structure = targetUnit.StructureForLocation((int)location);

                minHitPoints = Mathf.Min(minHitPoints, armor + structure);
            }

            return minHitPoints;
        }
        else if (targetUnit as Building != null)
        {
            // Buildings report structure only, with no armor term.
            return (targetUnit as Building).CurrentStructure;
        }
        else if (targetUnit as Turret != null)
        {
            // Turrets count their whole armor plus structure rather than any per-location value.
            return (targetUnit as Turret).CurrentArmor + (targetUnit as Turret).TurretStructure;
        }
        // A negative value signals a combatant of none of the handled kinds.
        return -1.0f;
    }

    /// <summary>
    /// Hit-point estimate for a target: for a mech, the thinnest armor over every ArmorLocation
    /// value except Invalid and None, plus current head and center-torso structure; vehicles and
    /// buildings are measured as in MinHitPoints, and anything else returns -1.
    /// </summary>
    public static float GetHitPointsFromAttackerPosition(ICombatant targetUnit, Vector3 attackerPosition)
    {
        Mech mech = targetUnit as Mech;
        if (mech != null)
        {
            float minHitPoints = float.MaxValue;
            foreach (ArmorLocation location in Enum.GetValues(typeof(ArmorLocation)))
            {
                if (location == ArmorLocation.Invalid ||
                    location == ArmorLocation.None)
                {
                    continue;
                }
                float armor = targetUnit.ArmorForLocation((int)location);
                minHitPoints = Mathf.Min(minHitPoints, armor);
            }
            // Example: armor values of 30, 12 and 45 give 12; with head structure 16 and center
            // torso structure 40 the result is 68.
            return minHitPoints + mech.GetCurrentStructure(ChassisLocations.Head) +
                   mech.GetCurrentStructure(ChassisLocations.CenterTorso);
        }
        else if (targetUnit as Vehicle != null)
        {
            float minHitPoints = float.MaxValue;
            foreach (VehicleChassisLocations location in Enum.GetValues(typeof(VehicleChassisLocations)))
            {
                if (location == VehicleChassisLocations.Invalid ||
                    location == VehicleChassisLocations.All ||
                    location == VehicleChassisLocations.None ||
                    location == VehicleChassisLocations.MainBody)
                {
                    continue;
                }

                float armor = targetUnit.ArmorForLocation((int)location);
                float structure = targetUnit.StructureForLocation((int)location);

                minHitPoints = Mathf.Min(minHitPoints, armor + structure);
            }

            return minHitPoints;
        }
        else if (targetUnit as Building != null)
        {
            return (targetUnit as Building).CurrentStructure;
        }
        return -1.0f;
    }

    /// <summary>
    /// Same shape as GetHitPointsFromAttackerPosition but built from maximum armor and structure,
    /// so mechs and vehicles are measured as if undamaged; buildings still report current
    /// structure, and other kinds return -1.
    /// </summary>
    public static float MinOriginalHitPoints(AbstractActor attackingUnit, ICombatant targetUnit)
    {
        Mech mech = targetUnit as Mech;
        if (mech != null)
        {
            float minHitPoints = float.MaxValue;
            foreach (ArmorLocation location in Enum.GetValues(typeof(ArmorLocation)))
            {
                if (location == ArmorLocation.Invalid ||
                    location == ArmorLocation.None)
                {
                    continue;
                }
                float armor = targetUnit.MaxArmorForLocation((int)location);
                minHitPoints = Mathf.Min(minHitPoints, armor);
            }
            return minHitPoints + mech.GetMaxStructure(ChassisLocations.Head) +
                   mech.GetMaxStructure(ChassisLocations.CenterTorso);
        }
        else if (targetUnit as Vehicle != null)
        {
            float minHitPoints = float.MaxValue;
            foreach (VehicleChassisLocations location in Enum.GetValues(typeof(VehicleChassisLocations)))
            {
                if (location == VehicleChassisLocations.Invalid ||
                    location == VehicleChassisLocations.All ||
                    location == VehicleChassisLocations.None ||
                    location == VehicleChassisLocations.MainBody)
                {
                    continue;
                }

                float armor = targetUnit.MaxArmorForLocation((int)location);
                float structure = targetUnit.MaxStructureForLocation((int)location);

                minHitPoints = Mathf.Min(minHitPoints, armor + structure);
            }

            return minHitPoints;
        }
        else if (targetUnit as Building != null)
        {
            return (targetUnit as Building).CurrentStructure;
        }
        return -1.0f;
    }

    /// <summary>
    /// Returns the larger missing-armor fraction of the two legs, from 0 to 1. Example: left leg at
    /// 20/30 and right leg at 30/30 give max(1/3, 0), about 0.33. A leg with no maximum armor
    /// counts as undamaged (0), whereas MaxDamageLevel counts zero maximum armor as fully damaged.
    /// </summary>
    public static float LegDamageLevel(Mech mech)
    {
        List<ArmorLocation> legLocations = new List<ArmorLocation>();
        legLocations.Add(ArmorLocation.LeftLeg);
        legLocations.Add(ArmorLocation.RightLeg);

        float result = 0;
        for (int i = 0; i < legLocations.Count; i++)
        {
            float maxArmor = mech.GetMaxArmor(legLocations[i]);
            float currentArmor = mech.GetCurrentArmor(legLocations[i]);
            float locationDamageLevel = 0;
            if (maxArmor > 0)
            {
                locationDamageLevel = 1 - (currentArmor / maxArmor);
            }

            result = Mathf.Max(result, locationDamageLevel);
        }

        return result;
    }

    /// <summary>
    /// Builds the power set of the weapons: every subset, the empty one included, so n weapons give
    /// 2^n lists and the work doubles with each weapon. It recurses on the tail and emits each tail
    /// subset followed by a copy with the first weapon appended. Example: [A, B] gives [], [A],
    /// [B], [B, A]. Every returned list is a distinct object, which MakeAttackOrderForTarget relies
    /// on when it appends melee weapons to each set in place.
    /// </summary>
    private static List<List<Weapon>> MakeWeaponSets(List<Weapon> potentialWeapons)
    {
        List<List<Weapon>> result = new List<List<Weapon>>();
        if (potentialWeapons.Count > 0)
        {
            Weapon firstWeapon = potentialWeapons[0];
            // GetRange returns a new list, so the caller's list is not altered by the recursion.
            List<List<Weapon>> recursiveResult = MakeWeaponSets(potentialWeapons.GetRange(1, potentialWeapons.Count - 1));
            for (int i = 0; i < recursiveResult.Count; i++)
            {
                List<Weapon> setWithoutFirstWeapon = recursiveResult[i];
                result.Add(setWithoutFirstWeapon);
                List<Weapon> setWithFirstWeapon = new List<Weapon>(setWithoutFirstWeapon);
                setWithFirstWeapon.Add(firstWeapon);
                result.Add(setWithFirstWeapon);
            }
        }
        else
        {
            // Base case: the only subset of nothing is the empty set, so the result always holds
            // at least one list.
            List<Weapon> emptySet = new List<Weapon>();
            result.Add(emptySet);
        }

        return result;
    }

    /// <summary>
    /// Narrows the weapon pool before building subsets against an evasive target. Firing weapons
    /// whose to-hit from shooterPosition reaches toHitFrac all go into weaponsBelowThreshold; of
    /// the weapons under the floor, at most one is added back, the one with the highest to-hit ×
    /// shots × damage. Weapons with no ammo category set are searched first, the rest only if that
    /// group yields nothing. Weapons that cannot fire are dropped, and the result is MakeWeaponSets
    /// over the kept list.
    /// </summary>
    private static List<List<Weapon>> MakeWeaponSetsForEvasive(List<Weapon> potentialWeapons, float toHitFrac, ICombatant target, Vector3 shooterPosition)
    {
        List<Weapon> weaponsBelowThreshold = new List<Weapon>();
        List<Weapon> meleeWeaponsAboveThreshold = new List<Weapon>();
        List<Weapon> ballisticAndEnergyWeaponsAboveThreshold = new List<Weapon>();

        for (int i = 0; i < potentialWeapons.Count; i++)
        {
            Weapon wpn = potentialWeapons[i];
            if (wpn.CanFire)
            {
                // A to-hit under the floor puts the weapon into one of the two low-chance lists,
                // split by whether its ammo category is set.
                if (wpn.GetToHitFromPosition(target, 1, shooterPosition, target.CurrentPosition, true, true, false) < toHitFrac)
                {
                    if (wpn.AmmoCategoryValue.Is_NotSet)
                    {
                        meleeWeaponsAboveThreshold.Add(wpn);
                    }
                    else
                    {
                        ballisticAndEnergyWeaponsAboveThreshold.Add(wpn);
                    }
                }
                else
                {
                    weaponsBelowThreshold.Add(wpn);
                }
            }
        }

        // Starts at float.MinValue so even a zero score picks a weapon whenever a list is
        // non-empty.
        float bestToHitXDamage = float.MinValue;
        Weapon bestWeapon = null;
        for (int i = 0; i < meleeWeaponsAboveThreshold.Count; i++)
        {
            Weapon wpn = meleeWeaponsAboveThreshold[i];
            float toHitXDamage = wpn.GetToHitFromPosition(target, 1, shooterPosition, target.CurrentPosition, true, true, false) * wpn.ShotsWhenFired * wpn.DamagePerShot;
            if (toHitXDamage > bestToHitXDamage)
            {
                bestToHitXDamage = toHitXDamage;
                bestWeapon = wpn;
            }
        }

        if (bestWeapon == null)
        {
            for (int i = 0; i < ballisticAndEnergyWeaponsAboveThreshold.Count; i++)
            {
                Weapon wpn = ballisticAndEnergyWeaponsAboveThreshold[i];
                float toHitXDamage = wpn.GetToHitFromPosition(target, 1, shooterPosition, target.CurrentPosition, true, true, false) * wpn.ShotsWhenFired * wpn.DamagePerShot;
                if (toHitXDamage > bestToHitXDamage)
                {
                    bestToHitXDamage = toHitXDamage;
                    bestWeapon = wpn;
                }
            }
        }

        // Adding at most one low-chance weapon keeps the set count at 2^(k+1) for k weapons at or
        // above the floor.
        if (bestWeapon != null)
        {
            weaponsBelowThreshold.Add(bestWeapon);
        }

        return MakeWeaponSets(weaponsBelowThreshold);
    }

    /// <summary>
    /// One candidate attack: a weapon subset, the attack type it is used with, and the heat,
    /// expected damage and AIUtil.LowestHitChance value computed for it in EvaluateAttacks.
    /// </summary>
    public class AttackEvaluation : IComparable
    {
        public List<Weapon> WeaponList;
        public AIUtil.AttackType AttackType;
        /// <summary>
        /// For a mech attacker this is the set's heat plus TempHeat minus AdjustedHeatsinkCapacity,
        /// so it can be negative; for other units it is the set's heat alone.
        /// </summary>
        public float HeatGenerated;
        public float ExpectedDamage;
        public float lowestHitChance;

        /// <summary>
        /// Orders better attacks first: higher ExpectedDamage, then higher lowestHitChance, then
        /// lower HeatGenerated, then fewer weapons. Any object that is not an AttackEvaluation,
        /// null included, sorts after this one.
        /// </summary>
        public int CompareTo(object otherObj)
        {
            AttackEvaluation evaluation = otherObj as AttackEvaluation;
            if (evaluation == null) return -1;
            int expectedDamageResult = ExpectedDamage.CompareTo(evaluation.ExpectedDamage);
            // Negated so that larger values come earlier.
            if (expectedDamageResult != 0) return -expectedDamageResult;
            int hitChanceResult = lowestHitChance.CompareTo(evaluation.lowestHitChance);
            if (hitChanceResult != 0) return -hitChanceResult;
            int heatResult = HeatGenerated.CompareTo(evaluation.HeatGenerated);
            if (heatResult != 0) return heatResult; // lower heat is better
            return WeaponList.Count.CompareTo(evaluation.WeaponList.Count);
        }

        /// <summary>
        /// Scores every weapon subset for attack types 0 to 2 and returns the evaluations ordered
        /// by ExpectedDamage, highest first. weaponSetListByAttack needs at least three entries; a
        /// null entry marks an attack type that was ruled out and is skipped. Expected damage and
        /// lowest hit chance are computed from attackPosition against targetPosition.
        /// </summary>
        public static List<AttackEvaluation> EvaluateAttacks(AbstractActor unit, ICombatant target, List<List<Weapon>>[] weaponSetListByAttack, Vector3 attackPosition, Vector3 targetPosition, bool targetIsEvasive)
        {
            List<AttackEvaluation> result = new List<AttackEvaluation>();

            for (int i = 0; i < 3; i++)
            {
                List<List<Weapon>> weaponSetList = weaponSetListByAttack[i];
                if (weaponSetList != null)
                {
                    for (int j = 0; j < weaponSetList.Count; j++)
                    {
                        List<Weapon> weaponSet = weaponSetList[j];
                        AttackEvaluation evaluation = new AttackEvaluation();
                        evaluation.WeaponList = weaponSet;
                        // The array index doubles as the attack type, so entry order must match
                        // AIUtil.AttackType's first three values.
                        evaluation.AttackType = (AIUtil.AttackType)i;
                        evaluation.HeatGenerated = AIUtil.HeatForAttack(weaponSet);

                        Mech mech = unit as Mech;
                        if (mech != null)
                        {
                            evaluation.HeatGenerated += mech.TempHeat;
                            evaluation.HeatGenerated -= mech.AdjustedHeatsinkCapacity;
                        }
                        evaluation.ExpectedDamage = AIUtil.ExpectedDamageForAttack(unit, evaluation.AttackType, weaponSet, target, attackPosition, targetPosition, true, unit);
                        evaluation.lowestHitChance = AIUtil.LowestHitChance(weaponSet, target, attackPosition, targetPosition, targetIsEvasive);
                        result.Add(evaluation);
                    }
                }
            }

            // Sorts on ExpectedDamage ascending and then reverses to get descending order;
            // CompareTo's tie-breakers are not used here, and List.Sort does not keep the order of
            // equal elements.
            result.Sort((AttackEvaluation a, AttackEvaluation b) => { return a.ExpectedDamage.CompareTo(b.ExpectedDamage); });
            result.Reverse();
            return result;
        }
    }

    /// <summary>
    /// Hands the gathered shoot debug text to the AI log cache under a fresh "shoot" file name and
    /// clears the builder.
    /// </summary>
    private static void FinalizeShootContextLog(AbstractActor unit)
    {
        string contextData = unit.BehaviorTree.debugLogShootContextStringBuilder.ToString();
        // Nulling the builder marks the log as finished; MakeAttackOrder starts a new one only
        // when it finds it null.
        unit.BehaviorTree.debugLogShootContextStringBuilder = null;
        string assetName = unit.Combat.AILogCache.MakeFilename("shoot");
        unit.Combat.AILogCache.AddLogData(assetName, contextData);
    }

    /// <summary>
    /// Picks this turn's attack order for the unit. It first scores the lance's designated target,
    /// if living and among the known enemies, then tries the other living enemies in list order and
    /// returns the first opportunity order whose damage or firepower reduction beats the designated
    /// target's by the configured percentages. Failing that it returns the designated target's
    /// order, and otherwise a Failure result. A null unit fails at once.
    /// </summary>
    public static BehaviorTreeResults MakeAttackOrder(AbstractActor unit, bool isStationary)
    {
        if (unit == null)
        {
            return new BehaviorTreeResults(BehaviorNodeState.Failure);
        }

        // The call that creates the debug builder owns it and flushes it on every return path;
        // when one already exists, an outer caller owns it and this call only appends.
        bool needToFinalizeShootContextLog = false;
        if (unit.BehaviorTree.debugLogShootContextStringBuilder == null)
        {
            needToFinalizeShootContextLog = true;
            unit.BehaviorTree.debugLogShootContextStringBuilder = new StringBuilder();
        }
        unit.BehaviorTree.AddMessageToDebugContext(AIDebugContext.Shoot, "making attack order");

        // With no known enemies there is nothing to score; the log is still flushed if this call
        // owns it.
        if (unit.BehaviorTree.enemyUnits.Count == 0)
        {
            AIUtil.LogAI("no enemy units", unit, "AI.DecisionMaking");
            unit.BehaviorTree.AddMessageToDebugContext(AIDebugContext.Shoot, "no enemy units. not shooting. Failure.");
            if (needToFinalizeShootContextLog)
            {
                FinalizeShootContextLog(unit);
            }

            return new BehaviorTreeResults(BehaviorNodeState.Failure);
        }

        AIUtil.LogAI("enemy unit count: " + unit.BehaviorTree.enemyUnits.Count, unit, "AI.DecisionMaking");
        unit.BehaviorTree.AddMessageToDebugContext(AIDebugContext.Shoot, "Enemy Unit Count: " + unit.BehaviorTree.enemyUnits.Count);

        AIUtil.LogAI("Evaluating attack from pos " + unit.CurrentPosition, unit, "AI.DecisionMaking");

        // Stays 0 when there is no usable designated target, so any opportunity target with
        // positive damage and a valid order clears the damage threshold.
        float bestDesignatedDamage = 0;
        BehaviorTreeResults designatedTargetOrder = null;
        AbstractActor designatedTarget = null;
        float designatedTargetFirepowerTakeaway = 0;
        AITeam aiTeam = unit.team as AITeam;
        if (aiTeam != null && aiTeam.DesignatedTargetForLance.ContainsKey(unit.lance))
        {
            designatedTarget = aiTeam.DesignatedTargetForLance[unit.lance];
            if (designatedTarget != null && !designatedTarget.IsDead)
            {
                for (int i = 0; i < unit.BehaviorTree.enemyUnits.Count; i++)
                {
                    if (unit.BehaviorTree.enemyUnits[i] == designatedTarget)
                    {
                        // The enemyUnits index is passed along so the called-shot code can look
                        // the target up again; it must point at designatedTarget.
                        bestDesignatedDamage = MakeAttackOrderForTarget(unit, designatedTarget, i, isStationary, out designatedTargetOrder);
                        // Firepower reduction is judged with all of the unit's weapons from its
                        // current position, whichever subset the order ends up using.
                        designatedTargetFirepowerTakeaway = AIAttackEvaluator.EvaluateFirepowerReductionFromAttack(unit, unit.CurrentPosition, designatedTarget, designatedTarget.CurrentPosition, designatedTarget.CurrentRotation, unit.Weapons, MeleeAttackType.NotSet);
                        break;
                    }
                }
            }
        }
        unit.BehaviorTree.AddMessageToDebugContext(AIDebugContext.Shoot, "Designated Target Attack Damage: " + bestDesignatedDamage);
        unit.BehaviorTree.AddMessageToDebugContext(AIDebugContext.Shoot, "Designated Target Firepower Takeaway: " + designatedTargetFirepowerTakeaway);

        float opportunityFireDamageThreshold = unit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_OpportunityFireExceedsDesignatedTargetByPercentage).FloatVal;
        // Percentages become fractions: 20 becomes 0.2, so an opportunity target needs more than
        // 1.2 × the designated figure.
        float opportunityFireDamageThresholdFraction = opportunityFireDamageThreshold / 100;
        unit.BehaviorTree.AddMessageToDebugContext(AIDebugContext.Shoot, "Opportunity Fire Damage Threshold (%): " + opportunityFireDamageThreshold);
        float opportunityFireTakeawayThreshold = unit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_OpportunityFireExceedsDesignatedTargetFirepowerTakeawayByPercentage).FloatVal;
        float opportunityFireTakeawayThresholdFraction = opportunityFireTakeawayThreshold / 100;
        unit.BehaviorTree.AddMessageToDebugContext(AIDebugContext.Shoot, "Opportunity Fire Takeaway Threshold (%): " + opportunityFireTakeawayThreshold);

        for (int i = 0; i < unit.BehaviorTree.enemyUnits.Count; i++)
        {
            ICombatant enemyUnit = unit.BehaviorTree.enemyUnits[i];
            // The designated target was already scored above, and dead enemies are passed over.
            if (enemyUnit == designatedTarget || enemyUnit.IsDead)
            {
                continue;
            }

            AbstractActor enemyActor = enemyUnit as AbstractActor;
            if (enemyActor != null)
            {
                Pilot enemyPilot = enemyActor.GetPilot();
                string enemyPilotCallsign = enemyPilot == null ? "???" : enemyPilot.Description.Callsign;
                unit.BehaviorTree.AddMessageToDebugContext(AIDebugContext.Shoot, string.Format("Target: {0} {1} {2}", enemyActor.DisplayName, enemyActor.VariantName, enemyPilotCallsign));
            }
            else
            {
                unit.BehaviorTree.AddMessageToDebugContext(AIDebugContext.Shoot, string.Format("Target: {0}", enemyUnit.DisplayName));
            }

            BehaviorTreeResults opportunityTargetOrder;
            // Returns 0 when no attack on this enemy works.
            float opportunityTargetDamage = MakeAttackOrderForTarget(unit, enemyUnit, i, isStationary, out opportunityTargetOrder);
            float opportunityTargetFirepowerReduction = AIAttackEvaluator.EvaluateFirepowerReductionFromAttack(unit, unit.CurrentPosition, enemyUnit, enemyUnit.CurrentPosition, enemyUnit.CurrentRotation, unit.Weapons, MeleeAttackType.NotSet);
            unit.BehaviorTree.AddMessageToDebugContext(AIDebugContext.Shoot, string.Format("Damage to Target: {0}", opportunityTargetDamage));
            unit.BehaviorTree.AddMessageToDebugContext(AIDebugContext.Shoot, string.Format("Damage Takeaway from Target: {0}", opportunityTargetFirepowerReduction));

            // Against an evasive actor, stripping pips also helps lancemates yet to act, so their
            // expected extra damage is added before the comparison.
            if (enemyActor != null && enemyActor.IsEvasive)
            {
                int pipsRemoved = CountPipsRemovedByAttack(unit, unit.CurrentPosition, enemyActor, enemyUnit.CurrentPosition, enemyUnit.CurrentRotation, unit.Weapons, MeleeAttackType.NotSet);
                unit.BehaviorTree.AddMessageToDebugContext(AIDebugContext.Shoot, string.Format("Pips Removed from Target: {0}", pipsRemoved));
                if (pipsRemoved > 0)
                {
                    float allyDamageGain = AdditionalDamageFromFriendsGainedByAttackingEvasiveTarget(unit, enemyActor, enemyUnit.CurrentPosition, pipsRemoved);
                    unit.BehaviorTree.AddMessageToDebugContext(AIDebugContext.Shoot, string.Format("Additional Damage Gained as a result of my attack: {0}", allyDamageGain));
                    opportunityTargetDamage += allyDamageGain;
                }
            }

            unit.BehaviorTree.AddMessageToDebugContext(AIDebugContext.Shoot, string.Format("Comparing damage to: {0} and takeaway to: {1}", bestDesignatedDamage, designatedTargetFirepowerTakeaway));

            // Without an order and its orderInfo, no attack on this target qualified, so it cannot
            // be chosen whatever its scores.
            if (opportunityTargetOrder != null && opportunityTargetOrder.orderInfo != null)
            {
                // Either test is enough. Example: designated damage 100 with a 20% threshold needs
                // more than 120 damage; designated takeaway 10 with a 50% threshold needs more
                // than 15 reduction.
                if (opportunityTargetDamage > bestDesignatedDamage * (1 + opportunityFireDamageThresholdFraction) ||
                    opportunityTargetFirepowerReduction > designatedTargetFirepowerTakeaway * (1 + opportunityFireTakeawayThresholdFraction))
                {
                    // The order is either single-target or multi-target; its weapons are only
                    // logged here.
                    AttackOrderInfo aoi = opportunityTargetOrder.orderInfo as AttackOrderInfo;
                    MultiTargetAttackOrderInfo moi = opportunityTargetOrder.orderInfo as MultiTargetAttackOrderInfo;
                    if (aoi != null)
                    {
                        for (int j = 0; j < aoi.Weapons.Count; j++)
                        {
                            Weapon wpn = aoi.Weapons[j];
                            unit.BehaviorTree.AddMessageToDebugContext(AIDebugContext.Shoot, "weapon: " + wpn.Name);
                        }
                    }
                    else if (moi != null)
                    {
                        unit.BehaviorTree.AddMessageToDebugContext(AIDebugContext.Shoot, "multi-target order");
                        for (int j = 0; j < moi.SubTargetOrders.Count; j++)
                        {
                            AttackOrderInfo subOrder = moi.SubTargetOrders[j];
                            AbstractActor target = subOrder.TargetUnit as AbstractActor;
                            if (target == null)
                            {
                                unit.BehaviorTree.AddMessageToDebugContext(AIDebugContext.Shoot, "target: " + subOrder.TargetUnit.DisplayName);
                            }
                            else
                            {
                                Pilot enemyPilot = target.GetPilot();
                                string enemyPilotCallsign = enemyPilot == null ? "???" : enemyPilot.Description.Callsign;

                                unit.BehaviorTree.AddMessageToDebugContext(AIDebugContext.Shoot, "target: " + subOrder.TargetUnit.DisplayName + " " + enemyPilotCallsign);
                            }
                            for (int k = 0; k < subOrder.Weapons.Count; k++)
                            {
                                Weapon wpn = subOrder.Weapons[k];
                               unit.BehaviorTree.AddMessageToDebugContext(AIDebugContext.Shoot, "weapon: " + wpn.Name);
                            }
                        }
                    }

                    unit.BehaviorTree.AddMessageToDebugContext(AIDebugContext.Shoot, "taking opportunity fire shot. Success");
                    if (needToFinalizeShootContextLog)
                    {
                        FinalizeShootContextLog(unit);
                    }
                    // The first qualifying enemy wins; later enemies are not checked even if they
                    // would score higher.
                    return opportunityTargetOrder;
                }
            }
        }

        // Reached only when no opportunity target qualified.
        if (designatedTargetOrder != null && designatedTargetOrder.orderInfo != null)
        {
            unit.BehaviorTree.AddMessageToDebugContext(AIDebugContext.Shoot, "attacking designated target. Success");
            if (needToFinalizeShootContextLog)
            {
                FinalizeShootContextLog(unit);
            }
            return designatedTargetOrder;
        }

        unit.BehaviorTree.AddMessageToDebugContext(AIDebugContext.Shoot, "no good attacks. not shooting. Failure.");
        if (needToFinalizeShootContextLog)
        {
            FinalizeShootContextLog(unit);
        }
        return new BehaviorTreeResults(BehaviorNodeState.Failure);
    }

    /// <summary>
    /// Estimates how much more expected damage lancemates deal to an evasive target if this unit's
    /// attack strips pipsRemoved pips. Lancemates are bucketed by initiative phase; those in the
    /// current phase that have not activated are taken, then every lancemate in each following
    /// phase, wrapping from 5 to 1, up to and including the target's phase. Each ally's firing
    /// weapons with line of fire are scored as to-hit × damage × shots at the current and at the
    /// reduced pip count, and the difference is returned.
    /// </summary>
    private static float AdditionalDamageFromFriendsGainedByAttackingEvasiveTarget(AbstractActor unit, AbstractActor target, Vector3 targetPosition, int pipsRemoved)
    {
        List<AbstractActor> allyActorsWhoHaventActedYet = new List<AbstractActor>();
        Dictionary<int, List<AbstractActor>> lanceUnitsSortedByInitiative = new Dictionary<int, List<AbstractActor>>();
        // Phases are keyed 1 to 5; every lancemate's Initiative and the current phase must fall in
        // that range for the lookups below to find a bucket.
        for (int i = 1; i <= 5; i++)
        {
            lanceUnitsSortedByInitiative[i] = new List<AbstractActor>();
        }
        for (int i = 0; i < unit.lance.unitGuids.Count; i++)
        {
            string guid = unit.lance.unitGuids[i];
            if (guid != unit.GUID)
            {
                // Lancemates are resolved by GUID through the combat item registry; the unit
                // itself is left out.
                AbstractActor lanceMate = unit.Combat.ItemRegistry.GetItemByGUID<AbstractActor>(guid);
                int lanceMateInitiative = lanceMate.Initiative;
                lanceUnitsSortedByInitiative[lanceMateInitiative].Add(lanceMate);
            }
        }

        // In the current phase only lancemates that have not activated still count.
        int currentPhase = unit.Combat.TurnDirector.CurrentPhase;
        for (int i = 0; i < lanceUnitsSortedByInitiative[currentPhase].Count; i++)
        {
            AbstractActor lanceMate = lanceUnitsSortedByInitiative[currentPhase][i];
            if (!lanceMate.HasActivatedThisRound)
            {
                allyActorsWhoHaventActedYet.Add(lanceMate);
            }
        }

        // Walks forward from the current phase, wrapping 5 to 1, adding every lancemate of each
        // phase stepped into, and stops on the target's phase. Example: current phase 2 and target
        // phase 4 add phases 3 and 4; a target in the current phase adds none. The target's
        // Initiative must be one of 1 to 5 for the walk to end.
        int ph = currentPhase;
        while (true)
        {
            if (target.Initiative == ph)
            {
                break;
            }

            ph = ph + 1;
            if (ph > 5)
            {
                ph = 1;
            }

            for (int i = 0; i < lanceUnitsSortedByInitiative[ph].Count; i++)
            {
                AbstractActor lanceMate = lanceUnitsSortedByInitiative[ph][i];
                allyActorsWhoHaventActedYet.Add(lanceMate);
            }
        }

        float damageScoreWhenIAttack = 0;
        float damageScoreWhenAllyAttacks = 0;

        int prevPips = target.EvasivePipsCurrent;
        // Pips cannot go below zero: 2 pips minus 3 removed gives 0.
        int newPips = Mathf.Max(0, prevPips - pipsRemoved);
        for (int i = 0; i < allyActorsWhoHaventActedYet.Count; i++)
        {
            AbstractActor ally = allyActorsWhoHaventActedYet[i];
            for (int j = 0; j < ally.Weapons.Count; j++)
            {
                Weapon weapon = ally.Weapons[j];
                if (weapon.CanFire && ally.HasLOFToTargetUnit(target, weapon))
                {
                    // The target's real EvasivePipsCurrent is overwritten so GetToHitFromPosition
                    // sees each pip count in turn; it is set back to prevPips after the loop.
                    target.EvasivePipsCurrent = prevPips;
                    float toHit = weapon.GetToHitFromPosition(target, 1, ally.CurrentPosition, target.CurrentPosition, true, true, false);
                    // damageScoreWhenIAttack holds the score at the target's current pips and
                    // damageScoreWhenAllyAttacks the score at the reduced pips. Example: one
                    // 20-damage, one-shot weapon going from 0.5 to 0.6 to-hit adds 10 and 12, a
                    // gain of 2.
                    damageScoreWhenIAttack += toHit * weapon.DamagePerShot * weapon.ShotsWhenFired;

                    target.EvasivePipsCurrent = newPips;
                    toHit = weapon.GetToHitFromPosition(target, 1, ally.CurrentPosition, target.CurrentPosition, true, true, false);
                    damageScoreWhenAllyAttacks += toHit * weapon.DamagePerShot * weapon.ShotsWhenFired;
                }
            }
        }
        target.EvasivePipsCurrent = prevPips;

        return damageScoreWhenAllyAttacks - damageScoreWhenIAttack;
    }

    /// <summary>
    /// Predicts how many evasive pips the given weapons would strip. A mech target whose stability
    /// would pass MaxStability from the expected instability loses all its current pips; otherwise
    /// one pip is counted when the chance that at least one weapon hits reaches the
    /// Float_PipStripAttackProbabilityThreshold behavior value, and none when it does not.
    /// </summary>
    private static int CountPipsRemovedByAttack(AbstractActor unit, Vector3 unitPosition, AbstractActor targetUnit, Vector3 targetPosition, Quaternion targetRotation, List<Weapon> weapons, MeleeAttackType meleeAttackType)
    {
        float missChance = 1.0f;
        float stabilityDamage = 0;
        for (int i = 0; i < weapons.Count; i++)
        {
            Weapon weapon = weapons[i];
            float toHit = weapon.GetToHitFromPosition(targetUnit, 1, unit.CurrentPosition, targetPosition, true, true, false);
            // The miss chance is the product of each weapon's miss chance, treating hits as
            // independent. Example: to-hit 0.5 and 0.6 give 0.5 × 0.4 = 0.2, so at least one hit
            // has chance 0.8.
            missChance *= (1.0f - toHit);
            // Instability is weighted by to-hit, giving the expected stability damage.
            stabilityDamage += (toHit * weapon.Instability());
        }

        Mech targetMech = targetUnit as Mech;
        // Only mech targets are checked against stability; other targets go straight to the
        // probability test.
        if (targetMech != null && (stabilityDamage + targetMech.CurrentStability > targetMech.MaxStability))
        {
            return targetMech.EvasivePipsCurrent;
        }


        if ((1 - missChance) >= unit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_PipStripAttackProbabilityThreshold).FloatVal)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Sends one message to both the shoot debug context and the AI decision log.
    /// </summary>
    private static void LogShoot(AbstractActor unit, string msg)
    {
        unit.BehaviorTree.AddMessageToDebugContext(AIDebugContext.Shoot, msg);
        AIUtil.LogAI(msg, unit, "AI.DecisionMaking");
    }

    /// <summary>
    /// Finds the best acceptable attack on one target from the unit's current position and returns
    /// its expected damage, with the order in the out parameter. It groups usable weapons by attack
    /// type, builds candidate subsets, ranks them with EvaluateAttacks and walks them from highest
    /// expected damage down, returning the first that passes the heat, melee, DFA, weapon-count and
    /// damage checks. enemyUnitIndex must be the target's index in the unit's enemyUnits. Without
    /// visibility it returns 0 with a false result; when nothing passes it returns 0 with a null
    /// order.
    /// </summary>
    private static float MakeAttackOrderForTarget(AbstractActor unit, ICombatant target, int enemyUnitIndex, bool isStationary, out BehaviorTreeResults order)
    {
        // Defaults for non-mech units: zero heat and unlimited acceptable heat, so their attacks
        // never count as overheating, and legs count as undamaged.
        float unitHeat = 0;
        float acceptableHeat = float.MaxValue;
        float legDamageLevel = 0;
        Mech mech = unit as Mech;
        if (mech != null)
        {
            unitHeat = mech.CurrentHeat;
            acceptableHeat = AIUtil.GetAcceptableHeatLevelForMech(mech);
            legDamageLevel = LegDamageLevel(mech);
        }
        LogShoot(unit, "heat level: " + unitHeat);
        LogShoot(unit, "acceptable heat: " + acceptableHeat);

        // Behavior-variable thresholds: how damaged the target must already be for a DFA or an
        // overheating attack, and how damaged this mech's legs may be for a DFA.
        float overheatAttackDFADamageTarget = unit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_ExistingTargetDamageForDFAAttack).FloatVal;
        float overheatAttackDFADamageSelf = unit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_OwnMaxLegDamageForDFAAttack).FloatVal;
        float overheatAttackDamageTarget = unit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_ExistingTargetDamageForOverheatAttack).FloatVal;
        float overheatAttackToHitTarget = unit.BehaviorTree.weaponToHitThreshold;

        // Computed once per target; it gates both DFA and overheating attacks below.
        float maxDamageLevel = MaxDamageLevel(unit, target);

        LogShoot(unit, "Evaluating attack target " + target.DisplayName + " at " + target.CurrentPosition);

        if (!AIUtil.UnitHasVisibilityToTargetFromCurrentPosition(unit, target))
        {
            order = BehaviorTreeResults.BehaviorTreeResultsFromBoolean(false);
            return 0;
        }

        // Indexed by (int)AIUtil.AttackType, so the three lists must line up with its Shooting,
        // Melee and DeathFromAbove values.
        List<Weapon>[] weaponSetFilters = new List<Weapon>[]
        {
            new List<Weapon>(),     // shooting
            new List<Weapon>(),     // melee
            new List<Weapon>()      // dfa
        };

        for (int i = 0; i < unit.Weapons.Count; i++)
        {
            Weapon wpn = unit.Weapons[i];
            LogShoot(unit, "Considering Weapon " + wpn.Name);

            if (!wpn.CanFire)
            {
                LogShoot(unit, "disregarding because not can fire");
                continue;
            }

            bool willFireAtTarget = wpn.WillFireAtTargetFromPosition(target, unit.CurrentPosition, unit.CurrentRotation);
            bool hasLOF = unit.Combat.LOFCache.UnitHasLOFToTarget(unit, target, wpn);
            // Range is the straight-line distance between current positions compared with the
            // weapon's MaxRange.
            bool inRange = (target.CurrentPosition - unit.CurrentPosition).magnitude <= wpn.MaxRange;

            LogShoot(unit, "will fire at target? " + willFireAtTarget);
            LogShoot(unit, "hasLOF? " + hasLOF);
            LogShoot(unit, "inRange? " + inRange);
            // A weapon joins the shooting pool only when all three checks pass.
            if (willFireAtTarget && hasLOF && inRange)
            {
                LogShoot(unit, "willFireAtTarget and LOF");
                weaponSetFilters[(int)AIUtil.AttackType.Shooting].Add(wpn);
            }
            else
            {
                LogShoot(unit, "not WFAT or hasLOF or inRange");
            }

            // Melee-capable weapons join the melee and DFA pools without the line-of-fire and
            // range checks applied to shooting; a weapon can sit in the shooting pool as well.
            if (wpn.WeaponCategoryValue.CanUseInMelee)
            {
                LogShoot(unit, "adding to melee and DFA");
                weaponSetFilters[(int)AIUtil.AttackType.Melee].Add(wpn);
                weaponSetFilters[(int)AIUtil.AttackType.DeathFromAbove].Add(wpn);
            }
        }

        Mech targetMech = target as Mech;
        bool targetIsEvasive = targetMech != null && targetMech.IsEvasive;

        // One subset list per attack type; an entry left null marks that type as ruled out, and
        // EvaluateAttacks skips it.
        List<List<Weapon>>[] weaponSetListByAttack = new List<List<Weapon>>[3];
        for (int i = 0; i < 3; i++)
        {
            LogShoot(unit, "considering attack type " + i);

            // unit can't melee or DFA with out a mech
            if (mech == null && (i == (int)AIUtil.AttackType.Melee || i == (int)AIUtil.AttackType.DeathFromAbove))
            {
                LogShoot(unit, "this unit can't melee or dfa");
                continue;
            }

            string failReason;
            // mech is not null here, because a non-mech unit has already skipped the melee and DFA
            // types above.
            if (i == (int)AIUtil.AttackType.Melee && !mech.CanEngageTarget(target, out failReason))
            {
                LogShoot(unit, "unit.CanEngageTarget returned FALSE because: " + failReason);
                continue;
            }

            // Melee against a mech is dropped when the damage it would deal back, over the damage
            // this unit would deal, exceeds Float_MeleeDamageRatioCap; ownBv is the expected melee
            // damage from the target to this unit and targetBv the reverse. Example: 30 back
            // against 20 dealt is a ratio of 1.5, over a cap of 1.2, so melee is skipped. A
            // non-positive targetBv skips melee before the division.
            if (i == (int)AIUtil.AttackType.Melee && targetMech != null)
            {
                float ownBv = AIUtil.ExpectedDamageForMeleeAttackUsingUnitsBVs(targetMech, unit, targetMech.CurrentPosition,
                    mech.CurrentPosition, false, unit);
                float targetBv = AIUtil.ExpectedDamageForMeleeAttackUsingUnitsBVs(mech, target, mech.CurrentPosition, target.CurrentPosition, false, unit);
                if (targetBv <= 0.0f)
                {
                    LogShoot(unit, "expected damage: " + targetBv);
                    continue;
                }
                float ratio = ownBv / targetBv;
                float cap = unit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_MeleeDamageRatioCap).FloatVal;
                if (ratio > cap)
                {
                    LogShoot(unit, "melee ratio too high: " + ratio + " vs " + cap);
                    continue;
                }
            }

            if (i == (int)AIUtil.AttackType.DeathFromAbove && !AIUtil.IsDFAAcceptable(unit, target))
            {
                LogShoot(unit, "unit cannot DFA");
                continue;
            }

            // Evasive targets get narrowed subsets only when the attacker is a mech; the floor is
            // stored in percent, so 40 becomes a 0.4 to-hit.
            if (targetIsEvasive && unit.UnitType == UnitType.Mech)
            {
                float acceptableHitChance = unit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_EvasiveToHitFloor).FloatVal / 100;
                weaponSetListByAttack[i] = MakeWeaponSetsForEvasive(weaponSetFilters[i], acceptableHitChance, target, unit.CurrentPosition);
            }
            else
            {
                weaponSetListByAttack[i] = MakeWeaponSets(weaponSetFilters[i]);
            }
            if (mech != null && (i == (int)AIUtil.AttackType.Melee || i == (int)AIUtil.AttackType.DeathFromAbove))
            {
                // melee and dfa attacks are choices to make, but the traditional
                // weapons are added to every weapon set either way.
                // thus, it is implicitly understood that mech.GetMeleeBonus or
                // DeathFromAboveWeapon will be used if melee or DFA attack is
                // the best attack to take
                for (int j = 0; j < weaponSetListByAttack[i].Count; j++)
                {
                    if (i == (int)AIUtil.AttackType.Melee)
                    {
                        weaponSetListByAttack[i][j].Add(mech.MeleeWeapon);
                    }
                    if (i == (int)AIUtil.AttackType.DeathFromAbove)
                    {
                        weaponSetListByAttack[i][j].Add(mech.DFAWeapon);
                    }
                    // Each firing melee-capable weapon not already in the set is appended, so
                    // every melee or DFA set ends up holding all of them; the in-place Add relies
                    // on each subset being its own list.
                    for (int k = 0; k < mech.Weapons.Count; k++)
                    {
                        Weapon wpn = mech.Weapons[k];
                        if (wpn.CanFire && wpn.WeaponCategoryValue.CanUseInMelee && !weaponSetListByAttack[i][j].Contains(wpn))
                        {
                            weaponSetListByAttack[i][j].Add(wpn);
                        }
                    }
                }
            }


        }

        // Evaluations come back sorted by expected damage, highest first, so the loop below tries
        // the most damaging attacks first.
        List<AttackEvaluation> evaluatedAttacks = AttackEvaluation.EvaluateAttacks(unit, target, weaponSetListByAttack, unit.CurrentPosition, target.CurrentPosition, targetIsEvasive);
        LogShoot(unit, string.Format("found {0} different attack solutions", evaluatedAttacks.Count));

        // These per-type maxima are only logged.
        float bestShootingDamage = 0;
        float bestMeleeDamage = 0;
        float bestDFADamage = 0;
        for (int i = 0; i < evaluatedAttacks.Count; i++)
        {
            AttackEvaluation evaluatedAttack = evaluatedAttacks[i];
            LogShoot(unit, string.Format("evaluated attack of type {0} with {1} weapons and a result of {2}", evaluatedAttack.AttackType, evaluatedAttack.WeaponList.Count, evaluatedAttack.ExpectedDamage));
            
            switch (evaluatedAttack.AttackType)
            {
                case AIUtil.AttackType.Shooting:
                    bestShootingDamage = Mathf.Max(bestShootingDamage, evaluatedAttack.ExpectedDamage);
                    break;
                case AIUtil.AttackType.Melee:
                    bestMeleeDamage = Mathf.Max(bestMeleeDamage, evaluatedAttack.ExpectedDamage);
                    break;
                case AIUtil.AttackType.DeathFromAbove:
                    bestDFADamage = Mathf.Max(bestDFADamage, evaluatedAttack.ExpectedDamage);
                    break;
                default:
                    Debug.Log("unknown attack type: " + evaluatedAttack.AttackType);
                    break;
            }
        }

        LogShoot(unit, "best shooting: " + bestShootingDamage);
        LogShoot(unit, "best melee: " + bestMeleeDamage);
        LogShoot(unit, "best dfa: " + bestDFADamage);


        for (int i = 0; i < evaluatedAttacks.Count; i++)
        {
            AttackEvaluation evaluatedAttack = evaluatedAttacks[i];
            LogShoot(unit, "evaluating attack solution #" + i);
            LogShoot(unit, "------");
            LogShoot(unit, "Weapons:");
            foreach (Weapon wpn in evaluatedAttack.WeaponList)
            {
                LogShoot(unit, "Weapon: " + wpn.Name);
            }
            LogShoot(unit, "heat generated for attack solution: " + evaluatedAttack.HeatGenerated);
            LogShoot(unit, "current heat: " + unitHeat);
            LogShoot(unit, "acceptable heat: " + acceptableHeat);

            // HeatGenerated already nets out TempHeat and heat-sink capacity for mechs; adding
            // CurrentHeat gives the projected level. Example: net heat 15 plus current heat 40
            // against an acceptable 50 overheats.
            bool willOverheat = evaluatedAttack.HeatGenerated + unitHeat > acceptableHeat;
            LogShoot(unit, "will overheat? " + willOverheat);

            // mech is not null whenever willOverheat is true, because a non-mech's acceptable heat
            // is float.MaxValue.
            if (willOverheat && mech.OverheatWillCauseDeath())
            {
                LogShoot(unit, "rejecting attack because overheat would cause own death");
                continue;
            }

            // An overheating attack is allowed only when the target is already damaged enough and
            // the set's lowest hit chance meets the behavior tree's weapon to-hit threshold.
            bool overheatAttackDamageExistsTarget = (maxDamageLevel >= overheatAttackDamageTarget);
            LogShoot(unit, "but enough damage for overheat attack? " + overheatAttackDamageExistsTarget);
            bool overheatAttackToHitExists = (evaluatedAttack.lowestHitChance >= overheatAttackToHitTarget);
            LogShoot(unit, "but enough accuracy for overheat attack? " + overheatAttackToHitExists);

            AbstractActor targetActor = target as AbstractActor;

            // Melee also needs CanEngageTarget, a target that is an AbstractActor, and
            // isStationary set.
            if (evaluatedAttack.AttackType == AIUtil.AttackType.Melee && (!unit.CanEngageTarget(target) || targetActor == null || !isStationary))
            {
                // can't melee hollow targets
                LogShoot(unit, "Can't Melee");
                continue;
            }
            // DFA needs the target reachable from the current position, a target at least as
            // damaged as the DFA threshold, and own legs no more damaged than allowed. Example:
            // with thresholds 0.5 and 0.3, a target at 0.6 and legs at 0.2 pass.
            if (evaluatedAttack.AttackType == AIUtil.AttackType.DeathFromAbove && (!unit.CanDFATargetFromPosition(target, unit.CurrentPosition) || maxDamageLevel < overheatAttackDFADamageTarget || legDamageLevel > overheatAttackDFADamageSelf))
            {
                LogShoot(unit, "Can't DFA");
                continue;
            }

            if (willOverheat && (!overheatAttackDamageExistsTarget || !overheatAttackToHitExists))
            {
                LogShoot(unit, "rejecting attack for not enough damage or accuracy on an attack that will overheat");
                continue;
            }

            // Rejects the empty subset MakeWeaponSets always produces, unless melee or DFA weapons
            // were added to it.
            if (evaluatedAttack.WeaponList.Count == 0)
            {
                LogShoot(unit, "rejecting attack for not having any weapons");
                continue;
            }

            if(evaluatedAttack.ExpectedDamage <= 0)
            {
                LogShoot(unit, "rejecting attack for not having any expected damage");
                continue;
            }


            // Order forms are tried in priority: offensive-push called shot, plain called shot,
            // multi-target attack (only when not overheating), then a single-target order.
            BehaviorTreeResults btr = new BehaviorTreeResults(BehaviorNodeState.Success);
            CalledShotAttackOrderInfo calledShotAttackOrderInfo = MakeOffensivePushOrder(unit, evaluatedAttack, enemyUnitIndex);
            if (calledShotAttackOrderInfo != null)
            {
                btr.orderInfo = calledShotAttackOrderInfo;
                btr.debugOrderString = unit.DisplayName + " using offensive push";
            }
            else if (MakeCalledShotOrder(unit, evaluatedAttack, enemyUnitIndex) is CalledShotAttackOrderInfo calledShotOrder)
            {
                btr.orderInfo = calledShotOrder;
                btr.debugOrderString = unit.DisplayName + " using called shot";
            }
            else if (!willOverheat && MultiAttack.MakeMultiAttackOrder(unit, evaluatedAttack, enemyUnitIndex) is MultiTargetAttackOrderInfo multiAttackOrder)
            {
                btr.orderInfo = multiAttackOrder;
                btr.debugOrderString = unit.DisplayName + " using multi attack";
            }
            else
            {
                AttackOrderInfo aoi = new AttackOrderInfo(target);
                aoi.Weapons = evaluatedAttack.WeaponList;
                aoi.TargetUnit = target;
                // Venting first is requested only for an overheating attack by a unit that has and
                // can use the vent ability.
                aoi.VentFirst = willOverheat && unit.HasVentCoolantAbility && unit.CanVentCoolant;
                // aoi.Weapons is the evaluation's own list, so the Remove calls below also change
                // evaluatedAttack.WeaponList.
                switch (evaluatedAttack.AttackType)
                {
                    case AIUtil.AttackType.Melee:
                        aoi.IsMelee = true;
                        aoi.Weapons.Remove(mech.MeleeWeapon);
                        aoi.Weapons.Remove(mech.DFAWeapon);
                        List<PathNode> meleeDests = mech.Pathing.GetMeleeDestsForTarget(targetActor);
                        if (meleeDests.Count == 0)
                        {
                            LogShoot(unit, "Failing for lack of melee destinations");
                            // continue leaves the switch and moves to the next evaluated attack,
                            // so a melee with no destination falls back to the next-best solution.
                            continue;
                        }
                        aoi.AttackFromLocation = mech.FindBestPositionToMeleeFrom(targetActor, meleeDests);
                        break;
                    case AIUtil.AttackType.DeathFromAbove:
                        aoi.IsDeathFromAbove = true;
                        aoi.Weapons.Remove(mech.MeleeWeapon);
                        aoi.Weapons.Remove(mech.DFAWeapon);
                        List<PathNode> dfaDests = mech.JumpPathing.GetDFADestsForTarget(targetActor);
                        if (dfaDests.Count == 0)
                        {
                            LogShoot(unit, "Failing for lack of DFA destinations");
                            continue;
                        }
                        aoi.AttackFromLocation = mech.FindBestPositionToMeleeFrom(targetActor, dfaDests);
                        break;
                }
                btr.orderInfo = aoi;
                btr.debugOrderString = unit.DisplayName + " using attack type: " + evaluatedAttack.AttackType + " against: " + target.DisplayName;
            }

            LogShoot(unit, "attack order: " + btr.debugOrderString);
            order = btr;
            // The first acceptable solution wins; its expected damage is what MakeAttackOrder
            // compares across targets.
            return evaluatedAttack.ExpectedDamage;
        }

        LogShoot(unit, "There are no targets I can shoot at without overheating.");
        // A null order tells MakeAttackOrder this target cannot be attacked.
        order = null;
        return 0;
    }

    /// <summary>
    /// Returns a morale called-shot order when the unit can use offensive push and
    /// EvaluateInspirationValueNode.ShouldUnitUseInspire agrees; otherwise, or when no called shot
    /// applies, null.
    /// </summary>
    private static CalledShotAttackOrderInfo MakeOffensivePushOrder(AbstractActor attackingUnit, AttackEvaluation evaluatedAttack, int enemyUnitIndex)
    {
        if (!attackingUnit.CanUseOffensivePush())
            return null;

        if (!EvaluateInspirationValueNode.ShouldUnitUseInspire(attackingUnit))
            return null;

        return MakeCalledShotOrder(attackingUnit, evaluatedAttack, enemyUnitIndex, true);
    }

    /// <summary>
    /// Builds a called-shot order against a mech target vulnerable to called shots, for shooting
    /// attacks whose set holds no melee weapons. The aimed location is drawn at random, weighted by
    /// CalcCalledShotLocationTargetChance, and each weapon of the set is added to the order. The
    /// target is read from enemyUnits[enemyUnitIndex], and null is returned when any precondition
    /// fails.
    /// </summary>
    private static CalledShotAttackOrderInfo MakeCalledShotOrder(AbstractActor attackingUnit, AttackEvaluation evaluatedAttack, int enemyUnitIndex, bool isMoraleAttack = false)
    {
        if (!(attackingUnit.BehaviorTree.enemyUnits[enemyUnitIndex] is Mech targetMech) || !targetMech.IsVulnerableToCalledShots())
            return null;

        if (evaluatedAttack.AttackType == AIUtil.AttackType.Melee || evaluatedAttack.AttackType == AIUtil.AttackType.DeathFromAbove)
            return null;

        for (int i = 0; i < evaluatedAttack.WeaponList.Count; i++)
        {
            Weapon weapon = evaluatedAttack.WeaponList[i];
            // Any melee weapon, by category or type, or the attacker's own DFAWeapon or
            // MeleeWeapon, rules out a called shot.
            if (weapon.WeaponCategoryValue.IsMelee || weapon.Type == WeaponType.Melee || 
                (attackingUnit is Mech attackingMech && (weapon == attackingMech.DFAWeapon || weapon == attackingMech.MeleeWeapon)))
            {
                return null;
            }
        }

        // targetLocations and chassisLocations are parallel: entry i in each names the same body
        // part, so both lists must keep the same order.
        var targetLocations = new List<ArmorLocation>
        {
            ArmorLocation.Head, ArmorLocation.CenterTorso,
            ArmorLocation.LeftTorso, ArmorLocation.LeftArm, ArmorLocation.LeftLeg,
            ArmorLocation.RightTorso, ArmorLocation.RightArm, ArmorLocation.RightLeg
        };
        var chassisLocations = new List<ChassisLocations>
        {
            ChassisLocations.Head, ChassisLocations.CenterTorso,
            ChassisLocations.LeftTorso, ChassisLocations.LeftArm, ChassisLocations.LeftLeg,
            ChassisLocations.RightTorso, ChassisLocations.RightArm, ChassisLocations.RightLeg
        };
        var targetChances = new List<float>(targetLocations.Count);

        float totalChance = 0f;
        for (int i = 0; i < targetLocations.Count; i++)
        {
            float chance = CalcCalledShotLocationTargetChance(targetMech, targetLocations[i], chassisLocations[i]);
            targetChances.Add(chance);
            totalChance += chance;
        }

        // Weighted pick: roll up to totalChance and subtract each weight until the roll falls
        // inside one. Example: weights 2, 1, 1 with a roll of 2.5 skip the first (2.5 is not below
        // 2, roll becomes 0.5) and pick the second (0.5 < 1).
        float roll = UnityEngine.Random.Range(0f, totalChance);
        CalledShotAttackOrderInfo info = null;
        for (int i = 0; i < targetLocations.Count; i++)
        {
            float chance = targetChances[i];
            if (roll < chance)
            {
                info = new CalledShotAttackOrderInfo(targetMech, targetLocations[i], isMoraleAttack);
                break;
            }

            roll -= chance;
        }

        // No location is picked when every weight is zero, since a roll of 0 is never below a
        // chance of 0; the head is used then.
        if (info == null)
        {
            Debug.LogError("Failed to calculate called shot. Targeting head as fallback.");
            info = new CalledShotAttackOrderInfo(targetMech, ArmorLocation.Head, isMoraleAttack);
        }

        for (int i = 0; i < evaluatedAttack.WeaponList.Count; i++)
        {
            Weapon weapon = evaluatedAttack.WeaponList[i];
            AIUtil.LogAI("Called Shot: Adding weapon " + weapon.Name, "AI.DecisionMaking");
            info.AddWeapon(weapon);
        }
        return info;
    }

    /// <summary>
    /// Weight for aiming a called shot at one location: 0 if destroyed; otherwise a base chance for
    /// head, center torso or other from the target's own behavior variables, multiplied by the
    /// damaged multiplier when the location is penalized or non-functional, plus a per-damage
    /// coefficient times the damage its working weapons deal. Example: base 10 with multiplier 0.5
    /// gives 5; weapons dealing 2 × 5 = 10 with coefficient 0.3 add 3, for 8.
    /// </summary>
    private static float CalcCalledShotLocationTargetChance(Mech targetMech, ArmorLocation armorLoc, ChassisLocations chassisLoc)
    {
        float baseChance = 0;
        LocationDamageLevel damageLevel = targetMech.GetLocationDamageLevel(chassisLoc);
        if (damageLevel == LocationDamageLevel.Destroyed)
        {
            return 0;
        }
        switch (armorLoc)
        {
            case ArmorLocation.Head:
                baseChance = targetMech.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_CalledShotHeadBaseChance).FloatVal;
                break;
            case ArmorLocation.CenterTorso:
                baseChance = targetMech.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_CalledShotCenterTorsoBaseChance).FloatVal;
                break;
            default:
                baseChance = targetMech.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_CalledShotOtherBaseChance).FloatVal;
                break;
        }

        if (damageLevel == LocationDamageLevel.Penalized || damageLevel == LocationDamageLevel.NonFunctional)
        {
            baseChance *= targetMech.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_CalledShotDamagedChanceMultiplier).FloatVal;
        }

        var components = targetMech.GetComponentsForLocation(chassisLoc, ComponentType.Weapon);
        float locationWeaponDamage = 0f;
        for (int i = 0; i < components.Count; i++)
        {
            // Only weapons that can still fire add to the location's weight.
            if (components[i] is Weapon weapon && weapon.CanFire)
            {
                float damage = weapon.ShotsWhenFired * weapon.DamagePerShot;
                locationWeaponDamage += damage;
            }
        }
        baseChance += targetMech.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_CalledShotWeaponDamageChance).FloatVal *
            locationWeaponDamage;

        return baseChance;
    }

    /// <summary>
    /// Wraps an active ability into an order; only SensorLock is handled, and any other ability
    /// logs an error and returns null.
    /// </summary>
    private static ActiveAbilityOrderInfo MakeActiveAbilityOrderInfo(AbstractActor attackingUnit, AbstractActor targetUnit, ActiveAbilityID ability)
    {
        if (ability == ActiveAbilityID.SensorLock)
            return new SensorLockOrderInfo(attackingUnit, targetUnit);

        Debug.LogError("unknown ability: " + ability);
        return null;
    }
}
