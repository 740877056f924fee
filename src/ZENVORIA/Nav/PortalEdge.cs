/*
 * Serializable pair of NvInt3 vertices marking a portal's left and right ends, seen from start to
 * end, plus a midpoint derived from them.
 */
using UnityEngine;
using ZENVORIA.Math;

namespace ZENVORIA.Nav
{
	/// <summary>
	/// Information on a portal edge.
	/// </summary>
	[System.Serializable]
	public struct PortalEdge {
		/// <summary>Left vertex of the portal. When looking from start to end, the left most vertex is this</summary>
		public NvInt3 left;

		/// <summary>Right vertex of the portal. When looking from start to end, the right most vertex is this</summary>
		public NvInt3 right;

		/// <summary>
		/// The middle/center/midpoint of the portal edge.
		/// Midpoint is just the average between left and right.
		/// </summary>
		public NvInt3 mid {
			// Averages the endpoints: left (0,0,0) and right (10,0,4) give (5,0,2).
			get {
				return (left + right) * 0.5f;
			}
		}

		public PortalEdge (NvInt3 left, NvInt3 right) {
			this.left = left;
			this.right = right;
		}
	}
}
