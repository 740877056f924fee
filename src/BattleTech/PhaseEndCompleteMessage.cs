/*
 * Turn-actor message posted once a phase has finished ending, holding the round and phase numbers.
 * Its binary form is the TurnActorMessage layout followed by Round and Phase as ints, and
 * ShouldSave defers to the base class.
 */
using BattleTech;
using ZENVORIA.Util;

namespace BattleTech {

public class PhaseEndCompleteMessage : TurnActorMessage {
    
	public override MessageCenterMessageType MessageType {
		get {
			return MessageCenterMessageType.OnPhaseEndComplete;
		}
	}

    public int Round { get; private set; }
    public int Phase { get; private set; }

    public PhaseEndCompleteMessage(int round, int phase, string TurnActorGUID) : base(TurnActorGUID) {
        this.Round = round;
        this.Phase = phase;
    }

    /// <summary>
    /// Base size plus two int slots; this has to stay in step with the two PutInt calls in Save.
    /// </summary>
    public override int Size()
    {
        int size = base.Size();
        size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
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
        stream.PutInt(this.Phase);
    }

    /// <summary>
    /// Reads the base part first so the stream is positioned at Round, then reads Phase, in the
    /// same order Save writes them.
    /// </summary>
    public override void Load(SerializationStream stream)
    {
        base.Load(stream);
        this.Round = stream.GetInt();
        this.Phase = stream.GetInt();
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
    /// The template instance uses -1 for both numbers and an empty GUID.
    /// </summary>
    public override string GenerateJSONTemplate() {
        return JSONSerializationUtility.ToJSON<PhaseEndCompleteMessage>(new PhaseEndCompleteMessage(-1, -1, string.Empty));
    }


}

}
