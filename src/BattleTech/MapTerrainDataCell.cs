/*
 * Stores one grid cell's terrain height, steepness and TerrainMaskFlags, and links the cell to the
 * encounter-layer cell holding its building data and to the owning MapMetaData. It picks audio and
 * VFX variants from the design mask of the cell's priority flag. Save writes only the three
 * terrain fields. Height and steepness that account for buildings are computed on demand and kept
 * in the cached fields by UpdateCachedValues.
 */
using System;
using BattleTech.Rendering.Mood;
using fastJSON;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech
{
	[Serializable]
	public class MapTerrainDataCell : ISaveable, IJsonTemplated
	{
		public MapEncounterLayerDataCell MapEncounterLayerDataCell
		{
			get
			{
				return this.mapEncounterLayerDataCell;
			}
			set
			{
				this.mapEncounterLayerDataCell = value;
			}
		}

		/// <summary>
		/// A building's steepness replaces the terrain value.
		/// </summary>
		private float steepness
		{
			get
			{
				if (this.MapEncounterLayerDataCell.HasBuilding)
				{
					return this.MapEncounterLayerDataCell.GetBuildingSteepness();
				}
				return this.terrainSteepness;
			}
		}

		/// <summary>
		/// Starts from terrain height. Each building entry whose game logic is not a real building
		/// overrides it, with the last such entry winning, while real buildings are skipped. Game
		/// logic is resolved by GUID through itemRegistry and stored on the hit so it is looked up
		/// only once.
		/// </summary>
		public float GetGroundHeight(ItemRegistry itemRegistry)
		{
			float groundHeight = this.terrainHeight;
			if (this.mapEncounterLayerDataCell.HasBuilding)
			{
				for (int i = 0; i < this.mapEncounterLayerDataCell.buildingList.Count; i++)
				{
					BuildingRaycastHit buildingRaycastHit = this.mapEncounterLayerDataCell.buildingList[i];
					if (buildingRaycastHit.obstructionGameLogic == null)
					{
						buildingRaycastHit.obstructionGameLogic = itemRegistry.GetItemByGUID<ObstructionGameLogic>(buildingRaycastHit.buildingGuid);
					}
					if (!buildingRaycastHit.obstructionGameLogic.IsRealBuilding)
					{
						groundHeight = buildingRaycastHit.buildingHeight;
					}
				}
			}
			return groundHeight;
		}

		/// <summary>
		/// Takes the higher of the building height and the terrain height.
		/// </summary>
		private float height
		{
			get
			{
				if (this.MapEncounterLayerDataCell.HasBuilding)
				{
					return Mathf.Max(this.MapEncounterLayerDataCell.GetBuildingHeightUnsafe(), this.terrainHeight);
				}
				return this.terrainHeight;
			}
		}

		/// <summary>
		/// MapMetaData.getWorldPos and GetLerpedHeightAt read cachedHeight, so they see stale
		/// values until this runs after building data changes.
		/// </summary>
		public void UpdateCachedValues()
		{
			this.cachedHeight = this.height;
			this.cachedSteepness = this.steepness;
		}

		public void AddTerrainMask(TerrainMaskFlags maskToAdd)
		{
			this.terrainMask |= maskToAdd;
		}

		public void RemoveTerrainMask(TerrainMaskFlags maskToRemove)
		{
			this.terrainMask &= ~maskToRemove;
		}

		/// <summary>
		/// Two floats and one int, matching Save.
		/// </summary>
		public int Size()
		{
			return 0 + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
		}

		public bool ShouldSave()
		{
			return true;
		}

		public void Save(SerializationStream stream)
		{
			stream.PutFloat(this.terrainHeight);
			stream.PutFloat(this.terrainSteepness);
			stream.PutInt((int)this.terrainMask);
		}

		/// <summary>
		/// Reads in Save's order; the caller sets mapMetaData.
		/// </summary>
		public void Load(SerializationStream stream)
		{
			this.terrainHeight = stream.GetFloat();
			this.terrainSteepness = stream.GetFloat();
			this.terrainMask = (TerrainMaskFlags)stream.GetInt();
		}

		public void LoadComplete()
		{
		}

		public string ToJSON()
		{
			return JSONSerializationUtility.ToJSON<MapTerrainDataCell>(this);
		}

		public void FromJSON(string json)
		{
			JSONSerializationUtility.FromJSON<MapTerrainDataCell>(this, json);
		}

		public string GenerateJSONTemplate()
		{
			return JSONSerializationUtility.ToJSON<MapTerrainDataCell>(new MapTerrainDataCell());
		}

		/// <summary>
		/// A cell with a building gives concrete unless its priority flag is water, deep water or
		/// forest. A destroyed building gives debris. Otherwise the design mask supplies the dry or
		/// the raining variant. mapMetaData must be set first.
		/// </summary>
		public AudioSwitch_surface_type GetAudioSurfaceType()
		{
			AudioSwitch_surface_type audioSwitch_surface_type = AudioSwitch_surface_type.dirt;
			TerrainMaskFlags priorityTerrainMaskFlags = MapMetaData.GetPriorityTerrainMaskFlags(this);
			bool isRaining = MoodController.HasInstance && MoodController.Instance.IsRaining();
			bool hasBuilding = this.mapEncounterLayerDataCell.GetTopmostBuilding() != null;
			DesignMaskDef designMask = this.mapMetaData.GetDesignMask(priorityTerrainMaskFlags);
			if (hasBuilding && priorityTerrainMaskFlags != TerrainMaskFlags.Water && priorityTerrainMaskFlags != TerrainMaskFlags.DeepWater && priorityTerrainMaskFlags != TerrainMaskFlags.Forest)
			{
				audioSwitch_surface_type = AudioSwitch_surface_type.concrete;
			}
			else if (priorityTerrainMaskFlags == TerrainMaskFlags.DestroyedBuilding)
			{
				audioSwitch_surface_type = AudioSwitch_surface_type.debris_glass;
			}
			else if (isRaining)
			{
				audioSwitch_surface_type = designMask.audioSwitchRainingSurfaceType;
			}
			else
			{
				audioSwitch_surface_type = designMask.audioSwitchSurfaceType;
			}
			return audioSwitch_surface_type;
		}

		/// <summary>
		/// mapMetaData must be set; flags without their own mask use the biome mask.
		/// </summary>
		public string GetVFXNameModifier()
		{
			TerrainMaskFlags priorityTerrainMaskFlags = MapMetaData.GetPriorityTerrainMaskFlags(this);
			return this.mapMetaData.GetDesignMask(priorityTerrainMaskFlags).vfxNameModifier;
		}

		public float terrainHeight;

		public float terrainSteepness;

		public TerrainMaskFlags terrainMask;

		/// <summary>
		/// Back-reference set by MapMetaData.Load and GetPriorityDesignMask.
		/// </summary>
		[JsonIgnore]
		public MapMetaData mapMetaData;

		protected MapEncounterLayerDataCell mapEncounterLayerDataCell;

		[NonSerialized]
		public float cachedSteepness;

		[NonSerialized]
		public float cachedHeight;

		[JsonIgnore]
		public bool doRayCast;
	}
}
