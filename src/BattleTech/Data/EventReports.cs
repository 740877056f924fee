/*
 * Builds text reports about how simulation events use tags by querying the metadata database. The
 * summary report counts, per tag, the event defs whose required, excluded, option-required,
 * option-excluded, awarded or removed tag sets contain it. The unreachable report uses that
 * summary to list events requiring a tag that no event awards, skipping tags named in an ignore
 * file. Each Export method builds its report, writes the text to a path and returns the report.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace BattleTech.Data
{
   public static class EventReports
   {
      public static readonly string tagEventSummaryReportPath = "Reports/TagEventSummaryReport.txt";
      public static readonly string unreachableEventsReport_IgnoreTagsPath = "Reports/UnreachableEventsReport_IgnoreTags.txt";
      public static readonly string unreachableEventsReportPath = "Reports/UnreachableEventsReport.txt";

      /// <summary>
      /// Column names are spliced into SQL text with string.Format, so only identifier-like names
      /// pass: "AllAwardedTagsTagSetID" matches, while a name with a space, quote or semicolon
      /// fails.
      /// </summary>
      private static readonly Regex columnNamePattern = new Regex("^[A-Za-z_][A-Za-z0-9_]*$");

      private static bool IsValidColumnName(string columnName)
      {
         return !string.IsNullOrEmpty(columnName) && columnNamePattern.IsMatch(columnName);
      }

      public static UnreachableEventReport GetUnreachableEventReport(this MetadataDatabase mdd)
      {
         UnreachableEventReport report = new UnreachableEventReport();
         TagEventSummaryReport eventSummaryReport = mdd.GetTagEventSummaryReport();

         // load ignore tag list
         List<string> ignoreTagList = new List<string>(File.ReadAllLines(unreachableEventsReport_IgnoreTagsPath));

         // Only events whose required-tags column joins to at least one tag row are visited.
         foreach( var eventDefIDRow in mdd.GetEventDefIDListWithTags("AllRequiredTagsTagSetID") )
         {
            UnreachableEventRow unreachableEventRow = new UnreachableEventRow( eventDefIDRow.eventDefID );
            var eventDef = mdd.GetEventDef(eventDefIDRow.eventDefID);

            foreach (var tag in mdd.GetTagSetTagsForSet(eventDef.AllRequiredTagsTagSetID))
            {
               if( !ignoreTagList.Contains(tag.TagName) )
               {
                  // A required tag counts as missing when its summary row shows zero events
                  // awarding it.
                  if (eventSummaryReport.tagNameToEventTagRowDict[tag.TagName].eventsAwardingTagCount == 0)
                  {
                     unreachableEventRow.AddMissingTag(tag.TagName);
                  }
               }
            }

            // Events whose required tags are all awarded, or whose only missing tags are ignored,
            // are left out.
            if( unreachableEventRow.missingTagList.Count > 0 )
            {
               report.AddUnreachableEvent(unreachableEventRow);
            }
         }

         return report;
      }

      public static TagEventSummaryReport GetTagEventSummaryReport(this MetadataDatabase mdd)
      {
         TagEventSummaryReport tagEventReport = new TagEventSummaryReport();

         // Every known tag is added before any count is set.
         foreach( var tag in mdd.GetAllTags() )
         {
            tagEventReport.AddTag(tag);
         }

         // Each pass runs the same query on a different EventDef column; a tag absent from a
         // query's result keeps the count its row already had.
         foreach( var tagCountRow in mdd.GetEventDefCountsForTagSet("AllRequiredTagsTagSetID") )
         {
            tagEventReport.SetEventsRequiringTagCount(tagCountRow.tagName, tagCountRow.tagCount);
         }

         foreach (var tagCountRow in mdd.GetEventDefCountsForTagSet("AllExcludedTagsTagSetID"))
         {
            tagEventReport.SetEventsExcludedByTagCount(tagCountRow.tagName, tagCountRow.tagCount);
         }

         foreach (var tagCountRow in mdd.GetEventDefCountsForTagSet("AllOptionRequiredTagsTagSetID"))
         {
            tagEventReport.SetOptionsRequiringTagCount(tagCountRow.tagName, tagCountRow.tagCount);
         }

         foreach (var tagCountRow in mdd.GetEventDefCountsForTagSet("AllOptionExcludedTagsTagSetID"))
         {
            tagEventReport.SetOptionsExcludedByTagCount(tagCountRow.tagName, tagCountRow.tagCount);
         }

         foreach (var tagCountRow in mdd.GetEventDefCountsForTagSet("AllAwardedTagsTagSetID"))
         {
            tagEventReport.SetPotentialAwardedTagCount(tagCountRow.tagName, tagCountRow.tagCount);
         }

         foreach (var tagCountRow in mdd.GetEventDefCountsForTagSet("AllRemovedTagsTagSetID"))
         {
            tagEventReport.SetPotentialRemovedTagCount(tagCountRow.tagName, tagCountRow.tagCount);
         }

         return tagEventReport;
      }

      /// <summary>
      /// For each tag, counts the event defs whose given column points to a tag set containing it;
      /// for example, a tag in the required sets of three events gets TagCount 3. Tags matching no
      /// event are absent from the result, and an invalid column name returns an empty list without
      /// querying.
      /// </summary>
      public static List<TagCountRow> GetEventDefCountsForTagSet(this MetadataDatabase mdd, string tagSetColumnName)
      {
         if (!IsValidColumnName(tagSetColumnName))
         {
            return new List<TagCountRow>();
         }

         string sqlStatement = string.Format(@"SELECT tst.TagName AS 'TagName', COUNT(ed.EventDefID) AS TagCount 
FROM TagSetTag tst
INNER JOIN EventDef ed
ON tst.TagSetID = ed.{0}
GROUP BY tst.TagName;", tagSetColumnName);
         return mdd.Query<TagCountRow>(sqlStatement).ToList();
      }
      
      public static TagEventSummaryReport ExportTagEventSummaryReport(this MetadataDatabase mdd)
      {
         return mdd.ExportTagEventSummaryReport(tagEventSummaryReportPath);
      }

      /// <summary>
      /// The parameter hides the static field of the same name, so the caller's path is used here.
      /// </summary>
      public static TagEventSummaryReport ExportTagEventSummaryReport(this MetadataDatabase mdd, string tagEventSummaryReportPath)
      {
         TagEventSummaryReport tagEventReport = mdd.GetTagEventSummaryReport();
         string resultString = tagEventReport.ToString();

         // Any existing file at the path is deleted and replaced by the new report text.
         if (File.Exists(tagEventSummaryReportPath))
         {
            File.Delete(tagEventSummaryReportPath);
         }

         File.WriteAllText(tagEventSummaryReportPath, resultString);

         return tagEventReport;
      }

      public static List<EventDefIDRow> GetEventDefIDListWithTags(this MetadataDatabase mdd, string tagSetColumnName)
      {
         if (!IsValidColumnName(tagSetColumnName))
         {
            return new List<EventDefIDRow>();
         }

         // DISTINCT lists each event once even when its tag set holds several tags, sorted by ID.
         string sqlStatement = string.Format(@"SELECT DISTINCT ed.EventDefID 
FROM EventDef ed 
INNER JOIN TagSetTag tst 
ON ed.{0} = tst.TagSetID 
ORDER BY ed.EventDefID;", tagSetColumnName);
         return mdd.Query<EventDefIDRow>(sqlStatement).ToList();
      }


      public static UnreachableEventReport ExportUnreachableEventsReport(this MetadataDatabase mdd)
      {
         return mdd.ExportUnreachableEventsReport(unreachableEventsReportPath);
      }

      /// <summary>
      /// As with the summary export, the parameter hides the static path field.
      /// </summary>
      public static UnreachableEventReport ExportUnreachableEventsReport(this MetadataDatabase mdd, string unreachableEventsReportPath)
      {
         UnreachableEventReport unreachableEventReport = mdd.GetUnreachableEventReport();
         string resultString = unreachableEventReport.ToString();

         if (File.Exists(unreachableEventsReportPath))
         {
            File.Delete(unreachableEventsReportPath);
         }

         File.WriteAllText(unreachableEventsReportPath, resultString);

         return unreachableEventReport;
      }

   }
}
