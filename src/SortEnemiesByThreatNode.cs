/*
 * Hands the tree's enemy list to the threat sort and then logs each entry with its index, always
 * reporting Success.
 */
using BattleTech;

class SortEnemiesByThreatNode : LeafBehaviorNode
{
    public SortEnemiesByThreatNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {

    }

    protected override BehaviorTreeResults Tick()
    {
        // Works on whatever an earlier find node left in enemyUnits; an empty list logs only the
        // header line.
        AIThreatUtil.SortHostileUnitsByThreat(unit, tree.enemyUnits);


        AIUtil.LogAI(string.Format("Enemy Units Sorted By Threat"), unit, "AI.DecisionMaking");
        for (int i = 0; i < tree.enemyUnits.Count; i++) {
            AIUtil.LogAI(string.Format("{0} - {1}", i,tree.enemyUnits[i].LogDisplayName), unit, "AI.DecisionMaking");

        }

        return new BehaviorTreeResults(BehaviorNodeState.Success);
    }
}
