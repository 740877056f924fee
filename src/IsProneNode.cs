/*
 * Leaf node that succeeds when the unit is a prone mech; any other unit type fails with a log
 * line.
 */
using BattleTech;

internal class IsProneNode : LeafBehaviorNode
{
    public IsProneNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
        // This line is logged on every tick, before the type check.
        LogAI("IsProne running");
        BehaviorTreeResults result;

        Mech mech = unit as Mech;
        if (mech == null)
        {
            LogAI("unit is not a mech, cannot be prone. Failing.");
            result = new BehaviorTreeResults(BehaviorNodeState.Failure);
        }
        else
        {
            result = BehaviorTreeResults.BehaviorTreeResultsFromBoolean(mech.IsProne);
        }
        return result;
    }
}
