/*
 * Announces through the message center that a combat game was created, and carries one
 * IsNetworkGame flag. The JSON methods hand the whole object to JSONSerializationUtility, while
 * the binary save hooks do nothing.
 */
using BattleTech;
using ZENVORIA.Util;

namespace BattleTech {

public class CombatGameCreatedMessage : MessageCenterMessage {
	public override MessageCenterMessageType MessageType {
		get {
			return MessageCenterMessageType.OnCombatGameCreated;
		}
	}
 		  
    public bool IsNetworkGame { get; set;}

    /// <summary>
    /// Zero matches Save and Load, which write and read no bytes for this message.
    /// </summary>
    public override int Size() {
        return 0;
    }

    public override bool ShouldSave() {
        return true;
    }

    public override void Save(SerializationStream stream) {

    }

    public override void Load(SerializationStream stream) {

    }

    public override void LoadComplete() {

    }

    public override string ToJSON() {
        return JSONSerializationUtility.ToJSON(this);
    }

    public override void FromJSON(string json) {
        JSONSerializationUtility.FromJSON(this, json);
    }

    public override string GenerateJSONTemplate() {
        return JSONSerializationUtility.ToJSON<CombatGameCreatedMessage>(new CombatGameCreatedMessage());
    }
}

}
