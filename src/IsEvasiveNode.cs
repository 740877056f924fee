/*
 * Leaf node that succeeds when the unit is evasive and fails otherwise, logging which case was
 * taken.
 */
using BattleTech;

internal class IsEvasiveNode : LeafBehaviorNode
{
    public IsEvasiveNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
        // The result depends only on the unit's evasive flag at tick time; nothing is changed.
        if (unit.IsEvasive)
        {
            LogAI("unit is labelled as being evasive. Success.");
            return new BehaviorTreeResults(BehaviorNodeState.Success);
        }

        LogAI("unit is not labelled as being evasive. Failing.");
        return new BehaviorTreeResults(BehaviorNodeState.Failure);
    }
}
