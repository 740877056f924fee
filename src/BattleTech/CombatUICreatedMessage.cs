/*
 * Message with no fields that tells message center subscribers the combat UI has been created.
 * Only its type tag and the three JSON methods are overridden, so every other serialization step
 * is inherited from MessageCenterMessage.
 */
using BattleTech;
using ZENVORIA.Util;

namespace BattleTech {

public class CombatUICreatedMessage : MessageCenterMessage
{
    public override MessageCenterMessageType MessageType
    {
        get { return MessageCenterMessageType.OnCombatUICreated; }
    }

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
        return JSONSerializationUtility.ToJSON<CombatUICreatedMessage>(new CombatUICreatedMessage());
    }
}

}
