/*
 * Edit-mode component holding a previous position, a snap tolerance defaulting to 0.1, and a
 * lazily cached Transform.
 */
using UnityEngine;

namespace BattleTech
{

	[ExecuteInEditMode]
	public class SnapToHexGrid : MonoBehaviour
	{
		private Vector3 oldPosition;

		public float snapTolerance = 0.1f;

		private Transform cachedTransform;
		private Transform CachedTransform
		{
			get
			{
				if(this.cachedTransform == null)
				{
					this.cachedTransform = this.transform;
				}
				return this.cachedTransform;
			}
		}
	}
}
