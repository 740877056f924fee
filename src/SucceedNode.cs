/*
 * Leaf behavior-tree node whose every tick reports Success, ignoring the unit and tree state.
 */
using BattleTech;

internal class SucceedNode : LeafBehaviorNode {

	public SucceedNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) {
	}

	protected override BehaviorTreeResults Tick() {
		return new BehaviorTreeResults(BehaviorNodeState.Success);
	}
}
