/*
 * Leaf node that succeeds when the unit's behavior tree mood equals the mood given at
 * construction, matching what SetMoodNode writes.
 */
using BattleTech;

internal class IsMoodNode : LeafBehaviorNode
{
    AIMood testMood;

    public IsMoodNode(string name, BehaviorTree tree, AbstractActor unit, AIMood mood) : base(name, tree, unit)
    {
        this.testMood = mood;
    }

    protected override BehaviorTreeResults Tick()
    {
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(unit.BehaviorTree.mood == testMood);
    }
}
