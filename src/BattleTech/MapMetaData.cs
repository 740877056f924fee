/*
 * Holds a map's terrain grid and turns world positions into cells, terrain flags and design masks.
 * Load(stream, dataManager) reads the binary terrain data, then requests one design mask per
 * terrain flag plus the biome's own mask. TrackLoadedMaskDef collects these masks and empties the
 * request table, which is what makes Loaded true. World X and Z span -1024 to 1024 and map to grid
 * indices through GetXIndex and GetZIndex, while getWorldPos maps an index back. Priority lookup
 * picks one flag per cell in a fixed order and turns it into a DesignMaskDef, and Size, Save and
 * Load must keep the same field order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BattleTech.Data;
using BattleTech.Rendering.Mood;
using fastJSON;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech
{
	/// <summary>
	/// Implements ISaveable for the binary terrain format and IJsonTemplated for JSON round-trips.
	/// </summary>
	public class MapMetaData : ISaveable, IJsonTemplated
	{
		/// <summary>
		/// A fresh instance has an empty request table but loadRequested is false, so it reads as
		/// not loaded until Load(stream, dataManager) has run and every mask has arrived.
		/// </summary>
		public bool Loaded
		{
			get
			{
				return this.loadRequested && this.requestedDesignMasks.Count == 0;
			}
		}

		public bool IsWithinBounds(Point index)
		{
			return this.IsWithinBounds(index.X, index.Z);
		}

		/// <summary>
		/// Flags each cell inside outerRect but outside innerRect as DangerousLocation, leaving a
		/// ring. The rects are in world units and each integer point goes through
		/// GetXIndex/GetZIndex, so several points may land on one cell; that does no harm because
		/// the flag is OR-ed in. The X loop includes xMax while the Z loop stops before yMax.
		/// GetCellAt is unchecked, so the rect has to map inside the grid.
		/// </summary>
		internal void PaintDangerousLocation(Rect outerRect, Rect innerRect)
		{
			for (int outerCellZ = (int)outerRect.yMin; outerCellZ < outerRect.yMax; outerCellZ++)
			{
				for (int outerCellX = (int)outerRect.xMin; outerCellX < outerRect.xMax + 1f; outerCellX++)
				{
					Vector2 v = new Vector2(outerCellX, outerCellZ);
					if (!innerRect.Contains(v))
					{
						int cellX = this.GetXIndex(outerCellX);
						int cellZ = this.GetZIndex(outerCellZ);
						this.GetCellAt(cellX, cellZ).AddTerrainMask(TerrainMaskFlags.DangerousLocation);
					}
				}
			}
		}

		/// <summary>
		/// Clears the removeTerrainMask bits and sets paintTerrainMask on cells in a disc around
		/// worldPosition. The radius is in world units and is divided by the cell size, then
		/// squared to test cell offsets. For example, radius 10 with a cell size of 5 gives a cell
		/// radius of 2 and a limit of 4: offsets (0,0), (1,1), (2,0) and (0,2) pass, but (2,1) does
		/// not.
		/// </summary>
		public void PaintTerrainMask(Vector3 worldPosition, int radius, TerrainMaskFlags paintTerrainMask, PaintOverTerrainMaskFlags removeTerrainMask)
		{
			// A zero radius or nothing to paint leaves the grid untouched, even when
			// removeTerrainMask is set.
			if (radius == 0 || paintTerrainMask == TerrainMaskFlags.None)
			{
				return;
			}
			int xIndex = this.GetXIndex(worldPosition.x);
			int zIndex = this.GetZIndex(worldPosition.z);
			float cellRadius = radius / (float)MapMetaDataExporter.cellSize;
			int cellRadiusSquared = Mathf.RoundToInt(cellRadius * cellRadius);
			// Reads the PaintOverTerrainMaskFlags bits as TerrainMaskFlags and inverts them, so
			// AND-ing with the result clears exactly those bits.
			TerrainMaskFlags terrainMaskFlags = (TerrainMaskFlags)removeTerrainMask;
			terrainMaskFlags = ~terrainMaskFlags;
			for (int i = 0; i <= radius; i++)
			{
				int zSquared = i * i;
				for (int j = 0; j <= radius; j++)
				{
					// Each passing offset is mirrored into all four quadrants. Cells on an axis
					// are written more than once, which gives the same result. For indices off the
					// grid, SafeGetCellAt returns the shared invalidCell.
					if (j * j + zSquared <= cellRadiusSquared)
					{
						MapTerrainDataCell cellPosXPosZ = this.SafeGetCellAt(xIndex + j, zIndex + i);
						cellPosXPosZ.terrainMask &= terrainMaskFlags;
						cellPosXPosZ.terrainMask |= paintTerrainMask;
						MapTerrainDataCell cellPosXNegZ = this.SafeGetCellAt(xIndex + j, zIndex - i);
						cellPosXNegZ.terrainMask &= terrainMaskFlags;
						cellPosXNegZ.terrainMask |= paintTerrainMask;
						MapTerrainDataCell cellNegXPosZ = this.SafeGetCellAt(xIndex - j, zIndex + i);
						cellNegXPosZ.terrainMask &= terrainMaskFlags;
						cellNegXPosZ.terrainMask |= paintTerrainMask;
						MapTerrainDataCell cellNegXNegZ = this.SafeGetCellAt(xIndex - j, zIndex - i);
						cellNegXNegZ.terrainMask &= terrainMaskFlags;
						cellNegXNegZ.terrainMask |= paintTerrainMask;
					}
				}
			}
		}

		public bool IsWithinBounds(Vector3 worldPos)
		{
			return this.IsWithinBounds(this.GetIndex(worldPos));
		}

		/// <summary>
		/// Leaves out the outermost ring of cells, so index 0 and the last index on either axis
		/// count as out of bounds. X is checked against the second array dimension and Z against
		/// the first, matching the [z, x] layout.
		/// </summary>
		public bool IsWithinBounds(int X, int Z)
		{
			return X >= 1 && X < this.mapTerrainDataCells.GetLength(1) - 1 && Z >= 1 && Z < this.mapTerrainDataCells.GetLength(0) - 1;
		}

		/// <summary>
		/// Shifts world X by HALF_WIDTH plus half a cell, then scales by the full 2048-unit width.
		/// A position therefore rounds to the nearest grid point, which sits at index * cellSize -
		/// 1024. With a 512-cell grid and a cell size of 4, worldX 0 gives t = 1026 / 2048 ≈ 0.501
		/// and index 256. The result is not clamped, so positions off the map can give indices
		/// outside the grid.
		/// </summary>
		public int GetXIndex(float worldX)
		{
			float t = (worldX + 1024f + MapMetaDataExporter.cellSize * 0.5f) / 2048f;
			return (int)(this.mapTerrainDataCells.GetLength(0) * t);
		}

		/// <summary>
		/// Same mapping as GetXIndex, on the Z axis.
		/// </summary>
		public int GetZIndex(float worldZ)
		{
			float t = (worldZ + 1024f + MapMetaDataExporter.cellSize * 0.5f) / 2048f;
			return (int)(this.mapTerrainDataCells.GetLength(1) * t);
		}

		/// <summary>
		/// Grid width in cells, from the second array dimension.
		/// </summary>
		public int GetXLimit()
		{
			return this.mapTerrainDataCells.GetLength(1);
		}

		/// <summary>
		/// Grid depth in cells, from the first array dimension.
		/// </summary>
		public int GetZLimit()
		{
			return this.mapTerrainDataCells.GetLength(0);
		}

		public Point GetIndex(Vector3 worldPos)
		{
			int xIndex = this.GetXIndex(worldPos.x);
			int zIndex = this.GetZIndex(worldPos.z);
			return new Point(xIndex, zIndex);
		}

		/// <summary>
		/// Returns the shared invalidCell sentinel instead of throwing when the computed index
		/// falls outside the checked range.
		/// </summary>
		public MapTerrainDataCell GetCellAt(Vector3 worldPos)
		{
			int xIndex = this.GetXIndex(worldPos.x);
			int zIndex = this.GetZIndex(worldPos.z);
			if (xIndex >= 0 && xIndex < this.mapTerrainDataCells.GetLength(0) && zIndex >= 0 && zIndex < this.mapTerrainDataCells.GetLength(0))
			{
				return this.mapTerrainDataCells[zIndex, xIndex];
			}
			return MapMetaData.invalidCell;
		}

		/// <summary>
		/// Unchecked lookup into the [z, x] array; an index off the grid throws.
		/// </summary>
		public MapTerrainDataCell GetCellAt(Point index)
		{
			return this.mapTerrainDataCells[index.Z, index.X];
		}

		public MapTerrainDataCell GetCellAt(int cellX, int cellZ)
		{
			return this.mapTerrainDataCells[cellZ, cellX];
		}

		/// <summary>
		/// Bounds-checked form of GetCellAt(int, int) that returns invalidCell rather than
		/// throwing.
		/// </summary>
		public MapTerrainDataCell SafeGetCellAt(int cellX, int cellZ)
		{
			if (cellX >= 0 && cellX < this.mapTerrainDataCells.GetLength(0) && cellZ >= 0 && cellZ < this.mapTerrainDataCells.GetLength(1))
			{
				return this.mapTerrainDataCells[cellZ, cellX];
			}
			return MapMetaData.invalidCell;
		}

		/// <summary>
		/// Inverse of GetXIndex/GetZIndex, with Y taken from cachedHeight, so buildings show up
		/// only after UpdateCachedValues has run. Out-of-range indices are logged and give
		/// Vector3.zero.
		/// </summary>
		public Vector3 getWorldPos(Point index)
		{
			if (index.X < 0 || index.X >= this.GetXLimit() || index.Z < 0 || index.Z >= this.GetZLimit())
			{
				MapMetaData.logger.LogError("Out of bounds");
				return Vector3.zero;
			}
			return new Vector3(index.X * MapMetaDataExporter.cellSize - 1024, this.mapTerrainDataCells[index.Z, index.X].cachedHeight, index.Z * MapMetaDataExporter.cellSize - 1024);
		}

		/// <summary>
		/// Interpolates height bilinearly over the four grid points around worldPos. It uses
		/// terrainHeight when terrainOnly is set and cachedHeight otherwise.
		/// </summary>
		public float GetLerpedHeightAt(Vector3 worldPos, bool terrainOnly = false)
		{
			Vector3 halfCell = new Vector3(MapMetaDataExporter.cellSize * 0.5f, 0f, MapMetaDataExporter.cellSize * 0.5f);
			// Subtracting half a cell cancels the rounding in GetXIndex/GetZIndex, so the index is
			// the grid point at or below worldPos instead of the nearest one.
			Point index = this.GetIndex(worldPos - halfCell);
			// Clamps the index so that index + 1 is still a valid cell. A position off the map
			// then uses the edge cells, and because Mathf.Lerp clamps t to 0..1 the height stays
			// at the edge value.
			if (index.Z < 0)
			{
				index.Z = 0;
			}
			else if (index.Z >= this.mapTerrainDataCells.GetLength(0) - 1)
			{
				index.Z = this.mapTerrainDataCells.GetLength(0) - 2;
			}
			if (index.X < 0)
			{
				index.X = 0;
			}
			else if (index.X >= this.mapTerrainDataCells.GetLength(1) - 1)
			{
				index.X = this.mapTerrainDataCells.GetLength(1) - 2;
			}
			Vector3 cellWorldPos = this.getWorldPos(index);
			// Fraction of a cell past the base grid point. For example, with a cell size of 4 and
			// the base point at x = 8, worldPos.x 9 gives tX = 0.25.
			float tX = (worldPos.x - cellWorldPos.x) / MapMetaDataExporter.cellSize;
			float tZ = (worldPos.z - cellWorldPos.z) / MapMetaDataExporter.cellSize;
			MapTerrainDataCell baseCell = this.mapTerrainDataCells[index.Z, index.X];
			MapTerrainDataCell nextXCell = this.mapTerrainDataCells[index.Z, index.X + 1];
			MapTerrainDataCell nextZCell = this.mapTerrainDataCells[index.Z + 1, index.X];
			MapTerrainDataCell nextXZCell = this.mapTerrainDataCells[index.Z + 1, index.X + 1];
			float lowerHeight = Mathf.Lerp(terrainOnly ? baseCell.terrainHeight : baseCell.cachedHeight, terrainOnly ? nextXCell.terrainHeight : nextXCell.cachedHeight, tX);
			float upperHeight = Mathf.Lerp(terrainOnly ? nextZCell.terrainHeight : nextZCell.cachedHeight, terrainOnly ? nextXZCell.terrainHeight : nextXZCell.cachedHeight, tX);
			// Interpolates along X on both rows first, then between the two rows along Z.
			return Mathf.Lerp(lowerHeight, upperHeight, tZ);
		}

		/// <summary>
		/// Gives null when the cell has no priority flag or when its flag has no loaded mask; see
		/// GetPriorityDesignMask.
		/// </summary>
		public DesignMaskDef GetPriorityDesignMaskAtPos(Vector3 worldPos)
		{
			return this.GetPriorityDesignMask(this.GetCellAt(worldPos));
		}

		public TerrainMaskFlags GetPriorityTerrainMaskFlags(Vector3 worldPos)
		{
			return MapMetaData.GetPriorityTerrainMaskFlags(this.GetCellAt(worldPos));
		}

		/// <summary>
		/// Picks one flag from a cell by fixed priority. Boundary, impassable, destroyed building,
		/// deep water and water come before any building. A building's BuildingTerrainMask comes
		/// before road, custom, forest and rough, but a building reporting UseTerrain defers to the
		/// terrain flags. The invalidCell sentinel, compared by reference, yields None.
		/// </summary>
		public static TerrainMaskFlags GetPriorityTerrainMaskFlags(MapTerrainDataCell cell)
		{
			if (cell != MapMetaData.invalidCell)
			{
				if (SplatMapInfo.IsMapBoundary(cell.terrainMask))
				{
					return TerrainMaskFlags.MapBoundary;
				}
				if (SplatMapInfo.IsImpassable(cell.terrainMask))
				{
					return TerrainMaskFlags.Impassable;
				}
				if (SplatMapInfo.IsDestroyedBuilding(cell.terrainMask))
				{
					return TerrainMaskFlags.DestroyedBuilding;
				}
				if (SplatMapInfo.IsDeepWater(cell.terrainMask))
				{
					return TerrainMaskFlags.DeepWater;
				}
				if (SplatMapInfo.IsWater(cell.terrainMask))
				{
					return TerrainMaskFlags.Water;
				}
				if (cell.MapEncounterLayerDataCell.HasBuilding)
				{
					BuildingRaycastHit topmostBuilding = cell.MapEncounterLayerDataCell.GetTopmostBuilding();
					TerrainMaskFlags buildingTerrainMask = topmostBuilding.BuildingTerrainMask;
					if (buildingTerrainMask != TerrainMaskFlags.UseTerrain)
					{
						return buildingTerrainMask;
					}
				}
				if (SplatMapInfo.IsRoad(cell.terrainMask))
				{
					return TerrainMaskFlags.Road;
				}
				if (SplatMapInfo.IsCustom(cell.terrainMask))
				{
					return TerrainMaskFlags.Custom;
				}
				if (SplatMapInfo.IsForest(cell.terrainMask))
				{
					return TerrainMaskFlags.Forest;
				}
				if (SplatMapInfo.IsRough(cell.terrainMask))
				{
					return TerrainMaskFlags.Rough;
				}
			}
			return TerrainMaskFlags.None;
		}

		/// <summary>
		/// Same order as the cell overload but without the building step, for callers that have
		/// only raw flags.
		/// </summary>
		public static TerrainMaskFlags GetPriorityTerrainMaskFlags(TerrainMaskFlags terrainMask)
		{
			if (SplatMapInfo.IsMapBoundary(terrainMask))
			{
				return TerrainMaskFlags.MapBoundary;
			}
			if (SplatMapInfo.IsImpassable(terrainMask))
			{
				return TerrainMaskFlags.Impassable;
			}
			if (SplatMapInfo.IsDestroyedBuilding(terrainMask))
			{
				return TerrainMaskFlags.DestroyedBuilding;
			}
			if (SplatMapInfo.IsDeepWater(terrainMask))
			{
				return TerrainMaskFlags.DeepWater;
			}
			if (SplatMapInfo.IsWater(terrainMask))
			{
				return TerrainMaskFlags.Water;
			}
			if (SplatMapInfo.IsRoad(terrainMask))
			{
				return TerrainMaskFlags.Road;
			}
			if (SplatMapInfo.IsCustom(terrainMask))
			{
				return TerrainMaskFlags.Custom;
			}
			if (SplatMapInfo.IsForest(terrainMask))
			{
				return TerrainMaskFlags.Forest;
			}
			if (SplatMapInfo.IsRough(terrainMask))
			{
				return TerrainMaskFlags.Rough;
			}
			return TerrainMaskFlags.None;
		}

		/// <summary>
		/// Sets the cell's mapMetaData back-reference, which GetAudioSurfaceType and
		/// GetVFXNameModifier read, then maps the cell's priority flag to its loaded mask. A None
		/// flag returns null directly. A flag missing from designMaskDefs throws
		/// KeyNotFoundException; that is caught and logged with the flag, and null is returned.
		/// </summary>
		public DesignMaskDef GetPriorityDesignMask(MapTerrainDataCell cell)
		{
			TerrainMaskFlags terrainMaskFlags = TerrainMaskFlags.None;
			try
			{
				cell.mapMetaData = this;
				terrainMaskFlags = MapMetaData.GetPriorityTerrainMaskFlags(cell);
				if (terrainMaskFlags != TerrainMaskFlags.None)
				{
					return this.designMaskDefs[(int)terrainMaskFlags];
				}
			}
			catch (Exception exception)
			{
				MapMetaData.logger.LogError(string.Format("Caught exception while looking for terrainMask[{0}] in the designMaskDefs", terrainMaskFlags));
				MapMetaData.logger.LogException(exception);
			}
			return null;
		}

		/// <summary>
		/// Collects the distinct design masks under the given encounter-layer cells, in first-seen
		/// order, and skips cells whose lookup gives null. An empty input yields an empty list.
		/// </summary>
		public List<DesignMaskDef> GetOccupiedMasks(List<MapEncounterLayerDataCell> occupiedEncounterLayerCells)
		{
			List<DesignMaskDef> list = new List<DesignMaskDef>();
			for (int i = 0; i < occupiedEncounterLayerCells.Count; i++)
			{
				DesignMaskDef priorityDesignMask = this.GetPriorityDesignMask(occupiedEncounterLayerCells[i].relatedTerrainCell);
				if (priorityDesignMask != null && !list.Contains(priorityDesignMask))
				{
					list.Add(priorityDesignMask);
				}
			}
			return list;
		}

		/// <summary>
		/// Counts the bytes Save writes, field by field in the same order, so any change to Save
		/// needs a matching change here. UpdateDesignMaskNames runs first so that the names
		/// measured are the ones that will be written.
		/// </summary>
		public int Size()
		{
			int size = 0;
			size += ZENVORIA.Util.Serialization.StorageSpaceString(this.mapName);
			this.UpdateDesignMaskNames();
			size += ZENVORIA.Util.Serialization.StorageSpaceString(this.biomeDesignMaskName);
			size += ZENVORIA.Util.Serialization.StorageSpaceString(this.waterDesignMaskName);
			size += ZENVORIA.Util.Serialization.StorageSpaceString(this.deepWaterDesignMaskName);
			size += ZENVORIA.Util.Serialization.StorageSpaceString(this.forestDesignMaskName);
			size += ZENVORIA.Util.Serialization.StorageSpaceString(this.roughDesignMaskName);
			size += ZENVORIA.Util.Serialization.StorageSpaceString(this.customDesignMaskName);
			size += ZENVORIA.Util.Serialization.StorageSpaceString(this.roadDesignMaskName);
			// Room for the cell size and the two grid dimensions.
			size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
			size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
			size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
			for (int i = 0; i < this.mapTerrainDataCells.GetLength(1); i++)
			{
				for (int j = 0; j < this.mapTerrainDataCells.GetLength(0); j++)
				{
					size += this.mapTerrainDataCells[i, j].Size();
				}
			}
			// Room for the encounter layer count prefix.
			size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
			for (int k = 0; k < this.encounterLayerIdentifierList.Count; k++)
			{
				size += this.encounterLayerIdentifierList[k].Size();
			}
			size += this.mapTags.Size();
			return size + ZENVORIA.Util.Serialization.StorageSpaceEnum<Biome.BIOMESKIN>(this.biomeSkin);
		}

		public bool ShouldSave()
		{
			return true;
		}

		/// <summary>
		/// Writes the layout that Load(SerializationStream) reads back: map name, seven mask names,
		/// cell size, two dimension counts, the cells, the encounter layers with a count prefix,
		/// the tag set, then biomeSkin last.
		/// </summary>
		public void Save(SerializationStream stream)
		{
			stream.PutString(this.mapName);
			// Refreshes the mask names from the scene's biome so that the saved names follow the
			// current TerrainGenerator.
			this.UpdateDesignMaskNames();
			stream.PutString(this.biomeDesignMaskName);
			stream.PutString(this.waterDesignMaskName);
			stream.PutString(this.deepWaterDesignMaskName);
			stream.PutString(this.forestDesignMaskName);
			stream.PutString(this.roughDesignMaskName);
			stream.PutString(this.customDesignMaskName);
			stream.PutString(this.roadDesignMaskName);
			stream.PutInt(MapMetaDataExporter.cellSize);
			stream.PutInt(this.mapTerrainDataCells.GetLength(0));
			stream.PutInt(this.mapTerrainDataCells.GetLength(1));
			for (int i = 0; i < this.mapTerrainDataCells.GetLength(1); i++)
			{
				for (int j = 0; j < this.mapTerrainDataCells.GetLength(0); j++)
				{
					this.mapTerrainDataCells[i, j].Save(stream);
				}
			}
			stream.PutInt(this.encounterLayerIdentifierList.Count);
			for (int k = 0; k < this.encounterLayerIdentifierList.Count; k++)
			{
				this.encounterLayerIdentifierList[k].Save(stream);
			}
			this.mapTags.Save(stream);
			stream.PutEnum<Biome.BIOMESKIN>(this.biomeSkin);
		}

		/// <summary>
		/// Copies the mask names from the biome of the TerrainGenerator found in the scene, so one
		/// must be present when Size or Save runs.
		/// </summary>
		private void UpdateDesignMaskNames()
		{
			Biome biome = UnityEngine.Object.FindObjectOfType<TerrainGenerator>().biome;
			this.biomeDesignMaskName = biome.biomeDesignMaskName;
			this.waterDesignMaskName = biome.waterDesignMaskName;
			this.deepWaterDesignMaskName = biome.deepWaterDesignMaskName;
			this.forestDesignMaskName = biome.forestDesignMaskName;
			this.roughDesignMaskName = biome.roughDesignMaskName;
			this.customDesignMaskName = biome.customDesignMaskName;
			this.roadDesignMaskName = biome.roadDesignMaskName;
		}

		/// <summary>
		/// Reads the binary data, then starts loading the design masks the map needs. Each
		/// requested name maps to the flag it will be stored under in designMaskDefs. The names are
		/// fixed ones plus six read from the stream, and Dictionary.Add throws if two names
		/// coincide or one is null. The biome mask is requested separately and is not a key, so
		/// TrackLoadedMaskDef's completion check counts only the flag masks.
		/// </summary>
		public void Load(SerializationStream stream, DataManager dataManager)
		{
			this.dataManager = dataManager;
			this.Load(stream);
			this.requestedDesignMasks = new Dictionary<string, TerrainMaskFlags>();
			this.requestedDesignMasks.Add("DesignMaskImpassable", TerrainMaskFlags.Impassable);
			this.requestedDesignMasks.Add("DesignMaskDestroyedBuilding", TerrainMaskFlags.DestroyedBuilding);
			this.requestedDesignMasks.Add(this.waterDesignMaskName, TerrainMaskFlags.Water);
			this.requestedDesignMasks.Add(this.deepWaterDesignMaskName, TerrainMaskFlags.DeepWater);
			this.requestedDesignMasks.Add(this.roughDesignMaskName, TerrainMaskFlags.Rough);
			this.requestedDesignMasks.Add(this.roadDesignMaskName, TerrainMaskFlags.Road);
			this.requestedDesignMasks.Add(this.forestDesignMaskName, TerrainMaskFlags.Forest);
			this.requestedDesignMasks.Add(this.customDesignMaskName, TerrainMaskFlags.Custom);
			this.requestedDesignMasks.Add("DesignMaskMapBoundary", TerrainMaskFlags.MapBoundary);
			this.requestedDesignMasks.Add("DesignMaskDropshipLandingZone", TerrainMaskFlags.DropshipLandingZone);
			this.requestedDesignMasks.Add("DesignMaskDropPodLandingZone", TerrainMaskFlags.DropPodLandingZone);
			this.requestedDesignMasks.Add("DesignMaskDangerousLocation", TerrainMaskFlags.DangerousLocation);
			this.designMaskDefs = new Dictionary<int, DesignMaskDef>();
			LoadRequest loadRequest = dataManager.CreateLoadRequest(null, false);
			foreach (string id in this.requestedDesignMasks.Keys)
			{
				loadRequest.AddLoadRequest<DesignMaskDef>(BattleTechResourceType.DesignMaskDef, id, new Action<string, DesignMaskDef>(this.TrackLoadedMaskDef), false);
			}
			// Without a biome mask name no biome request is made and biomeDesignMask stays null,
			// so TrackLoadedMaskDef's completion condition cannot be met and Loaded cannot become
			// true through these callbacks.
			if (string.IsNullOrEmpty(this.biomeDesignMaskName))
			{
				MapMetaData.logger.LogError(string.Format("NULL or Empty BiomeDesignMaskName from biome {0}. Any active level load will hang indefinitely.", this.biomeSkin.ToString()));
			}
			else
			{
				loadRequest.AddLoadRequest<DesignMaskDef>(BattleTechResourceType.DesignMaskDef, this.biomeDesignMaskName, new Action<string, DesignMaskDef>(this.TrackLoadedMaskDef), false);
			}
			// Set before processing, so Loaded can already report true if the callbacks complete
			// inside ProcessRequests.
			this.loadRequested = true;
			loadRequest.ProcessRequests(10U);
		}

		/// <summary>
		/// Callback for each loaded DesignMaskDef. The biome mask goes to biomeDesignMask, and any
		/// other requested id is stored under the integer value of its flag. A second mask for the
		/// same flag is logged and replaces the first. Once every flag has a mask and the biome
		/// mask is present, the request table is emptied, which is what Loaded checks.
		/// </summary>
		private void TrackLoadedMaskDef(string id, DesignMaskDef maskDef)
		{
			if (id == this.biomeDesignMaskName)
			{
				this.biomeDesignMask = maskDef;
			}
			else if (this.requestedDesignMasks.ContainsKey(id))
			{
				TerrainMaskFlags terrainMaskFlags = this.requestedDesignMasks[id];
				if (this.designMaskDefs.ContainsKey((int)terrainMaskFlags))
				{
					string message = string.Format("ERROR DesignMask already requested for [{0}] Currently contains[{1}] - Replacing it with [{2}]", id, this.designMaskDefs[(int)terrainMaskFlags].Id, maskDef.Id);
					MapMetaData.logger.LogError(message);
				}
				this.designMaskDefs[(int)terrainMaskFlags] = maskDef;
			}
			if (this.designMaskDefs.Count == this.requestedDesignMasks.Count && this.biomeDesignMask != null)
			{
				this.requestedDesignMasks.Clear();
			}
		}

		/// <summary>
		/// Reads the fields in Save's order and rebuilds the grid with fresh cells, each given a
		/// back-reference to this object. biomeSkin is read last inside a try, so data written
		/// without it still loads and falls back to UNDEFINED.
		/// </summary>
		public void Load(SerializationStream stream)
		{
			this.mapName = stream.GetString();
			this.biomeDesignMaskName = stream.GetString();
			this.waterDesignMaskName = stream.GetString();
			this.deepWaterDesignMaskName = stream.GetString();
			this.forestDesignMaskName = stream.GetString();
			this.roughDesignMaskName = stream.GetString();
			this.customDesignMaskName = stream.GetString();
			this.roadDesignMaskName = stream.GetString();
			int cellSize = stream.GetInt();
			int columnCount = stream.GetInt();
			int rowCount = stream.GetInt();
			this.mapTerrainDataCells = new MapTerrainDataCell[rowCount, columnCount];
			for (int i = 0; i < rowCount; i++)
			{
				for (int j = 0; j < columnCount; j++)
				{
					this.mapTerrainDataCells[i, j] = new MapTerrainDataCell();
					this.mapTerrainDataCells[i, j].Load(stream);
					this.mapTerrainDataCells[i, j].mapMetaData = this;
				}
			}
			this.encounterLayerIdentifierList = new List<EncounterLayerIdentifier>();
			int layerCount = stream.GetInt();
			int k = 0;
			while (k < layerCount)
			{
				EncounterLayerIdentifier encounterLayerIdentifier = new EncounterLayerIdentifier();
				encounterLayerIdentifier.Load(stream);
				this.encounterLayerIdentifierList.Add(encounterLayerIdentifier);
				k++;
			}
			this.mapTags = new TagSet();
			this.mapTags.Load(stream);
			try
			{
				this.biomeSkin = stream.GetEnum<Biome.BIOMESKIN>();
				Debug.Log("MapMetaData - successfully loaded biomeskin " + this.biomeSkin.ToString());
			}
			catch
			{
				Debug.LogWarning("PROBLEM - This map needs to be reexported. It doesn't have the enumeration for biomeSkin stored in it's binary data. Loading with a biome that does NOT support Ice...");
				this.biomeSkin = Biome.BIOMESKIN.UNDEFINED;
			}
			// Publishes the skin and the ice setting in static fields, so they reflect the most
			// recently loaded map for every instance.
			MapMetaData.staticBiomeSkin = this.biomeSkin;
			MapMetaData.RefreshIsWaterIce(this.biomeSkin);
		}

		/// <summary>
		/// Asks MetadataDatabase whether water counts as ice for this skin and stores the answer in
		/// the shared isWaterIce.
		/// </summary>
		public static void RefreshIsWaterIce(Biome.BIOMESKIN biomeSkin)
		{
			MapMetaData.isWaterIce = MetadataDatabase.Instance.IsWaterIceForBiomeSkin(biomeSkin);
		}

		public void LoadComplete()
		{
		}

		public string ToJSON()
		{
			return JSONSerializationUtility.ToJSON<MapMetaData>(this);
		}

		public void FromJSON(string json)
		{
			JSONSerializationUtility.FromJSON<MapMetaData>(this, json);
		}

		public string GenerateJSONTemplate()
		{
			return JSONSerializationUtility.ToJSON<MapMetaData>(new MapMetaData());
		}

		/// <summary>
		/// Logs the contract's map, path, encounter and override identifiers. It then reads the
		/// file registered as mapName + "_TerrainData" of type TerrainData and loads it, which
		/// starts the mask requests; Loaded may still be false on return.
		/// </summary>
		public static MapMetaData LoadMapMetaData(Contract contract, DataManager dataManager)
		{
			if (contract != null)
			{
				MapMetaData.logger.Log("loading map name: [" + contract.mapName + "]");
				MapMetaData.logger.Log("loading map path: [" + contract.mapPath + "]");
				MapMetaData.logger.Log("loading encounter layer: [" + contract.encounterObjectGuid + "]");
				if (contract.Override != null)
				{
					MapMetaData.logger.Log("loading contract override: [" + contract.Override.ID + "]");
				}
				else
				{
					MapMetaData.logger.Log("loading contract override: [null]");
				}
			}
			MapMetaData mapMetaData = new MapMetaData();
			byte[] data = File.ReadAllBytes(dataManager.ResourceLocator.EntryByID(contract.mapName + "_TerrainData", BattleTechResourceType.TerrainData, false).FilePath);
			using (SerializationStream serializationStream = new SerializationStream(data))
			{
				mapMetaData.Load(serializationStream, dataManager);
			}
			return mapMetaData;
		}

		/// <summary>
		/// Returns the loaded mask for water, deep water, forest, rough, custom and road, and
		/// biomeDesignMask for every other flag, including None and Impassable. If one of those six
		/// flags has no entry in designMaskDefs, a KeyNotFoundException is thrown.
		/// </summary>
		internal DesignMaskDef GetDesignMask(TerrainMaskFlags priorityTerrainMask)
		{
			DesignMaskDef result;
			switch (priorityTerrainMask)
			{
			case TerrainMaskFlags.Water:
			case TerrainMaskFlags.Forest:
			case TerrainMaskFlags.Rough:
			case TerrainMaskFlags.Custom:
			case TerrainMaskFlags.Road:
			case TerrainMaskFlags.DeepWater:
				result = this.designMaskDefs[(int)priorityTerrainMask];
				break;
			default:
				result = this.biomeDesignMask;
				break;
			}
			return result;
		}

		/// <summary>
		/// Encounter layers stored with the map, saved with a count prefix.
		/// </summary>
		public List<EncounterLayerIdentifier> encounterLayerIdentifierList = new List<EncounterLayerIdentifier>();

		/// <summary>
		/// Pending mask requests, mapping name to flag; filled by Load(stream, dataManager) and
		/// emptied once every mask has arrived.
		/// </summary>
		public Dictionary<string, TerrainMaskFlags> requestedDesignMasks = new Dictionary<string, TerrainMaskFlags>();

		/// <summary>
		/// Loaded masks, keyed by the integer value of their TerrainMaskFlags.
		/// </summary>
		public Dictionary<int, DesignMaskDef> designMaskDefs = new Dictionary<int, DesignMaskDef>();

		public TagSet mapTags = new TagSet();

		/// <summary>
		/// Half the map width in world units, the same value as the 1024 literals used by the index
		/// conversions.
		/// </summary>
		public const float HALF_WIDTH = 1024f;

		[NonSerialized]
		[JsonIgnore]
		private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("MapExport");

		private DataManager dataManager;

		public string mapName;

		public Biome.BIOMESKIN biomeSkin;

		private string biomeDesignMaskName;

		private string waterDesignMaskName;

		private string deepWaterDesignMaskName;

		private string forestDesignMaskName;

		private string roughDesignMaskName;

		private string customDesignMaskName;

		private string roadDesignMaskName;

		/// <summary>
		/// Terrain grid indexed [z, x].
		/// </summary>
		public MapTerrainDataCell[,] mapTerrainDataCells;

		/// <summary>
		/// Set by Load(stream, dataManager). Loaded needs it so that an object that was never
		/// loaded does not look loaded through its empty request table.
		/// </summary>
		private bool loadRequested;

		/// <summary>
		/// Fallback mask that GetDesignMask returns for flags without their own entry.
		/// </summary>
		public DesignMaskDef biomeDesignMask;

		/// <summary>
		/// Shared sentinel returned for positions off the grid and compared by reference in
		/// GetPriorityTerrainMaskFlags. Its large steepness and height values and its null building
		/// lists set it apart from real cells.
		/// </summary>
		private static MapTerrainDataCell invalidCell = new MapTerrainDataCell
		{
			terrainSteepness = 1000f,
			terrainHeight = 2000f,
			MapEncounterLayerDataCell = new MapEncounterLayerDataCell
			{
				buildingList = null,
				regionGuidList = null
			}
		};

		/// <summary>
		/// Skin of the most recently loaded map, shared across instances.
		/// </summary>
		public static Biome.BIOMESKIN staticBiomeSkin;

		/// <summary>
		/// Result of the last RefreshIsWaterIce call.
		/// </summary>
		public static bool isWaterIce;
	}
}
