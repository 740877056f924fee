/*
 * Holds one map grid slot's ground plate definition id, rotation and elevation, which default to
 * the empty plate id, rotation 0 and elevation 1. FromJSON fills the existing instance from JSON,
 * and ToJSON writes it back out.
 */
using fastJSON;
using ZENVORIA.Util;

namespace BattleTech
{
    public class GroundPlateSlot : IJsonTemplated 
    {
        [JsonIgnore]
        const string defaultGroundPlateDefID = "GroundPlateDef_Empty";

        public string groundPlateDefID = defaultGroundPlateDefID;
        public float rotation = 0f;
        public float elevation = 1f;

        #region IJsonTemplated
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
            return JSONSerializationUtility.ToJSON(new GroundPlateSlot());
        }
        #endregion
    }
}
