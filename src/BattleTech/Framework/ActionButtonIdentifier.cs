/*
 * Serializable enum identifying action buttons and related UI or turn features by explicit,
 * contiguous values 0 to 25. None (0) is the default.
 */
using BattleTech.Serialization;

namespace BattleTech.Framework
{
    [SerializableEnum("ActionButtonIdentifier")]
    public enum ActionButtonIdentifier
    {
        None = 0,
        /// <summary>
        /// The values run in sequence and are not bit flags, so All (1) cannot be ORed with other
        /// members to form a set.
        /// </summary>
        All = 1,
        Fire = 2,
        Move = 3,
        Sprint = 4,
        Jump = 5,
        Ability1 = 6,
        Ability2 = 7,
        Ability3 = 8,
        Morale1 = 9,
        Morale2 = 10,
        EndBrace = 11,
        Eject = 12,
        Reserve = 13,
        NeutralTurns = 14,
        FriendlyTurns = 15,
        PanToNewContacts = 16,
        PilotInjuries = 17,
        EnemyTurns = 18,
        EnemyContact = 19,
        MinHeatTo90 = 20,
        DeathCamera = 21,
        Morale = 22,
        BonusHeatSinks = 23,
        Retreat = 24,
        Story1BShutdown = 25
    }
}
