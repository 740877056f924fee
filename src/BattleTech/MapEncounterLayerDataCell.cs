/*
 * Holds the encounter-layer data for one map cell: its fog-of-war state, the guids of the regions
 * that cover it, and the buildings found over it, with a link to the matching terrain cell.
 * Building data is built in steps. AddBuildingHit gathers raycast hits per building guid, then
 * AverageTheBuildingHits turns each well-hit building into one averaged entry, and
 * SortBuildingListByHeight puts the highest building last. After loading, ConnectReferences sets
 * the terrain link and registers the cell with each listed region.
 */
using System.Collections.Generic;
using UnityEngine;
using ZENVORIA.Util;

namespace BattleTech
{
    public class MapEncounterLayerDataCell : ISaveable, IJsonTemplated
    {
        public FogOfWarState FogOfWarValue = FogOfWarState.Surveyed;

        public List<string> regionGuidList;

        public List<BuildingRaycastHit> buildingList;

        public MapTerrainDataCell relatedTerrainCell;

        /// <summary>
        /// Scratch hits grouped by building guid. They exist only between AddBuildingHit and
        /// AverageTheBuildingHits, which clears them.
        /// </summary>
        private Dictionary<string, List<BuildingRaycastHit>> tempBuildingCellHits;

        /// <summary>
        /// A building needs at least this many distinct hits within the cell to be kept.
        /// </summary>
        public static readonly int minBuildingHits = 8;

        /// <summary>
        /// Looks up each stored guid in the registry and tells that region about this cell. With no
        /// region list, only the terrain link is set.
        /// </summary>
        public void ConnectReferences(MapTerrainDataCell relatedTerrainCell, ItemRegistry itemRegistry)
        {
            this.relatedTerrainCell = relatedTerrainCell;
            if (this.regionGuidList != null)
            {
                for (int i = 0; i < this.regionGuidList.Count; i++)
                {
                    var regionGameLogic = itemRegistry.GetItemByGUID<RegionGameLogic>(this.regionGuidList[i]);

                    regionGameLogic.AddMapEncounterLayerDataCell(this);
                }
            }
        }

        /// <summary>
        /// True only when at least one entry is enabled, so a cell that holds only disabled
        /// buildings reports none.
        /// </summary>
        public bool HasBuilding
        {
            get
            {
                if (this.buildingList != null && this.buildingList.Count > 0)
                {
                    for (int i = 0; i < this.buildingList.Count; i++)
                    {
                        if (this.buildingList[i].enabled)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// The back link is set before the cached values are refreshed, so the refresh runs with
        /// this cell already attached.
        /// </summary>
        public void UpdateRelatedTerrainCell()
        {
            this.relatedTerrainCell.MapEncounterLayerDataCell = this;

            this.relatedTerrainCell.UpdateCachedValues();
        }

        /// <summary>
        /// Compares each stored guid with the given one over the shorter of the two lengths,
        /// starting at index 0. Once HasBuilding is true, disabled entries are compared as well.
        /// </summary>
        public bool HasSpecifiedBuilding(string buildingGuid)
        {
            if (this.HasBuilding)
            {
                for (int i = 0; i < this.buildingList.Count; i++)
                {
                    int checkLength = Mathf.Min(buildingGuid.Length, this.buildingList[i].buildingGuid.Length);
                    if (StringUtil.Compare(this.buildingList[i].buildingGuid, 0, buildingGuid, 0, checkLength))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Walks backwards, because after sorting the list ends with the highest building, and
        /// returns the last enabled entry. Returns null when no entry is enabled.
        /// </summary>
        public BuildingRaycastHit GetTopmostBuilding()
        {
            if (this.HasBuilding)
            {
                for (int i = this.buildingList.Count - 1; i >= 0; i--)
                {
                    if (this.buildingList[i].enabled)
                    {
                        return this.buildingList[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The same backward search without the HasBuilding check, so buildingList must not be null
        /// here.
        /// </summary>
        public BuildingRaycastHit GetTopmostBuildingUnsafe()
        {
            for (int i = this.buildingList.Count - 1; i >= 0; i--)
            {
                if (this.buildingList[i].enabled)
                {
                    return this.buildingList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Matches the guid exactly, whether the entry is enabled or not, and returns the first
        /// match. buildingList must not be null.
        /// </summary>
        public BuildingRaycastHit GetSpecificBuilding(string encounterObjectGuid)
        {
            for (int i = 0; i < this.buildingList.Count; i++)
            {
                if (this.buildingList[i].buildingGuid == encounterObjectGuid)
                {
                    return this.buildingList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// This getter and the height and mask getters read the topmost enabled building, so
        /// HasBuilding must be true before they are called.
        /// </summary>
        public float GetBuildingSteepness()
        {
            return this.GetTopmostBuilding().buildingSteepness;
        }

        public float GetBuildingHeight()
        {
            return this.GetTopmostBuilding().buildingHeight;
        }

        public float GetBuildingHeightUnsafe()
        {
            return this.GetTopmostBuildingUnsafe().buildingHeight;
        }

        public TerrainMaskFlags GetBuildingTerrainMask()
        {
            return this.GetTopmostBuilding().BuildingTerrainMask;
        }

        /// <summary>
        /// Creates the list on first use and adds the region's guid only once; repeated calls with
        /// the same region do nothing.
        /// </summary>
        public void AddRegion(RegionGameLogic region)
        {
            if (this.regionGuidList == null)
            {
                this.regionGuidList = new List<string>();
            }
            if (!this.regionGuidList.Contains(region.encounterObjectGuid))
            {
                this.regionGuidList.Add(region.encounterObjectGuid);
            }
        }

        /// <summary>
        /// Returns the stored list itself, or null if no region was ever added, so changes a caller
        /// makes affect the cell.
        /// </summary>
        public List<string> GetRegionGuids()
        {
            if (this.regionGuidList != null)
            {
                int count = this.regionGuidList.Count;
                return regionGuidList;
            }
            return this.regionGuidList;
        }

        /// <summary>
        /// Adds straight to the final list, skipping the per-guid averaging and the minBuildingHits
        /// threshold.
        /// </summary>
        public void AddBuilding(BuildingRaycastHit buildingRaycastHit)
        {
            if (this.buildingList == null)
            {
                this.buildingList = new List<BuildingRaycastHit>();
            }
            this.buildingList.Add(buildingRaycastHit);
        }

        /// <summary>
        /// Keeps at most one hit per hitIndex for each building guid, and a repeat index replaces
        /// the stored hit only if it is taller. For example, hits of height 5 and then 7 at index 3
        /// leave the 7, and a later 6 at index 3 is ignored.
        /// </summary>
        public void AddBuildingHit(BuildingRaycastHit buildingRaycastHit)
        {
            if (this.tempBuildingCellHits == null)
            {
                this.tempBuildingCellHits = new Dictionary<string, List<BuildingRaycastHit>>();
            }

            if (!this.tempBuildingCellHits.ContainsKey(buildingRaycastHit.buildingGuid))
            {
                this.tempBuildingCellHits[buildingRaycastHit.buildingGuid] = new List<BuildingRaycastHit>();
            }

            bool foundExisting = false;
            List<BuildingRaycastHit> buildingCollection = this.tempBuildingCellHits[buildingRaycastHit.buildingGuid];
            for (int i = 0; i < buildingCollection.Count; i++)
            {
                if (buildingCollection[i].hitIndex == buildingRaycastHit.hitIndex)
                {
                    if (buildingCollection[i].buildingHeight < buildingRaycastHit.buildingHeight)
                    {
                        buildingCollection[i] = buildingRaycastHit;
                    }

                    foundExisting = true;
                    break;
                }
            }
            if (!foundExisting)
            {
                buildingCollection.Add(buildingRaycastHit);
            }
        }

        public void AverageTheBuildingHits()
        {
            // With no gathered hits, the building list is set to null, which clears any buildings
            // added earlier.
            if (this.tempBuildingCellHits == null)
            {
                this.buildingList = null;
                return;
            }

            foreach (var buildingGuid  in this.tempBuildingCellHits.Values)
            {
                if (buildingGuid.Count >= minBuildingHits)
                {
                    if (this.buildingList == null)
                    {
                        this.buildingList = new List<BuildingRaycastHit>();
                    }

                    // The first hit object serves as the accumulator and is changed in place. For
                    // example, eight heights of 10, 10, 10, 10, 12, 12, 12 and 12 sum to 88 and
                    // average to 11; steepness is averaged the same way. Averaged entries are
                    // appended to any list that already exists.
                    BuildingRaycastHit tempBuildingHit = buildingGuid[0];

                    for (int i = 1; i < buildingGuid.Count; i++)
                    {
                        tempBuildingHit.buildingHeight += buildingGuid[i].buildingHeight;
                        tempBuildingHit.buildingSteepness += buildingGuid[i].buildingSteepness;
                    }

                    tempBuildingHit.buildingHeight /= buildingGuid.Count;
                    tempBuildingHit.buildingSteepness /= buildingGuid.Count;
                    this.buildingList.Add(tempBuildingHit);
                }
            }

            // With the scratch data gone, calling this again sets buildingList to null unless new
            // hits arrive first.
            this.tempBuildingCellHits = null;
        }

        public void SortBuildingListByHeight()
        {
            if (this.buildingList != null)
            {
                //sort from lowest building to highest
                this.buildingList.Sort((x, y) => x.buildingHeight.CompareTo(y.buildingHeight));
            }
        }

        /// <summary>
        /// Must mirror Save: an int for the fog state, an int for the region count plus each guid
        /// string, then the building array with the same false argument.
        /// </summary>
        public int Size()
        {
            int size = 0;
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT; // FogOfWar
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT; // RegionGuidList
            if (this.regionGuidList != null)
            {
                for (int i = 0; i < this.regionGuidList.Count; i++)
                {
                    size += ZENVORIA.Util.Serialization.StorageSpaceString(this.regionGuidList[i]);
                }
            }
            if (this.buildingList == null)
            {
                size += ZENVORIA.Util.Serialization.StorageSpaceArray<BuildingRaycastHit>(null, false);
            }
            else
            {
                size += ZENVORIA.Util.Serialization.StorageSpaceArray<BuildingRaycastHit>(this.buildingList.ToArray(), false);
            }
            return size;
        }

        public bool ShouldSave()
        {
            return true;
        }

        public void Save(SerializationStream stream)
        {
            stream.PutInt((int)this.FogOfWarValue);

            // A null list is written as count 0, and Load turns a count of 0 back into null, so an
            // empty list also reloads as null.
            if (this.regionGuidList == null)
            {
                stream.PutInt(0);
            }
            else
            {
                stream.PutInt(this.regionGuidList.Count);
                for (int i = 0; i < this.regionGuidList.Count; i++)
                {
                    stream.PutString(this.regionGuidList[i]);
                }
            }
            if (this.buildingList == null)
            {
                stream.PutArray<BuildingRaycastHit>(null, false);
            }
            else
            {
                stream.PutArray<BuildingRaycastHit>(this.buildingList.ToArray(), false);
            }
        }

        public void Load(SerializationStream stream)
        {
            this.FogOfWarValue = (FogOfWarState)stream.GetInt();

            int regionCount = stream.GetInt();
            if (regionCount == 0)
            {
                this.regionGuidList = null;
            }
            else
            {
                this.regionGuidList = new List<string>();
                for (int i = 0; i < regionCount; i++)
                {
                    string value = stream.GetString();
                    this.regionGuidList.Add(value);
                }
            }
            // A null or empty array leaves buildingList as it was instead of clearing it.
            BuildingRaycastHit[] uniformArray = stream.GetUniformArray<BuildingRaycastHit>();
            if (uniformArray != null && uniformArray.Length > 0)
            {
                this.buildingList = new List<BuildingRaycastHit>(uniformArray);
            }
        }

        public void LoadComplete()
        {
        }

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<MapEncounterLayerDataCell>(this);
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<MapEncounterLayerDataCell>(this, json);
        }

        public string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<MapEncounterLayerDataCell>(new MapEncounterLayerDataCell());
        }
    }
}
