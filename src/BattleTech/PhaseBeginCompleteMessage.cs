/*
 * Turn-actor message posted once a phase has finished beginning, recording the round, the phase
 * and how many actors are available in it. Its binary layout is the TurnActorMessage part followed
 * by three ints, and Size, Save and Load must list them in the same order.
 */
using BattleTech;
using ZENVORIA.Util;

namespace BattleTech {

public class PhaseBeginCompleteMessage : TurnActorMessage {
    
	public override MessageCenterMessageType MessageType {
		get {
			return MessageCenterMessageType.OnPhaseBeginComplete;
		}
	}

    public int Round { get; private set; }
    public int Phase { get; private set; }
    public int AvailableActorsInPhase { get; private set; }

    public PhaseBeginCompleteMessage(int round, int phase, string TurnActorGUID, int available) : base(TurnActorGUID) {
        this.Round = round;
        this.Phase = phase;
        this.AvailableActorsInPhase = available;
    }

    /// <summary>
    /// Adds one int slot each for Round, Phase and AvailableActorsInPhase to the base size, so
    /// adding a field here also means adding it to Save and Load.
    /// </summary>
    public override int Size()
    {
        int size = base.Size();
        size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
        size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
        size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
        return size;
    }

    /// <summary>
    /// Unlike the sibling phase messages, this one returns true outright instead of deferring to
    /// the base class.
    /// </summary>
    public override bool ShouldSave()
    {
        return true;
    }

    public override void Save(SerializationStream stream)
    {
        base.Save(stream);
        stream.PutInt(this.Round);
        stream.PutInt(this.Phase);
        stream.PutInt(this.AvailableActorsInPhase);
    }

    public override void Load(SerializationStream stream)
    {
        base.Load(stream);
        this.Round = stream.GetInt();
        this.Phase = stream.GetInt();
        this.AvailableActorsInPhase = stream.GetInt();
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
    /// The -1 values and the empty GUID only fill the constructor so the template has a shape.
    /// </summary>
    public override string GenerateJSONTemplate() {
        return JSONSerializationUtility.ToJSON<PhaseBeginCompleteMessage>(new PhaseBeginCompleteMessage(-1, -1, string.Empty, -1));
    }


}

}
