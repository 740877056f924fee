/*
 * Serializable enum of contract difficulties; INVALID_UNSET is 0, and Easy, Medium and Hard are
 * spaced at 2, 5 and 8.
 */
using BattleTech.Serialization;

namespace BattleTech.Framework
{
    [SerializableEnum("ContractDifficulty")]
    public enum ContractDifficulty
    {
        INVALID_UNSET,
        Easy = 2,
        Medium = 5,
        Hard = 8
    }
}
