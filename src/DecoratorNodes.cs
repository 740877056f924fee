using BattleTech;
using System.Linq;

/// <summary>
/// This node inverts the result from the child node. (From Success to Failure and vice versa)
/// </summary>
public class InverterNode : DecoratorBehaviorNode
{
    public InverterNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    /// <summary>
    /// Any state other than Success or Failure, such as Running, passes through unchanged.
    /// </summary>
    protected override BehaviorTreeResults Tick()
    {

        BehaviorTreeResults ticked = this.ChildNode.Update();

        switch (ticked.nodeState)
        {
            case BehaviorNodeState.Failure:
                ticked.nodeState = (BehaviorNodeState.Success);
                break;
            case BehaviorNodeState.Success:
                ticked.nodeState = (BehaviorNodeState.Failure);
                break;
        }
        return ticked;


    }
}

/// <summary>
/// Reports Success whatever the child returns, so an optional step (e.g. resetting an active probe the unit may
/// not have) never stops the sequence around it; Running too becomes Success, so the parent does not wait on it.
/// </summary>
public class SuccessDecoratorNode : DecoratorBehaviorNode
{
    public SuccessDecoratorNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {

        BehaviorTreeResults ticked = this.ChildNode.Update();

        ticked.nodeState = (BehaviorNodeState.Success);

        return ticked;
    }
}
