/*
 * Describes one map file for a report: the name comes from the file path and the rest from the
 * map's metadata entry, with placeholder values when no entry exists.
 */
using System.Collections.Generic;
using UnityEngine;
using static Utilities;

namespace BattleTech.Data
{
   public class MapReportRow
   {
      public static readonly string mapRowFormat = "{0, -40}| {1, -40}| {2, -20}| {3}";
      public string name;
      public string friendlyName;
      public int version;
      public Biome.BIOMESKIN biome;
      public bool includeInBuild;

      public Map_MDD map;
      public List<EncounterReportRow> encounterReportRowList = new List<EncounterReportRow>();

      public MapReportRow(Map_MDD map, string mapPath)
      {
         this.map = map;
         // The name always comes from mapPath, so a row exists even for a map missing from the
         // database.
         name = PathUtils.GetFilenameWithoutExtension(mapPath);

         if( map != null )
         {
            friendlyName = map.FriendlyName;
            version = (int) map.Version;
            biome = map.BiomeSkinEntry.BiomeSkin;
            includeInBuild = map.IncludeInBuild;
         }
         else
         {
            // Without a database entry the row is marked as not included with biome UNDEFINED,
            // while version stays at 0.
            friendlyName = "MAP NOT IN MDDB";
            biome = Biome.BIOMESKIN.UNDEFINED;
            includeInBuild = false;
         }
      }

      public static string GetHeaderRow()
      {
         return string.Format(mapRowFormat, 
            "     MAP PATH", 
            "     FRIENDLY NAME", 
            "     BIOME",
            "INCLUDE IN BUILD");
      }

      public override string ToString()
      {
         return string.Format(mapRowFormat,
            name,
            friendlyName,
            biome,
            includeInBuild);
      }

   }
}
