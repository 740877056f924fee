/*
 * Awards the secret credits achievement: it listens for the credits-complete message and, whatever
 * the message carries, passes that one achievement from the shared table to UpdateAchievement.
 */
using System.Collections.Generic;

namespace BattleTech.Achievements
{
    public class CreditsAchievementProcessor : AchievementProcessor
    {
        public CreditsAchievementProcessor(MessageCenter messageCenter, Dictionary<AchievementID, Achievement> achievements) : base(messageCenter, achievements) {

        }

        public override void SubscribeToMessages(bool subscribe) {
            messageCenter.Subscribe(MessageCenterMessageType.OnCreditsComplete, OnMessageRecieved, subscribe);
        }

        protected override void OnMessageRecieved(MessageCenterMessage message)
        {
            UpdateAchievement(achievements[AchievementID.SECRET_CREDITS]);
        }
    }
}
