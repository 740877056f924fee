/*
 * Static helpers that the AI's decision code calls to judge targets, heat, expected damage,
 * visibility and lance cohesion during combat. Most methods read live combat state and return a
 * number or a flag. They reach that state through the actor's Combat object, its team and its
 * behavior tree's behavior variables. EvaluateSensorLockQuality briefly swaps a target's stat
 * collection to score a hypothetical lock, and IsEveryEnemyGhosted sets a team flag. Damage
 * estimates are layered: CalcMaxExpectedDamageToHostile picks a high- or low-fidelity search over
 * candidate attack positions, and both searches score each position with one per-weapon sum. The
 * LogAI overloads send a message to a debug logger, the AI team log and the unit's behavior trace.
 */
using System.Collections.Generic;
using UnityEngine;
using BattleTech;

public class AIUtil
{
    /// <summary>
    /// Compared against the integer value of a VisibilityLevel: a level at or above this counts as
    /// sensed (detected) in UnitHasDetectionToTargetFromCurrentPosition and IsEveryEnemyGhosted.
    /// </summary>
    private const int BlipVisibilityThreshold = 4;
    /// <summary>
    /// Integer VisibilityLevel floor used by IsEveryEnemyGhosted, together with IsGhosted and a
    /// level below LOSFull, to decide that an enemy is seen only as a ghost.
    /// </summary>
    private const int GhostVisibilityThreshold = 6;

    /// <summary>
    /// Builds the list in two passes: first units exposed by GetMagicallyVisibleUnitGUIDs, then
    /// visible enemies. Dead units are dropped in both passes. GUIDs that don't resolve, or resolve
    /// to something other than an ICombatant, are skipped. The Contains check keeps an enemy from
    /// appearing twice when it was already added by the first pass.
    /// </summary>
    public static List<ICombatant> GetVisibleUnitsForUnit(AbstractActor unit)
    {
        List<ICombatant> visibleUnits = new List<ICombatant>();
        List<string> magicallyVisibleGuids = unit.GetMagicallyVisibleUnitGUIDs();
        for (int i = 0; i < magicallyVisibleGuids.Count; i++)
        {
            ITaggedItem item = unit.Combat.ItemRegistry.GetItemByGUID(magicallyVisibleGuids[i]);
            if (item != null)
            {
                ICombatant combatant = item as ICombatant;
                if (combatant != null && !combatant.IsDead)
                {
                    visibleUnits.Add(combatant);
                }
            }
        }
        List<AbstractActor> visibleEnemies = unit.GetVisibleEnemyUnits();
        for (int i = 0; i < visibleEnemies.Count; i++)
        {
            ICombatant enemy = visibleEnemies[i];
            if (!visibleUnits.Contains(enemy) && !enemy.IsDead)
            {
                visibleUnits.Add(enemy);
            }
        }
        return visibleUnits;
    }

    /// <summary>
    /// Answers whether hostileUnit could reach a point behind the target (at targetPosition facing
    /// targetRotation) from which its longest-range usable weapon reaches. Turrets are never
    /// treated as flankable. The flank distance is the max range times sqrt(2)/2. Example: max
    /// range 600 gives a flank distance of about 424.3; with a walk of 200 the reach is about
    /// 624.3, and the behind point sits about 424.3 back along the target's facing.
    /// </summary>
    public static bool CanUnitGetBehindUnit(AbstractActor targetUnit, Vector3 targetPosition, Quaternion targetRotation, AbstractActor hostileUnit)
    {
        if (targetUnit is Turret)
        {
            return false;
        }
        Vector3 facing = targetRotation * Vector3.forward;
        float walkDistance = hostileUnit.MaxWalkDistance;
        // Starts at 0, so a unit with no firable weapon gets a flank distance of 0 and the behind
        // point is the target position itself.
        float maxWeaponRange = 0f;
        for (int i = 0; i < hostileUnit.Weapons.Count; i++)
        {
            Weapon weapon = hostileUnit.Weapons[i];
            if (weapon.CanFire)
            {
                maxWeaponRange = Mathf.Max(maxWeaponRange, weapon.MaxRange);
            }
        }
        float flankDistance = maxWeaponRange * Mathf.Sqrt(2f) / 2f;
        float reach = walkDistance + flankDistance;
        Vector3 behindPoint = targetPosition - facing * flankDistance;
        // The hostile's straight-line distance to the behind point is allowed to be up to walk
        // plus flank distance, not just its walk distance.
        if ((hostileUnit.CurrentPosition - behindPoint).magnitude <= reach)
        {
            return true;
        }
        // Also true when the hostile could simply walk to the target's position, whatever the
        // facing.
        if ((targetPosition - hostileUnit.CurrentPosition).magnitude < hostileUnit.MaxWalkDistance)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Convenience overload that checks against the target's current position and rotation.
    /// </summary>
    public static bool CanUnitGetBehindUnit(AbstractActor targetUnit, AbstractActor hostileUnit)
    {
        return CanUnitGetBehindUnit(targetUnit, targetUnit.CurrentPosition, targetUnit.CurrentRotation, hostileUnit);
    }

    /// <summary>
    /// Same two-pass build as GetVisibleUnitsForUnit, but the second pass takes
    /// GetDetectedEnemyUnits, so sensed-only enemies are included as well.
    /// </summary>
    public static List<ICombatant> GetDetectedUnitsForUnit(AbstractActor unit)
    {
        List<ICombatant> detectedUnits = new List<ICombatant>();
        List<string> magicallyVisibleGuids = unit.GetMagicallyVisibleUnitGUIDs();
        for (int i = 0; i < magicallyVisibleGuids.Count; i++)
        {
            ITaggedItem item = unit.Combat.ItemRegistry.GetItemByGUID(magicallyVisibleGuids[i]);
            if (item != null)
            {
                ICombatant combatant = item as ICombatant;
                if (combatant != null && !combatant.IsDead)
                {
                    detectedUnits.Add(combatant);
                }
            }
        }
        List<AbstractActor> detectedEnemies = unit.GetDetectedEnemyUnits();
        for (int i = 0; i < detectedEnemies.Count; i++)
        {
            ICombatant enemy = detectedEnemies[i];
            if (!detectedUnits.Contains(enemy) && !enemy.IsDead)
            {
                detectedUnits.Add(enemy);
            }
        }
        return detectedUnits;
    }

    /// <summary>
    /// Maps the Float_AcceptableHeatLevel behavior variable onto a heat value in three bands. Below
    /// 2 it scales from 0 up to the overheat level: a setting of 1.0 with OverheatLevel 100 gives
    /// 50. From 2 up to 3 it interpolates between the overheat level and MaxHeat: 2.5 with overheat
    /// 100 and max 150 gives 0.5*50+100 = 125. A setting of 3 or more returns MaxHeat.
    /// </summary>
    public static float GetAcceptableHeatLevelForMech(Mech mech)
    {
        float heatSetting = mech.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_AcceptableHeatLevel).FloatVal;
        // When overheating would cost a location, the setting is capped at 1.9, keeping the result
        // in the lowest band at no more than 0.95 of OverheatLevel.
        if (mech.OverheatWillCauseLocationLoss())
        {
            heatSetting = Mathf.Min(1.9f, heatSetting);
        }
        if (heatSetting < 2f)
        {
            return heatSetting * 0.5f * mech.OverheatLevel;
        }
        if (heatSetting < 3f)
        {
            float fraction = heatSetting - 2f;
            int overheatLevel = mech.OverheatLevel;
            int maxHeat = mech.MaxHeat;
            return fraction * (maxHeat - overheatLevel) + overheatLevel;
        }
        return mech.MaxHeat;
    }

    /// <summary>
    /// Uses the same three-band mapping as GetAcceptableHeatLevelForMech, but reads
    /// Float_VentCoolantHeatThreshold as the setting.
    /// </summary>
    public static float GetAcceptableHeatLevelForMechWithVentCoolant(Mech mech)
    {
        float heatSetting = mech.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_VentCoolantHeatThreshold).FloatVal;
        if (mech.OverheatWillCauseLocationLoss())
        {
            heatSetting = Mathf.Min(1.9f, heatSetting);
        }
        if (heatSetting < 2f)
        {
            return heatSetting * 0.5f * mech.OverheatLevel;
        }
        if (heatSetting < 3f)
        {
            float fraction = heatSetting - 2f;
            int overheatLevel = mech.OverheatLevel;
            int maxHeat = mech.MaxHeat;
            return fraction * (maxHeat - overheatLevel) + overheatLevel;
        }
        return mech.MaxHeat;
    }

    /// <summary>
    /// Each weapon's HeatGenerated is truncated to an int before it is added, so fractional heat is
    /// dropped weapon by weapon. An empty list gives 0.
    /// </summary>
    public static int HeatForAttack(List<Weapon> weaponList)
    {
        int heat = 0;
        for (int i = 0; i < weaponList.Count; i++)
        {
            heat += (int)weaponList[i].HeatGenerated;
        }
        return heat;
    }

    /// <summary>
    /// Estimates damage as a sum over weaponList. For each weapon, shots × hit chance × (damage per
    /// shot + weighted heat damage + instability value + melee bonuses) is taken, then scaled by a
    /// per-attack-type behavior-variable multiplier. The whole sum is finally scaled by one
    /// blow-quality multiplier. Behavior variables come from unitForBVContext, which may differ
    /// from the attacker. Example: 2 shots, hit chance 0.6, 10 damage, no extras and multiplier 1.0
    /// give 12 before blow quality.
    /// </summary>
    public static float ExpectedDamageForAttack(AbstractActor unit, AttackType attackType, List<Weapon> weaponList, ICombatant target, Vector3 attackPosition, Vector3 targetPosition, bool useRevengeBonus, AbstractActor unitForBVContext)
    {
        Mech attackingMech = unit as Mech;
        AbstractActor targetActor = target as AbstractActor;
        // Melee and DFA return 0 unless both sides are actors, the attacker is a Mech, and pathing
        // finds at least one destination from which to strike the target.
        if (attackType == AttackType.Melee)
        {
            if (targetActor == null || attackingMech == null || attackingMech.Pathing.GetMeleeDestsForTarget(targetActor).Count == 0)
            {
                return 0f;
            }
        }
        if (attackType == AttackType.DeathFromAbove)
        {
            if (targetActor == null || attackingMech == null || attackingMech.JumpPathing.GetDFADestsForTarget(targetActor).Count == 0)
            {
                return 0f;
            }
        }
        bool targetIsUnsteady = targetActor != null && targetActor.IsUnsteady;
        bool targetIsBraced = targetActor != null && targetActor.BracedLastRound;
        bool targetIsEvasive = targetActor != null && targetActor.IsEvasive;

        MeleeAttackType meleeAttackType;
        switch (attackType)
        {
            case AttackType.DeathFromAbove:
                meleeAttackType = MeleeAttackType.DFA;
                break;
            case AttackType.Melee:
                meleeAttackType = MeleeAttackType.MeleeWeapon;
                break;
            default:
                meleeAttackType = MeleeAttackType.NotSet;
                break;
        }

        // Blow quality is taken from the first weapon only and then applied to the total. With an
        // empty list it stays Solid and the total is 0.
        AttackImpactQuality blowQuality = AttackImpactQuality.Solid;
        if (weaponList.Count > 0)
        {
            blowQuality = unit.Combat.ToHit.GetBlowQuality(unit, attackPosition, weaponList[0], target, meleeAttackType, unit.IsUsingBreachingShotAbility(weaponList.Count));
        }
        float blowQualityMultiplier = unit.Combat.ToHit.GetBlowQualityMultiplier(blowQuality);
        float totalDamage = 0f;

        for (int i = 0; i < weaponList.Count; i++)
        {
            Weapon weapon = weaponList[i];
            int shots = weapon.ShotsWhenFired;
            // The hit chance passes the target's evasive state, so evasion lowers the estimate for
            // every attack type.
            float hitChance = weapon.GetToHitFromPosition(target, 1, attackPosition, targetPosition, true, targetIsEvasive, false);
            float damageMultiplier = 1f;
            switch (attackType)
            {
                case AttackType.Shooting:
                    damageMultiplier = unitForBVContext.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_ShootingDamageMultiplier).FloatVal;
                    break;
                // Only the mech's own melee weapon gets the melee multiplier (plus the unsteady
                // bonus). Other weapons fired during a melee use the shooting multiplier.
                case AttackType.Melee:
                {
                    Mech targetMech = target as Mech;
                    Mech meleeMech = unit as Mech;
                    if (meleeMech != null && weapon == meleeMech.MeleeWeapon)
                    {
                        damageMultiplier = unitForBVContext.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_MeleeDamageMultiplier).FloatVal;
                        if (targetIsUnsteady)
                        {
                            damageMultiplier += unitForBVContext.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_MeleeVsUnsteadyTargetDamageMultiplier).FloatVal;
                        }
                    }
                    else
                    {
                        damageMultiplier = unitForBVContext.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_ShootingDamageMultiplier).FloatVal;
                    }
                    // The revenge bonus is added only when the caller asks for it and the
                    // attacking mech has the target mech marked as its melee revenge target.
                    if (useRevengeBonus && targetMech != null && meleeMech != null && meleeMech.IsMeleeRevengeTarget(targetMech))
                    {
                        damageMultiplier += unitForBVContext.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_MeleeRevengeBonus).FloatVal;
                    }
                    break;
                }
                case AttackType.DeathFromAbove:
                {
                    Mech jumpingMech = unit as Mech;
                    if (jumpingMech != null && weapon == jumpingMech.DFAWeapon)
                    {
                        damageMultiplier = unitForBVContext.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_DFADamageMultiplier).FloatVal;
                    }
                    else
                    {
                        damageMultiplier = unitForBVContext.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_ShootingDamageMultiplier).FloatVal;
                    }
                    break;
                }
                default:
                    // An unexpected attack type leaves the multiplier at 1 after logging.
                    Debug.LogError("unknown attack type: " + attackType);
                    break;
            }
            // A lone shooting weapon from a unit with the breaching-shot ability is counted as a
            // sure hit.
            if (attackType == AttackType.Shooting && weaponList.Count == 1 && unit.HasBreachingShotAbility)
            {
                hitChance = 1f;
            }
            float damagePerShot = weapon.DamagePerShotFromPosition(meleeAttackType, attackPosition, target);
            float heatDamage = unitForBVContext.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_HeatToDamageRatio).FloatVal * weapon.HeatDamagePerShot;
            float instabilityDamage = 0f;
            // Instability is turned into virtual damage only when the target is already unsteady.
            if (targetIsUnsteady)
            {
                instabilityDamage = weapon.Instability() * unitForBVContext.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_UnsteadinessToVirtualDamageConversionRatio).FloatVal;
            }
            float meleeBonusDamage = 0f;
            // Braced and evasive targets each add a fraction of the per-shot damage in melee. The
            // two bonuses stack when both apply.
            meleeBonusDamage += attackType == AttackType.Melee && targetIsBraced ? damagePerShot * unitForBVContext.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_MeleeBonusMultiplierWhenAttackingBracedTargets).FloatVal : 0f;
            meleeBonusDamage += attackType == AttackType.Melee && targetIsEvasive ? damagePerShot * unitForBVContext.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_MeleeBonusMultiplierWhenAttackingEvasiveTargets).FloatVal : 0f;
            float weaponDamage = shots * hitChance * (damagePerShot + heatDamage + instabilityDamage + meleeBonusDamage);
            totalDamage += weaponDamage * damageMultiplier;
        }
        return totalDamage * blowQualityMultiplier;
    }

    /// <summary>
    /// Scores a melee attack using the attacker's own behavior variables.
    /// </summary>
    public static float ExpectedDamageForMeleeAttack(Mech attacker, ICombatant target, Vector3 attackPosition, Vector3 targetPosition, bool useRevengeBonus)
    {
        return ExpectedDamageForMeleeAttackUsingUnitsBVs(attacker, target, attackPosition, targetPosition, useRevengeBonus, attacker);
    }

    /// <summary>
    /// Builds the melee loadout as the mech's MeleeWeapon plus every firable weapon whose category
    /// can be used in melee, then scores it as AttackType.Melee. unitForBVContext chooses whose
    /// behavior variables weight the result.
    /// </summary>
    public static float ExpectedDamageForMeleeAttackUsingUnitsBVs(Mech attacker, ICombatant target, Vector3 attackPosition, Vector3 targetPosition, bool useRevengeBonus, AbstractActor unitForBVContext)
    {
        List<Weapon> meleeWeapons = new List<Weapon>();
        meleeWeapons.Add(attacker.MeleeWeapon);
        if (attacker == null)
        {
            return 0f;
        }
        for (int i = 0; i < attacker.Weapons.Count; i++)
        {
            Weapon weapon = attacker.Weapons[i];
            if (weapon.CanFire && weapon.WeaponCategoryValue.CanUseInMelee)
            {
                meleeWeapons.Add(weapon);
            }
        }
        return ExpectedDamageForAttack(attacker, AttackType.Melee, meleeWeapons, target, attackPosition, targetPosition, useRevengeBonus, unitForBVContext);
    }

    /// <summary>
    /// Returns the smallest per-weapon hit chance from attackPosition. An empty list returns
    /// float.MaxValue, so callers should check for that before treating it as a probability.
    /// </summary>
    public static float LowestHitChance(List<Weapon> weaponList, ICombatant target, Vector3 attackPosition, Vector3 targetPosition, bool targetIsEvasive)
    {
        float lowest = float.MaxValue;
        for (int i = 0; i < weaponList.Count; i++)
        {
            float hitChance = weaponList[i].GetToHitFromPosition(target, 1, attackPosition, targetPosition, true, targetIsEvasive, false);
            lowest = Mathf.Min(lowest, hitChance);
        }
        return lowest;
    }

    /// <summary>
    /// Writes only when debug logging is enabled for the named logger, so calls cost little when it
    /// is off.
    /// </summary>
    public static void LogAI(string info, string loggerName = "AI.DecisionMaking")
    {
        ZENVORIA.Logging.ILog logger = ZENVORIA.Logging.Logger.GetLogger(loggerName);
        if (logger.IsDebugEnabled)
        {
            logger.LogDebug(info);
        }
    }

    /// <summary>
    /// Logs to the debug logger and to the AI team's own log.
    /// </summary>
    public static void LogAI(string info, AITeam team, string loggerName = "AI.DecisionMaking")
    {
        LogAI(info, loggerName);
        team.Log(info);
    }

    /// <summary>
    /// For units on an AI team the logged text is prefixed with the unit's display name. Every
    /// unit's behavior trace gets the unprefixed text, whatever its team.
    /// </summary>
    public static void LogAI(string info, AbstractActor unit, string loggerName = "AI.DecisionMaking")
    {
        AITeam aiTeam = unit.team as AITeam;
        if (aiTeam != null)
        {
            LogAI(string.Format("<{0}> - {1}", unit.DisplayName, info), aiTeam, loggerName);
        }
        else
        {
            LogAI(info, loggerName);
        }
        unit.BehaviorTree.behaviorTraceStringBuilder.AppendLine(info);
    }

    /// <summary>
    /// Publishes an AI-debug floatie whose source and target are both the combatant's own GUID.
    /// </summary>
    public static void ShowAIDebugUnitFloatie(ICombatant combatant, string msg)
    {
        combatant.Combat.MessageCenter.PublishMessage(new FloatieMessage(combatant.GUID, combatant.GUID, msg, FloatieMessage.MessageNature.AIDebug));
    }

    /// <summary>
    /// Measures full 3D distance from position to each unit in the behavior tree's enemy list.
    /// Returns -1 when that list is empty, so a negative result means no enemies.
    /// </summary>
    public static float DistanceToClosestEnemy(AbstractActor unit, Vector3 position)
    {
        float closest = -1f;
        for (int i = 0; i < unit.BehaviorTree.enemyUnits.Count; i++)
        {
            float distance = (unit.BehaviorTree.enemyUnits[i].CurrentPosition - position).magnitude;
            if (closest < 0f || distance < closest)
            {
                closest = distance;
            }
        }
        return closest;
    }

    /// <summary>
    /// True only for LOSFull from the attacker's current position. Sensor-only contacts do not
    /// count.
    /// </summary>
    public static bool UnitHasVisibilityToTargetFromCurrentPosition(AbstractActor attacker, ICombatant target)
    {
        return attacker.VisibilityToTargetUnit(target) == VisibilityLevel.LOSFull;
    }

    /// <summary>
    /// Casts the visibility level to int and compares it with BlipVisibilityThreshold, so any level
    /// at or past that point counts as detected.
    /// </summary>
    public static bool UnitHasDetectionToTargetFromCurrentPosition(AbstractActor attacker, ICombatant target)
    {
        return (int)attacker.VisibilityToTargetUnit(target) >= BlipVisibilityThreshold;
    }

    /// <summary>
    /// Returns true at once if any ally's cached visibility to the target is LOSFull, no matter
    /// where the attacker would stand. Otherwise it asks LOS for the attacker placed at position,
    /// and there LOSFull or BlipGhost is accepted.
    /// </summary>
    public static bool UnitHasVisibilityToTargetFromPosition(AbstractActor attacker, ICombatant target, Vector3 position, List<AbstractActor> allies)
    {
        for (int i = 0; i < allies.Count; i++)
        {
            if (allies[i].VisibilityCache.VisibilityToTarget(target).VisibilityLevel == VisibilityLevel.LOSFull)
            {
                return true;
            }
        }
        VisibilityLevel visibility = attacker.Combat.LOS.GetVisibilityToTargetWithPositionsAndRotations(attacker, position, target);
        return visibility == VisibilityLevel.LOSFull || visibility == VisibilityLevel.BlipGhost;
    }

    /// <summary>
    /// Returns false as soon as a living enemy in allTargets has a strictly greater threat ratio
    /// for movingUnit than target does. A tie, including target itself when it is in the list,
    /// still counts as highest.
    /// </summary>
    private static bool isTargetThreatHighest(AbstractActor movingUnit, AbstractActor target, List<AbstractActor> allTargets)
    {
        float targetThreat = AIThreatUtil.GetThreatRatio(movingUnit, target);
        for (int i = 0; i < allTargets.Count; i++)
        {
            AbstractActor other = allTargets[i];
            if (other.team.IsEnemy(movingUnit.team) && !other.IsDead && AIThreatUtil.GetThreatRatio(movingUnit, other) > targetThreat)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Scans living enemies at the team's visibility level. Any one seen at LOSFull ends the check
    /// with false. An enemy counts as ghosted when it is at or past the ghost threshold, below
    /// LOSFull and flagged IsGhosted.
    /// </summary>
    public static bool IsEveryEnemyGhosted(AbstractActor unit, List<ICombatant> enemies)
    {
        bool foundGhostedEnemy = false;
        bool foundSensedEnemy = false;
        for (int i = 0; i < enemies.Count; i++)
        {
            AbstractActor enemy = enemies[i] as AbstractActor;
            VisibilityLevel visibility = unit.team.VisibilityToTarget(enemy);
            if (!enemy.IsDead)
            {
                if ((int)visibility >= BlipVisibilityThreshold)
                {
                    foundSensedEnemy = true;
                }
                if ((int)visibility >= GhostVisibilityThreshold && visibility != VisibilityLevel.LOSFull && enemy.IsGhosted)
                {
                    foundGhostedEnemy = true;
                }
                else if (visibility == VisibilityLevel.LOSFull)
                {
                    return false;
                }
            }
        }
        // Finding a ghosted enemy sets the team's enemyTeamMayHaveECM flag, and the flag stays
        // set. Later calls then also return true when enemies are merely sensed, with no ghost
        // seen.
        if (foundGhostedEnemy)
        {
            unit.team.enemyTeamMayHaveECM = true;
        }
        return foundGhostedEnemy || (unit.team.enemyTeamMayHaveECM && foundSensedEnemy);
    }

    /// <summary>
    /// False when the unit has no pilot, the pilot lacks the ability, or the ability is not
    /// currently available.
    /// </summary>
    public static bool HasAbilityAvailable(AbstractActor unit, ActiveAbilityID abilityID)
    {
        Pilot pilot = unit.GetPilot();
        if (pilot != null)
        {
            Ability ability = pilot.GetActiveAbility(abilityID);
            return ability != null && ability.IsAvailable;
        }
        return false;
    }

    /// <summary>
    /// Scores a sensor lock on target as the damage that supporting allies would gain from it. On
    /// success, quality is damage with the lock minus damage without it and the method returns
    /// true. Any rejection sets quality to float.MinValue and returns false. Targets that haven't
    /// activated this round are rejected unless ignoreActivation is set.
    /// </summary>
    public static bool EvaluateSensorLockQuality(AbstractActor movingUnit, ICombatant target, out float quality, bool ignoreActivation = false)
    {
        AbstractActor targetActor = target as AbstractActor;
        if (targetActor == null || movingUnit.DynamicUnitRole == UnitRole.LastManStanding || (!targetActor.HasActivatedThisRound && !ignoreActivation) || targetActor.IsDead)
        {
            quality = float.MinValue;
            return false;
        }
        float distance = (targetActor.CurrentPosition - movingUnit.CurrentPosition).magnitude;
        float sensorRange = movingUnit.Combat.LOS.GetAdjustedSensorRange(movingUnit, targetActor);
        if (distance > sensorRange)
        {
            quality = float.MinValue;
            return false;
        }
        if (!movingUnit.team.IsEnemy(target.team))
        {
            quality = float.MinValue;
            return false;
        }
        if (targetActor.HasSensorLockEvasiveImmunity)
        {
            quality = float.MinValue;
            return false;
        }

        List<AbstractActor> supportingAllies = new List<AbstractActor>();
        List<AbstractActor> enemies = new List<AbstractActor>();
        List<AbstractActor> friends = new List<AbstractActor>();
        for (int i = 0; i < movingUnit.Combat.AllActors.Count; i++)
        {
            AbstractActor actor = movingUnit.Combat.AllActors[i];
            if (!actor.IsDead && actor.team.IsEnemy(movingUnit.team))
            {
                enemies.Add(actor);
            }
            if (!actor.IsDead && actor.team.IsFriendly(movingUnit.team))
            {
                friends.Add(actor);
            }
        }
        // A supporting ally is a living friend other than the mover that has not yet activated
        // this round and has a firable weapon with LOF to the target. The target must also be the
        // mover's highest-threat enemy.
        for (int i = 0; i < friends.Count; i++)
        {
            AbstractActor friend = friends[i];
            if (friend != movingUnit && !friend.HasActivatedThisRound)
            {
                bool canFireAtTarget = false;
                for (int w = 0; w < friend.Weapons.Count; w++)
                {
                    Weapon weapon = friend.Weapons[w];
                    if (weapon.CanFire && friend.HasLOFToTargetUnit(target, weapon))
                    {
                        canFireAtTarget = true;
                        break;
                    }
                }
                if (canFireAtTarget && isTargetThreatHighest(movingUnit, targetActor, enemies))
                {
                    supportingAllies.Add(friend);
                }
            }
        }
        // A lock with nobody left to exploit it this round is not worth scoring.
        if (supportingAllies.Count == 0)
        {
            quality = float.MinValue;
            return false;
        }

        float damageWithLock = 0f;
        AbstractActor lockTarget = target as AbstractActor;
        bool hasVisibility = movingUnit.Combat.LOS.GetVisibilityToTarget(movingUnit, target) == VisibilityLevel.LOSFull || (lockTarget != null && lockTarget.IsSensorLocked);
        // The mover's own best expected damage counts toward the no-lock baseline only when it
        // already sees the target fully or the target is already sensor locked.
        float damageWithoutLock = hasVisibility ? CalcMaxExpectedDamageToHostile(movingUnit, target, movingUnit.IsFuryInspired, false, false, false) : 0f;

        // The lock is simulated on a cloned StatCollection that is swapped into the live target.
        // The real stats and evasive pips are saved first and put back after the allies are
        // scored. Those restores must run after the hypothetical effects are cancelled, or the
        // target keeps lock modifiers and lost pips.
        StatCollection originalStats = targetActor.StatCollection;
        StatCollection hypotheticalStats = targetActor.StatCollection.MakeClone();
        int originalEvasivePips = targetActor.EvasivePipsCurrent;
        targetActor.StatCollection = hypotheticalStats;
        CombatGameState combat = movingUnit.Combat;
        List<Effect> lockEffects = combat.EffectManager.CreateEffect(combat.Constants.Visibility.SensorLockSingleStepEffect, "hypothetical_SensorLock", -1, movingUnit, targetActor, default(WeaponHitInfo), -1, true);
        // Mirrors the configured rule that a sensor lock strips evasive pips, so the allies' hit
        // chances reflect the lower evasion.
        if (combat.Constants.ToHit.SensorLockStripsEvasivePips)
        {
            for (int i = 0; i < combat.Constants.ToHit.SensorLockPipsStripped; i++)
            {
                targetActor.ConsumeEvasivePip(false);
            }
        }
        for (int i = 0; i < supportingAllies.Count; i++)
        {
            AbstractActor ally = supportingAllies[i];
            damageWithLock += CalcExpectedDamageToHostileAtPoints(ally, ally.CurrentPosition, target, target.CurrentPosition, ally.IsFuryInspired, false, false);
        }
        for (int i = 0; i < lockEffects.Count; i++)
        {
            combat.EffectManager.CancelEffect(lockEffects[i], true);
        }
        targetActor.StatCollection = originalStats;
        targetActor.EvasivePipsCurrent = originalEvasivePips;

        // This second pass runs on the restored stats, giving each ally's no-lock damage. It is
        // counted only where the ally already has full visibility or the target is already locked.
        for (int i = 0; i < supportingAllies.Count; i++)
        {
            AbstractActor ally = supportingAllies[i];
            hasVisibility = ally.Combat.LOS.GetVisibilityToTarget(ally, target) == VisibilityLevel.LOSFull || (lockTarget != null && lockTarget.IsSensorLocked);
            damageWithoutLock += hasVisibility ? CalcExpectedDamageToHostileAtPoints(ally, ally.CurrentPosition, target, target.CurrentPosition, ally.IsFuryInspired, false, false) : 0f;
        }
        quality = damageWithLock - damageWithoutLock;
        return true;
    }

    /// <summary>
    /// Collects every living actor whose team is an enemy of the unit's team.
    /// </summary>
    public static List<AbstractActor> HostilesToUnit(AbstractActor unit)
    {
        List<AbstractActor> hostiles = new List<AbstractActor>();
        for (int i = 0; i < unit.Combat.AllActors.Count; i++)
        {
            AbstractActor actor = unit.Combat.AllActors[i];
            if (!actor.IsDead && actor.team.IsEnemy(unit.team))
            {
                hostiles.Add(actor);
            }
        }
        return hostiles;
    }

    /// <summary>
    /// Checks that destination is within the allowed spread of the centroid of the other listed
    /// lancemates. A null list or a list with no other member passes. The configured spread is
    /// capped by the slowest listed lancemate's reach. Example: a spread of 200 with the slowest
    /// walk at 150 allows 150.
    /// </summary>
    public static bool IsPositionWithinLanceSpread(AbstractActor unit, List<AbstractActor> lancemates, Vector3 destination)
    {
        if (lancemates == null)
        {
            return true;
        }
        float spreadDistance = 0f;
        if (unit.Combat.TurnDirector.IsInterleaved)
        {
            // In interleaved turns the cap uses walk distance only.
            spreadDistance = unit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_InterleavedLanceSpreadDistance).FloatVal;
            float shortestMove = float.MaxValue;
            for (int i = 0; i < lancemates.Count; i++)
            {
                AbstractActor lancemate = lancemates[i];
                shortestMove = Mathf.Min(shortestMove, lancemate.MaxWalkDistance);
            }
            spreadDistance = Mathf.Min(spreadDistance, shortestMove);
        }
        else
        {
            // In non-interleaved turns the cap uses each lancemate's larger of walk and sprint
            // distance.
            spreadDistance = unit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_NonInterleavedLanceSpreadDistance).FloatVal;
            float shortestMove = float.MaxValue;
            for (int i = 0; i < lancemates.Count; i++)
            {
                AbstractActor lancemate = lancemates[i];
                float longestMove = Mathf.Max(lancemate.MaxWalkDistance, lancemate.MaxSprintDistance);
                shortestMove = Mathf.Min(shortestMove, longestMove);
            }
            spreadDistance = Mathf.Min(spreadDistance, shortestMove);
        }
        Vector3 centroid = Vector3.zero;
        int count = 0;
        // The centroid leaves out the unit itself, so its own position does not pull the centre
        // toward the destination.
        for (int i = 0; i < lancemates.Count; i++)
        {
            AbstractActor lancemate = lancemates[i];
            if (lancemate != unit)
            {
                centroid += lancemate.CurrentPosition;
                count++;
            }
        }
        if (count == 0)
        {
            return true;
        }
        centroid *= 1f / count;
        return (destination - centroid).magnitude <= spreadDistance;
    }

    /// <summary>
    /// Gathers the living actors among registered units whose LanceId equals lanceGUID.
    /// </summary>
    public static List<AbstractActor> GetLanceUnits(CombatGameState combat, string lanceGUID)
    {
        List<AbstractActor> lanceUnits = new List<AbstractActor>();
        List<ITaggedItem> units = combat.ItemRegistry.GetObjectsOfType(TaggedObjectType.Unit);
        for (int i = 0; i < units.Count; i++)
        {
            AbstractActor actor = units[i] as AbstractActor;
            if (actor != null && actor.LanceId == lanceGUID && !actor.IsDead)
            {
                lanceUnits.Add(actor);
            }
        }
        return lanceUnits;
    }

    /// <summary>
    /// Returns destination unchanged when it is within the spread distance of every living teammate
    /// sharing the unit's lance. Otherwise it pulls the move back along the straight line from the
    /// current position toward the farthest such lancemate. The point returned lies at most the
    /// spread distance from that lancemate. The spread distance is the interleaved or
    /// non-interleaved behavior variable, depending on the turn mode.
    /// </summary>
    public static Vector3 MaybeClipMovementDestinationToStayWithinLanceSpread(AbstractActor unit, Vector3 destination)
    {
        Vector3 moveVector = destination - unit.CurrentPosition;
        AbstractActor farthestLancemate = null;
        float farthestDistance = float.MinValue;
        string lanceId = unit.LanceId;
        for (int i = 0; i < unit.team.units.Count; i++)
        {
            AbstractActor teammate = unit.team.units[i];
            if (teammate != unit && !teammate.IsDead && teammate.LanceId.Equals(lanceId))
            {
                float distance = (teammate.CurrentPosition - destination).magnitude;
                if (distance > farthestDistance)
                {
                    farthestLancemate = teammate;
                    farthestDistance = distance;
                }
            }
        }
        if (farthestLancemate == null)
        {
            return destination;
        }
        float spreadDistance = unit.BehaviorTree.GetBehaviorVariableValue(unit.Combat.TurnDirector.IsInterleaved ? BehaviorVariableName.Float_InterleavedLanceSpreadDistance : BehaviorVariableName.Float_NonInterleavedLanceSpreadDistance).FloatVal;
        if (farthestDistance <= spreadDistance)
        {
            return destination;
        }

        // Solves |flatOffset + t*moveVector|² = spread² on the XZ plane for t, the fraction of the
        // move at which the path crosses the spread circle around the farthest lancemate. The
        // largest non-negative root is taken and clamped to 1.
        Vector3 offset = unit.CurrentPosition - farthestLancemate.CurrentPosition;
        Vector3 flatOffset = new Vector3(offset.x, 0f, offset.z);
        float quadraticA = moveVector.x * moveVector.x + moveVector.z * moveVector.z;
        float quadraticB = 2f * (flatOffset.x * moveVector.x + flatOffset.z * moveVector.z);
        float quadraticC = flatOffset.x * flatOffset.x + flatOffset.z * flatOffset.z - spreadDistance * spreadDistance;
        float root = Mathf.Sqrt(quadraticB * quadraticB - 4f * quadraticA * quadraticC);
        float firstSolution = (-quadraticB + root) / (2f * quadraticA);
        float secondSolution = (-quadraticB - root) / (2f * quadraticA);
        float fraction = 0f;
        if (firstSolution >= 0f)
        {
            fraction = firstSolution;
        }
        if (secondSolution >= 0f)
        {
            fraction = Mathf.Max(fraction, secondSolution);
        }
        fraction = Mathf.Min(1f, fraction);
        if (fraction == 0f)
        {
            Debug.Log("failing!");
        }

        // Refines the fraction using full 3D distances. Each pass scans 10 evenly spaced steps
        // from the high end toward the low end. Points beyond the spread lower the high bound. The
        // first point inside the spread raises the low bound and ends the pass. An exact match is
        // returned at once.
        float highFraction = fraction;
        float lowFraction = 0f;
        float highDistance = 0f;
        float lowDistance = (farthestLancemate.CurrentPosition - unit.CurrentPosition).magnitude;
        float distanceGap;
        float fractionGap;
        do
        {
            for (int step = 10; step >= 0; step--)
            {
                float candidateFraction = lowFraction + (highFraction - lowFraction) * step / 10f;
                Vector3 candidate = unit.CurrentPosition + moveVector * candidateFraction;
                float distance = (candidate - farthestLancemate.CurrentPosition).magnitude;
                if (distance > spreadDistance)
                {
                    highFraction = candidateFraction;
                    highDistance = distance;
                }
                else if (distance < spreadDistance)
                {
                    lowFraction = candidateFraction;
                    lowDistance = distance;
                    break;
                }
                else if (distance == spreadDistance)
                {
                    return candidate;
                }
            }
            distanceGap = highDistance - lowDistance;
            fractionGap = highFraction - lowFraction;
        } while (!(distanceGap < 0.5f) && !(fractionGap < 0.001f));
        return unit.CurrentPosition + moveVector * lowFraction;
    }

    /// <summary>
    /// Chooses the position search. High fidelity samples real path nodes, while low fidelity
    /// samples a straight line of grid points.
    /// </summary>
    public static float CalcMaxExpectedDamageToHostile(AbstractActor unit, ICombatant target, bool isInspired, bool useHighFidelity, bool ignoreHitChance = false, bool accurateWeaponDmg = false)
    {
        if (useHighFidelity)
        {
            return CalcHighFidelityMaxExpectedDamageToHostile(unit, target, isInspired, ignoreHitChance, accurateWeaponDmg);
        }
        return CalcLowFidelityMaxExpectedDamageToHostile(unit, target, isInspired, ignoreHitChance, accurateWeaponDmg);
    }

    /// <summary>
    /// Lists firable weapons for which HasLOFToTargetUnit reports line of fire. Range is judged
    /// only through that call.
    /// </summary>
    public static List<Weapon> WeaponsInRange(AbstractActor attacker, ICombatant target)
    {
        List<Weapon> weaponsInRange = new List<Weapon>();
        for (int i = 0; i < attacker.Weapons.Count; i++)
        {
            Weapon weapon = attacker.Weapons[i];
            if (weapon.CanFire && attacker.HasLOFToTargetUnit(target, weapon))
            {
                weaponsInRange.Add(weapon);
            }
        }
        return weaponsInRange;
    }

    /// <summary>
    /// Takes the best expected damage over the sampled nodes of the backward and walking path
    /// grids. A unit without pathing falls back to the low-fidelity search with both optional flags
    /// false.
    /// </summary>
    private static float CalcHighFidelityMaxExpectedDamageToHostile(AbstractActor unit, ICombatant target, bool isInspired, bool ignoreHitChance = false, bool accurateWeaponDmg = false)
    {
        if (unit.Pathing == null)
        {
            return CalcLowFidelityMaxExpectedDamageToHostile(unit, target, isInspired, false, false);
        }
        PathNodeGrid[] grids = new PathNodeGrid[] { unit.Pathing.getGrid(MoveType.Backward), unit.Pathing.getGrid(MoveType.Walking) };
        float maxDamage = 0f;
        for (int g = 0; g < grids.Length; g++)
        {
            List<PathNode> nodes = grids[g].GetSampledPathNodes();
            for (int i = 0; i < nodes.Count; i++)
            {
                PathNode node = nodes[i];
                maxDamage = Mathf.Max(CalcExpectedDamageToHostileAtPoints(unit, node.Position, target, target.CurrentPosition, isInspired, ignoreHitChance, accurateWeaponDmg), maxDamage);
            }
        }
        return maxDamage;
    }

    /// <summary>
    /// Estimates the best damage from positions within a walk of the unit without pathfinding. It
    /// covers the hex grid around the unit out to ceil(walk / hex width) hexes; a walk of 120 with
    /// hex width 30 gives radius 4. A radius of 0 scores only the current position.
    /// </summary>
    private static float CalcLowFidelityMaxExpectedDamageToHostile(AbstractActor unit, ICombatant target, bool isInspired, bool ignoreHitChance = false, bool accurateWeaponDmg = false)
    {
        int hexRadius = Mathf.CeilToInt(unit.MaxWalkDistance / unit.Combat.HexGrid.HexWidth);
        if (hexRadius == 0)
        {
            return CalcExpectedDamageToHostileAtPoints(unit, unit.CurrentPosition, target, target.CurrentPosition, isInspired, ignoreHitChance, accurateWeaponDmg);
        }
        List<Vector3> points = unit.Combat.HexGrid.GetGridPointsAroundPointWithinRadius(unit.CurrentPosition, hexRadius);
        if (points.Count == 0)
        {
            return 0f;
        }
        Vector3 farthestPoint = Vector3.zero;
        float farthestDistance = float.MinValue;
        for (int i = 0; i < points.Count; i++)
        {
            Vector3 point = points[i];
            float distance = (point - target.CurrentPosition).magnitude;
            if (distance > farthestDistance)
            {
                farthestPoint = point;
                farthestDistance = distance;
            }
        }
        // Finds the grid point closest to the target. Ties go to the point nearer the farthest
        // one.
        Vector3 closestPoint = Vector3.zero;
        float closestDistance = float.MaxValue;
        float closestDistanceToFarthest = float.MaxValue;
        for (int i = 0; i < points.Count; i++)
        {
            Vector3 point = points[i];
            float distanceToTarget = (point - target.CurrentPosition).magnitude;
            float distanceToFarthest = (point - farthestPoint).magnitude;
            if (distanceToTarget < closestDistance || (distanceToTarget == closestDistance && distanceToFarthest < closestDistanceToFarthest))
            {
                closestPoint = point;
                closestDistance = distanceToTarget;
                closestDistanceToFarthest = distanceToFarthest;
            }
        }
        // Walks from the closest point to the farthest in steps of about one hex, snapping each
        // sample to the grid, and keeps the highest damage. Example: a segment of 100 with hex
        // width 30 gives 3 steps and 4 samples.
        int stepCount = Mathf.FloorToInt((farthestPoint - closestPoint).magnitude / unit.Combat.HexGrid.HexWidth);
        Vector3 stepVector = (farthestPoint - closestPoint) / stepCount;
        float maxDamage = 0f;
        for (int i = 0; i <= stepCount; i++)
        {
            Vector3 samplePoint = closestPoint + stepVector * i;
            Vector3 gridPoint = unit.Combat.HexGrid.GetClosestPointOnGrid(samplePoint);
            maxDamage = Mathf.Max(CalcExpectedDamageToHostileAtPoints(unit, gridPoint, target, target.CurrentPosition, isInspired, ignoreHitChance, accurateWeaponDmg), maxDamage);
        }
        return maxDamage;
    }

    /// <summary>
    /// Sums hit chance × shot damage over every firable weapon for an attacker standing at
    /// attackerPosition against a target at targetPosition.
    /// </summary>
    private static float CalcExpectedDamageToHostileAtPoints(AbstractActor attacker, Vector3 attackerPosition, ICombatant target, Vector3 targetPosition, bool attackerIsInspired, bool ignoreHitChance = false, bool accurateWeaponDmg = false)
    {
        float expectedDamage = 0f;
        // The Bool_ExpectedDamageAccuracyIncrease behavior variable can force accurate mode on. In
        // accurate mode, weapons without line of fire are skipped and damage per shot is computed
        // from the position. That LOF check takes no position argument.
        accurateWeaponDmg = attacker.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Bool_ExpectedDamageAccuracyIncrease).BoolVal ? true : accurateWeaponDmg;
        for (int i = 0; i < attacker.Weapons.Count; i++)
        {
            Weapon weapon = attacker.Weapons[i];
            if (!weapon.CanFire)
            {
                continue;
            }
            if (accurateWeaponDmg && !attacker.HasLOFToTargetUnit(target, weapon))
            {
                continue;
            }
            float hitChance;
            // An inspired attacker is scored at a flat 0.95 for any weapon whose min-to-max range
            // brackets the distance, and 0 outside it.
            if (attackerIsInspired)
            {
                float distance = (attackerPosition - targetPosition).magnitude;
                if (distance <= weapon.MaxRange && distance >= weapon.MinRange)
                {
                    hitChance = 0.95f;
                }
                else
                {
                    hitChance = 0f;
                }
            }
            else
            {
                hitChance = attacker.Combat.ToHit.GetToHitChance(attacker, weapon, target, attackerPosition, targetPosition, 1, MeleeAttackType.NotSet, false);
            }
            // ignoreHitChance replaces whatever chance was computed with 0.95.
            hitChance = ignoreHitChance ? 0.95f : hitChance;
            float damage = accurateWeaponDmg ? weapon.DamagePerShotFromPosition(MeleeAttackType.NotSet, attackerPosition, target) * weapon.ShotsWhenFired : weapon.DamagePerShot * weapon.ShotsWhenFired;
            expectedDamage += hitChance * damage;
        }
        return expectedDamage;
    }

    /// <summary>
    /// The extra best-case damage the unit would deal to this target if it were inspired. It is
    /// usually zero or more, since inspiration lifts in-range hit chances to 0.95.
    /// </summary>
    public static float CalcInspirationDeltaVersusHostile(AbstractActor unit, ICombatant target, bool useHighFidelity)
    {
        return CalcMaxExpectedDamageToHostile(unit, target, true, useHighFidelity, false, false) - CalcMaxExpectedDamageToHostile(unit, target, false, useHighFidelity, false, false);
    }

    /// <summary>
    /// Starts at 0, so the result is never negative and is 0 when no living enemy exists.
    /// </summary>
    public static float CalcMaxInspirationDelta(AbstractActor unit, bool useHighFidelity)
    {
        float maxDelta = 0f;
        for (int i = 0; i < unit.Combat.AllActors.Count; i++)
        {
            AbstractActor actor = unit.Combat.AllActors[i];
            if (unit.Combat.HostilityMatrix.IsEnemy(unit.TeamId, actor.TeamId) && !actor.IsDead)
            {
                maxDelta = Mathf.Max(maxDelta, CalcInspirationDeltaVersusHostile(unit, actor, useHighFidelity));
            }
        }
        return maxDelta;
    }

    /// <summary>
    /// Takes the largest per-unit delta over the living actors in the list. Returns float.MinValue
    /// when the list is empty or every actor is dead.
    /// </summary>
    public static float CalcMaxInspirationDelta(List<AbstractActor> actorList, bool useHighFidelity)
    {
        float maxDelta = float.MinValue;
        for (int i = 0; i < actorList.Count; i++)
        {
            AbstractActor actor = actorList[i];
            if (!actor.IsDead)
            {
                maxDelta = Mathf.Max(CalcMaxInspirationDelta(actor, useHighFidelity), maxDelta);
            }
        }
        return maxDelta;
    }

    /// <summary>
    /// The lowest MaxSteepness among living lancemates that have pathing capabilities, so the whole
    /// lance can use any slope it allows. Returns float.MaxValue when none qualify.
    /// </summary>
    public static float GetMaxSteepnessForAllLance(AbstractActor unit)
    {
        float maxSteepness = float.MaxValue;
        for (int i = 0; i < unit.lance.unitGuids.Count; i++)
        {
            string unitGuid = unit.lance.unitGuids[i];
            AbstractActor lancemate = unit.Combat.ItemRegistry.GetItemByGUID<AbstractActor>(unitGuid);
            if (lancemate != null && !lancemate.IsDead && lancemate.PathingCaps != null)
            {
                maxSteepness = Mathf.Min(maxSteepness, lancemate.PathingCaps.MaxSteepness);
            }
        }
        return maxSteepness;
    }

    /// <summary>
    /// Only firable weapons count. Returns float.MinValue when none can fire.
    /// </summary>
    public static float GetMaxWeaponRange(AbstractActor unit)
    {
        float maxRange = float.MinValue;
        for (int i = 0; i < unit.Weapons.Count; i++)
        {
            Weapon weapon = unit.Weapons[i];
            if (weapon.CanFire && weapon.MaxRange > maxRange)
            {
                maxRange = weapon.MaxRange;
            }
        }
        return maxRange;
    }

    /// <summary>
    /// Checks each firable weapon whose max range reaches the target. An indirect-fire weapon
    /// succeeds on plain LOS. Any weapon succeeds when the LOF cache reports line of fire with the
    /// attacker turned to face the target.
    /// </summary>
    public static bool UnitHasLOFToUnit(AbstractActor attacker, AbstractActor target, CombatGameState combat)
    {
        float distance = (attacker.CurrentPosition - target.CurrentPosition).magnitude;
        for (int i = 0; i < attacker.Weapons.Count; i++)
        {
            Weapon weapon = attacker.Weapons[i];
            if (weapon.CanFire && !(weapon.MaxRange < distance))
            {
                if (weapon.IndirectFireCapable && attacker.HasLOSToTargetUnit(target))
                {
                    return true;
                }
                if (combat.LOFCache.UnitHasLOFToTarget(attacker, target, weapon.MaxRange, attacker.CurrentPosition, Quaternion.LookRotation(target.CurrentPosition - attacker.CurrentPosition), false))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public static bool UnitHasDirectLOFToUnit(AbstractActor attacker, ICombatant target, CombatGameState combat)
    {
        return UnitHasDirectLOFToTargetFromPosition(attacker, target, combat, attacker.CurrentPosition);
    }

    /// <summary>
    /// A mech whose melee weapon reaches the target counts as having direct fire without a line
    /// check. Otherwise a firable weapon must be in range, must be willing to fire from
    /// attackerPosition, and must have LOF from there facing the target.
    /// </summary>
    public static bool UnitHasDirectLOFToTargetFromPosition(AbstractActor attacker, ICombatant target, CombatGameState combat, Vector3 attackerPosition)
    {
        float distance = (attackerPosition - target.CurrentPosition).magnitude;
        Mech mech = attacker as Mech;
        if (mech != null)
        {
            Weapon meleeWeapon = mech.MeleeWeapon;
            if (distance <= meleeWeapon.MaxRange)
            {
                return true;
            }
        }
        for (int i = 0; i < attacker.Weapons.Count; i++)
        {
            Weapon weapon = attacker.Weapons[i];
            if (weapon.CanFire && !(weapon.MaxRange < distance) && weapon.WillFireAtTargetFromPosition(target, attackerPosition) && combat.LOFCache.UnitHasLOFToTarget(attacker, target, weapon.MaxRange, attackerPosition, Quaternion.LookRotation(target.CurrentPosition - attackerPosition), false))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Adds indirect fire to the direct check. An indirect-capable weapon that is in range and
    /// willing to fire counts without any line-of-fire test.
    /// </summary>
    public static bool UnitHasLOFToTargetFromPosition(AbstractActor attacker, ICombatant target, CombatGameState combat, Vector3 attackerPosition)
    {
        if (UnitHasDirectLOFToTargetFromPosition(attacker, target, combat, attackerPosition))
        {
            return true;
        }
        float distance = (attackerPosition - target.CurrentPosition).magnitude;
        for (int i = 0; i < attacker.Weapons.Count; i++)
        {
            Weapon weapon = attacker.Weapons[i];
            if (weapon.IndirectFireCapable && weapon.CanFire && !(weapon.MaxRange < distance) && weapon.WillFireAtTargetFromPosition(target, attackerPosition))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A dead unit is never exposed. Otherwise it is exposed when any registered enemy actor has
    /// line of fire to it from that actor's current position.
    /// </summary>
    public static bool IsExposedToHostileFire(AbstractActor unit, CombatGameState combat)
    {
        if (unit.IsDead)
        {
            return false;
        }
        List<ITaggedItem> units = combat.ItemRegistry.GetObjectsOfType(TaggedObjectType.Unit);
        for (int i = 0; i < units.Count; i++)
        {
            AbstractActor actor = units[i] as AbstractActor;
            if (actor != null && actor.team.IsEnemy(unit.team) && UnitHasLOFToUnit(actor, unit, combat))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when the unit is exposed and no lancemate is. Dead lancemates count as unexposed.
    /// </summary>
    public static bool IsExposedToHostileFireAndAlone(AbstractActor unit, CombatGameState combat)
    {
        if (!IsExposedToHostileFire(unit, combat))
        {
            return false;
        }
        for (int i = 0; i < unit.lance.unitGuids.Count; i++)
        {
            AbstractActor lancemate = combat.ItemRegistry.GetItemByGUID<AbstractActor>(unit.lance.unitGuids[i]);
            if (lancemate != unit && IsExposedToHostileFire(lancemate, combat))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the single living lancemate that is exposed while the unit itself is not. Returns
    /// null if the unit is exposed, if two or more lancemates are exposed, or if fewer than two
    /// living lancemates exist besides the unit.
    /// </summary>
    public static AbstractActor GetExposedAloneLancemate(AbstractActor unit, CombatGameState combat)
    {
        AbstractActor exposedLancemate = null;
        if (IsExposedToHostileFire(unit, combat))
        {
            return null;
        }
        int livingLancemates = 0;
        for (int i = 0; i < unit.lance.unitGuids.Count; i++)
        {
            AbstractActor lancemate = combat.ItemRegistry.GetItemByGUID<AbstractActor>(unit.lance.unitGuids[i]);
            if (lancemate != unit && !lancemate.IsDead)
            {
                livingLancemates++;
                if (IsExposedToHostileFire(lancemate, combat))
                {
                    if (exposedLancemate == null)
                    {
                        exposedLancemate = lancemate;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }
        if (livingLancemates >= 2)
        {
            return exposedLancemate;
        }
        return null;
    }

    /// <summary>
    /// Walks back along the parent chain from node and returns the first node at a safe location,
    /// or null when no ancestor is safe.
    /// </summary>
    private static PathNode PruneDangerousPath(CombatGameState combat, PathNode node)
    {
        for (; node != null; node = node.Parent)
        {
            if (DynamicLongRangePathfinder.IsLocationSafe(combat, node.Position))
            {
                return node;
            }
        }
        return null;
    }

    /// <summary>
    /// Searches the long-range path from its end back toward the start, skipping index 0. It takes
    /// the first point that has a valid path node within movementBudget and lies at least 1 unit
    /// away horizontally, then trims that node back to a safe ancestor.
    /// </summary>
    public static PathNode GetPrunedClosestValidPathNode(AbstractActor unit, PathNodeGrid grid, CombatGameState combat, float movementBudget, List<Vector3> lrPath)
    {
        for (int i = lrPath.Count - 1; i > 0; i--)
        {
            PathNode node = grid.GetValidPathNodeAt(lrPath[i], movementBudget);
            if (node != null && !(Get2DDistanceBetweenVector3s(unit.CurrentPosition, node.Position) < 1f))
            {
                return PruneDangerousPath(combat, node);
            }
        }
        return null;
    }

    /// <summary>
    /// Horizontal distance in the XZ plane. Height difference is ignored.
    /// </summary>
    public static float Get2DDistanceBetweenVector3s(Vector3 a, Vector3 b)
    {
        float deltaX = a.x - b.x;
        float deltaZ = a.z - b.z;
        return Mathf.Sqrt(deltaX * deltaX + deltaZ * deltaZ);
    }

    /// <summary>
    /// Squared horizontal distance, for comparisons that need no square root.
    /// </summary>
    public static float Get2DSquaredDistanceBetweenVector3s(Vector3 a, Vector3 b)
    {
        float deltaX = a.x - b.x;
        float deltaZ = a.z - b.z;
        return deltaX * deltaX + deltaZ * deltaZ;
    }

    /// <summary>
    /// DFA is acceptable when the attacker can DFA the target from where it stands and the target's
    /// damage level is at least the required threshold. The attacker's own leg damage must not
    /// exceed its limit. Attackers that are not mechs count as having no leg damage.
    /// </summary>
    public static bool IsDFAAcceptable(AbstractActor attackingUnit, ICombatant targetCombatant)
    {
        AbstractActor targetActor = targetCombatant as AbstractActor;
        if (targetActor == null)
        {
            return false;
        }
        float legDamageLevel = 0f;
        Mech attackingMech = attackingUnit as Mech;
        if (attackingMech != null)
        {
            legDamageLevel = AttackEvaluator.LegDamageLevel(attackingMech);
        }
        float requiredTargetDamage = attackingUnit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_ExistingTargetDamageForDFAAttack).FloatVal;
        float maxOwnLegDamage = attackingUnit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_OwnMaxLegDamageForDFAAttack).FloatVal;
        float targetDamageLevel = AttackEvaluator.MaxDamageLevel(attackingUnit, targetActor);
        return attackingUnit.CanDFATargetFromPosition(targetActor, attackingUnit.CurrentPosition) && targetDamageLevel >= requiredTargetDamage && legDamageLevel <= maxOwnLegDamage;
    }

    /// <summary>
    /// Attack categories scored by ExpectedDamageForAttack. None marks no choice, and Count equals
    /// the number of real categories.
    /// </summary>
    public enum AttackType
    {
        None = -1,
        Shooting = 0,
        Melee = 1,
        DeathFromAbove = 2,
        Count = 3
    }
}
