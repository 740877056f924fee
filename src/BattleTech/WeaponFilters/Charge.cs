/*
 * Lists a mech's weapons usable in a charge: copies its weapons and removes those that won't fire,
 * those that are disabled when checkIsEnabled is set, and those whose category can't be used in
 * melee.
 */
using BattleTech;
using System.Collections.Generic;

namespace BattleTech.WeaponFilters {
    public static class Charge {
        private static bool _checkIsEnabled;

        public static List<Weapon> Filter(Mech mech, bool addMeleeWeapon, bool addDFAWeapon, bool checkIsEnabled) {
            _checkIsEnabled = checkIsEnabled;
            List<Weapon> charges = new List<Weapon>(mech.Weapons);
            charges.RemoveAll(RemoveDelegate);
            // The melee and DFA weapons are appended after filtering, so they skip these checks.
            if (addMeleeWeapon) {
                charges.Add(mech.MeleeWeapon);
            }
            if (addDFAWeapon) {
                charges.Add(mech.DFAWeapon);
            }
            return charges;
        }

        private static bool RemoveDelegate(Weapon weapon) {
            return !weapon.WillFire || (_checkIsEnabled && !weapon.IsEnabled) || !weapon.WeaponCategoryValue.CanUseInMelee;
        }
    }
}
