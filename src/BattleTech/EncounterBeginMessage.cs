/*
 * Message with no fields that is posted on the OnEncounterBegin channel. It overrides only the
 * type tag and JSON conversion, and inherits binary sizing, saving and loading from
 * MessageCenterMessage.
 */
using BattleTech;
using ZENVORIA.Util;

namespace BattleTech {

public class EncounterBeginMessage : MessageCenterMessage {
	public override MessageCenterMessageType MessageType {
		get {
			return MessageCenterMessageType.OnEncounterBegin;
		}
	}
 		  
    public override string ToJSON() {
        return JSONSerializationUtility.ToJSON(this);
    }

    public override void FromJSON(string json) {
        JSONSerializationUtility.FromJSON(this, json);
    }

    public override string GenerateJSONTemplate() {
        return JSONSerializationUtility.ToJSON<EncounterBeginMessage>(new EncounterBeginMessage());
    }
}

}
