/*
 * Turns simulation-game messages into analytics events sent through BattleTechAnalyticsAPI.
 * BeginSession registers one private handler per message type on the MessageCenter. Each handler
 * casts the message to its concrete type, builds a string-to-string dictionary keyed by the shared
 * constants, and calls ReportEvent with skipConsent set. Most payloads carry the playthrough id
 * and in-game day, read from the SimGameState captured at construction. ReportSimGameSettings is
 * public and not tied to a message, and one contract completion fans out into five separate
 * events.
 */
using System;
using System.Collections.Generic;
using fastJSON;
using ZENVORIA;

namespace BattleTech.Analytics.Sim
{
    public class BattleTechSimAnalytics
    {
        /// <summary>
        /// Source of the report messages; when it is null, subscribing is skipped and no handler
        /// ever runs.
        /// </summary>
        private MessageCenter messageCenter;

        [JsonIgnore]
        private ZENVORIA.Logging.ILog logger = ZENVORIA.Logging.Logger.GetLogger("Analytics.Sim");

        /// <summary>
        /// Read by every report for InstanceGUID and, in most, DaysPassed; it is fixed at
        /// construction, so it refers to whichever simulation existed then.
        /// </summary>
        private SimGameState simGame;

        private BattleTech.Network.Services.BattleTechAnalyticsAPI analyticsApi;

        public BattleTechSimAnalytics(MessageCenter messageCenter, BattleTech.Network.Services.BattleTechAnalyticsAPI analyticsApi)
        {
            this.messageCenter = messageCenter;
            this.analyticsApi = analyticsApi;
            // Captured once from the UnityGameInstance singleton; if Simulation is null at this
            // point, every report that dereferences simGame will throw.
            simGame = LazySingletonBehavior<UnityGameInstance>.Instance.Game.Simulation;
        }

        /// <summary>
        /// Call after construction to start receiving reports; each of the six message types is
        /// routed to its handler below.
        /// </summary>
        public void BeginSession()
        {
            UpdateMessageSubscriptions(subscribe: true);
        }

        public void EndSession()
        {
            UpdateMessageSubscriptions(subscribe: false);
        }

        /// <summary>
        /// Each Subscribe call pairs a message type with the handler that casts to that message's
        /// concrete class, so a pairing must stay in step with the cast inside its handler.
        /// </summary>
        private void UpdateMessageSubscriptions(bool subscribe)
        {
            if (messageCenter != null)
            {
                if (subscribe)
                {
                    messageCenter.Subscribe(MessageCenterMessageType.OnReportMechwarriorSkillUp, ReportMechWarriorSkilledUp, subscribe);
                    messageCenter.Subscribe(MessageCenterMessageType.OnReportMechwarriorHired, ReportMechWarriorHired, subscribe);
                    messageCenter.Subscribe(MessageCenterMessageType.OnReportMechWarriorKilled, ReportMechWarriorKilled, subscribe);
                    messageCenter.Subscribe(MessageCenterMessageType.OnReportShipUpgradePurchased, ReportShipUpgradePurchased, subscribe);
                    messageCenter.Subscribe(MessageCenterMessageType.OnSimGameContractComplete, ReportContractComplete, subscribe);
                    messageCenter.Subscribe(MessageCenterMessageType.OnSimRoomStateChanged, ReportSimGameRoomChange, subscribe);
                }

            }
        }

        /// <summary>
        /// Builds one event listing the chosen option of every difficulty setting that has a
        /// telemetry name. For each such setting the current option index is looked up by ID; -1
        /// means nothing is selected, and the setting is left out. Dictionary.Add throws
        /// ArgumentException if two settings share a telemetry name or one reuses the
        /// playthrough_id key.
        /// </summary>
        public void ReportSimGameSettings(bool isNewGame)
        {
            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            eventValues.Add(BattleTechAnalyticsConstants.PLAYTHROUGH_ID, simGame.InstanceGUID);
            foreach (SimGameDifficulty.DifficultySetting setting in simGame.DifficultySettings.GetSettings())
            {
                if (!string.IsNullOrEmpty(setting.TelemetryEventName))
                {
                    int curSettingIndex = simGame.DifficultySettings.GetCurSettingIndex(setting.ID);
                    if (curSettingIndex != -1)
                    {
                        // The index goes straight into Options, so it must be in range for that
                        // setting's option list.
                        SimGameDifficulty.DifficultyOption difficultyOption = setting.Options[curSettingIndex];
                        eventValues.Add(setting.TelemetryEventName, difficultyOption.TelemetryEventDesc);
                    }
                }
            }

            // isNewGame true gives gameplay_settings_start; false gives gameplay_settings_change.
            string eventName = ((!isNewGame) ? "gameplay_settings_change" : "gameplay_settings_start");
            analyticsApi.ReportEvent(new BattleTech.Common.Models.AnalyticsEventInfo
            {
                EventName = eventName,
                values = eventValues
            }, skipConsent: true);
        }

        /// <summary>
        /// Sends one pilot_skilltree event per entry in UpgradedPilotSkills. Two upgraded skills,
        /// one at level 5 and one at level 3, give two events, each with skill_level as the
        /// integer's text. The message must be a ReportMechWarriorSkillUpMessage, since a failed as
        /// cast leaves null and the loop then throws.
        /// </summary>
        private void ReportMechWarriorSkilledUp(MessageCenterMessage message)
        {
            ReportMechWarriorSkillUpMessage reportMechWarriorSkillUpMessage = message as ReportMechWarriorSkillUpMessage;
            foreach (KeyValuePair<string, int> upgradedPilotSkill in reportMechWarriorSkillUpMessage.UpgradedPilotSkills)
            {
                analyticsApi.ReportEvent(new BattleTech.Common.Models.AnalyticsEventInfo
                {
                    EventName = "pilot_skilltree",
                    values = new Dictionary<string, string>
                    {
                        { BattleTechAnalyticsConstants.PLAYTHROUGH_ID, simGame.InstanceGUID },
                        { BattleTechAnalyticsConstants.INGAME_DAY, simGame.DaysPassed.ToString() },
                        {
                            BattleTechAnalyticsConstants.MECHWARRIRO_ID,
                            reportMechWarriorSkillUpMessage.upgradedPilot.Name
                        },
                        { "skill_type", upgradedPilotSkill.Key },
                        { "skill_level", upgradedPilotSkill.Value.ToString() }
                    }
                }, skipConsent: true);
            }
        }

        /// <summary>
        /// Sends one mechwarrior_hired event naming the hired pilot, tagged with playthrough and
        /// day.
        /// </summary>
        private void ReportMechWarriorHired(MessageCenterMessage message)
        {
            ReportMechwarriorHiredMessage reportMechwarriorHiredMessage = message as ReportMechwarriorHiredMessage;
            analyticsApi.ReportEvent(new BattleTech.Common.Models.AnalyticsEventInfo
            {
                EventName = "mechwarrior_hired",
                values = new Dictionary<string, string>
                {
                    { BattleTechAnalyticsConstants.PLAYTHROUGH_ID, simGame.InstanceGUID },
                    { BattleTechAnalyticsConstants.INGAME_DAY, simGame.DaysPassed.ToString() },
                    {
                        BattleTechAnalyticsConstants.MECHWARRIRO_ID,
                        reportMechwarriorHiredMessage.hiredPilot.Name
                    }
                }
            }, skipConsent: true);
        }

        private void ReportMechWarriorKilled(MessageCenterMessage message)
        {
            ReportMechwarriorKilledMessage reportMechwarriorKilledMessage = message as ReportMechwarriorKilledMessage;
            // A kill report without a pilot produces no event at all.
            if (reportMechwarriorKilledMessage.killedPilot == null)
            {
                return;
            }
            analyticsApi.ReportEvent(new BattleTech.Common.Models.AnalyticsEventInfo
            {
                EventName = "mechwarrior_death",
                values = new Dictionary<string, string>
                {
                    { BattleTechAnalyticsConstants.PLAYTHROUGH_ID, simGame.InstanceGUID },
                    { BattleTechAnalyticsConstants.INGAME_DAY, simGame.DaysPassed.ToString() },
                    {
                        BattleTechAnalyticsConstants.CONTRACT_NAME,
                        reportMechwarriorKilledMessage.contractName
                    },
                    {
                        BattleTechAnalyticsConstants.MECHWARRIRO_ID,
                        reportMechwarriorKilledMessage.killedPilot.Name
                    }
                }
            }, skipConsent: true);
        }

        /// <summary>
        /// Sends five events for one completed contract, in this order: contract_end,
        /// contract_accepted, mech_lineup, mechwarrior_lineup and contract_negotiated. All of them
        /// read the same contract object, so a null contract in the message throws before any event
        /// is sent.
        /// </summary>
        private void ReportContractComplete(MessageCenterMessage message)
        {
            SimGameContractCompleteMessage simGameContractCompleteMessage = message as SimGameContractCompleteMessage;
            Dictionary<string, string> values = new Dictionary<string, string>();
            // contract_type is main for a story contract and side otherwise; outcome is the
            // mission result's ToString passed through Utilities.LowercaseFirst.
            analyticsApi.ReportEvent(new BattleTech.Common.Models.AnalyticsEventInfo
            {
                EventName = "contract_end",
                values = new Dictionary<string, string>
                {
                    { BattleTechAnalyticsConstants.PLAYTHROUGH_ID, simGame.InstanceGUID },
                    { BattleTechAnalyticsConstants.INGAME_DAY, simGame.DaysPassed.ToString() },
                    {
                        BattleTechAnalyticsConstants.CONTRACT_TYPE,
                        simGameContractCompleteMessage.contract.IsStoryContract ? "main" : "side"
                    },
                    {
                        BattleTechAnalyticsConstants.CONTRACT_NAME,
                        simGameContractCompleteMessage.contract.Name
                    },
                    {
                        "outcome",
                        Utilities.LowercaseFirst(simGameContractCompleteMessage.contract.TheMissionResult.ToString())
                    },
                    {
                        BattleTechAnalyticsConstants.STAR_SYSTEM,
                        simGameContractCompleteMessage.contract.TargetSystem
                    }
                }
            }, skipConsent: true);
            // Repeats the contract's type, name and target system under the contract_accepted
            // name, without an outcome.
            analyticsApi.ReportEvent(new BattleTech.Common.Models.AnalyticsEventInfo
            {
                EventName = "contract_accepted",
                values = new Dictionary<string, string>
                {
                    { BattleTechAnalyticsConstants.PLAYTHROUGH_ID, simGame.InstanceGUID },
                    { BattleTechAnalyticsConstants.INGAME_DAY, simGame.DaysPassed.ToString() },
                    {
                        BattleTechAnalyticsConstants.CONTRACT_TYPE,
                        simGameContractCompleteMessage.contract.IsStoryContract ? "main" : "side"
                    },
                    {
                        BattleTechAnalyticsConstants.CONTRACT_NAME,
                        simGameContractCompleteMessage.contract.Name
                    },
                    {
                        BattleTechAnalyticsConstants.STAR_SYSTEM,
                        simGameContractCompleteMessage.contract.TargetSystem
                    }
                }
            }, skipConsent: true);
            // A fresh dictionary is built for each lineup event instead of adding to the one
            // already handed to ReportEvent, so keys from one lineup never appear in the other's
            // values. The game mode comes from GetCurrentGameMode with this contract.
            values = new Dictionary<string, string>
            {
                {
                    BattleTechAnalyticsConstants.GAME_MODE,
                    BattleTechAnalyticsConstants.GetCurrentGameMode(simGameContractCompleteMessage.contract).ToString()
                },
                { BattleTechAnalyticsConstants.PLAYTHROUGH_ID, simGame.InstanceGUID },
                { BattleTechAnalyticsConstants.INGAME_DAY, simGame.DaysPassed.ToString() },
                {
                    BattleTechAnalyticsConstants.CONTRACT_NAME,
                    simGameContractCompleteMessage.contract.Name
                }
            };
            // Keys are numbered from 1 in PlayerUnitResults order: three units give mech_1, mech_2
            // and mech_3, each holding that unit's mech name.
            for (int i = 0; i < simGameContractCompleteMessage.contract.PlayerUnitResults.Count; i++)
            {
                values.Add($"mech_{i + 1}", simGameContractCompleteMessage.contract.PlayerUnitResults[i].mech.Name);
            }
            analyticsApi.ReportEvent(new BattleTech.Common.Models.AnalyticsEventInfo
            {
                EventName = "mech_lineup",
                values = values
            }, skipConsent: true);
            values = new Dictionary<string, string>
            {
                {
                    BattleTechAnalyticsConstants.GAME_MODE,
                    BattleTechAnalyticsConstants.GetCurrentGameMode(simGameContractCompleteMessage.contract).ToString()
                },
                { BattleTechAnalyticsConstants.PLAYTHROUGH_ID, simGame.InstanceGUID },
                { BattleTechAnalyticsConstants.INGAME_DAY, simGame.DaysPassed.ToString() },
                {
                    BattleTechAnalyticsConstants.CONTRACT_NAME,
                    simGameContractCompleteMessage.contract.Name
                }
            };
            for (int j = 0; j < simGameContractCompleteMessage.contract.PlayerUnitResults.Count; j++)
            {
                // Uses the same indexing as the mech loop, so warrior_2 is the pilot of the unit
                // whose mech is mech_2.
                values.Add($"warrior_{j + 1}", simGameContractCompleteMessage.contract.PlayerUnitResults[j].pilot.Name);
            }
            analyticsApi.ReportEvent(new BattleTech.Common.Models.AnalyticsEventInfo
            {
                EventName = "mechwarrior_lineup",
                values = values
            }, skipConsent: true);
            // Reports the contract's salvage, payment and reputation percentages as plain ToString
            // text; unlike the other contract events, it carries no in-game day.
            analyticsApi.ReportEvent(new BattleTech.Common.Models.AnalyticsEventInfo
            {
                EventName = "contract_negotiated",
                values = new Dictionary<string, string>
                {
                    { BattleTechAnalyticsConstants.PLAYTHROUGH_ID, simGame.InstanceGUID },
                    {
                        BattleTechAnalyticsConstants.CONTRACT_NAME,
                        simGameContractCompleteMessage.contract.Name
                    },
                    {
                        "salvage",
                        simGameContractCompleteMessage.contract.PercentageContractSalvage.ToString()
                    },
                    {
                        "payment",
                        simGameContractCompleteMessage.contract.PercentageContractValue.ToString()
                    },
                    {
                        "reputation",
                        simGameContractCompleteMessage.contract.PercentageContractReputation.ToString()
                    }
                }
            }, skipConsent: true);
        }

        /// <summary>
        /// Sends one ship_upgrades event with the purchased upgrade's description name as
        /// ship_item.
        /// </summary>
        private void ReportShipUpgradePurchased(MessageCenterMessage message)
        {
            ReportShipUpgradePurchasedMessage reportShipUpgradePurchasedMessage = message as ReportShipUpgradePurchasedMessage;
            analyticsApi.ReportEvent(new BattleTech.Common.Models.AnalyticsEventInfo
            {
                EventName = "ship_upgrades",
                values = new Dictionary<string, string>
                {
                    { BattleTechAnalyticsConstants.PLAYTHROUGH_ID, simGame.InstanceGUID },
                    { BattleTechAnalyticsConstants.INGAME_DAY, simGame.DaysPassed.ToString() },
                    {
                        "ship_item",
                        reportShipUpgradePurchasedMessage.purchasedShipUpgrade.Description.Name
                    }
                }
            }, skipConsent: true);
        }

        /// <summary>
        /// Sends rooms_visited with the new room state's ToString as room_id, once per room-change
        /// message.
        /// </summary>
        private void ReportSimGameRoomChange(MessageCenterMessage message)
        {
            SimGameRoomChangedMessage simGameRoomChangedMessage = message as SimGameRoomChangedMessage;
            analyticsApi.ReportEvent(new BattleTech.Common.Models.AnalyticsEventInfo
            {
                EventName = "rooms_visited",
                values = new Dictionary<string, string>
                {
                    { BattleTechAnalyticsConstants.PLAYTHROUGH_ID, simGame.InstanceGUID },
                    { BattleTechAnalyticsConstants.INGAME_DAY, simGame.DaysPassed.ToString() },
                    {
                        "room_id",
                        simGameRoomChangedMessage.simGameRoomeState.ToString()
                    }
                }
            }, skipConsent: true);
        }
    }
}
