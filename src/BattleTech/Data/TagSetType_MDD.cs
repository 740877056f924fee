/*
 * Stores a tag set type ID and a name, and exposes the ID as a TagSetType that is cast on first
 * read and cached. It returns UNDEFINED when Name is null or empty.
 */
namespace BattleTech.Data
{
    public class TagSetType_MDD
    {
        private TagSetType? _tagSetType;

        public long TagSetTypeID { get; private set; }

        public string Name { get; private set; }

        public TagSetType_MDD()
        {
        }

        public TagSetType_MDD(long id, string name)
        {
            this.TagSetTypeID = id;
            this.Name = name;
        }

        public TagSetType TagSetType
        {
            get
            {
                if (string.IsNullOrEmpty(this.Name))
                {
                    return TagSetType.UNDEFINED;
                }
                else
                {
                    if (!this._tagSetType.HasValue)
                    {
                        // The cast accepts any ID without a range check. For example, ID 3 gives
                        // (TagSetType)3 whether or not a member has that value.
                        this._tagSetType = new TagSetType?((TagSetType)TagSetTypeID);
                    }
                    return _tagSetType.Value;
                }
            }
        }
    }

}
