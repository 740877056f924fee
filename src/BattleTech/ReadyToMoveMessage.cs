/*
 * Message marking a team, named by its GUID string, as ready to move. It derives directly from
 * MessageCenterMessage rather than TurnActorMessage, so its binary form is whatever the base
 * writes followed by this one string.
 */
using BattleTech;
using ZENVORIA.Util;

namespace BattleTech {

public class ReadyToMoveMessage : MessageCenterMessage {
    
	public override MessageCenterMessageType MessageType {
		get {
			return MessageCenterMessageType.OnReadyToMove;
		}
	}
    /// <summary>
    /// Public field, so it can be changed after construction; Size, Save and JSON all read whatever
    /// value it holds at the time of the call.
    /// </summary>
    public string teamGUID;

    public ReadyToMoveMessage(string teamGUID) {
        this.teamGUID = teamGUID;
    }

    /// <summary>
    /// The added space comes from StorageSpaceString on the string itself, so Size has to be
    /// computed from the same teamGUID that Save later writes.
    /// </summary>
    public override int Size()
    {
        int size = base.Size();
        size += ZENVORIA.Util.Serialization.StorageSpaceString(this.teamGUID);
        return size;
    }

    public override bool ShouldSave()
    {
        return base.ShouldSave();
    }

    public override void Save(SerializationStream stream)
    {
        base.Save(stream);
        stream.PutString(this.teamGUID);
    }

    public override void Load(SerializationStream stream)
    {
        base.Load(stream);
        this.teamGUID = stream.GetString();
    }

    public override void LoadComplete()
    {
        base.LoadComplete();
    }

    public override string ToJSON() {
        return JSONSerializationUtility.ToJSON(this);
    }

    public override void FromJSON(string json) {
        JSONSerializationUtility.FromJSON(this, json);
    }

    /// <summary>
    /// An empty team GUID only satisfies the one constructor for the template.
    /// </summary>
    public override string GenerateJSONTemplate() {
        return JSONSerializationUtility.ToJSON<ReadyToMoveMessage>(new ReadyToMoveMessage(string.Empty));
    }


}

}
