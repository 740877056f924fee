/*
 * Tells message-center listeners that an aura effect was taken off a target, carrying the creator,
 * target, effect ID and effect data. It reports its type as OnAuraRemoved, and converts to and
 * from JSON through the shared serialization utility.
 */
namespace BattleTech
{

    public class AuraRemovedMessage : MessageCenterMessage
    {

        public override MessageCenterMessageType MessageType
        { get { return MessageCenterMessageType.OnAuraRemoved; } }

        /// <summary>
        /// These values are set once by the constructor; outside code cannot reassign them except
        /// by calling FromJSON on the instance.
        /// </summary>
        public string creatorID { get; protected set; }

        public string targetID { get; protected set; }

        public string effectID { get; protected set; }

        public EffectData effectData { get; protected set; }

        public AuraRemovedMessage(string creatorID, string targetID, string effectID, EffectData effectData)
        {
            this.creatorID = creatorID;
            this.targetID = targetID;
            this.effectID = effectID;
            this.effectData = effectData;
        }

        // Required for deserialization
        // ReSharper disable once UnusedMember.Local 
        private AuraRemovedMessage()
        {
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON(this);
            ;
        }

        /// <summary>
        /// Writes the parsed values into this instance in place instead of returning a new message.
        /// </summary>
        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON(this, json);
            ;
        }

        /// <summary>
        /// The template instance has empty IDs and null effect data, so it shows field names and
        /// structure only.
        /// </summary>
        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON(new AuraRemovedMessage("", "", "", null));
        }
    }
}
