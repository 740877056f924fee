using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech
{
    /// <summary>
    /// One corner of a region: a direct child of a RegionGameLogic, which reads the points in
    /// child order and saves and loads them in that order. It holds only the base object data.
    /// </summary>
    [SerializableContract("RegionPointGameLogic")]
    public class RegionPointGameLogic : EncounterObjectGameLogic
    {
        public override TaggedObjectType Type => TaggedObjectType.WorldPoint;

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
            return JSONSerializationUtility.ToJSON(new RegionPointGameLogic());
        }
    }
}
