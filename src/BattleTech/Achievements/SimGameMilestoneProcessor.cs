/*
 * Maps a completed milestone's id text onto an achievement id and updates that achievement when it
 * is in the tracked set.
 */
using System;
using System.Collections.Generic;

namespace BattleTech.Achievements
{
    /// <summary>
    /// Story milestones: a completed milestone whose id names an achievement unlocks it.
    /// </summary>
    public class SimGameMilestoneProcessor : AchievementProcessor
    {
        public SimGameMilestoneProcessor(MessageCenter messageCenter, Dictionary<AchievementID, Achievement> achievements) : base(messageCenter, achievements)
        {
        }

        public override void SubscribeToMessages(bool subscribe)
        {
            messageCenter.Subscribe(MessageCenterMessageType.OnAchievementMilestoneComplete, OnMessageRecieved, subscribe);
        }

        protected override void OnMessageRecieved(MessageCenterMessage message)
        {
            AchievementMilestoneMessage milestone = message as AchievementMilestoneMessage;
            AchievementID id;
            // Parsing ignores case, so "mp_ellavio_virus" matches MP_ELLAVIO_VIRUS. A numeric id
            // such as "5" also parses, to the enum value 5, so the ContainsKey check is what
            // rejects ids that have no tracked achievement.
            if (milestone != null && !string.IsNullOrEmpty(milestone.MilestoneId)
                && Enum.TryParse(milestone.MilestoneId, true, out id) && achievements.ContainsKey(id))
            {
                UpdateAchievement(achievements[id]);
            }
        }
    }
}
