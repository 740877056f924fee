using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech
{
	public class PathNodeGrid
	{
		private const int NUM_ANGLES = 8;

		private CombatGameState combat;

		private AbstractActor owningActor;

		private PathNode[,] pathNodes;

		private const int dimSprinting = 100;

		private const int dimWalking = 50;

		private const int MaxPathIterations = 200;

		private const int MaxPostProcessIterationsperFrame = 500;

		/// <summary>
		/// Straight nodes walked back from the start before the start itself is moved.
		/// </summary>
		private const int MaxNodesToSkipDuringPostProcess = 20;

		/// <summary>
		/// Upper bound on how many times the end node may be replaced by its parent.
		/// </summary>
		private const int MaxEndNodeRemovals = 8;

		// Hex approach
		private float oneUnitDiag = 0f;

		private float maxGrade;

		private MoveType moveType;

		private MapTerrainDataCell gpnCell;

		/// <summary>
		/// Scratch fields reused between calls so the pathing routines do not allocate. Their
		/// values matter only inside the call that sets them.
		/// </summary>
		private List<AbstractActor> bpnActors;

		private PathNode gcvpBest;

		private PathNode gcvpNode;

		private AbstractActor cwtpCollisionActor;

		private Point cwtpFrom;

		private Point cwtpTo;

		private List<Point> cwtpLine;

		private PathNode pppStart;

		private PathNode pppNodeAfterTurn;

		private PathNode pppPotentialTurn;

		private PathNode pppNodeBeforeTurn;

		private PathNode bpfeTemp;

		private List<AbstractActor> bpfeAllActors;

		private MapTerrainDataCell gtmcScratchCell;

		private List<Point> fbbLine;

		private MapMetaData mapMetaData;

		private MapTerrainDataCell gtmcFromCell;

		private MapTerrainDataCell gtmcToCell;

		/// <summary>
		/// Static scratch shared by every grid. ClearStaticData drops these references.
		/// </summary>
		private static PathNodeGrid gtcScratchGrid;

		private static DesignMaskDef gtcScratchMask;

		private static Mech gtcMovingMech;

		private static Vehicle gtcMovingVehicle;

		public PathingCapabilitiesDef Capabilities { get; private set; }

		public PathNode StartNode { get; private set; }

		public float StartAngle { get; private set; }

		private Vector3 StartAngleAsVector { get; set; }

		public Vector3 WorldPosOrigin { get; private set; }

		// These are actively used by debug UI to visualize the path nodes.
		public List<PathNode> GetSampledPathNodes()
		{
			List<PathNode> samples = new List<PathNode>();
			int cellCountX = Mathf.CeilToInt(MaxDistance / OneXUnit);
			int cellCountZ = Mathf.CeilToInt(MaxDistance / OneZUnit);
			for (int x = -cellCountX; x <= cellCountX; x++)
			{
				float deltaX = x * OneXUnit;
				for (int z = -cellCountZ; z <= cellCountZ; z++)
				{
					float deltaZ = z * OneZUnit;
					Vector3 delta = new Vector3(deltaX, 0, deltaZ);
					Point index = GetIndexFromDelta(delta);
					if (( combat.MapMetaData.IsWithinBounds(index) == true ) && ( IsOutOfGrid(index) == false ) && ( pathNodes[index.X, index.Z] != null ))
					{
						// Only draw the important path nodes, cleanup or write over existing debug
						PathNode node = pathNodes[index.X, index.Z];
						if ((node != null) && ( node.IsValidDestination == true ))
						{
							samples.Add(pathNodes[index.X, index.Z]);
						}
					}
				}
			}
			return samples;
		}

		public int OpenCount
		{
			get
			{
				if (open != null)
				{
					return open.Count;
				}
				return 0;
			}
		}

		private int ClosedCount { get; set; }

		private int Width { get; set; }

		private int Height { get; set; }

		public float OneXUnit{ get; private set; }

		public float OneZUnit { get; private set; }

		public Point Start { get; private set; }

		public float MaxDistance { get; private set; }

		private bool ForceBackwardMoves { get { return moveType == MoveType.Backward; } }

		public float PathNodeSize { get; private set; }

		private List<PathNode> open;

		private PathNode[] neighbors = new PathNode[NUM_ANGLES];

		private float cellDelta = MapMetaDataExporter.cellSize;
		/// <summary>
		/// 1.414 approximates sqrt(2) for the distance between diagonally adjacent cells.
		/// </summary>
		private float cellDeltaDiag = MapMetaDataExporter.cellSize * 1.414f;

		public PathNodeGrid(AbstractActor actor)
		{
			owningActor = actor;
			combat = actor.Combat;

			ClosedCount = 0;

			open = new List<PathNode>();
		}

		public void ClearAllPathNodes()
		{
			pathNodes = new PathNode[Width, Height];
		}

		public bool TouchesRectangle(Rect Rectangle)
		{
			float maxDistance = MaxDistance * 2.0f;
			Rect rangeRectangle = Rect.MinMaxRect(WorldPosOrigin.x - maxDistance, WorldPosOrigin.z - maxDistance,
				WorldPosOrigin.x + maxDistance, WorldPosOrigin.z + maxDistance);

			return rangeRectangle.Overlaps(Rectangle);
		}

		/// <summary>
		/// Must run before building or querying. It discards every node and reseeds the open list
		/// with the start node.
		/// </summary>
		public void ResetPathGrid(Vector3 origin, float beginAngle,  PathingCapabilitiesDef pcd, float maxDistance, MoveType moveType)
		{
			Capabilities = pcd;
			MaxDistance = maxDistance;
			this.moveType = moveType;

			if ( combat.Constants.MoveConstants.ExperimentalFlag == true )
			{
				// HexGrid
				OneXUnit = combat.Constants.MoveConstants.ExperimentalGridDistance * 0.5f;
				// Hex rows are spaced by sqrt(3)/2 of the column step. For example, grid distance
				// 20 gives OneXUnit 10 and OneZUnit about 8.66. With maxDistance 100 that makes
				// Width 200/10 + 2 = 22 and Height 23 + 2 = 25.
				OneZUnit = OneXUnit * Mathf.Sqrt(3.0f) * 0.5f;
				Width = ((int)((maxDistance * 2.0f) / OneXUnit)) + 2;
				Height = ((int)((maxDistance * 2.0f) / OneZUnit)) + 2;

				PathNodeSize = OneXUnit;
				oneUnitDiag = Mathf.Sqrt(OneXUnit * OneXUnit + OneZUnit * OneZUnit);
			}
			else
			{
				if (( moveType == MoveType.Backward ) || ( moveType == MoveType.Walking ))
				{
					Width = dimWalking;
					Height = dimWalking;
				}
				else
				{
					Width = dimSprinting;
					Height = dimSprinting;
				}

				// The grid spans MaxDistance on each side of the start. For example, maxDistance
				// 150 on the 50-wide walking grid gives nodes 6 units apart.
				PathNodeSize = maxDistance / Width * 2f;

				OneXUnit = PathNodeSize;
				OneZUnit = PathNodeSize;
				oneUnitDiag = Mathf.Sqrt(OneXUnit * OneXUnit + OneZUnit * OneZUnit);
			}

			ClearAllPathNodes();

			// Start is the centre index, so world positions map to indexes as offsets from it. For
			// example, a width of 50 gives Start (25, 25).
			Start = new Point(Mathf.RoundToInt(Width * 0.5f), Mathf.RoundToInt(Height * 0.5f));

			StartAngle = beginAngle;

			StartAngleAsVector = Quaternion.Euler(0f, beginAngle, 0f) * Vector3.forward;

			if (combat.Constants.MoveConstants.ExperimentalFlag == true)
			{
				WorldPosOrigin = combat.HexGrid.GetClosestPointOnGrid(origin);
			}
			else
			{
				WorldPosOrigin = origin;
			}

			if (open == null)
			{
				open = new List<PathNode>();
			}
			open.Clear();

			int closestAngle = PathingUtil.FloatAngleTo8Angle(beginAngle);
			StartNode = GetPathNode(Start, closestAngle, null, new List<AbstractActor>());
			// A cost of zero marks the start as reached. Unreached nodes carry -1 or below.
			StartNode.CostToThisNode = 0.0f;
			open.Add(StartNode);
			StartNode.IsOpen = true;

			ClosedCount = 0;

			// Blocker tests use this scaled grade, not Capabilities.MaxGrade, which drives the
			// movement cost.
			maxGrade = Capabilities.MaxGrade * combat.Constants.MoveConstants.PathBlockerGradeMultiplier;
		}

		private bool IsOutOfGrid(int x, int z)
		{
			return ((x < 0) || (x > Width - 1) || (z < 0) || (z > Height - 1));
		}
		private bool IsOutOfGrid(Point index)
		{
			return (IsOutOfGrid(index.X, index.Z));
		}

		/// <summary>
		/// Creates the node lazily. The parent and angle are set only when the node is created; an
		/// existing node is returned unchanged. It returns null outside the grid or off the terrain
		/// map.
		/// </summary>
		private PathNode GetPathNode(int x, int z, int angle, PathNode from, List<AbstractActor> collisionTestActors)
		{
			if (IsOutOfGrid(x, z))
			{
				return null;
			}
 
			// If the grid node doesn't exist then add it to the node grid
			if (pathNodes[x, z] == null)
			{
				// Get its terrain information
				Vector3 resultPosition = GetPosFromIndex(x, z);
				gpnCell = combat.MapMetaData.GetCellAt (resultPosition);
				if (gpnCell == null)
				{
					// We are off the terrain map and all data will be invalid.  Return nothing
					return null;
				}

				// With our collision we really need a 3d position, so patch the missing y
				resultPosition.y = gpnCell.cachedHeight;
 
				// Create the node based on the data
				pathNodes[x, z] = new PathNode(from, x, z, resultPosition, angle, gpnCell, collisionTestActors, owningActor);
			}
			return pathNodes[x, z];
		}

		private PathNode GetPathNode(Point index, int angle, PathNode from, List<AbstractActor> collisionTestActors)
		{
			return (GetPathNode(index.X, index.Z, angle, from, collisionTestActors));
		}

		public PathNode GetValidPathNodeAt(Vector3 worldPos, float maxCost)
		{
			Point index = GetIndexFromDelta(worldPos - WorldPosOrigin);
			return (GetValidPathNodeAt(index.X, index.Z, maxCost));
		}

		public PathNode GetValidPathNodeAt(int x, int z, float maxCost)
		{
			if (IsOutOfGrid(x, z))
			{
				return null;
			}
			PathNode node = pathNodes[x, z];
			// The lower bound rejects unreached nodes with negative cost, and the upper bound is
			// strict.
			if ((node != null) && (node.IsValidDestination == true) && (node.CostToThisNode > -0.01f ) && ( node.CostToThisNode < maxCost ))
			{
				return pathNodes[x, z];
			}
			return null;
		}

		private PathNode GetValidPathNodeAt(Vector3 worldPos, float i_angle, float maxCost, Vector3 lookAtTarget, out float correctedAngle)
		{
			PathNode result = GetValidPathNodeAt(worldPos, maxCost);
			if (result != null)
			{
				correctedAngle = PathingUtil.LookAtAngleFromNode(result, lookAtTarget);
			}
			else
			{
				correctedAngle = i_angle;
			}

			return result;
		}

		/// <summary>
		/// For example, OneXUnit 6 and delta.x 14 give round(2.33) = 2, so the index is Start.X +
		/// 2.
		/// </summary>
		public int GetXFromDelta(Vector3 delta)
		{
			return Mathf.RoundToInt(delta.x / OneXUnit) + Start.X;
		}

		public int GetZFromDelta(Vector3 delta)
		{
			return Mathf.RoundToInt(delta.z / OneZUnit) + Start.Z;
		}

		public Point GetIndexFromDelta(Vector3 delta)
		{
			return new Point(GetXFromDelta(delta), GetZFromDelta(delta));
		}

		public Vector3 GetDeltaFromXIndex(int x)
		{
			return ((x - Start.X) * Vector3.right) * OneXUnit ;
		}

		public Vector3 GetDeltaFromZIndex(int z)
		{
			return ((z - Start.Z) * Vector3.forward) * OneZUnit ;
		}

		public Vector3 GetDeltaFromIndex(int x, int z)
		{
			return GetDeltaFromXIndex(x) + GetDeltaFromZIndex(z);
		}

		public Vector3 GetPosFromIndex(int x, int z)
		{
			return WorldPosOrigin + GetDeltaFromIndex(x, z);
		}

		private void BuildAllNeighborsOfNode(PathNode node, List<AbstractActor> collisionTestActors)
		{
			for (int i = 0; i < NUM_ANGLES; i++)
			{
				int deltaAngle = PathingUtil.GetDeltaAngle(node.Angle, i);

				if (ForceBackwardMoves)
				{
					// Backward moves allow only directions within one step of the current facing,
					// and they use the backward offset for that direction.
					if (deltaAngle < 2)
					{
						neighbors[i] = GetPathNode(node.Index + PathingUtil.GetBackwardDelta(i), i, node, collisionTestActors);
					}
					else
					{
						neighbors[i] = null;
					}
				}
				else
				{
					neighbors[i] = GetPathNode(node.Index + PathingUtil.GetForwardDelta(i), i, node, collisionTestActors);
				}
			}
		}

		/// <summary>
		/// Spreads the build over frames. It returns 0 until ResetPathGrid has allocated the grid.
		/// </summary>
		public int UpdateBuild( int numThisFrame = 100 )
		{
			if (pathNodes != null)
			{
				return ( BuildPathNetwork(numThisFrame) );
			}
			return 0;
		}

		public void DebugDrawNetwork()
		{
			if (pathNodes != null)
			{
				for (int x = 0; x < Width; x++)
				{
					for (int z = 0; z < Height; z++)
					{
						if (pathNodes[x, z] != null)
						{
							MapDataDebugging.drawDebugPathNode(pathNodes[x, z]);
						}
					}
				}
			}
		}


		// Pulled out of the loop to reduce allocations
		private int BuildPathNetwork( int numThisFrame )
		{
			int numLeft = numThisFrame;
			bpnActors = combat.AllActors;
			bpnActors.Remove ( owningActor );

			// Dead actors are dropped, and so are actors more than twice MaxDistance away, which
			// no move can reach.
			float cullRange = MaxDistance * 2.0f;
			for (int i = bpnActors.Count - 1; i >= 0; i--)
			{
				if (bpnActors[i].IsDead || Vector3.Distance(bpnActors[i].CurrentIntendedPosition, owningActor.CurrentPosition) > cullRange)
				{
					bpnActors.RemoveAt(i);
				}
			}

			if (open != null)
			{
				// The open list is taken in insertion order, not sorted by cost. A node whose cost
				// later drops is queued again, so final costs settle through repeated relaxation
				// rather than a single pass.
				while (open.Count > 0)
				{
					--numLeft;
					if (numLeft < 0)
					{
						break;
					}
					PathNode smallestValueNode = open[0];
					open.RemoveAt(0);
					smallestValueNode.IsOpen = false;

					// Only nodes still under MaxDistance are expanded. The others are removed from
					// the grid, so later queries treat them as absent.
					if (smallestValueNode.CostToThisNode < MaxDistance)
					{
						BuildAllNeighborsOfNode(smallestValueNode, bpnActors);
						for (int i = 0; i < neighbors.Length; ++i)
						{
							PathNode node = neighbors[i];
							if ((node != null) && (node.HasCollision == false))
							{
								// The budget still left is passed in so the cost routine can skip
								// the blocker tests once a step is already too expensive. The
								// backward multiplier is applied only here, outside
								// GetTerrainModifiedCost.
								float newCost = smallestValueNode.CostToThisNode + this.GetTerrainModifiedCost(smallestValueNode, node, MaxDistance - smallestValueNode.CostToThisNode) * GetBackwardMultiplier();
								// A cost of -1 or below marks a node that has not been reached
								// yet. Because the test is >=, an equal-cost route also replaces
								// the parent, depth and angle.
								if ( ( ( node.CostToThisNode <= -1.0f ) ) || ( node.CostToThisNode >= newCost ) )
								{

									node.Parent = smallestValueNode;
									node.CostToThisNode = newCost;
									node.DepthInPath = smallestValueNode.DepthInPath + 1;
									node.Angle = i;
									// RecentTurnFactor decays by one per step, never below zero,
									// then adds the turn just made. For example, a parent at 3
									// with a two-step turn gives 2 + 2 = 4.
									int newRecentTurnFactor = smallestValueNode.RecentTurnFactor - 1;
									if (newRecentTurnFactor < 0)
									{
										newRecentTurnFactor = 0;
									}
									newRecentTurnFactor += PathingUtil.GetDeltaAngle(smallestValueNode.Angle, node.Angle);
									node.RecentTurnFactor = newRecentTurnFactor;
									if (node.IsOpen == false)
									{
										open.Add(node);
										node.IsOpen = true;
										node.IsClosed = false;
									}
								}
							}
						}
					}
					else
					{
						// Close this grid node, it's too far for us to go there
						if (smallestValueNode.Parent != null)
						{
							// Closing is recorded on the parent, and the too-distant node itself
							// is removed from the grid.
							smallestValueNode.Parent.IsClosed = true;
							++ClosedCount;
						}
						pathNodes[smallestValueNode.Index.X, smallestValueNode.Index.Z] = null;
					}
				}
			}
			return numThisFrame - numLeft;
		}

		private float WalkInDirection(List<Point> line, Vector3 delta, float maxCost, out bool usedMaxDist, out float costLeft, bool debug = false)
		{
			// Each cell step is weighted by the share of the direction along the axis that
			// changed. For example, delta (3,0,4) gives 0.6 for X steps and 0.8 for Z steps.
			float xPerc = Mathf.Abs(delta.normalized.x);
			float zPerc = Mathf.Abs(delta.normalized.z);
			float totalCost = 0.0f;
			float distance = 0.0f;
			usedMaxDist = false;
			for (int i = 1; i < line.Count; i++)
			{
				float perc;
				if (line[i].X != line[i - 1].X)
				{
					perc = xPerc;
				}
				else
				{
					perc = zPerc;
				}
				float newCost = this.GetTerrainModifiedCost(line[i - 1], line[i]) * perc;
				if (newCost + totalCost > maxCost)
				{
					if (debug)
					{
						MapDataDebugging.drawDebugTile(combat.MapMetaData.getWorldPos(line[i]), Color.black, MapMetaDataExporter.cellSize);
					}
					// The last cell is entered only partly: the budget fraction left becomes a
					// distance fraction. For example, maxCost 10, spent 8 and a step costing 4
					// give 0.5.
					float percentage = (maxCost - totalCost) / newCost;
					distance += percentage * perc * MapMetaDataExporter.cellSize;
					usedMaxDist = true;
					break;
				}
				else
				{
					if (debug)
					{
						MapDataDebugging.drawDebugTile(combat.MapMetaData.getWorldPos(line[i]), Color.cyan, MapMetaDataExporter.cellSize);
					}
					distance += perc * MapMetaDataExporter.cellSize;
					totalCost += newCost;
				}
			}
			costLeft = maxCost - totalCost;
			return distance;
		}

		public PathNode GetClosestValidPathNode(Vector3 pos, float angle, float maxCost, Vector3 lookAtPos, ref Vector3 resultPos, out float resultAngle)
		{
			Vector3 delta = pos - WorldPosOrigin;
			if (delta.magnitude > maxCost)
			{
				delta = delta.normalized * maxCost;
			}
			delta.y = 0.0f;

			resultAngle = angle;

			// Handle the case where the user has mouse'd into a corner, we need to
			// return a valid position and angle, but we need to also return a null path so we don't change the InProgressPath
			// Thus we have three states in this function
			// a) There is already an existing valid path node -> return that
			// b) Try to find an appropriately sized path to replace the current state for lockedInPath visualization, return that as the node
			// c) Can't find one, return the original node as null, letting the calling function know not to replace current lockedInPath

			// Let's just try and find a node where we know we can go there specifically, that would be most efficient
			int x = GetXFromDelta(delta);
			int z = GetZFromDelta(delta);
			PathNode node = GetValidPathNodeAt(pos, angle, maxCost, lookAtPos, out resultAngle);
			if (node == null)
			{
				float costCheck = 99999.9f;
				gcvpBest = null;
				// Searches square rings of growing size around the target index. Ring d covers the
				// border of a (2d+1) by (2d+1) square. The search stops at the first ring with any
				// valid node, choosing the lowest sum of path cost and straight distance to pos.
				for (int dimension = 0; dimension < (Width / 2); dimension++)
				{
					for (int cellDeltaX = 0; cellDeltaX <= (dimension * 2); cellDeltaX++)
					{
						for (int cellDeltaZ = 0; cellDeltaZ <= (dimension * 2); cellDeltaZ++)
						{
							if ((cellDeltaX == 0) || (cellDeltaX == (dimension * 2)) || (cellDeltaZ == 0) || (cellDeltaZ == (dimension * 2)))
							{
								// Offset to move us around the border in
								int neighborX = x + (-dimension + cellDeltaX);
								int neighborZ = z + (-dimension + cellDeltaZ);
								// We are doing the bounds check here because we need to do a one time calc outside of this loop for speed
								// Otherwise, since this area is unbounded we have to gamble a bounds check on every single node in this plane
								// To save the calc, let's just check bounds
								if (( neighborX > 0 ) && ( neighborX < Width ) && ( neighborZ > 0 ) && ( neighborZ < Height ))
								{
									gcvpNode = GetValidPathNodeAt(neighborX, neighborZ, maxCost);
									if ((gcvpNode != null ) && ( gcvpNode.CostToThisNode < costCheck))
									{
										float flatDistanceCost = Vector3.Distance(gcvpNode.Position, pos);
										if (gcvpNode.CostToThisNode + flatDistanceCost < costCheck)
										{
											costCheck = gcvpNode.CostToThisNode + flatDistanceCost;
											gcvpBest = gcvpNode;
										}
									}
								}
							}
						}
					}
					if (gcvpBest != null)
					{
						node = gcvpBest;
						break;
					}
				}

				// Update new node
				if (node != null)
				{
					if (combat.Constants.MoveConstants.ExperimentalFlag == true)
					{
						resultPos = node.Position;
						resultPos.y = node.MapTerrainDataCell.cachedHeight;
						resultAngle = PathingUtil.LookAtAngleFromNode(node, lookAtPos);
					}
					else
					{
						// For now we are going to make the assumption that we could have the same velocity in any direction afoot,
						// Grab the direction we were trying to move from the mouse target itself, not the old path node desire
						delta = lookAtPos - node.Position;
						delta.y = 0.0f;
						delta.Normalize();

						// Multiply the direction we were going by the "spare" distance left over between our cost to move and 
						// Our max possible distance, that is used to point in the rough correct direction
						delta *= (maxCost - node.CostToThisNode);

						// Update the actual final values for position/angle
						resultPos = node.Position + delta;

						// Since our lookAtAngleFromNode doesn't have a unit world location, we need to grab the cell
						resultPos.y = node.MapTerrainDataCell.cachedHeight;

						// and then use the original c'tor to make the angle
						resultAngle = PathingUtil.GetAngle(delta);
					}
				}
			}
			return node;
		}

		public PathNode GetClosestPathNode(Vector3 pos, float angle, float maxCost, Vector3 lookAtPos, ref Vector3 resultPos, out float resultAngle, bool calledFromUI, bool overrideAngle )
		{
			resultAngle = angle;
			PathNode endNode = null;

			// From the UI without an override the node is taken as is, and resultAngle stays equal
			// to angle unless the fallback or the parent step changes it.
			if ( calledFromUI && !overrideAngle )
			{
				endNode = GetValidPathNodeAt(pos, maxCost);
			}
			else 
			{ 
				endNode = GetValidPathNodeAt(pos, angle, maxCost, lookAtPos, out resultAngle);
			}			

			if (endNode == null)
			{
				// The fallback writes into a local copy, so this method never changes the caller's
				// resultPos.
				Vector3 cachedPosResult = resultPos;
				endNode = GetClosestValidPathNode(pos, angle, maxCost, lookAtPos, ref cachedPosResult, out resultAngle);
			}
			// The final facing points from the end node's parent toward the requested position.
			if ((endNode != null) && (endNode.Parent != null))
			{
				resultAngle = PathingUtil.GetAngle(pos - endNode.Parent.Position);
			}

			return (endNode);
		}


		public List<PathNode> GetPathTo(Vector3 pos, Vector3 lookTarget, float maxCost, AbstractActor meleeTarget, out float costLeft, out Vector3 resultPos, out float resultAngle,
			bool preservePosition, float lockedAngle, float lockedCostLeft, float mouseInfluence, bool calledFromUI, bool overrideAngle)
		{
			float angleCache = PathingUtil.GetAngle(lookTarget - pos);

			if (pathNodes == null)
			{
				resultPos = pos;
				resultAngle = angleCache;
				costLeft = 0f;
				return null;
			}

			PathNode endNode = null;
			resultAngle = angleCache;

			resultPos = WorldPosOrigin;

			// Find the closest node in the network to our desired position					
			// We should get a value even if we give a bad target here, closest path node automatically corrects
			endNode = GetClosestPathNode(pos, angleCache, maxCost, lookTarget, ref resultPos, out resultAngle, calledFromUI, overrideAngle);
			if (endNode != null)
			{
				// Calculate how much we have as angle	available to us
				float backwardAngleAvailable = owningActor.Pathing.GetAngleAvailable(maxCost - endNode.CostToThisNode);

				// Build the full path from the end node back to the start
				List<PathNode> path = BuildPathFromEnd(endNode, maxCost, pos, lookTarget, meleeTarget, out costLeft, out resultPos, out resultAngle);

				if (preservePosition)
				{
					// Move-targeting allows us to use our maximum rotation for the current walk distance.
					resultAngle = PathingUtil.LookAtAngleFromPosWithAvailable(pos, lookTarget, lockedAngle, backwardAngleAvailable * mouseInfluence, owningActor);
				}
				else if (overrideAngle)
				{
					// Verify our possible arc is correct - get the angle to the back of the path and check if we are within range, if not, back off the path
					lockedAngle = PathingUtil.FloatAngleFrom8Angle(endNode.Angle);

					resultAngle = PathingUtil.LookAtAngleFromPosWithAvailable(resultPos, lookTarget, lockedAngle, backwardAngleAvailable, owningActor);

					// Verify if the desired angle is outside the possible arc - re-eval if this node is overkill
					if (path != null && path.Count > 0)
					{
						endNode = path[path.Count - 1];
						// Trims the path end while the target lies outside the firing arc. Each
						// step back recomputes the cost left, the facing budget and the facing
						// from the new end node. It stops at a node with no parent.
						while (endNode.Parent != null && (Mathf.Abs(Mathf.DeltaAngle(resultAngle, PathingUtil.GetAngle(lookTarget - resultPos))) > combat.Constants.ToHit.FiringArcDegrees))
						{
							costLeft = maxCost - endNode.CostToThisNode;
							path.Remove(endNode);
							endNode = endNode.Parent;
							lockedAngle = PathingUtil.FloatAngleFrom8Angle(endNode.Angle);
							resultPos = endNode.Position;
							backwardAngleAvailable = owningActor.Pathing.GetAngleAvailable(costLeft);
							resultAngle = PathingUtil.LookAtAngleFromPosWithAvailable(resultPos, lookTarget, lockedAngle, backwardAngleAvailable, owningActor);
						}
					}
				}

				return path;
			}
			else
			{
				costLeft = maxCost;
				// We return a result of null and let upper layers decide how to handle the situation based off of what they care about
				// E.g. mouse tracking or right click
				return null;
			}
		}

		/// <summary>
		/// Checks if we can walk in a line to the position from the given node.
		/// </summary>
		/// <param name="node">The Node.</param>
		/// <param name="walkToPos">The position to walk to.</param>
		/// <param name="allActors">Actors that might be in the way.</param>
		/// <returns>True if we can walk there.</returns>
		public bool CanWalkToPosition(PathNode node, Vector3 walkToPos, List<AbstractActor> allActors, AbstractActor meleeTarget, float availableCost = -1)
		{
			// A collision with the melee target alone does not block the line.
			if (PathingUtil.DoesMovementLineCollide(owningActor, allActors, node.Position, walkToPos, out cwtpCollisionActor, 0) && cwtpCollisionActor != meleeTarget)
			{
				return false;
			}
			cwtpFrom = combat.MapMetaData.GetIndex(node.Position);
			cwtpTo = combat.MapMetaData.GetIndex(walkToPos);
			cwtpLine = BresenhamLineUtil.BresenhamLine(cwtpFrom, cwtpTo);

			float costAvailable;
			if (availableCost > 0f)
			{
				costAvailable = availableCost;
			}
			else
			{
				// We cannot find a path to the given position, we need to walk farther away to allow us to walk in our requested direction
				costAvailable = (walkToPos - node.Position).magnitude * (1.0f + ( Capabilities.MaxGrade * Capabilities.GradeMultiplier ) );

				// And we add in a fudge factor to avoid mechs bouncing around because of floating point problems
				costAvailable *= 1.5f;
			}

			if (costAvailable < 0.0f)
			{
				return false;
			}

			bool usedMaxDist;
			float costLeft;
			WalkInDirection(cwtpLine, walkToPos - node.Position, costAvailable, out usedMaxDist, out costLeft);

			// Never allow moving INTO collision even if there was a path to get there, since we balk at
			// anything we hit along the pathing now.
			return !usedMaxDist;
		}

		/// <summary>
		/// Determines whether the node is important.
		/// </summary>
		/// <returns><c>true</c> if node is important or <c>false</c> if not.</returns>
		/// <param name="node">Node.</param>
		/// <param name="child">Child.</param>
		/// <param name="walkToPos">Walk to position.</param>
		private bool IsPathNodeImportant(PathNode node, PathNode child, Vector3 walkToPos)
		{
			if (node == null)
				return false;
			return true;
		}

		/// <summary>
		/// Determines whether this instance is start node the specified node.
		/// </summary>
		/// <returns><c>true</c> if this instance is start node the specified node; otherwise, <c>false</c>.</returns>
		/// <param name="node">Node.</param>
		private bool IsStartNode(PathNode node)
		{
			if (node == null)
				return false;

			if (node.Parent == null)
			{
				return true;
			}
			if ((node.Index.X == Start.X) && (node.Index.Z == Start.Z))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Walks back from path[0] along parents to the first node whose angle differs from
		/// path[0]'s, and inserts waypoints at the front. The path is therefore built from the end
		/// toward the start. It returns true when a turn was added and another pass is needed, and
		/// false once the start is reached.
		/// </summary>
		private bool PostProcessParents(List<PathNode> path, List<AbstractActor> allActors, AbstractActor meleeTarget)
		{

			// Start
			pppStart = path[0];
			if (pppStart == null)
			{
				return false;
			}

			// Turns
			pppNodeAfterTurn = pppStart;
			pppPotentialTurn = pppNodeAfterTurn.Parent;
			int NumIterations = 0;
			while (pppPotentialTurn != null && pppPotentialTurn.Parent != null)
			{
				if (pppPotentialTurn.Angle != pppStart.Angle)
				{
					pppNodeBeforeTurn = pppPotentialTurn.Parent;
					if (pppNodeBeforeTurn.Angle == pppPotentialTurn.Angle)
					{
						// Tries to cut the corner with a straight line from the node before the
						// turn to the node after it, using 1.1 times the cost between them as the
						// budget. If that fails, the turn node is kept.
						if ((pppNodeAfterTurn != pppStart) && CanWalkToPosition(pppNodeBeforeTurn, pppNodeAfterTurn.Position, allActors, meleeTarget, (pppNodeAfterTurn.CostToThisNode - pppNodeBeforeTurn.CostToThisNode) * 1.1f))
						{
							path.Insert(0, pppNodeAfterTurn);
						}
						else
						{
							path.Insert(0, pppPotentialTurn);
						}
						path.Insert(0, pppNodeBeforeTurn);
						return true;
					}
					else if ((pppNodeBeforeTurn.Angle == pppNodeAfterTurn.Angle) || (pppStart == pppNodeAfterTurn))
					{
						// Pulls the current start back along its parents until a straight walk
						// from the node before the turn reaches it within 1.25 times their cost
						// difference.
						while (pppStart != pppNodeAfterTurn && !CanWalkToPosition(pppNodeBeforeTurn, pppStart.Position, allActors, meleeTarget, (pppStart.CostToThisNode - pppNodeBeforeTurn.CostToThisNode) * 1.25f))
						{
							pppStart = pppStart.Parent;
						}
						if (pppStart != path[0])
						{
							path.Insert(0, pppStart);
						}
						path.Insert(0, pppNodeBeforeTurn);
						return true;
					}
					else
					{
						if (pppNodeAfterTurn != pppStart)
						{
							path.Insert(0, pppNodeAfterTurn);
						}
						path.Insert(0, pppPotentialTurn);
						return true;
					}
				}
				pppNodeAfterTurn = pppPotentialTurn;
				pppPotentialTurn = pppPotentialTurn.Parent;
				NumIterations++;
				// Once more than MaxNodesToSkipDuringPostProcess nodes have gone by without a
				// turn, the reference start is also dragged back one parent per step.
				if (NumIterations > MaxNodesToSkipDuringPostProcess)
				{
					pppStart = pppStart.Parent;
				}
			}
			// When the walk reaches the root, the last node is added unless it is the reference
			// start itself.
			if (!(pppPotentialTurn == null || pppPotentialTurn == pppStart))
			{
				path.Insert(0, pppPotentialTurn);
			}
			return false;
		}

		public List<PathNode> BuildPathFromEnd(PathNode endNode, float maxCost, Vector3 dest, Vector3 lookTarget, AbstractActor meleeTarget, out float costLeft, out Vector3 resultPos, out float resultAngle)
		{
			resultPos = WorldPosOrigin;
			resultAngle = StartAngle;

			// With no path to build, the result is a rotation in place at the origin with the full
			// budget left. Short moves count as in place unless there is a melee target or the
			// move is backward.
			if ((endNode == null) || (IsStartNode(endNode)) || ((meleeTarget == null) && (ForceBackwardMoves == false) && (Vector3.Distance(endNode.Position, WorldPosOrigin) < combat.Constants.MoveConstants.RotateInPlaceThreshold) ) )
			{
				resultAngle = PathingUtil.GetAngleRotateInPlace(resultPos, lookTarget);
				costLeft = maxCost;
				return null;
			}

			// Remove all end nodes that would stop us from getting to our requested target if we directly move towards it
			bpfeTemp = endNode;

			// All actors except this unit and the melee target, which the line checks may pass
			// through.
			bpfeAllActors = combat.AllActors;
			bpfeAllActors.Remove(owningActor);
			bpfeAllActors.Remove(meleeTarget);
			
			// Only do this for a certain number of iterations just to avoid really long path waits
			for (int i = 0; i < MaxEndNodeRemovals; i++)
			{
				// Replaces the end with its parent while a straight walk from that parent to dest
				// fits in the budget left at the parent. This happens at most MaxEndNodeRemovals
				// times.
				if ((bpfeTemp.Parent != null) && CanWalkToPosition(bpfeTemp.Parent, dest, bpfeAllActors, meleeTarget, maxCost - bpfeTemp.Parent.CostToThisNode))
				{
					bpfeTemp = bpfeTemp.Parent;
				}
				else
				{
					break;
				}
			}

			List<PathNode> result = new List<PathNode>();
			result.Add(bpfeTemp);
			// Each pass adds at most one turn, so the pass count bounds how many turns the path
			// can have.
			for (int i = 0; i < MaxPostProcessIterationsperFrame; i++)
			{
				if (!PostProcessParents(result, bpfeAllActors, meleeTarget))
				{
					break;
				}
			}
			// HexGrid
			if (combat.Constants.MoveConstants.ExperimentalFlag == true)
			{
				costLeft = maxCost - endNode.CostToThisNode;
				resultPos = endNode.Position;
				// In hex mode the end node is dropped from the list if it is last. The facing is
				// then taken between the last remaining waypoint and the end node, reversed for
				// backward moves.
				if ( result[result.Count - 1] == endNode )
				{
					result.RemoveAt(result.Count - 1);
				}
				if (moveType == MoveType.Backward)
				{
					resultAngle = PathingUtil.GetAngle(result[result.Count-1].Position - endNode.Position);
				}
				else
				{
					resultAngle = PathingUtil.GetAngle(endNode.Position - result[result.Count - 1].Position);
				}
			}
			else
			{
				costLeft = maxCost - endNode.CostToThisNode;
			}
			return result;
		}

		/// <summary>
		/// Defined only for one-step neighbours. Any other pair logs an error and returns the same
		/// sentinel used for impassable steps.
		/// </summary>
		public float FlatCostBetweenPathNodes(Point from, Point to)
		{
			int deltaX = to.X - from.X;
			int deltaZ = to.Z - from.Z;
			int absDeltaX = Mathf.Abs(deltaX);
			int absDeltaZ = Mathf.Abs(deltaZ);
			if ((absDeltaZ == 0) && (absDeltaX == 1))
			{
				return OneXUnit;
			}
			else if ((absDeltaX == 0) && (absDeltaZ == 1))
			{
				return OneZUnit;
			}
			else if ((absDeltaX == 1) && (absDeltaZ == 1))
			{
				return oneUnitDiag;
			}
			CombatGameState.gameInfoLogger.LogError("bad stuff passed into FlatCostBetweenPathNodes");
			return 99999.9f;
		}

		private float GetSteepnessMultiplier(float steepness, float grade)
		{
			if (steepness > Capabilities.MaxSteepness)
			{
				if (grade > 0f)
				{
					return Capabilities.GradeMultMaxAscending;
				}
				else
				{
					return Capabilities.GradeMultMaxDescending;
				}
			}
			else
			{
				return 1f;
			}

		}
		private float GetBackwardMultiplier()
		{
			if (moveType == MoveType.Backward)
			{
				return Capabilities.MoveCostBackward;
			}
			return 1.0f;
		}

		public float GetTerrainModifiedCost(PathNode from, PathNode to, float distanceAvailable)
		{
			// Replaced dictionary lookup with fixed calc
			float cost = FlatCostBetweenPathNodes(from.Index, to.Index);
			// A step already over budget returns early; the result is still over budget, so the
			// caller never expands that node.
			if (cost > distanceAvailable)
			{
				return cost;
			}

			float grade = PathingUtil.GetGrade(from.Position.y, to.Position.y, cost);
			// DO NOT MULTIPLY BY BACKWARD FLAG HERE!
			// This destroys the ability to produce a pathable A* map for backwards moves
			cost *= GetGradeModifier(grade) * this.getTerrainCost(to);
			cost *= GetSteepnessMultiplier(to.MapTerrainDataCell.cachedSteepness, grade);
			if (cost > distanceAvailable)
			{
				return cost;
			}
			if (FindBlockerReciprocal(from.Position, to.Position))
			{
				// 99999.9 is the sentinel cost for blocked or impassable steps, large enough to
				// exceed any real budget.
				cost = 99999.9f;
			}
			return cost;
		}

		public float GetTerrainModifiedCost(Vector3 from, Vector3 to)
		{
			// Replaced dictionary lookup with fixed calc
			gtmcScratchCell = combat.MapMetaData.GetCellAt(to);
			Vector3 delta = to - from;
			delta.y = 0.0f;
			float cost = delta.magnitude;
			float grade = PathingUtil.GetGrade(from.y, to.y, cost);
			cost *= GetGradeModifier(grade) * this.GetTerrainCost(gtmcScratchCell);
			cost *= GetSteepnessMultiplier(gtmcScratchCell.cachedSteepness, grade);
			if (FindBlockerReciprocal(from, to))
			{
				cost = 99999.9f;
			}
			return cost;
		}

		/// <summary>
		/// Blocks when the grade is steeper than maxGrade in either direction, uphill or down.
		/// </summary>
		public static bool CheckForBlocker(float fromHeight, float toHeight, float maxGrade, float delta)
		{
			float grade = PathingUtil.GetGrade(fromHeight, toHeight, delta);
			if (grade > maxGrade || grade < (maxGrade * -1f))
			{
				return true;
			}
			return false;
		}

		public bool FindBlockerReciprocal(Vector3 from, Vector3 to)
		{
			// Tested both ways because the neighbour checks are centred on the destination cell,
			// so swapping the ends checks different cells.
			return (FindBlockerBetween(from, to) || FindBlockerBetween(to, from));
		}

		/// <summary>
		/// A cell outside the map always counts as a blocker. Lines under three cells, meaning the
		/// same or adjacent cells, never block. Otherwise all eight neighbours of the destination
		/// cell are checked first, then every step of the line together with its side cells.
		/// </summary>
		public bool FindBlockerBetween(Vector3 from, Vector3 to)
		{
			// Since we can go from east/west/south/north in only one cell of distance, and we'll interpolate that diagonal movement, we need to slightly extend this distance by a modifier, for
			// easy comparison of heights
			mapMetaData = combat.MapMetaData;
			Point cellFrom = mapMetaData.GetIndex(from);
			Point cellTo = mapMetaData.GetIndex(to);

			if (!mapMetaData.IsWithinBounds(cellFrom) || !mapMetaData.IsWithinBounds(cellTo))
			{
				// If we are asking about bounds outside the terrain, they are automatically a blocker.
				return true;
			}

			// From means current location, so this is possibly impassable terrain 
			fbbLine = BresenhamLineUtil.BresenhamLine(cellFrom, cellTo);
			// If we are in the same cell or moving to an adjacent node, we won't have a blocker so it won't matter anyway
			if (fbbLine.Count < 3)
			{
				return false;
			}

			// Hex version
			float curHeight = mapMetaData.GetCellAt(fbbLine[fbbLine.Count - 1]).cachedHeight;
			for (int i = -1; i <= 1; i++)
			{
				for (int j = -1; j <= 1; j++)
				{
					if ((i != 0) || (j != 0))
					{
						int neighborX = fbbLine[fbbLine.Count - 1].X + i;
						int neighborZ = fbbLine[fbbLine.Count - 1].Z + j;
						if (mapMetaData.IsWithinBounds(neighborX, neighborZ))
						{
							float tileHeight = mapMetaData.GetCellAt(neighborX, neighborZ).cachedHeight;
							if (CheckForBlocker(curHeight, tileHeight, maxGrade, ((i!=0) && (j!=0)) ? cellDeltaDiag : cellDelta))
							{
								return true;
							}
						}
					}
				}
			}

			float lastHeight = mapMetaData.GetCellAt(fbbLine[0]).cachedHeight;
			// Start at 1 to skip ourselves
			for (int i = 1; i < fbbLine.Count; i++)
			{
				curHeight = mapMetaData.GetCellAt(fbbLine[i]).cachedHeight;
				// Check the four major directions in addition to self
				if (fbbLine[i].Z == fbbLine[i - 1].Z)
				{
					// Back and forth in Z
					if (CheckForBlocker(lastHeight, curHeight, maxGrade, cellDelta))
					{
						return true;
					}

					// Check right and left of top and bottom
					float tileHeight = mapMetaData.GetCellAt(fbbLine[i - 1] + incrementZ).cachedHeight;
					if (CheckForBlocker(lastHeight, tileHeight, maxGrade, cellDelta))
					{
						return true;
					}

					tileHeight = mapMetaData.GetCellAt(fbbLine[i - 1] + decrementZ).cachedHeight;
					if (CheckForBlocker(lastHeight, tileHeight, maxGrade, cellDelta))
					{
						return true;
					}
				}
				else if (fbbLine[i].X == fbbLine[i - 1].X)
				{
					// Back and forth in X
					if (CheckForBlocker(lastHeight, curHeight, maxGrade, cellDelta))
					{
						return true;
					}

					// Check right and left of top and bottom
					float tileHeight = mapMetaData.GetCellAt(fbbLine[i - 1] + decrementX).cachedHeight;
					if (CheckForBlocker(lastHeight, tileHeight, maxGrade, cellDelta))
					{
						return true;
					}

					tileHeight = mapMetaData.GetCellAt(fbbLine[i - 1] + incrementX).cachedHeight;
					if (CheckForBlocker(lastHeight, tileHeight, maxGrade, cellDelta))
					{
						return true;
					}
				}
				else
				{
					// Use the proper sqrt2 value here based on the two modifiers we are using
					if (CheckForBlocker(lastHeight, curHeight, maxGrade, cellDeltaDiag))
					{
						return true;
					}

					if (fbbLine[i].X > fbbLine[i - 1].X)
					{
						float tileHeight = mapMetaData.GetCellAt(fbbLine[i - 1] + incrementX).cachedHeight;
						if (CheckForBlocker(lastHeight, tileHeight, maxGrade, cellDelta))
						{
							return true;
						}

						if (fbbLine[i].Z > fbbLine[i - 1].Z)
						{
							tileHeight = mapMetaData.GetCellAt(fbbLine[i - 1] + incrementZ).cachedHeight;
							if (CheckForBlocker(lastHeight, tileHeight, maxGrade, cellDelta))
							{
								return true;
							}
						}
						else if (fbbLine[i].Z < fbbLine[i - 1].Z)
						{
							tileHeight = mapMetaData.GetCellAt(fbbLine[i - 1] + decrementZ).cachedHeight;
							if (CheckForBlocker(lastHeight, tileHeight, maxGrade, cellDelta))
							{
								return true;
							}
						}
					}

					else if (fbbLine[i].X < fbbLine[i - 1].X)
					{
						float tileHeight = mapMetaData.GetCellAt(fbbLine[i - 1] + decrementX).cachedHeight;
						if (CheckForBlocker(lastHeight, tileHeight, maxGrade, cellDelta))
						{
							return true;
						}

						if (fbbLine[i].Z > fbbLine[i - 1].Z)
						{
							tileHeight = mapMetaData.GetCellAt(fbbLine[i - 1] + incrementZ).cachedHeight;
							if (CheckForBlocker(lastHeight, tileHeight, maxGrade, cellDelta))
							{
								return true;
							}
						}
						else if (fbbLine[i].Z < fbbLine[i - 1].Z)
						{
							tileHeight = mapMetaData.GetCellAt(fbbLine[i - 1] + decrementZ).cachedHeight;
							if (CheckForBlocker(lastHeight, tileHeight, maxGrade, cellDelta))
							{
								return true;
							}
						}
					}
				}
				lastHeight = curHeight;
			}
			return false;
		}

		/// <summary>
		/// Uses a fixed one-cell distance and runs no blocker test.
		/// </summary>
		public float GetTerrainModifiedCost(Point from, Point to)
		{
			// Replaced dictionary lookup with fixed calc
			float cost = MapMetaDataExporter.cellSize;
			gtmcFromCell = combat.MapMetaData.GetCellAt(from);
			float fromHeight = gtmcFromCell.cachedHeight;
			gtmcToCell = combat.MapMetaData.GetCellAt(to);
			float toHeight = gtmcToCell.cachedHeight;
			float grade = PathingUtil.GetGrade(fromHeight, toHeight, cost);
			// See comment above in GetTerrainModifiedCost( PathNode from, PathNode to, float distanceAvailable )
			cost *= GetGradeModifier(grade) * this.GetTerrainCost(gtmcToCell);
			cost *= GetSteepnessMultiplier(gtmcToCell.cachedSteepness, grade);
			
			return cost;
		}

		/// <summary>
		/// The order of tests matters. Above MaxGrade costs the ascending maximum, above MinGrade
		/// scales linearly, below -MaxGrade costs the descending maximum, and anything else costs
		/// 1. For example, grade 0.2 with GradeMultiplier 2 gives 1.4.
		/// </summary>
		private float GetGradeModifier(float grade)
		{
			if (grade > this.Capabilities.MaxGrade)
			{
				return this.Capabilities.GradeMultMaxAscending;
			}
			if (grade > this.Capabilities.MinGrade)
			{
				return 1f + grade * this.Capabilities.GradeMultiplier;
			}
			if (grade < -1f * this.Capabilities.MaxGrade)
			{
				return this.Capabilities.GradeMultMaxDescending;
			}
			return 1f;
		}


		public static void ClearStaticData()
		{
			gtcScratchGrid = null;
			gtcScratchMask = null;
			gtcMovingMech = null;
			gtcMovingVehicle = null;
		}
		/// <summary>
		/// Starts from MoveCostNormal, which is also returned for a null cell or a cell with no
		/// design mask; in those cases the sprint multiplier is not applied. Impassable splat
		/// terrain returns the sentinel. Otherwise mechs are costed by weight class, wheeled and
		/// tracked vehicles by weight class, and other movement types keep the design mask's
		/// default.
		/// </summary>
		public static float GetTerrainCost(MapTerrainDataCell cell, AbstractActor unit, MoveType moveType)
		{
			gtcScratchGrid = unit.Pathing.getGrid(moveType);
			float cost = gtcScratchGrid.Capabilities.MoveCostNormal;
			if (cell == null)
			{
				return cost;
			}

			// Handle impassable terrain
			if (SplatMapInfo.IsImpassable(cell.terrainMask))
			{
				return 99999.9f;
			}

			gtcScratchMask = unit.Combat.MapMetaData.GetPriorityDesignMask(cell);
			if (gtcScratchMask == null)
			{
				return cost;
			}

			gtcMovingMech = unit as Mech;
			gtcMovingVehicle = unit as Vehicle;
			if (gtcMovingMech != null)
			{
				if (gtcMovingMech.weightClass == WeightClass.LIGHT)
				{
					// Based on the mech weight class, return the appropriate terrain value
					cost = gtcScratchMask.moveCostMechLight;
				} else if (gtcMovingMech.weightClass == WeightClass.MEDIUM)
				{
					cost = gtcScratchMask.moveCostMechMedium;
				}
				else if (gtcMovingMech.weightClass == WeightClass.HEAVY)
				{
					cost = gtcScratchMask.moveCostMechHeavy;
				}
				else if (gtcMovingMech.weightClass == WeightClass.ASSAULT)
				{
					cost = gtcScratchMask.moveCostMechAssault;
				}
			}
			else
			{
				if (gtcMovingVehicle != null)
				{
					VehicleMovementType vehicleMovementType = gtcMovingVehicle.movementType;
					if (vehicleMovementType != VehicleMovementType.Wheeled) {
						if (vehicleMovementType == VehicleMovementType.Tracked) {
							if (gtcMovingVehicle.weightClass == WeightClass.LIGHT) {
								cost = gtcScratchMask.moveCostTrackedLight;
							} else if (gtcMovingVehicle.weightClass == WeightClass.MEDIUM) {
								cost = gtcScratchMask.moveCostTrackedMedium;
							} else if (gtcMovingVehicle.weightClass == WeightClass.HEAVY) {
								cost = gtcScratchMask.moveCostTrackedHeavy;
							} else if (gtcMovingVehicle.weightClass == WeightClass.ASSAULT) {
								cost = gtcScratchMask.moveCostTrackedAssault;
							}
						}
					} else {
						if (gtcMovingVehicle.weightClass == WeightClass.LIGHT) {
							cost = gtcScratchMask.moveCostWheeledLight;
						} else if (gtcMovingVehicle.weightClass == WeightClass.MEDIUM) {
							cost = gtcScratchMask.moveCostWheeledMedium;
						} else if (gtcMovingVehicle.weightClass == WeightClass.HEAVY) {
							cost = gtcScratchMask.moveCostWheeledHeavy;
						} else if (gtcMovingVehicle.weightClass == WeightClass.ASSAULT) {
							cost = gtcScratchMask.moveCostWheeledAssault;
						}
					}
				}
			}

			if (moveType == MoveType.Sprinting)
			{
				cost *= gtcScratchMask.moveCostSprintMultiplier;
			}
			return cost;
		}

		public float GetTerrainCost(MapTerrainDataCell cell)
		{
			return GetTerrainCost(cell, owningActor, moveType);
		}

		public float getTerrainCost(PathNode node)
		{
			return this.GetTerrainCost(node.MapTerrainDataCell);
		}

		/// <summary>
		/// Single-cell offsets used to reach side cells in FindBlockerBetween.
		/// </summary>
		private static Point incrementX = new Point(1, 0);
		private static Point decrementX = new Point(-1, 0);

		private static Point incrementZ = new Point(0, 1);
		private static Point decrementZ = new Point(0, -1);
	}
}
