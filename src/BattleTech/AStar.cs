/*
 * Finds the cheapest route between two nav nodes by always expanding the open node with the
 * smallest cost from the start, with no distance estimate added. Costs and predecessors are kept
 * in maps keyed by node. Once the goal is taken from the open list, the path is rebuilt from the
 * predecessor links.
 */
using System.Collections.Generic;
using ZENVORIA.Nav;

namespace BattleTech
{
    /// <summary>
    /// Cheapest path over nav nodes (the star map's jump graph), using each connection's cost.
    /// Connections carrying the blocking cost (int.MaxValue) are never taken.
    /// </summary>
    public static class AStar
    {
        /// <summary>
        /// Connections whose step cost is at or above this value are skipped rather than added, so
        /// a blocked edge never enters a total.
        /// </summary>
        public const float BLOCKED_COST = 2.1474836E+09f;

        public class AStarResult
        {
            /// <summary>Nodes from start to goal, both included; empty when no path exists.</summary>
            public List<INavNode> path = new List<INavNode>();
            public float cost;
            public bool success;
        }

        public static AStarResult FindPath(INavNode start, INavNode goal)
        {
            AStarResult result = new AStarResult();
            // A null end returns a failed result with an empty path and a cost of 0.
            if (start == null || goal == null)
            {
                return result;
            }
            Dictionary<INavNode, float> best = new Dictionary<INavNode, float> { { start, 0f } };
            Dictionary<INavNode, INavNode> cameFrom = new Dictionary<INavNode, INavNode>();
            HashSet<INavNode> closed = new HashSet<INavNode>();
            List<INavNode> open = new List<INavNode> { start };
            while (open.Count > 0)
            {
                // Linear scan for the cheapest open node; on a tie the earlier one is kept.
                int bestIndex = 0;
                for (int i = 1; i < open.Count; i++)
                {
                    if (best[open[i]] < best[open[bestIndex]])
                    {
                        bestIndex = i;
                    }
                }
                INavNode current = open[bestIndex];
                open.RemoveAt(bestIndex);
                if (current == goal)
                {
                    result.success = true;
                    result.cost = best[current];
                    // Follows predecessors back from the goal until it reaches the start, which
                    // has no predecessor. Inserting at the front leaves the path ordered from
                    // start to goal. When start equals goal, the path is that one node at cost 0.
                    for (INavNode node = goal; node != null; node = cameFrom.ContainsKey(node) ? cameFrom[node] : null)
                    {
                        result.path.Insert(0, node);
                    }
                    return result;
                }
                // A closed node's cost is final when step costs are non-negative, so its
                // connections are never relaxed again.
                closed.Add(current);
                for (int i = 0; i < current.ConnectionCount; i++)
                {
                    float stepCost;
                    INavNode next = current.GetConnectionAndCost(i, out stepCost);
                    if (next == null || stepCost >= BLOCKED_COST || closed.Contains(next))
                    {
                        continue;
                    }
                    float cost = best[current] + stepCost;
                    float known;
                    // Example: with A->B 2, B->C 3 and A->C 10, C first gets 10 from A. B is then
                    // taken at 2, C drops to 5, and B becomes its predecessor, giving the path A,
                    // B, C at cost 5.
                    if (!best.TryGetValue(next, out known) || cost < known)
                    {
                        best[next] = cost;
                        cameFrom[next] = current;
                        // The contains check keeps a node from sitting in the open list twice when
                        // its cost is lowered.
                        if (!open.Contains(next))
                        {
                            open.Add(next);
                        }
                    }
                }
            }
            // The open list emptied without reaching the goal, so success stays false and the path
            // stays empty.
            return result;
        }
    }
}
