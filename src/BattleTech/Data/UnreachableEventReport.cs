/*
 * Collects rows for unreachable events and renders them as a header line followed by one line per
 * row, in the order the rows were added. Duplicate rows are kept.
 */
using System.Collections.Generic;
using System.Text;

namespace BattleTech.Data
{
	public class UnreachableEventReport
	{
		public List<UnreachableEventRow> unreachableReportRowList = new List<UnreachableEventRow>();

		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendLine(UnreachableEventRow.GetHeaderRow());
			foreach (UnreachableEventRow unreachableReportRow in unreachableReportRowList)
			{
				stringBuilder.AppendLine(unreachableReportRow.ToString());
			}
			return stringBuilder.ToString();
		}

		public void AddUnreachableEvent(UnreachableEventRow unreachableEventRow)
		{
			unreachableReportRowList.Add(unreachableEventRow);
		}
	}
}
