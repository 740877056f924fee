/*
 * Behavior-tree leaf that succeeds when any living enemy of the unit could get behind it, and
 * fails otherwise.
 */
using BattleTech;
using System.Collections.Generic;

internal class AnyHostileBehindMeNode : LeafBehaviorNode {
    public AnyHostileBehindMeNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) {

    }
    protected override BehaviorTreeResults Tick() {
        // The enemy list is rebuilt on each tick from every actor in the combat, keeping only
        // actors that are alive and whose team is hostile to this unit's team.
        List<AbstractActor> enemyUnits = new List<AbstractActor>();
        for (int i = 0; i < unit.Combat.AllActors.Count; i++) {
            AbstractActor actor = unit.Combat.AllActors[i];
            if (!actor.IsDead) {
                if (actor.team.IsEnemy(unit.team)) {
                    enemyUnits.Add(actor);
                }
            }
        }
        // The positional test is left to AITeam.CanAnyUnitsFromListGetBehindUnit, and its boolean
        // becomes Success or Failure.
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(AITeam.CanAnyUnitsFromListGetBehindUnit(unit, enemyUnits));
    }

}
