/*
 * Records, for each player unit during a combat, whether it has been knocked down, taken head
 * damage, been shut down or died. At contract end it awards the Rasputin secret achievement for
 * any unit that suffered the first three and was not recorded as dead. Combat creation clears the
 * stats and registers the attack-complete and round-begin handlers. The stats dictionary is then
 * built lazily from the local player team on the first round start or attack. Attack-complete
 * messages set sticky flags on targets and attacker, and either contract-complete message reads
 * them; while the dictionary is still null, the contract handlers do nothing.
 */
using BattleTech;
using BattleTech.UI;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.Achievements
{
    public class RasputinProcessor : AchievementProcessor
    {
        /// <summary>
        /// Keyed by actor GUID. Null means tracking has not started for the current combat, a state
        /// that both contract handlers and both lazy-init points test for.
        /// </summary>
        private Dictionary<string, RasputinStats> playerMechStats;
        public RasputinProcessor(MessageCenter messageCenter, 
            Dictionary<AchievementID, Achievement> achievements) : base(messageCenter, achievements)
        {
        }

        public override void SubscribeToMessages(bool subscribe)
        {
            messageCenter.Subscribe(MessageCenterMessageType.OnSkirmishContractComplete, ProcessSkirmishContractComplete, subscribe);
            messageCenter.Subscribe(MessageCenterMessageType.OnSimGameContractComplete, ProcessSimGameContractComplete, subscribe);
            messageCenter.Subscribe(MessageCenterMessageType.OnCombatGameCreated, ProcessCombatGameCreated, subscribe);
        }

        /// <summary>
        /// Only attack-complete messages are routed here, through the subscriber added in
        /// ProcessCombatGameCreated; any other type is ignored.
        /// </summary>
        protected override void OnMessageRecieved(MessageCenterMessage message)
        {
            MessageCenterMessageType type = message.MessageType;
            switch (type)
            {
                case MessageCenterMessageType.OnAttackComplete:
                    ProcessAttackComplete(message);
                    break;
            }
        }

        /// <summary>
        /// Resetting to null makes the next round start or attack rebuild the stats for the new
        /// combat's team instead of reusing the previous combat's units.
        /// </summary>
        private void ProcessCombatGameCreated(MessageCenterMessage message)
        {
            playerMechStats = null;
            messageCenter.AddSubscriber(MessageCenterMessageType.OnAttackComplete, OnMessageRecieved);
            messageCenter.AddSubscriber(MessageCenterMessageType.OnRoundBegin, ProcessRoundBegin);
        }

        /// <summary>
        /// Builds the stats before the first attack so every team unit is tracked from the start;
        /// later rounds keep the flags already recorded.
        /// </summary>
        private void ProcessRoundBegin(MessageCenterMessage message)
        {
            if (playerMechStats == null)
            {
                InitPlayerMechStats();
            }
        }

        /// <summary>
        /// UpdateAchievement is called once for each qualifying unit, so two qualifying units call
        /// it twice.
        /// </summary>
        private void ProcessSkirmishContractComplete(MessageCenterMessage message)
        {
            if (playerMechStats == null)
            {
                return;
            }
            foreach (KeyValuePair<string, RasputinStats> pair in playerMechStats)
            {
                if (pair.Value.IsRasputin)
                {
                    UpdateAchievement(achievements[AchievementID.SECRET_RASPUTIN]);
                }
            }
        }

        /// <summary>
        /// Same check as the skirmish handler, run when a career contract ends.
        /// </summary>
        private void ProcessSimGameContractComplete(MessageCenterMessage message)
        {
            if (playerMechStats == null)
            {
                return;
            }

            foreach (KeyValuePair<string, RasputinStats> pair in playerMechStats)
            {
                if (pair.Value.IsRasputin)
                {
                    UpdateAchievement(achievements[AchievementID.SECRET_RASPUTIN]);
                }
            }
        }

        /// <summary>
        /// Flags are only ever set to true and never cleared, so a unit knocked down in one attack
        /// and shut down in a later one accumulates both.
        /// </summary>
        private void ProcessAttackComplete(MessageCenterMessage message)
        {
            if (playerMechStats == null)
            {
                InitPlayerMechStats();
            }

            AttackCompleteMessage attackMessage = message as AttackCompleteMessage;
            if (attackMessage != null)
            {
                AttackDirector.AttackSequence attackSequence = attackMessage.attackSequence;

                // Reads the live combat state to resolve target GUIDs; if either the state or the
                // sequence is missing, the message is logged and dropped.
                CombatGameState combatState = UnityGameInstance.BattleTechGame.Combat;
                if (combatState == null || attackSequence == null)
                {
                    Debug.LogError("Achievements trying to process attackSequence, but the CombatGameState is null!");
                    return;
                }

                // Updates only targets that belong to the local player, are Mech instances and
                // were on the team when the stats were built; units added later have no entry and
                // are skipped.
                for (int i = 0; i < attackSequence.allAffectedTargetIds.Count; i++)
                {
                    ICombatant targetCombatant = combatState.FindCombatantByGUID(attackSequence.allAffectedTargetIds[i]);

                    if (IsLocalPlayer(targetCombatant))
                    {
                        Mech mech = targetCombatant as Mech;
                        if (mech != null && playerMechStats.ContainsKey(mech.GUID))
                        {
                            if (mech.IsOrWillBeProne)
                            {
                                playerMechStats[mech.GUID].sufferedKnockdown = true;
                            }

                            // Head damage means head armor is below the location maximum at check
                            // time, so damage taken in an earlier attack also sets the flag here.
                            if (mech.ArmorForLocation((int)ArmorLocation.Head) < mech.MaxArmorForLocation((int)ArmorLocation.Head))
                            {
                                playerMechStats[mech.GUID].sufferedHeadDamage = true;
                            }

                            if (mech.IsShutDown)
                            {
                                playerMechStats[mech.GUID].sufferedShutdown = true;
                            }

                            if (mech.IsDead)
                            {
                                playerMechStats[mech.GUID].isDead = true;
                            }
                        }
                    }
                }

                // The attacker's own state is checked as well, since a unit can shut down or fall
                // after its own attack; head damage is checked only for targets.
                if (IsLocalPlayer(attackSequence.attacker))
                {
                    Mech attackerMech = attackSequence.attacker as Mech;
                    if (attackerMech != null && playerMechStats.ContainsKey(attackerMech.GUID))
                    {
                        if (attackerMech.IsShutDown)
                        {
                            playerMechStats[attackerMech.GUID].sufferedShutdown = true;
                        }

                        if (attackerMech.IsOrWillBeProne)
                        {
                            playerMechStats[attackerMech.GUID].sufferedKnockdown = true;
                        }

                        if (attackerMech.IsDead)
                        {
                            playerMechStats[attackerMech.GUID].isDead = true;
                        }
                    }
                }
            }
        }

        private bool IsLocalPlayer(ICombatant combatant)
        {
            return combatant != null && combatant.team.IsLocalPlayer;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if two units share a GUID. Every unit on the
        /// team gets an entry, but only Mech units are ever updated in ProcessAttackComplete.
        /// </summary>
        private void InitPlayerMechStats()
        {
            playerMechStats = new Dictionary<string, RasputinStats>();
            List<AbstractActor> team = UnityGameInstance.BattleTechGame.Combat.LocalPlayerTeam.units;
            for (int i = 0; i < team.Count; i++)
            {
                RasputinStats stats = new RasputinStats(team[i]);
                playerMechStats.Add(stats.MechGUID, stats);
            }
        }

        private class RasputinStats
        {
            public string MechGUID { get; private set; }

            public bool sufferedKnockdown;
            public bool sufferedHeadDamage;
            public bool sufferedShutdown;
            public bool isDead;

            /// <summary>
            /// True only when head damage, knockdown and shutdown have all been recorded and the
            /// unit has not been recorded as dead.
            /// </summary>
            public bool IsRasputin
            {
                get
                {
                    return sufferedHeadDamage && sufferedKnockdown && sufferedShutdown && !isDead;
                }
            }

            public RasputinStats(AbstractActor actor)
            {
                MechGUID = actor.GUID;
            }
        }
    }
}
