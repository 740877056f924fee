/*
 * Links one tag set ID to one tag name, with no checks and no derived values.
 */
namespace BattleTech.Data
{
    public class TagSetTag_MDD
    {
        public string TagSetID { get; private set; }
        public string TagName { get; private set; }

        public TagSetTag_MDD()
        {
        }

        public TagSetTag_MDD(string tagSetID, string tagName)
        {
            this.TagSetID = tagSetID;
            this.TagName = tagName;
        }

    }

}
