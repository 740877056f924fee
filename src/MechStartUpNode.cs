/*
 * Leaf that issues a start-up order for mech units and fails for any other actor type.
 */
using BattleTech;

internal class MechStartUpNode : LeafBehaviorNode {

    public MechStartUpNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) {
    }

    protected override BehaviorTreeResults Tick() {
        if (!(unit is Mech)) {
            return new BehaviorTreeResults(BehaviorNodeState.Failure);
        }
        BehaviorTreeResults result = new BehaviorTreeResults(BehaviorNodeState.Success);
        // The order travels on the Success result, and the node itself does not change the unit.
        result.orderInfo = new OrderInfo(OrderType.StartUp);
        LogAI("Issuing startup order: " + result, "AI.BehaviorNodes");
        return result;

    }
}
