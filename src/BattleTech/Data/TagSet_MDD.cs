/*
 * Holds one TagSet row (its ID and type). It loads the set's tags lazily from the shared
 * MetadataDatabase.Instance on first access and caches the results in private fields.
 */
using BattleTech;
using BattleTech.Data;
using Dapper;
using System.Collections.Generic;
using ZENVORIA.Collections;

namespace BattleTech.Data
{
    public class TagSet_MDD
    {
        private ZENVORIA.Collections.TagSet _tagsSet;
        private List<TagSetTag_MDD> _tagSetTags;
        private List<Tag_MDD> _tags;

        public string TagSetID { get; private set; }

        public long TagSetTypeID { get; private set; }

        /// <summary>
        /// Dapper uses this constructor when it builds instances from query rows, then fills the
        /// private setters from the TagSetID and TagSetTypeID columns.
        /// </summary>
        public TagSet_MDD()
        {

        }

        public TagSet_MDD(string id, long typeID)
        {
            this.TagSetID = id;
            this.TagSetTypeID = typeID;
        }

        public ZENVORIA.Collections.TagSet TagSet
        {
            get
            {
                // An empty cached set counts as not loaded, so a tag set with no tags queries the
                // database again on every access.
                if (_tagsSet == null || _tagsSet.Count == 0)
                {
                    _tagsSet = MetadataDatabase.Instance.GetTagSetForTagSetEntry(this.TagSetID);
                }
                return _tagsSet;
            }
        }

        public List<TagSetTag_MDD> TagSetTags
        {
            get
            {
                // Unlike TagSet, this list and Tags below stay cached once fetched, even when
                // empty, so later changes to the set's tags in the database are not seen.
                if (_tagSetTags == null)
                {
                    _tagSetTags = MetadataDatabase.Instance.GetTagSetTagsForSet(this.TagSetID);
                }
                return _tagSetTags;
            }
        }

        public List<Tag_MDD> Tags
        {
            get
            {
                if (_tags == null)
                {
                    _tags = MetadataDatabase.Instance.GetTagsForSet(this.TagSetID);
                }
                return _tags;
            }
        }
    }
}
