/*
 * Carries a message-center notice that an aura effect was applied, naming the creator, the target,
 * the effect ID and its effect data. It reports its type as OnAuraAdded. Its JSON round trip goes
 * through the shared serialization utility, which writes these properties out and fills them back
 * into an existing instance.
 */
namespace BattleTech {
    public class AuraAddedMessage : MessageCenterMessage {
        public override MessageCenterMessageType MessageType {
            get {
                return MessageCenterMessageType.OnAuraAdded;
            }
        }

        /// <summary>
        /// Protected setters mean callers outside the class fix these values through the
        /// constructor; FromJSON refills them on an existing instance.
        /// </summary>
        public string creatorID { get; protected set; }

        public string targetID { get; protected set; }

        public string effectID { get; protected set; }

        public EffectData effectData { get; protected set; }

        public AuraAddedMessage(string creatorID, string targetID, string effectID, EffectData effectData) {
            this.creatorID = creatorID;
            this.targetID = targetID;
            this.effectID = effectID;
            this.effectData = effectData;
        }

        // Required for deserialization
        // ReSharper disable once UnusedMember.Local 
        private AuraAddedMessage() {}

        public override string ToJSON() {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON(this);;
        }

        public override void FromJSON(string json) {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON(this, json);;
        }

        /// <summary>
        /// Serializes a fresh instance with empty IDs and no effect data, so the output shows the
        /// message's JSON layout rather than any real aura.
        /// </summary>
        public override string GenerateJSONTemplate() {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON(new AuraAddedMessage("", "", "", null));
        }

    }
}
