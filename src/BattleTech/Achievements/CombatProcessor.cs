using System.Collections.Generic;

namespace BattleTech.Achievements
{
    /// <summary>
    /// Combat kills: every destroyed unit counts toward the kill-count achievements.
    /// </summary>
    public class CombatProcessor : AchievementProcessor
    {
        public CombatProcessor(MessageCenter messageCenter, Dictionary<AchievementID, Achievement> achievements) : base(messageCenter, achievements)
        {
        }

        public override void SubscribeToMessages(bool subscribe)
        {
            messageCenter.Subscribe(MessageCenterMessageType.OnActorDestroyed, OnMessageRecieved, subscribe);
        }

        protected override void OnMessageRecieved(MessageCenterMessage message)
        {
            foreach (Achievement achievement in achievements.Values)
            {
                if (achievement.Stat == StatID.mech_kill_count)
                {
                    UpdateAchievement(achievement);
                }
            }
        }
    }
}
