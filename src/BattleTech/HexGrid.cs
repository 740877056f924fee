/*
 * Converts between world positions and a hex grid. The grid uses axial coordinates (q, r) and cube
 * coordinates (x, y, z) that keep x + y + z = 0. The spacing comes from the combat move constants.
 * A world point goes to axial through CartesianToHexAxial, is snapped by cube rounding, and
 * returns through HexAxialToCartesian, which always yields y = 0. Neighbour and area queries start
 * from the same rounded cube centre, add cube offsets, and convert each result back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZENVORIA.Math;

namespace BattleTech {
	public class HexGrid {
		/// <summary>
		/// Rounding each component on its own can break x + y + z = 0, so the component with the
		/// largest rounding error is rebuilt from the other two. Example: (0.4, 0.4, -0.8) rounds
		/// to (0, 0, -1) with errors 0.4, 0.4 and 0.2. diffX is not strictly larger than diffY, so
		/// y becomes 1, giving (0, 1, -1).
		/// </summary>
		public static Vector3 HexCubeRound(Vector3 hexCubeCoords) {
			float roundedX = Mathf.Round(hexCubeCoords.x);
			float roundedY = Mathf.Round(hexCubeCoords.y);
			float roundedZ = Mathf.Round(hexCubeCoords.z);
			float diffX = Mathf.Abs(roundedX - hexCubeCoords.x);
			float diffY = Mathf.Abs(roundedY - hexCubeCoords.y);
			float diffZ = Mathf.Abs(roundedZ - hexCubeCoords.z);
			if (diffX > diffY && diffX > diffZ) {
				roundedX = -roundedY - roundedZ;
			} else if (diffY > diffZ) {
				roundedY = -roundedX - roundedZ;
			} else {
				roundedZ = -roundedX - roundedY;
			}
			return new Vector3(roundedX, roundedY, roundedZ);
		}

		/// <summary>
		/// A null combat state falls back to the default width of 24, so the grid can be built
		/// without a running game.
		/// </summary>
		public HexGrid(CombatGameState combat) {
			if (combat != null) {
				HexWidth = combat.Constants.MoveConstants.ExperimentalGridDistance;
			} else {
				HexWidth = DEFAULT_HEX_WIDTH;
			}
		}

		public float HexWidth { get; private set; }

		public Vector2 CartesianToHexAxial(Vector3 cartesianCoords) {
			// This inverts HexAxialToCartesian. r comes straight from z, and q removes the
			// half-width shift of r/2 that each row adds.
			float x = (cartesianCoords.x - cartesianCoords.z / HexGrid.SQRT_3) / this.HexWidth;
			float z = cartesianCoords.z * 2f / (HexGrid.SQRT_3 * this.HexWidth);
			return new Vector2(x, z);
		}

		public Vector3 HexAxialToCartesian(Vector2 axialCoords) {
			// Each step in r shifts x by half a hex width, and rows lie W·√3/2 apart in z. With W
			// = 24, axial (1, 2) maps to x = 48, z ≈ 41.57.
			float x = this.HexWidth * (axialCoords.x + axialCoords.y / 2f);
			float z = this.HexWidth * HexGrid.SQRT_3_OVER_2 * axialCoords.y;
			return new Vector3(x, 0f, z);
		}

		public Vector3 HexAxialToHexCube(Vector2 axialCoords) {
			float x = axialCoords.x;
			float z = axialCoords.y;
			float y = -x - z;
			return new Vector3(x, y, z);
		}

		public Vector2 HexCubeToHexAxial(Vector3 hexCubeCoords) {
			float x = hexCubeCoords.x;
			float y = hexCubeCoords.z;
			return new Vector2(x, y);
		}

		public Vector2 HexAxialRound(Vector2 axialCoords) {
			return this.HexCubeToHexAxial(HexGrid.HexCubeRound(this.HexAxialToHexCube(axialCoords)));
		}

		public Vector3 GetClosestPointOnGrid(Vector3 cartesianCoords) {
			Vector2 axialCoords = this.CartesianToHexAxial(cartesianCoords);
			Vector2 roundedCoords = this.HexAxialRound(axialCoords);
			Vector3 result = this.HexAxialToCartesian(roundedCoords);
			// The conversion drops height, so the snapped point takes the input's height back.
			result.y = cartesianCoords.y;
			return result;
		}

		public HexPoint3 GetClosestHexPoint3OnGrid(Vector3 cartesianCoords) {
			Vector2 axialCoords = this.CartesianToHexAxial(cartesianCoords);
			Vector2 roundedAxial = this.HexAxialRound(axialCoords);
			// The int casts only drop a fractional part that rounding has already made zero.
			return new HexPoint3((int)roundedAxial.x, (int)roundedAxial.y);
		}

		public Vector3 HexPoint3ToCartesianWorld(HexPoint3 hexPoint) {
			return this.HexAxialToCartesian(new Vector2(hexPoint.q, hexPoint.r));
		}

		public List<Vector3> GetAdjacentPointsOnGrid(Vector3 cartesianCoords) {
			return (this.GetAdjacentAxialPointsOnGrid(this.CartesianToHexAxial(cartesianCoords))).ConvertAll(x => this.HexAxialToCartesian(x));
		}

		/// <summary>
		/// The input is rounded first, so the neighbours belong to the hex that contains it. Each
		/// of the six offsets is a unit cube step that keeps the sum at zero. Results hold axial q
		/// and r in x and y.
		/// </summary>
		public List<Vector3> GetAdjacentAxialPointsOnGrid(Vector3 axialCoords) {
			Vector3 centerCube = HexGrid.HexCubeRound(this.HexAxialToHexCube(axialCoords));
			return new List<Vector3>
			{
				this.HexCubeToHexAxial(centerCube + new Vector3(1f, 0f, -1f)),
				this.HexCubeToHexAxial(centerCube + new Vector3(1f, -1f, 0f)),
				this.HexCubeToHexAxial(centerCube + new Vector3(0f, -1f, 1f)),
				this.HexCubeToHexAxial(centerCube + new Vector3(-1f, 0f, 1f)),
				this.HexCubeToHexAxial(centerCube + new Vector3(-1f, 1f, 0f)),
				this.HexCubeToHexAxial(centerCube + new Vector3(0f, 1f, -1f))
			};
		}

		/// <summary>
		/// Keeps offsets whose dx, dy and dz all lie within radius, which fills a hex area that
		/// includes the centre. That gives 3r² + 3r + 1 points, so radius 1 yields 7. Radius 0
		/// yields only the centre, and a negative radius yields an empty list.
		/// </summary>
		public List<Vector3> GetGridPointsAroundPointWithinRadius(Vector3 cartesianPoint, int radius) {
			List<Vector3> gridPoints = new List<Vector3>();
			Vector3 center = HexGrid.HexCubeRound(this.HexAxialToHexCube(this.CartesianToHexAxial(cartesianPoint)));
			int dx = -radius;
			while (dx <= radius) {
				int dz = -radius;
				while (dz <= radius) {
					int dy = 0 - dx - dz;
					if (Mathf.Abs(dy) <= radius) {
						Vector3 hexCubeCoords = new Vector3(center.x + dx, center.y + dy, center.z + dz);
						Vector3 point = this.HexAxialToCartesian(this.HexCubeToHexAxial(hexCubeCoords));
						gridPoints.Add(point);
					}
					dz++;
				}
				dx++;
			}
			return gridPoints;
		}

		/// <summary>
		/// Radius is a world distance in the horizontal plane, not a hex count. Filled areas grow
		/// from 1 outward, and the loop ends after the first area holding any point beyond radius.
		/// Points of that area that lie within radius are still added. Each larger area revisits
		/// earlier points, so Contains skips duplicates.
		/// </summary>
		public List<Vector3> GetGridPointsWithinCartesianDistance(Vector3 cartesianPoint, int radius) {
			List<Vector3> gridPoints = new List<Vector3>();
			// Height is cleared so distances match the y = 0 grid points.
			cartesianPoint.y = 0f;
			Vector3 center = HexGrid.HexCubeRound(this.HexAxialToHexCube(this.CartesianToHexAxial(cartesianPoint)));
			int ringRadius = 1;
			bool reachedLimit = false;
			float maxSqrDistance = radius * radius;
			while (!reachedLimit) {
				int dx = -ringRadius;
				while (dx <= ringRadius) {
					int dz = -ringRadius;
					while (dz <= ringRadius) {
						int dy = 0 - dx - dz;
						if (Mathf.Abs(dy) <= ringRadius) {
							Vector3 hexCubeCoords =
								new Vector3(center.x + dx, center.y + dy, center.z + dz);
							Vector3 point = this.HexAxialToCartesian(this.HexCubeToHexAxial(hexCubeCoords));
							if ((cartesianPoint - point).sqrMagnitude > maxSqrDistance) {
								reachedLimit = true;
							} else if (!gridPoints.Contains(point)) {
								gridPoints.Add(point);
							}
						}

						dz++;
					}

					dx++;
				}

				if (!reachedLimit) {
					ringRadius++;
				}
			}

			return gridPoints;
		}

		/// <summary>
		/// World distance between adjacent hex centres along q when no combat constants are given.
		/// </summary>
		private const float DEFAULT_HEX_WIDTH = 24f;

		public static readonly float SQRT_3 = Mathf.Sqrt(3f);

		public static readonly float SQRT_3_OVER_2 = Mathf.Sqrt(3f) / 2f;
	}
}
