/*
 * Computes the chance that a hit causes a critical, as a base chance times a multiplier.
 * GetCritChance returns zero for targets whose stats flag crit immunity. Otherwise it takes the
 * base from how much structure the hit mech location has lost, raises it to the configured
 * minimum, and multiplies it by GetCritMultiplier. That multiplier is the product of a side
 * factor, the weapon's own multiplier and the target's received-crit stat, floored at zero.
 * GetCritMultiplierDescription rebuilds the same product as display text and logs an error if it
 * disagrees with GetCritMultiplier.
 */
using BattleTech.StringInterpolation;
using ZENVORIA.Logging;
using System;
using UnityEngine;

namespace BattleTech
{
    public class CritChanceRules
    {
        /// <summary>
        /// Shared by every instance, and the attributes keep it out of serialization.
        /// </summary>
        [NonSerialized]
        [fastJSON.JsonIgnore]
        public static readonly ILog attackLogger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.Attacking", LogLevel.Warning);
        private readonly CombatGameState combat;

        public CritChanceRules(CombatGameState combat)
        {
            this.combat = combat;
        }

        /// <summary>
        /// Immunity is checked first, so an immune target returns 0 before the minimum chance or
        /// any multiplier is applied. Only mechs get a structure-based base. Every other unit type
        /// starts at 0, so its result is the minimum crit chance times the multiplier.
        /// </summary>
        public float GetCritChance(ICombatant target, ChassisLocations hitLocation, Weapon weapon, bool shouldLog = false)
        {
            if (target.StatCollection.GetValue<bool>("CriticalHitImmunity"))
            {
                if (attackLogger.IsDebugEnabled)
                {
                    attackLogger.LogDebug(string.Format("[GetCritChance] CriticalHitImmunity!"));
                }
                return 0.0f; // Immune to crits.
            }

            float baseCritChance = 0.0f;
            float critMultiplier = 0.0f;
            
            if (target.UnitType == UnitType.Mech)
            {
                baseCritChance = GetBaseCritChance((Mech)target, hitLocation, shouldLog);
            }

            // Example with hypothetical values: a mech location at full structure has base 0. With
            // a MinCritChance of 0.1 and a multiplier of 1.5, the result is 0.1 * 1.5 = 0.15.
            baseCritChance = Mathf.Max(baseCritChance, combat.Constants.ResolutionConstants.MinCritChance);
            critMultiplier = GetCritMultiplier(target, weapon, shouldLog);

            if (attackLogger.IsDebugEnabled && shouldLog)
            {
                attackLogger.LogDebug(string.Format("[GetCritChance] base = {0}, multiplier = {1}!", baseCritChance, critMultiplier));
            }

            return baseCritChance * critMultiplier;
        }

        public float GetBaseCritChance(Mech target, ChassisLocations hitLocation, bool shouldLog)
        {
            if (attackLogger.IsDebugEnabled && shouldLog)
            {
                attackLogger.LogDebug(string.Format("Location Current Structure = {0}, Location Max Structure = {1}", target.GetCurrentStructure(hitLocation), target.GetMaxStructure(hitLocation)));
            }

            // Full current structure gives 0 and no remaining structure gives 1, so the chance
            // grows as the location is worn down.
            return 1.0f - (target.GetCurrentStructure(hitLocation) / target.GetMaxStructure(hitLocation));
        }

        /// <summary>
        /// Vehicle counterpart of the mech overload, using the same formula. GetCritChance does not
        /// call it, and it does no logging.
        /// </summary>
        public float GetBaseCritChance(Vehicle target, VehicleChassisLocations hitLocation)
        {
            return 1.0f - (target.GetCurrentStructure(hitLocation) / target.GetMaxStructure(hitLocation));
        }

        public float GetCritMultiplier(ICombatant target, Weapon weapon, bool shouldLog)
        {
            // Player-controlled attackers use a side factor of 1 and all others use the configured
            // constant. Example with hypothetical values: an AI constant of 0.8, a weapon
            // multiplier of 1.5 and a target stat of 1 give 0.8 * 1.5 * 1 = 1.2.
            float baseMultiplier = (weapon.parent.team.PlayerControlsTeam) ? 1.0f : combat.Constants.ResolutionConstants.AICritChanceBaseMultiplier;
            float weaponModier = GetWeaponMultiplier(weapon);
            float targetEffectModifier = GetTargetEffectMutliplier(target);

            float critMultiplier = baseMultiplier * weaponModier * targetEffectModifier;

            if (attackLogger.IsDebugEnabled && shouldLog)
            {
                attackLogger.LogDebug(string.Format("[GetCritMultiplier]baseMultiplier = {0}, weaponModier = {1}, targetEffectModifier = {2}", baseMultiplier, weaponModier, targetEffectModifier));
            }
            // A negative product is raised to 0, so the multiplier handed to GetCritChance is
            // never negative.
            if (critMultiplier < 0)
                critMultiplier = 0;

            return critMultiplier;
        }

        public string GetCritMultiplierDescription(ICombatant target, Weapon weapon)
        {
            string description = "";

            float baseMult = (weapon.parent.team.PlayerControlsTeam) ? 1.0f : combat.Constants.ResolutionConstants.AICritChanceBaseMultiplier;
            float weaponMult = GetWeaponMultiplier(weapon);
            float targetEffectMult = GetTargetEffectMutliplier(target);

            // The WEAPON entry shows the side factor and the weapon multiplier combined. The +#;-#
            // pattern prints a sign and the value rounded to a whole number.
            description = string.Format("{0}WEAPON {1:+#;-#}; ", description, (baseMult * weaponMult));

            // The target-effect entry is left out when its multiplier is close to zero.
            if (!ZENVORIA.Math.NvMath.FloatIsNearZero(targetEffectMult))
            {
                description = string.Format("{0}TARGET EFFECTS {1:+#;-#}; ", description, targetEffectMult);
            }

            float result = (baseMult * weaponMult * targetEffectMult);
            if (result < 0)
                result = 0;

            // The clamped product is recomputed here and compared with GetCritMultiplier, called
            // with logging off. A change made to one of the two methods but not the other shows up
            // as a logged error.
            if (!ZENVORIA.Math.NvMath.FloatsAreEqual(GetCritMultiplier(target, weapon, false), result))
            {
                attackLogger.LogError("ERROR!!! breakdown of Crit Chance Modifier didn't match actual Crit Chance Modifier. Check CritChanceRules!");
            }

            return description;
        }

        public float GetWeaponMultiplier(Weapon weapon)
        {
            return weapon.CriticalChanceMultiplier;
        }

        public float GetTargetEffectMutliplier(ICombatant target)
        {
            return target.StatCollection.GetValue<float>("CriticalHitChanceReceivedMultiplier");
        }
    }
}
