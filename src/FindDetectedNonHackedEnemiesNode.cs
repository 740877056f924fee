/*
 * Rebuilds the tree's shared enemy list from units this unit has detected, dropping dead,
 * non-enemy and ignored ones, and returns Success even when none remain.
 */
using BattleTech;
using System.Collections.Generic;

/// <summary>
/// Finds all detected enemies that are not ignored.
/// </summary>
class FindDetectedNonHackedEnemiesNode : LeafBehaviorNode
{
    public FindDetectedNonHackedEnemiesNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {

        tree.enemyUnits.Clear();
        List<ICombatant> visUnits = AIUtil.GetDetectedUnitsForUnit(unit);

        List<ICombatant> newEnemies = new List<ICombatant>();
        for (int i = 0; i < visUnits.Count; i++)
        {
            ICombatant combatant = visUnits[i];
            // All three checks must pass; an empty detection list leaves enemyUnits empty.
            if (!combatant.IsDead && tree.unit.IsEnemy(combatant) && !tree.IsTargetIgnored(combatant))
            {
                newEnemies.Add(combatant);
            }
        }

        tree.enemyUnits = newEnemies;



        return new BehaviorTreeResults(BehaviorNodeState.Success);

    }
}
