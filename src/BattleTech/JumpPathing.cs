using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech {
	public class JumpPathing {
		// -------------------------------------------------------
		// Ctor & General
		// -------------------------------------------------------
		private CombatGameState Combat { get; set; }
		private Mech Mech { get; set; }
		public JumpPathing(Mech Mech) {
			this.Combat = Mech.Combat;
			this.Mech = Mech;
		}

		public Vector3 CurrentDestination { get; set; }
		public Vector3 ResultDestination;
		public float ResultAngle;
		public bool IsLockedToDest { get; private set; }
		public AbstractActor CurrentMeleeTarget { get; private set; }
		public Vector3 CurrentMeleeDestSelection { get; private set; }
		public bool HasMeleeDestSelection { get; private set;} //Indicates whether the above vector is valid
		public ICombatant CurrentFacingTarget { get; set; }
		
		/// <summary>
		/// ResultAngle is a yaw in degrees about Y. For example, 0 gives +Z and 90 gives +X.
		/// </summary>
		public Vector3 ResultAngleAsVector => Quaternion.Euler(0, ResultAngle, 0) * Vector3.forward;
		public Quaternion ResultAngleAsQuaternion => Quaternion.LookRotation(ResultAngleAsVector, Vector3.up);

		/// <summary>
		/// Call this function any time the jump target or jump destination changes
		/// </summary>
		public void Update(Vector3 worldPos) {
			// While a melee target is set, worldPos is ignored. The landing spot is recomputed and
			// the angle faces the target.
			if (CurrentMeleeTarget != null) {
				Vector3 validDestination;
				FindValidMeleeLandingSpot(CurrentMeleeTarget, out validDestination);
				ResultDestination = validDestination;
				ResultAngle = PathingUtil.GetAngle(CurrentMeleeTarget.CurrentPosition - ResultDestination);
			} else {
				CurrentDestination = worldPos;
				UpdateCurrentPath();
			}
		}

		/// <summary>
		/// This call updates the current jump path manually
		/// </summary>
		public void UpdateCurrentPath() {
			if (IsLockedToDest) {
				// Locked: the destination stays put and only the facing turns toward
				// CurrentDestination.
				this.ResultAngle = PathingUtil.GetAngle(CurrentDestination - ResultDestination);
				return;
			}

			ResultDestination = GetValidJumpTarget(CurrentDestination, out ResultAngle);
			// Sets y to terrain height again, which also covers the fallback where the mech's own
			// position is returned.
			ResultDestination.y = Combat.MapMetaData.GetLerpedHeightAt(ResultDestination);

			// A facing target overrides the jump-direction angle.
			if (CurrentFacingTarget != null) {
				ResultAngle = PathingUtil.GetAngle(CurrentFacingTarget.CurrentPosition - ResultDestination);
			}
		}

		/// <summary>
		/// Use this if you want to lock the actual destination to the current destination until you readjust the mouse position
		/// </summary>
		public void LockPosition() {
			this.IsLockedToDest = true;
		}
		/// <summary>
		/// Use this if you want to let the mouse control where the unit will jump to.
		/// </summary>
		public void UnlockPosition() {
			this.IsLockedToDest = false;
		}

		/// <summary>
		/// Locks the jump to a melee target. If the mouse moves the actual destination will not change. If the target is valid, returns true.
		/// If the target cannot be attacked with dfa, it returns false
		/// </summary>
		public bool SetMeleeTarget(AbstractActor target) {
			Vector3 validDestination;
			if (FindValidMeleeLandingSpot(target, out validDestination) == true) {
				// Unlock first, because while locked UpdateCurrentPath only re-aims and keeps the
				// old destination. Lock again afterwards so later pointer moves leave the melee
				// landing spot alone.
				UnlockPosition();
				CurrentMeleeTarget = target;
				CurrentDestination = validDestination;
				UpdateCurrentPath();
				LockPosition();
				// Clears any preferred spot so a new target never reuses one chosen for the
				// previous target.
				HasMeleeDestSelection = false;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Selects a location to be the preferred jump destination for a valid melee attack.
		/// </summary>
		public void SelectMeleeDest(Vector3 worldPos) {
			if (CurrentMeleeTarget != null) {
				HasMeleeDestSelection = true;
				CurrentMeleeDestSelection = worldPos;
			}
		}

		/// <summary>
		/// Removes a melee target lock, allows the jump path to be user controlled.
		/// </summary>
		public void ClearMeleeTarget() {
			if (CurrentMeleeTarget != null) {
				CurrentMeleeTarget = null;
				HasMeleeDestSelection = false;
				UnlockPosition();
			}
		}

		/// <summary>
		/// Finds out if the target is a legal target for dfa, and if the combat unit can legally land a jump in a space adjacent to [target]
		/// </summary>
		public bool CanDFATarget(AbstractActor target, List<AbstractActor> allActors) {
			// DFA needs full line of sight. Anything less rejects the target before any landing
			// spots are searched.
			if (Mech.VisibilityToTargetUnit(target) < VisibilityLevel.LOSFull) {
				return false;
			}

			return GetDFADestsForTarget(target, allActors).Count > 0;
		}

		public List<PathNode> GetDFADestsForTarget(AbstractActor target) {
			if (Mech.VisibilityToTargetUnit(target) < VisibilityLevel.LOSFull) {
				return new List<PathNode>();
			}

			var allActors = Mech.Combat.AllActors;
			allActors.Remove(Mech);
			allActors.RemoveAll(x => x.IsDead);
			return GetDFADestsForTarget(target, allActors);
		}

		public List<PathNode> GetDFADestsForTarget(AbstractActor target, List<AbstractActor> allActors) {
			var TargetAdjacentPoints = Combat.HexGrid.GetAdjacentPointsOnGrid(target.CurrentPosition);
			// Nearest to the mech first, so trimming to NumDFADestinationChoices below keeps the
			// closest landing spots.
			TargetAdjacentPoints.Sort((a, b) => Vector3.Distance(a, Mech.CurrentPosition).CompareTo(Vector3.Distance(b, Mech.CurrentPosition)));

			var results = this.GetPathNodesForPoints(TargetAdjacentPoints, allActors);
			// Walks backward so RemoveAt never skips the element that shifts into the freed index.
			for (int i = results.Count - 1; i >= 0; i -= 1) {
				if (Mathf.Abs(results[i].Position.y - target.CurrentPosition.y) > Combat.Constants.MoveConstants.MaxMeleeVerticalOffset) {
					results.RemoveAt(i);
				}
			}

			while (results.Count > Combat.Constants.MoveConstants.NumDFADestinationChoices) {
				results.RemoveAt(results.Count - 1);
			}
			return results;
		}

		// Generates a list of path nodes which can legally be slammed into by a unit when doing a dfa attack.
		// Does NOT check for visibility
		private List<PathNode> GetPathNodesForPoints(List<Vector3> points, List<AbstractActor> allActors) {
			var results = new List<PathNode>();
			for (int i = 0; i < points.Count; ++i) {
				var node = this.GetPathNodeAtPosition(points[i], allActors);
				if (node != null) {
					results.Add(node);
				}
			}
			return results;
		}

		/// <summary>
		/// Deterministic check for whether the combat unit can land a jump in a space adjacent to [target]
		/// </summary>
		/// <param name="target"></param>
		/// <param name="destination"></param>
		/// <returns>Whether or not the mech can attack with a DFA, regardless of LOS</returns>
		public bool FindValidMeleeLandingSpot(AbstractActor target, out Vector3 destination) {
			var allActors = Combat.AllActors;
			allActors.Remove(Mech);
			allActors.RemoveAll(x => x.IsDead);
			var results = this.GetDFADestsForTarget(target, allActors);
			
			if (results.Count > 0) {
				// With no selection, results keep the nearest-to-mech order and the first entry is
				// the closest spot to the mech. A selection re-sorts them by distance to the
				// chosen point instead.
				if (HasMeleeDestSelection) {
					results.Sort((a, b) => Vector3.Distance(a.Position, CurrentMeleeDestSelection).CompareTo(Vector3.Distance(b.Position, CurrentMeleeDestSelection)));
				}

				destination = results[0].Position;
				return true;
			}

			// On failure the out value is the mech's own position, never a spot beside the target.
			destination = Mech.CurrentPosition;
			return false;
		}

		// Generic function for deciding whether an avatar can safely land at a given world position.
		public bool IsValidLandingSpot(Vector3 worldPos, List<AbstractActor> allActors) {
			// In encounter bounds, height not too great, cached steepness no larger than max steepness, and no terrain obstructions.
			if (!Combat.EncounterLayerData.IsInEncounterBounds(worldPos)) {
				return false;
			}

			var cellAt = Combat.MapMetaData.GetCellAt(worldPos);
			var posHeight = cellAt.cachedHeight;
			// Check for steepness and max height, including terrain terrainMask flags.
			if (posHeight > Mech.CurrentPosition.y + Mech.JumpDistance || Vector3.Distance(worldPos, Mech.CurrentPosition) > Mech.JumpDistance || 
				cellAt.cachedSteepness >= Mech.PathingCaps.MaxSteepness || SplatMapInfo.IsImpassable(cellAt.terrainMask) || 
				(SplatMapInfo.IsDeepWater(cellAt.terrainMask) && !cellAt.MapEncounterLayerDataCell.HasBuilding) ||
				Mech.Pathing.CurrentGrid.GetTerrainCost(cellAt) > Mech.Pathing.MaxCost) {
				return false;
			}

			// Check for collisions with units at the destination.
			if (PathNode.HasCollisionAt(worldPos, Mech, allActors)) {
				return false;
			}

			// Check for height blockers at the adjacent positions, using this mech's max grade.
			Point index = Combat.MapMetaData.GetIndex(worldPos);
			float maxGradeHeight = Mech.PathingCaps.MaxGrade * Combat.Constants.MoveConstants.PathBlockerGradeMultiplier;
			float adjustedHeight;
			float oneXUnit = MapMetaDataExporter.cellSize;
			// Approximates the diagonal cell distance (√2 ≈ 1.414). With cellSize 2 this is 2.8.
			float oneXOneZUnit = oneXUnit * 1.4f;
			for (int x = -1; x <= 1; ++x) {
				for (int z = -1; z <= 1; ++z) {
					if (x == 0 && z == 0) {
						continue;
					}
						
					adjustedHeight = Combat.MapMetaData.GetCellAt(index.X + x, index.Z + z).cachedHeight;
					// Diagonal neighbours use the longer distance, so the same height step is a
					// gentler grade there.
					if (PathNodeGrid.CheckForBlocker(posHeight, adjustedHeight, maxGradeHeight, (x == 0 || z == 0) ? oneXUnit : oneXOneZUnit)) {
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Finds a valid landing spot on the hex grid toward the desired destination, shortening the jump as needed.
		/// Returns a valid position, and the world angle to jump to.
		/// </summary>
		private Vector3 GetValidJumpTarget(Vector3 dest, out float resultAngle) {
			Vector3 distFromCurrentToDesired = dest - Mech.CurrentPosition;
			resultAngle = PathingUtil.GetAngle(distFromCurrentToDesired);
			float jumpMagnitude = Mech.JumpDistance;

			if (distFromCurrentToDesired.magnitude > jumpMagnitude) {
				distFromCurrentToDesired = distFromCurrentToDesired.normalized * jumpMagnitude;
			}
			// Points from the target toward the mech, so adding it shortens the jump. A zero
			// offset normalizes to zero, and the loop then falls back to the current position on
			// the first invalid spot.
			Vector3 scaleBackVector = distFromCurrentToDesired.normalized * Combat.HexGrid.HexWidth * -0.25f;

			var allActors = Combat.AllActors;
			allActors.Remove(Mech);
			allActors.RemoveAll(x => x.IsDead);

			Vector3 validLandingSpot = Combat.HexGrid.GetClosestPointOnGrid(Mech.CurrentPosition + distFromCurrentToDesired);
			validLandingSpot.y = Combat.MapMetaData.GetLerpedHeightAt(validLandingSpot);
			// Shorten the jump magnitude until either it's shorter than one hex, or the location is a valid landing spot.
			while (!this.IsValidLandingSpot(validLandingSpot, allActors)) {
				distFromCurrentToDesired += scaleBackVector;
				if (distFromCurrentToDesired.magnitude < Combat.HexGrid.HexWidth) {
					validLandingSpot = Mech.CurrentPosition;
					break;
				}
				validLandingSpot = Combat.HexGrid.GetClosestPointOnGrid(Mech.CurrentPosition + distFromCurrentToDesired);
				validLandingSpot.y = Combat.MapMetaData.GetLerpedHeightAt(validLandingSpot);
			}
			 
			return validLandingSpot;
		}
		
		public List<PathNode> GetHexGridSampledPathNodes() {
			List<PathNode> results = new List<PathNode>();
			List<AbstractActor> allActors = Combat.AllActors;
			allActors.Remove(Mech);

			// Search radius in hexes (1.5f * JumpDistance / HexWidth) from the mech - expensive.
			int samples = Mathf.CeilToInt(1.5f * Mech.JumpDistance / Combat.HexGrid.HexWidth);
			List<Vector3> gridPoints = Combat.HexGrid.GetGridPointsAroundPointWithinRadius(Mech.CurrentPosition, samples);
			for (int i = 0; i < gridPoints.Count; ++i) {
				Vector3 point = gridPoints[i];
				// Check if in bounds and within jump distance.
				if ((point - Mech.CurrentPosition).magnitude <= Mech.JumpDistance && 
					Combat.MapMetaData.IsWithinBounds(point) && 
					PathNode.IsLegalWorldPathLocationForActor(point, Mech)) {
					point.y = Combat.MapMetaData.GetLerpedHeightAt(point);
					// If it's a legal landing spot we can add it to the results list.
					if (this.IsValidLandingSpot(point, allActors)) {
						PathNode node = new PathNode(null, -1, -1, point, 0, null, null, null);
						results.Add(node);
					}
				}
			}

			return results;
		}

		public List<PathNode> GetSampledPathNodes() {
			if (Combat.Constants.MoveConstants.ExperimentalFlag) {
				return this.GetHexGridSampledPathNodes();
			}
			var results = new List<PathNode>();
			// Scans a (2·xSamples+1) × (2·zSamples+1) block of offsets and keeps only those inside
			// the jump circle.
			int xSamples = Mathf.CeilToInt(Mech.JumpDistance / Mech.Pathing.CurrentGrid.OneXUnit);
			int zSamples = Mathf.CeilToInt(Mech.JumpDistance / Mech.Pathing.CurrentGrid.OneZUnit);
			float sqrJumpDist = Mech.JumpDistance * Mech.JumpDistance;
			List<AbstractActor> allActors = Combat.AllActors;
			allActors.Remove(Mech);
			for (int x = -xSamples; x <= xSamples; ++x) {
				// Set x to the grid offsets around the mech.
				float xPos = x * Mech.Pathing.CurrentGrid.OneXUnit;
				for (int z = -zSamples; z <= zSamples; ++z) {
					// Set z to the grid offsets around the mech.
					float zPos = z * Mech.Pathing.CurrentGrid.OneZUnit;
					// Create destination point and check if it's out of jump range.
					Vector3 destPoint = new Vector3(xPos, 0, zPos);
					// Comparing squared lengths avoids a square root per sample.
					if (destPoint.sqrMagnitude <= sqrJumpDist) {
						// Correct the destination point by getting the closest point on the hexgrid.
						Vector3 correctedDest = Combat.HexGrid.GetClosestPointOnGrid(Mech.CurrentPosition + destPoint);
						//Check for bounds, if it's out of encounter it's a nonstarter. Then check for legal location for actor, if not it's a nonstarter.
						if (Combat.MapMetaData.IsWithinBounds(correctedDest) && PathNode.IsLegalWorldPathLocationForActor(correctedDest, this.Mech)) {
							correctedDest.y = Combat.MapMetaData.GetLerpedHeightAt(correctedDest);
							// If it's a legal landing spot we can add it to the results list.
							if (this.IsValidLandingSpot(correctedDest, allActors)) {
								PathNode node = new PathNode(null, -1, -1, correctedDest, 0, null, null, null);
								results.Add(node);
							}
						}
					}
				}
			}
			return results;
		}

		public PathNode GetPathNodeAtPosition(Vector3 position, List<AbstractActor> allActors) {
			// This throws unless ExperimentalFlag is set, so every DFA destination search goes
			// through that flag.
			if (!Combat.Constants.MoveConstants.ExperimentalFlag) { throw new NotImplementedException(); }

			// Forcibly correct the location and height.
			position = Combat.HexGrid.GetClosestPointOnGrid(position);
			position.y = Combat.MapMetaData.GetLerpedHeightAt(position);
			// Jump checks.
			if (IsValidLandingSpot(position, allActors)) {
				return new PathNode(null, -1, -1, position, 0, null, null, null);
			}

			return null;
		}
	}
}
