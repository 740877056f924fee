/*
 * Updates the single MP_ELLAVIO_VIRUS achievement each time a virus-propagation message arrives,
 * without reading the message content.
 */
using System.Collections.Generic;

namespace BattleTech.Achievements
{
    /// <summary>
    /// Unlocks the virus achievement when the virus message is passed on.
    /// </summary>
    public class EllavioVirusProcessor : AchievementProcessor
    {
        public EllavioVirusProcessor(MessageCenter messageCenter, Dictionary<AchievementID, Achievement> achievements) : base(messageCenter, achievements)
        {
        }

        public override void SubscribeToMessages(bool subscribe)
        {
            messageCenter.Subscribe(MessageCenterMessageType.PropagateEllavioVirus, OnMessageRecieved, subscribe);
        }

        protected override void OnMessageRecieved(MessageCenterMessage message)
        {
            Achievement achievement;
            // If that achievement is not in the dictionary, the message is dropped silently.
            if (achievements.TryGetValue(AchievementID.MP_ELLAVIO_VIRUS, out achievement))
            {
                UpdateAchievement(achievement);
            }
        }
    }
}
