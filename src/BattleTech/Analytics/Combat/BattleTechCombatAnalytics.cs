/*
 * Records the structure and timing of one tactical combat session and sends analytics events for
 * notable combat moments. Message-center callbacks build a history of rounds, each holding phases,
 * activations and outcomes, and always add to the most recent entry at each level. Separate report
 * callbacks turn attack, movement, heat, contact and morale messages into named events with string
 * key-value payloads. The Calculate and Find methods answer questions afterwards by walking that
 * history through QueryGameResults. BeginSession must run before any callback, because it creates
 * the rounds list and the per-enemy attack tally, and subscriptions are only made or removed while
 * combatGame is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BattleTech;
using BattleTech.Analytics.Combat;
using BattleTech.Common.Models;
using BattleTech.Network.Services;
using BattleTech.Framework;
using fastJSON;
using ZENVORIA.Logging;
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace BattleTech.Analytics.Combat
{
    #region Analytics_Encapsulation
    /// <summary>
    /// Holds one session's history. The JsonSerialized fields carry the contract and timing summary
    /// and the round tree. The message center, game state and analytics API are runtime links,
    /// supplied by the constructor or by InitializeContract.
    /// </summary>
    public class BattleTechCombatAnalytics
    {
        #region SERIALIZE_VARS
        /// <summary>
        /// Set by InitializeContract to the map name and mood joined by a hyphen, so map "mapA"
        /// with mood "dusk" gives "mapA-dusk".
        /// </summary>
        [JsonSerialized] private string mapMood;
        [JsonSerialized] private string encounterName;
        /// <summary>
        /// Keeps the invalid default id until InitializeContractComplete copies the supported
        /// contract type name from the encounter layer data.
        /// </summary>
        [JsonSerialized] private string contractTypeID = ContractTypeEnumeration.INVALID_DEFAULT_STRING_ID;
        [JsonSerialized] private ContractType contractType;
        /// <summary>
        /// Both timestamps are nullable, so "not yet stamped" can be told apart from a real time;
        /// RealtimePlayed and GameComplete read them.
        /// </summary>
        [JsonSerialized] private float? realtimeGameStart;
        [JsonSerialized] private float? realTimeGameEnd;
        [JsonSerialized] private bool missionSuccessful;
        /// <summary>
        /// Chronological history. The last element is treated as the round in progress by
        /// CurrentRound and by every tracking callback, so rounds are only ever appended.
        /// </summary>
        [JsonSerialized] private List<Round> rounds;

        /// <summary>
        /// Keyed by enemy actor GUID. Each value counts the local player's attacks on that actor
        /// while it was still alive; ProcessEnemyActorAttacked creates, increments and removes the
        /// entries.
        /// </summary>
        [JsonSerialized] private Dictionary<string, int> enemyAttackedCount;
        #endregion

        #region NON_SERIALIZED_VARS
        /// <summary>
        /// Receives the warnings logged when a tracking message arrives with no round, phase or
        /// activation to attach it to.
        /// </summary>
        [JsonIgnore] private ILog logger = Logger.GetLogger("Analytics.Combat");
        private MessageCenter messageCenter;
        /// <summary>
        /// Set by InitializeContract and cleared by EndSession. Most callbacks and the
        /// actor-resolving queries dereference it, and UpdateMessageSubscriptions does nothing
        /// while it is null.
        /// </summary>
        private CombatGameState combatGame;
        private BattleTechAnalyticsAPI analyticsApi;
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Yields 0 unless both timestamps are set; for example, a start of 120.5 and an end of
        /// 1020.5 give 900 seconds of real time.
        /// </summary>
        public float RealtimePlayed => realtimeGameStart == null || realTimeGameEnd == null ? 0f : realTimeGameEnd.Value - realtimeGameStart.Value;
        /// <summary>
        /// Becomes true once MissionComplete stamps the end time, whether the mission succeeded,
        /// failed or the app shut down.
        /// </summary>
        [JsonIgnore] public bool GameComplete => realTimeGameEnd != null;
        /// <summary>
        /// Reads rounds, so it requires BeginSession to have run. With an empty list it yields
        /// null, and the chained properties below fall through to null or 0.
        /// </summary>
        private Round CurrentRound => rounds.Count > 0 ? rounds[rounds.Count - 1] : null;
        /// <summary>
        /// Falls back to 0 before any round is recorded, and the telemetry payloads then send "0"
        /// as the round number.
        /// </summary>
        private int CurrentRoundNumber => CurrentRound?.RoundNumber ?? 0;
        private Phase CurrentPhase => CurrentRound?.CurrentPhase;
        private Activation CurrentActivation => CurrentPhase?.CurrentActivation;
        #endregion

        #region PUBLIC_METHODS
        /// <summary>
        /// Only stores the collaborators. The history containers are created later by BeginSession,
        /// so a new instance cannot record anything until that call.
        /// </summary>
        public BattleTechCombatAnalytics(MessageCenter messageCenter, BattleTechAnalyticsAPI analyticsApi)
        {
            this.messageCenter = messageCenter;
            this.analyticsApi = analyticsApi;
        }

        /// <summary>
        /// Starts a fresh history by replacing the rounds list and the attack tally, then
        /// subscribes the callbacks. Calling it again discards all previously recorded rounds and
        /// counts.
        /// </summary>
        public void BeginSession(bool networkGame)
        {
            rounds = new List<Round>();
            enemyAttackedCount = new Dictionary<string, int>();
            UpdateMessageSubscriptions(true);
        }

        /// <summary>
        /// Unsubscribes before clearing combatGame. UpdateMessageSubscriptions returns early when
        /// combatGame is null, so swapping the two steps would leave every callback subscribed. The
        /// recorded rounds stay in place, but the queries that resolve actors through combatGame
        /// need it set.
        /// </summary>
        public void EndSession()
        {
            UpdateMessageSubscriptions(false);
            combatGame = null;
        }
        #endregion
        #region Telemetry Event Callbacks

        /// <summary>
        /// Turns the actor's occupied design mask id into a terrain label. It deletes every
        /// "DesignMask" substring and then applies LowercaseFirst, so "DesignMaskXyz" is reduced to
        /// "Xyz" first. A null actor or an empty id yields "none".
        /// </summary>
        static private string ConvertDesignMaskId(AbstractActor actor)
        {
            if (actor != null && !string.IsNullOrEmpty(actor.OccupiedDesignMaskID))
            {
                return actor.OccupiedDesignMaskID.Replace("DesignMask", "").LowercaseFirst();
            }

            return "none";
        }

        /// <summary>
        /// Converts an ArmorLocation value, passed as an int, into a lower-case label with spaces
        /// at the former capital letters. Any exception keeps the "unknown" default.
        /// </summary>
        static private string CalledShotLoctionToTelemetryName(int location)
        {
            var locationName = "unknown";

            try
            {
                // Casting an int that matches no named member still succeeds. ToString then gives
                // the number's digits, which pass through the loop unchanged because digits are
                // not upper case.
                var s = ((ArmorLocation)location).ToString();

                // Lower-cases the first character, then puts a space before each later capital and
                // lower-cases it. For example, "None" becomes "none" and a name "AbcDef" becomes
                // "abc def".
                var locationString = char.ToLowerInvariant(s[0]).ToString();
                for (var i = 1; i < s.Length; i++)
                {
                    locationString += char.IsUpper(s[i]) ? $" {char.ToLowerInvariant(s[i])}" : s[i].ToString();
                }

                locationName = locationString;
            }
            catch
            {
            }

            return locationName;
        }

        static private string GetTargetArcFromSequence(AttackDirector.AttackSequence sequence)
        {
            // Asks the running game's hit-location logic for the direction from the attack
            // position to the chosen target. It strips every "From" and "To" from the enum name
            // and applies LowercaseFirst, so a direction named "FromXyz" is reduced to "Xyz". It
            // reads the global game instance, not combatGame.
            return UnityGameInstance.BattleTechGame.Combat.HitLocation.GetAttackDirection(sequence.attackPosition, sequence.chosenTarget).ToString().Replace("From", "").Replace("To", "").LowercaseFirst();
        }

        /// <summary>
        /// Sends an overheating event for the mech in the message. overheat_type is "shutdown" if
        /// the mech is already shut down when the message is handled, else "overheating". As in the
        /// other reports, the playthrough id is empty outside the simulation and the contract name
        /// is filled only in campaign mode.
        /// </summary>
        private void ReportMechOverheated(MessageCenterMessage message)
        {
            var overheatedMessage = message as ReportMechOverheatedMessage;

            analyticsApi.ReportEvent(new AnalyticsEventInfo()
                                     {
                                         EventName = "overheating",
                                         values = new Dictionary<string, string>()
                                                  {
                                                      {
                                                          BattleTechAnalyticsConstants.GAME_MODE,
                                                          BattleTechAnalyticsConstants
                                                              .GetCurrentGameMode(combatGame.ActiveContract)
                                                              .ToString()
                                                      },
                                                      {
                                                          BattleTechAnalyticsConstants.PLAYTHROUGH_ID,
                                                          UnityGameInstance.BattleTechGame.Simulation != null
                                                              ? UnityGameInstance.BattleTechGame.Simulation.InstanceGUID
                                                              : string.Empty
                                                      },
                                                      {
                                                          BattleTechAnalyticsConstants.CONTRACT_NAME,
                                                          BattleTechAnalyticsConstants
                                                              .GetCurrentGameMode(combatGame.ActiveContract) ==
                                                          BattleTechAnalyticsConstants.GameMode.campaign
                                                              ? combatGame.ActiveContract.Name
                                                              : string.Empty
                                                      },
                                                      {
                                                          BattleTechAnalyticsConstants.ROUND_NUMBER,
                                                          CurrentRoundNumber.ToString()
                                                      },
                                                      {"mech_class", overheatedMessage.currentMech.weightClass.ToString()},
                                                      {"mech_id", overheatedMessage.currentMech.Description.Id},
                                                      {"biome", combatGame.ActiveContract.ContractBiome.ToString()},
                                                      {
                                                          "overheat_type",
                                                          overheatedMessage.currentMech.IsShutDown ? "shutdown" : "overheating"
                                                      },
                                                  }
                                     }, true);
        }

        /// <summary>
        /// Takes the contract from the message rather than from combatGame's active contract. The
        /// contract name comes from the contract's Override when one is present, otherwise an empty
        /// string.
        /// </summary>
        private void ReportFirstContact(MessageCenterMessage message)
        {
            var contactMessage = message as ReportFirstContactMessage;

            analyticsApi.ReportEvent(new AnalyticsEventInfo()
                                     {
                                         EventName = "contact",
                                         values = new Dictionary<string, string>()
                                                  {
                                                      {
                                                          BattleTechAnalyticsConstants.GAME_MODE,
                                                          BattleTechAnalyticsConstants
                                                              .GetCurrentGameMode(contactMessage.currentContract)
                                                              .ToString()
                                                      },
                                                      {
                                                          BattleTechAnalyticsConstants.PLAYTHROUGH_ID,
                                                          UnityGameInstance.BattleTechGame.Simulation != null
                                                              ? UnityGameInstance.BattleTechGame.Simulation.InstanceGUID
                                                              : string.Empty
                                                      },
                                                      {
                                                          BattleTechAnalyticsConstants.CONTRACT_NAME,
                                                          contactMessage.currentContract.Override != null
                                                              ? contactMessage.currentContract.Override.contractName
                                                              : ""
                                                      },
                                                      {
                                                          BattleTechAnalyticsConstants.ENCOUNTER_TYPE,
                                                          contactMessage.currentContract.ContractTypeValue.Name
                                                      },
                                                      {
                                                          "map",
                                                          contactMessage.currentContract.mapName
                                                      },
                                                      {
                                                          BattleTechAnalyticsConstants.ROUND_NUMBER,
                                                          CurrentRoundNumber.ToString()
                                                      }
                                                  }
                                     }, true);
        }

        /// <summary>
        /// Reports a kill only when all three conditions hold: the destroyer resolves to an actor,
        /// the destroyed combatant is not on the local player's team, and the destroyer is. Each
        /// qualifying kill sends one event with defeated_enemies fixed at "1" and the destroyed
        /// unit's type.
        /// </summary>
        private void ReportActorDestroyed(MessageCenterMessage message)
        {
            var destroyedMessage = message as ActorDestroyedMessage;

            var destroyedCombatant = combatGame.FindCombatantByGUID(destroyedMessage.DestroyedGuid);
            var destroyer = combatGame.FindActorByGUID(destroyedMessage.DestroyedByGUID);
            // The destroyer lookup is null-checked, so a kill whose killer cannot be found as an
            // actor sends nothing. The destroyed side is looked up as a combatant rather than an
            // actor.
            if (destroyer != null && !destroyedCombatant.team.IsLocalPlayer && destroyer.team.IsLocalPlayer)
            {
                analyticsApi.ReportEvent(new AnalyticsEventInfo(){EventName = "enemies_killed",
                                             values = new Dictionary<string, string>()
                                                      {
                                                          {
                                                              BattleTechAnalyticsConstants.GAME_MODE,
                                                              BattleTechAnalyticsConstants
                                                                  .GetCurrentGameMode(combatGame.ActiveContract)
                                                                  .ToString()
                                                          },
                                                          {
                                                              BattleTechAnalyticsConstants.PLAYTHROUGH_ID,
                                                              UnityGameInstance.BattleTechGame.Simulation != null
                                                                  ? UnityGameInstance.BattleTechGame.Simulation.InstanceGUID
                                                                  : string.Empty
                                                          },
                                                          {
                                                              BattleTechAnalyticsConstants.CONTRACT_NAME,
                                                              BattleTechAnalyticsConstants
                                                                  .GetCurrentGameMode(combatGame.ActiveContract) ==
                                                              BattleTechAnalyticsConstants.GameMode.campaign
                                                                  ? combatGame.ActiveContract.Name
                                                                  : string.Empty
                                                          },
                                                          {
                                                              BattleTechAnalyticsConstants.ENCOUNTER_TYPE,
                                                              combatGame.ActiveContract.ContractTypeValue.Name
                                                          },
                                                          {"enemy_types", destroyedCombatant.UnitType.ToString()},
                                                          { "defeated_enemies", "1" }
                                                      }
                                         }, true);
            }
        }

        /// <summary>
        /// Sends an unused_resolve event with only the common mode, playthrough, contract and round
        /// fields; the message content itself is not read.
        /// </summary>
        private void ReportMoraleMax(MessageCenterMessage message)
        {
            analyticsApi.ReportEvent(new AnalyticsEventInfo(){EventName = "unused_resolve",
                                         values = new Dictionary<string, string>()
                                                  {
                                                      {
                                                          BattleTechAnalyticsConstants.GAME_MODE,
                                                          BattleTechAnalyticsConstants
                                                              .GetCurrentGameMode(combatGame.ActiveContract)
                                                              .ToString()
                                                      },
                                                      {
                                                          BattleTechAnalyticsConstants.PLAYTHROUGH_ID,
                                                          UnityGameInstance.BattleTechGame.Simulation != null
                                                              ? UnityGameInstance.BattleTechGame.Simulation.InstanceGUID
                                                              : string.Empty
                                                      },
                                                      {
                                                          BattleTechAnalyticsConstants.CONTRACT_NAME,
                                                          BattleTechAnalyticsConstants
                                                              .GetCurrentGameMode(combatGame.ActiveContract) ==
                                                          BattleTechAnalyticsConstants.GameMode.campaign
                                                              ? combatGame.ActiveContract.Name
                                                              : string.Empty
                                                      },
                                                      {
                                                          BattleTechAnalyticsConstants.ROUND_NUMBER,
                                                          CurrentRoundNumber.ToString()
                                                      }
                                                  }
                                     }, true);
        }

        /// <summary>
        /// Reports a finished move only for mechs on the local player's team. Other message types,
        /// unknown actors and non-mech units return without an event. terrain_type is the design
        /// mask the mech occupies when the move-end message is handled.
        /// </summary>
        private void ReportMechMove(MessageCenterMessage message)
        {
            var movementMessage = message as ActorMoveEndMessage;
            if (movementMessage == null)
            {
                return;
            }

            // Looks the actor up through the global game's Combat rather than through combatGame.
            var actor = UnityGameInstance.BattleTechGame.Combat.FindActorByGUID(movementMessage.actingObjectGuid);
            if (actor == null || actor.UnitType != UnitType.Mech || !actor.team.IsLocalPlayer)
            {
                return;
            }

            analyticsApi.ReportEvent(new AnalyticsEventInfo(){EventName = "combat_movement",
                                         values = new Dictionary<string, string>()
                                                  {
                                                      {
                                                          BattleTechAnalyticsConstants.PLAYTHROUGH_ID,
                                                          UnityGameInstance.BattleTechGame.Simulation != null
                                                              ? UnityGameInstance.BattleTechGame.Simulation.InstanceGUID
                                                              : string.Empty
                                                      },
                                                      {
                                                          BattleTechAnalyticsConstants.GAME_MODE,
                                                          BattleTechAnalyticsConstants
                                                              .GetCurrentGameMode(combatGame.ActiveContract)
                                                              .ToString()
                                                      },
                                                      {
                                                          BattleTechAnalyticsConstants.CONTRACT_NAME,
                                                          BattleTechAnalyticsConstants
                                                              .GetCurrentGameMode(combatGame.ActiveContract) ==
                                                          BattleTechAnalyticsConstants.GameMode.campaign
                                                              ? combatGame.ActiveContract.Name
                                                              : string.Empty
                                                      },
                                                      {
                                                          BattleTechAnalyticsConstants.ROUND_NUMBER,
                                                          CurrentRoundNumber.ToString()
                                                      },
                                                      {"mech_id", actor.Description.Id},
                                                      {"terrain_type", ConvertDesignMaskId(actor)}
                                                  }
                                     }, true);
        }

        /// <summary>
        /// Turns each completed attack into telemetry. Attacks by the local player send a
        /// target_system event and a combat_attack event and feed the per-enemy attack tally.
        /// Attacks on a local-player mech send combat_enemy_attack, preceded by evasion_consumed
        /// when at least one shot missed. Attacks between other units send nothing.
        /// </summary>
        private void ReportShotsFired(MessageCenterMessage message)
        {
            var shotsFiredMessage = message as AttackCompleteMessage;

            var attacker = shotsFiredMessage.attackSequence.attacker;
            var target = shotsFiredMessage.attackSequence.chosenTarget;
            // This is null when the chosen target is not an AbstractActor, and the guard below
            // treats that the same as a null target.
            var targetActor = target as AbstractActor;

            if (attacker == null)
            {
                logger.LogWarning("ReportShotsFired could not get actor from attack sequence attacker");
                return;
            }

            if (target == null || targetActor == null)
            {
                logger.LogWarning("ReportShotsFired could not get combatant or actor from attack sequence target");
                return;
            }

            // Buildings and undefined unit types are dropped before either branch, so they never
            // reach the attack events or the attack tally.
            if (target.UnitType == UnitType.Building || target.UnitType == UnitType.UNDEFINED)
            {
                // skip attacks at buildings
                return;
            }

            // Branches on which side belongs to the local player. When neither side does, or the
            // target is local but not a mech, the method ends without an event.
            if (attacker.team.IsLocalPlayer)
            {
                // targeting attacks
                var shotType = "standard";

                // Indirect fire is checked first, so an indirect attack that also carries a
                // called-shot location is still reported as "indirect".
                if (shotsFiredMessage.attackSequence.indirectFire)
                {
                    shotType = "indirect";
                }
                else if (shotsFiredMessage.attackSequence.calledShotLocation != (int)ArmorLocation.None)
                {
                    shotType = "called";
                }

                // location is sent for every shot type. A standard shot carries
                // ArmorLocation.None, which CalledShotLoctionToTelemetryName renders as "none".
                analyticsApi.ReportEvent(new AnalyticsEventInfo(){EventName = "target_system",
                                             values = new Dictionary<string, string>()
                                                      {
                                                          {
                                                              BattleTechAnalyticsConstants.GAME_MODE,
                                                              BattleTechAnalyticsConstants
                                                                  .GetCurrentGameMode(combatGame.ActiveContract)
                                                                  .ToString()
                                                          },
                                                          {
                                                              BattleTechAnalyticsConstants.PLAYTHROUGH_ID,
                                                              UnityGameInstance.BattleTechGame.Simulation != null
                                                                  ? UnityGameInstance.BattleTechGame.Simulation.InstanceGUID
                                                                  : string.Empty
                                                          },
                                                          {"shot_type", shotType},
                                                          {
                                                              "location",
                                                              CalledShotLoctionToTelemetryName(shotsFiredMessage
                                                                  .attackSequence.calledShotLocation)
                                                          },
                                                          {
                                                              "target_arc",
                                                              GetTargetArcFromSequence(
                                                                  shotsFiredMessage.attackSequence)
                                                          }
                                                      }
                                         }, true);

                // attack telemetry event
                analyticsApi.ReportEvent(new AnalyticsEventInfo(){EventName = "combat_attack",
                                             values = new Dictionary<string, string>()
                                                      {
                                                          {
                                                              BattleTechAnalyticsConstants.PLAYTHROUGH_ID,
                                                              UnityGameInstance.BattleTechGame.Simulation != null
                                                                  ? UnityGameInstance.BattleTechGame.Simulation.InstanceGUID
                                                                  : string.Empty
                                                          },
                                                          {
                                                              BattleTechAnalyticsConstants.GAME_MODE,
                                                              BattleTechAnalyticsConstants
                                                                  .GetCurrentGameMode(combatGame.ActiveContract)
                                                                  .ToString()
                                                          },
                                                          {
                                                              BattleTechAnalyticsConstants.CONTRACT_NAME,
                                                              BattleTechAnalyticsConstants
                                                                  .GetCurrentGameMode(combatGame.ActiveContract) ==
                                                              BattleTechAnalyticsConstants.GameMode.campaign
                                                                  ? combatGame.ActiveContract.Name
                                                                  : string.Empty
                                                          },
                                                          {
                                                              BattleTechAnalyticsConstants.ROUND_NUMBER,
                                                              CurrentRoundNumber.ToString()
                                                          },
                                                          {"mech_id", target.Description.Id},
                                                          {"terrain_type", ConvertDesignMaskId(targetActor)},
                                                          {
                                                              "enemy_type", attacker.UnitType.ToString().LowercaseFirst()
                                                          },
                                                          {"enemy_terrain_type", ConvertDesignMaskId(attacker)},
                                                          {"target_killed", targetActor.IsDead.ToString()}
                                                      }
                                         }, true);

                // Runs after both events. It reads the same IsDead flag as target_killed to decide
                // whether to close out or advance this target's tally.
                ProcessEnemyActorAttacked(targetActor);
            }
            else if (target.team.IsLocalPlayer && shotsFiredMessage.attackSequence.chosenTarget.UnitType == UnitType.Mech)
            {
                // someone attacked our mech!
                if (shotsFiredMessage.attackSequence.attackTotalShotsFired !=
                    shotsFiredMessage.attackSequence.attackTotalShotsHit)
                {
                    // we dodged so tell analytics
                    var targetMech = shotsFiredMessage.attackSequence.chosenTarget as Mech;
                    // For example, 6 shots fired and 4 hit give hits "4" and misses "2".
                    // evasion_available is the target mech's current evasive pips when the message
                    // is handled. The as-Mech cast relies on the enclosing check that the target's
                    // unit type is Mech.
                    analyticsApi.ReportEvent(new AnalyticsEventInfo(){EventName = "evasion_consumed",
                                                 values = new Dictionary<string, string>()
                                                          {
                                                              {
                                                                  BattleTechAnalyticsConstants.GAME_MODE,
                                                                  BattleTechAnalyticsConstants
                                                                      .GetCurrentGameMode(combatGame.ActiveContract)
                                                                      .ToString()
                                                              },
                                                              {
                                                                  BattleTechAnalyticsConstants.PLAYTHROUGH_ID,
                                                                  UnityGameInstance.BattleTechGame.Simulation != null
                                                                      ? UnityGameInstance.BattleTechGame.Simulation.InstanceGUID
                                                                      : string.Empty
                                                              },
                                                              {
                                                                  BattleTechAnalyticsConstants.ROUND_NUMBER,
                                                                  CurrentRoundNumber.ToString()
                                                              },
                                                              {
                                                                  "hits",
                                                                  shotsFiredMessage.attackSequence.attackTotalShotsHit
                                                                      .ToString()
                                                              },
                                                              {
                                                                  "misses",
                                                                  (shotsFiredMessage.attackSequence.attackTotalShotsFired -
                                                                   shotsFiredMessage.attackSequence
                                                                       .attackTotalShotsHit)
                                                                  .ToString()
                                                              },
                                                              {
                                                                  "evasion_available",
                                                                  targetMech.EvasivePipsCurrent.ToString()
                                                              }
                                                          }
                                             }, true);
                }

                // Sent for every attack on a local-player mech, whether or not any shot missed.
                // Here mech_id and terrain_type describe the attacker, and enemy_terrain_type
                // describes the player's mech.
                analyticsApi.ReportEvent(new AnalyticsEventInfo(){EventName = "combat_enemy_attack",
                                             values = new Dictionary<string, string>()
                                                      {
                                                          {
                                                              BattleTechAnalyticsConstants.PLAYTHROUGH_ID,
                                                              UnityGameInstance.BattleTechGame.Simulation != null
                                                                  ? UnityGameInstance.BattleTechGame.Simulation.InstanceGUID
                                                                  : string.Empty
                                                          },
                                                          {
                                                              BattleTechAnalyticsConstants.GAME_MODE,
                                                              BattleTechAnalyticsConstants
                                                                  .GetCurrentGameMode(combatGame.ActiveContract)
                                                                  .ToString()
                                                          },
                                                          {
                                                              BattleTechAnalyticsConstants.CONTRACT_NAME,
                                                              BattleTechAnalyticsConstants
                                                                  .GetCurrentGameMode(combatGame.ActiveContract) ==
                                                              BattleTechAnalyticsConstants.GameMode.campaign
                                                                  ? combatGame.ActiveContract.Name
                                                                  : string.Empty
                                                          },
                                                          {
                                                              BattleTechAnalyticsConstants.ROUND_NUMBER,
                                                              CurrentRoundNumber.ToString()
                                                          },
                                                          {"mech_id", attacker.Description.Id},
                                                          {"terrain_type", ConvertDesignMaskId(attacker)},
                                                          {"enemy_type", attacker.UnitType.ToString()},
                                                          {"enemy_terrain_type", ConvertDesignMaskId(targetActor)},
                                                          {"target_killed", targetActor.IsDead.ToString()}
                                                      }
                                         }, true);
            }
        }

        /// <summary>
        /// Tracks how many local-player attacks each enemy takes. A living target gets an entry
        /// created at 0 if absent and then incremented. A dead target triggers an
        /// actions_to_kill_enemy event with the stored count, and its entry is removed. For
        /// example, an enemy survives two attacks (count 2) and dies to the third; total_actions is
        /// "2" because the killing attack is not added.
        /// </summary>
        private void ProcessEnemyActorAttacked(AbstractActor actor)
        {
            if (actor == null)
            {
                return;
            }

            // Read once before either branch; both the kill report and the create-or-increment
            // path rely on this value.
            var hasBeenAttacked = enemyAttackedCount.ContainsKey(actor.GUID);
            if (actor.IsDead)
            {
                // A kill on the first recorded attack has no entry, so it reports 1 action.
                var totalAggregate = hasBeenAttacked ? enemyAttackedCount[actor.GUID] : 1;

                // if destroyed last aggregate recorded is the ending amount
                analyticsApi.ReportEvent(new AnalyticsEventInfo(){EventName = "actions_to_kill_enemy",
                                             values =
                                             {
                                                 {
                                                     BattleTechAnalyticsConstants.PLAYTHROUGH_ID,
                                                     UnityGameInstance.BattleTechGame.Simulation != null
                                                         ? UnityGameInstance.BattleTechGame.Simulation.InstanceGUID
                                                         : string.Empty
                                                 },
                                                 {
                                                     BattleTechAnalyticsConstants.GAME_MODE,
                                                     BattleTechAnalyticsConstants
                                                         .GetCurrentGameMode(combatGame.ActiveContract)
                                                         .ToString()
                                                 },
                                                 {
                                                     BattleTechAnalyticsConstants.CONTRACT_NAME,
                                                     BattleTechAnalyticsConstants
                                                         .GetCurrentGameMode(combatGame.ActiveContract) ==
                                                     BattleTechAnalyticsConstants.GameMode.campaign
                                                         ? combatGame.ActiveContract.Name
                                                         : string.Empty
                                                 },
                                                 {"enemy_mech_id", actor.Description.Id},
                                                 {"total_actions", totalAggregate.ToString()}
                                             }
                                         }, true);

                // Dropping the entry limits the tally to enemies that are still alive. A later
                // attack event on the same dead actor would report 1.
                if (hasBeenAttacked)
                {
                    enemyAttackedCount.Remove(actor.GUID);
                }
            }
            else
            {
                // ContainsKey was checked before this branch, so the Add cannot collide with an
                // existing key.
                if (!hasBeenAttacked)
                {
                    // enemy has not reported they have been attacked, add an entry in the dictionary
                    enemyAttackedCount.Add(actor.GUID, 0);
                }

                // increment actions taken
                enemyAttackedCount[actor.GUID]++;
            }
        }
        #endregion

        #region Query and Calculate
        /// <summary>
        /// Averages RealTimePlayed over all recorded rounds; rounds of 40, 60 and 80 seconds give
        /// 60. With no rounds the float division is 0 by 0, which yields NaN rather than an
        /// exception.
        /// </summary>
        public float CalculateAverageTurnTime()
        {
            var elapsedTime = 0f;

            foreach (var round in rounds)
            {
                elapsedTime += round.RealTimePlayed;
            }

            elapsedTime /= rounds.Count;

            return elapsedTime;
        }

        /// <summary>
        /// Returns the cumulative timestamp that QueryGameResults attached to the earliest
        /// first-contact outcome, or -1 when none was recorded.
        /// </summary>
        public float CalculateTimeToFirstContact()
        {
            List<EventQueryResult> results = null;
            if (!QueryGameResults(out results, outcome => outcome.FirstContact))
            {
                return -1f;
            }

            // results[0] is the earliest match because QueryGameResults appends in chronological
            // traversal order.
            return results[0].TimePlayed;
        }

        /// <summary>
        /// Uses the same query as CalculateTimeToFirstContact but returns the round number of the
        /// earliest match, or -1.
        /// </summary>
        public int CalculateRoundsToFirstContact()
        {
            List<EventQueryResult> results = null;
            if (!QueryGameResults(out results, outcome => outcome.FirstContact))
            {
                return -1;
            }

            return results[0].Round.RoundNumber;
        }

        /// <summary>
        /// Finds the activation holding the first first-contact outcome and scans all of that
        /// activation's outcomes for the first visibility-blip message. It returns the acting and
        /// affected actors' description ids, with a placeholder text for an actor that cannot be
        /// found. It returns two empty strings when there is no match or no blip message in that
        /// activation.
        /// </summary>
        public string[] FindFirstContactPair()
        {
            List<EventQueryResult> idx = null;
            if (QueryGameResults(out idx, outcome => outcome.FirstContact))
            {
                // The search covers every outcome of that activation, not only the outcome that
                // matched the query.
                foreach (Outcome o in idx[0].Activation)
                {
                    VisibilityBlipAcquiredMessage msg = o.Message as VisibilityBlipAcquiredMessage;
                    if (msg != null)
                    {
                        var actingActor = combatGame.FindActorByGUID(msg.actingObjectGuid);
                        var targetActor = combatGame.FindActorByGUID(msg.affectedObjectGuid);

                        return new string[]
                               {
                                   (actingActor == null) ? "NO ACTING ACTOR" : actingActor.Description.Id,
                                   (targetActor == null) ? "NO TARGET ACTOR" : targetActor.Description.Id
                               };
                    }
                }
            }

            return new string[]
                   {
                       "",
                       ""
                   };
        }

        /// <summary>
        /// Returns the time of the earliest OnActorDestroyed outcome, or -1. HasValue is tested
        /// before Value because MessageType is nullable, and reading Value on an empty one would
        /// throw.
        /// </summary>
        public float CalculateTimeToFirstKill()
        {
            List<EventQueryResult> results = null;
            if (
                !QueryGameResults(out results, outcome => outcome.MessageType.HasValue &&
                                                          outcome.MessageType.Value ==
                                                          MessageCenterMessageType.OnActorDestroyed))
            {
                return -1f;
            }

            return results[0].TimePlayed;
        }

        /// <summary>
        /// Returns the round number of the earliest destroyed-actor outcome, or -1 when there is
        /// none.
        /// </summary>
        public int CalculateRoundsToFirstKill()
        {
            List<EventQueryResult> results = null;
            if (
                !QueryGameResults(out results, outcome => outcome.MessageType.HasValue &&
                                                          outcome.MessageType.Value ==
                                                          MessageCenterMessageType.OnActorDestroyed))
            {
                return -1;
            }

            return results[0].Round.RoundNumber;
        }

        /// <summary>
        /// Counts every destroyed-actor outcome in the history, across all teams; returns 0 when
        /// there are none.
        /// </summary>
        public int CalculateKillCount()
        {
            List<EventQueryResult> results = null;
            if (
                !QueryGameResults(out results, outcome => outcome.MessageType.HasValue &&
                                                          outcome.MessageType.Value ==
                                                          MessageCenterMessageType.OnActorDestroyed))
            {
                return 0;
            }

            return results.Count;
        }

        /// <summary>
        /// Counts destroyed-actor outcomes whose acting object is an actor on the given team. The
        /// &amp;&amp; chain reaches x.Message only after the type has matched. Actors that can no
        /// longer be found by GUID are not counted.
        /// </summary>
        public int CalculateKillsForTeam(string teamGUID)
        {
            List<EventQueryResult> results = null;
            Predicate<Outcome> query = x => x.MessageType != null && x.MessageType == MessageCenterMessageType.OnActorDestroyed &&
                                            combatGame.FindActorByGUID(x.Message.actingObjectGuid) != null &&
                                            combatGame.FindActorByGUID(x.Message.actingObjectGuid).TeamId == teamGUID;
            if (QueryGameResults(out results, query))
            {
                return results.Count;
            }

            return 0;
        }

        /// <summary>
        /// Returns the time of the earliest OnTakeDamage outcome, or -1 when no damage was
        /// recorded.
        /// </summary>
        public float CalculateTimeToFirstDamaged()
        {
            List<EventQueryResult> results = null;
            if (
                !QueryGameResults(out results, outcome => outcome.MessageType.HasValue &&
                                                          outcome.MessageType.Value ==
                                                          MessageCenterMessageType.OnTakeDamage))
            {
                return -1f;
            }

            return results[0].TimePlayed;
        }

        /// <summary>
        /// Returns the round number of the earliest damage outcome, or -1.
        /// </summary>
        public int CalculateRoundsToFirstDamaged()
        {
            List<EventQueryResult> results = null;
            if (
                !QueryGameResults(out results, outcome => outcome.MessageType.HasValue &&
                                                          outcome.MessageType.Value ==
                                                          MessageCenterMessageType.OnTakeDamage))
            {
                return -1;
            }

            return results[0].Round.RoundNumber;
        }

        /// <summary>
        /// Follows the FindFirstContactPair pattern: it looks in the first damage outcome's
        /// activation for the first TakeDamageMessage. It returns actor ids, placeholders, or two
        /// empty strings.
        /// </summary>
        public string[] FindFirstDamagePair()
        {
            List<EventQueryResult> idx = null;
            if (QueryGameResults(out idx, outcome => outcome.MessageType.HasValue &&
                                                     outcome.MessageType.Value ==
                                                     MessageCenterMessageType.OnTakeDamage))
            {
                foreach (Outcome o in idx[0].Activation)
                {
                    TakeDamageMessage msg = o.Message as TakeDamageMessage;
                    if (msg != null)
                    {
                        var actingActor = combatGame.FindActorByGUID(msg.actingObjectGuid);
                        var targetActor = combatGame.FindActorByGUID(msg.affectedObjectGuid);

                        return new string[]
                               {
                                   (actingActor == null) ? "NO ACTING ACTOR" : actingActor.Description.Id,
                                   (targetActor == null) ? "NO TARGET ACTOR" : targetActor.Description.Id
                               };
                    }
                }
            }

            return new string[]
                   {
                       "",
                       ""
                   };
        }

        /// <summary>
        /// Follows the same pattern for the first destroyed-actor outcome, using the first
        /// ActorDestroyedMessage in that activation. Both acting and affected GUIDs are resolved
        /// through combatGame.
        /// </summary>
        public string[] FindFirstKillPair()
        {
            List<EventQueryResult> idx = null;
            if (QueryGameResults(out idx, outcome => outcome.MessageType.HasValue &&
                                                     outcome.MessageType.Value ==
                                                     MessageCenterMessageType.OnActorDestroyed))
            {
                foreach (Outcome o in idx[0].Activation)
                {
                    ActorDestroyedMessage msg = o.Message as ActorDestroyedMessage;
                    if (msg != null)
                    {
                        var actingActor = combatGame.FindActorByGUID(msg.actingObjectGuid);
                        var targetActor = combatGame.FindActorByGUID(msg.affectedObjectGuid);

                        return new string[]
                               {
                                   (actingActor == null) ? "NO ACTING ACTOR" : actingActor.Description.Id,
                                   (targetActor == null) ? "NO TARGET ACTOR" : targetActor.Description.Id
                               };
                    }
                }
            }

            return new string[]
                   {
                       "",
                       ""
                   };
        }

        /// <summary>
        /// Counts reserve activations aimed at the team or at any of its units. Only the
        /// activation-level predicate is passed, so each matching activation adds exactly one
        /// result, however many outcomes it holds.
        /// </summary>
        public int CalculateTotalReserves(Team team)
        {
            // The list holds the team GUID followed by each unit GUID. A reserve matches if its
            // target GUID equals any of them.
            List<string> applicableGUIDs = new List<string>();
            applicableGUIDs.Add(team.GUID);
            foreach (AbstractActor unit in team.units)
            {
                applicableGUIDs.Add(unit.GUID);
            }

            // IsReserve is tested first, so Reserve is only read on reserve activations.
            Predicate<Activation> query = x => x.IsReserve && applicableGUIDs.Contains(x.Reserve.targetGUID);
            List<EventQueryResult> results = null;
            if (QueryGameResults(out results, null, query))
            {
                return results.Count;
            }

            return 0;
        }

        /// <summary>
        /// Averages RealTimeToAction across every activation whose message type is
        /// AbstractActorMovementInvocation; three such activations of 4, 6 and 11 seconds give 7.
        /// It returns 0 when there are none, so the division never sees a zero count.
        /// </summary>
        public float CalculateAverageMoveConsiderationTime(string teamGUID)
        {
            Predicate<Activation> query = x => x.MessageType == MessageCenterMessageType.AbstractActorMovementInvocation;
            List<EventQueryResult> movementActivations;
            if (QueryGameResults(out movementActivations, null, query))
            {
                float totalTime = 0f;
                foreach (var result in movementActivations)
                {
                    totalTime += result.Activation.RealTimeToAction;
                }

                return totalTime / movementActivations.Count;
            }

            return 0f;
        }
        #endregion

        #region QUERY_METHODS

        // Call a predicate composed of methods returning true for a given element on the object model.
        // Returns the details required to make further inquiries by containing the parent info for
        // each query. Allows queries at every level of depth.
        internal bool QueryGameResults(out List<EventQueryResult> result,
            Predicate<Outcome> queryOutcome,
            Predicate<Activation> queryActivation = null,
            Predicate<Phase> queryPhase = null,
            Predicate<Round> queryRound = null)
        {
            // Results are appended in traversal order (round, phase, activation, outcome), so
            // results[0] is the earliest match, and the callers that read results[0] depend on
            // this. When predicates for several levels are supplied, each level's matches are
            // added independently.
            result = new List<EventQueryResult>();
            float roundStartTime = 0;

            foreach (Round round in rounds)
            {
                // The running total grows before the round is tested, so timestamps for a round's
                // contents already include that whole round. For example, with rounds of 30 and 50
                // seconds, an outcome in round 2's first phase (20 s) and that phase's first
                // activation (5 s) gets 30+50+20+5 = 105.
                roundStartTime += round.RealTimePlayed;

                if (queryRound != null && queryRound.Invoke(round))
                {
                    // A round match is stored with the first phase, first activation and first
                    // outcome beneath it. So the round must hold at least one phase containing at
                    // least one activation.
                    Phase p = round.FirstOrDefault();
                    Activation a = p.FirstOrDefault();
                    Outcome o = a.FirstOrDefault();
                    result.Add(new EventQueryResult(roundStartTime, round, p, a, o));
                }

                // Reset for each round, so phase and activation times are offsets within the round
                // that are added onto roundStartTime.
                float phaseStartTime = 0f;
                foreach (Phase phase in round)
                {
                    phaseStartTime += phase.RealTimePlayed;
                    if (queryPhase != null && queryPhase.Invoke(phase))
                    {
                        Activation a = phase.FirstOrDefault();
                        Outcome o = a.FirstOrDefault();
                        result.Add(new EventQueryResult(roundStartTime + phaseStartTime, round, phase, a, o));
                    }

                    float activationStartTime = 0f;
                    foreach (Activation activation in phase)
                    {
                        activationStartTime += activation.RealTimePlayed;
                        if (queryActivation != null && queryActivation.Invoke(activation))
                        {
                            Outcome o = activation.FirstOrDefault();
                            result.Add(new EventQueryResult(roundStartTime + phaseStartTime + activationStartTime, round,
                                phase, activation, o));
                        }

                        // Outcome matches take their activation's timestamp; outcomes have no
                        // timing of their own.
                        foreach (Outcome outcome in activation)
                        {
                            if (queryOutcome != null && queryOutcome.Invoke(outcome))
                            {
                                result.Add(new EventQueryResult(roundStartTime + phaseStartTime + activationStartTime,
                                    round, phase, activation, outcome));
                            }
                        }
                    }
                }
            }

            // True exactly when at least one match was found; the list is non-null either way.
            return result.Count > 0;
        }
        #endregion
        #region CAPTURE_EVENT_METHODS

        #region MessageCenter_Management

        /// <summary>
        /// Adds or removes the same set of handlers depending on the flag, so unsubscribing mirrors
        /// subscribing exactly. It does nothing while combatGame is null or without a message
        /// center. Structural messages go to TrackRound, TrackPhase, TrackActivations and
        /// ActivationComplete. In-activation events go to TrackOutcomes, and report messages go to
        /// the Report methods.
        /// </summary>
        private void UpdateMessageSubscriptions(bool subscribe)
        {
            if (combatGame == null)
            {
                return;
            }

            if (messageCenter != null)
            {
                // Begin and end messages share one handler per level, and the handler tells them
                // apart by message type.
                messageCenter.Subscribe(MessageCenterMessageType.OnRoundBegin, TrackRound, subscribe);
                messageCenter.Subscribe(MessageCenterMessageType.OnRoundEnd, TrackRound, subscribe);
                messageCenter.Subscribe(MessageCenterMessageType.OnPhaseBegin, TrackPhase, subscribe);
                messageCenter.Subscribe(MessageCenterMessageType.OnPhaseEnd, TrackPhase, subscribe);
                messageCenter.Subscribe(MessageCenterMessageType.InvocationStackSequenceCreated, TrackActivations, subscribe);
                messageCenter.Subscribe(MessageCenterMessageType.ReserveActorInvocation, TrackActivations, subscribe);
                messageCenter.Subscribe(MessageCenterMessageType.OnTurnActorActivateComplete, ActivationComplete, subscribe);

                // Each of these message types becomes an Outcome on the current activation. Morale
                // changes instead fall back to the current round when no activation is open.
                messageCenter.Subscribe(MessageCenterMessageType.OnFirstContact, TrackOutcomes, subscribe);
                messageCenter.Subscribe(MessageCenterMessageType.OnInterleaveChanged, TrackOutcomes, subscribe);
                messageCenter.Subscribe(MessageCenterMessageType.OnTakeDamage, TrackOutcomes, subscribe);
                messageCenter.Subscribe(MessageCenterMessageType.OnHeatChanged, TrackOutcomes, subscribe);
                messageCenter.Subscribe(MessageCenterMessageType.OnActorDestroyed, TrackOutcomes, subscribe);

                messageCenter.Subscribe(MessageCenterMessageType.OnAbilityConfirmed, TrackOutcomes, subscribe);
                messageCenter.Subscribe(MessageCenterMessageType.OnStabilityChanged, TrackOutcomes, subscribe);
                messageCenter.Subscribe(MessageCenterMessageType.OnPilotTakeDamage, TrackOutcomes, subscribe);
                messageCenter.Subscribe(MessageCenterMessageType.OnMoraleChanged, TrackOutcomes, subscribe);
                messageCenter.Subscribe(MessageCenterMessageType.OnEvasiveChanged, TrackOutcomes, subscribe);
                messageCenter.Subscribe(MessageCenterMessageType.OnUnsteadyChanged, TrackOutcomes, subscribe);
                messageCenter.Subscribe(MessageCenterMessageType.OnReportMechOverheated, ReportMechOverheated, subscribe);
                messageCenter.Subscribe(MessageCenterMessageType.OnReportFirstContact, ReportFirstContact, subscribe);
                messageCenter.Subscribe(MessageCenterMessageType.OnReportMoraleMax, ReportMoraleMax, subscribe);
                messageCenter.Subscribe(MessageCenterMessageType.OnAttackComplete, ReportShotsFired, subscribe);
                messageCenter.Subscribe(MessageCenterMessageType.ActorMoveEnd, ReportMechMove, subscribe);
            }
        }
        #endregion

        #region Encapsulation_Events

        /// <summary>
        /// Binds the session to the combat game carried by the message and records the map-mood
        /// string. It must run before any callback that reads combatGame.
        /// </summary>
        private void InitializeContract(MessageCenterMessage message)
        {
            InitializeContractMessage encounter = message as InitializeContractMessage;

            combatGame = encounter.combat;

            mapMood = $"{combatGame.ActiveContract.mapName}-{combatGame.ActiveContract.mapMood}";
        }

        /// <summary>
        /// Copies encounter data only for the completion message. It reads combatGame, so
        /// InitializeContract has to run first.
        /// </summary>
        private void InitializeContractComplete(MessageCenterMessage message)
        {
            if (message is InitializeContractCompleteMessage)
            {
                encounterName = combatGame.EncounterLayerData.encounterName;
                contractTypeID = combatGame.EncounterLayerData.SupportedContractTypeValue.Name;
            }
        }

        /// <summary>
        /// Success stamps the end time with missionSuccessful set to true; failure and app shutdown
        /// both stamp it with false. Any other message changes nothing. Once the end time is set,
        /// GameComplete is true and RealtimePlayed measures from the encounter start.
        /// </summary>
        private void MissionComplete(MessageCenterMessage message)
        {
            if (message is MissionSucceededMessage)
            {
                missionSuccessful = true;
                realTimeGameEnd = Time.realtimeSinceStartup;
            }
            else if (message is MissionFailedMessage || message is AppShutdownMessage)
            {
                missionSuccessful = false;
                realTimeGameEnd = Time.realtimeSinceStartup;
            }
        }

        /// <summary>
        /// Stamps the start time. For a game restored from a save it also opens a Round for the
        /// turn director's current round, so phase and activation tracking has a round to attach to
        /// right away.
        /// </summary>
        private void EncounterBegin(MessageCenterMessage message)
        {
            if (message is EncounterBeginMessage)
            {
                realtimeGameStart = Time.realtimeSinceStartup;

                if (combatGame.WasFromSave)
                {
                    rounds.Add(new Round(combatGame.TurnDirector.IsInterleaved,
                        combatGame.TurnDirector.CurrentRound));
                }
            }
        }
        #endregion

        #region EventObjectModel
        /// <summary>
        /// A round-begin message appends a new Round built with the turn director's interleave
        /// state. A round-end message closes the last round, and one that arrives with no rounds
        /// recorded is ignored.
        /// </summary>
        private void TrackRound(MessageCenterMessage message)
        {
            RoundBeginMessage beginMessage = message as RoundBeginMessage;
            if (beginMessage != null)
            {
                // Appending makes this round CurrentRound for all later phase, activation and
                // outcome messages.
                rounds.Add(new Round(combatGame.TurnDirector.IsInterleaved, beginMessage.Round));
            }
            else if (message is RoundEndMessage && rounds.Count > 0)
            {
                rounds[rounds.Count - 1].End();
            }
        }

        /// <summary>
        /// On phase end, any activation still open is closed first and then the round's phase is
        /// ended, so an activation never stays open past its phase. The warning is skipped for
        /// reserve activations, which stay open until a non-reserve activation or a phase end
        /// closes them. CurrentRound is dereferenced without a check, so a round must exist
        /// whenever a phase message arrives.
        /// </summary>
        private void TrackPhase(MessageCenterMessage message)
        {
            PhaseBeginMessage phaseMessage = message as PhaseBeginMessage;
            if (phaseMessage != null)
            {
                CurrentRound.PhaseBegun(phaseMessage.Phase);
            }
            else if (message is PhaseEndMessage)
            {
                // Reading CurrentActivation goes through CurrentRound and CurrentPhase, so it is
                // null whenever no phase or activation is open.
                if (CurrentActivation != null && CurrentActivation.IsComplete == false)
                {
                    if (CurrentActivation.IsReserve == false)
                    {
                        logger.LogWarning($"Phase Ended with CurrentActivation {CurrentActivation.MessageType} incomplete. Forcing.");
                    }

                    CurrentActivation.EndActivation();
                }

                CurrentRound.PhaseEnded();
            }
        }

        /// <summary>
        /// Unwraps an invocation-stack message to its invocation message, or takes the message
        /// itself as a reserve invocation. It then opens a new activation for it on the current
        /// phase. Without a current phase the message is logged and dropped.
        /// </summary>
        private void TrackActivations(MessageCenterMessage message)
        {
            if (CurrentPhase != null)
            {
                var msg = (message is InvocationStackSequenceCreated)
                              ? (message as InvocationStackSequenceCreated).InvocationMessage
                              : message as ReserveActorInvocation;

                // Only a non-reserve message closes an open reserve activation, so consecutive
                // reserve invocations are added without ending the one before.
                if (CurrentActivation != null && CurrentActivation.IsReserve &&
                    !(msg is ReserveActorInvocation))
                {
                    CurrentActivation.EndActivation();
                }

                CurrentPhase.AddActivation(msg);
            }
            else
            {
                logger.LogWarning($"Recieved Activation Message {message.MessageType} but there is no CurrentPhase");
            }
        }

        /// <summary>
        /// For a reserve activation, each completed actor's GUID is appended and the activation
        /// stays open; any other activation is ended here. The reserve branch casts to
        /// TurnActorActivateCompleteMessage, the only type subscribed to this handler.
        /// </summary>
        private void ActivationComplete(MessageCenterMessage message)
        {
            if (CurrentActivation != null)
            {
                if (CurrentActivation.IsReserve)
                {
                    CurrentActivation.AddReserveActor((message as TurnActorActivateCompleteMessage).ActorGUID);
                }
                else
                {
                    CurrentActivation.EndActivation();
                }
            }
            else
            {
                logger.LogWarning($"Recieved ActivationComplete Message {message.MessageType} but there is no CurrentActivation");
            }
        }

        /// <summary>
        /// First-contact and interleave-change messages become marker outcomes, and every other
        /// message is stored as an outcome wrapping it as an EncounterObjectMessage. With no open
        /// activation only morale changes are kept, attached to the current round, and anything
        /// else is logged and dropped. A morale change during an activation is recorded as an
        /// ordinary outcome instead.
        /// </summary>
        private void TrackOutcomes(MessageCenterMessage message)
        {
            MoraleChangedMessage moraleMessage = message as MoraleChangedMessage;
            if (CurrentActivation != null)
            {
                if (message is FirstContactMessage)
                {
                    Outcome outcome = new Outcome();
                    outcome.MarkFirstContact();
                    CurrentActivation.AddOutcome(outcome);
                }
                else if (message is InterleaveChangedMessage)
                {
                    Outcome outcome = new Outcome();
                    outcome.MarkInterleaveChanged();
                    CurrentActivation.AddOutcome(outcome);
                }
                else
                {
                    CurrentActivation.AddOutcome(new Outcome(message as EncounterObjectMessage));
                }
            }
            else if (moraleMessage != null)
            {
                if (CurrentRound != null)
                {
                    CurrentRound.MoraleChanged(moraleMessage);
                }
                else
                {
                    logger.LogWarning($"Recieved Morale Message but there is no CurrentRound");
                }
            }
            else
            {
                logger.LogWarning($"Recieved Outcome Message {message.MessageType} but there is no CurrentActivation");
            }
        }
        #endregion

        #endregion
    }
    #endregion
}
