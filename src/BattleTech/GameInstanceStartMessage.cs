/*
 * A data-free message tagged OnGameInstanceStart; like the shutdown message, it passes itself to
 * the shared serialization utility for its JSON round trip.
 */
namespace BattleTech;

public class GameInstanceStartMessage : MessageCenterMessage
{
    public override MessageCenterMessageType MessageType => MessageCenterMessageType.OnGameInstanceStart; 
    
    public override string ToJSON()
    {
        return ZENVORIA.Util.JSONSerializationUtility.ToJSON(this);
    }

    public override void FromJSON(string json)
    {
        ZENVORIA.Util.JSONSerializationUtility.FromJSON(this, json);
    }

    public override string GenerateJSONTemplate()
    {
        // The template is just a new default instance, serialized.
        return ZENVORIA.Util.JSONSerializationUtility.ToJSON(new GameInstanceStartMessage());
    }
}
