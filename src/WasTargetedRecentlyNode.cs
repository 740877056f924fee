/*
 * Leaf that succeeds when the tree says this unit was targeted recently and fails otherwise; the
 * tree decides what counts as recent.
 */
using BattleTech;

class WasTargetedRecentlyNode : LeafBehaviorNode
{

    public WasTargetedRecentlyNode(string name, BehaviorTree tree, AbstractActor unit) : base(name,tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(this.tree.WasUnitTargetedRecently(unit));
    }
}
