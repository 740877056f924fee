/*
 * Builds one report row from an encounter layer by copying its contract type, names and map ID,
 * looking up the map's biome in the metadata database, and classifying the map by its ID. Rows
 * format into left-aligned padded columns.
 */
using System;
using UnityEngine;

namespace BattleTech.Data
{
   public class EncounterReportRow
   {
      /// <summary>
      /// Columns 0 to 3 are padded to 40 characters and columns 4 and 5 to 20, while the last is
      /// unpadded; longer values are not cut short.
      /// </summary>
      public static readonly string mapRowFormat = "{0, -40}| {1, -40}| {2, -40}| {3, -40}| {4, -20}| {5, -20}| {6}";
      public EncounterLayer_MDD encounterLayer;
      public ContractType_MDD contractTypeRow;
      public string name;
      public string friendlyName;
      public string mapID;
      public Biome.BIOMESKIN biome;
      public string mapType;
      public bool includeInBuild;

      public EncounterReportRow(EncounterLayer_MDD encounterLayer)
      {
         this.encounterLayer = encounterLayer;

         contractTypeRow = encounterLayer.ContractTypeRow;
         name = encounterLayer.Name;
         friendlyName = encounterLayer.FriendlyName;
         mapID = encounterLayer.MapID;

         // The map must be found here, since its BiomeSkinID is read with no null check and cast
         // straight to the enum.
         var map = MetadataDatabase.Instance.GetMapByID(encounterLayer.MapID);
         biome = (Biome.BIOMESKIN)map.BiomeSkinID;
         mapType = GetMapType(mapID);

         includeInBuild = encounterLayer.IncludeInBuild;
      }

      public static string GetMapType( string mapName )
      {
         // The checks run in this order on the lower-cased name and the first hit wins, so
         // "Story_Arena01" yields "Arena"; a name containing none of the words yields "General".
         if( mapName.ToLower().Contains("arena") )
         {
            return "Arena";
         }
         else if (mapName.ToLower().Contains("restoration"))
         {
            return "Restoration";
         }
         else if (mapName.ToLower().Contains("story"))
         {
            return "Story";
         }
         else
         {
            return "General";
         }
      }

      public static string GetHeaderRow()
      {
         return string.Format(mapRowFormat,
            "   ENCOUNTER TYPE",
            "     NAME",
            "     FRIENDLY NAME",
            "           MAP",
            "     BIOME",
            "    MAP TYPE",
            "INCLUDE IN BUILD");
      }

      public override string ToString()
      {
         return string.Format(mapRowFormat,
            contractTypeRow.Name,
            name,
            friendlyName,
            mapID,
            biome,
            mapType,
            includeInBuild);
      }

   }
}
