/*
 * Places objects on the highest surface below them, either an obstruction such as a building or
 * the terrain, by casting one ray down a 2000-unit span centred on the object. UpdatePosition
 * moves the transform, applies verticalOffset, records which building each child obstruction sits
 * on and marks everything dirty. ForceCalculateCurrentHeightOffset derives the offset that keeps
 * the current height. The static helpers snap an arbitrary point to the active terrain, optionally
 * after moving it to a map cell centre.
 */
using UnityEngine;

namespace BattleTech
{
	[ExecuteInEditMode]
	public class SnapToTerrain : MonoBehaviour
	{
		public static float terrainDistance = 1000f;
		public static Vector3 aboveTerrainOffset = Vector3.up * terrainDistance;
		public float verticalOffset = 0;

		[Tooltip("When checked, SnapToTerrain only snaps to the terrain, not to buildings or other obstructions.")]
		public bool snapToTerrainOnly;

		private Vector3? newPosition;

		/// <summary>
		/// Refreshed on every GetObstructionList call; it holds this object's own obstructions,
		/// whose placedOnBuildingGuid is written during a snap.
		/// </summary>
		ObstructionGameLogic[] _myObstructionList = null;

		ObstructionGameLogic[] GetObstructionList()
		{
			_myObstructionList = GetComponentsInChildren<ObstructionGameLogic>();
			return this._myObstructionList;
		}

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

		// This performs the actual snapping of the transform to the "floor" measuring from above.
		public SnapHeightData UpdatePosition()
		{
			// Send a ray from just above the point it is at, down to the ground.
			RaycastHit[] hitInfoList = Physics.RaycastAll(CachedTransform.position + aboveTerrainOffset, Vector3.down, terrainDistance * 2f);

			this.newPosition = null;

			ObstructionGameLogic[] myObstructionList = GetObstructionList();
			SnapHeightData snapHeightData = new SnapHeightData();
			snapHeightData.originalHeight = CachedTransform.position.y;

			// Find the highest valid position
			for(int index = 0; index < hitInfoList.Length && !snapToTerrainOnly; index++)
			{
				RaycastHit hitInfo = hitInfoList[index];
				ObstructionGameLogic obstruction = hitInfo.transform.GetComponentInParent<ObstructionGameLogic>();
				// Skips hits whose obstruction is this object or whose nearest SnapToTerrain
				// parent is this one, so the object does not land on its own parts.
				if(obstruction != null && obstruction.gameObject != this.gameObject &&
					obstruction.GetComponentInParent<SnapToTerrain>() != this)
				{

					if(!newPosition.HasValue ||
						this.newPosition.Value.y < (hitInfoList[index].point).y)
					{
						this.newPosition = hitInfoList[index].point;
						if(myObstructionList.Length > 0)
						{
							for(int obstructionListIndex = 0; obstructionListIndex < myObstructionList.Length; obstructionListIndex++)
							{
								myObstructionList[obstructionListIndex].placedOnBuildingGuid = obstruction.encounterObjectGuid;
							}
						}
					}
				}
			}
			// Terrain hits use the same highest-wins test, so the terrain replaces a building hit
			// only when it is higher, and it then clears the recorded building.
			for(int index = 0; index < hitInfoList.Length; index++)
			{
				RaycastHit hitInfo = hitInfoList[index];

				if(hitInfo.transform.GetComponentInParent<Terrain>() != null)
				{
					if(!newPosition.HasValue ||
						this.newPosition.Value.y < (hitInfoList[index].point).y)
					{
						this.newPosition = hitInfoList[index].point;
						if(myObstructionList.Length > 0)
						{
							for(int obstructionListIndex = 0; obstructionListIndex < myObstructionList.Length; obstructionListIndex++)
							{
								myObstructionList[obstructionListIndex].placedOnBuildingGuid = string.Empty;
							}
						}
					}
				}
			}

			// With nothing hit, the object is parked at height 100; if it is already there,
			// nothing is moved or marked dirty.
			if(!newPosition.HasValue)
			{
				Vector3 outOfBoundsPosition = CachedTransform.position;
				outOfBoundsPosition.y = 100;
				if(this.CachedTransform.position != outOfBoundsPosition)
				{
					newPosition = outOfBoundsPosition;
					if(myObstructionList.Length > 0)
					{
						for(int obstructionListIndex = 0; obstructionListIndex < myObstructionList.Length; obstructionListIndex++)
						{
							myObstructionList[obstructionListIndex].placedOnBuildingGuid = string.Empty;
						}
					}
				}
			}

			if(newPosition.HasValue)
			{
				this.CachedTransform.position = newPosition.Value + verticalOffset * Vector3.up;

				EncounterObjectGameLogic.MakeItDirty<SnapToTerrain>(this);
				if(myObstructionList.Length > 0)
				{
					for(int obstructionListIndex = 0; obstructionListIndex < myObstructionList.Length; obstructionListIndex++)
					{
						EncounterObjectGameLogic.MakeItDirty<ObstructionGameLogic>(myObstructionList[obstructionListIndex]);
					}
				}
			}

			snapHeightData.newHeight = CachedTransform.position.y;
			return snapHeightData;
		}

		public void ForceCalculateCurrentHeightOffset()
		{
			// Only objects that snap to terrain alone get their offset recomputed.
			if(!snapToTerrainOnly){ return; }
			Vector3 originalposition = CachedTransform.position;
			this.UpdatePosition();
			// Example: with original y 12, offset 1 and ground at 10, the first snap lands at 11.
			// The offset becomes (12-11)+1 = 2, and the second snap restores y 12.
			this.verticalOffset = (originalposition.y - CachedTransform.position.y) + verticalOffset;
			this.UpdatePosition();
		}

		public static Vector3 GetTerrainSnapPosition(Vector3 worldPos)
		{
			RaycastHit hitInfo;
			Vector3 aboveTerrainPos = worldPos + aboveTerrainOffset;
			Ray ray = new Ray(aboveTerrainPos, Vector3.down);
			// Only the active terrain's collider is tested; with no active terrain or no hit, the
			// input comes back unchanged.
			if(Terrain.activeTerrain != null && Terrain.activeTerrain.GetComponent<Collider>().Raycast(ray, out hitInfo, terrainDistance * 2f))
			{
				worldPos = hitInfo.point;
			}
			return worldPos;
		}

		public static Vector3 GetTerrainGridSnapPosition(Vector3 worldPos)
		{
			// Truncates to a cell index and returns that cell's centre. With a cell size of 4, x =
			// 13 gives (int)(11/4) = 2, then 2*4+2 = 10. The original y is kept until the terrain
			// snap.
			int newCellXIndex = ((int)((worldPos.x - MapMetaDataExporter.cellSize / 2) / MapMetaDataExporter.cellSize) * MapMetaDataExporter.cellSize) + MapMetaDataExporter.cellSize / 2;
			int newCellZIndex = ((int)((worldPos.z - MapMetaDataExporter.cellSize / 2) / MapMetaDataExporter.cellSize) * MapMetaDataExporter.cellSize) + MapMetaDataExporter.cellSize / 2;
			return GetTerrainSnapPosition(new Vector3(newCellXIndex, worldPos.y, newCellZIndex));
		}
	}
}
