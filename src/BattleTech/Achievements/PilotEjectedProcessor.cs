using System.Collections.Generic;

namespace BattleTech.Achievements
{
    /// <summary>
    /// Counts ejections toward the eject achievements.
    /// </summary>
    public class PilotEjectedProcessor : AchievementProcessor
    {
        public PilotEjectedProcessor(MessageCenter messageCenter, Dictionary<AchievementID, Achievement> achievements) : base(messageCenter, achievements)
        {
        }

        public override void SubscribeToMessages(bool subscribe)
        {
            messageCenter.Subscribe(MessageCenterMessageType.OnActorEjected, OnMessageRecieved, subscribe);
        }

        protected override void OnMessageRecieved(MessageCenterMessage message)
        {
            foreach (Achievement achievement in achievements.Values)
            {
                if (achievement.Stat == StatID.eject_count)
                {
                    UpdateAchievement(achievement);
                }
            }
        }
    }
}
