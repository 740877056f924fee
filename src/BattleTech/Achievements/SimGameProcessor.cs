/*
 * Awards career-mode achievements from sim-game events: purchases, funds changes, contract
 * results, pilot skill-ups and hires, mechs added to the roster, faction alliances, and career and
 * campaign completion. SubscribeToMessages binds each message type to its own handler, so the base
 * OnMessageRecieved stays empty. Each handler casts the message to its expected type and compares
 * its fields against fixed thresholds or names. Matching achievements are looked up by ID in the
 * shared dictionary and passed to UpdateAchievement. Tiered achievements are all updated together
 * on each qualifying event, and how their progress accumulates is left to UpdateAchievement.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.Achievements
{
    public class SimGameProcessor : AchievementProcessor
    {
        public SimGameProcessor(MessageCenter messageCenter, 
            Dictionary<AchievementID, Achievement> achievements) : base(messageCenter, achievements)
        {

        }

        /// <summary>
        /// The subscribe flag is passed unchanged to every registration, so one call covers all
        /// nine message types.
        /// </summary>
        public override void SubscribeToMessages(bool subscribe)
        {
            messageCenter.Subscribe(MessageCenterMessageType.OnSimGamePurchase, ProcessSimGamePurchase, subscribe);
            messageCenter.Subscribe(MessageCenterMessageType.OnSimGameFundsChange, ProcessSimGameFundsChange, subscribe);
            messageCenter.Subscribe(MessageCenterMessageType.OnSimGameContractComplete, ProcessSimGameContractComplete, subscribe);
            messageCenter.Subscribe(MessageCenterMessageType.OnSimGameMechWarriorSkillUp, ProcessSimGameMechWarriorSkillUp, subscribe);
            messageCenter.Subscribe(MessageCenterMessageType.OnSimGameMechWarriorPersonnelChange, ProcessSimGameMechWarriorPersonnelChange, subscribe);
            messageCenter.Subscribe(MessageCenterMessageType.OnSimGameMechAdded, ProcessSimGameMechAdded, subscribe);
            messageCenter.Subscribe(MessageCenterMessageType.OnSimGameAllyFactionAdded, ProcessAllyFactionAdded, subscribe);
            messageCenter.Subscribe(MessageCenterMessageType.OnCareerModeComplete, ProcessCareerModeComplete, subscribe);
            messageCenter.Subscribe(MessageCenterMessageType.OnSimGameCampaignComplete, ProcessCampaignComplete, subscribe);
        }

        /// <summary>
        /// Empty because each message type above has its own handler.
        /// </summary>
        protected override void OnMessageRecieved(MessageCenterMessage message)
        {
        }

        /// <summary>
        /// Only purchases of mech items count; other transaction types and item types are ignored.
        /// </summary>
        private void ProcessSimGamePurchase(MessageCenterMessage message)
        {
            SimGamePurchaseMessage simGamePurchaseMessage = message as SimGamePurchaseMessage;
            if (simGamePurchaseMessage != null)
            {
                if (simGamePurchaseMessage.transactionType == SimGamePurchaseMessage.TransactionType.Purchase)
                {
                    if (simGamePurchaseMessage.item.Type == ShopItemType.Mech)
                    {
                        UpdateAchievement(achievements[AchievementID.SIM_PURCHASE_MECH]);
                    }
                }
            }
        }

        /// <summary>
        /// Each threshold is a strict greater-than, and the tiers are checked independently. Funds
        /// of 12,000,000 update the 5 and 10 million achievements but not the 20 million one, while
        /// exactly 5,000,000 updates none.
        /// </summary>
        private void ProcessSimGameFundsChange(MessageCenterMessage message)
        {
            SimGameFundsChangeMessage messageCenterMessage = message as SimGameFundsChangeMessage;

            if (messageCenterMessage != null)
            {
                if (messageCenterMessage.funds > 5000000)
                {
                    UpdateAchievement(achievements[AchievementID.SIM_5_MIL]);
                }

                if (messageCenterMessage.funds > 10000000)
                {
                    UpdateAchievement(achievements[AchievementID.SIM_10_MIL]);
                }

                if (messageCenterMessage.funds > 20000000)
                {
                    UpdateAchievement(achievements[AchievementID.SIM_20_MIL]);
                }
            }
        }

        private void ProcessSimGameContractComplete(MessageCenterMessage message)
        {
            SimGameContractCompleteMessage simGameContractCompleteMessage = message as SimGameContractCompleteMessage;
            if (simGameContractCompleteMessage != null)
            {
                // Ends true only if the list holds at least one unit and no unit's mech is
                // destroyed. An empty PlayerUnitResults leaves it false, and the first destroyed
                // mech sets it false and stops the scan.
                bool allMechsLivingAtStart = false;

                foreach (UnitResult result in simGameContractCompleteMessage.contract.PlayerUnitResults)
                {
                    if (!result.mech.IsDestroyed)
                    {
                        allMechsLivingAtStart = true;
                    }
                    else
                    {
                        allMechsLivingAtStart = false;
                        break;
                    }
                }
                
                // Priority and tutorial contracts are excluded from every achievement below.
                if (!simGameContractCompleteMessage.contract.IsPriorityContract && !simGameContractCompleteMessage.contract.IsTutorial)
                {

                    // A retreat counts only when no player mech was destroyed.
                    if (simGameContractCompleteMessage.contract.TheMissionResult == MissionResult.Retreat)
                    {
				        if (allMechsLivingAtStart)
                        {
					        UpdateAchievement(achievements[AchievementID.SIM_RETREAT_1]);
					        UpdateAchievement(achievements[AchievementID.SECRET_RETREAT_10]);
				        }
                    }

                    // All five contract-count tiers are updated on every qualifying victory.
                    if (simGameContractCompleteMessage.contract.TheMissionResult == MissionResult.Victory)
                    {

                    UpdateAchievement(achievements[AchievementID.SIM_CONTRACTS_1]);
                    UpdateAchievement(achievements[AchievementID.SIM_CONTRACTS_10]);
                    UpdateAchievement(achievements[AchievementID.SIM_CONTRACTS_25]);
                    UpdateAchievement(achievements[AchievementID.SIM_CONTRACTS_50]);
                    UpdateAchievement(achievements[AchievementID.SIM_CONTRACTS_100]);

                    //check if player is on a mission where they have negotiate
                    if (simGameContractCompleteMessage.contract.PercentageContractSalvage == 1f)
                    {
                        UpdateAchievement(achievements[AchievementID.SIM_NEGOTIATE_SALVAGE]);
                    }

                    // Like the salvage check above, this is a float equality, so only exactly 1f
                    // awards it and 0.99f does not.
                    if (simGameContractCompleteMessage.contract.PercentageContractReputation == 1f)
                    {
                        UpdateAchievement(achievements[AchievementID.SIM_NEGOTIATE_REP]);
                    }
                            
                    // Exactly one deployed unit earns the one-mech achievement, whether or not
                    // that mech survived.
                    if (simGameContractCompleteMessage.contract.PlayerUnitResults.Count == 1)
                    {
                        UpdateAchievement(achievements[AchievementID.SECRET_ONE_MECH_ARMY]);
                    }

                    // numLivingPilots counts units whose mech was not destroyed. hasInjuredPilot
                    // records any pilot with lethal injuries, whether that pilot's mech survived
                    // or not.
                    int numLivingPilots = 0;
                    bool hasInjuredPilot = false;

                    for (int i = 0; i < simGameContractCompleteMessage.contract.PlayerUnitResults.Count; i++)
                    {
                        if (!simGameContractCompleteMessage.contract.PlayerUnitResults[i].mech.IsDestroyed)
                        {
                            numLivingPilots++;
                        }

                        if (simGameContractCompleteMessage.contract.PlayerUnitResults[i].pilot.LethalInjuries)
                        {
                            hasInjuredPilot = true;
                        }
                    } 
                    
                    // Needs more than one deployed unit, exactly one mech left intact and no
                    // lethally injured pilot. For example, four units with three mechs destroyed
                    // and no lethal injuries award it, while a single-unit contract never does.
                    if ((simGameContractCompleteMessage.contract.PlayerUnitResults.Count > 1) && (numLivingPilots == 1) && !hasInjuredPilot)
                    {
                        UpdateAchievement(achievements[AchievementID.SIM_STILL_ALIVE]);
                    }
                }
                }
            }
        }

        /// <summary>
        /// Every skill is checked for exactly 10 on every skill-up, so a pilot already at 10 in one
        /// skill updates that achievement again whenever another skill rises.
        /// </summary>
        private void ProcessSimGameMechWarriorSkillUp(MessageCenterMessage message)
        {
            SimGameMechWarriorSkillUpMessage simGameMechWarriorSkillUpMessage = message as SimGameMechWarriorSkillUpMessage;
            if (simGameMechWarriorSkillUpMessage != null)
            {
                if (simGameMechWarriorSkillUpMessage.pilot.Guts == 10)
                {
                    UpdateAchievement(achievements[AchievementID.SIM_MW_GUTS]);
                }

                if (simGameMechWarriorSkillUpMessage.pilot.Tactics == 10)
                {
                    UpdateAchievement(achievements[AchievementID.SIM_MW_TACTICS]);
                }

                if (simGameMechWarriorSkillUpMessage.pilot.Gunnery == 10)
                {
                    UpdateAchievement(achievements[AchievementID.SIM_MW_GUNNERY]);
                }

                if (simGameMechWarriorSkillUpMessage.pilot.Piloting == 10)
                {
                    UpdateAchievement(achievements[AchievementID.SIM_MW_PILOTING]);
                }

                // A pilot with all four skills at 10 also earns the all-tens secret.
                if ((simGameMechWarriorSkillUpMessage.pilot.Piloting == 10) 
                    && (simGameMechWarriorSkillUpMessage.pilot.Guts == 10)
                    && (simGameMechWarriorSkillUpMessage.pilot.Tactics == 10)
                    && (simGameMechWarriorSkillUpMessage.pilot.Gunnery == 10))
                {
                    UpdateAchievement(achievements[AchievementID.SECRET_ALL_10S]);
                }
            }
        }

        private void ProcessSimGameMechWarriorPersonnelChange(MessageCenterMessage message)
        {
            SimGameMechWarriorPersonnelChangeMessage simGameMechWarriorPersonnelChangeMessage = message as SimGameMechWarriorPersonnelChangeMessage;
            if (simGameMechWarriorPersonnelChangeMessage != null)
            {
                // Only hires count, and pilots whose description ID contains "sim_starter" are
                // skipped; String.Contains compares ordinally and so is case-sensitive.
                if (simGameMechWarriorPersonnelChangeMessage.changeType == SimGameMechWarriorPersonnelChangeMessage.PersonnelChangeType.HIRED)
                {
                    if (!simGameMechWarriorPersonnelChangeMessage.pilot.Description.Id.Contains("sim_starter"))
                    {
                        UpdateAchievement(achievements[AchievementID.SIM_HIRE_MW_5]);
                        UpdateAchievement(achievements[AchievementID.SIM_HIRE_MW_25]);
                        UpdateAchievement(achievements[AchievementID.SIM_HIRE_MW_50]);
                        UpdateAchievement(achievements[AchievementID.SIM_HIRE_MW_100]);
                    }
                }
            }
        }

        private void ProcessSimGameMechAdded(MessageCenterMessage message)
        {
            SimGameMechAddedMessage simGameMechAddedMessage = message as SimGameMechAddedMessage;
            SimGameState simState = UnityGameInstance.BattleTechGame.Simulation;
            // Both the message and a live sim-game state are required, because the roster check
            // reads mechs in storage, active bays and readying bays from the simulation.
            if (simGameMechAddedMessage != null && simState != null)
            {
                if (simGameMechAddedMessage.fromParts)
                {
                    UpdateAchievement(achievements[AchievementID.MECHLAB_BUILT_10]);

                    // The scavenger achievement needs exactly 8 parts for the build, not 8 or
                    // more.
                    if (simGameMechAddedMessage.partsNeededCount == 8)
                    {
                        UpdateAchievement(achievements[AchievementID.STORY_SCAVENGER]);
                    }
                }
                
                List<ChassisDef> chassisDefs = simState.GetAllInventoryMechDefs();
                List<MechDef> activeMechs = new List<MechDef>(simState.ActiveMechs.Values);
                List<MechDef> readyingMechs = new List<MechDef>(simState.ReadyingMechs.Values);

                // Keys are case-insensitive, so chassis names that differ only in case share one
                // entry. Assigning through the indexer below adds any unlisted chassis name as a
                // new key set to true, so unlisted chassis never block the check.
                Dictionary<string, bool> mechTypesDictionary = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase)
                {
                    {"Atlas", false },
                    {"Awesome", false },
                    {"Banshee", false },
                    {"Battlemaster", false },
                    {"Blackjack", false },
                    {"Black Knight", false },
                    {"Cataphract", false },
                    {"Catapult", false },
                    {"Centurion", false },
                    {"Cicada", false },
                    {"Commando", false },
                    {"Dragon", false },
                    {"Enforcer", false },
                    {"Firestarter", false },
                    {"Grasshopper", false },
                    {"Griffin", false },
                    {"Highlander", false },
                    {"Hunchback", false },
                    {"JagerMech", false },
                    {"Jenner", false },
                    {"King Crab", false },
                    {"Kintaro", false },
                    {"Locust", false },
                    {"Orion", false },
                    {"Panther", false },
                    {"Quickdraw", false },
                    {"Shadow Hawk", false },
                    {"Spider", false },
                    {"Stalker", false },
                    {"Thunderbolt", false },
                    {"Trebuchet", false },
                    {"UrbanMech", false },
                    {"Victor", false },
                    {"Vindicator", false },
                    {"Wolverine", false },
                    {"Zeus", false }
                };

                // Marks each chassis seen in storage, active mechs or readying mechs; a repeated
                // name just sets the same key again.
                for (int i = 0; i < chassisDefs.Count; i++)
                {
                    mechTypesDictionary[chassisDefs[i].Description.Name] = true;
                }

                for (int i = 0; i < activeMechs.Count; i++)
                {
                    mechTypesDictionary[activeMechs[i].Chassis.Description.Name] = true;
                }

                for (int i = 0; i < readyingMechs.Count; i++)
                {
                    mechTypesDictionary[readyingMechs[i].Chassis.Description.Name] = true;
                }

                // Awards the roster achievement once every listed chassis name has been seen at
                // least once across the three sources.
                if (!mechTypesDictionary.ContainsValue(false)) // This check assumes and encourages the achievement desc remain generic.
                {
                    UpdateAchievement(achievements[AchievementID.SECRET_COMPLETE_ROSTER]);
                }
            }
        }

        /// <summary>
        /// The comparisons are exact and case-sensitive, and a faction name that matches none of
        /// these awards nothing.
        /// </summary>
        private void ProcessAllyFactionAdded(MessageCenterMessage message)
        {
            SimGameAllyFactionAddedMessage simGameAllyFactionAddedMessage = message as SimGameAllyFactionAddedMessage;
            if (simGameAllyFactionAddedMessage.AlliedFaction == "Steiner")
            {
                UpdateAchievement(achievements[AchievementID.SIM_ALLY_STEINER]);
            }
            else if (simGameAllyFactionAddedMessage.AlliedFaction == "Davion")
            {
                UpdateAchievement(achievements[AchievementID.SIM_ALLY_DAVION]);
            }
            else if (simGameAllyFactionAddedMessage.AlliedFaction == "Liao")
            {
                UpdateAchievement(achievements[AchievementID.SIM_ALLY_LIAO]);
            }
            else if (simGameAllyFactionAddedMessage.AlliedFaction == "Kurita")
            {
                UpdateAchievement(achievements[AchievementID.SIM_ALLY_KURITA]);
            }
            else if (simGameAllyFactionAddedMessage.AlliedFaction == "Marik")
            {
                UpdateAchievement(achievements[AchievementID.SIM_ALLY_MARIK]);
            }
            else if (simGameAllyFactionAddedMessage.AlliedFaction == "MagistracyOfCanopus")
            {
                UpdateAchievement(achievements[AchievementID.SIM_ALLY_MAGISTRACY]);
            }
            else if (simGameAllyFactionAddedMessage.AlliedFaction == "TaurianConcordat")
            {
                UpdateAchievement(achievements[AchievementID.SIM_ALLY_TAURIAN]);
            }
            else if (simGameAllyFactionAddedMessage.AlliedFaction == "AuriganPirates")
            {
                UpdateAchievement(achievements[AchievementID.SECRET_ALLY_PIRATES]);
            }
        }

        /// <summary>
        /// Career completion is updated on every message. The score tiers are strict greater-than
        /// checks made independently, so a score of 500,000 updates veteran and elite but not
        /// legendary, and exactly 320,000 updates none of them.
        /// </summary>
        private void ProcessCareerModeComplete(MessageCenterMessage message)
        {
            CareerModeCompleteMessage careerModeCompleteMessage = message as CareerModeCompleteMessage;
            UpdateAchievement(achievements[AchievementID.SIM_CAREER_COMPLETE]);

            if (careerModeCompleteMessage.IsIronman)
            {
                UpdateAchievement(achievements[AchievementID.SIM_CAREER_IRONMAN]);
            }

            if (careerModeCompleteMessage.CareerScore > 320000)
            {
                UpdateAchievement(achievements[AchievementID.SIM_CAREER_VETERAN]);
            }
            
            if (careerModeCompleteMessage.CareerScore > 480000)
            {
                UpdateAchievement(achievements[AchievementID.SIM_CAREER_ELITE]);
            }
            
            if (careerModeCompleteMessage.CareerScore > 720000)
            {
                UpdateAchievement(achievements[AchievementID.SIM_CAREER_LEGENDARY]);
            }
            
            if (careerModeCompleteMessage.CareerScore > 784000)
            {
                UpdateAchievement(achievements[AchievementID.SECRET_CAREER_KERENSKY]);
            }
        }

        /// <summary>
        /// The ironman and Dekker checks are independent, so a campaign finished with both flags
        /// set updates both achievements.
        /// </summary>
        private void ProcessCampaignComplete(MessageCenterMessage message)
        {
            SimGameCampaignCompleteMessage simGameCampaignCompleteMessage = message as SimGameCampaignCompleteMessage;
            if (simGameCampaignCompleteMessage != null)
            {
                if (simGameCampaignCompleteMessage.IsIronman)
                {
                    UpdateAchievement(achievements[AchievementID.STORY_IRONMAN]);
                }

                if (simGameCampaignCompleteMessage.IsDekkerAlive)
                {
                    UpdateAchievement(achievements[AchievementID.SECRET_DEKKER_LIVES]);
                }
            }
        }
    }
}
