/*
 * Plain data holder for one row of the Tag table: its name, two display flags and its text fields.
 */
using BattleTech;
using Dapper;

namespace BattleTech.Data
{
    public class Tag_MDD
    {
        public string Name { get; private set; }
        public bool Important { get; private set; }
        public bool PlayerVisible { get; private set; }
        public string FriendlyName { get; private set; }
        public string Description { get; private set; }

        /// <summary>
        /// The parameterless form lets Dapper build instances from query rows and fill the private
        /// setters by column name.
        /// </summary>
        public Tag_MDD()
        {
        }

        /// <summary>
        /// Sets defaults for a tag created in code. GetOrCreateTagRow writes only Name to the
        /// table.
        /// </summary>
        public Tag_MDD(string name)
        {
            this.Name = name;
            this.Important = false;
            this.PlayerVisible = false;
            this.FriendlyName = "";
            this.Description = "";
        }

        public Tag_MDD(string name, bool important, bool playerVisible, string friendlyName, string description)
        {
            this.Name = name;
            this.Important = important;
            this.PlayerVisible = playerVisible;
            this.FriendlyName = friendlyName;
            this.Description = description;
        }
    }
}
