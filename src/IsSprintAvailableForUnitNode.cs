/*
 * Leaf node that succeeds when the unit can sprint and is not an unsteady mech.
 */
using BattleTech;

internal class IsSprintAvailableForUnitNode : LeafBehaviorNode
{
    public IsSprintAvailableForUnitNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
        // Let AI know that unsteady mechs cannot sprint this turn
        bool isUnsteady = false;
        // For units that are not mechs, isUnsteady stays false, so CanSprint alone decides.
        if (unit is Mech mech)
        {
            isUnsteady = mech.IsUnsteady;
        }
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(unit.CanSprint && !isUnsteady);
    }
}
