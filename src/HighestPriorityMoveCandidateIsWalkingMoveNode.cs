/*
 * Leaf node that tests whether the first evaluation entry in the unit's influence map workspace
 * prefers a walking move, and fails with a log line when there are no entries.
 */
using BattleTech;

internal class HighestPriorityMoveCandidateIsWalkingMoveNode : LeafBehaviorNode
{
    public HighestPriorityMoveCandidateIsWalkingMoveNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
        if (unit.BehaviorTree.influenceMapEvaluator.WorkspaceEvaluationEntries == null)
        {
            LogAI("no move candidates, failing");
            return new BehaviorTreeResults(BehaviorNodeState.Failure);
        }
        if (unit.BehaviorTree.influenceMapEvaluator.WorkspaceEvaluationEntries.Count == 0)
        {
            LogAI("no move candidates, failing");
            return new BehaviorTreeResults(BehaviorNodeState.Failure);
        }

        // Only entry zero is examined and is taken as the highest priority candidate; any best
        // move type other than walking fails.
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(unit.BehaviorTree.influenceMapEvaluator.WorkspaceEvaluationEntries[0].GetBestMoveType() == MoveType.Walking);
    }
}
