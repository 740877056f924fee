using System;
using ZENVORIA.Math;
using UnityEngine;

namespace ZENVORIA.Nav
{
    /// <summary>
    /// C# requires every out NavGraphHit to be assigned, so implementations set hit even when a
    /// call returns false.
    /// </summary>
    public interface INavGraph
    {
        /// <summary>
        /// A void Action gives callers no early exit, so the graph controls iteration order.
        /// </summary>
        void VisitNodes(Action<INavNode> visitor);

        // Return true if the path is complete, false if it was only a partial solution.
        bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavPath path);

        // Return the closest edge to the passed in source position.
        void FindClosestEdge(Vector3 sourcePosition, out NavGraphHit hit, int areaMask);

        // Used by nav mesh agents to sample a position that they are close.
        bool SamplePosition(Vector3 sourcePosition, out NavGraphHit hit, float maxDistance, int areaMask);

        // Used by decals to sample a location within a nav graph for placement.
        bool SampleRandomPosition(Vector3 sourcePosition, out NavGraphHit hit, float maxDistance, int areaMask, IRandom rand);
    }
}
