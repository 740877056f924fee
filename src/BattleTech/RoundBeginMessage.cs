/*
 * Turn-actor message posted at the start of a round, carrying the round number next to the
 * inherited turn actor GUID. Serialization adds one int after the TurnActorMessage layout, in
 * matching order across Size, Save and Load.
 */
using BattleTech;
using ZENVORIA.Util;

namespace BattleTech {

public class RoundBeginMessage : TurnActorMessage {
    
	public override MessageCenterMessageType MessageType {
		get {
			return MessageCenterMessageType.OnRoundBegin;
		}
	}

    public int Round { get; private set; }

    public RoundBeginMessage(int round, string turnActorGUID) : base(turnActorGUID) {
        this.Round = round;
    }

    /// <summary>
    /// Base size plus a single int slot for Round.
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
    /// Reads the base fields and then Round, in the order Save wrote them, so the stream stays
    /// aligned.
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
    /// -1 and an empty GUID only satisfy the constructor for the template.
    /// </summary>
    public override string GenerateJSONTemplate() {
        return JSONSerializationUtility.ToJSON<RoundBeginMessage>(new RoundBeginMessage(-1, string.Empty));
    }
}

}
