/*
 * Announces a completed achievement milestone, named by a string id, through the message center,
 * with JSON conversion handled by the shared serialization utility.
 */
using ZENVORIA.Util;

namespace BattleTech
{
    public class AchievementMilestoneMessage : MessageCenterMessage
    {
        public string MilestoneId;

        public override MessageCenterMessageType MessageType
        {
            get { return MessageCenterMessageType.OnAchievementMilestoneComplete; }
        }

        public AchievementMilestoneMessage(string milestoneId)
        {
            MilestoneId = milestoneId;
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<AchievementMilestoneMessage>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<AchievementMilestoneMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template is built with an empty id, so it shows only the message's shape and not
            // a real milestone.
            return JSONSerializationUtility.ToJSON<AchievementMilestoneMessage>(new AchievementMilestoneMessage(""));
        }
    }
}
