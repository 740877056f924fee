using BattleTech.Serialization;

namespace BattleTech
{
    /// <summary>
    /// Which behaviour tree a unit runs. INVALID_UNSET is 0, so an unset field means "no tree chosen".
    /// </summary>
    [SerializableEnum("BehaviorTreeIDEnum")]
    public enum BehaviorTreeIDEnum
    {
        INVALID_UNSET,
        CoreAITree,
        DoNothingTree,
        FollowRouteAITree,
        FleeAITree,
        PatrolAndShootAITree,
        TutorialSprintAITree,
        FollowRouteOppFireAITree,
        PanzyrAITree
    }

    /// <summary>
    /// Where BehaviorTree.AddMessageToDebugContext sends a message.
    /// </summary>
    public enum AIDebugContext
    {
        Shoot
    }

    /// <summary>
    /// Active abilities the AI can order a unit to use.
    /// </summary>
    public enum ActiveAbilityID
    {
        SensorLock
    }
}
