/*
 * Scores a mech's candidate end position by summing the heat-per-turn values of the design masks
 * it would carry there, taken from the cell and the path's sticky masks. The regular and sprint
 * lookups name the behavior variable that weights this score.
 */
using UnityEngine;

namespace BattleTech
{
    public class PreferHigherHeatPerTurnPositionFactor : InfluenceMapPositionFactor
    {
        public override string Name => "prefer higher heat per turn locations";

        public override float EvaluateInfluenceMapFactorAtPosition(AbstractActor unit, Vector3 position, float angle,
            MoveType moveType_unused,
            PathNode pathNode)
        {
            // Non-mechs get a neutral 1, while a mech whose cell and path have no masks scores 0.
            if (!(unit is Mech)) return 1f;
            var cellAt = unit.Combat.MapMetaData.GetCellAt(position);
            var masksForCellAndPathNode = CollectMasksForCellAndPathNode(unit.Combat, cellAt, pathNode);
            var total = 0f;
            for (var index = 0; index < masksForCellAndPathNode.Count; ++index)
            {
                var maskDef = masksForCellAndPathNode[index];
                total += maskDef.heatPerTurn;
            }

            return total;
        }

        public override BehaviorVariableName GetRegularMoveWeightBVName() =>
            BehaviorVariableName.Float_PreferHigherHeatPerTurnLocationsFactorWeight;

        public override BehaviorVariableName GetSprintMoveWeightBVName() =>
            BehaviorVariableName.Float_SprintPreferHigherHeatPerTurnLocationsFactorWeight;
    }
}
