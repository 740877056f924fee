/*
 * Defines a small hierarchy of obstruction messages. An abstract base puts one obstruction GUID in
 * both base slots and exposes it from the acting slot. A concrete message announces that an
 * obstruction's cells changed, and an abstract dropship variant passes its GUID up as the
 * obstruction GUID. Neither abstract class sets a MessageType.
 */
namespace BattleTech
{
    public abstract class ObstructionMessage : EncounterObjectMessage
    {
        public ObstructionMessage(string ostructionGuid)
            : base(ostructionGuid, ostructionGuid)
        { }

        public string ObstructionGuid
        {
            get { return this.actingObjectGuid; }
        }
    }

    public class ObstructionCellsUpdatedMesage : ObstructionMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnObstructionCellsUpdated;
            }
        }

        public ObstructionCellsUpdatedMesage(string ostructionGuid)
            : base(ostructionGuid)
        { }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ObstructionCellsUpdatedMesage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<ObstructionCellsUpdatedMesage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ObstructionCellsUpdatedMesage>(new ObstructionCellsUpdatedMesage("0"));
        }
    }

    public abstract class DropshipMessage : ObstructionMessage
    {
        public DropshipMessage(string dropshipGUID)
            : base(dropshipGUID)
        { }

        /// <summary>
        /// Returns the same value as ObstructionGuid, because the dropship GUID is passed up to the
        /// base as the obstruction GUID.
        /// </summary>
        public string DropshipGuid
        {
            get { return this.actingObjectGuid; }
        }
    }
}
