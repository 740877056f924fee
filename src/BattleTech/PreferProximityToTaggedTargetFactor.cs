/*
 * Scores a candidate position by how near its distance to the closest object carrying a tag is to
 * a preferred distance, where both the tag and the distance are read from the unit's behavior
 * tree. The score is a ratio that reaches 1 at the preferred distance and falls off on either
 * side; the two weight methods pick its weight for regular moves and sprints.
 */
using BattleTech;
using ZENVORIA.Collections;
using UnityEngine;

namespace BattleTech
{
    public class PreferProximityToTaggedTargetFactor: InfluenceMapPositionFactor
    {
        override public string Name
        {
            get
            {
                return "prefer to be at a specified distance to indicated targets";
            }
        }

        public override float EvaluateInfluenceMapFactorAtPosition(AbstractActor unit, Vector3 position, float angle, MoveType moveType_unused, PathNode pathNode_unused)
        {
            // Stays at float.MaxValue when no tagged combatant is found, which pushes the final
            // ratio toward 0 for a positive preferred distance.
            float minDist = float.MaxValue;

            string[] tagArray = new string[1];
            tagArray[0] = unit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.String_PreferProximityToTaggedTargetFactorTag).StringVal;
            
            var list = unit.Combat.ItemRegistry.GetObjectsWithTagSet(new TagSet(tagArray));
            for (int i = 0; i < list.Count; i++)
            {
                // Tagged registry objects that are not combatants are skipped.
                if (list[i] is ICombatant combatant)
                {
                    float dist = (position - combatant.CurrentPosition).magnitude;
                    minDist = Mathf.Min(minDist, dist);
                }    
            }
            float prefDist = unit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_PreferProximityToTaggedTargetFactorDistance).FloatVal;
            
            // Closer than preferred gives minDist/prefDist, farther gives prefDist/minDist: with a
            // preferred distance of 100, both 50 and 200 score 0.5.
            return minDist < prefDist ? minDist / prefDist : prefDist / minDist;
        }

        public override BehaviorVariableName GetRegularMoveWeightBVName()
        {
            return BehaviorVariableName.Float_PreferProximityToTaggedTargetFactorWeight;
        }

        public override BehaviorVariableName GetSprintMoveWeightBVName()
        {
            return BehaviorVariableName.Float_SprintPreferProximityToTaggedTargetFactorWeight;
        }
    }
}
