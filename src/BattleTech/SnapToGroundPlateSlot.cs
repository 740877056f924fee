using UnityEngine;

namespace BattleTech
{
	[ExecuteInEditMode]
	public class SnapToGroundPlateSlot : MonoBehaviour
	{
		public static readonly float snapTolerance = 0.01f;
		private static readonly float xDimension = 264f;
		private static readonly float zDimension = 270.1844f;
		/// <summary>
		/// Slot (0,0) sits 3.5 slots down and left of the origin: x -924 and z about -945.65.
		/// </summary>
		private static Vector3 slotZeroZeroPosition =
			new Vector3(xDimension, 0, zDimension) * -3.5f;
		private Vector3 oldPosition;
		/// <summary>
		/// The indices are scaled by the slot size on x and z and offset from slot (0,0), with y at 0.
		/// </summary>
		public static Vector3 GetGroundPlateSlotPosition(int xIndex, int yIndex)
		{
			return slotZeroZeroPosition + new Vector3(xIndex * xDimension, 0, yIndex * zDimension);
		}

		private Transform cachedTransform;
		/// <summary>
		/// The transform is fetched on first use and reused after that.
		/// </summary>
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
