/*
 * Queues Pathing objects whose grids still need growing and spends a per-frame node budget on the
 * front of the queue. A separate blocking list always goes first and gets a larger budget. An
 * entry leaves its list once its UpdateBuild uses less than it was given, and entries whose actor
 * has died are dropped at the start of each Update.
 */
using System.Collections.Generic;
using UnityEngine;
using BattleTech;

namespace BattleTech
{
    public class PathingManager
    {
        public List<Pathing> PathsToBuild { get; private set; }
        public List<Pathing> BlockingPaths { get; private set; }

        /// <summary>
        /// Base budget for the normal queue. Update scales it by the square root of the queue
        /// length.
        /// </summary>
        private int numNodesPerFrame = 25;
        private int numNodesPerFrameWhileBlocked = 250;
        public PathingManager()
        {
            PathsToBuild = new List<Pathing>();
            BlockingPaths = new List<Pathing>();
        }

        public void Update()
        {
            removeDeadPaths();

            if (BlockingPaths.Count > 0)
            {
                // Only the front blocking path is grown each frame. Finishing also removes it from
                // the normal queue so it is not built again.
                if (BlockingPaths[0].UpdateBuild(numNodesPerFrameWhileBlocked) < numNodesPerFrameWhileBlocked)
                {
                    PathsToBuild.Remove(BlockingPaths[0]);
                    BlockingPaths.RemoveAt(0);
                }
            }
            else if (PathsToBuild.Count > 0)
            {
                // Example: with 4 queued paths, 25 * sqrt(4) = 50 nodes go to the front entry this
                // frame.
                int numToRun = (int) (numNodesPerFrame * Mathf.Sqrt(PathsToBuild.Count));
                if (PathsToBuild[0].UpdateBuild(numToRun) < numToRun)
                {
                    PathsToBuild.RemoveAt(0);
                }
            }
        }

        private void removeDeadPaths()
        {
            // Both loops run backwards so RemoveAt does not skip the next entry.
            for (int i = BlockingPaths.Count - 1; i >= 0; i--)
            {
                if (BlockingPaths[i].OwningActor.IsDead)
                {
                    BlockingPaths.RemoveAt(i);
                }
            }
            for (int i = PathsToBuild.Count - 1; i >= 0; i--)
            {
                if (PathsToBuild[i].OwningActor.IsDead)
                {
                    PathsToBuild.RemoveAt(i);
                }
            }
        }

        public void AddPathing(Pathing newPathing)
        {
            if (!PathsToBuild.Contains(newPathing))
            {
                PathsToBuild.Add(newPathing);
            }
        }

        /// <summary>
        /// Inserts at the front, so the most recently added blocking path is built first.
        /// Duplicates are ignored.
        /// </summary>
        public void AddNewBlockingPath(Pathing blockingPath)
        {
            if (!BlockingPaths.Contains(blockingPath))
            {
                BlockingPaths.Insert(0, blockingPath);
            }
        }

        /// <summary>
        /// Moves the path back to the normal queue so its build goes on at the lower rate instead
        /// of stopping.
        /// </summary>
        public void UnsetBlockingPath(Pathing blockingPath)
        {
            if (BlockingPaths.Contains(blockingPath))
            {
                if (!PathsToBuild.Contains(blockingPath))
                {
                    PathsToBuild.Add(blockingPath);
                }
                BlockingPaths.Remove(blockingPath);
            }
        }
    }
}
