/*
 * Collects game-state snapshots that each client reports, groups them by stats type and shared ID,
 * and compares them once every client has reported. HandleMessage sends a trigger payload to
 * TriggerReport, which asks every session to report. Any other payload goes to
 * HandleStatsComparePayload, which files the snapshot in one of two per-type backlogs:
 * statsWaitingForMatch for summary reports and statComparesRequestingData for records sent back to
 * clients for full data. A finished comparison ends in DATA_OK messages, a full-data request, or
 * an HTML report and cleanup. Update ages every pending record so stale ones are warned about and
 * then timed out.
 */
using System;
using System.Collections.Generic;
using BattleTech.Network.Models.Messages;
using BattleTech.Network.Server.Sessions;
using ZENVORIA.Logging;
using UnityEngine;

namespace BattleTech.Network.Server
{
    public class StatsComparer
    {
        private static readonly ILog log = Logger.GetLogger("CombatLog.ServerStatsCompare");

        private readonly INetworkSessionManager sessionManager;

        public const string LOGGER_DATE_TIME_FORMAT = "ddd MMM d yyyy HH:mm:ss";

        /// <summary>
        /// Age thresholds in the same units as the deltaTime given to Update: a record is warned
        /// about at 45 and timed out at 90.
        /// </summary>
        private const float RECEIVED_STATS_TIMEOUT_WARNING = 45;
        private const float RECEIVED_STATS_TIMEOUT_ERROR = 90;
        /// <summary>
        /// TriggerReport sends while the count is at most this value, so a stats type can be
        /// triggered four times (counts 0 through 3) before ResetTriggerCount clears it.
        /// </summary>
        private const int NUMBER_OF_ALLOWED_TRIGGERS = 3;

        /// <summary>
        /// Per stats type, how many trigger requests were sent since the last reset; ResetSystem
        /// fills it for every StatsType.
        /// </summary>
        private Dictionary<StatsType, int> numberOfRequestDataTriggers = new Dictionary<StatsType, int>();
        private Dictionary<StatsType, List<ReceivedStats>> statsWaitingForMatch = new Dictionary<StatsType, List<ReceivedStats>>();
        private Dictionary<StatsType, List<ReceivedStats>> statComparesRequestingData = new Dictionary<StatsType, List<ReceivedStats>>();

        /// <summary>
        /// Largest CommonID seen so far; TriggerReport offsets new IDs from it.
        /// </summary>
        private int highestID = 0;
        private string hostClient = string.Empty;
        /// <summary>
        /// Token of the first client that sent stats; it is set once, and ResetSystem leaves it
        /// unchanged.
        /// </summary>
        private string firstClientToken = null;

        public StatsComparer(INetworkSessionManager sessionManager)
        {
            this.sessionManager = sessionManager;
            // Fills every per-type dictionary before use; lookups elsewhere index them directly
            // and rely on each StatsType key existing.
            ResetSystem();
        }

        private ReceivedStats CreateReceivedStats(StatsType statsType)
        {
            ReceivedStats newStats = new ReceivedStats(statsType);
            // Each record carries the host and first-client tokens known when it was created.
            newStats.HOST_CLIENT_TOKEN = this.hostClient;
            newStats.FIRST_CLIENT_TOKEN = this.firstClientToken;
            return newStats;
        }


        public void Update(float deltaTime)
        {
            // Both backlogs are aged with reporting off, so a timed-out record is always cleaned
            // rather than re-requested.
            bool triggerDumpOnTimeout = false;
            HandleTimeoutsForContainer(statsWaitingForMatch, deltaTime, triggerDumpOnTimeout);
            HandleTimeoutsForContainer(statComparesRequestingData, deltaTime, false);
        }

        private void HandleTimeoutsForContainer(Dictionary<StatsType, List<ReceivedStats>> container, float deltaTime, bool triggerReportOnTimeout)
        {
            foreach (KeyValuePair<StatsType, List<ReceivedStats>> kvp in container)
            {
                var compareType = kvp.Key;
                var statsCompares = kvp.Value;
                // Walks backwards because Clean may remove the current record from this list.
                for (int i = statsCompares.Count - 1; i >= 0; i--)
                {
                    ReceivedStats currentStatsCompare = statsCompares[i];
                    currentStatsCompare.IncreaseAge(deltaTime);
                    // Because of the else-if, a record takes the warning step on one update and
                    // can reach the timeout step only on a later one; each step fires once,
                    // guarded by its flag.
                    if (currentStatsCompare.Age >= RECEIVED_STATS_TIMEOUT_WARNING && currentStatsCompare.WarnTimeOut == false)
                    {
                        currentStatsCompare.WarnTimeOut = true;
                        Warning(string.Format("WARNING delayed stats detected: {0} @ {1}", currentStatsCompare.ToString(), GetDateTimeString()));
                    }
                    else if (currentStatsCompare.Age >= RECEIVED_STATS_TIMEOUT_ERROR && currentStatsCompare.TimedOut == false)
                    {
                        currentStatsCompare.TimedOut = true;
                        Error(string.Format("ERROR stats timed out: {0} @ {1}", currentStatsCompare.ToString(), GetDateTimeString()));
                        if (triggerReportOnTimeout)
                        {
                            // Records that came from a trigger are asked for full data; any other
                            // record starts a new trigger round for every stats type.
                            if (currentStatsCompare.WasFromTrigger)
                            {
                                RequestFullData(compareType, currentStatsCompare);
                            }
                            else
                            {
                                TriggerReport(true);
                            }
                        }
                        else
                        {
                            Clean(compareType, currentStatsCompare, true);
                        }
                    }
                }
            }
        }

        public void HandleMessage(StatsCompareNetworkMessage message)
        {


            // Trigger payloads carry no stats to compare and only start a new round for the
            // requested type.
            if (message.Payload == StatsCompareNetworkMessage.PayloadType.TRIGGER_COMPARE)
            {
                StatsComparer.Log(string.Format("Triggering Manual Compare @ {0}", GetDateTimeString()));
                HandleTriggerPayload(message);

                return;
            }

            HandleStatsComparePayload(message);
        }

        public void ServerTriggeredStatsCompare()
        {
            TriggerReport(false);
        }

        private void HandleTriggerPayload(StatsCompareNetworkMessage message)
        {
            TriggerReport(message.StatsCompareType, false);
        }


        private void HandleStatsComparePayload(StatsCompareNetworkMessage message)
        {
            StatsType statsType = message.StatsCompareType;
            BaseStatsCompare statsCompare = message.StatsCompare;
            ReceivedStats statsCompareToProcess = null;

            // record the first client that to send their data to us.
            if (string.IsNullOrEmpty(this.firstClientToken))
            {
                this.firstClientToken = message.ClientToken;
            }

            // A snapshot with full data answers a prior request, so it is matched against records
            // awaiting data by client and snapshot. A summary snapshot is matched by shared ID,
            // and a new record is started when no pending record has that ID.
            if (statsCompare.HasData)
            {
                ReceivedStats currentStatsRecord = null;
                List<ReceivedStats> backlog = statComparesRequestingData[statsType];
                for (int i = 0; i < backlog.Count; i++)
                {
                    currentStatsRecord = backlog[i];
                    if (currentStatsRecord.ContainsStatsCompare(message.ClientToken, statsCompare))
                    {
                        statsCompareToProcess = currentStatsRecord;
                        break;
                    }
                }
            }
            else
            {
                ReceivedStats currentStatsRecord = null;
                List<ReceivedStats> backlog = statsWaitingForMatch[statsType];
                for (int i = 0; i < backlog.Count; i++)
                {
                    currentStatsRecord = backlog[i];
                    if (currentStatsRecord.CommonID == statsCompare.id)
                    {
                        statsCompareToProcess = currentStatsRecord;
                        break;
                    }
                }

                if (statsCompareToProcess == null)
                {
                    // create a new one
                    statsCompareToProcess = CreateReceivedStats(statsType);
                    backlog.Add(statsCompareToProcess);
                }
            }

            // Reachable only on the full-data path when no awaiting record matches; the whole
            // system is reset in that case.
            if (statsCompareToProcess == null)
            {
                Error("System error. Unable to find record to process.");
                ResetSystem();
                return;
            }

            // highestID only grows; ResetSystem does not lower it.
            this.highestID = Mathf.Max(statsCompareToProcess.CommonID, this.highestID);

            Debug(string.Format("Received stats from {0} for type {1} @ {2}", message.PlayerID, statsCompareToProcess.StatsType, GetDateTimeString()));
            statsCompareToProcess.AddStatsCompare(message.ClientToken, statsCompare, message.WasFromTrigger);

            // Nothing is compared until every client has reported into this record; earlier
            // arrivals just wait.
            if (!statsCompareToProcess.AllClientsReported)
            {
                return;
            }

            // Late records are still compared, only flagged in the log.
            if (statsCompareToProcess.WarnTimeOut)
            {
                Warning("running comparison after warn time out.");
            }
            else if (statsCompareToProcess.TimedOut)
            {
                Warning("received stats after a time out. ignoring (cause we forced a comparision).");
            }

            CompareResult compareResult = statsCompareToProcess.RunComparison();

            // Ok
            if (compareResult == CompareResult.OK)
            {
                Log("CLEANING WITH RESULTS OK");
                SendDataOK(statsType, statsCompareToProcess);
                return;
            }

            // Some kind of Error
            CompareResult errorMask = ~CompareResult.COMPARISON_ERROR;

            if ((compareResult & errorMask) == 0)
            {
                Error("There was an error comparing the data. Clearing this comparison. (1)");
                Clean(statsType, statsCompareToProcess, true);
                return;
            }

            if ((compareResult & CompareResult.COMPARISON_ERROR) == CompareResult.COMPARISON_ERROR)
            {
                Warning("There was an error with the comparison system");
            }

            // Do we need data or have an error
            if ((compareResult & CompareResult.NEEDS_DATA) == CompareResult.NEEDS_DATA)
            {
                // When the record reports it is already requesting data and all clients have
                // answered, it is dropped rather than requested again.
                if (statsCompareToProcess.RequestingData && statsCompareToProcess.AllClientsReported)
                {
                    Error("Error keeping track of records. Clearing this comparison (2)");
                    Clean(statsType, statsCompareToProcess, true);
                    return;
                }

                RequestFullData(statsType, statsCompareToProcess);
                return;
            }

            // Any remaining mismatch is written out as a report, the record is removed, and the
            // trigger counter for this type is cleared.
            DoReport(statsCompareToProcess);
            Clean(statsType, statsCompareToProcess);
            ResetTriggerCount(statsType);
        }

        private void ResetSystem()
        {
            // Takes the token of the first session marked as host; with no host session,
            // hostClient keeps its previous value.
            NetworkSession[] sessions = this.sessionManager.GetSessions();
            for (int i = 0; i < sessions.Length; i++)
            {
                if (sessions[i].PlayerInfo.IsHost)
                {
                    this.hostClient = sessions[i].ClientToken;
                    break;
                }
            }

            foreach (StatsType reportType in (StatsType[])Enum.GetValues(typeof(StatsType)))
            {
                // Replacing the lists drops every pending record of every type.
                statComparesRequestingData[reportType] = new List<ReceivedStats>();
                statsWaitingForMatch[reportType] = new List<ReceivedStats>();
                ResetTriggerCount(reportType);
            }
        }

        private void TriggerReport(bool resetID)
        {
            foreach (StatsType statReportType in (StatsType[])Enum.GetValues(typeof(StatsType)))
            {
                TriggerReport(statReportType, resetID);
            }
        }

        private void TriggerReport(StatsType statsType, bool resetID)
        {
            int currentTriggerCount = numberOfRequestDataTriggers[statsType];
            // Once a type has used up its trigger allowance, further triggers are ignored until
            // ResetTriggerCount runs.
            if (currentTriggerCount > NUMBER_OF_ALLOWED_TRIGGERS)
            {
                return;
            }

            ++currentTriggerCount;
            numberOfRequestDataTriggers[statsType] = currentTriggerCount;

            NetworkSession[] sessions = sessionManager.GetSessions();
            for (int i = 0; i < sessions.Length; i++)
            {
                StatsCompareNetworkMessage message = sessions[i].CreateMessage<StatsCompareNetworkMessage>();
                message.Payload = StatsCompareNetworkMessage.PayloadType.TRIGGER_COMPARE;
                message.StatsCompareType = statsType;
                message.ResetIDs = resetID;
                // New IDs start 100 above the highest seen, for example highestID 42 gives 142.
                message.NewID = this.highestID + 100;
                sessions[i].SendMessage(message);
            }
        }

        private void ResetTriggerCount(StatsType statsType)
        {
            numberOfRequestDataTriggers[statsType] = 0;
        }

        private void DoReport(ReceivedStats receivedStats)
        {
            // The source of truth's data goes in first, followed by every other client's, so it
            // leads the report.
            string sourceKey = receivedStats.SourceOfTruthToken;
            BaseStatsCompare sourceOfTruth = receivedStats.GetSourceOfTruth();
            if (sourceOfTruth == null)
            {
                Error("Source of truth not found. Can't run report");
                return;
            }

            int currentRound = sourceOfTruth.currentRound;
            int currentPhase = sourceOfTruth.currnetPhase;
            int currentSeed = sourceOfTruth.currentSeed;

            StatsCompareResult statsCompareResult = new StatsCompareResult(receivedStats.Age);
            statsCompareResult.AddClientData(sourceKey, sourceOfTruth);

            foreach (KeyValuePair<string, BaseStatsCompare> clientEntry in receivedStats.receivedStatCompares)
            {
                if (clientEntry.Key != sourceKey)
                {
                    statsCompareResult.AddClientData(clientEntry.Key, clientEntry.Value);
                }
            }

            // The result is built either way, but the HTML files are written only when desync
            // dumping is enabled.
            if (DebugBridge.WriteDesyncHTMLFiles == false)
            {
                return;
            }

            // Two files per report, named round_phase_seed_type, the second holding only the
            // errors.
            DebugBridge.WriteStringToDumpBoxFile(string.Format("{0}_{1}_{2}_{3}", currentRound, currentPhase, currentSeed, receivedStats.StatsType.ToString()), ".html", statsCompareResult.ToHTMLString(false));
            DebugBridge.WriteStringToDumpBoxFile(string.Format("{0}_{1}_{2}_{3}_ERRORS_ONLY", currentRound, currentPhase, currentSeed, receivedStats.StatsType.ToString()), ".html", statsCompareResult.ToHTMLString(true));
        }

        private void RequestFullData(StatsType compareType, ReceivedStats receivedStats)
        {
            // Moves the record out of whichever backlog holds it into the awaiting-data backlog,
            // so later full-data replies find it there.
            Clean(compareType, receivedStats, false);

            statComparesRequestingData[compareType].Add(receivedStats);

            foreach (KeyValuePair<string, BaseStatsCompare> kvp in receivedStats.receivedStatCompares)
            {
                NetworkSession session = sessionManager.GetSession(kvp.Key);
                StatsCompareNetworkMessage message = session.CreateMessage<StatsCompareNetworkMessage>();
                // Each client gets back the snapshot it reported.
                message.StatsCompare = kvp.Value;
                message.Payload = StatsCompareNetworkMessage.PayloadType.STATS_COMPARE;
                message.StatsCompareType = compareType;
                session.SendMessage(message);
            }
        }

        private void SendDataOK(StatsType compareType, ReceivedStats receivedStats)
        {
            // A successful comparison removes the record and clears the trigger counter before
            // notifying each reporting client.
            Clean(compareType, receivedStats, false);
            ResetTriggerCount(compareType);
            foreach (KeyValuePair<string, BaseStatsCompare> kvp in receivedStats.receivedStatCompares)
            {
                NetworkSession session = sessionManager.GetSession(kvp.Key);
                StatsCompareNetworkMessage message = session.CreateMessage<StatsCompareNetworkMessage>();
                message.Payload = StatsCompareNetworkMessage.PayloadType.DATA_OK;
                message.StatsCompareType = compareType;
                session.SendMessage(message);
            }
        }

        private void Clean(StatsType compareType, ReceivedStats statsCompare, bool wasError = false)
        {
            if (wasError)
            {
                Error(string.Format("Clearning stats {0} due to error", statsCompare.ToString()));
            }

            // The matching-wait backlog is checked first, then the awaiting-data one; a record is
            // removed from at most one, and an error is logged when neither holds it.
            List<ReceivedStats> targetList = statsWaitingForMatch[compareType];
            if (targetList.Contains(statsCompare))
            {
                if (wasError)
                {
                    Error("removing stats compare from 'statsWaitingForMatch'");
                }
                targetList.Remove(statsCompare);
                return;
            }

            targetList = statComparesRequestingData[compareType];
            if (targetList.Contains(statsCompare))
            {
                if (wasError)
                {
                    Error("removing stats compare from 'statComparesRequestingData'");
                }
                targetList.Remove(statsCompare);
                return;
            }

            Error("Unable to clean stats compare!");
        }

        // UTILITY FUNCTIONS //
        private string GetDateTimeString()
        {
            // Timestamps are in UTC.
            return DateTime.UtcNow.ToString(LOGGER_DATE_TIME_FORMAT);
        }

        private static void Log(string thing)
        {
            log.Log(thing);
        }

        private static void Debug(string thing)
        {
            log.LogDebug(thing);
        }

        private static void Warning(string thing)
        {
            log.LogWarning(thing);
        }

        private static void Error(string thing)
        {
            log.LogError(thing);
        }
    }
}
