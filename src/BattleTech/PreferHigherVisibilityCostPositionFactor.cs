using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// Scores a candidate end position by summing the visibility multipliers of the design masks
    /// collected for its cell and path, for any unit type. Regular and sprint moves take separate
    /// behavior-variable weights.
    /// </summary>
    public class PreferHigherVisibilityCostPositionFactor : InfluenceMapPositionFactor
    {
        public override string Name => "prefer higher visibility cost locations";

        public override float EvaluateInfluenceMapFactorAtPosition(AbstractActor unit, Vector3 position, float angle,
            MoveType moveType_unused,
            PathNode pathNode)
        {
            var cellAt = unit.Combat.MapMetaData.GetCellAt(position);
            var masksForCellAndPathNode = CollectMasksForCellAndPathNode(unit.Combat, cellAt, pathNode);
            // The multipliers are added rather than multiplied, so masks 1.2 and 0.8 score 2.0 and
            // no masks scores 0.
            var total = 0f;
            for (var index = 0; index < masksForCellAndPathNode.Count; ++index)
            {
                var maskDef = masksForCellAndPathNode[index];
                total += maskDef.visibilityMultiplier;
            }

            return total;
        }

        public override BehaviorVariableName GetRegularMoveWeightBVName() =>
            BehaviorVariableName.Float_PreferHigherVisibilityCostLocationsFactorWeight;

        public override BehaviorVariableName GetSprintMoveWeightBVName() =>
            BehaviorVariableName.Float_SprintPreferHigherVisibilityCostLocationsFactorWeight;
    }
}
