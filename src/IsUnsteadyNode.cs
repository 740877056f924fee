/*
 * Leaf node that succeeds when the unit is unsteady and fails otherwise, logging the outcome
 * either way.
 */
using BattleTech;

internal class IsUnsteadyNode : LeafBehaviorNode
{
    public IsUnsteadyNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
        // The flag is read from the unit itself, so any actor type can pass, not only mechs.
        if (unit.IsUnsteady)
        {
            LogAI("unit is labelled as being unsteady. Success.");
            return new BehaviorTreeResults(BehaviorNodeState.Success);
        }

        LogAI("unit is not labelled as being unsteady. Failing.");
        return new BehaviorTreeResults(BehaviorNodeState.Failure);
    }
}
