/*
 * Serializable enum of region movement kinds; Both is 0 and the default, followed by Entered and
 * Exited.
 */
using BattleTech.Serialization;

namespace BattleTech.Framework
{
    [SerializableEnum("RegionMovementType")]
    public enum RegionMovementType
    {
        Both,
        Entered,
        Exited
    }
}
