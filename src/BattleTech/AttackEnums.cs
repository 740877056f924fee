/*
 * Defines the attack direction and source limb enums.
 */
namespace BattleTech
{
    using BattleTech.Serialization;

    [SerializableEnum("AttackDirection")]
    public enum AttackDirection
    {
        None = 0,
        FromFront = 1,
        FromLeft = 2,
        FromRight = 3,
        FromBack = 4,
        FromTop = 5,
        ToProne = 6,
        /// <summary>
        /// FromBottom is an alias of ToProne, so both hold 6 and compare equal.
        /// </summary>
        FromBottom = ToProne,
        FromArtillery = 7,
    }

    public enum AttackSourceLimb
    {
        Torso = 0,
        LeftArm = 1,
        RightArm = 2,
    }
}
