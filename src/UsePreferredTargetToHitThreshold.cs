/*
 * Sets the tree's weapon to-hit threshold from the preferred-target behavior variable and always
 * succeeds, so anything reading weaponToHitThreshold afterward sees that value.
 */
using BattleTech;

class UsePreferredTargetToHitThreshold : LeafBehaviorNode
{

    public UsePreferredTargetToHitThreshold(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
        tree.weaponToHitThreshold = tree.GetBehaviorVariableValue(BehaviorVariableName.Float_PreferredTargetToHitThreshold).FloatVal;

        return new BehaviorTreeResults(BehaviorNodeState.Success);
    }
}
