/*
 * Leaf node that yields a stand order for a prone mech on a successful result; units that are not
 * mechs and mechs that are not prone fail with no order.
 */
using BattleTech;

internal class StandNode : LeafBehaviorNode
{
    public StandNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
        Mech mech = unit as Mech;
        if (mech == null)
        {
            return new BehaviorTreeResults(BehaviorNodeState.Failure);
        }

        if (mech.IsProne)
        {
            BehaviorTreeResults result = new BehaviorTreeResults(BehaviorNodeState.Success);
            // The order is carried only on the returned result's orderInfo; this node does not
            // change the mech itself.
            result.orderInfo = new OrderInfo(OrderType.Stand);
            LogAI("Issuing stand order: " + result);
            return result;
        }
        else
        {
            return new BehaviorTreeResults(BehaviorNodeState.Failure);
        }
    }
}
