/*
 * Message with no fields that is tagged OnInterleaveChanged and tells subscribers only that the
 * event happened. It overrides just the type tag and the JSON methods, and relies on
 * MessageCenterMessage for binary serialization.
 */
using BattleTech;
using ZENVORIA.Util;

namespace BattleTech {

public class InterleaveChangedMessage : MessageCenterMessage {
	public override MessageCenterMessageType MessageType {
		get {
			return MessageCenterMessageType.OnInterleaveChanged;
		}
	}
 		  
    public override string ToJSON() {
        return JSONSerializationUtility.ToJSON(this);
    }

    public override void FromJSON(string json) {
        JSONSerializationUtility.FromJSON(this, json);
    }

    public override string GenerateJSONTemplate() {
        return JSONSerializationUtility.ToJSON<InterleaveChangedMessage>(new InterleaveChangedMessage());
    }
}

}
