/*
 * Leaf node that succeeds when the unit braced last round and fails otherwise, logging the outcome
 * either way.
 */
using BattleTech;

internal class IsBracedNode : LeafBehaviorNode
{
    public IsBracedNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
        // The flag describes the previous round, so a brace ordered during the current round is
        // not what is tested here.
        if (unit.BracedLastRound)
        {
            LogAI("unit is labelled as being braced. Success.");
            return new BehaviorTreeResults(BehaviorNodeState.Success);
        }

        LogAI("unit is not labelled as being braced. Failing.");
        return new BehaviorTreeResults(BehaviorNodeState.Failure);
    }
}
