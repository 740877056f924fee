/*
 * Carries an updated Achievement through the message center under the UpdateAchievements type.
 * JSON output, loading and template generation go through JSONSerializationUtility, typed to this
 * class.
 */
using BattleTech.Achievements;
using ZENVORIA.Util;

namespace BattleTech
{
    public class UpdateAchievementMessage : MessageCenterMessage
    {
        private MessageCenterMessageType _messageType;

        public Achievement updatedAchievement;

        public UpdateAchievementMessage(Achievement updatedAchievement)
        {
            this.updatedAchievement = updatedAchievement;
        }

        public override MessageCenterMessageType MessageType
        {
            // A fixed constant is returned and no instance field is read, so every instance
            // reports the same type.
            get
            {
                return MessageCenterMessageType.UpdateAchievements;
            }
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<UpdateAchievementMessage>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<UpdateAchievementMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template uses a null achievement, so it contains no achievement data.
            return JSONSerializationUtility.ToJSON<UpdateAchievementMessage>(new UpdateAchievementMessage(null));
        }
    }
}
