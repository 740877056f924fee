using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech
{
    /// <summary>
    /// A chunk with no logic of its own: it only groups children (for example the dialogues a
    /// contract override fills in), which the base chunk validates, starts, saves and loads.
    /// </summary>
    [SerializableContract("EmptyCustomChunkGameLogic")]
    public class EmptyCustomChunkGameLogic : EncounterChunkGameLogic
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
            return JSONSerializationUtility.ToJSON(new EmptyCustomChunkGameLogic());
        }
    }
}
