namespace BattleTech
{
    /// <summary>
    /// InfluenceMap factor that prefers to be at an optimal distance to a hostile.
    /// </summary>
    public class PreferOptimalDistanceToHostileFactor : InfluenceMapHostileFactor
    {
        public override string Name
        {
            get { return "prefer optimal distance to hostile"; }
        }

        public override float EvaluateInfluenceMapFactorAtPositionWithHostile(AbstractActor unit, UnityEngine.Vector3 position, float angle, MoveType moveType, ICombatant hostileUnit)
        {
            float hostileDistance = (hostileUnit.CurrentPosition - position).magnitude;
            float optimalDistance = unit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_OptimalHostileDistance).FloatVal;

            // if still closer than optimal distance, return the ratio hostile/optimal, so values from [0,1)
            if (hostileDistance < optimalDistance)
            {
                return hostileDistance / optimalDistance;
            }

            // a zero distance to the hostile can't be divided by, so return -1
            if (hostileDistance == 0.0f)
            {
                return -1.0f;
            }

            // if we're beyond the optimal distance, calculate how closer we are, so values also in range [0,1]
            // at 1 the optimal distance is acchieved, at 0 we didn't get closer to the hostile
            return optimalDistance / hostileDistance;
        }

        public override BehaviorVariableName GetRegularMoveWeightBVName()
        {
            return BehaviorVariableName.Float_PreferOptimalDistanceToHostileFactorWeight;
        }

        public override BehaviorVariableName GetSprintMoveWeightBVName()
        {
            return BehaviorVariableName.Float_SprintPreferOptimalDistanceToHostileFactorWeight;
        }
    }
}
