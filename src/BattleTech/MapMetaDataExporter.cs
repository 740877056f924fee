/*
 * Builds, saves and reloads the exported data for the map in the active Unity scene. That data is
 * a grid of terrain cells holding height, steepness and terrain mask flags, plus, per encounter
 * layer, a grid of cells holding the region and building hits found by downward raycasts.
 * GenerateAndSaveDataV2 runs the full export: it sets the scene flags, makes roads obstructions,
 * fills the terrain grid, fills each layer grid from that terrain grid, and then writes the files
 * next to the scene. Loading reads the terrain file first and then the layer files, and links each
 * terrain cell to its layer cell. Every path comes from the active scene's path and name, so the
 * scene being exported must be the active one.
 */
using BattleTech.Data;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BattleTech
{
	/// <summary>
	/// ExecuteInEditMode lets Start, and so SetSceneFlags, run while the scene is open in the
	/// editor, not only in play mode.
	/// </summary>
	[ExecuteInEditMode]
	public class MapMetaDataExporter : MonoBehaviour
	{
		[NonSerialized]
		[fastJSON.JsonIgnore]
		private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("MapExport");

		public static readonly float deepWaterDepth = 9f;

		/// <summary>
		/// Width in world units of one square grid cell. It sets the grid size (terrain size
		/// divided by this), the sample count per cell and the number of rays cast per cell.
		/// </summary>
		public static readonly int cellSize = 4;

		public static readonly float boxCastOffset = 1000f;

		/// <summary>
		/// Half of cellSize on each axis, so a box of these half extents covers exactly one 4 by 4
		/// by 4 cell.
		/// </summary>
		public static readonly Vector3 boxCastHalfExtents = new Vector3(cellSize / 2f, cellSize / 2f, cellSize / 2f);

		public static readonly Vector3 boxCastDirection = Vector3.down;

		public const string LoadSceneMultiplayer = "LoadSceneMultiplayer";

		public const string LoadScenePlayAsPlayer2 = "LoadScenePlayAsPlayer2";

		public static readonly string LoadSceneForTesting = "LoadSceneForTesting";

		public static readonly string LoadSceneForTestingComplete = "LoadSceneForTestingComplete";

		public static readonly string LoadSceneName = "LoadSceneName";

		public static readonly string LoadScenePath = "LoadScenePath";

		public static readonly string LoadSceneLayerGuid = "LoadSceneLayerGuid";

		public static readonly string LoadSceneContractOverride = "LoadSceneContractOverride";

		public static readonly string LoadSceneContractType = "LoadScneContractType";

		/// <summary>
		/// Folder under the Unity data path where SaveMapMetaDataV2 looks for a PNG named after the
		/// scene, to copy beside the exported files.
		/// </summary>
		public static string MAP_ICON_PATH
		{
			get
			{
				return Path.Combine(Application.dataPath, "Level Design/Map Icons/");
			}
		}

		/// <summary>
		/// While true, GenerateTerrainData only rebuilds the layer identifier list and keeps the
		/// existing terrain cells. SaveMapMetaDataV2 resets it to false.
		/// </summary>
		private static bool forceSaveMapMetaData = false;

		public string mapName;

		[HideInInspector]
		public IncludeInBuild includeInBuild = IncludeInBuild.Exclude;

		[HideInInspector]
		public int releasedVersion;

		[HideInInspector]
		public string ownedByContentPack = null;

		public int weight = 1;

		/// <summary>
		/// Name of the encounter layer that GenerateEncounterLayerDataList is raycasting at the
		/// moment. It is static, so it is shared across instances.
		/// </summary>
		[NonSerialized]
		[HideInInspector]
		public static string processingEncounterLayerName = string.Empty;

		public MapMetaData mapMetaData;

		public string contractTemplatePath = null;

		public bool generateInclineMap = false;

		public InclineMeshData inclineMeshData = null;

		[NonSerialized]
		public bool loadSceneMultiplayer;

		[NonSerialized]
		public bool loadScenePlayAsPlayer2;

		[NonSerialized]
		public Dictionary<int, List<UnitSpawnPointGameLogic>> teamSpawnPointDictionary;

		/// <summary>
		/// A single static tracker is shared by every call of CalculateAverageTerrainValues. Each
		/// call clears it first, so cells must be computed one after another, not in parallel.
		/// </summary>
		private static MapMetaDataExporter.CellDesignMaskTracker cellDesignMaskTracker = new MapMetaDataExporter.CellDesignMaskTracker();

		[NonSerialized]
		[HideInInspector]
		public static bool isSpecialScene = false;

		public static bool isTestEncountersScene = false;

		/// <summary>
		/// When empty, every encounter layer is generated and saved; otherwise only the layer whose
		/// guid equals this value is.
		/// </summary>
		private string playTestGuid = string.Empty;

		public ZENVORIA.Collections.TagSet mapTags;

		public static bool SuspendAssetProcessorForPlayTest
		{
			get;
			set;
		}

		public static bool ReoppeningSceneFromPlayTest
		{
			get;
			set;
		}

		/// <summary>
		/// Counts, over the samples of one cell, how many samples carry each terrain mask flag, and
		/// tracks whether any sample lay on the map boundary.
		/// </summary>
		private class CellDesignMaskTracker
		{
			/// <summary>
			/// With cellSize 4 a cell has 5 x 5 = 25 samples, so a flag must be present in at least
			/// 10 of the 25 for the cell to get it.
			/// </summary>
			private const int minCells = 10;

			public Dictionary<TerrainMaskFlags, int> terrainMaskFlagDictionary = new Dictionary<TerrainMaskFlags, int>();

			private bool mapBoundary;

			/// <summary>
			/// Resets the boundary mark and sets all seven counted flags to zero. That also creates
			/// the keys on first use, which AddDesignMaskFlag relies on when it increments them.
			/// </summary>
			public void Clear()
			{
				this.mapBoundary = false;
				this.terrainMaskFlagDictionary[TerrainMaskFlags.Water] = 0;
				this.terrainMaskFlagDictionary[TerrainMaskFlags.Forest] = 0;
				this.terrainMaskFlagDictionary[TerrainMaskFlags.Rough] = 0;
				this.terrainMaskFlagDictionary[TerrainMaskFlags.Custom] = 0;
				this.terrainMaskFlagDictionary[TerrainMaskFlags.Road] = 0;
				this.terrainMaskFlagDictionary[TerrainMaskFlags.DeepWater] = 0;
				this.terrainMaskFlagDictionary[TerrainMaskFlags.Impassable] = 0;
			}

			/// <summary>
			/// The boundary flag is kept if even one sample had it, while the other flags need
			/// minCells samples. The combined set is then reduced by
			/// MapMetaData.GetPriorityTerrainMaskFlags.
			/// </summary>
			public TerrainMaskFlags GetTerrainMaskFlags()
			{
				TerrainMaskFlags terrainMaskFlags = this.mapBoundary ? TerrainMaskFlags.MapBoundary : TerrainMaskFlags.None;
				foreach (TerrainMaskFlags flag in this.terrainMaskFlagDictionary.Keys)
				{
					if (this.terrainMaskFlagDictionary[flag] >= minCells)
					{
						terrainMaskFlags |= flag;
					}
				}
				return MapMetaData.GetPriorityTerrainMaskFlags(terrainMaskFlags);
			}

			/// <summary>
			/// One sample can raise several counters at once; a sample with Water and Forest set
			/// adds one to both.
			/// </summary>
			public void AddDesignMask(TerrainMaskFlags terrainMaskFlags)
			{
				if (terrainMaskFlags == TerrainMaskFlags.None)
				{
					return;
				}
				if ((terrainMaskFlags & TerrainMaskFlags.MapBoundary) == TerrainMaskFlags.MapBoundary)
				{
					this.mapBoundary = true;
				}
				this.AddDesignMaskFlag(terrainMaskFlags, TerrainMaskFlags.Water);
				this.AddDesignMaskFlag(terrainMaskFlags, TerrainMaskFlags.Forest);
				this.AddDesignMaskFlag(terrainMaskFlags, TerrainMaskFlags.Rough);
				this.AddDesignMaskFlag(terrainMaskFlags, TerrainMaskFlags.Custom);
				this.AddDesignMaskFlag(terrainMaskFlags, TerrainMaskFlags.Road);
				this.AddDesignMaskFlag(terrainMaskFlags, TerrainMaskFlags.DeepWater);
				this.AddDesignMaskFlag(terrainMaskFlags, TerrainMaskFlags.Impassable);
			}

			/// <summary>
			/// Counts only when every bit of designMask is present in the sample's flags.
			/// </summary>
			private void AddDesignMaskFlag(TerrainMaskFlags terrainMaskFlags, TerrainMaskFlags designMask)
			{
				if ((terrainMaskFlags & designMask) == designMask)
				{
					this.terrainMaskFlagDictionary[designMask]++;
				}
			}
		}

		/// <summary>
		/// Writes releasedVersion into the metadata database entry for the active scene's path.
		/// </summary>
		public void UpdateMapVersionMetaData()
		{
			string mapPath = MapMetaDataExporter.GetMapPath();
			MapsAndEncounters_MDDExtensions.UpdateMapVersion(MetadataDatabase.Instance, mapPath, releasedVersion);
			this.LogMessage(string.Format("Updating version for Map [{0}] to version [{1}]", mapPath, this.releasedVersion));
		}

		public static string GetMapPath()
		{
			return SceneManager.GetActiveScene().path;
		}

		/// <summary>
		/// Strips ".unity" from the scene path, for example "Maps/mapA.unity" becomes "Maps/mapA".
		/// Output file names are built on this.
		/// </summary>
		public static string GetMapBasePath()
		{
			return MapMetaDataExporter.GetMapPath().Replace(".unity", "");
		}

		public static string GetMapDirectory()
		{
			return Path.GetDirectoryName(MapMetaDataExporter.GetMapPath());
		}

		public static string GetMapName()
		{
			return SceneManager.GetActiveScene().name;
		}

		/// <summary>
		/// Looks up the scene's "&lt;name&gt;_TerrainData" entry in the resource locator. Both
		/// saving and loading read and write the terrain file at the path this returns.
		/// </summary>
		public static string GetTerrainDataPath(DataManager dataManager)
		{
			return dataManager.ResourceLocator.EntryByID(MapMetaDataExporter.GetMapName() + "_TerrainData", BattleTechResourceType.TerrainData, false).FilePath;
		}

		/// <summary>
		/// Only the suffix has spaces replaced. For scene "Maps/mapA.unity" and layer "Base Attack"
		/// the result is "Maps/mapA_Base_Attack_LayerData.bin".
		/// </summary>
		public static string GetEncounterLayerDataPath(string encounterLayerName)
		{
			return MapMetaDataExporter.GetMapBasePath() + string.Format("_{0}_LayerData.bin", encounterLayerName).Replace(' ', '_');
		}

		/// <summary>
		/// The whole string has spaces replaced, scene name included, for example
		/// "mapA_Base_Attack_LayerData". LoadEncounterLayerDataV2 uses it as the resource id.
		/// </summary>
		public static string GetEncounterLayerDataName(string encounterLayerName)
		{
			return string.Format("{0}_{1}_LayerData", MapMetaDataExporter.GetMapName(), encounterLayerName).Replace(' ', '_');
		}

		/// <summary>
		/// Prefixes each log line with the scene's base path, so log lines from several maps can be
		/// told apart.
		/// </summary>
		private string BuildLogMessage(string message)
		{
			return string.Format("Map[{0}] - {1}", MapMetaDataExporter.GetMapBasePath(), message);
		}

		private void LogMessage(string message)
		{
			MapMetaDataExporter.logger.Log(this.BuildLogMessage(message));
		}

		private void LogWarning(string message)
		{
			MapMetaDataExporter.logger.LogWarning(this.BuildLogMessage(message));
		}

		private void LogError(string message)
		{
			MapMetaDataExporter.logger.LogError(this.BuildLogMessage(message));
		}

		/// <summary>
		/// The order matters: roads must be obstructions before raycasting so they count as
		/// building hits, and the terrain grid must exist before the layer pass, which reads its
		/// doRayCast, heights and cells. Returns the file names written by SaveMapMetaDataV2.
		/// </summary>
		public string[] GenerateAndSaveDataV2(bool validate, bool force = false)
		{
			this.LogMessage("--------------------- Map Export Begin ---------------------");
			MapMetaDataExporter.SetSceneFlags();
			MapMetaDataExporter.EnsureRoadsAreObstructions();
			this.GenerateMapMetaData(Terrain.activeTerrain, force);
			string[] result = this.SaveMapMetaDataV2(validate, force);
			this.LogMessage("--------------------- Map Export Complete ---------------------");
			return result;
		}

		/// <summary>
		/// Does nothing when the scene has no RoadManager.
		/// </summary>
		public static void EnsureRoadsAreObstructions()
		{
			RoadManager roadManager = UnityEngine.Object.FindObjectOfType<RoadManager>();
			if (roadManager != null)
			{
				roadManager.EnsureRoadObstruction();
			}
		}

		/// <summary>
		/// Terrain data must come first, because GenerateEncounterLayerDataList indexes into
		/// mapMetaData.mapTerrainDataCells and sets doRayCast on those cells.
		/// </summary>
		public void GenerateMapMetaData(Terrain terrain, bool force = false)
		{
			MapMetaDataExporter.SetSceneFlags();
			this.GenerateTerrainData(terrain, force);
			this.GenerateEncounterLayerDataList(terrain, force);
		}

		/// <summary>
		/// Needs an EncounterLayerParent on the same GameObject. The identifier list is replaced
		/// rather than appended to, so repeated exports do not pile up duplicates.
		/// </summary>
		private void RebuildEncounterLayerList()
		{
			EncounterLayerParent component = base.GetComponent<EncounterLayerParent>();
			component.UpdateEncounterLayerList();
			this.mapMetaData.encounterLayerIdentifierList = new List<EncounterLayerIdentifier>();
			for (int i = 0; i < component.EncounterLayerList.Length; i++)
			{
				this.AddEncounterLayerIdentifier(this.mapMetaData, component.EncounterLayerList[i]);
			}
		}

		/// <summary>
		/// When forceSaveMapMetaData is set, it returns after the identifier list is rebuilt and
		/// keeps the existing cells and biome skin.
		/// </summary>
		private void GenerateTerrainData(Terrain terrain, bool force = false)
		{
			if (this.mapMetaData == null)
			{
				this.mapMetaData = new MapMetaData();
			}
			this.RebuildEncounterLayerList();
			if (MapMetaDataExporter.forceSaveMapMetaData)
			{
				return;
			}
			TerrainGenerator terrainGenerator = terrain.GetComponent<TerrainGenerator>();
			this.mapMetaData.biomeSkin = terrainGenerator.biome.biomeSkin;
			SplatMapInfo splatMapInfo = terrain.GetComponent<SplatMapInfo>();
			// With no SplatMapInfo, null is passed on to the averaging, so cells get height and
			// steepness and only the boundary mask flag.
			if (splatMapInfo == null)
			{
				MapMetaDataExporter.logger.LogError("Without the SplatMapInfo component on the terrain, we can't have any terrain data from design.", terrain);
			}
			else
			{
				splatMapInfo.LoadSplatData();
			}
			// Rows follow z and columns follow x. A 2048 by 2048 terrain gives a 512 by 512 grid.
			this.mapMetaData.mapTerrainDataCells = new MapTerrainDataCell[(int)terrain.terrainData.size.z / MapMetaDataExporter.cellSize, (int)terrain.terrainData.size.x / MapMetaDataExporter.cellSize];
			float terrainSizeZ = terrain.terrainData.size.z;
			float terrainSizeX = terrain.terrainData.size.x;
			float halfCell = MapMetaDataExporter.cellSize / 2f;
			float centerZ = halfCell;
			while (centerZ < terrainSizeZ)
			{
				float centerX = halfCell;
				while (centerX < terrainSizeX)
				{
					MapTerrainDataCell mapTerrainDataCell = new MapTerrainDataCell();
					mapTerrainDataCell.mapMetaData = this.mapMetaData;
					// The cell's lower corner in terrain-local units. centerX 6 with halfCell 2
					// gives x 4, stored at column 4 / 4 = 1.
					int x = (int)(centerX - halfCell);
					int z = (int)(centerZ - halfCell);
					TerrainValues terrainValues = MapMetaDataExporter.CalculateAverageTerrainValues(terrain, x - halfCell, z - halfCell, MapMetaDataExporter.cellSize, splatMapInfo);
					mapTerrainDataCell.terrainHeight = terrainValues.averageHeight;
					mapTerrainDataCell.terrainSteepness = terrainValues.averageSteepness;
					mapTerrainDataCell.terrainMask = terrainValues.terrainMaskFlags;
					this.mapMetaData.mapTerrainDataCells[z / MapMetaDataExporter.cellSize, x / MapMetaDataExporter.cellSize] = mapTerrainDataCell;
					centerX += MapMetaDataExporter.cellSize;
				}
				centerZ += MapMetaDataExporter.cellSize;
			}
		}

		public void Start()
		{
			MapMetaDataExporter.SetSceneFlags();
		}

		/// <summary>
		/// For each encounter layer, casts 16 downward rays in every cell marked doRayCast and
		/// records the regions and buildings they hit. It then links each layer cell with its
		/// terrain cell. The layer selected beforehand is restored at the end.
		/// </summary>
		private void GenerateEncounterLayerDataList(Terrain terrain, bool force = false)
		{
			EncounterLayerParent component = base.GetComponent<EncounterLayerParent>();
			int selectedEncounterLayerIndex = component.SelectedEncounterLayerIndex;
			float terrainSizeZ = terrain.terrainData.size.z;
			float terrainSizeX = terrain.terrainData.size.x;
			float halfCell = MapMetaDataExporter.cellSize / 2f;
			Vector3 position = terrain.transform.position;
			// The identifier list is rebuilt here as well, so it matches the layers actually
			// processed.
			component.UpdateEncounterLayerList();
			this.mapMetaData.encounterLayerIdentifierList = new List<EncounterLayerIdentifier>();
			for (int i = 0; i < component.EncounterLayerList.Length; i++)
			{
				EncounterLayerData encounterLayerData = component.SelectEncounterLayerByIndex(i);
				this.AddEncounterLayerIdentifier(this.mapMetaData, component.EncounterLayerList[i]);
				encounterLayerData.path = MapMetaDataExporter.GetEncounterLayerDataPath(encounterLayerData.name);
				// Every layer gets a fresh grid the size of the terrain grid. Layers skipped by
				// the play-test filter keep this grid with its cells left unset.
				encounterLayerData.mapEncounterLayerDataCells = new MapEncounterLayerDataCell[(int)terrain.terrainData.size.z / MapMetaDataExporter.cellSize, (int)terrain.terrainData.size.x / MapMetaDataExporter.cellSize];
				// Equivalent to "no play-test guid, or this layer's guid equals it".
				if (string.IsNullOrEmpty(this.playTestGuid) || !(encounterLayerData.encounterObjectGuid != this.playTestGuid))
				{
					component.SelectEncounterLayerByIndex(i);
					MapMetaDataExporter.processingEncounterLayerName = encounterLayerData.name;
					// Marking is done again for every processed layer. Flags set by an earlier
					// layer are not cleared, so they carry over.
					this.MarkCellsForRaycasting(this.mapMetaData.mapTerrainDataCells, (int)terrain.transform.position.x, (int)terrain.transform.position.z);
					RegionGameLogic[] componentsInChildren = encounterLayerData.GetComponentsInChildren<RegionGameLogic>();
					for (int j = 0; j < componentsInChildren.Length; j++)
					{
						RegionGameLogic regionGameLogic = componentsInChildren[j];
						regionGameLogic.InitRegionForRayCasting();
					}
					// Used as the ray origin: y stays at 1000 above the terrain, and x and z are
					// reset for each ray.
					Vector3 direction = new Vector3(0f, 1000f, 0f);
					ZENVORIAWaterPlane zenvoRiaWaterPlane = UnityEngine.Object.FindObjectOfType<ZENVORIAWaterPlane>();
					ZENVORIAIcePlane icePlane = UnityEngine.Object.FindObjectOfType<ZENVORIAIcePlane>();
					if (zenvoRiaWaterPlane != null || icePlane != null)
					{
						Terrain.activeTerrain.GetComponent<SplatMapInfo>().LoadDesignMasksForWaterPainting();
					}
					Dictionary<string, int> regionHitCounts = new Dictionary<string, int>();
					List<RegionGameLogic> cellRegions = new List<RegionGameLogic>();
					List<ObstructionGameLogic> cellBuildings = new List<ObstructionGameLogic>();
					for (float centerZ = halfCell; centerZ < terrainSizeZ; centerZ += MapMetaDataExporter.cellSize)
					{
						int zIndex = (int)centerZ / MapMetaDataExporter.cellSize;
						for (float centerX = halfCell; centerX < terrainSizeX; centerX += MapMetaDataExporter.cellSize)
						{
							int xIndex = (int)centerX / MapMetaDataExporter.cellSize;
							MapEncounterLayerDataCell mapEncounterLayerDataCell = new MapEncounterLayerDataCell();
							// Cells that are not marked still get an empty layer cell, so every
							// grid slot is filled and linked.
							if (this.mapMetaData.mapTerrainDataCells[zIndex, xIndex].doRayCast)
							{
								int rayIndex = 0;
								regionHitCounts.Clear();
								cellRegions.Clear();
								cellBuildings.Clear();
								// k and l run from -2 to 1, so a cell centred at 2 casts rays at
								// offsets 0, 1, 2 and 3 on each axis, which is 16 rays. rayIndex
								// numbers them 0 to 15 as the hitIndex.
								for (int k = -MapMetaDataExporter.cellSize / 2; k < MapMetaDataExporter.cellSize / 2; k++)
								{
									direction.z = centerZ + k + position.z;
									for (int l = -MapMetaDataExporter.cellSize / 2; l < MapMetaDataExporter.cellSize / 2; l++)
									{
										direction.x = centerX + l + position.x;
										RaycastHit[] array = Physics.RaycastAll(direction, Vector3.down);
										List<ObstructionGameLogic> rayBuildings = new List<ObstructionGameLogic>();
										for (int m = 0; m < array.Length; m++)
										{
											// regionHitCounts counts hits per region guid over all
											// 16 rays of the cell, and cellRegions keeps each
											// region only once.
											RegionGameLogic hitRegion = array[m].transform.GetComponent<RegionGameLogic>();
											if (hitRegion != null)
											{
												if (!regionHitCounts.ContainsKey(hitRegion.encounterObjectGuid))
												{
													regionHitCounts[hitRegion.encounterObjectGuid] = 1;
												}
												else
												{
													regionHitCounts[hitRegion.encounterObjectGuid]++;
												}
												if (!cellRegions.Contains(hitRegion))
												{
													cellRegions.Add(hitRegion);
												}
											}
											ObstructionGameLogic obstruction = array[m].transform.GetComponentInParent<ObstructionGameLogic>();
											// Only hits above the cell's average terrain height
											// count as building hits, which drops hits level with
											// or under the ground.
											if (obstruction != null && array[m].point.y > this.mapMetaData.mapTerrainDataCells[zIndex, xIndex].terrainHeight)
											{
												// Every qualifying hit adds a BuildingRaycastHit,
												// but only add-worthy obstructions are listed as
												// cell buildings and later attached to regions.
												if (obstruction.IsBuildingHitAddWorthy)
												{
													rayBuildings.Add(obstruction);
													if (!cellBuildings.Contains(obstruction))
													{
														cellBuildings.Add(obstruction);
													}
												}
												Vector3 normal = array[m].normal;
												BuildingRaycastHit hit = new BuildingRaycastHit
												{
													buildingSteepness = 90f - 57.29578f * Mathf.Atan2(normal.y, Mathf.Sqrt(normal.x * normal.x + normal.z * normal.z)),
													buildingHeight = array[m].point.y,
													buildingGuid = obstruction.encounterObjectGuid,
													hitIndex = rayIndex
												};
												mapEncounterLayerDataCell.AddBuildingHit(hit);
											}
										}
										rayIndex++;
									}
								}
								// A region is added only if it was hit by at least 10 of the 16
								// rays. Each such region also takes the guid of every add-worthy
								// building found anywhere in the cell.
								foreach (RegionGameLogic region in cellRegions)
								{
									if (regionHitCounts[region.encounterObjectGuid] >= 10)
									{
										mapEncounterLayerDataCell.AddRegion(region);
										foreach (ObstructionGameLogic building in cellBuildings)
										{
											region.AddBuildingGuidToRegion(building.encounterObjectGuid);
										}
									}
								}
								// Averaging happens before sorting, so the sort works on the
								// averaged building entries.
								mapEncounterLayerDataCell.AverageTheBuildingHits();
								mapEncounterLayerDataCell.SortBuildingListByHeight();
							}
							encounterLayerData.mapEncounterLayerDataCells[zIndex, xIndex] = mapEncounterLayerDataCell;
							encounterLayerData.mapEncounterLayerDataCells[zIndex, xIndex].relatedTerrainCell = this.mapMetaData.mapTerrainDataCells[zIndex, xIndex];
							this.mapMetaData.mapTerrainDataCells[zIndex, xIndex].MapEncounterLayerDataCell = mapEncounterLayerDataCell;
						}
					}
					// The incline mesh is rebuilt from the whole terrain grid once per processed
					// layer, and the last build is kept in inclineMeshData.
					if (this.generateInclineMap || force)
					{
						InclineMeshBuilder inclineMeshBuilder = this.GetInclineMeshBuilder();
						if (inclineMeshBuilder == null)
						{
							MapMetaDataExporter.logger.LogError("MapMetaDataExporter.GenerateEncounterLayerDataList() - InclineMeshBuilder was null", this);
						}
						else
						{
							this.inclineMeshData = inclineMeshBuilder.BuildMeshData(this.mapMetaData);
						}
					}
				}
			}
			component.SelectEncounterLayerByIndex(selectedEncounterLayerIndex);
		}

		/// <summary>
		/// Sets doRayCast on every cell touched by the combined renderer bounds of each obstruction
		/// or by the box around each region's points. The offsets turn world coordinates into
		/// terrain-local ones.
		/// </summary>
		private void MarkCellsForRaycasting(MapTerrainDataCell[,] mapTerrainDataCells, int terrainXOffset, int terrainZOffset)
		{
			ObstructionGameLogic[] array = UnityEngine.Object.FindObjectsOfType<ObstructionGameLogic>();
			for (int i = 0; i < array.Length; i++)
			{
				ObstructionGameLogic obstructionGameLogic = array[i];
				Renderer[] componentsInChildren = obstructionGameLogic.GetComponentsInChildren<Renderer>();
				if (componentsInChildren.Length == 0)
				{
					// Obstructions with no renderer have no bounds and mark nothing. Only those
					// without a RoadManager are reported.
					if (obstructionGameLogic.GetComponent<RoadManager>() == null)
					{
						string message = string.Format("ELLAVIO DIDN'T THINK THIS COULD HAPPEN - An obstruction without a renderer was found. Obstruction: [{0}] Guid: [{1}]", obstructionGameLogic.name, obstructionGameLogic.encounterObjectGuid);
						MapMetaDataExporter.logger.LogError(message, array[i]);
					}
				}
				else
				{
					Bounds obstructionBounds = componentsInChildren[0].bounds;
					for (int j = 1; j < componentsInChildren.Length; j++)
					{
						Renderer renderer = componentsInChildren[j];
						obstructionBounds.Encapsulate(renderer.bounds);
					}
					MapMetaDataExporter.MarkCellsInBoundsForRaycasting(mapTerrainDataCells, terrainXOffset, terrainZOffset, obstructionBounds);
				}
			}
			RegionGameLogic[] regions = UnityEngine.Object.FindObjectsOfType<RegionGameLogic>();
			for (int k = 0; k < regions.Length; k++)
			{
				bool hasRegionPoints = false;
				// A default Bounds starts at the origin with zero size, so encapsulating the
				// points also stretches the box to include the world origin.
				Bounds bounds = default(Bounds);
				RegionPointGameLogic[] regionPointList = regions[k].regionPointList;
				for (int l = 0; l < regionPointList.Length; l++)
				{
					RegionPointGameLogic regionPointGameLogic = regionPointList[l];
					bounds.Encapsulate(regionPointGameLogic.transform.position);
					hasRegionPoints = true;
				}
				if (hasRegionPoints)
				{
					MapMetaDataExporter.MarkCellsInBoundsForRaycasting(mapTerrainDataCells, terrainXOffset, terrainZOffset, bounds);
				}
			}
		}

		/// <summary>
		/// Turns a world box into an inclusive range of cells. With offset -1024 and min.x -1000,
		/// startX is 24 / 4 = 6; with max.x -990, endX is 34 / 4 + 1 = 9, so columns 6 to 8 are
		/// marked.
		/// </summary>
		private static void MarkCellsInBoundsForRaycasting(MapTerrainDataCell[,] mapTerrainDataCells, int terrainXOffset, int terrainZOffset, Bounds combinedBounds)
		{
			int startX = ((int)combinedBounds.min.x - terrainXOffset) / MapMetaDataExporter.cellSize;
			int endX = ((int)combinedBounds.max.x - terrainXOffset) / MapMetaDataExporter.cellSize + 1;
			int startZ = ((int)combinedBounds.min.z - terrainZOffset) / MapMetaDataExporter.cellSize;
			int endZ = ((int)combinedBounds.max.z - terrainZOffset) / MapMetaDataExporter.cellSize + 1;
			for (int i = startX; i < endX; i++)
			{
				for (int j = startZ; j < endZ; j++)
				{
					// Only cells whose indices both lie from 1 to 511 are marked. Other cells in
					// the box are left as they were.
					if (i > 0 && j > 0 && i < 512 && j < 512)
					{
						mapTerrainDataCells[j, i].doRayCast = true;
					}
				}
			}
		}

		/// <summary>
		/// Spaces in the layer name are replaced before the path is built. The path has the same
		/// form as GetEncounterLayerDataPath would give for the raw name.
		/// </summary>
		public void AddEncounterLayerIdentifier(MapMetaData mapMetaData, EncounterLayerData encounterLayerData)
		{
			EncounterLayerIdentifier encounterLayerIdentifier = new EncounterLayerIdentifier();
			encounterLayerIdentifier.encounterLayerGuid = encounterLayerData.encounterObjectGuid;
			encounterLayerIdentifier.name = encounterLayerData.name;
			encounterLayerIdentifier.SetLayerType(encounterLayerData.GetType());
			encounterLayerIdentifier.path = MapMetaDataExporter.GetEncounterLayerDataPath(encounterLayerData.name.Replace(" ", "_"));
			mapMetaData.encounterLayerIdentifierList.Add(encounterLayerIdentifier);
		}

		/// <summary>
		/// Samples the terrain on a (cellSize + 1) by (cellSize + 1) lattice of integer offsets
		/// from (x, z), so 25 points when cellSize is 4, and averages their height and steepness.
		/// Each sample's design mask goes into the shared tracker, which then decides the cell's
		/// mask flags.
		/// </summary>
		public static TerrainValues CalculateAverageTerrainValues(Terrain terrain, float x, float z, int cellSize, SplatMapInfo splatMapInfo)
		{
			Vector3 position = terrain.transform.position;
			float worldX = x + position.x;
			float worldZ = z + position.z;
			float sampleCount = 0f;
			TerrainValues result = default(TerrainValues);
			MapMetaDataExporter.cellDesignMaskTracker.Clear();
			Vector3 samplePosition = default(Vector3);
			for (int i = 0; i <= cellSize; i++)
			{
				for (int j = 0; j <= cellSize; j++)
				{
					sampleCount += 1f;
					samplePosition.x = j + worldX;
					samplePosition.z = i + worldZ;
					float sampleHeight = terrain.SampleHeight(samplePosition);
					result.averageHeight += sampleHeight;
					// GetSteepness takes coordinates from 0 to 1 across the terrain, so the local
					// offsets are divided by the terrain size.
					result.averageSteepness += terrain.terrainData.GetSteepness((x + j) / terrain.terrainData.size.x, (z + i) / terrain.terrainData.size.z);
					if (splatMapInfo != null)
					{
						TerrainMaskFlags terrainDataAtCoords = splatMapInfo.GetTerrainDataAtCoords(samplePosition);
						MapMetaDataExporter.cellDesignMaskTracker.AddDesignMask(terrainDataAtCoords);
					}
				}
			}
			result.averageHeight /= sampleCount;
			result.averageSteepness /= sampleCount;
			result.terrainMaskFlags = MapMetaDataExporter.cellDesignMaskTracker.GetTerrainMaskFlags();
			int boundaryWidth = SplatMapInfo.mapBoundaryWidth;
			// The far edge is taken as twice the terrain's negative x position. For a terrain at x
			// -1024 with width 8 this gives 2048 - 8 = 2040, and the same limit is used for z.
			int boundaryLimit = (int)(position.x * -2f) - boundaryWidth;
			if (x < boundaryWidth || z < boundaryWidth || x > boundaryLimit || z > boundaryLimit)
			{
				result.terrainMaskFlags |= TerrainMaskFlags.MapBoundary;
			}
			return result;
		}

		/// <summary>
		/// Writes the terrain file, then for each layer that passes the play-test filter and, when
		/// asked, validation: the layer data, its raycast info and the incline mesh. It returns the
		/// file names written, with the scene icon added when at least one layer file was written.
		/// </summary>
		public string[] SaveMapMetaDataV2(bool validate, bool force = false)
		{
			MapMetaDataExporter.SetSceneFlags();
			this.mapMetaData.mapName = this.mapName;
			this.mapMetaData.mapTags = new TagSet(this.mapTags);
			List<string> list = new List<string>();
			if (MapMetaDataExporter.forceSaveMapMetaData)
			{
				MapMetaDataExporter.forceSaveMapMetaData = false;
			}
			// Size() must match what Save writes, since the buffer is sized from it before
			// serializing.
			byte[] array = new byte[this.mapMetaData.Size()];
			using (SerializationStream serializationStream = new SerializationStream(array))
			{
				this.mapMetaData.Save(serializationStream);
			}
			string terrainDataPath = MapMetaDataExporter.GetTerrainDataPath(UnityGameInstance.BattleTechGame.DataManager);
			list.Add(Path.GetFileName(terrainDataPath));
			File.WriteAllBytes(terrainDataPath, array);
			EncounterLayerParent component = base.GetComponent<EncounterLayerParent>();
			int selectedEncounterLayerIndex = component.SelectedEncounterLayerIndex;
			for (int i = 0; i < component.EncounterLayerList.Length; i++)
			{
				EncounterLayerData encounterLayerData = component.SelectEncounterLayerByIndex(i);
				if (string.IsNullOrEmpty(this.playTestGuid) || !(encounterLayerData.encounterObjectGuid != this.playTestGuid))
				{
					this.LogMessage(string.Format("--------------------- Encounter [{0}] Export Begin ---------------------", encounterLayerData.name));
					encounterLayerData.path = MapMetaDataExporter.GetEncounterLayerDataPath(encounterLayerData.name);
					string path = encounterLayerData.path;
					// A layer that fails validation is logged and skipped, and none of its three
					// files are written or listed.
					EncounterObjectGameLogic.MakeComponentDirty(encounterLayerData);
					if (validate && !this.IsLayerValid(encounterLayerData))
					{
						this.LogWarning(string.Format("--------------------- Encounter [{0}] Failed Validation ---------------------", encounterLayerData.name));
					}
					else
					{
						array = Serializer.Serialize<EncounterLayerData>(encounterLayerData, SerializationTarget.Exported, TargetMaskOperation.HAS_ANY);
						File.WriteAllBytes(path, array);
						list.Add(Path.GetFileName(path));
						int raycastInfoSize = encounterLayerData.RaycastInfoSize();
						byte[] raycastInfo = new byte[raycastInfoSize];
						using (SerializationStream raycastStream = new SerializationStream(raycastInfo))
						{
							encounterLayerData.SaveRaycastInfo(raycastStream);
						}
						// Sidecar files take the layer file path with ".bin" replaced, for example
						// "mapA_Base_LayerData_RaycastInfo.bin".
						string raycastInfoPath = path.Replace(".bin", "_RaycastInfo.bin");
						list.Add(Path.GetFileName(raycastInfoPath));
						using (FileStream fileStream = File.Open(raycastInfoPath, FileMode.OpenOrCreate))
						{
							using (BinaryWriter binaryWriter = new BinaryWriter(fileStream))
							{
								binaryWriter.Write(raycastInfo, 0, raycastInfoSize);
							}
						}
						// The same incline mesh data is written next to every layer saved in this
						// run.
						if (this.inclineMeshData != null)
						{
							string inclineMeshPathFromEncounterLayerDataPath = this.GetInclineMeshPathFromEncounterLayerDataPath(path);
							list.Add(Path.GetFileName(inclineMeshPathFromEncounterLayerDataPath));
							this.inclineMeshData.SaveToPath(inclineMeshPathFromEncounterLayerDataPath);
						}
						MapMetaDataExporter.ReexportContractIfNecessary(encounterLayerData);
						this.LogMessage(string.Format("--------------------- Encounter [{0}] Export Complete ---------------------", encounterLayerData.name));
					}
				}
			}
			component.SelectEncounterLayerByIndex(selectedEncounterLayerIndex);
			// One entry means only the terrain file was written, so the list is emptied and no
			// icon is copied. Callers then get an empty array.
			if (list.Count == 1)
			{
				list.RemoveAt(0);
			}
			else
			{
				string fileName = Path.GetFileNameWithoutExtension(MapMetaDataExporter.GetMapBasePath()) + ".png";
				string iconSourcePath = Path.Combine(MapMetaDataExporter.MAP_ICON_PATH, fileName).Replace('/', Path.DirectorySeparatorChar);
				if (File.Exists(iconSourcePath))
				{
					// The icon is copied next to the scene as "<scene>_icon.png", overwriting any
					// earlier copy.
					string iconCopyPath = Path.Combine(Path.GetDirectoryName(MapMetaDataExporter.GetMapBasePath()), fileName.Replace(".png", "_icon.png")).Replace('/', Path.DirectorySeparatorChar);
					MapMetaDataExporter.logger.Log(string.Format("Copying {0} to {1}", iconSourcePath, iconCopyPath));
					File.Copy(iconSourcePath, iconCopyPath, true);
					list.Add(Path.GetFileName(iconCopyPath));
				}
			}
			MapMetaDataExporter.logger.Log("Save Complete", this);
			return list.ToArray();
		}

		/// <summary>
		/// Recomputes both static scene flags from the active scene's lowercased name. Each export,
		/// save, validation and Start calls it first, so the flags always match the scene now open.
		/// </summary>
		public static void SetSceneFlags()
		{
			string[] array = new string[]
			{
				"story",
				"itrom",
				"panzyr",
				"smithon",
				"tyrlon",
				"attack",
				"defense"
			};
			string text = MapMetaDataExporter.GetMapName().ToLower();
			MapMetaDataExporter.isTestEncountersScene = false;
			if (text.Contains("test_encounters"))
			{
				MapMetaDataExporter.isTestEncountersScene = true;
			}
			else
			{
				MapMetaDataExporter.isTestEncountersScene = false;
			}
			MapMetaDataExporter.isSpecialScene = false;
			// Stops at the first listed word found. Both flags were reset above, so a name with
			// none of the words leaves isSpecialScene false.
			foreach (string value in array)
			{
				if (text.Contains(value))
				{
					MapMetaDataExporter.isSpecialScene = true;
					return;
				}
			}
		}

		public static void ReexportContractIfNecessary(EncounterLayerData encounterLayerData)
		{
		}

		/// <summary>
		/// encounterLayerData.Validate fills a fresh lookup and returns its problems. Each one is
		/// logged as a warning against its object, and the layer counts as valid only when there
		/// are none.
		/// </summary>
		private bool IsLayerValid(EncounterLayerData encounterLayerData)
		{
			MapMetaDataExporter.SetSceneFlags();
			this.mapMetaData.mapName = this.mapName;
			Dictionary<string, EncounterObjectGameLogic> lookup = new Dictionary<string, EncounterObjectGameLogic>();
			List<EncounterObjectValidationEntry> list = encounterLayerData.Validate(lookup);
			MapMetaDataExporter.logger.Log(string.Format("Validating Layer [{0}] - at path [{1}]", encounterLayerData.name, encounterLayerData.path), encounterLayerData);
			for (int i = 0; i < list.Count; i++)
			{
				EncounterObjectValidationEntry encounterObjectValidationEntry = list[i];
				MapMetaDataExporter.logger.LogWarning(encounterObjectValidationEntry.validationError, encounterObjectValidationEntry.encounterObject);
			}
			return list.Count == 0;
		}

		/// <summary>
		/// Loads the terrain file into existingMapMetaData, or a new instance if it is null, and
		/// then the matching layers. A null or empty guid loads every listed layer; otherwise only
		/// the layer with that guid is loaded.
		/// </summary>
		public MapMetaData LoadMapMetaDataV2(MapMetaData existingMapMetaData, string encounterLayerGuid, DataManager dataManager)
		{
			this.LoadMapMetaDataOnly(existingMapMetaData, dataManager);
			for (int i = 0; i < this.mapMetaData.encounterLayerIdentifierList.Count; i++)
			{
				if (string.IsNullOrEmpty(encounterLayerGuid) || encounterLayerGuid == this.mapMetaData.encounterLayerIdentifierList[i].encounterLayerGuid)
				{
					this.LoadEncounterLayerDataV2(this.mapMetaData.encounterLayerIdentifierList[i], dataManager);
				}
			}
			this.mapName = this.mapMetaData.mapName;
			this.mapTags = new TagSet(this.mapMetaData.mapTags);
			MapMetaDataExporter.logger.Log("Load Complete", this);
			return this.mapMetaData;
		}

		/// <summary>
		/// Reads the whole terrain file through the resource locator's path and copies the map name
		/// and a new TagSet of its tags back onto this component.
		/// </summary>
		private void LoadMapMetaDataOnly(MapMetaData existingMapMetaData, DataManager dataManager)
		{
			if (existingMapMetaData == null)
			{
				this.mapMetaData = new MapMetaData();
			}
			else
			{
				this.mapMetaData = existingMapMetaData;
			}
			using (SerializationStream serializationStream = new SerializationStream(File.ReadAllBytes(MapMetaDataExporter.GetTerrainDataPath(dataManager))))
			{
				this.mapMetaData.Load(serializationStream);
			}
			this.mapName = this.mapMetaData.mapName;
			this.mapTags = new TagSet(this.mapMetaData.mapTags);
		}

		/// <summary>
		/// The path stored in the identifier is replaced by the resource locator's path for the
		/// layer's name. Data is deserialized into the scene's existing layer object with the same
		/// guid, so that layer must already be in the scene.
		/// </summary>
		public void LoadEncounterLayerDataV2(EncounterLayerIdentifier encounterLayerIdentifier, DataManager dataManager)
		{
			EncounterLayerParent component = base.GetComponent<EncounterLayerParent>();
			string text = encounterLayerIdentifier.path;
			string encounterLayerDataName = MapMetaDataExporter.GetEncounterLayerDataName(encounterLayerIdentifier.name);
			MapMetaDataExporter.logger.Log("Searching for Layer Data " + encounterLayerDataName);
			text = dataManager.ResourceLocator.EntryByID(encounterLayerDataName, BattleTechResourceType.LayerData, false).FilePath;
			byte[] data = File.ReadAllBytes(text);
			EncounterLayerData encounterLayerData = component.GetLayerByGuid(encounterLayerIdentifier.encounterLayerGuid);
			Serializer.Deserialize<EncounterLayerData>(data, SerializationTarget.Exported, TargetMaskOperation.HAS_ANY, encounterLayerData);
			encounterLayerData.ReattachReferences();
			using (SerializationStream serializationStream = new SerializationStream(File.ReadAllBytes(text.Replace(".bin", "_RaycastInfo.bin"))))
			{
				encounterLayerData.LoadRaycastInfo(serializationStream);
			}
			// Links each terrain cell to the loaded layer's cell at the same index, then refreshes
			// the terrain cell's cached values.
			int columnCount = this.mapMetaData.mapTerrainDataCells.GetLength(1);
			int rowCount = this.mapMetaData.mapTerrainDataCells.GetLength(0);
			for (int i = 0; i < columnCount; i++)
			{
				for (int j = 0; j < rowCount; j++)
				{
					this.mapMetaData.mapTerrainDataCells[i, j].MapEncounterLayerDataCell = encounterLayerData.mapEncounterLayerDataCells[i, j];
					this.mapMetaData.mapTerrainDataCells[i, j].UpdateCachedValues();
				}
			}
			string inclineMeshPathFromEncounterLayerDataPath = this.GetInclineMeshPathFromEncounterLayerDataPath(text);
			this.inclineMeshData = new InclineMeshData();
			// If the incline mesh file does not load, the layer's incline mesh is set to null,
			// while this component keeps the empty instance just created.
			if (this.inclineMeshData.LoadFromPath(inclineMeshPathFromEncounterLayerDataPath))
			{
				this.inclineMeshData.mapMetaData = this.mapMetaData;
				encounterLayerData.inclineMeshData = this.inclineMeshData;
			}
			else
			{
				encounterLayerData.inclineMeshData = null;
			}
		}

		private string GetInclineMeshPathFromEncounterLayerDataPath(string encounterLayerDataPath)
		{
			return encounterLayerDataPath.Replace(".bin", "_InclineMesh.IMS");
		}

		private string GetHexInclineMeshPathFromEncounterLayerDataPath(string encounterLayerDataPath)
		{
			return encounterLayerDataPath.Replace(".bin", "_InclineMesh.HMS");
		}

		private InclineMeshBuilder GetInclineMeshBuilder()
		{
			return base.GetComponent<InclineMeshBuilder>();
		}
	}
}
