/*
 * Turns a pilot's skill and a sum of penalty modifiers into a chance for piloting tests and guts
 * tests, with every tuning number read from the constants of the combat state stored at
 * construction. Each test multiplies a base chance, floor + skill / divisor, by a multiplier 1 -
 * sum / (sum + modifier divisor), so a larger modifier sum lowers the chance. Piloting modifiers
 * come from a missed death-from-above context, centre-torso and leg damage, and stability above a
 * floor. Guts modifiers come from head damage. Both effects hooks return zero. A companion method
 * renders the nonzero piloting modifiers as text.
 */
using System;
using UnityEngine;

namespace BattleTech
{
    public class PilotingRules
    {
        private readonly CombatGameState combat;

        public PilotingRules(CombatGameState combat)
        {
            this.combat = combat;
        }


        /// <summary>
        /// Worked example: floor 0.3, Piloting 6, divisor 20 gives base 0.6; a modifier sum of 3
        /// with divisor 7 gives 1 - 3/10 = 0.7, so the chance is 0.42. The result is not clamped.
        /// </summary>
        public float GetPilotingTestChance(Mech mech, PilotingCheckContext context)
        {
            Pilot pilot = mech.GetPilot();
            float baseChance = this.GetPilotingBaseChance(pilot);
            float multiplier = this.GetPilotingMultiplier(mech, pilot, context);
            return baseChance * multiplier;
        }

        public float GetPilotingBaseChance(Pilot pilot)
        {
            float floor = combat.Constants.PilotingConstants.PilotingBaseFloor;
            // With no pilot the skill counts as 1, so the base chance is floor + 1 / divisor.
            float piloting = pilot == null ? 1.0f : pilot.Piloting;
            float divisor = combat.Constants.PilotingConstants.PilotingDivisor;
            return floor + piloting/divisor;
        }

        public float GetPilotingMultiplier(Mech mech, Pilot pilot, PilotingCheckContext context)
        {
            // An incapacitated pilot forces the multiplier, and so the whole chance, to zero
            // before any modifiers are summed.
            if (pilot != null && pilot.IsIncapacitated)
            {
                return 0.0f;
            }
            float sum = GetAllPilotingModifiers(mech, pilot, context);

            // Aggregate the modifiers using the CBT method
            float modifierDivisor = combat.Constants.PilotingConstants.PilotingModifierDivisor;
            // A sum of 0 gives multiplier 1; a sum equal to the divisor halves the chance; growing
            // sums push the multiplier toward 0.
            return 1f - (sum / (sum + modifierDivisor));
        }

        public float GetAllPilotingModifiers(Mech mech, Pilot pilot, PilotingCheckContext context)
        {
            float sum = 0.0f;

            // The death-from-above constant is added only in the DFAFailure context, and the same
            // condition gates its entry in the description method.
            if (context == PilotingCheckContext.DFAFailure)
            {
                sum += combat.Constants.ResolutionConstants.DFAMissedPilotingModifier;
            }

            float damageModifier = GetPilotingDamageModifiers(mech);

            float stabilityModifier = GetStabilityAmountModifier(mech);

            float effectsModifier = GetPilotingEffectsModifiers(mech);

            return sum + damageModifier + stabilityModifier + effectsModifier;
        }

        /// <summary>
        /// Recomputes the same three modifiers as GetAllPilotingModifiers, so the text matches the
        /// summed value. Each value is cast to int, truncating a fraction such as 2.7 to 2, and is
        /// shown with an explicit sign and a "; " separator.
        /// </summary>
        public string GetAllPilotingModifiersDescription(Mech mech, Pilot pilot, PilotingCheckContext context)
        {
            string ret = "";

            if (context == PilotingCheckContext.DFAFailure)
            {
                ret = $"{ret}DFA FAILURE {(int)combat.Constants.ResolutionConstants.DFAMissedPilotingModifier:+#;-#}; ";
            }

            float damageModifier = GetPilotingDamageModifiers(mech);

            float stabilityModifier = GetStabilityAmountModifier(mech);

            float effectsModifier = GetPilotingEffectsModifiers(mech);

            // Modifiers within the near-zero tolerance are left out of the text; the DFA entry has
            // no such check.
            if (!ZENVORIA.Math.NvMath.FloatIsNearZero(damageModifier))
            {
                ret = $"{ret}STRUCTURE DAMAGE {(int)damageModifier:+#;-#}; ";
            }

            if (!ZENVORIA.Math.NvMath.FloatIsNearZero(stabilityModifier))
            {
                ret = $"{ret}INSTABILITY AMOUNT {(int)stabilityModifier:+#;-#}; ";
            }

            if (!ZENVORIA.Math.NvMath.FloatIsNearZero(effectsModifier))
            {
                ret = $"{ret}EFFECTS {(int)effectsModifier:+#;-#}; ";
            }
            return ret;
        }

        public float GetPilotingDamageModifiers(Mech mech)
        {
            float modifier = 0;

            // Only a Penalized centre torso contributes; other damage levels there add nothing.
            if (mech.GetLocationDamageLevel(ChassisLocations.CenterTorso) == LocationDamageLevel.Penalized)
            {
                modifier = combat.Constants.PilotingConstants.PilotingDamageCTPenalizedModifier;
            }

            // Each leg is scored on its own, so two nonfunctional legs add the nonfunctional
            // constant twice.
            float leftLeg = 0;
            LocationDamageLevel leftLegDamage = mech.GetLocationDamageLevel(ChassisLocations.LeftLeg);
            if (leftLegDamage == LocationDamageLevel.Penalized)
            {
                leftLeg = combat.Constants.PilotingConstants.PilotingDamageLegPenalizedModifier;
            }
            else if (leftLegDamage == LocationDamageLevel.NonFunctional)
            {
                leftLeg = combat.Constants.PilotingConstants.PilotingDamageLegNonfunctionalModifier;
            }

            float rightLeg = 0;
            LocationDamageLevel rightLegDamage = mech.GetLocationDamageLevel(ChassisLocations.RightLeg);
            if (rightLegDamage == LocationDamageLevel.Penalized)
            {
                rightLeg = combat.Constants.PilotingConstants.PilotingDamageLegPenalizedModifier;
            }
            else if (rightLegDamage == LocationDamageLevel.NonFunctional)
            {
                rightLeg = combat.Constants.PilotingConstants.PilotingDamageLegNonfunctionalModifier;
            }

            return modifier + leftLeg + rightLeg;
        }

        public float GetStabilityAmountModifier(Mech mech)
        {
            float modifier = 0;
            float instability = mech.StabilityPercentage;
            // Only stability above the floor counts. For example, 0.75 with floor 0.5 leaves 0.25;
            // that becomes 25 points, truncated to an int, and with divisor 5 the modifier is 5.
            // At or below the floor the result is 0.
            instability -= combat.Constants.PilotingConstants.InstabilityModifierFloor;
            if (instability > 0.0f)
            {
                instability *= 100.0f;
                modifier = (int)instability / combat.Constants.PilotingConstants.InstabilityModifierDivisor;
            }

            return modifier;
        }

        /// <summary>
        /// Returns zero, so effects never change the piloting sum or the description.
        /// </summary>
        public float GetPilotingEffectsModifiers(AbstractActor actor)
        {
            return 0f;
        }


        /// <summary>
        /// Same shape as the piloting chance, but with no incapacitation check and no context.
        /// </summary>
        public float GetGutsTestChance(AbstractActor actor)
        {
            Pilot pilot = actor.GetPilot();
            float baseChance = this.GetGutsBaseChance(pilot);
            float multiplier = this.GetGutsMultiplier(actor, pilot);
            return baseChance * multiplier;
        }

        public float GetGutsBaseChance(Pilot pilot)
        {
            float floor = combat.Constants.PilotingConstants.GutsBaseFloor;
            // A missing pilot counts as Guts 1, as in the piloting base chance.
            float guts = pilot == null ? 1.0f : pilot.Guts;
            float divisor = combat.Constants.PilotingConstants.GutsDivisor;
            return floor + guts / divisor;
        }

        public float GetGutsMultiplier(AbstractActor actor, Pilot pilot)
        {
            float sum = GetAllGutsModifiers(actor, pilot);
            
            float modifierDivisor = combat.Constants.PilotingConstants.GutsModifierDivisor;
            // Uses the same aggregation as piloting, but with its own divisor constant.
            return 1f - (sum / (sum + modifierDivisor));
        }

        public float GetAllGutsModifiers(AbstractActor actor, Pilot pilot)
        {
            float damageModifier = GetGutsDamageModifiers(actor);
            float effectModifier = GetGutsEffectsModifiers(actor);
            return damageModifier + effectModifier;
        }

        public float GetGutsDamageModifiers(AbstractActor actor)
        {
            float modifier = 0;
            // Actors that are not mechs get 0. For a mech, a Penalized head adds 1 and a
            // NonFunctional head adds 2; any other level adds nothing.
            Mech mech = actor as Mech;
            if (mech != null)
            {
                LocationDamageLevel locationDamageLevel = mech.GetLocationDamageLevel(ChassisLocations.Head);
                switch (locationDamageLevel)
                {
                    case LocationDamageLevel.Penalized:
                        modifier = 1f;
                        break;
                    case LocationDamageLevel.NonFunctional:
                        modifier = 2f;
                        break;
                }
            }
            return modifier;
        }

        /// <summary>
        /// Returns zero, so guts chances depend only on skill and head damage.
        /// </summary>
        public float GetGutsEffectsModifiers(AbstractActor actor)
        {
            return 0f;
        }
    }
}
