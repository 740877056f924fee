/*
 * Base class for the round, phase and activation messages, adding a turn actor GUID on top of
 * EncounterObjectMessage. Subclasses call base.Size, base.Save and base.Load first, so this GUID
 * string sits ahead of their own fields in the binary stream.
 */
using BattleTech;
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech {

[SerializableContract("TurnActorMessage")]
public class TurnActorMessage : EncounterObjectMessage {
    
    public override MessageCenterMessageType MessageType {
		get {
			return MessageCenterMessageType.TurnActorMessage;
		}
	}

    /// <summary>
    /// This GUID is the one member here marked with SerializableMember for the Networking target.
    /// </summary>
    [SerializableMember(SerializationTarget.Networking)]
    public string TurnActorGUID { get; private set; }

    /// <summary>
    /// The same GUID is passed as both arguments to the EncounterObjectMessage constructor and is
    /// also stored in TurnActorGUID.
    /// </summary>
    public TurnActorMessage(string turnActorGUID) : base(turnActorGUID, turnActorGUID) {
        this.TurnActorGUID = turnActorGUID;
    }

    /// <summary>
    /// Leaves TurnActorGUID null; subclasses such as TurnActorActivateCompleteMessage reach it
    /// through their own parameterless constructors.
    /// </summary>
    protected TurnActorMessage() {
    }
    
    public override int Size()
    {
        int size = base.Size();
        size += ZENVORIA.Util.Serialization.StorageSpaceString(this.TurnActorGUID);
        return size;
    }

    public override bool ShouldSave()
    {
        return base.ShouldSave();
    }

    /// <summary>
    /// Writes the base fields before the GUID, and Load reads them back in the same order.
    /// </summary>
    public override void Save(SerializationStream stream)
    {
        base.Save(stream);
        stream.PutString(this.TurnActorGUID);
    }

    public override void Load(SerializationStream stream)
    {
        base.Load(stream);
        this.TurnActorGUID = stream.GetString();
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
        return JSONSerializationUtility.ToJSON<TurnActorMessage>(new TurnActorMessage(string.Empty));
    }
}

}
