/*
 * Reads and writes map, encounter layer, contract type version, biome skin, mood and system scene
 * rows in the metadata database through Dapper extension methods on MetadataDatabase. Most map
 * queries join Map with EncounterLayer, and often with ContractType and the content pack tables,
 * and fold the flat joined rows into one MapAndEncounters object per map in the order maps first
 * appear. Create and update helpers keep tag sets in step with their owners. Maps and encounter
 * layers get their tag set before their own row is written, and deletes remove tag sets before the
 * rows that hold their IDs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BattleTech.Rendering;
using Dapper;
using ZENVORIA.Collections;
using ZENVORIA.Logging;

namespace BattleTech.Data
{
	/// <summary>
	/// All members are static extension methods, so every call goes straight to the database with
	/// no cached state except the logger.
	/// </summary>
	public static class MapsAndEncounters_MDDExtensions
	{
		/// <summary>
		/// Shared logger for this category, used only to warn when a caller asks for excluded maps.
		/// </summary>
		private static ILog log = Logger.GetLogger("Data.MetaDataDatabase.MapsAndEncounters");

		#region Map And Encounters
		/* 
 * Whole enchilada
 */
		public static List<MapAndEncounters> GetAllMapsAndEncounters(this MetadataDatabase mdd)
		{
			// Filled as a side effect of the mapping lambda, because Dapper calls that lambda once
			// per joined row rather than once per map.
			var maeList = new List<MapAndEncounters>();
			// splitOn tells Dapper where each row stops filling Map_MDD and starts filling
			// EncounterLayer_MDD, using a MapID column as the boundary.
			var results = mdd.Query<Map_MDD, EncounterLayer_MDD, MapAndEncounters>(
				"SELECT * FROM Map AS m INNER JOIN EncounterLayer AS el WHERE el.MapID = m.MapID",
				(m, e) =>
				{
					// Rows are grouped by MapID with a linear search. For rows (A,e1), (A,e2),
					// (B,e3) the list ends up as A holding e1 and e2, then B holding e3.
					MapAndEncounters mae = maeList.Find(x => x.Map.MapID == m.MapID);
					if (mae == null)
					{
						mae = new MapAndEncounters(m);
						maeList.Add(mae);
					}

					// Each joined row adds exactly one encounter, so a map with no encounter
					// layers never appears in these joined results.
					mae.AddEncounter(e);

					return mae;
				},
				splitOn: "MapID"
			);
			return maeList;
		}

		/*
		 * All of the maps and encounter layers that are eligible for release
		 */
		public static List<MapAndEncounters> GetReleasedMapsAndEncounters(this MetadataDatabase mdd)
		{
			var maeList = new List<MapAndEncounters>();
			// Only rows where the map, the encounter layer and its contract type are all released
			// or published survive the joins and filters.
			var results = mdd.Query<Map_MDD, EncounterLayer_MDD, MapAndEncounters>(
				"SELECT m.*, el.* FROM Map AS m INNER JOIN EncounterLayer AS el on m.MapID = el.MapID INNER JOIN ContractType as ct on el.ContractTypeID=ct.ContractTypeID " +
				"WHERE el.MapID = m.MapID AND m.IncludeInBuild=1 AND el.IncludeInBuild=1 AND ct.IsPublished=1",
				(m, e) =>
				{
					MapAndEncounters mae = maeList.Find(x => x.Map.MapID == m.MapID);
					if (mae == null)
					{
						mae = new MapAndEncounters(m);
						maeList.Add(mae);
					}

					mae.AddEncounter(e);

					return mae;
				},
				splitOn: "MapID"
			);
			return maeList;
		}


		/*
		 * All of the maps and encounter layers that are excluded from release.
		 * Basically all of the test maps.
		 */
		public static List<MapAndEncounters> GetTestableMapsAndEncounters(this MetadataDatabase mdd)
		{
			var maeList = new List<MapAndEncounters>();
			// Testable means both the map and the layer are excluded from the build. A map that is
			// excluded but has an included layer is left out.
			var results = mdd.Query<Map_MDD, EncounterLayer_MDD, MapAndEncounters>(
				"SELECT * FROM Map AS m INNER JOIN EncounterLayer AS el " +
				"WHERE el.MapID = m.MapID AND m.IncludeInBuild=0 AND el.IncludeInBuild=0",
				(m, e) =>
				{
					MapAndEncounters mae = maeList.Find(x => x.Map.MapID == m.MapID);
					if (mae == null)
					{
						mae = new MapAndEncounters(m);
						maeList.Add(mae);
					}

					mae.AddEncounter(e);

					return mae;
				},
				splitOn: "MapID"
			);
			return maeList;
		}

		/// <summary>
		/// Finds released single-player procedural maps whose tag set matches the required and
		/// excluded tags, optionally narrowed to certain biomes and to maps the player owns.
		/// </summary>
		public static List<MapAndEncounters> GetReleasedMapsAndEncountersBySinglePlayerProceduralContractTypeAndTags(this MetadataDatabase mdd, TagSet mapRequiredTags, TagSet mapExcludedTags, List<Biome.BIOMESKIN> supportedBiomeList, bool includeOwnershipCheck)
		{
			// Tag filtering happens here, in a separate lookup. The main query then keeps only
			// maps whose TagSetID is in this set.
			List<TagSet_MDD> supportedTagSets = mdd.GetTagSetWithRequiredTags(TagSetType.Map, mapRequiredTags, mapExcludedTags);
			// With the ownership check, the LEFT JOINs keep maps that belong to no content pack,
			// because cp.IsOwned is NULL for them, as well as maps in an owned pack. Maps in an
			// unowned pack are dropped.
			var queryString = "SELECT m.*, el.* FROM EncounterLayer AS el " + "INNER JOIN ContractType as ct ON el.ContractTypeId = ct.ContractTypeId " + "INNER JOIN Map as m ON el.MapID = m.MapID " + (includeOwnershipCheck ? "LEFT JOIN ContentPackItem as cpi ON m.MapID = cpi.ContentPackItemID " + "LEFT JOIN ContentPack as cp ON cpi.ContentPackID = cp.ContentPackID " : string.Empty) + "WHERE el.IncludeInBuild = 1 AND m.IncludeInBuild = 1 AND ct.IsSinglePlayerProcedural=1 " + (includeOwnershipCheck ? " AND(cp.IsOwned = 1 OR cp.IsOwned IS NULL) " : string.Empty) + "AND m.TagSetID IN @TagSetID AND ct.IsPublished = 1";

			// Construct the query parameters
			object queryParameters;
			// A null or empty biome list means no biome restriction, so the clause and its
			// parameter are added only when at least one biome is given.
			if (supportedBiomeList != null && supportedBiomeList.Count > 0)
			{
				queryString += " AND m.BiomeSkinID IN @BiomeSkinID";
				// Dapper expands each array into an IN list. For example, TagSetID {"a","b"}
				// becomes IN ('a','b').
				queryParameters = new {TagSetID = supportedTagSets.Select(x => x.TagSetID).ToArray(), BiomeSkinID = supportedBiomeList.ToArray()};
			}
			else
			{
				queryParameters = new {TagSetID = supportedTagSets.Select(x => x.TagSetID).ToArray()};
			}

			var maeList = new List<MapAndEncounters>();
			// This overload passes the parameter object before splitOn, so both @TagSetID and the
			// optional @BiomeSkinID are bound.
			var results = mdd.Query<Map_MDD, EncounterLayer_MDD, MapAndEncounters>(queryString, (m, e) =>
			{
				var mae = maeList.Find(x => x.Map.MapID == m.MapID);
				if (mae == null)
				{
					mae = new MapAndEncounters(m);
					maeList.Add(mae);
				}

				mae.AddEncounter(e);

				return mae;
			}, queryParameters, splitOn: "MapID");

			return maeList;
		}

		/// <summary>
		/// Despite its name, this keeps only contract types flagged IsMultiplayer. It always
		/// applies the ownership filter and orders maps by FriendlyName.
		/// </summary>
		public static List<MapAndEncounters> GetReleasedMapsAndEncountersBySinglePlayerProceduralContractTypeAndOwnership(this MetadataDatabase mdd)
		{
			var maeList = new List<MapAndEncounters>();

			// The ORDER BY sorts rows by map name, so maps come out alphabetically. Within a map,
			// encounters keep the order the database returns them in.
			var results = mdd.Query<Map_MDD, EncounterLayer_MDD, MapAndEncounters>(
				"SELECT m.*, el.* FROM EncounterLayer AS el " + "INNER JOIN ContractType as ct ON el.ContractTypeId = ct.ContractTypeId " + "INNER JOIN Map as m ON el.MapID = m.MapID " + "LEFT JOIN ContentPackItem as cpi ON m.MapID = cpi.ContentPackItemID " + "LEFT JOIN ContentPack as cp ON cpi.ContentPackID = cp.ContentPackID " + "WHERE el.IncludeInBuild = 1 AND m.IncludeInBuild = 1 AND ct.IsMultiplayer=1 " + "AND (cp.IsOwned=1 OR cp.IsOwned IS NULL) " + "AND ct.IsPublished = 1 " + "ORDER BY m.FriendlyName", (m, e) =>
				{
					var mae = maeList.Find(x => x.Map.MapID == m.MapID);
					if (mae == null)
					{
						mae = new MapAndEncounters(m);
						maeList.Add(mae);
					}

					mae.AddEncounter(e);

					return mae;
				}, new {}, splitOn: "MapID");

			return maeList;
		}

		/// <summary>
		/// The two include flags choose the contract type filter. Both true keeps either kind, one
		/// true keeps only that kind, and both false adds no contract type restriction.
		/// </summary>
		public static List<MapAndEncounters> GetReleasedMapsAndEncounters(this MetadataDatabase mdd, bool includeSinglePlayerProcedural, bool includeMultiplayer, bool includeOwnershipCheck)
		{
			var foundMaps = new List<MapAndEncounters>();

			// In the both-flags case ct.IsSinglePlayerProcedural is tested as a truth value and
			// not compared with 1, so any nonzero value passes. The ownership joins and their
			// WHERE clause are added together under the same flag.
			var results = mdd.Query<Map_MDD, EncounterLayer_MDD, MapAndEncounters>(
				"SELECT m.*, el.* FROM EncounterLayer AS el " + "INNER JOIN ContractType as ct ON el.ContractTypeId = ct.ContractTypeId " + "INNER JOIN Map as m ON el.MapID = m.MapID " + (includeOwnershipCheck ? "LEFT JOIN ContentPackItem as cpi ON m.MapID = cpi.ContentPackItemID " + "LEFT JOIN ContentPack as cp ON cpi.ContentPackID = cp.ContentPackID " : string.Empty) + "WHERE el.IncludeInBuild = 1 AND m.IncludeInBuild " + "= 1 AND ct.IsPublished = 1 " + (includeSinglePlayerProcedural && includeMultiplayer ? " AND (ct.IsSinglePlayerProcedural OR ct.IsMultiplayer=1) " : includeSinglePlayerProcedural ? " AND ct.IsSinglePlayerProcedural=1 " : includeMultiplayer ? " AND ct.IsMultiplayer = 1 " : string.Empty) + (includeOwnershipCheck ? " AND(cp.IsOwned = 1 OR cp.IsOwned IS NULL) " : string.Empty) + "ORDER BY m.FriendlyName", (m, e) =>
				{
					var mae = foundMaps.Find(x => x.Map.MapID == m.MapID);
					if (mae == null)
					{
						mae = new MapAndEncounters(m);
						foundMaps.Add(mae);
					}

					mae.AddEncounter(e);

					return mae;
				}, new {}, splitOn: "MapID");

			return foundMaps;
		}

		/// <summary>
		/// Ownership is always checked here. includeUnpublishedContractTypes only removes the
		/// IsPublished filter, so a true value also returns layers whose contract type is not yet
		/// published.
		/// </summary>
		public static List<MapAndEncounters> GetReleasedMapsAndEncountersByContractTypeAndOwnership(this MetadataDatabase mdd, int contractTypeID, bool includeUnpublishedContractTypes)
		{
			var foundMaps = new List<MapAndEncounters>();

			// The query is built clause by clause. The WHERE clause must come before the optional
			// AND and the final ORDER BY.
			var query = "SELECT m.*, el.* FROM EncounterLayer AS el ";
			query += "INNER JOIN ContractType as ct ON el.ContractTypeId = ct.ContractTypeId ";
			query += "INNER JOIN Map as m ON el.MapID = m.MapID ";
			query += "LEFT JOIN ContentPackItem as cpi ON m.MapID = cpi.ContentPackItemID ";
			query += "LEFT JOIN ContentPack as cp ON cpi.ContentPackID = cp.ContentPackID ";
			query += "WHERE el.IncludeInBuild = 1 AND m.IncludeInBuild = 1 AND ct.ContractTypeID = @ContractTypeID ";
			query += "AND (cp.IsOwned=1 OR cp.IsOwned IS NULL) ";
			if (!includeUnpublishedContractTypes)
				query += "AND ct.IsPublished = 1 ";
			query += "ORDER BY m.FriendlyName";

			mdd.Query<Map_MDD, EncounterLayer_MDD, MapAndEncounters>(query, (m, e) =>
			{
				var mae = foundMaps.Find(x => x.Map.MapID == m.MapID);
				if (mae == null)
				{
					mae = new MapAndEncounters(m);
					foundMaps.Add(mae);
				}

				mae.AddEncounter(e);

				return mae;
			}, new {ContractTypeID = contractTypeID}, splitOn: "MapID");

			return foundMaps;
		}

		/// <summary>
		/// Despite the mapName parameter, the match is on MapID. It returns the single matching map
		/// with its released encounters, or null when no row passes the filters.
		/// </summary>
		public static MapAndEncounters GetReleasedMapByName(this MetadataDatabase mdd, string mapName, bool checkOwnership)
		{
			List<MapAndEncounters> foundMaps = new List<MapAndEncounters>();

			string query;

			// The two branches differ only in the content pack joins and the owned-or-unpacked
			// condition. Everything else is the same.
			if (checkOwnership)
			{
				query = "SELECT m.*, el.* FROM EncounterLayer AS el " + "INNER JOIN ContractType as ct ON el.ContractTypeId = ct.ContractTypeId " + "INNER JOIN Map as m ON el.MapID = m.MapID " + "LEFT JOIN ContentPackItem as cpi ON m.MapID = cpi.ContentPackItemID " + "LEFT JOIN ContentPack as cp ON cpi.ContentPackID = cp.ContentPackID " + "WHERE el.IncludeInBuild = 1 AND m.IncludeInBuild = 1 AND m.MapID = @AllowedName " + "AND (cp.IsOwned=1 OR cp.IsOwned IS NULL) " + "AND ct.IsPublished = 1 " + "ORDER BY m.FriendlyName";
			}
			else
			{
				query = "SELECT m.*, el.* FROM EncounterLayer AS el " + "INNER JOIN ContractType as ct ON el.ContractTypeId = ct.ContractTypeId " + "INNER JOIN Map as m ON el.MapID = m.MapID " + "WHERE el.IncludeInBuild = 1 AND m.IncludeInBuild = 1 AND m.MapID = @AllowedName " + "AND ct.IsPublished = 1 " + "ORDER BY m.FriendlyName";
			}

			var results = mdd.Query<Map_MDD, EncounterLayer_MDD, MapAndEncounters>(
				query, (m, e) =>
				{
					MapAndEncounters mae = foundMaps.Find(x => x.Map.MapID == m.MapID);
					if (mae == null)
					{
						mae = new MapAndEncounters(m);
						foundMaps.Add(mae);
					}

					mae.AddEncounter(e);

					return mae;
				}, new {AllowedName = mapName}, splitOn: "MapID"
			);

			// MapID is matched by equality, so at most one MapAndEncounters entry is expected and
			// the first one is returned.
			if (foundMaps.Count > 0)
				return foundMaps[0];

			return null;
		}
		#endregion

		#region Map
		/*
		 * All of the maps, ordered by path
		 */
		public static List<Map_MDD> GetAllMaps(this MetadataDatabase mdd)
		{
			// Includes both released and excluded maps, sorted by MapPath.
			return mdd.Query<Map_MDD>("SELECT * FROM Map ORDER BY MapPath").ToList();
		}

		/*
		 * All of the released maps
		 */
		public static List<Map_MDD> GetReleasedMaps(this MetadataDatabase mdd)
		{
			return mdd.Query<Map_MDD>("SELECT * FROM Map WHERE IncludeInBuild=1").ToList();
		}

		/*
		 * All of the maps that are excluded from release
		 */
		public static List<Map_MDD> GetTestableMaps(this MetadataDatabase mdd)
		{
			return mdd.Query<Map_MDD>("SELECT * FROM Map WHERE IncludeInBuild=0").ToList();
		}

		/// <summary>
		/// Returns null when no map has this path. With checkOwnership, a map in an unowned content
		/// pack also gives null.
		/// </summary>
		public static Map_MDD GetMapByPath(this MetadataDatabase mdd, string path, bool checkOwnership = false)
		{
			string query;

			// SELECT * over the joins also returns content pack columns. Dapper fills Map_MDD only
			// from the columns whose names match its members.
			if (checkOwnership)
				query = "SELECT * FROM Map AS m " + "LEFT JOIN ContentPackItem as cpi ON m.MapID = cpi.ContentPackItemID " + "LEFT JOIN ContentPack as cp ON cpi.ContentPackID = cp.ContentPackID " + "WHERE MapPath=@MapPath AND(cp.IsOwned = 1 OR cp.IsOwned IS NULL)";
			else
				query = "SELECT * FROM Map WHERE MapPath=@MapPath";

			return mdd.Query<Map_MDD>(query, new {MapPath = path}).FirstOrDefault();
		}

		/// <summary>
		/// MapID is the key used by the update, delete and create helpers. Returns null when the ID
		/// is unknown.
		/// </summary>
		public static Map_MDD GetMapByID(this MetadataDatabase mdd, string mapID)
		{
			return mdd.Query<Map_MDD>("SELECT * FROM Map WHERE MapID=@MapID", new {MapID = mapID}).FirstOrDefault();
		}

		/// <summary>
		/// Maps PlayableState to the IncludeInBuild flag. Exclude gives an empty list with a
		/// warning, IncludeInBuild gives 1, and any other state gives 0.
		/// </summary>
		public static List<Map_MDD> GetMapsByPlayableState(this MetadataDatabase mdd, PlayableState playableState)
		{
			if (playableState == PlayableState.Exclude)
			{
				log.LogWarning("Exluded levels are not currently tracked in the MDD");
				return new List<Map_MDD>();
			}

			return mdd.Query<Map_MDD>("SELECT * FROM Map WHERE IncludeInBuild=@IncludeInBuild", new {IncludeInBuild = (playableState == PlayableState.IncludeInBuild ? 1 : 0)}).ToList();
		}

		public static Map_MDD GetOrCreateMap(this MetadataDatabase mdd, string path)
		{
			// The lookup skips the ownership check, so an existing map is found whether or not its
			// content pack is owned.
			Map_MDD map = mdd.GetMapByPath(path);
			if (map == null)
			{
				// The new MapID is the file name without its directory or extension. For example,
				// "Levels/foo.bar" gives "foo".
				string mapID = Path.GetFileNameWithoutExtension(path);
				// A new map starts blank: empty friendly name, biome and tag set, version 0,
				// excluded from the build, and weight 1. UpdateMap is expected to fill these in
				// later.
				mdd.Execute("INSERT INTO Map (MapID, FriendlyName, Version, BiomeSkinID, TagSetID, MapPath, IncludeInBuild, Weight) VALUES (@MapID, '', 0, '', '', @Path, 0, 1)", new {MapID = mapID, Path = path});
				// Re-reading by ID returns the row as stored, defaults included, rather than an
				// object built locally.
				map = mdd.GetMapByID(mapID);
			}

			return map;
		}

		/// <summary>
		/// Does nothing when no map has this ID. It never creates a map, so GetOrCreateMap must run
		/// first for new paths.
		/// </summary>
		public static void UpdateMap(this MetadataDatabase mdd, string mapID, string friendlyName, int releasedVersion, Biome.BIOMESKIN biome, TagSet tags, string path, bool includeInBuild, int weight)
		{
			Map_MDD map = mdd.GetMapByID(mapID);
			if (map != null)
			{
				var tagSetID = map.TagSetID;
				// A map without a tag set gets one whose ID is the map ID. An existing tag set is
				// updated in place, so its ID stays the same.
				if (string.IsNullOrEmpty(tagSetID))
					tagSetID = mdd.GetOrCreateTagSet(mapID, tags, TagSetType.Map).TagSetID;
				else
					mdd.UpdateTagSet(map.TagSetID, tags);

				// The biome skin row is created on demand, so the BiomeSkinID written below always
				// refers to an existing row.
				var biomeSkinID = mdd.GetOrCreateBiomeSkin(biome).BiomeSkinID;

				mdd.Execute("UPDATE Map SET FriendlyName=@FriendlyName, Version=@ReleasedVersion, BiomeSkinID=@BiomeSkinID, TagSetID=@TagSetID, IncludeInBuild=@IncludeInBuild, Weight=@Weight WHERE MapID=@MapID", new {FriendlyName = friendlyName, ReleasedVersion = releasedVersion, BiomeSkinID = biomeSkinID, TagSetID = tagSetID, IncludeInBuild = (includeInBuild ? 1 : 0), Weight = weight, MapID = mapID});
			}
		}

		public static void DeleteMap(this MetadataDatabase mdd, string mapID)
		{
			// The map's TagSetID is read before anything is deleted. Encounter layers and their
			// tag sets go next, and the Map row is deleted last.
			mdd.DeleteTagSet(mdd.GetMapByID(mapID).TagSetID);
			mdd.DeleteAllEncountersForMap(mapID);
			mdd.Execute("DELETE FROM Map WHERE MapID=@MapID", new {MapID = mapID});
		}

		public static int GetMapVersionByMapPath(this MetadataDatabase mdd, string mapPath)
		{
			// Version is cast down to int from the stored type.
			return (int) mdd.GetMapByPath(mapPath).Version;
		}

		public static void UpdateMapVersion(this MetadataDatabase mdd, string mapPath, int version)
		{
			// The Version<@Version condition only ever raises the version. With 3 stored, a call
			// with 2 or 3 changes nothing, and a call with 5 stores 5.
			mdd.Execute("UPDATE MAP SET Version=@Version WHERE MapPath=@MapPath AND Version<@Version", new {Version = version, MapPath = mapPath});
		}
		#endregion

		#region EncounterLayer
		/// <summary>
		/// Encounter layers are identified by the pair (MapID, EncounterLayerGUID). A new one gets
		/// the ID "mapID.guid", so map "m1" with GUID "g1" gives "m1.g1".
		/// </summary>
		public static EncounterLayer_MDD GetOrCreateEncounterLayer(this MetadataDatabase mdd, string mapID, string encounterGUID)
		{
			var toReturn = mdd.Query<EncounterLayer_MDD>("SELECT * FROM EncounterLayer WHERE MapID=@MapID AND EncounterLayerGUID=@EncounterLayerGUID", new {MapID = mapID, EncounterLayerGUID = encounterGUID}).FirstOrDefault();
			if (toReturn == null)
			{
				// We need to create a new Tag Set that is nominally empty
				string encounterLayerID = String.Format("{0}.{1}", mapID, encounterGUID);
				string tagSetID = encounterLayerID; //tagSetID == encLayerID for display / debugging purposes.
				// The empty tag set is created before the insert, so the new layer's TagSetID
				// already refers to an existing tag set.
				mdd.GetOrCreateTagSet(tagSetID, new TagSet(), TagSetType.Encounter);
				// New layers start with empty text, battle value 0, ContractTypeID 0 and
				// IncludeInBuild 0, so they stay out of every released query until updated.
				mdd.Execute("INSERT INTO EncounterLayer (EncounterLayerID, MapID, Name, FriendlyName, Description, BattleValue, ContractTypeID, EncounterLayerGUID, TagSetID, IncludeInBuild) VALUES (@EncounterLayerID, @MapID, '', '', '', 0, 0, @EncounterLayerGUID, @TagSetID, 0)", new {EncounterLayerID = encounterLayerID, MapID = mapID, EncounterLayerGUID = encounterGUID, TagSetID = tagSetID});

				toReturn = mdd.Query<EncounterLayer_MDD>("SELECT * FROM EncounterLayer WHERE EncounterLayerID=@EncounterLayerID", new {EncounterLayerID = encounterLayerID}).FirstOrDefault();
			}

			return toReturn;
		}

		/// <summary>
		/// Creates the layer first if needed, so an update for a new GUID both inserts the row and
		/// fills it in.
		/// </summary>
		public static void UpdateEncounterLayer(this MetadataDatabase mdd, string mapID, string encounterGUID, string name, string friendlyName, string description, int battleValue, int contractTypeID, TagSet tags, bool includeInBuild)
		{
			EncounterLayer_MDD el = mdd.GetOrCreateEncounterLayer(mapID, encounterGUID);
			if (el != null)
			{
				// The tag set is replaced through its own ID before the row update. Both steps use
				// the layer found or created above.
				mdd.UpdateTagSet(el.TagSetID, tags);
				mdd.Execute("UPDATE EncounterLayer SET " + " Name=@Name, FriendlyName=@FriendlyName, Description=@Description, BattleValue=@BattleValue, ContractTypeID=@ContractTypeID, IncludeInBuild=@IncludeInBuild" + " WHERE EncounterLayerID=@EncounterLayerID", new {EncounterLayerID = el.EncounterLayerID, Name = name, FriendlyName = friendlyName, Description = description, BattleValue = battleValue, ContractTypeID = contractTypeID, IncludeInBuild = includeInBuild});
			}
		}

		public static List<EncounterLayer_MDD> EncounterLayersForMap(this MetadataDatabase mdd, string mapID)
		{
			return mdd.Query<EncounterLayer_MDD>("SELECT * FROM EncounterLayer WHERE MapID=@MapID", new {MapID = mapID}).ToList();
		}

		public static List<EncounterLayer_MDD> ReleasedEncounterLayersForMap(this MetadataDatabase mdd, string mapID)
		{
			// The join with ContractType also drops layers whose ContractTypeID has no matching
			// contract type row.
			return mdd.Query<EncounterLayer_MDD>("SELECT el.* FROM EncounterLayer el " + "INNER JOIN ContractType ct on el.ContractTypeID = ct.ContractTypeID " + "WHERE el.MapID=@MapID AND el.IncludeInBuild=1 " + " AND ct.IsPublished=1 ", new {MapID = mapID}).ToList();
		}

		public static List<EncounterLayer_MDD> TestableEncounterLayersForMap(this MetadataDatabase mdd, string mapID)
		{
			// Testable layers are those excluded from the build, plus any whose contract type is
			// the one named INVALID_UNSET, even if they are included in the build.
			return mdd.Query<EncounterLayer_MDD>("SELECT * FROM EncounterLayer WHERE MapID=@MapID " + "AND (IncludeInBuild=0 OR ContractTypeID=(SELECT ContractTypeID FROM ContractType WHERE Name='INVALID_UNSET'))", new {MapID = mapID}).ToList();
		}

		public static List<EncounterLayer_MDD> GetEncountersWithUnpublishedContractTypes(this MetadataDatabase mdd, string mapID)
		{
			// Returns every layer of the map whose contract type is unpublished, whether or not
			// the layer itself is included in the build.
			return mdd.Query<EncounterLayer_MDD>("SELECT el.* FROM EncounterLayer el " + " INNER JOIN ContractType ct on el.ContractTypeID = ct.ContractTypeID " + " WHERE MapID=@MapID " + " AND ct.IsPublished=0 ", new {MapID = mapID}).ToList();
		}

		public static void DeleteAllEncountersForMap(this MetadataDatabase mdd, string mapID)
		{
			// Tag sets are deleted while the layer rows still exist, because their TagSetIDs can
			// only be read from those rows.
			foreach (var enc in mdd.EncounterLayersForMap(mapID))
				mdd.DeleteTagSet(enc.TagSetID);
			mdd.Execute("DELETE FROM EncounterLayer WHERE MapID=@MapID", new {MapID = mapID});
		}

		/// <summary>
		/// Removes each layer's tag set and then deletes all the given layers in one statement,
		/// matched by EncounterLayerID.
		/// </summary>
		public static void DeleteEncounterLayers(this MetadataDatabase mdd, List<EncounterLayer_MDD> encounters)
		{
			foreach (var encounter in encounters)
				mdd.DeleteTagSet(encounter.TagSetID);

			// Dapper expands the ID array into an IN list, so one DELETE removes every listed
			// layer.
			mdd.Execute("DELETE FROM EncounterLayer WHERE EncounterLayerID IN @EncounterLayerIDSet", new {EncounterLayerIDSet = encounters.ConvertAll(x => x.EncounterLayerID).ToArray()});
		}
		#endregion


		#region Contract Type Info
		/// <summary>
		/// Version is cast down to int from the value stored on the contract type.
		/// </summary>
		public static int GetContractTypeVersion(this MetadataDatabase mdd, int contractTypeID)
		{
			return (int) mdd.SelectContractTypeByID(contractTypeID).Version;
		}

		/// <summary>
		/// Like the map version update, this only raises the stored version and never lowers it.
		/// </summary>
		public static void UpdateContractTypeVersion(this MetadataDatabase mdd, int contractTypeID, int version)
		{
			var setString = "UPDATE ContractType SET Version=@Version WHERE ContractTypeId=@ContractTypeID AND Version < @Version";

			// The UPDATE runs through Query rather than Execute. It returns no rows to map.
			mdd.Query<ContractType_MDD>(setString, new {Version = version, ContractTypeID = contractTypeID});
		}
		#endregion


		#region Biome and Mood
		/// <summary>
		/// Moods are looked up by Name. Returns null when none matches.
		/// </summary>
		public static Mood_MDD GetMood(this MetadataDatabase mdd, string moodName)
		{
			return mdd.Query<Mood_MDD>("SELECT * FROM Mood WHERE Name=@MoodName", new {MoodName = moodName}).FirstOrDefault();
		}

		public static Mood_MDD GetOrCreateMood(this MetadataDatabase mdd, Rendering.Mood.MoodSettings moodSettings)
		{
			// Null settings produce null rather than a mood row.
			if (moodSettings == null)
			{
				return null;
			}

			var moodName = moodSettings.name;
			var mood = mdd.GetMood(moodName);
			if (mood == null)
			{
				// A mood's tag set uses the mood name as its ID, and the same name also becomes
				// MoodID and Name in the row.
				var tagSetID = mdd.GetOrCreateTagSet(moodName, moodSettings.moodTags, TagSetType.Mood).TagSetID;
				var friendlyName = moodSettings.GetFriendlyName();
				// The returned object is built in memory with the same values that are inserted
				// next, so a newly created mood is not read back from the database.
				mood = new Mood_MDD(moodName, moodName, friendlyName, tagSetID);
				mdd.Execute("INSERT INTO Mood (MoodID, Name, FriendlyName, TagSetID) VALUES (@MoodID, @Name, @FriendlyName, @MoodTagSetID)", new {MoodID = moodName, Name = moodName, FriendlyName = friendlyName, MoodTagSetID = tagSetID});
			}

			return mood;
		}

		public static BiomeSkin_MDD GetBiome(this MetadataDatabase mdd, Biome.BIOMESKIN biomeSkin)
		{
			// BiomeSkin rows are matched by the enum member's name, not its numeric value.
			string biomeName = biomeSkin.ToString();
			return mdd.Query<BiomeSkin_MDD>("SELECT * FROM BiomeSkin WHERE Name=@BiomeName", new {BiomeName = biomeName}).FirstOrDefault();
		}

		public static BiomeSkin_MDD GetBiomeForMapPath(this MetadataDatabase mdd, string mapPath)
		{
			// Returns null when the path is unknown or the map's BiomeSkinID matches no BiomeSkin
			// row.
			return mdd.Query<BiomeSkin_MDD>("SELECT bs.* FROM Map m INNER JOIN BiomeSkin bs ON m.BiomeSkinID=bs.BiomeSkinID " + "WHERE m.MapPath=@MapPath", new {MapPath = mapPath}).FirstOrDefault();
		}

		public static bool IsWaterIceForBiomeSkin(this MetadataDatabase mdd, Biome.BIOMESKIN biomeSkin)
		{
			var biome_mdd = mdd.GetBiome(biomeSkin);
			return biome_mdd.IsWaterIce;
		}

		/// <summary>
		/// Returns the existing BiomeSkin row for this enum value, or creates it from the biome
		/// asset together with its required-mood tag set.
		/// </summary>
		public static BiomeSkin_MDD GetOrCreateBiomeSkin(this MetadataDatabase mdd, Biome.BIOMESKIN biomeSkin)
		{
			string biomeName = biomeSkin.ToString();
			// The required-mood tag set ID is the enum name plus ".Required". For example, a
			// member named X gives "X.Required".
			string tagSetSuffix = string.Format("{0}.Required", biomeName);
			var biomeSkin_MDD = mdd.GetBiome(biomeSkin);
			if (biomeSkin_MDD == null)
			{
				Biome biome = null;
				// UNDEFINED has no biome asset to load, so it gets an empty tag set and biome
				// stays null.
				if (biomeSkin == Biome.BIOMESKIN.UNDEFINED)
				{
					// Empty TagSet for no skin selected
					mdd.GetOrCreateTagSet(tagSetSuffix, new TagSet(), TagSetType.BiomeRequiredMood);
				}
				else
				{
					biome = Biome.EDITORONLY_LoadBiomeFromBiomeSkin(biomeSkin);
					mdd.GetOrCreateTagSet(tagSetSuffix, biome.requiredMoodTags, TagSetType.BiomeRequiredMood);
				}

				// IsWaterIce is false for UNDEFINED, and otherwise comes from the loaded biome.
				var isWaterIce = biome != null ? biome.waterIsIce : false;

				// BiomeSkinID is the enum's numeric value. The row is keyed by that number but
				// looked up by name in GetBiome.
				biomeSkin_MDD = new BiomeSkin_MDD((long) biomeSkin, biomeName, tagSetSuffix, isWaterIce);
				// The ID is narrowed from long to int for the insert.
				mdd.Execute("INSERT INTO BiomeSkin (BiomeSkinID, Name, RequiredMoodTagSetID, IsWaterIce) VALUES (@BiomeSkinID, @Name, @RequiredMoodTagSetID, @IsWaterIce)", new {BiomeSkinID = (int) biomeSkin_MDD.BiomeSkinID, Name = biomeSkin_MDD.Name, RequiredMoodTagSetID = tagSetSuffix, IsWaterIce = isWaterIce});
			}

			return biomeSkin_MDD;
		}
		#endregion

		#region System Scenes
		public static List<SystemScene_MDD> GetAllSystemScenes(this MetadataDatabase mdd)
		{
			// Returns every registered scene row, in no particular order.
			return mdd.Query<SystemScene_MDD>("SELECT * FROM SystemScene").ToList();
		}

		public static bool ContainsSystemScene(this MetadataDatabase mdd, string path)
		{
			// True only when exactly one row has the path. Zero rows or several duplicate rows
			// both give false.
			return mdd.Query<SystemScene_MDD>("SELECT * FROM SystemScene WHERE Path=@Path", new {Path = path}).Count() == 1;
		}

		public static void AddSystemScene(this MetadataDatabase mdd, string path)
		{
			if (!mdd.ContainsSystemScene(path))
			{
				// The scene ID is the file name without its directory or extension, as with map
				// IDs.
				string sceneID = Path.GetFileNameWithoutExtension(path);
				mdd.Execute("INSERT INTO SystemScene (SystemSceneID, Path) VALUES (@SystemSceneID, @Path)", new {SystemSceneID = sceneID, Path = path});
			}
		}

		public static void RemoveSystemScene(this MetadataDatabase mdd, string path)
		{
			// When it runs, the DELETE removes every row with this path.
			if (mdd.ContainsSystemScene(path))
			{
				mdd.Execute("DELETE FROM SystemScene WHERE Path=@Path", new {Path = path});
			}
		}

		public static SystemScene_MDD TryGetSystemSceneByPath(this MetadataDatabase mdd, string path)
		{
			// Returns null when no scene has this path, or the first of several rows with the same
			// path.
			return mdd.Query<SystemScene_MDD>("SELECT * FROM SystemScene WHERE Path=@Path", new {Path = path}).FirstOrDefault();
		}
		#endregion
	}
}
