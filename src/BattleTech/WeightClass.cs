/*
 * Serializable weight classes valued from 20 to 80 in steps of 20; 0, the default, matches no
 * member.
 */
using BattleTech.Serialization;

namespace BattleTech
{
    [SerializableEnum("WeightClass")]
    public enum WeightClass
    {
        ASSAULT = 80,
        HEAVY = 60,
        MEDIUM = 40,
        LIGHT = 20
    }
}
