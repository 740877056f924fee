/*
 * Counts destroyed enemy actors toward every achievement that tracks the kill-count stat,
 * listening only to actor-destroyed messages.
 */
using System.Collections.Generic;

namespace BattleTech.Achievements
{
    /// <summary>
    /// Combat kills: each unit of the local player's enemies destroyed counts toward the kill-count achievements.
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
            CombatGameState combat = UnityGameInstance.BattleTechGame.Combat;
            // With no active combat the null-conditional leaves destroyed null, and the message is
            // ignored; an unknown GUID has the same effect.
            AbstractActor destroyed = combat?.FindActorByGUID(((ActorDestroyedMessage)message).DestroyedGuid);
            if (destroyed == null || !combat.HostilityMatrix.IsLocalPlayerEnemy(destroyed.team))
            {
                return;
            }
            // Every achievement with this stat advances once for each destroyed actor on a team
            // hostile to the local player.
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
