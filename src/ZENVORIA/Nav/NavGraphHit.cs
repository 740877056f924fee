/*
 * Value bundle for one hit result: position, normal, distance, mask, the INavNode involved and a
 * flag saying whether anything was hit.
 */
using UnityEngine;

namespace ZENVORIA.Nav
{
	public struct NavGraphHit {
		public Vector3 position;
		public INavNode node;
		public Vector3 normal;
		public float distance;
		public int mask;
		public bool hit;

		/// <summary>
		/// The arguments come in a different order from the fields, and hitHit fills hit.
		/// </summary>
		public NavGraphHit(Vector3 hitPos, Vector3 hitNormal, int hitMask, float hitDistance, INavNode hitNode, bool hitHit) {
			this.position = hitPos;
			this.normal = hitNormal;
			this.node = hitNode;
			this.distance = hitDistance;
			this.mask = hitMask;
			this.hit = hitHit;
		}
	}
}
