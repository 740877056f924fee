/*
 * Leaf node that succeeds when the behavior variable named at construction holds true, reading it
 * afresh from the tree on every tick.
 */
using BattleTech;

internal class IsBVTrueNode : LeafBehaviorNode
{
    private BehaviorVariableName bvName;

    public IsBVTrueNode(string name, BehaviorTree tree, AbstractActor unit, BehaviorVariableName bvName) : base(name, tree, unit)
    {
        this.bvName = bvName;
    }

    protected override BehaviorTreeResults Tick()
    {
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(tree.GetBehaviorVariableValue(this.bvName).BoolVal);
    }
}
