/*
 * Holds planar geometry and facing math for pathing: a flattened line segment type for crossing
 * and distance tests, and helpers between degree angles and an 8-way facing index with 0 along +Z
 * counting clockwise in 45-degree steps. It also maps facings to grid step deltas and tests
 * whether a straight move passes too close to other units. Facings allow 35 degrees of slack on
 * each side of an 8-way direction.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech
{
    public struct LineSegment
    {
        public Vector3 P1;
        public Vector3 P2;
        /// <summary>
        /// Both ends are flattened to y = 0, so every test below works in the XZ plane.
        /// </summary>
        public LineSegment(Vector3 p1, Vector3 p2)
        {
            P1 = p1;
            P1.y = 0;
            P2 = p2;
            P2.y = 0;
        }

        public Vector3 MidPoint { get { return (P1 + P2) * 0.5f; } }


        /// <summary>
        /// First rejects on bounding boxes, then on near-parallel lines, then solves the
        /// infinite-line crossing with 2x2 determinants. The crossing only counts if it lies inside
        /// both segments' boxes, give or take 0.01. The intersection output has y = 0.
        /// </summary>
        public bool Intersects(LineSegment line, out Vector3 intersection)
        {
            intersection = default(Vector3);
            float minX = Mathf.Min(this.P1.x, this.P2.x);
            float minZ = Mathf.Min(this.P1.z, this.P2.z);
            float maxX = Mathf.Max(this.P1.x, this.P2.x);
            float maxZ = Mathf.Max(this.P1.z, this.P2.z);

            float minX2 = Mathf.Min(line.P1.x, line.P2.x);
            float minZ2 = Mathf.Min(line.P1.z, line.P2.z);
            float maxX2 = Mathf.Max(line.P1.x, line.P2.x);
            float maxZ2 = Mathf.Max(line.P1.z, line.P2.z);

            if (minX > maxX2 || minZ > maxZ2 || minX2 > maxX || minZ2 > maxZ2)
            {
                return false;
            }

            float x1, x2, x3, x4, y1, y2, y3, y4;

            x1 = this.P1.x;
            y1 = this.P1.z;
            x2 = this.P2.x;
            y2 = this.P2.z;

            x3 = line.P1.x;
            y3 = line.P1.z;
            x4 = line.P2.x;
            y4 = line.P2.z;

            float v1 = x1 - x2;
            float v2 = x3 - x4;
            float u1 = y1 - y2;
            float u2 = y3 - y4;

            // Check if lines have float intersection point.
            float d = (v1 * u2) - (u1 * v2);
            if (Mathf.Abs(d) < float.Epsilon)
                return false;

            // Calculate determinants.
            float det1 = (x1 * y2) - (y1 * x2);
            float det2 = (x3 * y4) - (y3 * x4);

            // Calculate point of intersection.
            float x = ((det1 * v2) - (det2 * v1)) / d;
            float y = ((det1 * u2) - (det2 * u1)) / d;

            // Set point of intersection.
            intersection.x = x;
            intersection.z = y;

            //if lines have float intersections point they may still not intersect within the segments confines.
            //this problem becomes apparent when one segment is very long and the other is much shorter
            float padding = .01f;
            if (x + padding >= minX && x - padding <= maxX &&
                x + padding >= minX2 && x - padding <= maxX2 &&
                y + padding >= minZ && y - padding <= maxZ &&
                y + padding >= minZ2 && y - padding <= maxZ2)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Projects the flattened point onto the segment and clamps the projection. Below 0 it
        /// measures to P1, above 1 to P2, and in between to the foot of the perpendicular. Segments
        /// with a squared length under 0.01 are treated as the single point P1.
        /// </summary>
        public float DistToPoint(Vector3 p)
        {
            p.y = 0;

            Vector3 v = P2 - P1;

            float magSquared = Vector3.SqrMagnitude(v);

            if (magSquared < 0.01f && magSquared > -0.01f)
            {
                return Vector3.Distance(p, P1); // P1 and P2 are the same point
            }

            Vector3 d = p - P1;
            float proj = Vector3.Dot(d, v) / magSquared;
            if (proj < 0f)
            {
                return d.magnitude;
            }
            else if (proj > 1f)
            {
                return Vector3.Distance(p, P2);
            }
            else
            {
                Vector3 closest = P1 + proj * v;
                return Vector3.Distance(p, closest);
            }
        }

        /// <summary>
        /// Uses the same projection and clamping as DistToPoint, but returns the point instead of
        /// the distance.
        /// </summary>
        public Vector3 GetClosestPoint(Vector3 p)
        {
            p.y = 0;
            Vector3 v = P2 - P1;

            float magSquared = Vector3.SqrMagnitude(v);

            if (magSquared < 0.01f && magSquared > -0.01f)
            {
                return P1;
            }

            Vector3 d = p - P1;
            float proj = Vector3.Dot(d, v) / magSquared;

            if (proj < 0f)
            {
                return P1;
            }
            else if (proj > 1f)
            {
                return P2;
            }
            else
            {
                return P1 + proj * v;
            }
        }
    }

    public static class PathingUtil
    {
        public static float DegreesPerAngle = 45f;

        public static float DegreesPerHalfAngle = 22.5f;
        public static float DegreesAllowedPastAngle = 35f;
        /// <summary>
        /// Twice DegreesAllowedPastAngle, the slack on both ends of a facing range.
        /// </summary>
        public static float DoubleDegreesAllowedPastAngle = 70f;

        /// <summary>
        /// Uses the sign of the 2D cross product of (point - start) and (end - point) in the XZ
        /// plane.
        /// </summary>
        public static bool PointIsLeftOfLine(Vector3 lineStart, Vector3 lineEnd, Vector3 point)
        {
            Vector3 startVector = point - lineStart;
            Vector3 endVector = lineEnd - point;

            return startVector.x * endVector.z - startVector.z * endVector.x > 0;
        }


        /// <summary>
        /// Transforms a given angle from degree form into 8-way integer
        /// </summary>
        /// <param name="angle"> Angle in degrees</param>
        /// <returns>
        ///   <para>The angle converted to 8-way</para>
        /// </returns>
        public static int FloatAngleTo8Angle(float angle)
        {
            // Shifts by half a step so each index covers plus or minus 22.5 degrees around its
            // direction. Example: 350 becomes 372.5, wraps to 12.5 and gives 0. And 100 becomes
            // 122.5, which gives 2.
            while (angle < 0)
            {
                angle += 360;
            }
            float modAngle = angle + DegreesPerHalfAngle;

            if (modAngle > 360)
            {
                modAngle -= 360;
            }
            return (int)(modAngle / DegreesPerAngle);
        }

        public static float FloatAngleFrom8Angle(int angle)
        {
            return angle * DegreesPerAngle;
        }

        /// <summary>
        /// Wraps any integer into 0..7, for example -1 becomes 7 and 9 becomes 1.
        /// </summary>
        public static int GetCorrected8Angle(int i_angle)
        {
            while (i_angle < 0) { i_angle += 8; }
            while (i_angle > 7) { i_angle -= 8; }
            return i_angle;
        }

        /// <summary>
        /// Turns from the node's 8-way facing toward the target by at most 35 degrees.
        /// </summary>
        public static float LookAtAngleFromNode(PathNode node, Vector3 lookAtTarget)
        {
            float angleRequired = GetAngle(lookAtTarget - node.Position);

            return Mathf.MoveTowardsAngle(FloatAngleFrom8Angle(node.Angle), angleRequired, DegreesAllowedPastAngle);
        }

        /// <summary>
        /// Turns from originalAngle toward the target by at most availableAngle. If the actor has a
        /// restricted look target, the result is then pulled back to within the allowed degrees of
        /// that direction.
        /// </summary>
        public static float LookAtAngleFromPosWithAvailable(Vector3 position, Vector3 lookAtTarget, float originalAngle, float availableAngle, AbstractActor actor)
        {
            Vector3 dirVec = lookAtTarget - position;
            dirVec.y = 0;
            float angleRequired = GetAngle(dirVec);

            float correctedAngle = Mathf.MoveTowardsAngle(originalAngle, angleRequired, availableAngle);

            if (actor.MoveRestrictAngle)
            {
                Vector3 dist = actor.MoveRestrictedLookTarget - position;
                dist.y = 0;
                float lookTargetAngle = PathingUtil.GetAngle(dist);
                if (Mathf.Abs(Mathf.DeltaAngle(lookTargetAngle, correctedAngle)) > actor.MoveRestrictedDegreesAllowed)
                {
                    correctedAngle = Mathf.MoveTowardsAngle(lookTargetAngle, correctedAngle, actor.MoveRestrictedDegreesAllowed);
                }
            }
            return correctedAngle;
        }


        /// <summary>
        /// Counts clockwise steps from left to right. Example: left 6 and right 1 give 9 - 6 = 3.
        /// </summary>
        public static int Get8AngleRange(int left, int right)
        {
            if (left > right)
            {
                right += 8;
            }
            return right - left;
        }

        /// <summary>
        /// Converts the step count to degrees and adds 35 degrees of slack on each side. Example: 3
        /// steps give 135 + 70 = 205.
        /// </summary>
        public static float GetAngleRange(int left, int right)
        {
            return (FloatAngleFrom8Angle(Get8AngleRange(left, right)) + DoubleDegreesAllowedPastAngle);
        }

        /// <summary>
        /// Shortest step count either way round. Example: 1 and 7 differ by 6, so the result is
        /// min(6, 2) = 2.
        /// </summary>
        public static int GetDeltaAngle(int from, int to)
        {
            int dist = Mathf.Abs(to - from);
            return Mathf.Min(dist, 8 - dist);
        }

        public static float GetLeftmostAngle(int left)
        {
            return FloatAngleFrom8Angle(left) - DegreesAllowedPastAngle;
        }

        /// <summary>
        /// Gives degrees clockwise from +Z in 0..360. Vector3.Angle only returns 0..180, so a
        /// negative X mirrors the result: +X gives 90 and -X gives 270.
        /// </summary>
        public static float GetAngle(Vector3 delta)
        {
            delta.y = 0;
            float ang = Vector3.Angle(Vector3.forward, delta);
            if (delta.x < 0)
            {
                ang = 360 - ang;
            }
            return ang;
        }


        public static float GetAngleRotateInPlace(Vector3 startPos, Vector3 lookTarget)
        {
            return GetAngle(lookTarget - startPos);
        }

        /// <summary>
        /// A move counts as forward when the index change equals the one-step delta for the
        /// destination node's facing.
        /// </summary>
        public static bool isForward(PathNode from, PathNode to)
        {
            return to.Index - from.Index == GetForwardDelta(to.Angle);
        }

        /// <summary>
        /// Null nodes give false, and the delta is the reverse of the forward step.
        /// </summary>
        public static bool IsBackward(PathNode from, PathNode to)
        {
            return from != null && to != null && to.Index - from.Index == GetBackwardDelta(to.Angle);
        }

        public static bool IsBackward(PathNode from, Vector3 to)
        {
            return (GetDeltaAngle(PathingUtil.FloatAngleTo8Angle(PathingUtil.GetAngle(to - from.Position)), from.Angle) >= 3);
        }

        /// <summary>
        /// Deltas more than two steps away go through the vector angle. The eight unit neighbours
        /// map directly to 0..7 clockwise from +Z, and anything else gives 0.
        /// </summary>
        public static int GetAngle(Point delta)
        {
            if (delta.stepDistTo(new Point(0, 0)) > 2)
            {
                return FloatAngleTo8Angle(GetAngle(new Vector3(delta.X, 0, delta.Z)));
            }
            if (delta.X == 0 && delta.Z == 1)
            {
                return 0;
            }
            if (delta.X == 1 && delta.Z == 1)
            {
                return 1;
            }
            if (delta.X == 1 && delta.Z == 0)
            {
                return 2;
            }
            if (delta.X == 1 && delta.Z == -1)
            {
                return 3;
            }
            if (delta.X == 0 && delta.Z == -1)
            {
                return 4;
            }
            if (delta.X == -1 && delta.Z == -1)
            {
                return 5;
            }
            if (delta.X == -1 && delta.Z == 0)
            {
                return 6;
            }
            if (delta.X == -1 && delta.Z == 1)
            {
                return 7;
            }
            return 0;
        }

        /// <summary>
        /// Steps are one cell in X and/or Z. Values outside 0..7 give a default Point.
        /// </summary>
        public static Point GetForwardDelta(int angle)
        {
            switch (angle)
            {
                case 0: return new Point(0, 1);
                case 1: return new Point(1, 1);
                case 2: return new Point(1, 0);
                case 3: return new Point(1, -1);
                case 4: return new Point(0, -1);
                case 5: return new Point(-1, -1);
                case 6: return new Point(-1, 0);
                case 7: return new Point(-1, 1);
                default: return new Point();
            }
        }

        public static Point GetBackwardDelta(int angle)
        {
            switch (angle)
            {
                case 0: return new Point(0, -1);
                case 1: return new Point(-1, -1);
                case 2: return new Point(-1, 0);
                case 3: return new Point(-1, 1);
                case 4: return new Point(0, 1);
                case 5: return new Point(1, 1);
                case 6: return new Point(1, 0);
                case 7: return new Point(1, -1);
                default: return new Point();
            }
        }


        /// <summary>
        /// Rise over run: a 2-unit climb over 10 units of travel gives 0.2. The caller has to keep
        /// distTraveled non-zero.
        /// </summary>
        public static float GetGrade(float fromY, float toY, float distTraveled)
        {
            return (toY - fromY) / distTraveled;
        }


        /// <summary>
        /// Widens this unit's radius by the melee distance times meleeRangeMultiplier. It then
        /// reports the first live other unit whose intended position lies closer to the flattened
        /// segment than the two radii together. Example: radii 5 and 4 with a melee distance of 10
        /// at multiplier 0.5 collide under 5 + 5 + 4 = 14 units.
        /// </summary>
        public static bool DoesMovementLineCollide(AbstractActor thisActor, List<AbstractActor> actors, Vector3 start, Vector3 end, out AbstractActor collision, float meleeRangeMultiplier)
        {
            float thisRadius = thisActor.Radius;
            thisRadius += thisActor.Combat.Constants.MoveConstants.MeleeDistance * meleeRangeMultiplier;

            AbstractActor actor;
            LineSegment lineSeg = new LineSegment(start, end);
            for (int i = 0; i < actors.Count; i++)
            {
                actor = actors[i];
                if (actor != thisActor && !actor.IsDead)
                {
                    float actorRadius = actor.Radius;
                    Vector3 actorPos = actor.CurrentIntendedPosition;
                    if (lineSeg.DistToPoint(actorPos) < thisRadius + actorRadius)
                    {
                        collision = actor;
                        return true;
                    }
                }
            }
            collision = null;
            return false;
        }
    }
}
