using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech.Designed
{
    /// <summary>
    /// The designed chunk that an escort-and-defend layer points at (by its GUID) for the escort
    /// objective; it groups the escort's objects, which the base chunk runs.
    /// </summary>
    [SerializableContract("EscortChunkGameLogic")]
    public class EscortChunkGameLogic : DesignedChunkGameLogic
    {
        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON(new EscortChunkGameLogic());
        }
    }
}
