/*
 * Collects map report rows and renders them as a text table: a header line followed by one line
 * per row in list order.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace BattleTech.Data
{
   public class MapReport
   {
      public List<MapReportRow> mapReportRowList = new List<MapReportRow>();
      public override string ToString()
      {
         StringBuilder sb = new StringBuilder();
         sb.AppendLine(MapReportRow.GetHeaderRow());
         foreach( var mrr in mapReportRowList )
         {
            sb.AppendLine(mrr.ToString());
         }

         return sb.ToString();
      }
   }
}
