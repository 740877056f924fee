namespace BattleTech
{
    /// <summary>
    /// Something AI orders can be given to: a unit, a lance or a team.
    /// </summary>
    public interface IAIOrderEndpoint
    {
        void IssueAIOrder(AIOrder order);

        void ResetBehaviorVariables();

        void SetBehaviorTree(BehaviorTreeIDEnum behaviorTreeID);

        void AddTargetPriorityRecord(ITargetPriorityRecord targetPriorityRecord);
    }
}
