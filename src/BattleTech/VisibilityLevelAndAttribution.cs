/*
 * Pairs a target's visibility and line-of-fire levels with the line-of-fire collision point and
 * the team, lance and unit GUIDs credited with the spotting. All setters are private, so values
 * come only from the constructor or the static Unseen value.
 */
using UnityEngine;

namespace BattleTech
{
    public struct VisibilityLevelAndAttribution
    {
        public VisibilityLevel VisibilityLevel { get; private set; }

        public LineOfFireLevel LineOfFireLevel { get; private set; }

        public Vector3 LineOfFireCollision { get; private set; }

        public string SpottingTeamGUID { get; private set; }

        public string SpottingLanceGUID { get; private set; }

        public string SpottingUnitGUID { get; private set; }

        public VisibilityLevelAndAttribution(VisibilityLevel visibilityLevel,
                                             LineOfFireLevel lineOfFireLevel,
                                             Vector3 lineOfFireCollision,
                                             string spottingTeamGUID,
                                             string spottingLanceGUID,
                                             string spottingUnitGUID) {
            // This constructor is the only way to set non-default values;
            // default(VisibilityLevelAndAttribution) instead yields default enum values, a zero
            // vector and null strings.
            this.VisibilityLevel = visibilityLevel;
            this.LineOfFireLevel = lineOfFireLevel;
            LineOfFireCollision = lineOfFireCollision;
            SpottingTeamGUID = spottingTeamGUID;
            SpottingLanceGUID = spottingLanceGUID;
            SpottingUnitGUID = spottingUnitGUID;
        }


        /// <summary>
        /// Unseen combines VisibilityLevel.None, LineOfFireLevel.NotSet and a zero collision point
        /// with empty strings, not null, for all three GUIDs.
        /// </summary>
        public static VisibilityLevelAndAttribution Unseen = new VisibilityLevelAndAttribution(VisibilityLevel.None, LineOfFireLevel.NotSet, Vector3.zero, string.Empty, string.Empty, string.Empty);
    }
}
