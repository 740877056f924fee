/*
 * A message-center message tagged OnAppShutdown that carries no data of its own; its JSON round
 * trip is delegated to the shared serialization utility.
 */
using ZENVORIA.Util;

namespace BattleTech;

public class AppShutdownMessage : MessageCenterMessage
{
    public override MessageCenterMessageType MessageType => MessageCenterMessageType.OnAppShutdown;
        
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
        // The template is what a fresh, default instance serializes to.
        return JSONSerializationUtility.ToJSON(new AppShutdownMessage());
    }
}
