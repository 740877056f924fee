/*
 * Builds a text table that shows, for each tag, how many events and options require it, exclude
 * it, award it or remove it. AddTag must run for a name before any Set method for that name,
 * because the setters look the row up in the dictionary. The list keeps the rows in insertion
 * order for output.
 */
using System.Collections.Generic;
using System.Text;

namespace BattleTech.Data
{
	public class TagEventSummaryReport
	{
		public List<EventTagCountRow> eventTagCountRowList = new List<EventTagCountRow>();

		public Dictionary<string, EventTagCountRow> tagNameToEventTagRowDict = new Dictionary<string, EventTagCountRow>();

		public void AddTag(Tag_MDD tag)
		{
			EventTagCountRow eventTagCountRow = new EventTagCountRow(tag);
			// Adding the same name twice replaces the dictionary entry, but both rows stay in the
			// list and are printed.
			tagNameToEventTagRowDict[tag.Name] = eventTagCountRow;
			eventTagCountRowList.Add(eventTagCountRow);
		}

		public void SetEventsRequiringTagCount(string tagName, int count)
		{
			// Throws KeyNotFoundException if tagName was never added.
			tagNameToEventTagRowDict[tagName].eventsRequiringTagCount = count;
		}

		public void SetEventsExcludedByTagCount(string tagName, int count)
		{
			tagNameToEventTagRowDict[tagName].eventsExcludedByTagCount = count;
		}

		public void SetOptionsRequiringTagCount(string tagName, int count)
		{
			tagNameToEventTagRowDict[tagName].optionsRequiringTagCount = count;
		}

		public void SetOptionsExcludedByTagCount(string tagName, int count)
		{
			tagNameToEventTagRowDict[tagName].optionsExcludedByTagCount = count;
		}

		public void SetPotentialAwardedTagCount(string tagName, int count)
		{
			tagNameToEventTagRowDict[tagName].eventsAwardingTagCount = count;
		}

		public void SetPotentialRemovedTagCount(string tagName, int count)
		{
			tagNameToEventTagRowDict[tagName].eventsRemovingTagCount = count;
		}

		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			// The header comes from the same row type, so its columns line up with each row.
			stringBuilder.AppendLine(EventTagCountRow.GetHeaderRow());
			foreach (EventTagCountRow eventTagCountRow in eventTagCountRowList)
			{
				stringBuilder.AppendLine(eventTagCountRow.ToString());
			}
			return stringBuilder.ToString();
		}
	}
}
