using ZENVORIA.Util;

namespace BattleTech
{
    /// <summary>
    /// A downloadable content pack as the manifest lists it. Its resources are the entries of the
    /// manifest addendum of the same name; owning it is asked of the store by its app id.
    /// </summary>
    public class ContentPackDef : IJsonTemplated
    {
        public string Name;

        public long Version;

        /// <summary>The store's id for the pack; 0 means it can't be bought, so it's never owned.</summary>
        public uint SteamAppId;

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON(new ContentPackDef());
        }
    }
}
