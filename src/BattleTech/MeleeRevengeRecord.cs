/*
 * Pairs an attacking mech with an attack phase number; only the phase is marked for save-game
 * serialization.
 */
using BattleTech.Serialization;

namespace BattleTech
{
    [SerializableContract("MeleeRevengeRecord")]
    public struct MeleeRevengeRecord
    {
        public Mech attacker;
        [SerializableMember(SerializationTarget.SaveGame)]
        public int attackPhase;

        public MeleeRevengeRecord(Mech attacker, int attackPhase)
        {
            this.attacker = attacker;
            this.attackPhase = attackPhase;
        }
    }
}
