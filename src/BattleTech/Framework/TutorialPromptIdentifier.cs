/*
 * Serializable enum of tutorial prompts, numbered implicitly from None = 0 to Evasive = 13. The
 * values follow declaration order, so inserting a member in the middle shifts the number of every
 * later member.
 */
using BattleTech.Serialization;

namespace BattleTech.Framework
{
    [SerializableEnum("TutorialPromptIdentifier")]
    public enum TutorialPromptIdentifier
    {
        None = 0,
        Movement,
        Firing,
        Melee,
        MoraleAttack,
        MoraleDefend,
        MovementStageTwo,
        InterleaveIntro,
        MoraleGeneral,
        NonInterleaveIntro,
        MoraleGeneralStageTwo,
        CameraStageOne,
        CameraStageTwo,
        Evasive
    }
}
