/*
 * Scores a candidate position for an AI unit by adding up the targetability modifiers of every
 * design mask found for the cell at that position together with the path node used to reach it.
 * The raw score is paired with separate behavior-variable weights for regular moves and sprints.
 */
using UnityEngine;

namespace BattleTech
{
    public class PreferHigherRangedDefenseBonusPositionFactor: InfluenceMapPositionFactor
    {
        public override string Name
        {
            get
            {
                return "prefer lower ranged to hit penalty locations";
            }
        }

        public override float EvaluateInfluenceMapFactorAtPosition(AbstractActor unit, Vector3 position, float angle,
                                                                   MoveType moveType_unused, PathNode pathNode)
        {
            MapTerrainDataCell cell = unit.Combat.MapMetaData.GetCellAt(position);
            var list = CollectMasksForCellAndPathNode(unit.Combat, cell, pathNode);
            // Starts at zero, so a position with no masks scores 0; masks with modifiers 2 and -1
            // would score 1.
            float bonus = 0f;
            for (int i = 0; i < list.Count; i++)
            {
                DesignMaskDef mask = list[i];
                bonus += mask.targetabilityModifier;
            }
            return bonus;
        }

        public override BehaviorVariableName GetRegularMoveWeightBVName()
        {
            return BehaviorVariableName.Float_PreferHigherRangedDefenseBonusLocationsFactorWeight;
        }

        public override BehaviorVariableName GetSprintMoveWeightBVName()
        {
            return BehaviorVariableName.Float_SprintPreferHigherRangedDefenseBonusLocationsFactorWeight;
        }
     }
}
