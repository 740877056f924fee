/*
 * Base for behavior nodes with an ordered list of children filled by AddChild; a reset resets the
 * node itself first, then every child in list order.
 */
using BattleTech;
using System.Collections.Generic;

public abstract class CompositeBehaviorNode : BehaviorNode
{
    public List<BehaviorNode> Children;

    public CompositeBehaviorNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
        Children = new List<BehaviorNode>();
    }

    public void AddChild(BehaviorNode child)
    {
        Children.Add(child);
    }

    public override void Reset()
    {
        base.Reset();
        for (int i = 0; i < this.Children.Count; ++i)
        {
            this.Children[i].Reset();
        }
    }
}
