/*
 * Leaf that succeeds when the tree reports priority targets and fails otherwise, through the
 * boolean-to-result helper.
 */
using BattleTech;

class HasPriorityTargetNode : LeafBehaviorNode
{

    public HasPriorityTargetNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(this.tree.HasPriorityTargets());
    }
}
