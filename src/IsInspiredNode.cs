/*
 * Leaf node that succeeds only for a mech that is fury inspired; any unit that is not a mech fails
 * without its inspiration being checked.
 */
using BattleTech;

internal class IsInspiredNode : LeafBehaviorNode
{
    public IsInspiredNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
        Mech mech = unit as Mech;
        if (mech == null)
        {
            return new BehaviorTreeResults(BehaviorNodeState.Failure);
        }
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(mech.IsFuryInspired);
    }
}
