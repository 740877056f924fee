using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// Scores a candidate position by how cheap its terrain is for this unit, relative to the
    /// normal move cost of the grid for the given move type. Unlike the mask-based factors it
    /// ignores the path and facing, and it returns a neutral 1 when no cell exists.
    /// </summary>
    public class PreferHigherMovementBonusPositionFactor : InfluenceMapPositionFactor
    {
        public override string Name => "prefer higher movement bonus locations";

        public override float EvaluateInfluenceMapFactorAtPosition(AbstractActor unit, Vector3 position, float angle,
            MoveType moveType,
            PathNode pathNode_unused)
        {
            var cellAt = unit.Combat.MapMetaData.GetCellAt(position);
            if (cellAt == null) return 1f;
            var terrainCost = PathNodeGrid.GetTerrainCost(cellAt, unit, moveType);
            // Near-zero costs return a fixed 100 instead of dividing by almost nothing; otherwise,
            // for example, normal cost 2 over terrain cost 4 gives 0.5.
            if (terrainCost < 0.01f) return 100f;
            return unit.Pathing.getGrid(moveType).Capabilities.MoveCostNormal / terrainCost;
        }

        public override BehaviorVariableName GetRegularMoveWeightBVName() =>
            BehaviorVariableName.Float_PreferHigherMovementBonusLocationsFactorWeight;

        public override BehaviorVariableName GetSprintMoveWeightBVName() =>
            BehaviorVariableName.Float_SprintPreferHigherMovementBonusLocationsFactorWeight;
    }
}
