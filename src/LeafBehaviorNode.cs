/*
 * Base for behavior nodes without children; it adds nothing to BehaviorNode.
 */
using BattleTech;

public abstract class LeafBehaviorNode : BehaviorNode
{
    public LeafBehaviorNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }
}
