/*
 * Holds one network-serialized path point, made of a position and a reverse-travel flag, and
 * measures how long a path of such points is from a given start.
 */
using System.Collections.Generic;
using BattleTech.Serialization;
using UnityEngine;

namespace BattleTech
{
    [SerializableContract("WayPoint")]
    public class WayPoint
    {
        [SerializableMember(SerializationTarget.Networking)]
        public Vector3 Position;

        // This flag indicates the vehicle should travel in reverse to reach this point
        [SerializableMember(SerializationTarget.Networking)]
        public bool Backwards;

        /// <summary>
        /// Leaves Position at Vector3.zero and Backwards false.
        /// </summary>
        public WayPoint()
        {
        }

        public WayPoint(Vector3 Position, bool Backwards)
        {
            this.Position = Position;
            this.Backwards = Backwards;
        }

        /// <summary>
        /// Sums straight segment lengths from currentPosition through each waypoint in list order;
        /// an empty list returns 0, and Backwards is not used. From (0,0,0) through (3,0,0) and
        /// then (3,4,0), the result is 3 + 4 = 7.
        /// </summary>
        public static float GetDistFromWaypointList(Vector3 currentPosition, List<WayPoint> waypoints)
        {
            Vector3 vectorStart = currentPosition;
            float distFromList = 0;
            for (int i = 0; i < waypoints.Count; i++)
            {
                distFromList += Vector3.Distance(vectorStart, waypoints[i].Position);
                vectorStart = waypoints[i].Position;
            };
            return distFromList;
        }

    }
}
