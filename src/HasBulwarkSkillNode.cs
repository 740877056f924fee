/*
 * Leaf node that succeeds exactly when the unit reports the bulwark ability and fails otherwise,
 * changing no state.
 */
using BattleTech;

internal class HasBulwarkSkillNode : LeafBehaviorNode
{
    public HasBulwarkSkillNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(unit.HasBulwarkAbility);
    }
}
