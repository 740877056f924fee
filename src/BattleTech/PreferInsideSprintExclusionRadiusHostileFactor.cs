/*
 * Scores a candidate position against one hostile: 1 when the position lies strictly inside a
 * radius read from the unit's behavior tree, 0 otherwise. The radius is looked up again on every
 * call, so a changed behavior variable applies at the next evaluation.
 */
using BattleTech;

namespace BattleTech
{
    public class PreferInsideSprintExclusionRadiusHostileFactor : InfluenceMapHostileFactor
    {
        public override string Name
        {
            get { return "Prefer to be a safe distance away from enemies when sprinting"; }
        }

        public override float EvaluateInfluenceMapFactorAtPositionWithHostile(AbstractActor unit, UnityEngine.Vector3 position, float angle, MoveType moveType, ICombatant hostileUnit)
        {
            AbstractActor hostileActor = hostileUnit as AbstractActor;
            // Hostiles that are not actors score 0 before the radius is read.
            if (hostileActor == null) return 0.0f;
            float sprintExclusionRadius = unit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_SprintExclusionRadius).FloatVal;
            float hostileDistance = (position - hostileUnit.CurrentPosition).magnitude;
            // The comparison is strict: with a radius of 100, a distance of exactly 100 scores 0.
            // Angle and move type don't change the result.
            return (hostileDistance < sprintExclusionRadius) ? 1.0f : 0.0f;
        }

        public override BehaviorVariableName GetRegularMoveWeightBVName()
        {
            return BehaviorVariableName.Float_PreferInsideSprintExclusionRadiusHostileFactorWeight;
        }

        public override BehaviorVariableName GetSprintMoveWeightBVName()
        {
            return BehaviorVariableName.Float_SprintPreferInsideSprintExclusionRadiusHostileFactorWeight;
        }
                 
    }
}
