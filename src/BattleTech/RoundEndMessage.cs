/*
 * Turn-actor message posted when a round ends, carrying the round number. Its binary layout
 * appends Round as one int to the TurnActorMessage fields, and Size, Save and Load follow that
 * same order.
 */
using BattleTech;
using ZENVORIA.Util;

namespace BattleTech {

public class RoundEndMessage : TurnActorMessage {
    
	public override MessageCenterMessageType MessageType {
		get {
			return MessageCenterMessageType.OnRoundEnd;
		}
	}

    public int Round { get; private set; }

    public RoundEndMessage(int round, string TurnActorGUID) : base(TurnActorGUID) {
        this.Round = round;
    }

    /// <summary>
    /// Base size plus one int slot for Round.
    /// </summary>
    public override int Size()
    {
        int size = base.Size();
        size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
        return size;
    }

    public override bool ShouldSave()
    {
        return base.ShouldSave();
    }

    public override void Save(SerializationStream stream)
    {
        base.Save(stream);
        stream.PutInt(this.Round);
    }

    /// <summary>
    /// Reads the base part and then Round, mirroring Save, so that a later reader of the stream
    /// starts at the right position.
    /// </summary>
    public override void Load(SerializationStream stream)
    {
        base.Load(stream);
        this.Round = stream.GetInt();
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
    /// -1 and an empty GUID only fill the constructor for the template.
    /// </summary>
    public override string GenerateJSONTemplate() {
        return JSONSerializationUtility.ToJSON<RoundEndMessage>(new RoundEndMessage(-1, string.Empty));
    }
}

}
