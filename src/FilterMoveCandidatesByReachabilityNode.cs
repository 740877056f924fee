/*
 * Leaf node that always succeeds without reading or changing the tree's movement candidates, so
 * nothing is filtered out.
 */
using BattleTech;

internal class FilterMoveCandidatesByReachabilityNode : LeafBehaviorNode
{
    public FilterMoveCandidatesByReachabilityNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
        return new BehaviorTreeResults(BehaviorNodeState.Success);
    }
}
