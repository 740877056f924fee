/*
 * Scores a candidate position against one ally: -1 when the position is strictly closer to that
 * ally than the personal space radius from the unit's behavior tree, 0 otherwise. Only the
 * distance matters, angle is ignored, and the radius is read again on every call.
 */
using BattleTech;

namespace BattleTech
{
    /// <summary>
    /// InfluenceMap factor that rejects positions closer to an ally than the personal space radius.
    /// </summary>
    public class PreferNoCloserThanPersonalSpaceToAllyFactor : InfluenceMapAllyFactor
    {
        public override string Name
        {
            get { return "prefer no closer than personal space to ally"; }
        }
        public override float EvaluateInfluenceMapFactorAtPositionWithAlly(AbstractActor unit, UnityEngine.Vector3 position, float angle, ICombatant allyUnit)
        {
            float allyDistance = (allyUnit.CurrentPosition - position).magnitude;
            float personalSpace = unit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_PersonalSpaceRadius).FloatVal;
            // A position exactly at the radius is not penalised: with a radius of 30, a distance
            // of 29.9 scores -1 and 30 scores 0.
            if (allyDistance < personalSpace)
            {
                return -1.0f;   // too close to the ally
            }
            return 0.0f;
        }

        public override BehaviorVariableName GetRegularMoveWeightBVName()
        {
            return BehaviorVariableName.Float_PreferNoCloserThanPersonalSpaceToAllyFactorWeight;
        }

        public override BehaviorVariableName GetSprintMoveWeightBVName()
        {
            return BehaviorVariableName.Float_SprintPreferNoCloserThanPersonalSpaceToAllyFactorWeight;
        }
                
    }

}
