/*
 * Leaf behavior-tree node whose every tick reports Failure, ignoring the unit and tree state.
 */
using BattleTech;

internal class FailNode : LeafBehaviorNode {

	public FailNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) {
	}

	protected override BehaviorTreeResults Tick() {
		return new BehaviorTreeResults(BehaviorNodeState.Failure);
	}
}
