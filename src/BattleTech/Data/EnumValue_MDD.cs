/*
 * Holds one enum value row: the enum type it belongs to, its numeric ID, its internal name and its
 * display name.
 */
using Ionic.Zip;
using Ionic.Zlib;

namespace BattleTech.Data
{
    public class EnumValue_MDD
    {
        public string EnumType { get; private set; }
        public long EnumValueID { get; private set; }
        public string Name { get; private set; }
        public string FriendlyName { get; private set; }

        public EnumValue_MDD() { }

        /// <summary>
        /// tagSetID is accepted but not stored.
        /// </summary>
        public EnumValue_MDD(string enumType, long enumValueId, string name, string friendlyName, string tagSetID)
        {
            this.EnumType = enumType;
            this.EnumValueID = enumValueId;
            this.Name = name;
            this.FriendlyName = friendlyName;
        }
    }
}
