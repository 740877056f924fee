/*
 * Coordinates desync detection for one combat session. The constructor registers stats reporters
 * only when a network game is active. The Record methods feed gameplay events to the invocation
 * and attack reporters, and HandleMessage routes incoming stats-compare messages to the reporter
 * for their type. A DATA_BAD payload dumps local mech info once and arms a delayed desync report,
 * which the per-frame Update publishes as a DesyncDetectedMessage, possibly followed by one upload
 * of the zipped session folder to S3. Static dev commands set flags that the next Update of any
 * instance consumes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BattleTech.Network.Client;
using BattleTech.Network.Models.Messages;
using BattleTech.Save;
using fastJSON;
using ZENVORIA.DebugConsole;
using ZENVORIA.Logging;
using ZENVORIA.Scripting.Attributes;
using UnityEngine;

namespace BattleTech
{
    [ScriptBinding("GameVerificationModule")]
    public class MultiplayerGameVerification : IDisposable
    {
        /// <summary>
        /// Both delays must pass after the latest DATA_BAD before OnDesync reports: at least 5
        /// frames and at least 5 seconds.
        /// </summary>
        private const int DESYNC_OCCURRED_MESAGE_DELAY_FRAMES = 5;
        private const int DESYNC_OCCURRED_MESSAGE_DELAY_SECONDS = 5;

        [NonSerialized][JsonIgnore] private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("GameVerificationMessage", LogLevel.Log);
        [NonSerialized][JsonIgnore] public static readonly ILog gameInfoLogger = ZENVORIA.Logging.Logger.GetLogger("GameInfo", LogLevel.Log);

        public bool RecordData { get; private set; }
        
        /// <summary>
        /// Keyed by each reporter's HandlerStatsType. Add throws on a second reporter of the same
        /// type, so each type can be registered only once.
        /// </summary>
        private Dictionary<StatsType, StatsReporter> statReporters = new Dictionary<StatsType, StatsReporter>();
        private readonly CombatGameState combatGameState;
        /// <summary>
        /// Static, so a dev command's request is shared by every instance and drained by whichever
        /// instance runs CorruptData first.
        /// </summary>
        private static int _numberOfCorruptions = 0;

        /// <summary>
        /// Also static: the first instance whose Update sees this flag clears it and sends the
        /// trigger messages.
        /// </summary>
        private static bool _triggerVerification = false;

        // Kind of a hack to support dev commands
        [ScriptBinding("CorruptStatReporters")]
        public static void CorruptStatReporters(int numberOfCorruptions)
        {
            _numberOfCorruptions = numberOfCorruptions;
        }

        [ScriptBinding("TriggerVerification")]
        public static void TriggerVerification()
        {
            _triggerVerification = true;
        }

        private InvocationHandlerStatsReporter invocationStats;
        private AttackDirectorStatsReporter attackStats;

        /// <summary>
        /// MaxValue marks that no desync is pending; OnDesync restores these values after it
        /// reports.
        /// </summary>
        private int desyncOccurrenceFrame = int.MaxValue;
        private DateTime desyncOccurrenceTime = DateTime.MaxValue;

        private bool didUploadToS3Once;
        private bool didDumpMechInformation;
        private bool potentialDesyncDetected;

        public MultiplayerGameVerification(CombatGameState combatGameState)
        {
            // With no active network game, nothing is registered and invocationStats and
            // attackStats stay null, so the Record methods below return without doing anything.
            this.RecordData = combatGameState.NetworkGameInstance.IsNetworkGameActive();
            this.combatGameState = combatGameState;

            if (!this.RecordData)
            {
                return;
            }

            GameInstance game = combatGameState.BattleTechGame;
            this.AddStatsCompareHanlder(new MechStatsReporter(game));
            this.AddStatsCompareHanlder(new TurnDirectorStatsReporter(game));
            this.AddStatsCompareHanlder(new NetworkRandomStatsReporter(game));
            this.AddStatsCompareHanlder(new CombatGameConstantsReporter(game));
            this.invocationStats = new InvocationHandlerStatsReporter(game);
            this.AddStatsCompareHanlder(this.invocationStats);
            this.attackStats = new AttackDirectorStatsReporter(game);
            this.AddStatsCompareHanlder(this.attackStats);
        }

        public void RecordInvocation(InvocationMessage invocationMessage)
        {
            if (this.invocationStats == null)
            {
                return;
            }

            this.invocationStats.RecordInvocation(invocationMessage);
        }

        public void LastInvocationFailed()
        {
            if (this.invocationStats == null)
            {
                return;
            }

            this.invocationStats.LastInvocationFailed();
        }

        public void RecordAttackSequence(AttackDirector.AttackSequence attackSequence)
        {
            if (this.attackStats == null)
            {
                return;
            }

            this.attackStats.RecordAttackSequence(attackSequence);
        }

        public void RecordMechDamage(
            string mechGUID,
            int originalHitLocation,
            WeaponHitInfo hitInfo,
            ArmorLocation armorLocation,
            Weapon weapon,
            float totalDamage,
            int hitIndex,
            AttackImpactQuality impactQuality)
        {
            if (this.attackStats == null)
            {
                return;
            }

            this.attackStats.RecordMechDamage(
                mechGUID,
                originalHitLocation,
                hitInfo,
                armorLocation,
                weapon,
                totalDamage,
                hitIndex,
                impactQuality);
        }

        /// <summary>
        /// The reporter handles the message first, and the payload type then decides the follow-up.
        /// The reporter is looked up with the dictionary indexer, so the message's StatsCompareType
        /// must have been registered by the constructor; otherwise KeyNotFoundException is thrown.
        /// </summary>
        public void HandleMessage(StatsCompareNetworkMessage message)
        {
            if (message.MessageType != NetworkMessageType.StatsCompareMessage)
            {
                return;
            }

            StatsCompareNetworkMessage statsCompareMessage = message;
            this.statReporters[statsCompareMessage.StatsCompareType].HandleMessage(statsCompareMessage);

            if (statsCompareMessage.Payload == StatsCompareNetworkMessage.PayloadType.DATA_BAD)
            {
                this.DataBadPayload(statsCompareMessage);
            }
            else if (statsCompareMessage.Payload == StatsCompareNetworkMessage.PayloadType.DATA_OK)
            {
                this.DataOKPayload(statsCompareMessage);
            }
        }

        private void AddStatsCompareHanlder(StatsReporter statsHanlder)
        {
            this.statReporters.Add(statsHanlder.HandlerStatsType, statsHanlder);
        }

        private void DataBadPayload(StatsCompareNetworkMessage dataBad)
        {
            logger.LogError(string.Format("CLIENT {0} DATA IS NOT MATCHING! IT'S POSSIBLE A DESYNC HAS OCCURED.", dataBad.StatsCompareType));
            this.DumpLocalMechInfo();

            this.potentialDesyncDetected = true;

            // Each DATA_BAD restarts both delay timers, so a burst of bad results holds the report
            // back until 5 frames and 5 seconds after the last one.
            this.desyncOccurrenceFrame = UnityEngine.Time.frameCount;
            this.desyncOccurrenceTime = DateTime.Now;
        }

        private void DataOKPayload(StatsCompareNetworkMessage dataOK)
        {
            logger.Log(string.Format("CLIENT {0} DATA OK", dataOK.StatsCompareType));
        }

        private void DumpLocalMechInfo()
        {
            // Runs at most once per instance, on the first DATA_BAD. The file is written only when
            // DebugBridge.WriteDesyncHTMLFiles is set, but the once-only flag is set either way.
            if (this.didDumpMechInformation)
            {
                return;
            }

            this.didDumpMechInformation = true;

            List<Mech> localMechs = this.combatGameState.AllMechs;
            Dictionary<string, string> localData = new Dictionary<string, string>();

            for (int i = 0; i < localMechs.Count; i++)
            {
                Mech localMech = localMechs[i];

                // Adds three entries per mech, keyed by list index: for example Mech 0 GUID, Mech
                // 0 UnitName and Mech 0 Team GUID.
                localData.Add(string.Format("Mech {0} GUID", i), localMech.GUID);
                localData.Add(string.Format("Mech {0} UnitName", i), localMech.UnitName);
                localData.Add(string.Format("Mech {0} Team GUID", i), localMech.team.GUID);
            }

            StatsCompare localStatsCompare = new StatsCompare();
            localStatsCompare.SetData("Mech Info", localData);
            StatsCompareResult result = new StatsCompareResult(0f);

            result.AddClientData("LOCAL PLAYER", localStatsCompare);
            string htmlString = result.ToHTMLString(false);
            if (!DebugBridge.WriteDesyncHTMLFiles)
            {
                return;
            }

            DebugBridge.WriteStringToDumpBoxFile("LOCAL_PLAY_MECH_INFO", ".html", htmlString);
        }

        public void Update()
        {
            this.OnDesync();
            this.CorruptData();
            this.TriggerVerificaiton();
        }

        private const string DateTimeFormat = "ddd MMM d yyyy HH:mm:ss";

        private void OnDesync()
        {
            // Example: a DATA_BAD at frame 100 is reported no earlier than frame 105, and later
            // still if 5 seconds have not passed by then, because both conditions must hold.
            if (!this.potentialDesyncDetected ||
                UnityEngine.Time.frameCount - this.desyncOccurrenceFrame < DESYNC_OCCURRED_MESAGE_DELAY_FRAMES ||
                (DateTime.Now - this.desyncOccurrenceTime).TotalSeconds < DESYNC_OCCURRED_MESSAGE_DELAY_SECONDS)
            {
                return;
            }

            gameInfoLogger.Log(string.Format("Desync has been detected @ {0}", DateTime.UtcNow.ToString(DateTimeFormat)));

            // The state is reset before publishing, so each armed desync is reported once and a
            // new DATA_BAD can arm it again.
            this.potentialDesyncDetected = false;
            this.desyncOccurrenceFrame = int.MaxValue;
            this.desyncOccurrenceTime = DateTime.MaxValue;

            this.combatGameState.MessageCenter.PublishMessage(new DesyncDetectedMessage());
            this.UploadeDesnycDataToS3();
        }

        private void UploadeDesnycDataToS3()
        {
            // Uploads only when test tools or the UploadDesyncsToS3 switch are on.
            // didUploadToS3Once is set only inside the success callback, so a failed post leaves a
            // later desync free to try again.
            if (!(DebugBridge.TestToolsEnabled || DebugBridge.UploadDesyncsToS3) || this.didUploadToS3Once)
            {
                return;
            }

            try
            {
                GameInstance game = this.combatGameState.BattleTechGame;
                PlayerProfile activeSessionProfile = game.ProfileManager.ActiveSession;
                // The debug console is dumped before the session folder is zipped, and only when a
                // session profile with an ID is active.
                if (activeSessionProfile != null && !string.IsNullOrEmpty(activeSessionProfile.ID))
                {
                    DebugConsole.Dump(true);
                }

                string zipFilePath = DebugBridge.ZipSessionFolder();
                // Test-tool runs file the zip under devdesyncs/ and others under desyncs/, keeping
                // the zip's own file name.
                string s3Key = DebugBridge.TestToolsEnabled ? "devdesyncs/" + Path.GetFileName(zipFilePath) : "desyncs/" + Path.GetFileName(zipFilePath);

                byte[] resultingData = File.ReadAllBytes(zipFilePath);
                game.S3Manager.PostBytes(resultingData, s3Key,
                    success =>
                    {
                        if (success)
                        {
                            this.didUploadToS3Once = true;
                            try
                            {
                                // The local zip is deleted only after a successful post. A failed
                                // delete is ignored and does not change the upload result.
                                File.Delete(zipFilePath);
                            }
                            catch (Exception)
                            { }
                        }
                    }
                );
            }
            catch (Exception zipException)
            {
                logger.LogError(string.Format("Failed to upload zip file. Exception:\n{0}", zipException));
            }
        }

        private void TriggerVerificaiton()
        {
            if (!_triggerVerification)
            {
                return;
            }
            _triggerVerification = false;
            ConnectionController controller = this.combatGameState.NetworkGameInstance.ConnectionController;
            // Sends one TRIGGER_COMPARE message for every value of the StatsType enum.
            foreach (StatsType statsType in Enum.GetValues(typeof(StatsType)))
            {
                StatsCompareNetworkMessage message = controller.CreateMessage<StatsCompareNetworkMessage>();
                message.Payload = StatsCompareNetworkMessage.PayloadType.TRIGGER_COMPARE;
                message.StatsCompareType = statsType;

                controller.SendMessage(message);
            }
        }

        private void CorruptData()
        {
            // With no reporters registered, the loop below would never lower the counter, so this
            // check keeps it from spinning forever.
            if (this.statReporters.Count < 1)
            {
                return;
            }

            // Each pass gives every reporter one more corruption and subtracts one per reporter,
            // so requests round up to whole passes. With six reporters, a request of 4 gives each
            // reporter one and leaves the counter at -2.
            while (_numberOfCorruptions > 0)
            {
                foreach (KeyValuePair<StatsType, StatsReporter> statsHandlerKVP in this.statReporters)
                {
                    StatsReporter statsHandler = statsHandlerKVP.Value;
                    statsHandler.DebugNumberOfCorruptions += 1;
                    _numberOfCorruptions -= 1;
                }
            }
        }

        /// <summary>
        /// Disposes every registered reporter; when no network game was active, there are none to
        /// dispose.
        /// </summary>
        public void Dispose()
        {
            foreach(KeyValuePair<StatsType, StatsReporter> kv in this.statReporters)
            {
                kv.Value.Dispose();
            }

            return;
        }
    }
}
