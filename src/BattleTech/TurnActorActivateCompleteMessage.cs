/*
 * Turn-actor message posted when an actor's activation finishes, naming the round, the phase, the
 * activated actor's GUID and whether the actor is deferring. Its binary layout appends two ints, a
 * string and a bool to the TurnActorMessage layout, in that order, in Size, Save and Load alike.
 */
using BattleTech;
using ZENVORIA.Util;
using BattleTech.Serialization;

namespace BattleTech {

[SerializableContract("TurnActorActivateCompleteMessage")]
public class TurnActorActivateCompleteMessage : TurnActorMessage {
    
	public override MessageCenterMessageType MessageType {
		get {
			return MessageCenterMessageType.OnTurnActorActivateComplete;
		}
	}

    public int Round { get; private set; }
    public int Phase { get; private set; }
    /// <summary>
    /// Of this class's own properties, only ActorGUID carries a SerializableMember attribute for
    /// the Networking target; Round, Phase and IsDeferring do not.
    /// </summary>
    [SerializableMember(SerializationTarget.Networking)]
    public string ActorGUID { get; private set; }
    public bool IsDeferring { get; private set; }

    public TurnActorActivateCompleteMessage(int round, int phase, string TurnActorGUID, string actorGUID, bool isDeferring) : base(TurnActorGUID) {
        this.Round = round;
        this.Phase = phase;
        this.ActorGUID = actorGUID;
        this.IsDeferring = isDeferring;
    }

    /// <summary>
    /// Leaves every property at its default and chains to the protected TurnActorMessage
    /// constructor, so TurnActorGUID stays unset as well.
    /// </summary>
    private TurnActorActivateCompleteMessage() {
    }

    /// <summary>
    /// The string term depends on the value of ActorGUID, while the two ints and the bool add fixed
    /// slots.
    /// </summary>
    public override int Size()
    {
        int size = base.Size();
        size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
        size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
        size += ZENVORIA.Util.Serialization.StorageSpaceString(this.ActorGUID);
        size += ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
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
        stream.PutString(this.ActorGUID);
        stream.PutBool(this.IsDeferring);
    }

    /// <summary>
    /// Must read int, int, string, bool in exactly the order Save writes them; a mismatch would
    /// leave every later field wrong.
    /// </summary>
    public override void Load(SerializationStream stream)
    {
        base.Load(stream);
        this.Round = stream.GetInt();
        this.Phase = stream.GetInt();
        this.ActorGUID = stream.GetString();
        this.IsDeferring = stream.GetBool();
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

    public override string GenerateJSONTemplate() {
        // The template passes -1 for round and phase, an empty turn actor GUID and false for
        // IsDeferring.
        return JSONSerializationUtility.ToJSON<TurnActorActivateCompleteMessage>(new TurnActorActivateCompleteMessage(-1, -1, string.Empty, "0", false));
    }


}

}
