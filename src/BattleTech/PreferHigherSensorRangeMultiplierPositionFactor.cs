/*
 * Scores a candidate position for an AI unit by multiplying the sensor range multipliers of every
 * design mask found for the position's cell and its path node. Separate behavior-variable weights
 * apply to regular moves and sprints.
 */
using UnityEngine;

namespace BattleTech
{
    public class PreferHigherSensorRangeMultiplierPositionFactor: InfluenceMapPositionFactor
    {
        public override string Name
        {
            get
            {
                return "prefer higher sensor range multiplier locations";
            }
        }

        public override float EvaluateInfluenceMapFactorAtPosition(AbstractActor unit, Vector3 position, float angle,
                                                                   MoveType moveType_unused, PathNode pathNode)
        {
            MapTerrainDataCell cell = unit.Combat.MapMetaData.GetCellAt(position);
            var list = CollectMasksForCellAndPathNode(unit.Combat, cell, pathNode);
            // Starts at 1, the neutral value for a product, so a position with no masks scores 1;
            // masks with 1.5 and 0.8 would give 1.2.
            float multiplier = 1f;
            for (int i = 0; i < list.Count; i++)
            {
                DesignMaskDef mask = list[i];
                multiplier *= mask.sensorRangeMultiplier;
            }
            return multiplier;
        }

        public override BehaviorVariableName GetRegularMoveWeightBVName()
        {
            return BehaviorVariableName.Float_PreferHigherSensorRangeMultiplierLocationsFactorWeight;
        }

        public override BehaviorVariableName GetSprintMoveWeightBVName()
        {
            return BehaviorVariableName.Float_SprintPreferHigherSensorRangeMultiplierLocationsFactorWeight;
        }
     }
}
