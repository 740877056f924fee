/*
 * Rebuilds the tree's shared enemy list from the units this unit has detected, keeping only living
 * enemies the tree does not ignore, and always reports Success, even when the list ends up empty.
 */
using BattleTech;
using System.Collections.Generic;

/// <summary>
/// Finds all detected enemies that are not ignored.
/// </summary>
class FindDetectedEnemiesNode : LeafBehaviorNode
{
    public FindDetectedEnemiesNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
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
            if (!combatant.IsDead && tree.unit.IsEnemy(combatant) && !tree.IsTargetIgnored(combatant))
            {
                newEnemies.Add(combatant);
            }
        }

        // The old list was already cleared in place, so any holder of that reference sees it
        // empty, while the tree now points at the new list.
        tree.enemyUnits = newEnemies;



        return new BehaviorTreeResults(BehaviorNodeState.Success);
        
    }
}
