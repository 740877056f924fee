/*
 * Rebuilds the tree's enemy list from units visible to this unit, keeping living enemies only;
 * unlike the detected-enemy nodes it does not skip ignored targets.
 */
using BattleTech;
using System.Collections.Generic;

/// <summary>
/// Finds all visible enemies.
/// </summary>
class FindVisibleEnemiesNode : LeafBehaviorNode
{
    public FindVisibleEnemiesNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
        // Clearing first empties the previous list object in place, which any other holder of that
        // reference also sees.
        tree.enemyUnits.Clear();
        List<ICombatant> visUnits = AIUtil.GetVisibleUnitsForUnit(unit);

        List<ICombatant> newEnemies = new List<ICombatant>();
        for (int i = 0; i < visUnits.Count; i++)
        {
            ICombatant combatant = visUnits[i];
            if (!combatant.IsDead && tree.unit.IsEnemy(combatant))
            {
                newEnemies.Add(combatant);
            }
        }

        tree.enemyUnits = newEnemies;
  


        return new BehaviorTreeResults(BehaviorNodeState.Success);
    }
}
