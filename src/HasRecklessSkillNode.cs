/*
 * Leaf node that succeeds when the unit can move after shooting, which is the check it uses for
 * the reckless skill.
 */
using BattleTech;

internal class HasRecklessSkillNode : LeafBehaviorNode
{
    public HasRecklessSkillNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(unit.CanMoveAfterShooting);
    }
}
