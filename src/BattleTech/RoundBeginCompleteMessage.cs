/*
 * Turn-actor message posted once a round has finished beginning, carrying the round number. Its
 * binary layout is the TurnActorMessage fields followed by one int, and whether it is saved is
 * decided by the base class.
 */
using BattleTech;
using ZENVORIA.Util;

namespace BattleTech {

public class RoundBeginCompleteMessage : TurnActorMessage {
    
	public override MessageCenterMessageType MessageType {
		get {
			return MessageCenterMessageType.OnRoundBeginComplete;
		}
	}

    public int Round { get; private set; }

    public RoundBeginCompleteMessage(int round, string turnActorGUID) : base(turnActorGUID) {
        this.Round = round;
    }

    /// <summary>
    /// Base size plus one int slot for Round, which matches the single PutInt in Save.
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
    /// The base must be read first because Save wrote the base fields ahead of Round.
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
    /// -1 and an empty GUID only exist to build the template.
    /// </summary>
    public override string GenerateJSONTemplate() {
        return JSONSerializationUtility.ToJSON<RoundBeginCompleteMessage>(new RoundBeginCompleteMessage(-1, string.Empty));
    }

}

}
