/*
 * Declares three serializable AI enums for mood, personality and skill, each with Undefined at 0,
 * so an unset or default value reads as Undefined.
 */
namespace BattleTech
{
    using BattleTech.Serialization;

    [SerializableEnum("AIMood")]
    public enum AIMood
    {
        Undefined,
        Defensive,
        Aggressive,
        SensorLocking,
        Ruthless,
    }

    [SerializableEnum("AIPersonality")]
    public enum AIPersonality
    {
        Undefined,
        Disciplined,
        Aggressive,
        QAPersonality,
    }

    [SerializableEnum("AISkillID")]
    public enum AISkillID
    {
        Undefined,
        Reckless,
    }
}
