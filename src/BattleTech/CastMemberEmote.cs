/*
 * Enumerates serializable emotes; INVALID_UNSET takes zero, so an unassigned value reads as unset.
 */
namespace BattleTech
{
    using BattleTech.Serialization;

    [SerializableEnum("CastMemberEmote")]
    public enum CastMemberEmote
    {
        INVALID_UNSET = 0,
        Default = 1,
        Happy = 2,
        Sad = 3,
        Angry = 4,
    }
}
