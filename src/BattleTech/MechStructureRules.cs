/*
 * Encodes mech body layout. It converts between armor locations, which have separate rear torso
 * faces, and chassis locations. It also gives where damage passes through when a location is gone,
 * which arm depends on which torso, and which locations border each other. The remaining methods
 * turn damage levels on the weapon's location, the weapon itself, the head and the legs into
 * to-hit, guts and piloting modifiers. Several conversions cast directly between the two enums and
 * build results with |, so they rely on shared numeric values for front locations and on
 * ArmorLocation working as a bit set.
 */
namespace BattleTech
{
    public static class MechStructureRules
    {
        /// <summary>
        /// Front locations up to RightLeg are cast directly, which relies on equal numeric values
        /// in both enums. Each rear torso face maps to its torso, and anything else yields None.
        /// </summary>
        public static ChassisLocations GetChassisLocationFromArmorLocation(ArmorLocation armor)
        {
            if (armor <= ArmorLocation.RightLeg)
            {
                return (ChassisLocations)armor;
            }
            if (armor == ArmorLocation.LeftTorsoRear)
            {
                return ChassisLocations.LeftTorso;
            }
            if (armor == ArmorLocation.CenterTorsoRear)
            {
                return ChassisLocations.CenterTorso;
            }
            if (armor == ArmorLocation.RightTorsoRear)
            {
                return ChassisLocations.RightTorso;
            }
            return ChassisLocations.None;
        }

        /// <summary>
        /// Each torso maps to the union of its front and rear armor flags, so callers get both
        /// faces. Every other location is cast directly.
        /// </summary>
        public static ArmorLocation GetArmorFromChassisLocation(ChassisLocations location)
        {
            switch (location)
            {
                case ChassisLocations.CenterTorso:
                    return ArmorLocation.CenterTorso | ArmorLocation.CenterTorsoRear;

                case ChassisLocations.LeftTorso:
                    return ArmorLocation.LeftTorso | ArmorLocation.LeftTorsoRear;

                case ChassisLocations.RightTorso:
                    return ArmorLocation.RightTorso | ArmorLocation.RightTorsoRear;

                default:
                    return (ArmorLocation)location;
            }
        }

        /// <summary>
        /// Gives the next location inward once a location is destroyed. Arms and legs go to their
        /// side torso, or to its rear face when hit from behind. Side torsos go to the center
        /// torso, and rear side torsos to the center rear. Head and both center faces return None.
        /// </summary>
        public static ArmorLocation GetPassthroughLocation(ArmorLocation location, AttackDirection attackDirection)
        {
            switch (location)
            {
                case ArmorLocation.Head:
                    return ArmorLocation.None;

                case ArmorLocation.LeftTorso:
                case ArmorLocation.RightTorso:
                    return ArmorLocation.CenterTorso;

                case ArmorLocation.LeftArm:
                case ArmorLocation.LeftLeg:
                    {
                        if (attackDirection == AttackDirection.FromBack)
                        {
                            return ArmorLocation.LeftTorsoRear;
                        }
                        return ArmorLocation.LeftTorso;
                    }

                case ArmorLocation.RightArm:
                case ArmorLocation.RightLeg:
                    {
                        if (attackDirection == AttackDirection.FromBack)
                        {
                            return ArmorLocation.RightTorsoRear;
                        }
                        return ArmorLocation.RightTorso;
                    }

                case ArmorLocation.LeftTorsoRear:
                case ArmorLocation.RightTorsoRear:
                    return ArmorLocation.CenterTorsoRear;

                default:
                    return ArmorLocation.None;
            }
        }

        /// <summary>
        /// Only the side torsos have a dependent location, the arm on the same side. Every other
        /// location returns None.
        /// </summary>
        public static ChassisLocations GetDependentLocation(ChassisLocations location)
        {
            switch (location)
            {
                case ChassisLocations.LeftTorso:
                    {
                        return ChassisLocations.LeftArm;
                    }

                case ChassisLocations.RightTorso:
                    {
                        return ChassisLocations.RightArm;
                    }

                default:
                    return ChassisLocations.None;
            }
        }

        /// <summary>
        /// Returns the union of locations touching the given one. A torso's own rear face counts as
        /// adjacent, and the head borders all six torso faces. Combined flag inputs match no case
        /// and return None.
        /// </summary>
        public static ArmorLocation GetAdjacentLocations(ArmorLocation location)
        {
            switch (location)
            {
                case ArmorLocation.Head:
                    return ArmorLocation.LeftTorso | ArmorLocation.CenterTorso | ArmorLocation.RightTorso | ArmorLocation.LeftTorsoRear | ArmorLocation.CenterTorsoRear | ArmorLocation.RightTorsoRear;

                case ArmorLocation.LeftArm:
                    return ArmorLocation.LeftTorso | ArmorLocation.LeftTorsoRear;

                case ArmorLocation.LeftTorso:
                    return ArmorLocation.LeftArm | ArmorLocation.CenterTorso | ArmorLocation.LeftLeg | ArmorLocation.LeftTorsoRear;

                case ArmorLocation.CenterTorso:
                    return ArmorLocation.Head | ArmorLocation.LeftTorso | ArmorLocation.RightTorso | ArmorLocation.CenterTorsoRear;

                case ArmorLocation.RightTorso:
                    return ArmorLocation.CenterTorso | ArmorLocation.RightArm | ArmorLocation.RightLeg | ArmorLocation.RightTorsoRear;

                case ArmorLocation.RightArm:
                    return ArmorLocation.RightTorso | ArmorLocation.RightTorsoRear;

                case ArmorLocation.LeftLeg:
                    return ArmorLocation.LeftTorso | ArmorLocation.LeftTorsoRear;

                case ArmorLocation.RightLeg:
                    return ArmorLocation.RightTorso | ArmorLocation.RightTorsoRear;

                case ArmorLocation.LeftTorsoRear:
                    return ArmorLocation.LeftArm | ArmorLocation.LeftTorso | ArmorLocation.LeftLeg | ArmorLocation.CenterTorsoRear;

                case ArmorLocation.CenterTorsoRear:
                    return ArmorLocation.Head | ArmorLocation.CenterTorso | ArmorLocation.LeftTorsoRear | ArmorLocation.RightTorsoRear;

                case ArmorLocation.RightTorsoRear:
                    return ArmorLocation.RightTorso | ArmorLocation.RightArm | ArmorLocation.RightLeg | ArmorLocation.CenterTorsoRear;

                default:
                    return ArmorLocation.None;
            }
        }

        /// <summary>
        /// Sums the location and weapon-damage penalties; each is 0 when undamaged.
        /// </summary>
        public static float GetToHitModifier(Mech attacker, Weapon weapon)
        {
            return GetToHitModifierLocationDamage(attacker, weapon) + GetToHitModifierWeaponDamage(attacker, weapon);
        }

        public static float GetToHitModifierLocationDamage(Mech attacker, Weapon weapon)
        {
            float toHitModifier = 0f;

            // Casts weapon.Location to ChassisLocations, which relies on the two enums sharing
            // numeric values for mount locations.
            ChassisLocations location = (ChassisLocations)weapon.Location;
            LocationDamageLevel locationDamageLevel = attacker.GetLocationDamageLevel(location);
            // Penalized gives the minor constant and NonFunctional the major one; any other level
            // leaves 0.
            if (locationDamageLevel == LocationDamageLevel.Penalized)
            {
                toHitModifier = attacker.Combat.Constants.ToHit.ToHitSelfWeaponLocationDamagedMinor;
            }
            else if (locationDamageLevel == LocationDamageLevel.NonFunctional)
            {
                toHitModifier = attacker.Combat.Constants.ToHit.ToHitSelfWeaponLocationDamagedMajor;
            }

            return toHitModifier;
        }

        public static float GetToHitModifierWeaponDamage(Mech attacker, Weapon weapon)
        {
            // Misaligned and Penalized weapons share one penalty constant; other damage levels add
            // nothing here.
            if (weapon.DamageLevel == ComponentDamageLevel.Misaligned ||
                weapon.DamageLevel == ComponentDamageLevel.Penalized)
            {
                return attacker.Combat.Constants.ToHit.ToHitSelfWeaponDamaged;
            }
            return 0f;
        }

        /// <summary>
        /// The guts modifier depends on head damage alone: the minor constant for Penalized, the
        /// major one for NonFunctional, otherwise 0.
        /// </summary>
        public static float GetGutsTestModifier(Mech mech)
        {
            float gutsTestModifier = 0f;

            LocationDamageLevel locationDamageLevel = mech.GetLocationDamageLevel(ChassisLocations.Head);
            if (locationDamageLevel == LocationDamageLevel.Penalized)
            {
                gutsTestModifier = mech.Combat.Constants.PilotingConstants.GutsPenaltyFromHeadDamageMinor;
            }
            else if (locationDamageLevel == LocationDamageLevel.NonFunctional)
            {
                gutsTestModifier = mech.Combat.Constants.PilotingConstants.GutsPenaltyFromHeadDamageMajor;
            }
            return gutsTestModifier;
        }

        /// <summary>
        /// Each leg adds 1 when Penalized and 2 when NonFunctional, so the total runs from 0 to 4;
        /// for example, one penalized and one destroyed leg give 3. These are literal values, not
        /// combat constants.
        /// </summary>
        public static float GetPilotingTestModifier(Mech mech)
        {
            float pilotingTestModifier = 0f;

            LocationDamageLevel locationDamageLevel = mech.GetLocationDamageLevel(ChassisLocations.LeftLeg);
            if (locationDamageLevel == LocationDamageLevel.Penalized)
            {
                pilotingTestModifier += 1f;
            }
            else if (locationDamageLevel == LocationDamageLevel.NonFunctional)
            {
                pilotingTestModifier += 2f;
            }

            locationDamageLevel = mech.GetLocationDamageLevel(ChassisLocations.RightLeg);
            if (locationDamageLevel == LocationDamageLevel.Penalized)
            {
                pilotingTestModifier += 1f;
            }
            else if (locationDamageLevel == LocationDamageLevel.NonFunctional)
            {
                pilotingTestModifier += 2f;
            }

            return pilotingTestModifier;
        }
    }
}
