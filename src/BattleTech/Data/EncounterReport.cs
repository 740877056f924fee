/*
 * Collects encounter report rows and renders them as a fixed-width text table with the header
 * first; each sort method replaces the row list with a newly ordered copy.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace BattleTech.Data
{
   public class EncounterReport
   {
      public List<EncounterReportRow> encounterReportRowList = new List<EncounterReportRow>();
      public override string ToString()
      {
         StringBuilder sb = new StringBuilder();
         sb.AppendLine(EncounterReportRow.GetHeaderRow());
         foreach( var err in encounterReportRowList )
         {
            sb.AppendLine(err.ToString());
         }

         return sb.ToString();
      }

      public void SortByMapTypeThenContracTypeThenName()
      {
         // Orders by map type string, then contract type name, then encounter name, each with the
         // default string comparer.
         encounterReportRowList = encounterReportRowList.OrderBy(err => err.mapType).ThenBy(err => err.contractTypeRow.Name).ThenBy(err => err.name).ToList();
      }

      public void SortByMap()
      {
         encounterReportRowList = encounterReportRowList.OrderBy(err => err.mapType).OrderBy(err => err.mapID).ThenBy(err => err.contractTypeRow.Name).ThenBy(err => err.name).ToList();
      }
   }
}
