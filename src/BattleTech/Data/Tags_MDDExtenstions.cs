/*
 * Manages the tag tables of the metadata database: Tag holds tag names, TagSet holds one row per
 * tag set with its type, and TagSetTag links sets to tag names. Searching by tags builds a dynamic
 * query with one join per required or excluded tag. The write helpers get or create tag and tag
 * set rows and then replace a set's links. The tag-set search itself inserts Tag rows for any
 * unknown tag names as a side effect.
 */
using System.Collections.Generic;
using BattleTech;
using Dapper;
using System.Linq;
using UnityEngine;
using System;
using ZENVORIA.Util;
using ZENVORIA.Collections;
using BattleTech.Data;
using BattleTech.Common;

namespace BattleTech.Data
{
    public static class Tags_MDDExtenstions
    {
        /// <summary>
        /// These format strings take an index {0}, which gives each join its own alias, and a tag
        /// name {1}, which is inserted as a quoted literal. That is why names pass through
        /// EscapeSqlLiteral first.
        /// </summary>
        public static readonly string GTSWRT_RequiredInnerJoinFormat = " INNER JOIN TagSetTag as rtst{0} ON ts.TagSetId = rtst{0}.TagSetID ";
        public static readonly string GTSWRT_RequiredWhereClauseFormat = " AND rtst{0}.TagName = '{1}' ";
        public static readonly string GTSWRT_ExcludedLeftJoinFormat = " LEFT JOIN TagSetTag as etst{0} on ts.TagSetId = etst{0}.TagSetID AND etst{0}.TagName='{1}' ";
        public static readonly string GTSWRT_ExcludedWhereClauseFormat = " AND etst{0}.TagName IS NULL ";
        /// <summary>
        /// This tag is added to every exclusion list in GetTagSetWithRequiredTags, so sets carrying
        /// it never match a tag search.
        /// </summary>
        public static readonly string BLACKLISTED_TAG = "BLACKLISTED";

        public static List<TagSet_MDD> GetTagSetWithRequiredTags(this MetadataDatabase mdd, TagSetType tagSetType, ZENVORIA.Collections.TagSet requiredTags, ZENVORIA.Collections.TagSet excludedTags)
        {
            // Required tags, needed to make a match
            ZENVORIA.Collections.TagSet semReq = new ZENVORIA.Collections.TagSet(requiredTags);

            // Excluded tags, not needed to make a match. If a match has the excluded tag, the match should be filtered out
            ZENVORIA.Collections.TagSet blacklisted = new ZENVORIA.Collections.TagSet(excludedTags);

            // Protect against bad data from devs
            if(!blacklisted.Contains(BLACKLISTED_TAG))
            {
                blacklisted.Add(BLACKLISTED_TAG);
            }
            // Both lookups insert Tag rows for unknown names; only the Name values they return are
            // used to build the SQL.
            List<Tag_MDD> requireTags = mdd.GetOrCreateTagsInTagSet(semReq);
            List<Tag_MDD> excludeTags = mdd.GetOrCreateTagsInTagSet(blacklisted);
            string query = "SELECT ts.* FROM TagSet ts ";
            string localJoin = string.Empty;
            // Example: required {A, B} with no exclusions gives inner joins rtst0 and rtst1 with
            // rtst0.TagName = 'A' and rtst1.TagName = 'B'. It also adds a left join etst0 on
            // 'BLACKLISTED' with etst0.TagName IS NULL. A set must therefore hold both tags and
            // lack the blacklisted one. With no required tags, every set of the type without an
            // excluded tag matches.
            string localWhere = string.Format("WHERE ts.TagSetTypeId = {0} ", (int)tagSetType);
            for (int i = 0; i < requireTags.Count; i++)
            {
                localJoin += string.Format(GTSWRT_RequiredInnerJoinFormat, i);
                localWhere += string.Format(GTSWRT_RequiredWhereClauseFormat, i, EscapeSqlLiteral(requireTags[i].Name));
            }
            for (int j = 0; j < excludeTags.Count; j++)
            {
                localJoin += string.Format(GTSWRT_ExcludedLeftJoinFormat, j, EscapeSqlLiteral(excludeTags[j].Name));
                localWhere += string.Format(GTSWRT_ExcludedWhereClauseFormat, j);
            }
            query = query + localJoin + localWhere + " COLLATE NOCASE ";
            // All values are inlined into the SQL, so null is passed as the parameter object.
            // buffered is true, so all rows are read before ToList.
            return mdd.Query<TagSet_MDD>(query, null, null, true, null, null).ToList<TagSet_MDD>();
        }

        private static string EscapeSqlLiteral(string value)
        {
            // Doubles single quotes, so it's becomes it''s inside the quoted literal. A null name
            // passes through unchanged.
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Clears the set's links before inserting. A null or empty tags set therefore leaves the
        /// set with no tags, because InsertTagSetTags returns early on an empty list. The TagSet
        /// row itself is untouched, and the method returns true unless a call throws.
        /// </summary>
        public static bool UpdateTagSet(this MetadataDatabase mdd, string tagSetID, ZENVORIA.Collections.TagSet tags)
        {
            // Delete all :( and add the new tags.... sorry :(
            mdd.DeleteTagSetTags(tagSetID);
            
            var sharedTags = mdd.GetOrCreateTagsInTagSet(tags);
            mdd.InsertTagSetTags(tagSetID, sharedTags);
            return true;
        }

        public static List<Tag_MDD> GetTagsForSet(this MetadataDatabase mdd, string tagSetID)
        {
            // Joins each link to its Tag row so the result carries the full tag fields. Names
            // linked in TagSetTag but missing from Tag are left out by the inner join.
            return mdd.Query<Tag_MDD>("SELECT * FROM TagSetTag tst INNER JOIN Tag t on tst.TagName=t.Name WHERE tst.TagSetID = @TagSetID COLLATE NOCASE ", new
            {
                TagSetID = tagSetID
            }).ToList();
        }

        public static List<TagSetTag_MDD> GetTagSetTagsForSet(this MetadataDatabase mdd, string tagSetID)
        {
            return mdd.Query<TagSetTag_MDD>("SELECT * FROM TagSetTag WHERE TagSetID = @TagSetID", new
            {
                TagSetID = tagSetID
            }).ToList();
        }

        /// <summary>
        /// Returns only the tag names; a set with no links gives an empty TagSet.
        /// </summary>
        public static ZENVORIA.Collections.TagSet GetTagSetForTagSetEntry(this MetadataDatabase mdd, string tagSetID)
        {
            var tags = mdd.GetTagsForSet(tagSetID);
            var tagNames = tags.ConvertAll(x => x.Name);
            return new ZENVORIA.Collections.TagSet(tagNames);
        }

        public static Tag_MDD GetOrCreateTagRow(this MetadataDatabase mdd, string tagName)
        {
            // The lookup ignores case, so asking for 'abc' returns an existing 'ABC' row with its
            // stored spelling, and no new row is inserted.
            var tag = mdd.Query<Tag_MDD>("SELECT * FROM Tag WHERE Name = @TagName COLLATE NOCASE", new
            {
                TagName = tagName

            }).FirstOrDefault();

            if (tag == null)
            {
                // If the insert fails, the tag name is logged and the original exception is
                // rethrown, so callers still see the error.
                try
                {
                    tag = new Tag_MDD(tagName);

                    mdd.Execute("INSERT INTO Tag (Name) VALUES (@TagName)", new
                    {
                        TagName = tag.Name
                    });
                }
                catch
                {
                    Debug.LogError("tagName [" + tagName + "]");
                    throw;
                }

            }
            return tag;
        }

        public static Tag_MDD GetTagIfExists(this MetadataDatabase mdd, string tagName)
        {
            // Unlike GetOrCreateTagRow, this query has no COLLATE NOCASE clause and never inserts;
            // a miss returns null.
            var tag = mdd.Query<Tag_MDD>("SELECT * FROM Tag WHERE Name = @TagName", new
            {
                TagName = tagName

            }).FirstOrDefault();

            return tag;
        }
        
        public static List<Tag_MDD> GetAllTags(this MetadataDatabase mdd)
        {
            return mdd.Query<Tag_MDD>("SELECT * FROM Tag ORDER BY Name").ToList();
        }

        /// <summary>
        /// Produces one row per entry in the order the TagSet indexes them. A null tags argument
        /// yields an empty list rather than an error.
        /// </summary>
        public static List<Tag_MDD> GetOrCreateTagsInTagSet(this MetadataDatabase mdd, ZENVORIA.Collections.TagSet tags)
        {
            List<Tag_MDD> tagRows = new List<Tag_MDD>();
            if (tags != null)
            {
                for (int i = 0; i < tags.Count; i++)
                {
                    var row = mdd.GetOrCreateTagRow(tags[i]);
                    tagRows.Add(row);
                }
            }
            return tagRows;
        }

        /// <summary>
        /// When the row is missing, the tag set type is fetched or created first so the new TagSet
        /// row can store its database ID. An existing row is returned as stored, without comparing
        /// its type to tagSetType.
        /// </summary>
        public static TagSet_MDD GetOrCreateTagSet(this MetadataDatabase mdd, string tagSetID, BattleTech.Data.TagSetType tagSetType)
        {
            var tagSet = mdd.Query<TagSet_MDD>("SELECT * FROM TagSet WHERE TagSetID = @TagSetID", new
            {
                TagSetID = tagSetID

            }).FirstOrDefault();

            if (tagSet == null)
            {
                var tst = mdd.GetOrCreateTagSetType(tagSetType);

                mdd.Execute("INSERT INTO TagSet (TagSetID, TagSetTypeID) VALUES (@TagSetID, @TagSetTypeID)", new
                {
                    TagSetID = tagSetID,
                    TagSetTypeID = tst.TagSetTypeID,
                });

                tagSet = new TagSet_MDD(tagSetID, tst.TagSetTypeID);
            }
            return tagSet;
        }

        public static TagSet_MDD GetTagSet(this MetadataDatabase mdd, string tagSetID)
        {
            var tagSet = mdd.Query<TagSet_MDD>("SELECT * FROM TagSet WHERE TagSetID = @TagSetID", new
            {
                TagSetID = tagSetID
            }).FirstOrDefault();

            return tagSet;
        }

        /// <summary>
        /// Tag rows are created first, then the TagSet row if it is missing, then the links. A
        /// non-empty tags list replaces the set's existing links. An empty list leaves them as they
        /// were, because InsertTagSetTags returns early.
        /// </summary>
        public static TagSet_MDD GetOrCreateTagSet(this MetadataDatabase mdd, string tagSetID, ZENVORIA.Collections.TagSet tags, BattleTech.Data.TagSetType tagSetType)
        {
            var tagRows = mdd.GetOrCreateTagsInTagSet(tags);

            // Before we create the parent tagSet entry, we need the ID of the tagSetType
            var tagSetTypeID = mdd.GetOrCreateTagSetType(tagSetType).TagSetTypeID;

            // Attempt to get the tagSet row:
            var tagSet = mdd.GetTagSet(tagSetID);

            if (tagSet == null)
            {
                tagSet = new TagSet_MDD(tagSetID, (long)tagSetType);

                mdd.Execute("INSERT INTO TagSet (TagSetID, TagSetTypeID) VALUES (@TagSetID, @TagSetTypeID)", new
                {
                    TagSetID = tagSetID,
                    TagSetTypeID = tagSetTypeID
                });
            }

            // Insert all the tags that make up the tagset entry:
            mdd.InsertTagSetTags(tagSetID, tagRows);

            return tagSet;
        }

        /// <summary>
        /// The links are deleted first so that no TagSetTag rows remain that point at the deleted
        /// set.
        /// </summary>
        public static void DeleteTagSet(this MetadataDatabase mdd, string tagSetID)
        {
            mdd.DeleteTagSetTags(tagSetID);

            mdd.Execute("DELETE FROM TagSet WHERE TagSetID=@TagSetID", new
            {
                TagSetID = tagSetID
            });
        }

        public static void DeleteTagSetTags(this MetadataDatabase mdd, string tagSetID)
        {
            mdd.Execute("DELETE FROM TagSetTag WHERE TagSetID=@TagSetID", new
            {
                TagSetID = tagSetID
            });
        }

        /// <summary>
        /// tagRows must not be null, because its Count is read. An empty ID or an empty list
        /// returns without changing anything.
        /// </summary>
        public static void InsertTagSetTags(this MetadataDatabase mdd, string tagSetID, List<Tag_MDD> tagRows)
        {
            if (string.IsNullOrEmpty(tagSetID) || tagRows.Count <= 0)
            {
                return;
            }
            // Existing links are cleared first, so the call replaces the set's contents rather
            // than adding to them.
            mdd.DeleteTagSetTags(tagSetID);
            
            foreach (var tag in tagRows)
            {
                // After the delete, this check can only find rows inserted earlier in this loop,
                // so a name that appears twice in tagRows is linked once.
                var tagSetTag = mdd.Query<TagSetTag_MDD>("SELECT * FROM TagSetTag WHERE TagSetID=@TagSetID AND TagName=@TagName", new
                {
                    TagSetID = tagSetID,
                    TagName = tag.Name
                }).FirstOrDefault();

                if (tagSetTag == null)
                {
                    tagSetTag = new TagSetTag_MDD(tagSetID, tag.Name);

                    mdd.Execute("INSERT INTO TagSetTag (TagSetID, TagName) VALUES (@TagSetID, @TagName )", new
                    {
                        TagSetID = tagSetTag.TagSetID,
                        TagName = tagSetTag.TagName
                    });
                }
            }
        }

    }
}
