/*
 * Leaf that succeeds while the combat's turn director is in interleaved mode and fails otherwise.
 */
using BattleTech;

class IsInterleavedNode : LeafBehaviorNode
{
    public IsInterleavedNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {

    }

    protected override BehaviorTreeResults Tick()
    {

        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(unit.Combat.TurnDirector.IsInterleaved);

    }
}
