using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// Scores a candidate end position by summing the melee targetability modifiers of the design
    /// masks collected for its cell and path. Unlike the heat factors, it has no mech check and
    /// scores every unit type, and facing and move type do not affect it.
    /// </summary>
    public class PreferHigherHigherMeleeToHitPenaltyPositionFactor : InfluenceMapPositionFactor
    {
        public override string Name => "prefer higher melee to hit penalty locations";

        public override float EvaluateInfluenceMapFactorAtPosition(AbstractActor unit, Vector3 position, float angle,
            MoveType moveType_unused,
            PathNode pathNode)
        {
            var cellAt = unit.Combat.MapMetaData.GetCellAt(position);
            var masksForCellAndPathNode = CollectMasksForCellAndPathNode(unit.Combat, cellAt, pathNode);
            // With no masks the score is 0; for example, modifiers 2 and 1 sum to 3.
            var total = 0f;
            for (var index = 0; index < masksForCellAndPathNode.Count; ++index)
            {
                var maskDef = masksForCellAndPathNode[index];
                total += maskDef.meleeTargetabilityModifier;
            }

            return total;
        }

        public override BehaviorVariableName GetRegularMoveWeightBVName() =>
            BehaviorVariableName.Float_PreferHigherMeleeToHitPenaltyLocationsFactorWeight;

        public override BehaviorVariableName GetSprintMoveWeightBVName() =>
            BehaviorVariableName.Float_SprintPreferHigherMeleeToHitPenaltyLocationsFactorWeight;
    }
}
