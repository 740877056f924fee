/*
 * Message with no fields that is posted on the OnFirstContact channel. Subscribers receive only
 * the type tag, and JSON conversion and template generation go through JSONSerializationUtility
 * like its sibling messages.
 */
using BattleTech;
using ZENVORIA.Util;

namespace BattleTech {

public class FirstContactMessage : MessageCenterMessage {
	public override MessageCenterMessageType MessageType {
		get {
			return MessageCenterMessageType.OnFirstContact;
		}
	}
 		  
    public override string ToJSON() {
        return JSONSerializationUtility.ToJSON(this);
    }

    public override void FromJSON(string json) {
        JSONSerializationUtility.FromJSON(this, json);
    }

    public override string GenerateJSONTemplate() {
        return JSONSerializationUtility.ToJSON<FirstContactMessage>(new FirstContactMessage());
    }
}

}
