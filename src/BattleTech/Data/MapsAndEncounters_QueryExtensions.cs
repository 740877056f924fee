/*
 * Builds map and encounter reports from the metadata database, and looks up the moods a biome
 * supports. ExportMapReport fixes a list of story map paths and passes it to GetMapReport.
 * GetMapReport puts rows for those paths first, followed by every other map in the database.
 * ExportMapReport then writes the report's ToString text to a file, replacing any earlier file.
 * GetEncounterReport gives one row to each encounter layer of each map. None of the methods keep
 * state between calls; the default output path is the only shared value.
 */
using System;
using System.Collections.Generic;
using System.IO;



namespace BattleTech.Data {
	public static class MapsAndEncounters_QueryExtensions {
		/// <summary>
		/// A relative path, so the file is resolved against the process's current working
		/// directory.
		/// </summary>
		public static readonly string mapReportPath = "Reports/MapReport.txt";
		/// <summary>
		/// Adds the caller's extra tags to the TagSet object read from the biome entry's required
		/// mood tags. That combined set is passed as the first argument to GetMatchingMoods, with a
		/// new empty TagSet as the second.
		/// </summary>
		public static List<Mood_MDD> GetSupportedMoodsForBiome(this MetadataDatabase mdd, Biome.BIOMESKIN biomeSkin, ZENVORIA.Collections.TagSet additionalRequiredTags) {
			ZENVORIA.Collections.TagSet tagSet = mdd.GetBiome(biomeSkin).RequiredMoodTagSetEntry.TagSet;
			tagSet.AddRange(additionalRequiredTags);
			return mdd.GetMatchingMoods(tagSet, new ZENVORIA.Collections.TagSet());
		}

		public static MapReport GetMapReport(this MetadataDatabase mdd, List<string> mapPathList) {
			MapReport report = new MapReport();
			// Listed paths come first, in the caller's order. A path given twice gets two rows,
			// because nothing here removes duplicates.
			foreach (string mapPath in mapPathList) {
				Map_MDD map = mdd.GetMapByPath(mapPath, false);
				MapReportRow reportRow = new MapReportRow(map, mapPath);
				report.mapReportRowList.Add(reportRow);
			}
			// The remaining database maps follow. List.Contains compares whole strings exactly and
			// case-sensitively, so a map whose MapPath differs from a listed path only in letter
			// case gets a second row.
			foreach (Map_MDD map in mdd.GetAllMaps()) {
				if (!mapPathList.Contains(map.MapPath)) {
					MapReportRow reportRow = new MapReportRow(map, map.MapPath);
					report.mapReportRowList.Add(reportRow);
				}
			}
			return report;
		}

		public static EncounterReport GetEncounterReport(this MetadataDatabase mdd) {
			EncounterReport report = new EncounterReport();
			// Flattens all maps into one row per encounter layer. A map with no encounter layers
			// adds no rows, and the rows keep the order in which maps and layers are enumerated.
			foreach (MapAndEncounters mapAndEncounters in mdd.GetAllMapsAndEncounters()) {
				foreach (EncounterLayer_MDD encounterLayer in mapAndEncounters.Encounters) {
					EncounterReportRow row = new EncounterReportRow(encounterLayer);
					report.encounterReportRowList.Add(row);
				}
			}
			return report;
		}

		public static MapReport ExportMapReport(this MetadataDatabase mdd) {
			return ExportMapReport(mdd, mapReportPath);
		}

		public static MapReport ExportMapReport(this MetadataDatabase mdd, string mapReportPath) {
			List<string> mapPathList = new List<string>();
			mapPathList.Add("Assets/Level Design/Maps/mapStory_StoryEncounter1a_vHigh/mapStory_StoryEncounter1a_vHigh.unity");
			mapPathList.Add("Assets/Level Design/Maps/mapStory_StoryEncounter1b_vHigh/mapStory_StoryEncounter1b_vHigh.unity");
			mapPathList.Add("Assets/Level Design/Maps/MapStory_StoryEncounter2_aDes/MapStory_StoryEncounter2_aDes.unity");
			mapPathList.Add("Assets/Level Design/Maps/mapStory_StoryEncounter3_mMoon/mapStory_StoryEncounter3_mMoon.unity");
			mapPathList.Add("Assets/Level Design/Maps/mapStory_StoryEncounter4_iGlc/mapStory_StoryEncounter4_iGlc.unity");
			mapPathList.Add("Assets/Level Design/Maps/mapStory_StoryEncounter5_iGlc/mapStory_StoryEncounter5_iGlc.unity");
			mapPathList.Add("Assets/Level Design/Maps/mapStory_StoryEncounter6_iGlc/mapStory_StoryEncounter6_iGlc.unity");
			mapPathList.Add("Assets/Level Design/Maps/mapStory_StoryEncounter6b_iGlc/mapStory_StoryEncounter6b_iGlc.unity");
			mapPathList.Add("Assets/Level Design/Maps/mapStory_storyEncounter7_vLow/mapStory_storyEncounter7_vLow.unity");
			mapPathList.Add("Assets/Level Design/Maps/MapStory_StoryEncounter8_vHigh/MapStory_StoryEncounter8_vHigh.unity");
			mapPathList.Add("Assets/Level Design/Maps/mapStory_StoryEncounter9_vHigh/mapStory_StoryEncounter9_vHigh.unity");
			mapPathList.Add("Assets/Level Design/Maps/mapRestoration_Panzyr_iGlc/mapRestoration_Panzyr_iGlc.unity");
			MapReport report = mdd.GetMapReport(mapPathList);
			string reportString = report.ToString();
			// Removes any earlier report before writing. File.WriteAllText throws if the Reports
			// directory does not exist, and this method does not create it.
			if (File.Exists(mapReportPath)) {
				File.Delete(mapReportPath);
			}
			File.WriteAllText(mapReportPath, reportString);
			return report;
		}
	}
}
