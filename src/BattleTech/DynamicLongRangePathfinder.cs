using System.Collections.Generic;
using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// Plans routes longer than one turn's move for the AI. It searches (A*) a coarse grid laid over the map's terrain
    /// cells, avoiding impassable, deep-water and dangerous cells and, for non-jumpers, slopes steeper than the unit can
    /// climb. The route ends at the first point within range of the destination; the unit's own pathing then picks the
    /// reachable node nearest along it.
    /// </summary>
    public static class DynamicLongRangePathfinder
    {
        /// <summary>Terrain cells per step of the coarse grid.</summary>
        private const int Stride = 4;
        private const int MaxExpandedNodes = 20000;

        public static bool IsLocationSafe(CombatGameState combat, Vector3 position)
        {
            MapTerrainDataCell cell = combat.MapMetaData.GetCellAt(position);
            return cell == null || (cell.terrainMask & TerrainMaskFlags.DangerousLocation) == 0;
        }

        private static bool IsPassable(AbstractActor unit, MapTerrainDataCell cell)
        {
            if (cell == null)
            {
                return false;
            }
            if ((cell.terrainMask & (TerrainMaskFlags.Impassable | TerrainMaskFlags.DeepWater | TerrainMaskFlags.DangerousLocation)) != 0)
            {
                return false;
            }
            Mech mech = unit as Mech;
            return (mech != null && mech.JumpDistance > 0f) || cell.cachedSteepness <= unit.PathingCaps.MaxSteepness;
        }

        /// <summary>
        /// The route from the unit towards destination as world points (the unit's position first), ending where it
        /// first comes within range of the destination; the caller clips it to one turn's move (maxCost). Null when no
        /// route exists.
        /// </summary>
        public static List<Vector3> GetPathToDestination(Vector3 destination, float maxCost, AbstractActor unit, bool shouldSprint, float range)
        {
            MapMetaData map = unit.Combat.MapMetaData;
            Point start = ToCoarse(map.GetIndex(unit.CurrentPosition));
            Point goal = ToCoarse(map.GetIndex(destination));
            int limitX = map.GetXLimit() / Stride;
            int limitZ = map.GetZLimit() / Stride;

            Dictionary<Point, Point> cameFrom = new Dictionary<Point, Point>();
            Dictionary<Point, float> cost = new Dictionary<Point, float> { { start, 0f } };
            List<KeyValuePair<float, Point>> open = new List<KeyValuePair<float, Point>> { new KeyValuePair<float, Point>(0f, start) };
            HashSet<Point> closed = new HashSet<Point>();
            Point reached = start;
            bool found = false;
            while (open.Count > 0 && closed.Count < MaxExpandedNodes)
            {
                int best = 0;
                for (int i = 1; i < open.Count; i++)
                {
                    if (open[i].Key < open[best].Key)
                    {
                        best = i;
                    }
                }
                Point current = open[best].Value;
                open.RemoveAt(best);
                if (!closed.Add(current))
                {
                    continue;
                }
                Vector3 currentPos = WorldPos(map, current);
                if (current.Equals(goal) || Flat(currentPos - destination) <= range)
                {
                    reached = current;
                    found = true;
                    break;
                }
                for (int dx = -1; dx <= 1; dx++)
                {
                    for (int dz = -1; dz <= 1; dz++)
                    {
                        if (dx == 0 && dz == 0)
                        {
                            continue;
                        }
                        Point next = new Point(current.X + dx, current.Z + dz);
                        if (next.X < 0 || next.Z < 0 || next.X >= limitX || next.Z >= limitZ || closed.Contains(next))
                        {
                            continue;
                        }
                        if (!IsPassable(unit, map.SafeGetCellAt(next.X * Stride, next.Z * Stride)))
                        {
                            continue;
                        }
                        Vector3 nextPos = WorldPos(map, next);
                        float nextCost = cost[current] + Flat(nextPos - currentPos);
                        float known;
                        if (!cost.TryGetValue(next, out known) || nextCost < known)
                        {
                            cost[next] = nextCost;
                            cameFrom[next] = current;
                            open.Add(new KeyValuePair<float, Point>(nextCost + Flat(nextPos - destination), next));
                        }
                    }
                }
            }
            if (!found)
            {
                return null;
            }
            List<Vector3> path = new List<Vector3>();
            for (Point p = reached; !p.Equals(start); p = cameFrom[p])
            {
                path.Add(WorldPos(map, p));
            }
            path.Add(unit.CurrentPosition);
            path.Reverse();
            return path;
        }

        private static Point ToCoarse(Point index)
        {
            return new Point(index.X / Stride, index.Z / Stride);
        }

        private static Vector3 WorldPos(MapMetaData map, Point coarse)
        {
            Vector3 pos = map.getWorldPos(new Point(coarse.X * Stride, coarse.Z * Stride));
            pos.y = map.GetLerpedHeightAt(pos, false);
            return pos;
        }

        private static float Flat(Vector3 v)
        {
            v.y = 0f;
            return v.magnitude;
        }
    }
}
