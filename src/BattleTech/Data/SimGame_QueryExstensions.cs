/*
 * Builds SQL queries over the metadata database for contracts and event definitions, and Dapper
 * maps the rows into Contract_MDD and EventDef_MDD lists. Every contract query joins ContractType
 * so that it can filter on whether the contract type is published; in the two by-type queries that
 * filter can be switched off. Several queries add the same optional filter that drops contracts
 * excluded from procedural generation. The ownership variants left-join the content-pack tables,
 * so contracts outside any pack are kept along with those from owned packs. The methods share no
 * state, and each call runs one query.
 */
using System.Collections.Generic;
using BattleTech;
using Dapper;
using System.Linq;
using UnityEngine;
using BattleTech.Data;
using BattleTech.Framework;
using ZENVORIA.Util;

namespace BattleTech.Data
{
    public static class SimGame_QueryExstensions
    {
        public static List<Contract_MDD> GetContractsByDifficulty(this MetadataDatabase mdd, ContractDifficulty contractDifficulty, bool excludeNonproceduralContent)
        {
            string query = "SELECT ct.* from Contract ct ";
            query += " INNER JOIN ContractType cType on ct.ContractTypeID = cType.ContractTypeID ";
            query += "WHERE ct.Difficulty = @ContractDifficulty";
            query += " AND cType.IsPublished=1";
            if (excludeNonproceduralContent)
            {
                // The IS NULL branch is needed because in SQL the test NULL != 1 is not true.
                // Without it, contracts that never set the flag would be dropped along with the
                // excluded ones.
                query += " AND (ct.IsExcludedFromProcedural != 1 OR ct.IsExcludedFromProcedural IS NULL)";
            }

            return mdd.Query<Contract_MDD>(query, new
            {
                ContractDifficulty = contractDifficulty
            }).ToList();
        }

        /// <summary>
        /// BETWEEN includes both ends: min 2 and max 4 keep difficulties 2, 3 and 4. If min is
        /// greater than max, no rows match.
        /// </summary>
        public static List<Contract_MDD> GetContractsByDifficultyRange(this MetadataDatabase mdd, int minDifficulty, int maxDifficulty, bool excludeNonproceduralContent)
        {
            string query = "SELECT ct.* from Contract ct ";
            query += " INNER JOIN ContractType cType on ct.ContractTypeID = cType.ContractTypeID ";
            query += "WHERE ct.Difficulty BETWEEN @MinDifficulty AND @MaxDifficulty";
            query += " AND cType.IsPublished=1";
            if (excludeNonproceduralContent)
            {
                query += " AND (ct.IsExcludedFromProcedural != 1 OR ct.IsExcludedFromProcedural IS NULL)";
            }

            return mdd.Query<Contract_MDD>(query, new
            {
                MinDifficulty = minDifficulty,
                MaxDifficulty = maxDifficulty
            }).ToList();
        }

        public static List<Contract_MDD> GetContractsByDifficultyRangeAndScope(this MetadataDatabase mdd, int minDifficulty, int maxDifficulty, ContractScope contractScope, bool excludeNonproceduralContent)
        {
            string query = "SELECT ct.* from Contract ct ";
            query += " INNER JOIN ContractType cType on ct.ContractTypeID = cType.ContractTypeID ";
            query += "WHERE (ct.Difficulty BETWEEN @MinDifficulty AND @MaxDifficulty)";
            // ContractScope is tested as a bit mask. Passing 3 keeps a contract whose scope is 2
            // (2 & 3 = 2) but drops one whose scope is 4 (4 & 3 = 0). A requested scope of 0
            // therefore matches nothing.
            query += " AND ((ct.ContractScope & @ContractScope) != 0)";
            query += " AND cType.IsPublished = 1";
            if (excludeNonproceduralContent)
            {
                query += " AND (ct.IsExcludedFromProcedural != 1 OR ct.IsExcludedFromProcedural IS NULL)";
            }

            return mdd.Query<Contract_MDD>(query, new
            {
                MinDifficulty = minDifficulty,
                MaxDifficulty = maxDifficulty,
                ContractScope = (int)contractScope
            }).ToList();
        }

        public static List<Contract_MDD> GetContractsByDifficultyRangeAndScopeAndOwnership(this MetadataDatabase mdd, int minDifficulty, int maxDifficulty, ContractScope contractScope, bool excludeNonproceduralContent)
        {
            string query = "SELECT ct.* from Contract ct INNER JOIN ContractType cType on ct.ContractTypeID = cType.ContractTypeID LEFT JOIN ContentPackItem as cpi ON ct.ContractID = cpi.ContentPackItemID LEFT JOIN ContentPack as cp ON cpi.ContentPackID = cp.ContentPackID ";
            query += "WHERE (ct.Difficulty BETWEEN @MinDifficulty AND @MaxDifficulty)";
            query += " AND ((ct.ContractScope & @ContractScope) != 0) ";
            query += "AND cType.IsPublished=1";
            // Keeps contracts from owned packs, plus contracts with no pack entry at all, whose
            // cp.IsOwned is NULL because of the left joins. A contract listed only in an unowned
            // pack is dropped.
            query += " AND (cp.IsOwned = 1 OR cp.IsOwned IS NULL)";
            if (excludeNonproceduralContent)
            {
                query += " AND (ct.IsExcludedFromProcedural != 1 OR ct.IsExcludedFromProcedural IS NULL)";
            }
            return mdd.Query<Contract_MDD>(query, new
            {
                MinDifficulty = minDifficulty,
                MaxDifficulty = maxDifficulty,
                ContractScope = (int)contractScope
            }).ToList();
        }

        /// <summary>
        /// Here the published filter is opt-out: unpublished types are dropped unless
        /// includeUnpublishedContractTypes is true. Procedural exclusion is not checked at all.
        /// </summary>
        public static List<Contract_MDD> GetContractsByType(this MetadataDatabase mdd, int contractTypeID, bool includeUnpublishedContractTypes = false)
        {
            string query = "SELECT ct.* from Contract ct ";
            query += "INNER JOIN ContractType cType on ct.ContractTypeID = cType.ContractTypeID ";
            query += "WHERE ct.ContractTypeId = @ContractTypeID ";
            if (!includeUnpublishedContractTypes)
            {
                query += "AND cType.IsPublished=1";
            }
            return mdd.Query<Contract_MDD>(query, new
            {
                ContractTypeID = contractTypeID
            }).ToList();
        }

        /// <summary>
        /// Takes no type argument and returns every published contract flagged
        /// IsSinglePlayerProcedural. It passes an empty parameter object because the SQL has no
        /// placeholders.
        /// </summary>
        public static List<Contract_MDD> GetSinglePlayerProceduralContractsByType(this MetadataDatabase mdd)
        {
            string query = "SELECT ct.* from Contract ct ";
            query += "INNER JOIN ContractType cType on ct.ContractTypeID = cType.ContractTypeID ";
            query += "WHERE ct.IsSinglePlayerProcedural = 1";
            query += " AND cType.IsPublished=1";
            return mdd.Query<Contract_MDD>(query, new {}).ToList();
        }

        public static List<Contract_MDD> GetContractsByTypeAndOwnership(this MetadataDatabase mdd, int contractTypeID, bool includeUnpublishedContractTypes)
        {
            // Uses the same ownership rule as the scoped ownership query: contracts outside any
            // content pack, or in an owned one, are kept.
            string query = "SELECT ct.* from Contract ct INNER JOIN ContractType cType on ct.ContractTypeID=cType.ContractTypeID LEFT JOIN ContentPackItem as cpi ON ct.ContractID = cpi.ContentPackItemID LEFT JOIN ContentPack as cp ON cpi.ContentPackID = cp.ContentPackID WHERE ct.ContractTypeId = @ContractTypeID AND (cp.IsOwned=1 OR cp.IsOwned IS NULL) ";
            
            if(!includeUnpublishedContractTypes)
            {
                query += " AND cType.IsPublished=1 ";
            }

            return mdd.Query<Contract_MDD>(query, new
            {
                ContractTypeID = contractTypeID
            }).ToList();
        }

        /// <summary>
        /// Matches on scope only, so it returns event definitions of every type and every publish
        /// state.
        /// </summary>
        public static List<EventDef_MDD> GetQualifyingEventDefs(this MetadataDatabase mdd, EventScope eventScope)
        {
            string sql = "select ed2.* from EventDef ed2 where ed2.EventScopeId = @EventScopeID";

            return mdd.Query<EventDef_MDD>(sql, new
            {
                EventScopeID = (int)eventScope
            }).ToList();
        }

        public static List<EventDef_MDD> GetPublishedQualifyingEventDefs(this MetadataDatabase mdd, EventScope[] scopes, SimGameEventDef.SimEventType type)
        {
            // A null scopes array returns an empty list without touching the database. An empty
            // array still runs the query, and Dapper expands the empty IN list so that it matches
            // nothing.
            if (scopes == null) return new List<EventDef_MDD>();

            // The enum values are copied into a long array so Dapper can expand @EventScopeID into
            // one parameter per scope inside the IN clause.
            long[] ctxs = new long[scopes.Length];
            for (int i = 0; i < scopes.Length; i++)
            {
                ctxs[i] = (int)scopes[i];
            }

            // Type and publish state are widened the same way, so all three parameters bind as
            // integers. Only definitions in the PUBLISHED state are returned.
            long typ = (int)type;
            long sta = (int)SimGameEventDef.EventPublishState.PUBLISHED;


            string query = "SELECT ed.* from EventDef ed ";
            query += "WHERE ed.EventScopeID in @EventScopeID AND ed.EventTypeID = @EventTypeID AND ed.EventPublishStateID = @EventPublishStateID";

            return mdd.Query<EventDef_MDD>(query, new
            {
                EventScopeID = ctxs,
                EventTypeID = typ,
                EventPublishStateID = sta
            }).ToList();
        }

    }
}
