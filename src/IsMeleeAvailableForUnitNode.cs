/*
 * Leaf node that reports melee as available whenever the unit is operational; no target, range or
 * weapon condition is checked.
 */
using BattleTech;

internal class IsMeleeAvailableForUnitNode : LeafBehaviorNode
{
    public IsMeleeAvailableForUnitNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
        if (unit.IsOperational)
            return new BehaviorTreeResults(BehaviorNodeState.Success);
        return new BehaviorTreeResults(BehaviorNodeState.Failure);
    }
}
