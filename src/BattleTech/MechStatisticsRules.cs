/*
 * Derives a mech's tonnage, C-Bill value, hardpoint counts and a set of ratings (heat efficiency,
 * movement, range, durability, firepower, melee) that are scaled toward a maximum of 10, plus an
 * initiative modifier from effect data. The rating calculators walk the MechDef's armor fields and
 * inventory, and those that read the inventory count only components that are Functional or
 * Installing. Heat sink and upgrade effects are folded in by matching exact stat names and parsing
 * their modValue strings. Each raw sum is mapped between min and max constants read from
 * UnityGameInstance.BattleTechGame.MechStatisticsConstants. Results come back through ref
 * parameters rather than return values. The heat calculator alone reads the static Combat field,
 * so CreateCombatGameConstants must run before it.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace BattleTech
{
    public class MechStatisticsRules
    {
        /// <summary>
        /// Set only by CreateCombatGameConstants and shared by every caller.
        /// CalculateHeatEfficiencyStat reads Heat and MoveConstants from it, so it must be assigned
        /// before that method runs.
        /// </summary>
        public static CombatGameConstants Combat;
		
		public static void CreateCombatGameConstants()
		{
            Combat = CombatGameConstants.GetInstance(UnityGameInstance.BattleTechGame);

        }
		
        /// <summary>
        /// Adds this location's hardpoints on the mech's chassis to the four ref counters without
        /// resetting them, so callers must zero them first, or can sum across several locations.
        /// Each hardpoint is counted once, in the first category that matches in the order
        /// ballistic, energy, missile, support. A mount matching none of them is not counted.
        /// </summary>
        public static void GetHardpointCountForLocation(MechDef mechDef, ChassisLocations loc, ref int numBallistic, ref int numEnergy, ref int numMissile, ref int numSmall)
        {
            LocationDef hardpointTotals = mechDef.Chassis.GetLocationDef(loc);
            for (int i = 0; i < hardpointTotals.Hardpoints.Length; i++) {
                if (hardpointTotals.Hardpoints[i].WeaponMountValue.IsBallistic) {
                    numBallistic++;
                }
                else if (hardpointTotals.Hardpoints[i].WeaponMountValue.IsEnergy) {
                    numEnergy++;
                }
                else if (hardpointTotals.Hardpoints[i].WeaponMountValue.IsMissile) {
                    numMissile++;
                }
                else if (hardpointTotals.Hardpoints[i].WeaponMountValue.IsSupport) {
                    numSmall++;
                }
            }
        }

        /// <summary>
        /// Uses the same counting as the MechDef overload, but reads the location straight from a
        /// ChassisDef, so it works on a chassis with no loadout.
        /// </summary>
        public static void GetHardpointCountForLocation(ChassisDef chassisDef, ChassisLocations loc, ref int numBallistic, ref int numEnergy, ref int numMissile, ref int numSmall)
        {
            LocationDef hardpointTotals = chassisDef.GetLocationDef(loc);
            for (int i = 0; i < hardpointTotals.Hardpoints.Length; i++) {
                if (hardpointTotals.Hardpoints[i].WeaponMountValue.IsBallistic) {
                    numBallistic++;
                }
                else if (hardpointTotals.Hardpoints[i].WeaponMountValue.IsEnergy) {
                    numEnergy++;
                }
                else if (hardpointTotals.Hardpoints[i].WeaponMountValue.IsMissile) {
                    numMissile++;
                }
                else if (hardpointTotals.Hardpoints[i].WeaponMountValue.IsSupport) {
                    numSmall++;
                }
            }
        }

        /// <summary>
        /// maxValue is fixed at 100 regardless of the chassis. Tonnage is the chassis base tonnage
        /// plus armor weight plus each inventory item's Tonnage. Damage level is not checked here,
        /// so every listed component adds its weight.
        /// </summary>
        public static void CalculateTonnage(MechDef mechDef, ref float currentValue, ref float maxValue)
        {
            maxValue = 100;
            currentValue = mechDef.Chassis.InitialTonnage;
            
            float armorTotal = 0f;
			
            // Sums front armor of all eight locations plus rear armor of the three torsos. The
            // same eleven-field sum recurs in CalculateCBillValue and CalculateDurabilityStat, so
            // a change to armor locations must be made in all three.
            armorTotal += mechDef.Head.AssignedArmor;
			
            armorTotal += mechDef.CenterTorso.AssignedArmor;
            armorTotal += mechDef.CenterTorso.AssignedRearArmor;
			
            armorTotal += mechDef.LeftTorso.AssignedArmor;
            armorTotal += mechDef.LeftTorso.AssignedRearArmor;
			
            armorTotal += mechDef.RightTorso.AssignedArmor;
            armorTotal += mechDef.RightTorso.AssignedRearArmor;
			
            armorTotal += mechDef.LeftArm.AssignedArmor;
			
            armorTotal += mechDef.RightArm.AssignedArmor;
			
            armorTotal += mechDef.LeftLeg.AssignedArmor;
			
            armorTotal += mechDef.RightLeg.AssignedArmor;
			
            // ARMOR_PER_TENTH_TON * 10 is armor points per ton. For example, with 5 points per
            // tenth, 400 points weigh 400 / 50 = 8 tons.
            currentValue += (armorTotal / (UnityGameInstance.BattleTechGame.MechStatisticsConstants.ARMOR_PER_TENTH_TON * 10));
			
            for (int i = 0; i < mechDef.Inventory.Length; i++)
            {
                MechComponentRef mechComponentRef = mechDef.Inventory[i];
                currentValue += mechComponentRef.Def.Tonnage;
            }
        }
        /// <summary>
        /// maxValue is never written, so the caller's value passes through. Cost is chassis cost
        /// plus armor points times CBILLS_PER_ARMOR_POINT plus every inventory item's cost, with no
        /// damage-level filter, then rounded to the nearest 10,000.
        /// </summary>
        public static void CalculateCBillValue(MechDef mechDef, ref float currentValue, ref float maxValue)
        {
            currentValue = mechDef.Chassis.Description.Cost;
            float divisor = 10000f;
            float armorTotal = 0f;

            armorTotal += mechDef.Head.AssignedArmor;

            armorTotal += mechDef.CenterTorso.AssignedArmor;
            armorTotal += mechDef.CenterTorso.AssignedRearArmor;

            armorTotal += mechDef.LeftTorso.AssignedArmor;
            armorTotal += mechDef.LeftTorso.AssignedRearArmor;

            armorTotal += mechDef.RightTorso.AssignedArmor;
            armorTotal += mechDef.RightTorso.AssignedRearArmor;

            armorTotal += mechDef.LeftArm.AssignedArmor;

            armorTotal += mechDef.RightArm.AssignedArmor;

            armorTotal += mechDef.LeftLeg.AssignedArmor;

            armorTotal += mechDef.RightLeg.AssignedArmor;

            armorTotal *= UnityGameInstance.BattleTechGame.MechStatisticsConstants.CBILLS_PER_ARMOR_POINT;

            currentValue += armorTotal;

            for (int i = 0; i < mechDef.Inventory.Length; i++)
            {
                MechComponentRef mechComponentRef = mechDef.Inventory[i];
                currentValue += mechComponentRef.Def.Description.Cost;
            }

            // For example, 1,234,567 / 10,000 = 123.46, which rounds to 123 and gives 1,230,000.
            // Mathf.Round sends exact halves to the even neighbour.
            currentValue = (Mathf.Round(currentValue / divisor) * divisor);
        }
        /// <summary>
        /// Weighs dissipation against heat generated. Dissipation is the internal heat sink count
        /// times the default capacity, plus each installed heat sink. Heat generated is weapon heat
        /// plus jump heat. Heat sink and upgrade effects can raise max heat and scale weapon heat.
        /// </summary>
        public static void CalculateHeatEfficiencyStat(MechDef mechDef, ref float currentValue, ref float maxValue)
        {
            float heatDissipation = Combat.Heat.InternalHeatSinkCount * Combat.Heat.DefaultHeatSinkDissipationCapacity;
            float heatGeneration = 0f;
            float weaponHeatGeneration = 0f;
            float maxHeat = Combat.Heat.MaxHeat;
            float heatChange = 0f;
            int jumpJetCount = 0;
            for (int i = 0; i < mechDef.Inventory.Length; i++)
            {
                MechComponentRef mechComponentRef = mechDef.Inventory[i];
                if (mechComponentRef.DamageLevel == ComponentDamageLevel.Functional || mechComponentRef.DamageLevel == ComponentDamageLevel.Installing)
                {
                    // A ref loaded without its Def is refreshed before the Def casts below are
                    // read.
                    if (mechComponentRef.Def == null) mechComponentRef.RefreshComponentDef();

                    if (mechComponentRef.ComponentDefType == ComponentType.Weapon)
                    {
                        WeaponDef weapon = mechComponentRef.Def as WeaponDef;
                        weaponHeatGeneration += weapon.HeatGenerated;
                    }
                    else if (mechComponentRef.ComponentDefType == ComponentType.JumpJet)
                    {
                        if (mechComponentRef.DamageLevel < ComponentDamageLevel.NonFunctional) jumpJetCount++;
                    }
                    else if (mechComponentRef.ComponentDefType == ComponentType.HeatSink)
                    {
                        HeatSinkDef heatSinkDef = mechComponentRef.Def as HeatSinkDef;
                        heatDissipation += heatSinkDef.DissipationCapacity;
                        if (heatSinkDef.statusEffects != null)
                        {
                            for (int j = 0; j < heatSinkDef.statusEffects.Length; j++)
                            {
                                if (heatSinkDef.statusEffects[j].effectType == EffectType.StatisticEffect)
                                {
                                    // A MaxHeat effect raises maxHeat by its parsed modValue. Half
                                    // of that increase is later added to the rating.
                                    if (heatSinkDef.statusEffects[j].statisticData.statName == "MaxHeat")
                                    {
                                        // Parsed with the invariant format, so a decimal point is
                                        // read the same under any locale. A non-numeric modValue
                                        // throws FormatException.
                                        maxHeat += float.Parse(heatSinkDef.statusEffects[j].statisticData.modValue, NumberFormatInfo.InvariantInfo);
                                    }
                                    if (heatSinkDef.statusEffects[j].statisticData.statName == "HeatGenerated" && heatSinkDef.statusEffects[j].statisticData.targetCollection == StatisticEffectData.TargetCollection.Weapon)
                                    {
                                        // A weapon HeatGenerated multiplier m becomes a reduction
                                        // of 1 - m; for example, m = 0.9 adds -0.1. Several such
                                        // effects add up linearly rather than multiplying, so two
                                        // at 0.9 give -0.2.
                                        heatChange -= (1.0f - float.Parse(heatSinkDef.statusEffects[j].statisticData.modValue, NumberFormatInfo.InvariantInfo));
                                    }
                                }
                            }
                        }
                    }
                    else if (mechComponentRef.ComponentDefType == ComponentType.Upgrade)
                    {
                        // Upgrades go through the same two stat rules as heat sinks, but
                        // contribute no dissipation.
                        UpgradeDef upgradeDef = mechComponentRef.Def as UpgradeDef;
                        if (upgradeDef.statusEffects != null)
                        {
                            for (int j = 0; j < upgradeDef.statusEffects.Length; j++)
                            {
                                if (upgradeDef.statusEffects[j].effectType == EffectType.StatisticEffect)
                                {
                                    if (upgradeDef.statusEffects[j].statisticData.statName == "MaxHeat")
                                    {
                                        maxHeat += float.Parse(upgradeDef.statusEffects[j].statisticData.modValue, NumberFormatInfo.InvariantInfo);
                                    }
                                    if (upgradeDef.statusEffects[j].statisticData.statName == "HeatGenerated" && upgradeDef.statusEffects[j].statisticData.targetCollection == StatisticEffectData.TargetCollection.Weapon)
                                    {
                                        heatChange -= (1.0f - float.Parse(upgradeDef.statusEffects[j].statisticData.modValue, NumberFormatInfo.InvariantInfo));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Clamps the jump jet count to the last MoveTable index, so jets beyond that length
            // add no more jump heat.
            if (jumpJetCount >= Combat.MoveConstants.MoveTable.Length) jumpJetCount = Combat.MoveConstants.MoveTable.Length - 1;
            int jumpJets = 3;
            // Jump heat is the count times JumpHeatUnitSize, divided by 3. For example, 4 jets
            // with a unit size of 6 add 4 * 6 / 3 = 8.
            if (jumpJetCount > 0) heatGeneration += jumpJetCount * Combat.Heat.JumpHeatUnitSize / jumpJets;
            else heatGeneration = 0;
            // Applies the summed heatChange. For example, 30 weapon heat with heatChange -0.1
            // becomes 27.
            weaponHeatGeneration = weaponHeatGeneration + (weaponHeatGeneration * heatChange);
            heatDissipation *= Combat.Heat.GlobalHeatSinkMultiplier;
            float heatGenerated = (weaponHeatGeneration + heatGeneration) * Combat.Heat.GlobalHeatIncreaseMultiplier;
            // Expresses dissipation as a percentage of generated heat, capped at 100. For example,
            // 27 dissipation against 36 generated gives 75.
            float heatEfficiency = Mathf.Min((heatDissipation / heatGenerated) * 100f, 100f);
            // Maps efficiency between MinHeatEfficiency and MaxHeatEfficiency onto 0 to 10, then
            // adds half the extra max heat gained from effects; for example, +10 MaxHeat adds 5
            // points. The next line floors the result at 1, but nothing caps it at 10.
            currentValue = Mathf.Round((heatEfficiency - UnityGameInstance.BattleTechGame.MechStatisticsConstants.MinHeatEfficiency) / (UnityGameInstance.BattleTechGame.MechStatisticsConstants.MaxHeatEfficiency - UnityGameInstance.BattleTechGame.MechStatisticsConstants.MinHeatEfficiency) * 10f + (maxHeat - Combat.Heat.MaxHeat) / 2);
            currentValue = Mathf.Max(currentValue, 1);
            maxValue = 10;
        }

        /// <summary>
        /// Rates movement from the chassis maximum sprint distance plus working jump jets. Only
        /// Functional or Installing jets count.
        /// </summary>
        public static void CalculateMovementStat(MechDef mechDef, ref float currentValue, ref float maxValue)
        {
            float sprintMP = mechDef.Chassis.MovementCapDef.MaxSprintDistance;
            float jumpJets = 0f;
            for (int i = 0; i < mechDef.Inventory.Length; i++)
            {
                MechComponentRef mechComponentRef = mechDef.Inventory[i];

                if (mechComponentRef.DamageLevel == ComponentDamageLevel.Functional || mechComponentRef.DamageLevel == ComponentDamageLevel.Installing)
                {
                    if (mechComponentRef.ComponentDefType == ComponentType.JumpJet) { jumpJets++; }
                }
            }
            // Sprint is scaled between MinSprintFactor and MaxSprintFactor onto 0 to 10, and jets
            // add count / MinStockJumpFactor, then the sum is floored. For example, with factors
            // 100 and 200, sprint 160 and two jets against a jump factor of 4: 0.6 * 10 + 0.5 =
            // 6.5, floored to 6.
            currentValue = Mathf.Floor((sprintMP - UnityGameInstance.BattleTechGame.MechStatisticsConstants.MinSprintFactor) / (UnityGameInstance.BattleTechGame.MechStatisticsConstants.MaxSprintFactor - UnityGameInstance.BattleTechGame.MechStatisticsConstants.MinSprintFactor) * 10f + jumpJets / UnityGameInstance.BattleTechGame.MechStatisticsConstants.MinStockJumpFactor);
            currentValue = Mathf.Max(currentValue, 1);
            maxValue = 10;
        }

        /// <summary>
        /// Uses the same formula as CalculateMovementStat with the jump term fixed at zero, so a
        /// bare chassis is rated by sprint distance alone.
        /// </summary>
        public static void CalculateChassisMovementStat(ChassisDef chassisDef, ref float currentValue, ref float maxValue)
        {
            float sprintMP = chassisDef.MovementCapDef.MaxSprintDistance;
            float jumpJets = 0f;
            currentValue = Mathf.Floor((sprintMP - UnityGameInstance.BattleTechGame.MechStatisticsConstants.MinSprintFactor) / (UnityGameInstance.BattleTechGame.MechStatisticsConstants.MaxSprintFactor - UnityGameInstance.BattleTechGame.MechStatisticsConstants.MinSprintFactor) * 10f + jumpJets / UnityGameInstance.BattleTechGame.MechStatisticsConstants.MinStockJumpFactor);
            currentValue = Mathf.Max(currentValue, 1);
            maxValue = 10;
        }

        /// <summary>
        /// Averages the second RangeSplit entry over working weapons, rounds the mean to a multiple
        /// of 5, and scales it between MinStockAvgRange and MaxStockAvgRange onto 0 to 10. With no
        /// working weapons both guarded steps are skipped and the rating stays 0. Unlike the other
        /// ratings, there is no floor of 1.
        /// </summary>
        public static void CalculateRangeStat(MechDef mechDef, ref float currentValue, ref float maxValue)
        {
            currentValue = 0;
            float tempRangeSum = 0f;
            float weaponsCount = 0;
            float tempRange;
            for (int i = 0; i < mechDef.Inventory.Length; i++)
            {
                MechComponentRef mechComponentRef = mechDef.Inventory[i];

                if (mechComponentRef.DamageLevel == ComponentDamageLevel.Functional || mechComponentRef.DamageLevel == ComponentDamageLevel.Installing)
                {
                    if (mechComponentRef.ComponentDefType == ComponentType.Weapon)
                    {
                        WeaponDef weapon = mechComponentRef.Def as WeaponDef;
                        tempRangeSum += weapon.RangeSplit[1];
                        weaponsCount++;
                    }
                }
            }
            // This quotient is only used when weaponsCount > 0 below.
            tempRange = tempRangeSum / weaponsCount;
            float avgRange = 0.0f;
            if (weaponsCount > 0)
                avgRange = Mathf.Round(tempRange / 5) * 5;
            if (weaponsCount > 0)
                currentValue = Mathf.Round((avgRange - UnityGameInstance.BattleTechGame.MechStatisticsConstants.MinStockAvgRange) / (UnityGameInstance.BattleTechGame.MechStatisticsConstants.MaxStockAvgRange - UnityGameInstance.BattleTechGame.MechStatisticsConstants.MinStockAvgRange) * 10f);

            maxValue = 10;
        }

        /// <summary>
        /// Averages two fill ratios, total armor over MaxArmorFactor and total structure over
        /// MaxStructureFactor, and scales them to 0 to 10. It then adds one point per 20 stability
        /// gained from upgrades. The result is rounded but not floored at 1.
        /// </summary>
        public static void CalculateDurabilityStat(MechDef mechDef, ref float currentValue, ref float maxValue)
        {
            float armorTotal = 0f;
            armorTotal += mechDef.Head.AssignedArmor;
            armorTotal += mechDef.CenterTorso.AssignedArmor;
            armorTotal += mechDef.CenterTorso.AssignedRearArmor;
            armorTotal += mechDef.LeftTorso.AssignedArmor;
            armorTotal += mechDef.LeftTorso.AssignedRearArmor;
            armorTotal += mechDef.RightTorso.AssignedArmor;
            armorTotal += mechDef.RightTorso.AssignedRearArmor;
            armorTotal += mechDef.LeftArm.AssignedArmor;
            armorTotal += mechDef.RightArm.AssignedArmor;
            armorTotal += mechDef.LeftLeg.AssignedArmor;
            armorTotal += mechDef.RightLeg.AssignedArmor;
            float internalStructureTotal = 0f;
            // Structure has no rear values, so eight locations are summed, and they are read from
            // the chassis rather than the MechDef.
            internalStructureTotal += mechDef.Chassis.Head.InternalStructure;
            internalStructureTotal += mechDef.Chassis.CenterTorso.InternalStructure;
            internalStructureTotal += mechDef.Chassis.LeftTorso.InternalStructure;
            internalStructureTotal += mechDef.Chassis.RightTorso.InternalStructure;
            internalStructureTotal += mechDef.Chassis.LeftArm.InternalStructure;
            internalStructureTotal += mechDef.Chassis.RightArm.InternalStructure;
            internalStructureTotal += mechDef.Chassis.LeftLeg.InternalStructure;
            internalStructureTotal += mechDef.Chassis.RightLeg.InternalStructure;
            float stability = mechDef.Chassis.Stability;
            float stabilityBase = mechDef.Chassis.Stability;
            for (int i = 0; i < mechDef.Inventory.Length; i++)
            {
                MechComponentRef mechComponentRef = mechDef.Inventory[i];
                if (mechComponentRef.DamageLevel == ComponentDamageLevel.Functional || mechComponentRef.DamageLevel == ComponentDamageLevel.Installing)
                {
                    if (mechComponentRef.ComponentDefType == ComponentType.Upgrade)
                    {
                        UpgradeDef upgradeDef = mechComponentRef.Def as UpgradeDef;
                        if (upgradeDef.statusEffects != null)
                        {
                            for (int j = 0; j < upgradeDef.statusEffects.Length; j++)
                            {
                                if (upgradeDef.statusEffects[j].effectType == EffectType.StatisticEffect)
                                {
                                    if (upgradeDef.statusEffects[j].statisticData.statName == "ReceivedInstabilityMultiplier")
                                    {
                                        // A ReceivedInstabilityMultiplier m adds base * (1 - m).
                                        // For example, m = 0.8 on a base of 100 adds 20, which the
                                        // formula below turns into 20 / 20 = 1 point.
                                        stability += (stabilityBase - (stabilityBase * float.Parse(upgradeDef.statusEffects[j].statisticData.modValue, NumberFormatInfo.InvariantInfo)));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // For example, armor and structure each at half their factor give (0.5 + 0.5) / 2 * 10
            // = 5, plus any stability bonus.
            currentValue = Mathf.Round((armorTotal / UnityGameInstance.BattleTechGame.MechStatisticsConstants.MaxArmorFactor + internalStructureTotal / UnityGameInstance.BattleTechGame.MechStatisticsConstants.MaxStructureFactor) / 2f * 10f + ((stability - stabilityBase) / 20));
            maxValue = 10;
        }

        /// <summary>
        /// Sums damage and instability per volley over working weapons. Damage scaled between
        /// MinStockFirepower and MaxStockFirepower is worth up to 10, while instability scaled
        /// between its min and max is added without the * 10, so it is worth about 1. The sum is
        /// rounded up and floored at 0.
        /// </summary>
        public static void CalculateFirepowerStat(MechDef mechDef, ref float currentValue, ref float maxValue)
        {
            float totalDamage = 0f;
            float totalInstability = 0f;
            for (int i = 0; i < mechDef.Inventory.Length; i++)
            {
                MechComponentRef mechComponentRef = mechDef.Inventory[i];
                if (mechComponentRef.DamageLevel == ComponentDamageLevel.Functional || mechComponentRef.DamageLevel == ComponentDamageLevel.Installing)
                {
                    if (mechComponentRef.ComponentDefType == ComponentType.Weapon)
                    {
                        if (mechComponentRef.Def == null) mechComponentRef.RefreshComponentDef();

                        WeaponDef weapon = mechComponentRef.Def as WeaponDef;
                        // Each value is multiplied by ShotsWhenFired; for example, a weapon doing
                        // 5 damage with 6 shots counts as 30.
                        totalDamage += weapon.Damage * weapon.ShotsWhenFired;
                        totalInstability += weapon.Instability * weapon.ShotsWhenFired;
                    }
                }
            }
            currentValue = Mathf.Ceil((totalDamage - UnityGameInstance.BattleTechGame.MechStatisticsConstants.MinStockFirepower) / (UnityGameInstance.BattleTechGame.MechStatisticsConstants.MaxStockFirepower - UnityGameInstance.BattleTechGame.MechStatisticsConstants.MinStockFirepower) * 10f + (totalInstability - UnityGameInstance.BattleTechGame.MechStatisticsConstants.MinStockStabilityDamage) / (UnityGameInstance.BattleTechGame.MechStatisticsConstants.MaxStockStabilityDamage - UnityGameInstance.BattleTechGame.MechStatisticsConstants.MinStockStabilityDamage));
            currentValue = Mathf.Max(currentValue, 0);
            maxValue = 10;
        }

        /// <summary>
        /// Starts from chassis melee damage and instability, then adds flat DamagePerShot and
        /// Instability bonuses from upgrade effects that target the Melee weapon subtype. Damage
        /// over MaxStockMeleeDamage and instability over 100 are averaged and scaled to 10,
        /// rounded, and floored at 1.
        /// </summary>
        public static void CalculateMeleeStat(MechDef mechDef, ref float currentValue, ref float maxValue)
        {
            float totalMeleeDamage = mechDef.Chassis.MeleeDamage;
            float totalMeleeInstability = mechDef.Chassis.MeleeInstability;
            for (int i = 0; i < mechDef.Inventory.Length; i++)
            {
                MechComponentRef mechComponentRef = mechDef.Inventory[i];
                if (mechComponentRef.DamageLevel == ComponentDamageLevel.Functional || mechComponentRef.DamageLevel == ComponentDamageLevel.Installing)
                {
                    if (mechComponentRef.ComponentDefType == ComponentType.Upgrade)
                    {
                        if (mechComponentRef.Def == null) mechComponentRef.RefreshComponentDef();

                        UpgradeDef upgradeDef = mechComponentRef.Def as UpgradeDef;
                        if (upgradeDef.statusEffects != null)
                        {
                            for (int j = 0; j < upgradeDef.statusEffects.Length; j++)
                            {
                                if (upgradeDef.statusEffects[j].effectType == EffectType.StatisticEffect
                                && upgradeDef.statusEffects[j].statisticData.targetWeaponSubType == WeaponSubType.Melee)
                                {
                                    if (upgradeDef.statusEffects[j].statisticData.statName == "DamagePerShot")
                                    {
                                        // Parsed with CultureInfo.InvariantCulture, which reads
                                        // numbers the same way as the invariant format used in the
                                        // heat method.
                                        totalMeleeDamage += float.Parse(upgradeDef.statusEffects[j].statisticData.modValue, CultureInfo.InvariantCulture);
                                    }
                                    if (upgradeDef.statusEffects[j].statisticData.statName == "Instability")
                                    {
                                        totalMeleeInstability += float.Parse(upgradeDef.statusEffects[j].statisticData.modValue, CultureInfo.InvariantCulture);

                                    }
                                }
                            }
                        }
                    }
                }
            }
            // For example, damage equal to MaxStockMeleeDamage with instability 50 gives (1 + 0.5)
            // / 2 * 10 = 7.5, which rounds to 8.
            currentValue = Mathf.Round(((float)totalMeleeDamage / UnityGameInstance.BattleTechGame.MechStatisticsConstants.MaxStockMeleeDamage + (float)totalMeleeInstability / 100f) / 2f * 10f);
            currentValue = Mathf.Max(currentValue, 1);
            maxValue = 10;
        }

        /// <summary>
        /// This is the chassis-only form of CalculateMeleeStat: the same formula with no upgrade
        /// bonuses.
        /// </summary>
        public static void CalculateChassisMeleeStat(ChassisDef chassisDef, ref float currentValue, ref float maxValue)
        {
            float totalMeleeDamage = chassisDef.MeleeDamage;
            float totalMeleeInstability = chassisDef.MeleeInstability;
            currentValue = Mathf.Round(((float)totalMeleeDamage / UnityGameInstance.BattleTechGame.MechStatisticsConstants.MaxStockMeleeDamage + (float)totalMeleeInstability / 100f) / 2f * 10f);
            currentValue = Mathf.Max(currentValue, 1);
            maxValue = 10;
        }
        /// <summary>
        /// Returns the negated modValue of a BaseInitiative effect, or 0 for any other effect or a
        /// null effect or statisticData. With checkForLanceWideEffect set, only effects targeting
        /// lance mates or allies count. In that case effectStackCounter, keyed by Description.Id
        /// and kept by the caller across calls, limits how often one effect id contributes.
        /// </summary>
        public static int GetInitiativeModifierFromEffectData(EffectData effect, bool checkForLanceWideEffect, System.Collections.Generic.Dictionary<string, int> effectStackCounter = null)
        {
            if (effect != null && effect.statisticData != null && effect.statisticData.statName == "BaseInitiative" )
            {
                if (checkForLanceWideEffect)
                {
                    if (effect.targetingData.effectTargetType == EffectTargetType.AllLanceMates ||
                        effect.targetingData.effectTargetType == EffectTargetType.LanceMatesWithinRange ||
                        effect.targetingData.effectTargetType == EffectTargetType.AllAllies ||
                        effect.targetingData.effectTargetType == EffectTargetType.AlliesWithinRange)
                    {
                        // -1 moves the actor higher on the init list.
                        
                        int stackLimit = effect.durationData.stackLimit;
                        // A stackLimit of 0 or less, or a null counter dictionary, means no limit
                        // is applied and nothing is recorded.
                        if (stackLimit > 0 && effectStackCounter != null)
                        {
                            int stackCounter = 0;
                            //check how many initiative effects of the same description id were made before
                            effectStackCounter.TryGetValue(effect.Description.Id, out stackCounter);
                            // For example, with stackLimit 2 the first two calls for one id return
                            // the modifier and record 1, then 2. The third call returns 0.
                            if (stackCounter >= stackLimit)
                            {
                                return 0;
                            }
                            stackCounter++;
                            effectStackCounter[effect.Description.Id] = stackCounter;
                        }

                        // int.Parse throws for a non-integer modValue such as "1.5".
                        return int.Parse(effect.statisticData.modValue) * -1;
                    }
                    return 0;
                }
                else
                {
                    // Without the lance-wide check, any BaseInitiative effect counts regardless of
                    // target type, and no stack limit applies.
                    return int.Parse(effect.statisticData.modValue) * -1;
                }
            }
            
           
            return 0;
        }
    }
}
