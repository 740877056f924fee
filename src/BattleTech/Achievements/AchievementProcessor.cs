using System.Collections.Generic;

namespace BattleTech.Achievements
{
    /// <summary>
    /// Base of the classes that turn game messages into achievement progress.
    /// </summary>
    public abstract class AchievementProcessor
    {
        protected MessageCenter messageCenter;
        protected Dictionary<AchievementID, Achievement> achievements;

        protected AchievementProcessor(MessageCenter messageCenter, Dictionary<AchievementID, Achievement> achievements)
        {
            this.messageCenter = messageCenter;
            this.achievements = achievements;
        }

        public abstract void SubscribeToMessages(bool subscribe);

        protected abstract void OnMessageRecieved(MessageCenterMessage message);

        /// <summary>
        /// Advances the achievement one step and tells the backend (through the message center)
        /// whenever its state changed.
        /// </summary>
        protected void UpdateAchievement(Achievement achievement)
        {
            if (achievement == null || achievement.Achieved)
            {
                return;
            }
            achievement.Increment();
            messageCenter.PublishMessage(new UpdateAchievementMessage(achievement));
        }
    }
}
