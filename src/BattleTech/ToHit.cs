/*
 * Computes the chance that an attack hits and how well a hit lands, reading every tuning value
 * from the combat state's Constants. GetToHitChance is the entry point. It settles fixed outcomes
 * first. Otherwise it pairs a skill-based base chance (gunnery for ranged, piloting for melee)
 * with a summed modifier from GetAllModifiers or GetAllMeleeModifiers. GetUMChance then turns that
 * pair into a probability rounded to 5% steps and held within 5%–95%. Most modifiers are small
 * methods that return 0 unless their condition holds, so totals are plain sums, and
 * GetAllModifiersDescription rebuilds the ranged sum as text and cross-checks it against
 * GetAllModifiers.
 */
using System;
using System.Linq;
using fastJSON;
using ZENVORIA.Logging;
using ZENVORIA.Math;
using UnityEngine;

namespace BattleTech
{
    public class ToHit
    {
        /// <summary>
        /// Hit-logging channel at Warning level; the attributes tell both the runtime serializer
        /// and fastJSON to skip this static field.
        /// </summary>
        [NonSerialized, JsonIgnore]
        public static readonly ILog hitLogger = Logger.GetLogger("CombatLog.Hit", LogLevel.Warning);

        /// <summary>
        /// Source of every tuning constant and of the hit-location, line-of-sight and map data the
        /// modifiers query; set once at construction.
        /// </summary>
        private readonly CombatGameState combat;

        public ToHit(CombatGameState combat)
        {
            this.combat = combat;
        }

        /// <summary>
        /// Maps an impact tier to its configured damage multiplier; any quality not listed in the
        /// switch keeps the neutral 1.0.
        /// </summary>
        public float GetBlowQualityMultiplier(AttackImpactQuality quality)
        {
            float retVal = 1.0f;
            switch (quality)
            {
                case AttackImpactQuality.Ineffective:
                    retVal = this.combat.Constants.ResolutionConstants.IneffectiveBlowDamageMultiplier;
                    break;
                case AttackImpactQuality.Glancing:
                    retVal = this.combat.Constants.ResolutionConstants.GlancingBlowDamageMultiplier;
                    break;
                case AttackImpactQuality.Normal:
                    retVal = this.combat.Constants.ResolutionConstants.NormalBlowDamageMultiplier;
                    break;
                case AttackImpactQuality.Solid:
                    retVal = this.combat.Constants.ResolutionConstants.SolidBlowDamageMultiplier;
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Decides how well a hit lands. Fury-inspired attackers and precision strikes always land
        /// Solid. Otherwise only an actor target with a guard level above zero can soften a hit,
        /// and only for ranged fire (meleeAttackType NotSet) that does not come from behind: guard
        /// 2 gives Glancing, 3 gives Ineffective, and any other positive level gives Normal.
        /// Non-actor targets, unguarded actors, rear attacks and physical attacks all fall through
        /// to Solid.
        /// </summary>
        public AttackImpactQuality GetBlowQuality(AbstractActor attacker, Vector3 attackPosition, Weapon weapon, ICombatant target, MeleeAttackType meleeAttackType, bool isPrecisionStrike = false)
        {
            if (attacker.IsFuryInspired || isPrecisionStrike)
            {
                return AttackImpactQuality.Solid;
            }

            var actor = target as AbstractActor;
            if (actor != null)
            {
                var guardLevel = actor.GuardLevel;
                var didBrace = actor.BracedLastRound;
                if (isPrecisionStrike && didBrace)
                {
                    guardLevel--;
                }
            
                if (guardLevel > 0)
                {
                    // Direction is taken from the supplied attack position, so a rear attack
                    // ignores guard even when it is only being evaluated from a planned position.
                    var hitFromBack = this.combat.HitLocation.GetAttackDirection(attackPosition, target) == AttackDirection.FromBack;
                    var isPhysical = meleeAttackType != MeleeAttackType.NotSet;
                    if (!hitFromBack && !isPhysical)
                    {
                        switch (guardLevel)
                        {
                            case 2:
                                return AttackImpactQuality.Glancing;
                            case 3:
                                return AttackImpactQuality.Ineffective;
                            default:
                                return AttackImpactQuality.Normal;
                        }
                    }
                }
            }

            return AttackImpactQuality.Solid;
        }

        /// <summary>
        /// Tests whether the weapon type, compared as its integer value, appears in the configured
        /// list; an empty list means no weapon type counts.
        /// </summary>
        public bool WeaponIsAffectedByEvasive(WeaponType type)
        {
            return this.combat.Constants.ToHit.WeaponsAffectedByEvasive.Any(weaponType => weaponType == (int) type);
        }

        /// <summary>
        /// Same integer lookup as above, against the configured guaranteed-strip list.
        /// </summary>
        public bool WeaponGuaranteesEvasiveStrip(WeaponType type)
        {
            return this.combat.Constants.ToHit.WeaponTypesGuaranteedEvasiveStrip.Any(weaponType => weaponType == (int) type);
        }

        /// <summary>
        /// Final hit probability. Order matters: the IsTargetingDummy stat returns 1.0 and
        /// GuaranteeUnhittable returns 0.0 before anything else, and both bypass the 5%–95% bounds
        /// applied in GetUMChance. Fury-inspired attackers and some melee cases return a flat 0.95.
        /// Every other case goes through a base chance plus a modifier total. isMoraleAttack is
        /// forwarded as GetAllModifiers' isCalledShot flag, which switches on the
        /// ToHitOffensivePush modifier.
        /// </summary>
        public float GetToHitChance(AbstractActor attacker, Weapon weapon, ICombatant target, Vector3 attackPosition, Vector3 targetPosition, int numTargets, MeleeAttackType meleeAttackType, bool isMoraleAttack)
        {
            if (target.StatCollection.GetValue<bool>("IsTargetingDummy"))
            {
                return 1.0f;
            }

            if (target.StatCollection.GetValue<bool>("GuaranteeUnhittable"))
            {
                return 0.0f;
            }

            var distance = Vector3.Distance(attackPosition, targetPosition);
            if (attacker.IsFuryInspired)
            {

                // The fury shortcut holds for melee, or for ranged fire strictly between minimum
                // and maximum range; at exactly either bound, or outside them, the normal
                // calculation runs.
                if (weapon.Type == WeaponType.Melee || (weapon.MinRange < distance && distance < weapon.MaxRange))
                {
                    return 0.95f;
                }
            }

            float baseChance;
            float totalModifiers;
            if (weapon.Type == WeaponType.Melee)
            {
                // Melee lands at the 0.95 cap against buildings, turrets, prone targets or
                // shut-down targets.
                if (target.UnitType == UnitType.Building || target.UnitType == UnitType.Turret || attacker.IsFuryInspired || target.IsProne || target.IsShutDown)
                {
                    return 0.95f;
                }

                // Melee base chance and modifiers use the piloting skill and mech-only stats, so
                // the attacker is taken as a Mech.
                var mechAttacker = attacker as Mech;
                baseChance = this.GetBaseMeleeToHitChance(mechAttacker);
                totalModifiers = this.GetAllMeleeModifiers(mechAttacker, target, targetPosition, meleeAttackType);
            }
            else
            {
                baseChance = this.GetBaseToHitChance(attacker);
                LineOfFireLevel lofLevel;
                // When the shot is evaluated from more than 0.1 units away from where the attacker
                // stands, line of fire is traced fresh from that position; otherwise the
                // attacker's cached visibility to the target is reused. The collision point output
                // is not needed here.
                if (Vector3.Distance(attacker.CurrentPosition, attackPosition) > 0.1f)
                {
                    Vector3 collisionWorldPos;
                    lofLevel = this.combat.LOS.GetLineOfFire(attacker, attackPosition, target, target.CurrentPosition, target.CurrentRotation, out collisionWorldPos);
                }
                else
                {
                    lofLevel = attacker.VisibilityCache.VisibilityToTarget(target).LineOfFireLevel;
                }
                totalModifiers = this.GetAllModifiers(attacker, weapon, target, attackPosition, targetPosition, lofLevel, isMoraleAttack);
            }
            // Both branches meet here so ranged and melee share the same rounding and bounds.
            return this.GetUMChance(baseChance, totalModifiers);
        }

        /// <summary>
        /// Turns a base chance and a modifier total into a probability. The stepped mode subtracts
        /// per-point amounts by bracket (see GetSteppedValue). The other mode scales the base by 1
        /// - m/(m + divisor), so each extra point of modifier costs less than the one before.
        /// Example with a divisor of 10 and modifiers of 5: 1 - 5/15 = 0.667, and a base of 0.8
        /// becomes about 0.533.
        /// </summary>
        public float GetUMChance(float baseChance, float totalModifiers)
        {
            float hitChance;
            if (this.combat.Constants.ToHit.ToHitUseSteppedAlgorithm)
            {
                hitChance = this.GetSteppedValue(baseChance, totalModifiers);
            }
            else
            {
                var modDivisor = this.combat.Constants.ToHit.ToHitModifierDivisor;
                // A negative total, which only reaches here when AllowTotalNegativeModifier is
                // set, makes this factor exceed 1 and raises the chance for totals between minus
                // the divisor and zero.
                var modAmount = 1.0f - (totalModifiers / (totalModifiers + modDivisor));
                hitChance = baseChance * modAmount;
            }

            // Adding 0.025 and then dropping the remainder modulo 0.05 rounds to the nearest 5%:
            // 0.533 becomes 0.558, minus 0.008, giving 0.55. The result is then held within 0.05
            // to 0.95, so nothing passing through here ends up certain or impossible.
            hitChance += 0.025f;
            hitChance -= hitChance % 0.05f;
            hitChance = Mathf.Min(0.95f, hitChance);
            hitChance = Mathf.Max(0.05f, hitChance);

            return hitChance;
        }

        /// <summary>
        /// Subtracts the rounded modifier from the chance bracket by bracket. Walking the
        /// thresholds from highest down, each threshold the modifier reaches charges the points
        /// between it and the previous, higher threshold at that bracket's rate from
        /// ToHitStepValues, which must line up index for index with the thresholds. Example with
        /// thresholds [0, 4, 8], rates [0.05, 0.10, 0.15] and modifier 10: 2 points above 8 cost
        /// 0.30, the 4 between 4 and 8 cost 0.40, the 4 between 0 and 4 cost 0.20, so 0.90 is taken
        /// off.
        /// </summary>
        public float GetSteppedValue(float originalHitChance, float modifier)
        {
            // Fractional modifiers are rounded to whole points before bucketing; a modifier below
            // the lowest threshold subtracts nothing.
            var modInt = Mathf.RoundToInt(modifier);
            var hitChance = originalHitChance;
            // Starting at Int32.MaxValue leaves the highest bracket with no upper cap.
            var prevThreshold = Int32.MaxValue;
            // Invariant: thresholds must be arranged in increasing order
            for (var i = combat.Constants.ToHit.ToHitStepThresholds.Length - 1; i >= 0; --i)
            {
                var curThreshold = combat.Constants.ToHit.ToHitStepThresholds[i];
                if (modInt >= curThreshold)
                {
                    var amountInBucket = modInt - curThreshold;
                    var amountAfterThreshold = prevThreshold - curThreshold; 
                    // Caps the charge to this bracket's width so points already charged at a
                    // higher rate are not counted again.
                    amountInBucket = Mathf.Min(amountInBucket, amountAfterThreshold);
                    hitChance -= amountInBucket * combat.Constants.ToHit.ToHitStepValues[i];
                    prevThreshold = curThreshold;
                }
            }

            return hitChance;
        }

        /// <summary>
        /// Ranged base chance: the configured floor plus gunnery skill divided by the gunnery
        /// divisor. GetBaseToHitChanceDesc repeats this formula as text and must be kept in step
        /// with it.
        /// </summary>
        public float GetBaseToHitChance(AbstractActor attacker)
        {
            var modDivisor = this.combat.Constants.ToHit.ToHitGunneryDivisor;
            var maxAccuracy = this.combat.Constants.ToHit.ToHitBaseFloor + (attacker.SkillGunnery / modDivisor);
            return maxAccuracy;
        }

        /// <summary>
        /// Same floor-plus-skill form using the pilot's Tactics and the tactics constants; an
        /// attacker with no pilot is treated as having Tactics 1.
        /// </summary>
        public float GetBaseToHitChanceTactics(AbstractActor attacker)
        {
            var modFloor = this.combat.Constants.ToHit.TacticsBaseFloor;
            var pilotTactics = attacker.GetPilot() == null ? 1.0f : attacker.GetPilot().Tactics;
            var modDivisor = this.combat.Constants.ToHit.TacticsDivisor;
            var maxAccuracy = modFloor + (pilotTactics / modDivisor);
            return maxAccuracy;
        }

        /// <summary>
        /// Logging text for the ranged base chance, computed with the same formula as
        /// GetBaseToHitChance and showing each term.
        /// </summary>
        public string GetBaseToHitChanceDesc(AbstractActor attacker)
        {
            var modFloor = this.combat.Constants.ToHit.ToHitBaseFloor;
            var pilotGunnery = attacker.SkillGunnery;
            var modDivisor = this.combat.Constants.ToHit.ToHitGunneryDivisor;
            var maxAccuracy = modFloor + (pilotGunnery / modDivisor);

            return $"======================================== Gunnery Result: {maxAccuracy} // Gunnery Floor {modFloor} + ( Pilot Gunnery Skill {pilotGunnery} / Gunnery Divisor {modDivisor} )";
        }

        /// <summary>
        /// Returns the non-stepped scaling factor 1 - m/(m + divisor) for the ranged modifier
        /// total, without GetUMChance's rounding, bounds or stepped mode. isCalledShot reaches
        /// GetAllModifiers and controls the morale modifier.
        /// </summary>
        public float GetToHitMultiplier(
            AbstractActor attacker,
            Weapon weapon,
            ICombatant target,
            Vector3 attackPosition,
            Vector3 targetPosition,
            LineOfFireLevel lofLevel,
            bool isCalledShot)
        {
            var modTotal = this.GetAllModifiers(attacker, weapon, target, attackPosition, targetPosition, lofLevel, isCalledShot);
            var modDivisor = this.combat.Constants.ToHit.ToHitModifierDivisor;
            return 1 - (modTotal / (modTotal + modDivisor));
        }

        /// <summary>
        /// Sums the 22 ranged modifiers into one total; positive values make the shot harder in
        /// GetUMChance. Any term added or removed here must also change in
        /// GetAllModifiersDescription, whose own sum is compared against this one and logged as an
        /// error on mismatch.
        /// </summary>
        public float GetAllModifiers(AbstractActor attacker, Weapon weapon, ICombatant target, Vector3 attackPosition, Vector3 targetPosition, LineOfFireLevel lofLevel, bool isCalledShot)
        {
            // Fire counts as indirect when the line-of-fire level ranks below LOFObstructed and
            // the weapon can fire indirectly; this flag chooses between the direct-fire stat and
            // the indirect penalty.
            var isIndirect = lofLevel < LineOfFireLevel.LOFObstructed && weapon.IndirectFireCapable;

            float modRange = this.GetRangeModifier(weapon, attackPosition, targetPosition);
            float modTargetCover = this.GetCoverModifier(attacker, target, lofLevel);
            float attackerMovement = this.GetSelfSpeedModifier(attacker);
            float attackerSprinted = this.GetSelfSprintedModifier(attacker);
            float attackerArmMounted = this.GetSelfArmMountedModifier(weapon);
            float attackerStoodUp = this.GetStoodUpModifier(attacker);
            float modHeight = this.GetHeightModifier(attackPosition.y, targetPosition.y);
            float modHeat = this.GetHeatModifier(attacker);
            // The false arguments here and for shutdown and prone select the ranged versions; the
            // melee total passes true instead.
            float modTargetTerrain = this.GetTargetTerrainModifier(target, targetPosition, false);
            float modSelfTerrain = this.GetSelfTerrainModifier(attackPosition, false);
            float modTargetMove = this.GetTargetSpeedModifier(target, weapon);
            float modSelfDamage = this.GetSelfDamageModifier(attacker, weapon);
            float modTargetSize = this.GetTargetSizeModifier(target);
            float modTargetShutdown = this.GetTargetShutdownModifier(target, false);
            float modTargetProne = this.GetTargetProneModifier(target, false);
            float modWeaponAccuracy = this.GetWeaponAccuracyModifier(attacker, weapon);
            float modAttackerAccuracy = this.GetAttackerAccuracyModifier(attacker);
            float modEnemyEffect = this.GetEnemyEffectModifier(target, weapon);
            float modRefire = this.GetRefireModifier(weapon);
            float modIndirectFireDirect = this.GetTargetDirectFireModifier(target, isIndirect);
            float modIndirect = this.GetIndirectModifier(attacker, isIndirect);
            float modMoraleAttackModifier = this.GetMoraleAttackModifier(target, isCalledShot);
            float modTotal = modRange
                             + modTargetCover
                             + attackerMovement
                             + attackerSprinted
                             + attackerArmMounted
                             + attackerStoodUp
                             + modHeight
                             + modHeat
                             + modTargetTerrain
                             + modSelfTerrain
                             + modTargetMove
                             + modSelfDamage
                             + modTargetSize
                             + modTargetShutdown
                             + modTargetProne
                             + modWeaponAccuracy
                             + modAttackerAccuracy
                             + modEnemyEffect
                             + modRefire
                             + modIndirectFireDirect
                             + modIndirect
                             + modMoraleAttackModifier;

            // Unless the constants allow it, a negative sum is floored at 0, so bonuses can at
            // most cancel penalties.
            if ( modTotal < 0 && !this.combat.Constants.ResolutionConstants.AllowTotalNegativeModifier)
            {
                modTotal = 0;
            }

            return modTotal;
        }

        /// <summary>
        /// Builds a one-line breakdown of the nonzero ranged modifiers, each as a label and signed
        /// whole number such as "RANGE +4; ". It recomputes every term itself, sums them with the
        /// same floor rule, and logs an error if that sum differs from GetAllModifiers, which
        /// catches the two lists drifting apart.
        /// </summary>
        public string GetAllModifiersDescription(AbstractActor attacker, Weapon weapon, ICombatant target, Vector3 attackPosition, Vector3 targetPosition, LineOfFireLevel lofLevel, bool isCalledShot)
        {
            string desc = "";

            bool isIndirect = (lofLevel < LineOfFireLevel.LOFObstructed) && weapon.IndirectFireCapable;
            float modRange = this.GetRangeModifier(weapon, attackPosition, targetPosition);
            float modTargetCover = this.GetCoverModifier(attacker, target, lofLevel);
            float attackerMovement = this.GetSelfSpeedModifier(attacker);
            float attackerSprinted = this.GetSelfSprintedModifier(attacker);
            float attackerArmMounted = this.GetSelfArmMountedModifier(weapon);
            float attackerStoodUp = this.GetStoodUpModifier(attacker);
            float modHeight = this.GetHeightModifier(attackPosition.y, targetPosition.y);
            float modHeat = this.GetHeatModifier(attacker);
            float modTargetTerrain = this.GetTargetTerrainModifier(target, targetPosition, false);
            float modSelfTerrain = this.GetSelfTerrainModifier(attackPosition, false);
            float modTargetMove = this.GetTargetSpeedModifier(target, weapon);
            float modSelfDamage = this.GetSelfDamageModifier(attacker, weapon);
            float modTargetSize = this.GetTargetSizeModifier(target);
            float modTargetShutdown = this.GetTargetShutdownModifier(target, false);
            float modTargetProne = this.GetTargetProneModifier(target, false);
            float modWeaponAccuracy = this.GetWeaponAccuracyModifier(attacker, weapon);
            float modAttackerAccuracy = this.GetAttackerAccuracyModifier(attacker);
            float modEnemyEffect = this.GetEnemyEffectModifier(target, weapon);
            float modRefire = this.GetRefireModifier(weapon);
            float modIndirectFireDirect = this.GetTargetDirectFireModifier(target, isIndirect);
            float modIndirect = this.GetIndirectModifier(attacker, isIndirect);
            float modMoraleAttackModifier = this.GetMoraleAttackModifier(target, isCalledShot);

            // Values near zero are skipped. The int cast truncates, so 2.7 shows as +2, and the
            // "+#;-#" format writes an explicit sign on positives and negatives.
            if (!NvMath.FloatIsNearZero(modRange))
            {
                desc = $"{desc}RANGE {(int)modRange:+#;-#}; ";
            }
            if (!NvMath.FloatIsNearZero(modTargetCover))
            {
                desc = $"{desc}COVER {(int)modTargetCover:+#;-#}; ";
            }
            if (!NvMath.FloatIsNearZero(attackerMovement))
            {
                desc = $"{desc}SELF-MOVED {(int)attackerMovement:+#;-#}; ";
            }
            if (!NvMath.FloatIsNearZero(attackerSprinted))
            {
                desc = $"{desc}SELF-SPRINTED {(int)attackerSprinted:+#;-#}; ";
            }
            if (!NvMath.FloatIsNearZero(attackerArmMounted))
            {
                desc = $"{desc}SELF-ARM MOUNTED {(int)attackerArmMounted:+#;-#}; ";
            }
            if (!NvMath.FloatIsNearZero(attackerStoodUp))
            {
                desc = $"{desc}STOOD UP {(int)attackerStoodUp:+#;-#}; ";
            }
            if (!NvMath.FloatIsNearZero(modHeight))
            {
                desc = $"{desc}HEIGHT {(int)modHeight:+#;-#}; ";
            }
            if (!NvMath.FloatIsNearZero(modHeat))
            {
                desc = $"{desc}HEAT {(int)modHeat:+#;-#}; ";
            }
            if (!NvMath.FloatIsNearZero(modTargetTerrain))
            {
                desc = $"{desc}TERRAIN {(int)modTargetTerrain:+#;-#}; ";
            }
            if (!NvMath.FloatIsNearZero(modSelfTerrain))
            {
                desc = $"{desc}TERRAIN SELF {(int)modSelfTerrain:+#;-#}; ";
            }
            if (!NvMath.FloatIsNearZero(modTargetMove))
            {
                desc = $"{desc}TARGET-SPEED {(int)modTargetMove:+#;-#}; ";
            }
            if (!NvMath.FloatIsNearZero(modSelfDamage))
            {
                desc = $"{desc}SELF-DAMAGE {(int)modSelfDamage:+#;-#}; ";
            }
            if (!NvMath.FloatIsNearZero(modTargetSize))
            {
                desc = $"{desc}TARGET-SIZE {(int)modTargetSize:+#;-#}; ";
            }
            if (!NvMath.FloatIsNearZero(modTargetShutdown))
            {
                desc = $"{desc}TARGET-SHUTDOWN {(int)modTargetShutdown:+#;-#}; ";
            }
            if (!NvMath.FloatIsNearZero(modTargetProne))
            {
                desc = $"{desc}TARGET-PRONE {(int)modTargetProne:+#;-#}; ";
            }
            if (!NvMath.FloatIsNearZero(modWeaponAccuracy))
            {
                // Weapon accuracy is labelled ATTACKER-EFFECTS and attacker accuracy
                // ATTACKER-SELF-EFFECTS.
                desc = $"{desc}ATTACKER-EFFECTS {(int)modWeaponAccuracy:+#;-#}; ";
            }
            if (!NvMath.FloatIsNearZero(modAttackerAccuracy))
            {
                desc = $"{desc}ATTACKER-SELF-EFFECTS {(int)modAttackerAccuracy:+#;-#}; ";
            }
            if (!NvMath.FloatIsNearZero(modEnemyEffect))
            {
                desc = $"{desc}ENEMY-EFFECTS {(int)modEnemyEffect:+#;-#}; ";
            }
            if (!NvMath.FloatIsNearZero(modRefire))
            {
                desc = $"{desc}REFIRE {(int)modRefire:+#;-#}; ";
            }
            if (!NvMath.FloatIsNearZero(modIndirectFireDirect))
            {
                desc = $"{desc}DIRECT-FIRE {(int)modIndirectFireDirect:+#;-#}; ";
            }
            if (!NvMath.FloatIsNearZero(modIndirect))
            {
                desc = $"{desc}INDIRECT-FIRE {(int)modIndirect:+#;-#}; ";
            }
            if (!NvMath.FloatIsNearZero(modMoraleAttackModifier))
            {
                // The morale modifier is labelled CALLED-SHOT.
                desc = $"{desc}CALLED-SHOT {(int)modMoraleAttackModifier:+#;-#}; ";
            }

            var doubleChecktotal = modRange
                           + modTargetCover
                           + attackerMovement
                           + attackerSprinted
                           + attackerArmMounted
                           + attackerStoodUp
                           + modHeight
                           + modHeat
                           + modTargetTerrain
                           + modSelfTerrain
                           + modTargetMove
                           + modSelfDamage
                           + modTargetSize
                           + modTargetShutdown
                           + modTargetProne
                           + modWeaponAccuracy
                           + modAttackerAccuracy
                           + modEnemyEffect
                           + modRefire
                           + modIndirectFireDirect
                           + modIndirect
                           + modMoraleAttackModifier;
            if (doubleChecktotal < 0 && !this.combat.Constants.ResolutionConstants.AllowTotalNegativeModifier)
            {
                doubleChecktotal = 0;
            }

            // Independent recomputation through GetAllModifiers; a mismatch is only logged, and
            // the description is returned either way.
            var totaldoublecheck = this.GetAllModifiers(attacker, weapon, target, attackPosition, targetPosition, lofLevel, isCalledShot);
            if (!NvMath.FloatsAreEqual(totaldoublecheck, doubleChecktotal))
            {
                AttackDirector.attackLogger.LogError("ERROR!!! breakdown of Universal Modifier didn't match actual Universal Modifier. Check TargetingRules! current modifier: "
                                                     + doubleChecktotal + ", doubleCheck modifier: " + totaldoublecheck);
            }
            return desc;
        }

        /// <summary>
        /// Checks maximum range only; a target inside minimum range is still in range and instead
        /// takes a to-hit penalty in GetRangeModifierForDist.
        /// </summary>
        public bool IsInRange(AbstractActor attacker, Weapon weapon, float distance)
        {
            return distance <= weapon.MaxRange;
        }

        /// <summary>
        /// Measures from the attacker's TargetPosition, not its CurrentPosition, to the given
        /// point.
        /// </summary>
        public bool IsInRange(AbstractActor attacker, Weapon weapon, Vector3 targetPos)
        {
            return this.IsInRange(attacker, weapon, (targetPos - attacker.TargetPosition).magnitude);
        }
        
        /// <summary>
        /// Both ends use TargetPosition, so this overload agrees with the Vector3 one when that one
        /// is passed target.TargetPosition.
        /// </summary>
        public bool IsInRange(AbstractActor attacker, Weapon weapon, ICombatant target)
        {
            float distance = (target.TargetPosition - attacker.TargetPosition).magnitude;
            return this.IsInRange(attacker, weapon, distance);
        }

        /// <summary>
        /// Penalty from the attacker's own damage, delegated to the structure rules for mechs and
        /// vehicles; other unit types take none.
        /// </summary>
        public float GetSelfDamageModifier(AbstractActor attacker, Weapon weapon)
        {
            if (attacker.UnitType == UnitType.Mech)
            {
                return MechStructureRules.GetToHitModifier((Mech) attacker, weapon);
            }

            if (attacker.UnitType == UnitType.Vehicle)
            {
                return VehicleStructureRules.GetToHitModifier((Vehicle) attacker, weapon);
            }

            return 0.0f;
        }

        /// <summary>
        /// Movement penalty applies once the attacker has moved more than 10 units this round.
        /// Vehicles use one constant; every other mover is read as a Mech by weight class, with
        /// light and any unlisted class sharing the light value.
        /// </summary>
        public float GetSelfSpeedModifier(AbstractActor attacker)
        {
            if (attacker.HasMovedThisRound && attacker.DistMovedThisRound > 10.0f)
            {
                if (attacker.UnitType == UnitType.Vehicle)
                {
                    return this.combat.Constants.ToHit.ToHitSelfWalkVehicle;
                }

                var attackerMech = attacker as Mech;
                switch (attackerMech.weightClass)
                {
                    case WeightClass.ASSAULT:
                        return this.combat.Constants.ToHit.ToHitSelfWalkAssault;
                    case WeightClass.HEAVY:
                        return this.combat.Constants.ToHit.ToHitSelfWalkHeavy;
                    case WeightClass.MEDIUM:
                        return this.combat.Constants.ToHit.ToHitSelfWalkMedium;
                    default:
                        return this.combat.Constants.ToHit.ToHitSelfWalkLight;
                }
            }

            return 0.0f;
        }

        /// <summary>
        /// Sprinting adds its own penalty, summed alongside the movement one.
        /// </summary>
        public float GetSelfSprintedModifier(AbstractActor attacker)
        {
            if (attacker.HasSprintedThisRound)
            {
                return this.combat.Constants.ToHit.ToHitSelfSprinted;
            }

            return 0.0f;
        }

        /// <summary>
        /// Applies only to weapons on a mech whose location bitmask includes either arm; weapons
        /// with no parent get nothing.
        /// </summary>
        public float GetSelfArmMountedModifier(Weapon weapon)
        {
            if (weapon.parent != null && weapon.parent.UnitType == UnitType.Mech && (weapon.Location & (int)(ChassisLocations.LeftArm | ChassisLocations.RightArm)) != 0)
            {
                return this.combat.Constants.ToHit.ToHitSelfArmMountedWeapon;
            }

            return 0.0f;
        }

        /// <summary>
        /// Flat penalty for an attacker that stood up this round.
        /// </summary>
        public float GetStoodUpModifier(AbstractActor attacker)
        {
            if (attacker.StoodUpThisRound)
            {
                return this.combat.Constants.ToHit.ToHitSelfStoodUp;
            }

            return 0.0f;
        }

        /// <summary>
        /// Picks a range band using strict comparisons, so a distance exactly at ShortRange already
        /// falls in the medium band; the bands assume MinRange ≤ ShortRange ≤ MediumRange ≤
        /// LongRange. Anything at or past LongRange, including beyond MaxRange, takes the
        /// maximum-range value plus the weapon's MaxRangeModifier stat.
        /// </summary>
        public float GetRangeModifierForDist(Weapon weapon, float dist)
        {
            var rangeMod = 0.0f;
            if (dist < weapon.MinRange)
            {
                // Inside minimum range the constant is scaled by the weapon's MinRangeMultiplier
                // stat: a multiplier of 0.5 on a constant of 4 gives 2, and 0 removes the penalty.
                rangeMod = weapon.StatCollection.GetValue<float>("MinRangeMultiplier") * this.combat.Constants.ToHit.ToHitMinimumRange;
            }
            else if (dist < weapon.ShortRange)
            {
                rangeMod = this.combat.Constants.ToHit.ToHitShortRange;
            }
            else if (dist < weapon.MediumRange)
            {
                rangeMod = this.combat.Constants.ToHit.ToHitMediumRange;
            }
            else if (dist < weapon.LongRange)
            {
                rangeMod = this.combat.Constants.ToHit.ToHitLongRange + weapon.StatCollection.GetValue<float>("LongRangeModifier");
            }
            else
            {
                rangeMod = this.combat.Constants.ToHit.ToHitMaximumRange + weapon.StatCollection.GetValue<float>("MaxRangeModifier");
            }
            
            return rangeMod;
        }

        public float GetRangeModifier(Weapon weapon, Vector3 attackerPosition, Vector3 targetPosition)
        {
            var targetVector = targetPosition - attackerPosition;
            var distance = targetVector.magnitude;
            return this.GetRangeModifierForDist(weapon, distance);
        }

        /// <summary>
        /// Cover counts only against actor targets and only at the LOFObstructed level; non-actor
        /// targets get none.
        /// </summary>
        public float GetCoverModifier(AbstractActor attacker, ICombatant target, LineOfFireLevel lofLevel)
        {
            var modifier = 0.0f;

            if (target is AbstractActor)
            {
                if (lofLevel == LineOfFireLevel.LOFObstructed)
                {
                    modifier = this.combat.Constants.ToHit.ToHitCoverObstructed;
                }
            }

            return modifier;
        }

        /// <summary>
        /// Converts a vertical difference into whole elevation levels, positive when the target is
        /// higher. A level height within 0.01 of zero returns 0 to avoid dividing by it, and the
        /// int cast truncates toward zero. Example with level height 10, attacker at 0 and target
        /// at 25: 2.5 becomes 2. Without multiple levels it is clamped to 1, and with penalties off
        /// it becomes 0. A target 25 below would still give -1, or -2 with multiple levels.
        /// </summary>
        public int GetHeightDelta(float attackerY, float targetY)
        {
            if (this.combat.Constants.ToHit.ToHitElevationLevelHeight < 0.01f && this.combat.Constants.ToHit.ToHitElevationLevelHeight > -0.01f)
            {
                return 0;
            }
            var numLevels = (int) ((targetY - attackerY) / this.combat.Constants.ToHit.ToHitElevationLevelHeight);

            if (this.combat.Constants.ToHit.ToHitElevationUseMultipleLevels == false)
            {
                if (numLevels > 1)
                {
                    numLevels = 1;
                }
                else if (numLevels < -1)
                {
                    numLevels = -1;
                }
            }

            if (this.combat.Constants.ToHit.ToHitElevationApplyPenalties == false && numLevels > 0)
            {
                numLevels = 0;
            }

            return numLevels;
        }

        /// <summary>
        /// Scales the level count by the per-level modifier, so a target below the attacker gives a
        /// modifier of the opposite sign.
        /// </summary>
        public float GetHeightModifier(float attackerY, float targetY)
        {
            var numLevels = GetHeightDelta(attackerY, targetY);
            return (numLevels * this.combat.Constants.ToHit.ToHitElevationModifierPerLevel);
        }

        /// <summary>
        /// Only mechs take the overheat penalty, and a true IgnoreHeatToHitPenalties stat removes
        /// it.
        /// </summary>
        public float GetHeatModifier(AbstractActor attacker)
        {
            if (attacker.UnitType == UnitType.Mech
                && !attacker.StatCollection.GetValue<bool>("IgnoreHeatToHitPenalties") && ((Mech) attacker).IsOverheated)
            {
                return this.combat.Constants.ToHit.ToHitSelfOverheated;
            }

            return 0.0f;
        }

        /// <summary>
        /// The refire penalty lasts while fewer than 2 rounds have passed since the weapon last
        /// fired, and only when it is positive.
        /// </summary>
        public float GetRefireModifier(Weapon weapon)
        {
            if (weapon.RefireModifier > 0 && weapon.roundsSinceLastFire < 2)
            {
                return weapon.RefireModifier;
            }

            return 0.0f;
        }

        /// <summary>
        /// The weapon's own accuracy value, unchanged.
        /// </summary>
        public float GetWeaponAccuracyModifier(AbstractActor attacker, Weapon weapon)
        { 
            return weapon.AccuracyModifier;
        }

        public float GetAttackerAccuracyModifier(AbstractActor attacker)
        {
            return attacker.AccuracyModifier;
        }

        /// <summary>
        /// Target-side modifiers from stats on an actor target: the general ToHitThisActor value,
        /// plus the stat named by the weapon category's ToBeHitStat when that name is set.
        /// Non-actor targets give 0.
        /// </summary>
        public float GetEnemyEffectModifier(ICombatant target, Weapon weapon)
        {
            var totalModifier = 0.0f;

            if (target is AbstractActor)
            {
                float globalModifier = target.StatCollection.GetValue<float>("ToHitThisActor");
                var weaponCatModifier = 0.0f;
                if (!string.IsNullOrEmpty(weapon.WeaponCategoryValue.ToBeHitStat))
                {
                    weaponCatModifier = target.StatCollection.GetValue<float>(weapon.WeaponCategoryValue.ToBeHitStat);
                }

                totalModifier += globalModifier + weaponCatModifier;
            }

            return totalModifier;
        }

        /// <summary>
        /// Adds the target's ToHitThisActorDirectFire stat only for direct fire at a non-null actor
        /// target.
        /// </summary>
        public float GetTargetDirectFireModifier(ICombatant target, bool isIndirectFire)
        {
            var totalModifier = 0.0f;
            if (isIndirectFire == false)
            {
                if (target != null)
                {
                    if (target is AbstractActor)
                    {
                        totalModifier += target.StatCollection.GetValue<float>("ToHitThisActorDirectFire");
                    }
                }
            }
            return totalModifier;
        }

        /// <summary>
        /// Modifier from the design mask of the map cell under the attacker. Melee callers get 0,
        /// and a position with no cell or no mask also gives 0.
        /// </summary>
        public float GetSelfTerrainModifier(Vector3 attackerPosition, bool isMelee)
        {
            var modifier = 0.0f;
            if (isMelee)
            {
                return modifier;
            }

            MapEncounterLayerDataCell mapEncounterLayerDataCell = this.combat.EncounterLayerData.GetCellAt(attackerPosition);
            DesignMaskDef attackerDesignMask = mapEncounterLayerDataCell != null ? this.combat.MapMetaData.GetPriorityDesignMask(mapEncounterLayerDataCell.relatedTerrainCell) : null;
            if (attackerDesignMask != null)
            {
                modifier += attackerDesignMask.toHitFromModifier;
            }

            return modifier;
        }

        /// <summary>
        /// Modifier from the design mask at the target's cell, choosing the melee or ranged field;
        /// non-actor targets and turrets get 0.
        /// </summary>
        public float GetTargetTerrainModifier(ICombatant target, Vector3 targetPosition, bool isMelee)
        {
            var actor = target as AbstractActor;
            if (actor == null || actor.UnitType == UnitType.Turret)
            {
                return 0.0f;
            }

            MapEncounterLayerDataCell mapEncounterLayerDataCell = this.combat.EncounterLayerData.GetCellAt(targetPosition);
            DesignMaskDef designMask = mapEncounterLayerDataCell != null ? this.combat.MapMetaData.GetPriorityDesignMask(mapEncounterLayerDataCell.relatedTerrainCell) : null;
            var modifier = 0.0f;
            if (designMask != null)
            {
                if (isMelee)
                {
                    modifier += designMask.meleeTargetabilityModifier;
                }
                else
                {
                    modifier += designMask.targetabilityModifier;
                }
            }

            return modifier;
        }

        /// <summary>
        /// The evasion penalty needs three checks to pass: the target is an actor, the weapon's
        /// category is affected by evasion, and the weapon type is in the configured evasive list,
        /// checked through the combat state's ToHit. Only then is the pip count converted.
        /// </summary>
        public float GetTargetSpeedModifier(ICombatant target, Weapon weapon)
        {
            if (target == null)
            {
                return 0.0f;
            }

            var targetActor = target as AbstractActor;
            if (targetActor == null || weapon.WeaponCategoryValue.IsAffectedByEvasive == false)
            {
                return 0.0f;
            }

            if (this.combat.ToHit.WeaponIsAffectedByEvasive(weapon.Type) == false)
            {
                return 0.0f;
            }

            return this.GetEvasivePipsModifier(targetActor.EvasivePipsCurrent, weapon);
        }

        /// <summary>
        /// Converts evasive pips into a modifier through the ToHitMovingPipUMs table. Pips past the
        /// table extrapolate linearly using the gap between its last two entries, which needs at
        /// least two entries. Example with table [0, 1, 2, 3, 4]: 3 pips with 1 ignored gives index
        /// 1 and value 1; 8 pips with none ignored gives index 7, past the end, so (7 + 1) × (4 -
        /// 3) = 8. If ignored pips push the index below 0, the result is 0.
        /// </summary>
        public float GetEvasivePipsModifier(int evasivePips, Weapon weapon = null)
        {
            var totalModifier = 0.0f;

            if (evasivePips > 0)
            {
                // In terms of combat rules, evasive +1 == one less evasive pip
                var adjustedPips = Mathf.RoundToInt(evasivePips - 1 - (weapon != null ? weapon.EvasivePipsIgnored : 0));
                if (adjustedPips >= this.combat.Constants.ToHit.ToHitMovingPipUMs.Length)
                {
                    var maxPipIndex = this.combat.Constants.ToHit.ToHitMovingPipUMs.Length - 1;
                    var extraPips = this.combat.Constants.ToHit.ToHitMovingPipUMs[maxPipIndex] - this.combat.Constants.ToHit.ToHitMovingPipUMs[maxPipIndex - 1];
                    totalModifier += (adjustedPips + 1) * extraPips;
                }
                else if (adjustedPips > -1)
                {
                    totalModifier += this.combat.Constants.ToHit.ToHitMovingPipUMs[adjustedPips];
                }
            }

            return totalModifier;
        }

        /// <summary>
        /// Returns the highest index whose distance the movement strictly exceeds, scanning from
        /// the end, so the distances should be ascending; -1 means no threshold was passed.
        /// </summary>
        public int GetTargetSpeedIndex(float distMoved)
        {
            for (var i = this.combat.Constants.ToHit.ToHitMovingTargetDistances.Length - 1; i >= 0; --i)
            {
                if (distMoved > this.combat.Constants.ToHit.ToHitMovingTargetDistances[i])
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Size modifier by target type and weight class. Mechs and vehicles use their own class,
        /// and turrets use their def's chassis class, each type with its own constant set. Null
        /// targets, other unit types and any class outside the four listed give 0.
        /// </summary>
        public float GetTargetSizeModifier(ICombatant target)
        {
            if (target != null)
            {
                if (target.UnitType == UnitType.Mech)
                {
                    switch (((Mech) target).weightClass)
                    {
                        case WeightClass.ASSAULT:
                            return this.combat.Constants.ToHit.ToHitAssault;
                        case WeightClass.HEAVY:
                            return this.combat.Constants.ToHit.ToHitHeavy;
                        case WeightClass.MEDIUM:
                            return this.combat.Constants.ToHit.ToHitMedium;
                        case WeightClass.LIGHT:
                            return this.combat.Constants.ToHit.ToHitLight;
                    }
                }
                else if (target.UnitType == UnitType.Vehicle)
                {
                    switch (((Vehicle) target).weightClass)
                    {
                        case WeightClass.ASSAULT:
                            return this.combat.Constants.ToHit.ToHitVehicleAssault;
                        case WeightClass.HEAVY:
                            return this.combat.Constants.ToHit.ToHitVehicleHeavy;
                        case WeightClass.MEDIUM:
                            return this.combat.Constants.ToHit.ToHitVehicleMedium;
                        case WeightClass.LIGHT:
                            return this.combat.Constants.ToHit.ToHitVehicleLight;
                    }
                }
                else if (target.UnitType == UnitType.Turret)
                {
                    switch (((Turret) target).TurretDef.Chassis.weightClass)
                    {
                        case WeightClass.ASSAULT:
                            return this.combat.Constants.ToHit.ToHitTurretAssault;
                        case WeightClass.HEAVY:
                            return this.combat.Constants.ToHit.ToHitTurretHeavy;
                        case WeightClass.MEDIUM:
                            return this.combat.Constants.ToHit.ToHitTurretMedium;
                        case WeightClass.LIGHT:
                            return this.combat.Constants.ToHit.ToHitTurretLight;
                    }
                }
            }

            return 0.0f;
        }

        /// <summary>
        /// Bonus against a mech that is not operational, with separate melee and ranged values;
        /// other unit types never get it.
        /// </summary>
        public float GetTargetShutdownModifier(ICombatant target, bool isMeleeAttack)
        {
            if (target != null && target.UnitType == UnitType.Mech && !((Mech) target).IsOperational)
            {
                if (isMeleeAttack)
                {
                    return this.combat.Constants.ToHit.ToHitShutdownTargetBonusMelee;
                }

                return this.combat.Constants.ToHit.ToHitShutdownTargetBonus;
            }

            return 0.0f;
        }

        /// <summary>
        /// The prone bonus applies to any target that reports IsProne, with separate melee and
        /// ranged values.
        /// </summary>
        public float GetTargetProneModifier(ICombatant target, bool isMeleeAttack)
        {
            if (target != null && target.IsProne)
            {
                if (isMeleeAttack)
                {
                    return this.combat.Constants.ToHit.ToHitProneTargetBonusMelee;
                }

                return this.combat.Constants.ToHit.ToHitProneTargetBonus;
            }

            return 0.0f;
        }


        /// <summary>
        /// Indirect-fire penalty only when the shot is indirect; the overload below supplies the
        /// value.
        /// </summary>
        public float GetIndirectModifier(AbstractActor attacker, bool isIndirect)
        {
            var modifier = 0.0f;
            if (isIndirect)
            {
                modifier = this.GetIndirectModifier(attacker);
            }

            return modifier;
        }

        /// <summary>
        /// Adds ToHitOffensivePush only when the flag is set; the value does not vary with the
        /// target.
        /// </summary>
        public float GetMoraleAttackModifier(ICombatant target, bool isMoraleAttack)
        {
            if (isMoraleAttack == false)
            {
                return 0.0f;
            }

            return this.combat.Constants.ToHit.ToHitOffensivePush;
        }

        /// <summary>
        /// Configured indirect penalty plus the attacker's own ToHitIndirectModifier stat.
        /// </summary>
        public float GetIndirectModifier(AbstractActor attacker)
        {
            return this.combat.Constants.ToHit.ToHitIndirect + attacker.StatCollection.GetValue<float>("ToHitIndirectModifier");
        }
        /// <summary>
        /// Melee base chance: piloting floor plus piloting skill over the piloting divisor, the
        /// melee counterpart of GetBaseToHitChance.
        /// </summary>
        public float GetBaseMeleeToHitChance(Mech attacker)
        {
            var modFloor = this.combat.Constants.PilotingConstants.PilotingBaseFloor;
            var pilotPiloting = attacker.SkillPiloting;
            var modDivisor = this.combat.Constants.PilotingConstants.PilotingDivisor;
            var maxAccuracy = modFloor + (pilotPiloting / modDivisor);
            return maxAccuracy;
        }

        /// <summary>
        /// Sums the 10 melee modifiers. Range, cover, height, refire and the other ranged-only
        /// terms are absent, and the shutdown, prone and terrain terms use their melee versions.
        /// Stat lookups use the DFA weapon for DFA attacks and the melee weapon otherwise. Negative
        /// totals are floored at 0 as in the ranged sum.
        /// </summary>
        public float GetAllMeleeModifiers(Mech attacker, ICombatant target, Vector3 targetPosition, MeleeAttackType meleeAttackType)
        {
            Weapon weapon;
            if (meleeAttackType == MeleeAttackType.DFA)
            {
                weapon = attacker.DFAWeapon;
            }
            else
            {
                weapon = attacker.MeleeWeapon;
            }
            var attackerMovement = this.GetSelfSpeedModifier(attacker);
            var modHeat = this.GetHeatModifier(attacker);
            var modTargetSize = this.GetTargetSizeModifier(target);
            var modTargetShutdown = this.GetTargetShutdownModifier(target, true);
            var modTargetProne = this.GetTargetProneModifier(target, true);
            var modTargetTerrain = this.GetTargetTerrainModifier(target, targetPosition, true);
            var modEnemyEffect = this.GetEnemyEffectModifier(target, weapon);
            var modMechChassis = this.GetMeleeChassisToHitModifier(attacker, meleeAttackType);
            var modWeaponAccuracy = this.GetWeaponAccuracyModifier(attacker, weapon);
            var modDFA = this.GetDFAModifier(meleeAttackType);

            var modTotal = attackerMovement
                         + modHeat
                         + modTargetSize
                         + modTargetShutdown
                         + modTargetProne
                         + modTargetTerrain
                         + modEnemyEffect
                         + modMechChassis
                         + modWeaponAccuracy
                         + modDFA;

            if (modTotal < 0 && !this.combat.Constants.ResolutionConstants.AllowTotalNegativeModifier)
            {
                modTotal = 0;
            }

            return modTotal;
        }

        /// <summary>
        /// Extra modifier only for DFA attacks.
        /// </summary>
        public float GetDFAModifier(MeleeAttackType meleeAttackType)
        {
            if (meleeAttackType == MeleeAttackType.DFA)
            {
                return this.combat.Constants.PilotingConstants.PilotingDFAModifier;
            }

            return 0.0f;
        }

        /// <summary>
        /// Per-mech stat chosen by attack type: DFAToHitModifier for DFA and MeleeToHitModifier for
        /// every other type; non-mechs get 0.
        /// </summary>
        public float GetMeleeChassisToHitModifier(AbstractActor attacker, MeleeAttackType meleeAttackType)
        {
            var modifier = 0.0f;
            var attackerMech = attacker as Mech;
            if (attackerMech != null)
            {
                if (meleeAttackType == MeleeAttackType.DFA)
                {
                    modifier += attackerMech.StatCollection.GetValue<float>("DFAToHitModifier");
                }
                else
                {
                    modifier += attackerMech.StatCollection.GetValue<float>("MeleeToHitModifier");
                }
            }

            return modifier;
        }
    }
}
