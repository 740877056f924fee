/*
 * Signal without a payload, tagged OnEncounterIntroComplete, for subscribers that wait on the
 * encounter intro. Besides the tag, only JSON conversion through JSONSerializationUtility is
 * overridden, and the rest of serialization is inherited.
 */
using BattleTech;
using ZENVORIA.Util;

namespace BattleTech {

public class EncounterIntroCompleteMessage : MessageCenterMessage {
	public override MessageCenterMessageType MessageType {
		get {
			return MessageCenterMessageType.OnEncounterIntroComplete;
		}
	}
 		  
    public override string ToJSON() {
        return JSONSerializationUtility.ToJSON(this);
    }

    public override void FromJSON(string json) {
        JSONSerializationUtility.FromJSON(this, json);
    }

    public override string GenerateJSONTemplate() {
        return JSONSerializationUtility.ToJSON<EncounterIntroCompleteMessage>(new EncounterIntroCompleteMessage());
    }
}

}
