using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// Picks the kind of physical blow a mech throws and the animation height it plays at.
    /// </summary>
    public class MeleeRules
    {
        private CombatGameState combat;

        public MeleeRules(CombatGameState combat)
        {
            this.combat = combat;
        }

        /// <summary>
        /// Targets that are not standing mechs (vehicles, turrets, prone mechs) are stomped. A
        /// standing mech gets a punch, a kick or a tackle, each on a third of the roll (0 to 1).
        /// </summary>
        public MeleeAttackType SelectRandomMeleeAttack(Mech attacker, Vector3 attackPosition, ICombatant target, float roll)
        {
            Mech targetMech = target as Mech;
            if (targetMech == null || targetMech.IsProne)
            {
                return MeleeAttackType.Stomp;
            }
            if (roll < 1f / 3f)
            {
                return MeleeAttackType.Punch;
            }
            return roll < 2f / 3f ? MeleeAttackType.Kick : MeleeAttackType.Tackle;
        }

        /// <summary>
        /// 0 is low (kick, stomp), 1 is body height (tackle, charge) and 2 is high (punch,
        /// melee weapon, anything else).
        /// </summary>
        public int GetMeleeHeightFromAttackType(MeleeAttackType attackType)
        {
            switch (attackType)
            {
                case MeleeAttackType.Kick:
                case MeleeAttackType.Stomp:
                    return 0;
                case MeleeAttackType.Tackle:
                case MeleeAttackType.Charge:
                    return 1;
                default:
                    return 2;
            }
        }
    }
}
