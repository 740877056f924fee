/*
 * Filters a weapon list for an attack on one target. Melee-category weapons are always kept. Any
 * other weapon is kept only if it will fire, will fire at the target and, when checkIsEnabled is
 * set, is enabled. The target and flag reach RemoveAll's predicate through static fields set just
 * before the call.
 */
using System.Collections.Generic;

namespace BattleTech.WeaponFilters {
    public static class GenericAttack {
        private static bool _checkIsEnabled;
        private static ICombatant _target;

        public static List<Weapon> Filter(AbstractActor abstractActor, ICombatant target, bool checkIsEnabled) {
            return Filter(abstractActor.Weapons, target, checkIsEnabled);
        }
        public static List<Weapon> Filter(List<Weapon> weaponSubset, ICombatant target, bool checkIsEnabled) {
            _target = target;
            _checkIsEnabled = checkIsEnabled;
            List<Weapon> weapons = new List<Weapon>(weaponSubset);
            weapons.RemoveAll(RemoveDelegate);
            _target = null;
            return weapons;
        }

        private static bool RemoveDelegate(Weapon weapon) {
            return !(weapon.WeaponCategoryValue.IsMelee || 
                   (weapon.WillFire && weapon.WillFireAtTarget(_target) &&
                     (!_checkIsEnabled || weapon.IsEnabled)));
        }
    }
}
