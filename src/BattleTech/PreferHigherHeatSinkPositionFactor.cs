using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// Scores a mech's candidate end position by multiplying the heat-sink multipliers of every
    /// design mask collected for that cell and path. Regular and sprint moves use separate
    /// behavior-variable weights.
    /// </summary>
    public class PreferHigherHeatSinkPositionFactor : InfluenceMapPositionFactor
    {
        public override string Name => "prefer higher heat sink locations";

        public override float EvaluateInfluenceMapFactorAtPosition(AbstractActor unit, Vector3 position, float angle,
            MoveType moveType_unused,
            PathNode pathNode)
        {
            // Non-mechs get the same neutral 1 that a mech with no masks gets.
            if (!(unit is Mech)) return 1f;
            var cellAt = unit.Combat.MapMetaData.GetCellAt(position);
            var masksForCellAndPathNode = CollectMasksForCellAndPathNode(unit.Combat, cellAt, pathNode);
            // Starting at 1 keeps an empty mask list neutral; for example, masks 0.5 and 1.2 give
            // 0.6.
            var product = 1f;
            for (var index = 0; index < masksForCellAndPathNode.Count; ++index)
            {
                var maskDef = masksForCellAndPathNode[index];
                product *= maskDef.heatSinkMultiplier;
            }

            return product;
        }

        public override BehaviorVariableName GetRegularMoveWeightBVName() =>
            BehaviorVariableName.Float_PreferHigherHeatSinkLocationsFactorWeight;

        public override BehaviorVariableName GetSprintMoveWeightBVName() =>
            BehaviorVariableName.Float_SprintPreferHigherHeatSinkLocationsFactorWeight;
    }
}
