using System.Collections.Generic;
using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// Region tests for the AI: whether a point lies in an encounter region (the map cells the region covers), and
    /// keeping a unit that was ordered to stay inside a region from choosing destinations outside it.
    /// </summary>
    public static class RegionUtil
    {
        /// <summary>The region the unit was ordered to stay inside, or an empty string.</summary>
        public static string GetStayInsideRegionGUID(AbstractActor unit)
        {
            if (unit.BehaviorTree == null)
            {
                return string.Empty;
            }
            return unit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.String_StayInsideRegionGUID).StringVal ?? string.Empty;
        }

        public static bool PointInRegion(CombatGameState combat, Vector3 point, string regionGUID)
        {
            if (string.IsNullOrEmpty(regionGUID) || combat.EncounterLayerData == null)
            {
                return false;
            }
            MapEncounterLayerDataCell cell = combat.EncounterLayerData.GetCellAt(point);
            List<string> regions = cell != null ? cell.GetRegionGuids() : null;
            return regions != null && regions.Contains(regionGUID);
        }

        /// <summary>
        /// Returns the destination unchanged when the unit has no stay-inside region or the destination lies in it;
        /// otherwise the furthest point along the line from the unit towards the destination that is still inside the
        /// region (the unit's own position if none is).
        /// </summary>
        public static Vector3 MaybeClipMovementDestinationToStayInsideRegion(AbstractActor unit, Vector3 destination)
        {
            string regionGUID = GetStayInsideRegionGUID(unit);
            if (string.IsNullOrEmpty(regionGUID) || PointInRegion(unit.Combat, destination, regionGUID))
            {
                return destination;
            }
            const int steps = 20;
            Vector3 start = unit.CurrentPosition;
            for (int i = steps - 1; i > 0; i--)
            {
                Vector3 point = Vector3.Lerp(start, destination, i / (float)steps);
                if (PointInRegion(unit.Combat, point, regionGUID))
                {
                    return point;
                }
            }
            return start;
        }
    }
}
