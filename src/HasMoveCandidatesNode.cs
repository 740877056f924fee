/*
 * Leaf node that succeeds only when the tree holds at least one movement candidate location.
 */
using BattleTech;

internal class HasMoveCandidatesNode : LeafBehaviorNode
{
    public HasMoveCandidatesNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
        // Null is checked before Count so the read below never dereferences null; a null list and
        // an empty list both fail.
        if (tree.movementCandidateLocations == null)
        {
            return new BehaviorTreeResults(BehaviorNodeState.Failure);
        }
        if (tree.movementCandidateLocations.Count == 0)
        {
            return new BehaviorTreeResults(BehaviorNodeState.Failure);
        }
        return new BehaviorTreeResults(BehaviorNodeState.Success);
    }
}
