/*
 * Leaf that succeeds as soon as the unit has full line of sight to any enemy in its tree's enemy
 * list, and fails if none does.
 */
using BattleTech;

internal class HasLOSToAnyHostileNode : LeafBehaviorNode {
    public HasLOSToAnyHostileNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) {

    }
    protected override BehaviorTreeResults Tick() {
        for (int i = 0; i < unit.BehaviorTree.enemyUnits.Count; i++) {
            ICombatant combatant = unit.BehaviorTree.enemyUnits[i];
            AbstractActor target = combatant as AbstractActor;
            // Combatants that are not actors are skipped, because the visibility cache is queried
            // per actor.
            if (target != null) { 
                VisibilityLevelAndAttribution lineOfSight = unit.VisibilityCache.VisibilityToTarget(target);
                // Only LOSFull counts, and any lower visibility level is treated as no sight.
                if (lineOfSight.VisibilityLevel == VisibilityLevel.LOSFull) {
                    return new BehaviorTreeResults(BehaviorNodeState.Success);
                }
            }
        }
        // This is also the result when the enemy list is empty.
        return new BehaviorTreeResults(BehaviorNodeState.Failure);
    }
}
