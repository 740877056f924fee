/*
 * Leaf node that writes its construction-time mood into the unit's behavior tree and always
 * succeeds, so later IsMoodNode checks see it.
 */
using BattleTech;

internal class SetMoodNode : LeafBehaviorNode
{
    AIMood mood;

    public SetMoodNode(string name, BehaviorTree tree, AbstractActor unit, AIMood mood) : base(name, tree, unit)
    {
        this.mood = mood;
    }

    protected override BehaviorTreeResults Tick()
    {
        unit.BehaviorTree.mood = mood;
        return new BehaviorTreeResults(BehaviorNodeState.Success);
    }
}
