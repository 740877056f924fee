/*
 * Serializable enum of region occupation tests with explicit values: INVALID_UNSET 0, AllOccupy 1,
 * NoneOccupy 2, SomeOccupy 3.
 */
using BattleTech.Serialization;

namespace BattleTech.Framework
{
    [SerializableEnum("RegionOccupationEvaluationType")]
    public enum RegionOccupationEvaluationType
    {
        INVALID_UNSET = 0,
        AllOccupy = 1,
        NoneOccupy = 2,
        SomeOccupy = 3
    }
}
