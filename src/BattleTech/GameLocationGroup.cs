/*
 * Defines an integer grid coordinate on the X/Z plane and a routine that lists the grid cells
 * along a straight line between two of them. Point supports vector-style addition, subtraction and
 * scaling, value equality and Manhattan distance. BresenhamLineUtil walks the longer axis one cell
 * at a time. Whenever the accumulated error reaches a half, it also steps the shorter axis, so
 * consecutive cells share an edge. Its result is a single static list reused by every call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech
{
    public struct Point : System.IEquatable<Point>
    {
        public int X;
        public int Z;

        public Point(int x, int z)
        {
            this.X = x;
            this.Z = z;
        }

        static public Point operator+ (Point p1, Point p2)
        {
            return new Point(p1.X + p2.X, p1.Z + p2.Z);
        }

        static public Point operator- (Point p1, Point p2)
        {
            return new Point(p1.X - p2.X, p1.Z - p2.Z);
        }

        static public Point operator* (Point p, int mult)
        {
            return new Point(p.X * mult, p.Z * mult);
        }

        static public bool operator== (Point p1, Point p2)
        {
            return (p1.X == p2.X) && (p1.Z == p2.Z);
        }

        static public bool operator!= (Point p1, Point p2)
        {
            return (p1.X != p2.X) || (p1.Z != p2.Z);
        }

        // override object.Equals
        public override bool Equals(System.Object obj)
        {
            return ((this.X == ((Point)obj).X) && (this.Z == ((Point)obj).Z));
        }

        public bool Equals(Point other)
        {
            return ((this.X == other.X) && (this.Z == other.Z));
        }

        public override int GetHashCode()
        {
            // Example: (1, 2) hashes to 1 * 17 + 2 = 19. Distinct points such as (0, 19) can share
            // that hash, and Equals then tells them apart.
            return X.GetHashCode() * 17 + Z.GetHashCode();
        }

        public int stepDistTo(Point p)
        {
            // Manhattan distance: from (0, 0) to (3, -4) it is 3 + 4 = 7.
            return Mathf.Abs(p.X - this.X) + Mathf.Abs(p.Z - this.Z);
        }
    };

    public static class BresenhamLineUtil
    {
        /// <summary>
        /// Cleared, refilled and returned directly on every call. A caller that keeps the result
        /// must copy it before the next BresenhamLine call overwrites it.
        /// </summary>
        static private List<Point> lineResult = new List<Point>();

        static public List<Point> BresenhamLine(Point from, Point to)
        {
            List<Point> points = lineResult;
            lineResult.Clear();

            if (from.X == to.X && from.Z == to.Z)
            {
                // zero length line
                points.Add(from);
                return points;
            }

            float x_diff = to.X - from.X;
            float z_diff = to.Z - from.Z;

            bool steep = false;
            // A line is steep when it moves further in Z than in X. The steep branch steps Z and
            // adds X steps, and the other branch does the reverse, so derr is at most 1 and
            // neither divisor is zero.
            if (Mathf.Abs(z_diff) > Mathf.Abs(x_diff))
            {
                steep = true;
            }
            float err = 0.0f;

            if (steep)
            {
                float derr = Mathf.Abs(x_diff / z_diff);
                int sgnx = to.X > from.X ? 1 : -1;

                int x = from.X;
                int z = from.Z;
                // The loop bound includes to.Z, so both endpoints are in the result.
                while (to.Z > from.Z ? z <= to.Z : z >= to.Z)
                {
                    points.Add(new Point(x, z));
                    err += derr;
                    while (err >= 0.5f)
                    {
                        x += sgnx;
                        err -= 1.0f;
                        points.Add(new Point(x, z));
                    }
                    z += to.Z > from.Z ? 1 : -1;
                }
            }
            else
            {
                float derr = Mathf.Abs(z_diff / x_diff);
                int sgnz = to.Z > from.Z ? 1 : -1;

                int z = from.Z;
                int x = from.X;
                while (to.X > from.X ? x <= to.X : x >= to.X)
                {
                    points.Add(new Point(x, z));
                    err += derr;
                    // Each minor-axis step also adds a point at the same major coordinate, so a
                    // diagonal move becomes two edge-sharing cells. Example from (0, 0) to (3, 1):
                    // derr is 1/3 and the points are (0, 0), (1, 0), (1, 1), (2, 1), (3, 1).
                    while (err >= 0.5f)
                    {
                        z += sgnz;
                        err -= 1.0f;
                        points.Add(new Point(x, z));
                    }
                    x += to.X > from.X ? 1 : -1;
                }
            }
            return points;
        }
    }
}
