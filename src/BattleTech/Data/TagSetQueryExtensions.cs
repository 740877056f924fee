/*
 * Finds rows of a given kind (encounter layers, pilots, units, lances, moods) whose tag set meets
 * the required and excluded tag lists. The lookup has two steps: GetTagSetWithRequiredTags picks
 * the matching TagSet rows, then a second query selects rows from the named table whose TagSetID
 * is among them. Optional ownership filtering left-joins the content-pack tables on an ID column
 * the caller names. Unit matches are then pruned in memory by appearance date and company tags.
 */
using BattleTech;
using BattleTech.Data;
using BattleTech.UI;
using Dapper;
using System;
using System.Collections.Generic;
using System.Linq;
using ZENVORIA.Collections;
using UnityEngine;

namespace BattleTech.Data
{
    public static class TagSetQueryExtensions
    {
        /// <summary>
        /// tableName and orderByText are pasted straight into the SQL text, so they must be fixed,
        /// valid SQL fragments; only the tag set IDs go in as a parameter. Dapper expands the ID
        /// array into the IN list, and an empty match list yields no rows.
        /// </summary>
        public static List<DataBaseType> GetMatchingDataByTagSet<DataBaseType>(this MetadataDatabase mdd, TagSetType tagSetType, ZENVORIA.Collections.TagSet requiredTags, ZENVORIA.Collections.TagSet excludedTags, string tableName, string orderByText = "")
        {
            var tagSetList = mdd.GetTagSetWithRequiredTags(tagSetType, requiredTags, excludedTags);

            string queryText = string.Format("SELECT r.* FROM {0} as r WHERE r.TagSetID in @TagSetId {1}",
                tableName, orderByText);

            var matchingRows = mdd.Query<DataBaseType>(queryText, new { TagSetId = tagSetList.Select(x => x.TagSetID).ToArray() }).ToList();            
            return matchingRows;
        }

        public static List<DataBaseType> GetMatchingDataByTagSet<DataBaseType>(this MetadataDatabase mdd, TagSetType tagSetType, ZENVORIA.Collections.TagSet requiredTags, ZENVORIA.Collections.TagSet excludedTags, string tableName, string orderByText,bool checkOwnership, string tableEntryId)
        {
            var tagSetList = mdd.GetTagSetWithRequiredTags(tagSetType, requiredTags, excludedTags);

            string queryText;
            // Without ownership this builds the same query as the overload above. With ownership,
            // tableEntryId names the column of tableName that is joined to ContentPackItemID. Rows
            // outside any content pack (cp.IsOwned NULL) are kept along with owned ones.
            if (!checkOwnership)
                queryText = string.Format("SELECT r.* FROM {0} as r WHERE r.TagSetID in @TagSetId {1}",
                    tableName, orderByText);
            else
                queryText = string.Format("SELECT r.* FROM {0} as r LEFT JOIN ContentPackItem as cpi ON r.{1} = cpi.ContentPackItemID LEFT JOIN ContentPack as cp ON cpi.ContentPackID = cp.ContentPackID WHERE r.TagSetID in @TagSetId {2} AND(cp.IsOwned = 1 OR cp.IsOwned IS NULL)",
                    tableName, tableEntryId,orderByText);

            var matchingRows = mdd.Query<DataBaseType>(queryText, new { TagSetId = tagSetList.Select(x => x.TagSetID).ToArray() }).ToList();
            return matchingRows;
        }

        public static List<EncounterLayer_MDD> GetMatchingEncounterLayers(this MetadataDatabase mdd
            , ZENVORIA.Collections.TagSet requiredTags, ZENVORIA.Collections.TagSet excludedTags)
        {
            // Encounter layers, like moods, never get the ownership filter, because they call the
            // overload that lacks it.
            return mdd.GetMatchingDataByTagSet<EncounterLayer_MDD>(TagSetType.Encounter, requiredTags, excludedTags, "EncounterLayer");
        }

        public static List<PilotDef_MDD> GetMatchingPilotDefs(this MetadataDatabase mdd, ZENVORIA.Collections.TagSet requiredTags, ZENVORIA.Collections.TagSet excludedTags, bool checkOwnership)
        {
            return mdd.GetMatchingDataByTagSet<PilotDef_MDD>(TagSetType.PilotDef, requiredTags, excludedTags, "PilotDef","", checkOwnership, "PilotDefID");
        }

        /// <summary>
        /// Returns false, after logging a warning, when either enabled check rejects the unit. Each
        /// check runs only if its DebugBridge flag is on and its input (date or company tags) is
        /// supplied, so passing null skips that check.
        /// </summary>
        public static bool CanRandomlySelectUnitDef(this MetadataDatabase mdd,UnitDef_MDD unitDef, DateTime? currentDate, ZENVORIA.Collections.TagSet companyTags)
        {
            // If enabled, enforce the currentDate and MinAppearanceDate
            if(currentDate.HasValue && DebugBridge.EnforceMinAppearnceDateForUnits)
            {
                DateTime currDateVal = currentDate.Value;
                DateTime? unitMinDateVal = unitDef.GetDate();
                // A unit with no minimum appearance date passes this check. Otherwise, a current
                // date even one day earlier than the unit's date rejects it.
                if(unitMinDateVal.HasValue && currDateVal < unitMinDateVal.GetValueOrDefault())
                {
                    Debug.LogWarning(string.Format("Rejecting unit [{0}] because currentDate[{1}] < MinAppearanceDate[{2}]", unitDef.UnitDefID, currentDate.Value, unitDef.GetDate()));
                    return false;
                }
            }
            
            if(companyTags != null && DebugBridge.EnforceRequiredCompanyTagsForUnits)
            {
                // The company must hold every tag the unit requires; extra company tags have no
                // effect.
                if(!companyTags.ContainsAll(unitDef.GetRequiredToSpawnCompanyTagSet()))
                {
                    Debug.LogWarning(string.Format("Rejecting unit [{0}] because CompanTags[{1}] did not include all the required Tags[{2}]", unitDef.UnitDefID, companyTags, unitDef.GetRequiredToSpawnCompanyTagSet()));
                    return false;
                }
            }
            return true;
        }

        public static List<UnitDef_MDD> GetMatchingUnitDefs(this MetadataDatabase mdd, ZENVORIA.Collections.TagSet requiredTags, ZENVORIA.Collections.TagSet excludedTags, bool checkOwnership, DateTime? currentDate, ZENVORIA.Collections.TagSet companyTags)
        {
            // Tag and ownership filtering happen in SQL. The date and company-tag checks then run
            // per row in memory and remove every unit that CanRandomlySelectUnitDef rejects.
            var matchingUnitDefs = mdd.GetMatchingDataByTagSet<UnitDef_MDD>(TagSetType.UnitDef, requiredTags, excludedTags, "UnitDef", "", checkOwnership, "UnitDefID");

            // Filter out units that this company shouldn't use
            matchingUnitDefs.RemoveAll(unitDef => { return !mdd.CanRandomlySelectUnitDef(unitDef, currentDate, companyTags); });



            return matchingUnitDefs;
        }

        public static List<LanceDef_MDD> GetMatchingLanceDefs(this MetadataDatabase mdd, ZENVORIA.Collections.TagSet requiredTags, ZENVORIA.Collections.TagSet excludedTags, bool checkOwnership)
        {
            return mdd.GetMatchingDataByTagSet<LanceDef_MDD>(TagSetType.LanceDef, requiredTags, excludedTags, "LanceDef","",checkOwnership, "LanceDefID");
        }

        public static List<Mood_MDD> GetMatchingMoods(this MetadataDatabase mdd, ZENVORIA.Collections.TagSet requiredTags, ZENVORIA.Collections.TagSet excludedTags)
        {
            // Moods are sorted by FriendlyName. The other wrappers pass an empty order clause, so
            // their row order is whatever the database returns.
            return mdd.GetMatchingDataByTagSet<Mood_MDD>(TagSetType.Mood, requiredTags, excludedTags, "Mood", "ORDER BY FriendlyName");
        }
    }
}
