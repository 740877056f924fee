/*
 * Builds one node of a movement path search: it links to its parent node, stores the grid index,
 * world position, facing angle and terrain cell, and derives depth, starting cost and whether the
 * node may end a move. The constructor runs the two static checks. The grid-lattice test runs only
 * when the experimental move flag is set and the owning actor stands inside encounter bounds. The
 * hex collision test against the supplied actors runs afterwards and overrides any validity set
 * before it.
 */
using ZENVORIA.Collections;
using ZENVORIA.Util;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BattleTech
{
    public class PathNode
    {
        public PathNode Parent { get; set; }
        public Vector3 Position { get; private set; }

        public MapTerrainDataCell MapTerrainDataCell { get; private set; }

        public Point Index { get; private set; }
        public int Angle { get; set; }

        /// <summary>
        /// Computed each time from the current Parent, so reassigning Parent changes the result.
        /// </summary>
        public bool IsBackward
        {
            get { return PathingUtil.IsBackward(Parent, this); }
        }

        public int RecentTurnFactor { get; set; }
        public int DepthInPath { get; set; }
        public float CostToThisNode { get; set; }

        public bool IsOpen { get; set; }

        public bool IsClosed { get; set; }

        public bool HasCollision { get; set; }

        public bool IsValidDestination { get; set; }

        public static bool IsLegalWorldPathLocationForActor(Vector3 pos, AbstractActor unit)
        {
            // World x and z are turned into grid units and rounded to the nearest integer; for
            // example, with OneXUnit 2, x 5.1 becomes 2.55 and then 3.
            float fCGridPosX = pos.x / unit.Pathing.CurrentGrid.OneXUnit;
            float fCGridPosZ = pos.z / unit.Pathing.CurrentGrid.OneZUnit;
            int nCGridPosX = Mathf.RoundToInt(fCGridPosX);
            int nCGridPosZ = Mathf.RoundToInt(fCGridPosZ);

            // Only even rows hold centres. Rows divisible by 4 accept even x, and the other even
            // rows are shifted to accept odd x: z 4, x 2 passes; z 2, x 3 passes because 3 + 1 is
            // even.
            bool rowOdd = nCGridPosZ % 2 != 0;
            bool rowQuadntant = nCGridPosZ % 4 == 0;

            // Not a cCgrid center
            if (rowOdd)
            {
                return false;
            }

            // Pattern inverts every second row, so we can use logic
            // below to fix this fact.
            bool shift = !rowQuadntant;
            if ((nCGridPosX + (shift ? 1 : 0)) % 2 != 0)
            {
                return false;
            }

            // A point on the lattice still fails if it lies outside the encounter bounds.
            return unit.Combat.EncounterLayerData.IsInEncounterBounds(pos);
        }

        public static bool HasCollisionAt(Vector3 pos, AbstractActor unit, List<AbstractActor> allActors)
        {
            // A null actor list means no collision test, so no node built with it is marked
            // colliding.
            if (allActors == null)
            {
                return false;
            }

            // Both points are reduced to rounded axial hex cells, so any actor whose intended
            // position falls in the same hex counts, even at a different exact spot; the first
            // match returns.
            HexGrid hexGrid = unit.Combat.HexGrid;                
            Vector2 hexCoords = hexGrid.CartesianToHexAxial(pos);
            Vector2 hexRound = hexGrid.HexAxialRound(hexCoords);

            for (int i = 0; i < allActors.Count; i++)
            {
                Vector3 iPos = allActors[i].CurrentIntendedPosition;
                Vector2 uHexCoords = hexGrid.CartesianToHexAxial(iPos);
                if (hexGrid.HexAxialRound(uHexCoords) == hexRound)
                {
                    return true;
                }
            }

            return false;
        }

        public PathNode(PathNode from, int x, int z, Vector3 pos, int angle, MapTerrainDataCell cell, List<AbstractActor> collisionTestActors, AbstractActor owningActor)
        {
            Parent = from;
            Index = new Point(x, z);
            Position = pos;
            Angle = angle;
            MapTerrainDataCell = cell;

            // A root node starts at zero cost and depth. A child gets depth parent + 1 and the
            // marker cost -999.9, because cost is never computed here.
            if (from == null)
            {
                CostToThisNode = 0;
                DepthInPath = 0;
            }
            else
            {
                CostToThisNode = -999.9f;
                DepthInPath = from.DepthInPath + 1;
            }

            HasCollision = false;

            // Experimental features here
            if (owningActor != null && owningActor.Combat.Constants.MoveConstants.ExperimentalFlag)
            {
                bool isInBounds = owningActor.Combat.EncounterLayerData.IsInEncounterBounds(
                    owningActor.CurrentPosition);

                this.IsValidDestination = !isInBounds || IsLegalWorldPathLocationForActor(pos, owningActor);
            }
            else
            {
                this.IsValidDestination = true;
            }

            // Collision is checked last, so it clears IsValidDestination even when the earlier
            // branch set it true.
            if (HasCollisionAt(pos, owningActor, collisionTestActors))
            {
                HasCollision = true;
                IsValidDestination = false;
            }
        }
    }
}
