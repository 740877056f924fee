/*
 * Turn-actor message posted once a round has finished ending, carrying the round number. It adds
 * one int to the TurnActorMessage binary layout and leaves ShouldSave to the base class, the same
 * as the other round messages.
 */
using BattleTech;
using ZENVORIA.Util;

namespace BattleTech {

public class RoundEndCompleteMessage : TurnActorMessage {
    
	public override MessageCenterMessageType MessageType {
		get {
			return MessageCenterMessageType.OnRoundEndComplete;
		}
	}

    public int Round { get; private set; }

    public RoundEndCompleteMessage(int round, string TurnActorGUID) : base(TurnActorGUID) {
        this.Round = round;
    }

    /// <summary>
    /// One int slot for Round on top of the base size; this must change together with Save and
    /// Load.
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
    /// The base fields come off the stream first, then Round, in the order Save puts them.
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
    /// The template is built from a throwaway instance with round -1 and an empty GUID.
    /// </summary>
    public override string GenerateJSONTemplate() {
        return JSONSerializationUtility.ToJSON<RoundEndCompleteMessage>(new RoundEndCompleteMessage(-1, string.Empty));
    }


}

}
