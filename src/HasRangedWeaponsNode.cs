/*
 * Leaf node that succeeds when the unit has at least one weapon able to fire now.
 */
using BattleTech;

internal class HasRangedWeaponsNode : LeafBehaviorNode {

	public HasRangedWeaponsNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) {
	}

	protected override BehaviorTreeResults Tick() {
		// Stops at the first weapon whose CanFire is true; an empty list falls through to false.
		for (int i = 0; i < unit.Weapons.Count; i++) {
			if (unit.Weapons[i].CanFire) {
				return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(true);
			}
		}
		return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(false);
	}
}
