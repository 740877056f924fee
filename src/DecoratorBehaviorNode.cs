/*
 * Base for nodes that wrap a single child; AddChild replaces any earlier child rather than adding
 * a second one.
 */
using BattleTech;

public abstract class DecoratorBehaviorNode : BehaviorNode
{
    public BehaviorNode ChildNode;

    public DecoratorBehaviorNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    public void AddChild(BehaviorNode child)
    {
        ChildNode = child;
    }

    public override void Reset()
    {
        base.Reset();
        // Needs a child set through AddChild first, as ChildNode starts null.
        ChildNode.Reset();
    }

}
