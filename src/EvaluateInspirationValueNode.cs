/*
 * Decides whether an AI unit should use inspiration by comparing the damage gain it would bring
 * against a per-unit minimum and a team-wide target, then reports the answer as a tree result.
 */
using BattleTech;

internal class EvaluateInspirationValueNode : LeafBehaviorNode {
    public EvaluateInspirationValueNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) {
    }
    /// <summary>
    /// Static, so the same test can be called without ticking the node.
    /// </summary>
    public static bool ShouldUnitUseInspire(AbstractActor unit) {
        float deltaDamage = AIUtil.CalcMaxInspirationDelta(unit, true);
        AITeam AITeam = unit.team as AITeam;
        // Units that are not on an AI team never inspire.
        if(AITeam == null) { return false; }
        if (!unit.CanBeInspired) { return false; }
        if (deltaDamage < unit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_MinimumInspirationDamage).FloatVal) { return false; }
        // The window lowers the bar: with a window of 0.2 and a target damage of 100, the modifier
        // is 0.8, so the delta must be strictly above 80.
        float modifier = 1f - AITeam.GetInspirationWindow();
        return deltaDamage > (AITeam.GetInspirationTargetDamage() * modifier);
    }
    protected override BehaviorTreeResults Tick() {
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(ShouldUnitUseInspire(unit));
    }
}
