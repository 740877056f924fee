/*
 * Advances every achievement tied to the eject-count stat when one of the local player's own
 * actors ejects.
 */
using System.Collections.Generic;

namespace BattleTech.Achievements
{
    /// <summary>
    /// Counts ejections of the local player's own units toward the eject achievements.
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
            CombatGameState combat = UnityGameInstance.BattleTechGame.Combat;
            // No active combat or an unknown GUID leaves ejected null, and the message is ignored.
            AbstractActor ejected = combat?.FindActorByGUID(((ActorEjectedMessage)message).EjectedGuid);
            // Only the local player's team counts; ejections on any other team are skipped.
            if (ejected == null || ejected.team != combat.LocalPlayerTeam)
            {
                return;
            }
            // Each matching achievement advances once per ejection.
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
