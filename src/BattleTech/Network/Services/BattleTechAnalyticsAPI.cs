/*
 * Collects analytics events in a FIFO queue, stamps each one with session, version, device and
 * profile data, and sends them one at a time through prilalioAnalytics. The next event goes out
 * only after the response handler clears the active request. Init subscribes to message-center
 * events such as language change, login, profile creation, combat and sim start or end, and app
 * shutdown, which become reports, and it opens a session whose Guid and counter are stamped on
 * each event. Reporting consent lives in PlayerPrefs. While reporting is disabled, offline or
 * busy, events wait in the queue, and on shutdown the queue is written to PlayerPrefs as base64
 * UTF-32 JSON so the next session start can reload it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Analytics;
using BattleTech.Analytics.Combat;
using BattleTech.Analytics.Sim;
using BattleTech.Common.Events;
using BattleTech.Common.Models;
using BattleTech.Save;
using ZENVORIA;
using ZENVORIA.Logging;
using ZENVORIA.Scripting.Attributes;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech.Network.Services
{
    [ScriptBinding(Name = "Analytics")]
    public class BattleTechAnalyticsAPI : IDisposable
    {
        /// <summary>
        /// Consent flag read by RequestNext; writes go through ReportingEnabled so each change is
        /// persisted and can flush the queue.
        /// </summary>
        private bool _reportingEnabled;
        private const string AnalyticsSaveName = "analytics.sav";
        private const string kReportingEnabled = "analyticsReportingEnabled";
        /// <summary>
        /// Used with ++errorCount &gt; MAX_ERRORS, so a failing event is resent after the first
        /// three counted failures and dropped on the fourth.
        /// </summary>
        private const int MAX_ERRORS = 3;
        /// <summary>
        /// PlayerPrefs key holding the session counter, which ReportSessionStart increments once
        /// per new session.
        /// </summary>
        private const string SESSION_NUMBER_KEY = "AnalyticsSessionNumber";
        private static ILog logger = Logger.GetLogger("Analytics");
        private MessageCenter messageCenter;
        private ProfileManager profileManager;
        /// <summary>
        /// Pending events in send order: ReportEvent appends, RequestNext takes from the front, and
        /// SetAndRequest re-appends events it cannot send yet.
        /// </summary>
        private Queue<AnalyticsEventInfo> eventQueue = new Queue<AnalyticsEventInfo>();
        private BattleTechCombatAnalytics combatAnalytics;
        private BattleTechSimAnalytics simAnalytics;
        private string productVersion;
        /// <summary>
        /// Time.realtimeSinceStartup captured at session start; ReportSessionEnd subtracts it to
        /// get the session length.
        /// </summary>
        private float realtimeStart;
        /// <summary>
        /// Guid.Empty means no session has started; ReportSessionStart assigns a fresh Guid.
        /// </summary>
        private Guid SessionID;
        /// <summary>
        /// Null until the first read of SessionNumber, which then caches the PlayerPrefs value
        /// here.
        /// </summary>
        private int? currentSessionNumber;
        private int errorCount;
        /// <summary>
        /// Event currently sent and awaiting OnAnalyticsResponse; while non-null, RequestNext sends
        /// nothing, so at most one request is in flight.
        /// </summary>
        private AnalyticsEventInfo activeRequestInfo;
        private ParadoxAnalyticsAPI prilalioAnalytics;

        public bool ReportingEnabled
        {
            get
            { 
                return _reportingEnabled;
            }
            set
            {
                // Persist first, then, only when enabling, try to send whatever queued up while
                // reporting was off.
                _reportingEnabled = value;
                SaveReportingEnabled();
                if (_reportingEnabled)
                {
                    RequestNext();
                }
            }
        }

        private int SessionNumber
        {
            get
            {
                // Read lazily from PlayerPrefs; a missing key yields 0.
                if (!currentSessionNumber.HasValue)
                {
                    currentSessionNumber = PlayerPrefs.GetInt(SESSION_NUMBER_KEY, 0);
                }
                return currentSessionNumber.Value;
            }
            set
            {
                PlayerPrefs.SetInt(SESSION_NUMBER_KEY, value);
            }
        }

        public bool SessionStarted
        {
            // True once ReportSessionStart has assigned a non-empty Guid.
            get { return SessionID != default(Guid); }
        }

        private bool HasServers
        {
            // Internet availability is taken as the sign that the analytics servers can be
            // reached.
            get { return UnityGameInstance.Instance.InternetAvailable; }
        }

        public BattleTechAnalyticsAPI()
        {
            // Only the stored consent flag is loaded; this constructor creates no
            // prilalioAnalytics sender.
            LoadReportingEnabled();
        }

        public BattleTechAnalyticsAPI(ServicesServerPool serverPool)
        {
            // The sender reports each result to OnAnalyticsResponse, which is what advances the
            // queue.
            prilalioAnalytics = new ParadoxAnalyticsAPI(serverPool, OnAnalyticsResponse);
            LoadReportingEnabled();
        }

        private void SaveReportingEnabled() { PlayerPrefs.SetInt(kReportingEnabled, _reportingEnabled ? 1 : 0); }
        /// <summary>
        /// Assigns through the property, so the value is saved back and, if enabled, RequestNext
        /// runs; a missing key gives 0, which means disabled.
        /// </summary>
        private void LoadReportingEnabled() { ReportingEnabled = PlayerPrefs.GetInt(kReportingEnabled, 0) == 1; }

        /// <summary>
        /// Must run before events are reported, because ReportEvent reads profileManager and
        /// productVersion. Subscriptions are added before the session start so later messages are
        /// reported.
        /// </summary>
        public void Init(SaveManager saveManager, MessageCenter messageCenter, ProfileManager profileManager)
        {
            this.profileManager = profileManager;
            this.messageCenter = messageCenter;

            productVersion = VersionInfo.GetFormattedName();

            // Subscribe
            UpdateSubscriptions(true);

            // Starts the session: reloads any saved events, then queues the start and hardware
            // events.
            ReportSessionStart();
        }

        private void OnInternetDiscovered(MessageCenterMessage message)
        {
            // Uses the non-warning path, so coming online with nothing to send logs nothing.
            TryRequestNext();
        }

        #region Subscriptions

        /// <summary>
        /// Passing true adds and false removes the same set of handlers; before Init, messageCenter
        /// is null and nothing happens.
        /// </summary>
        private void UpdateSubscriptions(bool subscribe)
        {
            if (messageCenter != null)
            {
                //General Stuff
                messageCenter.Subscribe(MessageCenterMessageType.OnInternetDiscovered, OnInternetDiscovered, subscribe);
                messageCenter.Subscribe(MessageCenterMessageType.OnLanguageChanged, OnLanguageChanged, subscribe);
                messageCenter.Subscribe(MessageCenterMessageType.OnProfileLoginUpdate, OnLoginUpdate, subscribe);
                messageCenter.Subscribe(MessageCenterMessageType.OnProfilePRILALIOCreated, OnProfileCreated, subscribe);
                //Combat
                messageCenter.Subscribe(MessageCenterMessageType.OnCombatGameCreated, OnCombatCreated, subscribe);
                messageCenter.Subscribe(MessageCenterMessageType.OnCombatGameDestroyed, OnCombatDestroyed, subscribe);
                //Sim
                messageCenter.Subscribe(MessageCenterMessageType.OnReportSimGameInit, OnSimGameCreated, subscribe);
                messageCenter.Subscribe(MessageCenterMessageType.OnSimGameDestroyed, OnSimGameDestroyed, subscribe);
                messageCenter.Subscribe(MessageCenterMessageType.OnAppShutdown, ReportSessionEndHandler, subscribe);
            }
        }

        private void OnLanguageChanged(MessageCenterMessage message)
        {
            // Sent on every language change, pairing the game culture's two-letter code with the
            // operating system language from GetLocalCode.
            ReportEvent(new AnalyticsEventInfo()
            {
                EventName = "language",
                values = {
                    { "game_language", Localize.Strings.CurrentCultureInfo.TwoLetterISOLanguageName },
                    { "os_language", GetLocalCode() }
                }
            });
        }

        /// <summary>
        /// Maps Unity's SystemLanguage to a two-letter code, e.g. Ukrainian gives "uk" and
        /// SerboCroatian gives "sr". ChineseSimplified, ChineseTraditional, Unknown and any
        /// unlisted value all fall back to "en".
        /// </summary>
        public static string GetLocalCode()
        {
            SystemLanguage l = Application.systemLanguage;
            switch (l)
            {
                case SystemLanguage.Afrikaans:
                    return "af";
                case SystemLanguage.Arabic:
                    return "ar";
                case SystemLanguage.Basque:
                    return "eu";
                case SystemLanguage.Belarusian:
                    return "be";
                case SystemLanguage.Bulgarian:
                    return "bg";
                case SystemLanguage.Catalan:
                    return "ca";
                case SystemLanguage.Chinese:
                    return "zh";
                case SystemLanguage.Czech:
                    return "cs";
                case SystemLanguage.Danish:
                    return "da";
                case SystemLanguage.Dutch:
                    return "nl";
                case SystemLanguage.English:
                    return "en";
                case SystemLanguage.Estonian:
                    return "et";
                case SystemLanguage.Faroese:
                    return "fo";
                case SystemLanguage.Finnish:
                    return "fi";
                case SystemLanguage.French:
                    return "fr";
                case SystemLanguage.German:
                    return "de";
                case SystemLanguage.Greek:
                    return "el";
                case SystemLanguage.Hebrew:
                    return "he";
                case SystemLanguage.Hungarian:
                    return "hu";
                case SystemLanguage.Icelandic:
                    return "is";
                case SystemLanguage.Indonesian:
                    return "id";
                case SystemLanguage.Italian:
                    return "it";
                case SystemLanguage.Japanese:
                    return "ja";
                case SystemLanguage.Korean:
                    return "ko";
                case SystemLanguage.Latvian:
                    return "lv";
                case SystemLanguage.Lithuanian:
                    return "lt";
                case SystemLanguage.Norwegian:
                    return "no";
                case SystemLanguage.Polish:
                    return "pl";
                case SystemLanguage.Portuguese:
                    return "pt";
                case SystemLanguage.Romanian:
                    return "ro";
                case SystemLanguage.Russian:
                    return "ru";
                case SystemLanguage.SerboCroatian:
                    return "sr";
                case SystemLanguage.Slovak:
                    return "sk";
                case SystemLanguage.Slovenian:
                    return "sl";
                case SystemLanguage.Spanish:
                    return "es";
                case SystemLanguage.Swedish:
                    return "sv";
                case SystemLanguage.Thai:
                    return "th";
                case SystemLanguage.Turkish:
                    return "tr";
                case SystemLanguage.Ukrainian:
                    return "uk";
                case SystemLanguage.Vietnamese:
                    return "vi";
                case SystemLanguage.ChineseSimplified:
                case SystemLanguage.ChineseTraditional:
                case SystemLanguage.Unknown:
                    return "en";
                default:
                    return "en";
            }
        }

        private void OnLoginUpdate(MessageCenterMessage message)
        {
            BattleTech.Save.Profiles.ProfileLoginUpdateMessage m = message as BattleTech.Save.Profiles.ProfileLoginUpdateMessage;
            // Messages of another type are ignored, and failed logins report nothing.
            if(m != null)
            {
                if (m.LoginSuccessful)
                {
                    // The profile ID from the message is kept, because ReportEvent fills
                    // PRILALIOId only when it is empty.
                    ReportEvent(new AnalyticsEventInfo()
                    {
                        PRILALIOId = m.ForProfile.ID,
                        EventName = "login"
                    });
                }
            }
        }

        private void OnProfileCreated(MessageCenterMessage message)
        {
            BattleTech.Save.Profiles.ProfilePRILALIOCreated m = message as BattleTech.Save.Profiles.ProfilePRILALIOCreated;
            if (m != null)
            {
                // The id carried by the message is sent with the event, so ReportEvent does not
                // replace it with the active session's ID.
                ReportEvent(new AnalyticsEventInfo()
                {
                    PRILALIOId = m.Id,
                    EventName = "create_account"
                });
            }
        }

        private void OnCombatCreated(MessageCenterMessage message)
        {
            if (message is CombatGameCreatedMessage)
            {
                var m = message as CombatGameCreatedMessage;
                // Each created combat game gets a new BattleTechCombatAnalytics, replacing the
                // previous one, and IsNetworkGame is passed to its session start.
                combatAnalytics = new BattleTechCombatAnalytics(messageCenter, this);
                combatAnalytics.BeginSession(m.IsNetworkGame);
            }
        }

        private void OnCombatDestroyed(MessageCenterMessage message)
        {
            if (message is CombatGameDestroyedMessage)
            {
                // Expects combatAnalytics to have been set by an earlier OnCombatCreated.
                combatAnalytics.EndSession(); 
            }
        }

        private void OnSimGameCreated(MessageCenterMessage message)
        {
            // The sim session starts for any message on this channel; only a
            // ReportSimGameInitMessage can also trigger the settings report below.
            simAnalytics = new BattleTechSimAnalytics(messageCenter, this);
            simAnalytics.BeginSession();

            var m = message as ReportSimGameInitMessage;
            if (m != null)
            {
                //New simgame
                if (!m.IsFromSave)
                {
                    simAnalytics.ReportSimGameSettings(true);
                }
            }

            logger.Log("Creating SimAnalytics Reporting");
        }

        private void OnSimGameDestroyed(MessageCenterMessage message)
        {
            if (message is SimGameDestroyedMessage)
            {
                // Expects simAnalytics to have been set by an earlier OnSimGameCreated.
                simAnalytics.EndSession();
            }
        }

        #endregion

        #region Sim

        public void TryReportSimDifficultyUpdate()
        {
            // Does nothing until a sim game has been created.
            if (simAnalytics != null)
            {
                simAnalytics.ReportSimGameSettings(false);
            }
        }

        #endregion

        #region Key events

        public void OnShutdown()
        {
            // Saves the pending queue before unsubscribing, so no message handled afterwards can
            // add events that would be lost.
            TrySave();
            UpdateSubscriptions(false);
        }

        #endregion

        #region Event Reporting

        /// <summary>
        /// Returns early if the player opted out, unless skipConsent is set, and discards events
        /// that have no name, no values and no start or end type. Otherwise it stamps version,
        /// session number, device, platform and user data, fills missing IDs and enqueues the
        /// event. With post false, the event waits for a later RequestNext.
        /// </summary>
        public void ReportEvent(AnalyticsEventInfo info, bool post=true, bool skipConsent=false)
        {
            if (!skipConsent && ActiveOrDefaultSettings.CloudSettings.optOut)
                return;
            if(string.IsNullOrEmpty(info.EventName) &&
               info.values.Count == 0 &&
               (!info.StartType.HasValue && !info.EndType.HasValue))
            {
                logger.Log("Discarding empty analytics event info\n" + info);
                return;
            }

            // A time set by the caller is kept, and the current UTC time is only filled in when
            // none was given.
            if (info.ClientTime == default(DateTime))
            {
                info.ClientTime = DateTime.UtcNow;
            }
            info.ApplicationVersion = productVersion;
            info.SessionNum = SessionNumber;
            info.UserId = SystemInfo.deviceUniqueIdentifier;

            info.Universe = "steam";

            // This second assignment replaces the device identifier, so the user ID sent is the
            // Steam user ID string.
            info.UserId = Steamworks.SteamUser.GetSteamID().ToString();

            info.Platform = (int) Application.platform;
            info.DeviceType = (int) SystemInfo.deviceType;
            info.DeviceName = SystemInfo.deviceName;
            info.OperatingSystem = SystemInfo.operatingSystem;
            if (string.IsNullOrEmpty(info.PRILALIOId))
            {
                // A missing profile ID is taken from the active profile session, or left as an
                // empty string when no one is logged in.
                info.PRILALIOId = profileManager.ActiveSession == null
                    ? ""
                    : profileManager.ActiveSession.ID;
            }
            // Events reported before the session starts get no ID here; SetAndRequest tries again
            // when the event is sent.
            if (!info.SessionIDValid && SessionStarted)
            {
                info.SessionID = SessionID;
            }
            eventQueue.Enqueue(info);

            if (post)
            {
                RequestNext();
            }
        }

        /// <summary>
        /// Can be called manually if something really bad happens, but otherwise happen automatically.
        /// </summary>
        internal void ReportSessionStart()
        {
            // Runs only while no session ID exists, so repeated calls within a session do nothing.
            if (!SessionStarted)
            {
                SessionID = Guid.NewGuid();
                SessionNumber++;
                realtimeStart = Time.realtimeSinceStartup;
                // TryLoad runs first so saved events land in the queue ahead of the start and
                // hardware events, and it invokes this callback even when nothing was saved or
                // decoding failed.
                TryLoad( () => {
                    ReportEvent(new AnalyticsEventInfo()
                    {
                        StartType = SessionStartType.External
                    });

                    ReportEvent(new AnalyticsEventInfo()
                    {
                        EventName = "hardware",
                        values = {
                        { "os_name", SystemInfo.operatingSystemFamily.ToString().LowercaseFirst() },
                        { "os_version", SystemInfo.operatingSystem },
                        { "ram", (SystemInfo.systemMemorySize / 1024f).ToString() },
                        { "gfx_device", SystemInfo.graphicsDeviceName },
                        { "gfxmemory", SystemInfo.graphicsMemorySize.ToString() },
                        { "gfx_driver", SystemInfo.graphicsDeviceVersion }
                        }
                    });
                });
            }
        }

        private void ReportSessionEndHandler(MessageCenterMessage message)
        {
            if (message is AppShutdownMessage)
            {
                // The true flag makes the session end also save the queue and unsubscribe.
                ReportSessionEnd(true);
            }
        }
    
        internal void ReportSessionEnd(bool isApplicationQuit, float? endTimeOverride=null)
        {
            if (SessionStarted)
            {
                // Session length in whole seconds, truncated toward zero: a start at 12.5 and an
                // end at 100.9 give 88. endTimeOverride replaces the current time as the end
                // point.
                int timeInSeconds = (int) ((endTimeOverride ?? Time.realtimeSinceStartup) - realtimeStart);
                ReportEvent(new AnalyticsEventInfo()
                {
                    EndType = SessionEndType.Normal,
                    FloatValue = timeInSeconds
                });
                //If we are quitting, clear listeners, stop sending analytics, and trySave() latest request.
                if (isApplicationQuit)
                {
                    // Clearing the active request first means TrySave in OnShutdown serializes
                    // only the events still in the queue.
                    activeRequestInfo = null;
                    OnShutdown();
                }
            }
        }

        public void ReportGraphicsSettings()
        {
            if (SessionStarted)
            {
                LocalUserSettings settings = ActiveOrDefaultSettings.LocalSettings;
                string windowState;
                if (settings.windowed)
                {
                    windowState = "windowed";
                }
                else
                {
                    // Without windowed mode, the -popupwindow command-line argument is what tells
                    // borderless apart from fullscreen.
                    windowState = Environment.GetCommandLineArgs().Contains("-popupwindow") ? "borderless" : "fullscreen";
                }

                ReportEvent(new AnalyticsEventInfo()
                {
                    EventName = "graphics_settings",
                    values = {
                        { "display_mode", windowState },
                        { "resolution", settings.resolution },
                        { "quality", settings.advancedSettings.CurrentOverallQuality.ToString().LowercaseFirst() }
                    }
                });
            }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Calls CacheClientTime on the active request and on every queued event before
        /// serializing; FromJson calls UnCacheClientTime on the way back.
        /// </summary>
        public string ToJson()
        {
            if(activeRequestInfo != null)
            {
                activeRequestInfo.CacheClientTime();
            }
            foreach(var e in eventQueue)
            {
                e.CacheClientTime();
            }
            return JSONSerializationUtility.ToJSON(new AnalyticsSerializer(activeRequestInfo, eventQueue));
        }

        /// <summary>
        /// Loaded events go ahead of those already queued: a saved [A, B] with a current queue of
        /// [C] becomes [A, B, C]. A saved active request comes back as an ordinary queued event.
        /// </summary>
        public void FromJson(string json)
        {
            AnalyticsSerializer s = new AnalyticsSerializer();
            JSONSerializationUtility.FromJSON(s, json);
            Queue<AnalyticsEventInfo> otherList = new Queue<AnalyticsEventInfo>(s.eventList);
            while (eventQueue.Count > 0)
            {
                otherList.Enqueue(eventQueue.Dequeue());
            }
            eventQueue = otherList;

            if (activeRequestInfo != null)
            {
                activeRequestInfo.UnCacheClientTime();
            }
            foreach(var e in eventQueue)
            {
                e.UnCacheClientTime();
            }
        }

        private void TrySave ()
        {
            //Don't attempt to save an invalid session
            if (SessionStarted)
            {
                // The JSON is encoded as UTF-32 bytes and then base64, because PlayerPrefs stores
                // a string; TryLoad and DEBUG_PrintSave reverse both steps.
                byte[] bytes = System.Text.Encoding.UTF32.GetBytes(ToJson());
                PlayerPrefs.SetString(AnalyticsSaveName, System.Convert.ToBase64String(bytes));
            }
            else
            {
                logger.LogWarning("Save requested before session started");
            }
        }

        /// <summary>
        /// Merges any saved events into the queue, then runs onSuccess whether or not anything was
        /// loaded.
        /// </summary>
        private void TryLoad(Action onSuccess=null)
        {
            const string UNSENT = "";
            string serializedString = PlayerPrefs.GetString(AnalyticsSaveName, UNSENT);
            //Empty result doesn't mean something is in a bad state, it just means nothing is loaded.
            if (!string.IsNullOrEmpty(serializedString))
            {
                try
                {
                    var jsonBytes = System.Convert.FromBase64String(serializedString);
                    string json = System.Text.Encoding.UTF32.GetString(jsonBytes);
                    FromJson(json);
                }
                catch(Exception e)
                {
                    logger.LogError("Exception decoding Analytics JSON: " + e.Message);
                }

                //If sucessful, or not...kill it anyway
                PlayerPrefs.DeleteKey(AnalyticsSaveName);
            }
            if(onSuccess != null)
                onSuccess.Invoke();
        }

        #endregion

        #region Online API

        private void OnAnalyticsResponse(ReportParadoxAnalyticsResponse response)
        {
            // On error the same event is resent; on success the next queued event is sent.
            if (response.IsError)
            {
                // errorCount resets only when it passes MAX_ERRORS, so failures add up across
                // events: counts 1 to 3 resend the event, and 4 logs it, drops it and moves on.
                if (++errorCount > MAX_ERRORS)
                {
                    errorCount = 0;
                    logger.LogError(response.ToString()); 
                    activeRequestInfo = null;
                    RequestNext();
                }
                else
                {
                    RerequestCurrent();
                }
            }
            //Just clear out on success, we don't care about the response.
            else
            {
                activeRequestInfo = null;
                RequestNext();
            }
        }

        private void RerequestCurrent()
        {
            var oldInfo = activeRequestInfo;
            // Cleared first because SetAndRequest dispatches only when there is no active request.
            activeRequestInfo = null;

            SetAndRequest(oldInfo);
        }

        public void TryRequestNext()
        {
            RequestNext(false);
        }

        private void RequestNext(bool warn=true)
        {
            //Assume we don't have the facilities to post, and hold these things until we do have them.
            if (_reportingEnabled && HasServers && activeRequestInfo == null)
            {
                if (eventQueue.Count > 0)
                {
                    SetAndRequest(eventQueue.Dequeue());
                }
            }
            else if (warn)
            {
                if (!_reportingEnabled)
                {
                    logger.LogWarning("Request next called but reporting is disabled");
                }
                if (!HasServers)
                {
                    logger.LogWarning("Request next called but no servers have been found");
                }
                if (activeRequestInfo != null)
                {
                    logger.LogWarning("Request next called with an active request");
                }
            }
        }

        /// <summary>
        /// IP and session ID are filled lazily at send time. An event still missing either is put
        /// at the back of the queue, behind later events, and this method does not call RequestNext
        /// again.
        /// </summary>
        private void SetAndRequest(AnalyticsEventInfo info)
        {
            if (string.IsNullOrEmpty(info.IP))
            {
                info.IP = UnityGameInstance.Instance.ExternalIPAddress;
            }

            if (!info.SessionIDValid && SessionStarted)
            {
                info.SessionID = SessionID;
            }

            //If still invalid, don't dispatch.
            if (!info.SessionIDValid)
            {
                logger.LogWarning("Analytics Event requested with invalid session.\n\n " + info);
                eventQueue.Enqueue(info);
                return;
            }

            if (string.IsNullOrEmpty(info.IP))
            {
                logger.LogWarning("Analytics Event requested with invalid IP\n\n " + info);
                eventQueue.Enqueue(info);
                return;
            }

            //if there's no active request, dispatch it.
            if (activeRequestInfo == null)
            {
                activeRequestInfo = info;
                logger.Log("Dispatching event: " + info.EventName);
                // The response arrives through OnAnalyticsResponse, which clears activeRequestInfo
                // and continues with the queue.
                prilalioAnalytics.InterpretBTEvent(activeRequestInfo);
            }
            else
            {
                logger.LogWarning("SetAndRequest called with active request processing");
            }
        }

        public void Dispose()
        {
            // Releases the sender; events sent after this have no sender to go through.
            prilalioAnalytics.Dispose();
            prilalioAnalytics = null;
        }

        #endregion

        #region Serializer

        /// <summary>
        /// Should stay private for now to maintain data integrity
        /// </summary>
        private class AnalyticsSerializer
        {
            /// <summary>
            /// Active event first, then the queue in order, so a reload resends the interrupted
            /// event before the rest.
            /// </summary>
            public List<AnalyticsEventInfo> eventList = new List<AnalyticsEventInfo>();

            public AnalyticsSerializer()
            {
            }

            public AnalyticsSerializer (AnalyticsEventInfo activeEvent, Queue<AnalyticsEventInfo> eventQueue)
            {
                if (activeEvent != null)
                {
                    eventList.Add(activeEvent);
                }
                if (eventQueue.Count > 0)
                {
                    eventList.AddRange(eventQueue);
                }
            }
        }
        #endregion


        #region Commands

        /// <summary>
        /// The console commands below act on the shared BattleTechAPI.Analytics instance rather
        /// than on a particular object.
        /// </summary>
        [ScriptBinding]
        public static void IsStarted()
        {
            logger.Log(BattleTechAPI.Analytics.SessionStarted);
        }

        [ScriptBinding]
        public static void Save()
        {
            BattleTechAPI.Analytics.TrySave();
        }

        [ScriptBinding]
        public static void Load()
        {
            BattleTechAPI.Analytics.TryLoad();
        }

        [ScriptBinding]
        public static void Print ()
        {
            logger.Log("SessionNumber: " + BattleTechAPI.Analytics.SessionNumber);
            logger.Log("Current: " + BattleTechAPI.Analytics.ToJson());
            logger.Log("Saved: ");
            // Shows what is stored in PlayerPrefs, which can differ from the in-memory queue
            // logged above.
            BattleTechAPI.Analytics.DEBUG_PrintSave();
        }

        [ScriptBinding]
        public static void SendDummyEvent()
        {
            BattleTechAPI.Analytics.ReportEvent(new AnalyticsEventInfo()
            {
                EventName = "Dummy"
            }, true);
        }

        //For testing when logging out/back in a lot.
        [ScriptBinding]
        public static void ResetSessionNum() { BattleTechAPI.Analytics.SessionNumber = 0; }

        [ScriptBinding]
        public static void Toggle() { BattleTechAPI.Analytics.ReportingEnabled = !BattleTechAPI.Analytics.ReportingEnabled; }

        #endregion

        /// <summary>
        /// Decodes the saved value the same way TryLoad does, but only logs it and leaves the key
        /// in place.
        /// </summary>
        private void DEBUG_PrintSave()
        {
            if (PlayerPrefs.HasKey(AnalyticsSaveName))
            {
                const string UNSENT = "";
                string serializedString = PlayerPrefs.GetString(AnalyticsSaveName, UNSENT);
                if (!string.IsNullOrEmpty(serializedString))
                {
                    var jsonBytes = System.Convert.FromBase64String(serializedString);
                    string json = System.Text.Encoding.UTF32.GetString(jsonBytes);
                    logger.Log(json);
                }
            }
            else
            {
                logger.Log("Nothing saved");
            }
        }
    }
}
