/*
 * Signals that the sim-game campaign has finished and carries two flags, IsDekkerAlive and
 * IsIronman. JSON conversion in both directions goes through the shared serialization utility.
 */
using ZENVORIA.Util;

namespace BattleTech
{
    public class SimGameCampaignCompleteMessage : MessageCenterMessage
    {
        public bool IsDekkerAlive;
        public bool IsIronman;

        /// <summary>
        /// Both parameters default to false, so constructing the message without arguments reports
        /// false for each flag. The JSON template uses these same values.
        /// </summary>
        public SimGameCampaignCompleteMessage(bool isDekkerAlive = false, bool isIronman = false)
        {
            this.IsDekkerAlive = isDekkerAlive;
            this.IsIronman = isIronman;
        }

        public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.OnSimGameCampaignComplete; } }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<SimGameCampaignCompleteMessage>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<SimGameCampaignCompleteMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<SimGameCampaignCompleteMessage>(new SimGameCampaignCompleteMessage(false, false));
        }
    }
}
