/*
 * Keeps its object snapped to a map-data cell centre and samples an xDimension by zDimension block
 * of cells, starting at the cell under it. It also runs in the editor. Each sampled cell goes into
 * one list, and a world position at that cell's cached height goes at the same index of a second,
 * parallel list. Update rebuilds both lists when the dimensions change and resamples when the
 * object moves. OnDrawGizmos then draws one sphere per position, coloured by terrain mask.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BattleTech
{
	[ExecuteInEditMode]
	public class MapMetaDataVisualizer : MonoBehaviour
	{
		public int xDimension = 16;
		public int zDimension = 16;

		public Vector3 xzOffset = new Vector3(2, 0, 2);

		public List<Vector3> worldPositionList;
		public List<MapTerrainDataCell> mapTerrainDataCellList;

		public MapMetaDataExporter mapMetaDataExporter;

		/// <summary>
		/// These positions are compared each Update to detect movement, and UpdateCells copies
		/// newPosition into oldPosition.
		/// </summary>
		private Vector3 oldPosition;
		private Vector3 newPosition;
		/// <summary>
		/// Dimensions the lists were last built for, so that inspector edits to xDimension or
		/// zDimension trigger a rebuild.
		/// </summary>
		private int oldXDimension;
		private int oldZDimension;

		public TerrainMaskFlags terrainMaskAtYellowDot;

		private void Start()
		{
			UpdateListDimensions();
		}

		private void Update()
		{
			transform.position = SnapToTerrain.GetTerrainGridSnapPosition(transform.position);
			if(oldXDimension != xDimension || oldZDimension != zDimension)
			{
				UpdateListDimensions();
				UpdateCells();
			}

			newPosition = transform.position;
			if(newPosition != oldPosition)
			{
				UpdateCells();
				// The first slot stays null if UpdateCells returned early because no exporter or
				// map data was found.
				if(mapTerrainDataCellList[0] != null)
				{
					terrainMaskAtYellowDot = mapTerrainDataCellList[0].mapMetaData.GetPriorityTerrainMaskFlags(newPosition);
				}
			}
		}

		private void UpdateListDimensions()
		{
			oldXDimension = xDimension;
			oldZDimension = zDimension;

			worldPositionList = new List<Vector3>();
			mapTerrainDataCellList = new List<MapTerrainDataCell>();
			for(int index = 0; index < (zDimension * xDimension); index++)
			{
				worldPositionList.Add(Vector3.zero);
				mapTerrainDataCellList.Add(null);
			}
			// Syncing both positions here keeps the next Update from also counting this as a move.
			newPosition = transform.position;
			oldPosition = newPosition;
			UpdateCells();
		}

		private void UpdateCells()
		{
			oldPosition = newPosition;
			if(mapMetaDataExporter == null)
			{
				mapMetaDataExporter = FindObjectOfType<MapMetaDataExporter>();
			}
			if(mapMetaDataExporter == null || mapMetaDataExporter.mapMetaData == null) { return; }

			Vector3 worldPosition = transform.position;
			Point gridIndex = mapMetaDataExporter.mapMetaData.GetIndex(worldPosition);
			int index = 0;
			// The fill is row-major: with xDimension 16, the cell 3 along x and 2 along z lands at
			// index 2*16+3 = 35.
			for(int zIndex = 0; zIndex < zDimension; zIndex++)
			{
				for(int xIndex = 0; xIndex < xDimension; xIndex++)
				{
					Point cellGridIndex = new Point(gridIndex.X + xIndex, gridIndex.Z + zIndex);
					MapTerrainDataCell cell = mapMetaDataExporter.mapMetaData.GetCellAt(cellGridIndex);

					mapTerrainDataCellList[index] = cell;
					worldPositionList[index] = new Vector3(worldPosition.x + (xIndex * MapMetaDataExporter.cellSize), cell.cachedHeight, worldPosition.z + (zIndex * MapMetaDataExporter.cellSize));
					index++;
				}
			}
		}

		public void OnDrawGizmos()
		{
			if(mapTerrainDataCellList == null || mapMetaDataExporter == null || mapMetaDataExporter.mapMetaData == null) { return; }
			Gizmos.color = Color.yellow * 2;
			for(int index = 0; index < worldPositionList.Count; index++)
			{
				if(index == 0)
				{
					Gizmos.color = Color.yellow * 2;
				}
				else if(mapMetaDataExporter.mapMetaData.GetPriorityTerrainMaskFlags(worldPositionList[index]) == TerrainMaskFlags.Water)
				{
					Gizmos.color = Color.blue;
				}
				else
				{
					Gizmos.color = Color.white * 2;
				}
				Gizmos.DrawSphere(worldPositionList[index] + xzOffset, 1f);
			}
		}
	}
}
