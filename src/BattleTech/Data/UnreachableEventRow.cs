/*
 * Formats one event ID with its missing tags as a text line. The header uses the same format
 * string, so the columns align.
 */
using System.Collections.Generic;

namespace BattleTech.Data
{
	public class UnreachableEventRow
	{
		/// <summary>
		/// Left-aligns the ID in a 45-character column. A longer ID is not cut off and pushes the
		/// separator to the right.
		/// </summary>
		public static readonly string rowFormat = "{0,-45}| {1}";

		public string eventDefID;

		public List<string> missingTagList = new List<string>();

		public UnreachableEventRow(string eventDefID)
		{
			this.eventDefID = eventDefID;
		}

		public static string GetHeaderRow()
		{
			return string.Format(rowFormat, "     EventDef", "     MISSING TAGS");
		}

		public override string ToString()
		{
			// An empty tag list leaves the second column blank.
			string text = string.Join(" | ", missingTagList.ToArray());
			return string.Format(rowFormat, eventDefID, text);
		}

		public void AddMissingTag(string tag)
		{
			missingTagList.Add(tag);
		}
	}
}
