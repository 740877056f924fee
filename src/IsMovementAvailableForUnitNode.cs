/*
 * Leaf node that succeeds only for an operational, non-turret unit that has not moved this round.
 */
using BattleTech;

internal class IsMovementAvailableForUnitNode : LeafBehaviorNode {
	
	public IsMovementAvailableForUnitNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) {
	}

	protected override BehaviorTreeResults Tick() {
		// Turrets fail before the other checks are made.
		if (this.unit is Turret) {
			return new BehaviorTreeResults(BehaviorNodeState.Failure);
		} else
		if (this.unit.IsOperational && !this.unit.HasMovedThisRound) {
			return new BehaviorTreeResults(BehaviorNodeState.Success);
		} else {
			return new BehaviorTreeResults(BehaviorNodeState.Failure);
		}
	}
}
