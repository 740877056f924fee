/*
 * Leaf that always reports inspiration as unavailable, returning Failure whatever the unit or its
 * state.
 */
using BattleTech;

internal class InspireAvailableNode : LeafBehaviorNode {
    public InspireAvailableNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) {

    }
    protected override BehaviorTreeResults Tick() {
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(false);
    }
}
