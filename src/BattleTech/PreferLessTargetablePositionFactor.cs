using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// Scores a candidate end position by summing the targetability modifiers of the design masks
    /// collected for its cell and path, for any unit type; facing and move type play no part.
    /// </summary>
    public class PreferLessTargetablePositionFactor : InfluenceMapPositionFactor
    {
        public override string Name => "prefer less targetable locations";

        public override float EvaluateInfluenceMapFactorAtPosition(AbstractActor unit, Vector3 position, float angle,
            MoveType moveType_unused,
            PathNode pathNode)
        {
            var cellAt = unit.Combat.MapMetaData.GetCellAt(position);
            var masksForCellAndPathNode = CollectMasksForCellAndPathNode(unit.Combat, cellAt, pathNode);
            // No masks yields 0; for example, modifiers 1 and 2 sum to 3.
            var total = 0f;
            for (var index = 0; index < masksForCellAndPathNode.Count; ++index)
            {
                var maskDef = masksForCellAndPathNode[index];
                total += maskDef.targetabilityModifier;
            }

            return total;
        }

        /// <summary>
        /// Ordinary moves take their weight from this behavior variable, and sprint moves use the
        /// one below.
        /// </summary>
        public override BehaviorVariableName GetRegularMoveWeightBVName() =>
            BehaviorVariableName.Float_PreferLessTargetableLocationFactorWeight;

        public override BehaviorVariableName GetSprintMoveWeightBVName() =>
            BehaviorVariableName.Float_SprintPreferLessTargetableLocationFactorWeight;
    }
}
