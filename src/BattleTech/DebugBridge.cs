/*
 * Holds the game's runtime debug flags and exposes debug console commands. The flags are loaded
 * from JSON debug settings files. On Awake the pending queues are emptied, the debug and logging
 * systems are set up, ApplyPendingSettings is registered for logger creation, the script engine is
 * handed to the debug console, and the default settings are loaded. A load fills a DebugSettings
 * object. ClearCurrentSettings reverts the logger overrides of the previous object,
 * ApplyCurrentSettings pushes the new values into loggers, file appenders, console filters and
 * static properties, and LoadAdditionalSettings layers any extra files the settings list. Requests
 * aimed at loggers that do not exist yet are queued and replayed once the logger is created.
 * Command setters update both the live state and the settings object, so SaveCurrentSettings
 * persists what is in effect.
 */
using BattleTech.UI;
using BattleTech.Serialization;
using ZENVORIA;
using ZENVORIA.Debugging;
using ZENVORIA.Logging;
using ZENVORIA.Scripting;
using ZENVORIA.Scripting.Attributes;
using ZENVORIA.Scripting.Reflection;
using ZENVORIA.Scripting.SimpleSh;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;
using IO = System.IO;
using Logger = ZENVORIA.Logging.Logger;
using DebugConsole = ZENVORIA.DebugConsole;

namespace BattleTech
{
	/// <summary>
	/// All public static methods and properties are exposed to the console through the 'ScriptBinding' attribute.
	/// </summary>
	[ScriptBinding("DBG")]
	public class DebugBridge : MonoBehaviour
	{
		/// <summary>
		/// User-facing output channel for every command. The settings methods temporarily force its
		/// level to Error, or to Log, and then restore the level they saved.
		/// </summary>
		private static ILog logger = Logger.GetLogger("DebugBridge", LogLevel.Log);
		/// <summary>
		/// Reserved for internal failures, such as a null list argument or an exception thrown
		/// while constructing a FileLogAppender.
		/// </summary>
		private static ILog iLogger = Logger.GetLogger("DebugBridge.INTERNAL", LogLevel.Error);

		/// <summary>
		/// The settings currently in effect. LoadDefaultSettings and LoadSettings replace it when
		/// clearing, layered loads write into it in place, and each setter command edits it, so
		/// SaveCurrentSettings writes out the live state.
		/// </summary>
		private static DebugSettings settings = new DebugSettings();
		/// <summary>
		/// Appenders that are actually attached, keyed by logger name. AddFileAppender checks
		/// ContainsKey before adding, so each name maps to at most one appender.
		/// </summary>
		private static Dictionary<string, FileLogAppender> fileLogAppenders = new Dictionary<string, FileLogAppender>();
		/// <summary>
		/// Created once when the type is initialised. Awake gives it to the debug console, and
		/// Commands and Help enumerate its global-scope bindings.
		/// </summary>
		private static IScriptEngine scriptEngine = new SimpleShScriptEngineFactory().CreateScriptEngine();

		/// <summary>
		/// Requests for loggers whose names are valid but that have not been created yet. Levels
		/// and colors are kept as the raw strings the caller passed and are parsed or validated
		/// again when ApplyPendingSettings replays them.
		/// </summary>
		private static Dictionary<string, string> pendingLoggerLevels = new Dictionary<string, string>();
		private static Dictionary<string, string> pendingLogColors = new Dictionary<string, string>();
		/// <summary>
		/// Logger names waiting for a file appender. A name is added only once and is removed just
		/// before the appender is created.
		/// </summary>
		private static List<string> pendingFileLogAppenders = new List<string>();
		/// <summary>
		/// Set to true only at the end of Awake, after the default settings have been loaded,
		/// whether or not that load succeeded.
		/// </summary>
		private static bool initialized = false;
		/// <summary>
		/// Nesting counter for LoadAdditionalSettings. It is incremented on entry and decremented
		/// on every exit path, because exceptions are caught before the decrement.
		/// </summary>
		private static int numLoadOnTopCalls = 0;

		/// <summary>
		/// Depth limit checked against numLoadOnTopCalls. Once the counter exceeds 25, no further
		/// layered files are loaded.
		/// </summary>
		private const int MAX_COUNT_LOADONTOP = 25;
		/// <summary>
		/// Format templates used by GetParameterString. For a parameter named fileName, the first
		/// gives " (fileName)" and the second gives " [fileName]".
		/// </summary>
		private const string EntryParamWithName = " ({0})";
		private const string EntryOptionalParamWithName = " [{0}]";
		/// <summary>
		/// Separator used by Commands to split the scope prefix from the rest of a binding key.
		/// </summary>
		private const string LastBindingIndex = ".";
		/// <summary>
		/// Team GUIDs that map team index 0 and 1 in the morale and stability commands. ListMechs
		/// labels a mech "Player One" only when its team matches the first GUID.
		/// </summary>
		private const string EnemyTeamOneGuid = "bf40fd39-ccf9-47c4-94a6-061809681140";
		private const string EnemyTeamTwoGuid = "757173dd-b4e1-4bb5-9bee-d78e623cc867";

		/// <summary>
		/// PlayerPrefs key holding the user-chosen default settings file name.
		/// SetDefaultSettingsFile writes or deletes it, and LoadDefaultSettings and
		/// PrintDefaultSettingsFile read it.
		/// </summary>
		private const string DEFAULT_SETTINGS_FILE_PLAYER_PREFS_KEY = "Debug.DebugBridge.DefaultSettingsFilePath";
		private const string DEFAULT_SETTINGS_FILE_NAME = "settings.json";
		/// <summary>
		/// Wildcard key in loggerLevels. ApplyCurrentSettings expands it to every known logger
		/// name, SetLoggerLevel fans it out, and ClearCurrentSettings skips it.
		/// </summary>
		private const string ALL_LOGGERS_NAME = "*";

		private const string DUMPBOX_FOLDER_NAME = "DumpBox";
		/// <summary>
		/// Built-in fallback path, for example &lt;streamingAssets&gt;/data/debug/settings.json. It
		/// is a computed property because the Application paths are runtime values.
		/// </summary>
		private static string DEFAULT_SETTINGS_FILE_PATH => IO.Path.Combine(Application.streamingAssetsPath, IO.Path.Combine("data/debug", DEFAULT_SETTINGS_FILE_NAME));

		private const string AUTO_MULTIPLAYER_SETTINGS_FILE = "MultiplayerCombat_Verbose";

		// Folders
		public static string STREAMING_ASSETS_SETTING_PATH => IO.Path.Combine(Application.streamingAssetsPath, "data/debug/");
		/// <summary>
		/// Folder searched first for named settings files. SaveCurrentSettings also writes there.
		/// </summary>
		private static string PERSISTENT_SETTINGS_PATH => IO.Path.Combine(Application.persistentDataPath, "debug");

		// Debug Controls
		public static bool Initialized => initialized;

		/// <summary>
		/// Each of these mirrors a field of the settings object. ApplyCurrentSettings copies the
		/// field in, and the matching command sets both the property and the field, so a later save
		/// keeps the change.
		/// </summary>
		public static bool PlayerOneIsAIControlled { get; private set; }
		public static bool PlayerTwoIsAIControlled { get; private set; }
		public static bool DisableWeaponEffectDrivenAttacks { get; private set; }
		public static bool UploadDesyncsToS3 { get; private set; }
		public static bool PauseOnDesync { get; private set; }
		public static bool ForceInterleavedInMultiplayer { get; private set; }
		/// <summary>
		/// Not read from or written to settings; only code outside this class sets these two.
		/// </summary>
		public static bool LaunchedViaPlayTestScene { get; set; }
		public static bool IsMultiplayerLaunchedViaPlayTestScene { get; set; }

	    /// <summary>
	    /// Publicly settable, but overwritten from settings.netMode every time ApplyCurrentSettings
	    /// runs.
	    /// </summary>
	    public static string NetMode { get; set; }
        public static string ComStarOverride { get; set; }
		public static string[] IPResolutionUrls { get; private set; }
		public static bool? LoopbackStrategy { get { return null; } private set { } }
		/// <summary>
		/// Copied straight from the nullable settings fields, so a null in the settings object
		/// stays null here.
		/// </summary>
		public static bool? DirectStrategy { get; private set; }
		public static bool? OnlineDirectStrategy { get; private set; }
		public static bool? PBBStrategy { get; private set; }
		public static string LANDisplayName { get; private set; }

	    public static bool ProfileManagmentDisabled { get; private set; }
        public static bool EnablePRILALIOGameplayTelemetry { get; private set; }
        public static bool SkipSteamSoftDRM { get; private set; }

		/// <summary>
		/// These setters do not write back into settings. A direct assignment lasts only until the
		/// next ApplyCurrentSettings and is never saved.
		/// </summary>
		public static bool DisableCinematics { get; set; }
		public static bool EnableAssetbundleLoadAll { get; set; }
		public static bool DisableBuildingDeathFX { get; set; }
		public static bool DisablePhyscisOnLoad { get; set; }
		public static bool DisableLoggingOnLoad { get; set; }
		public static bool DisableAllLogging { get; set; }
		public static bool DisableContractMap {get; set;}
		/// <summary>
		/// Copied from settings.pbpTimeout on apply; may be null.
		/// </summary>
		public static int? PlayByPostTimeoutSeconds { get; set; }

		public static bool? GenerateFakeGames { get; set; }

		/// <summary>
		/// ApplyCurrentSettings replaces this with a new copy of settings.minSpec, so edits made
		/// through this property do not change the settings object.
		/// </summary>
		public static Dictionary<string, int> MinSpec { get; set; }
		public static bool AILogCacheWriteImmediate { get; set; }
		public static bool TestToolsEnabled { get; set; }
		public static bool UseExperimentalPinkMechFix { get; set; }
		public static bool EnableNonTrackedTagsVisible { get; set; }
		/// <summary>
		/// These two are not loaded from settings. They become true only through their console
		/// commands, and only while TestToolsEnabled is true.
		/// </summary>
		public static bool ForceEventOnPlanetArrival { get; set; }
		public static bool ForceFinancialReportOnPlanetArrival { get; set; }
		// MechMigration Changes Debug Controls
		public static bool EnforceMinAppearnceDateForUnits { get; set; }
		/// <summary>
		/// Unit and pilot tag flags, each copied from the settings field of the same meaning on
		/// every apply.
		/// </summary>
		public static bool EnforceRequiredCompanyTagsForUnits { get; set; }
		public static bool AddDynamicFactionTagForUnits { get; set; }
		public static bool AddDynamicNotFactionTagForUnits { get; set; }
		public static bool AddDynamicFactionTagForPilots { get; set; }
		public static bool AddDynamicNotFactionTagForPilots { get; set; }

		/// <summary>
		/// Backing field. It holds null when the settings had no content packs.
		/// </summary>
		private static string[] simulatedContentPacks;
		public static string[] SimulatedContentPacks
		{
			// Callers always get an array, which is empty instead of null, so they can iterate it
			// without a check.
			get { return (simulatedContentPacks == null) ? new string[0] : simulatedContentPacks; }
			set { simulatedContentPacks = value; }
		}

		/// <summary>
		/// True when either test tools or desync uploads are enabled. For example, TestToolsEnabled
		/// false with UploadDesyncsToS3 true still writes the HTML files.
		/// </summary>
		public static bool WriteDesyncHTMLFiles => TestToolsEnabled || UploadDesyncsToS3;


		/// <summary>
		/// Setup debug
		/// </summary>
		void Awake()
		{
			// The queues are static and outlive any single component, so they are emptied before
			// logging starts up and the default settings begin queueing again.
			pendingFileLogAppenders.Clear();
			pendingLogColors.Clear();
			pendingLoggerLevels.Clear();

			// Debug and logging are set up before the callback is registered and the settings are
			// loaded, because both of those steps call into Logger.
			DebugUtil.InitMain();
            Logger.InitMain();

			// We need to Apply Pending Logger Settings on on every LoggerCreated call.
			Logger.AddLoggerCreatedCallback(ApplyPendingSettings);

			// ApplyCurrentSettings later writes filters into this same lazily created console
			// instance.
			DebugConsole.DebugConsole debugConsole = LazySingletonBehavior<DebugConsole.DebugConsole>.Instance;
			debugConsole.SetScriptingEngine(scriptEngine);

			// A failed load is only logged; initialized still becomes true.
			LoadDefaultSettings();

			initialized = true;
		}

		void OnZENVORIAApplicationQuit()
		{
			// On application quit, all attached file appenders are flushed and closed.
			CloseFileLogAppenders();
		}

		/// <summary>
		/// Flushes every attached appender without closing or detaching it.
		/// </summary>
		public static void FlushFileLogAppenders()
		{
			foreach (KeyValuePair<string, FileLogAppender> entry in fileLogAppenders)
			{
				entry.Value.Flush();
			}
		}

		/// <summary>
		/// Console alias for CloseFileLogAppenders.
		/// </summary>
		[ScriptBinding("closeappenders")]
		public static void CloseAppenders()
		{
			CloseFileLogAppenders();
		}

		/// <summary>
		/// Flushes, detaches and closes every appender, then empties the dictionary. If anything
		/// throws, the error is logged and the dictionary keeps its remaining entries.
		/// settings.fileLogAppenders is left unchanged, so a later apply attaches the appenders
		/// again.
		/// </summary>
		private static void CloseFileLogAppenders()
		{
			try
			{
				FlushFileLogAppenders();

				// Close all file appenders
				foreach (KeyValuePair<string, FileLogAppender> entry in fileLogAppenders)
				{
					FileLogAppender fileLogAppender = entry.Value;

					// We need to clear the appender before we close it, to avoid a possible race condition
					Logger.ClearAppender(entry.Key);

					fileLogAppender.Close();
				}

				// Emptying the dictionary lets AddFileAppender create new appenders for the same
				// names later.
				fileLogAppenders.Clear();
			}
			catch (Exception e)
			{
				logger.LogError("Failed to close appenders: " + e);
			}

			// Logged on both the success path and the failure path.
			logger.Log("Closed File Log Appenders");
		}

		/// <summary>
		/// Reverts every logger named in the current settings to its default level and color by
		/// calling the setters with an empty string. It then resets the console filter and finally
		/// clears the settings object.
		/// </summary>
		private static void ClearCurrentSettings()
		{

			// Saves this class's own logger level and forces it to Error, so the per-logger "Set
			// Logger" messages are suppressed. The saved level is restored at the end.
			LogLevel defLogLevel = LogLevel.Error;
			Logger.GetLoggerLevel(logger.Name, out defLogLevel);
			Logger.SetLoggerLevel(logger.Name, LogLevel.Error);


			// The keys are copied first because SetLoggerLevel with an empty level removes entries
			// from settings.loggerLevels, and enumerating the dictionary directly would fail.
			List<string> loggerNames = new List<string>(settings.loggerLevels.Keys);
			for (int i = 0; i < loggerNames.Count; ++i)
			{
				string loggerName = loggerNames[i];
				// "*" is not a real logger. Expanding it in ApplyCurrentSettings already wrote an
				// explicit entry for each logger, and this loop resets those entries.
				if (loggerName == DebugBridge.ALL_LOGGERS_NAME)
				{
					continue;
				}

				SetLoggerLevel(loggerName, string.Empty);
			}

			// Resets the console filter with a first argument of 0 and empty include and exclude
			// patterns.
			ZENVORIA.LazySingletonBehavior<DebugConsole.DebugConsole>.Instance.SetFilterIncludeExclude(0, string.Empty, string.Empty);

			// Clear Logger Colors
			List<string> loggerColorNames = new List<string>(settings.loggerColors.Keys);
			// The keys are copied for the same reason as above: an empty color makes
			// SetLoggerColor remove the entry.
			for (int i = 0; i < loggerColorNames.Count; ++i)
			{
				string loggerName = loggerColorNames[i];
				if (loggerName == DebugBridge.ALL_LOGGERS_NAME)
				{
					continue;
				}

				SetLoggerColor(loggerName, string.Empty);
			}

			// Must come after the revert loops, because those loops read the keys being cleared
			// here.
			settings.Clear();

			Logger.SetLoggerLevel(logger.Name, defLogLevel); 
		}

		/// <summary>
		/// Pushes the current settings into Logger, the file appenders, the debug console and the
		/// static properties. It does not revert earlier overrides; callers that replace settings
		/// call ClearCurrentSettings first.
		/// </summary>
		private static void ApplyCurrentSettings()
		{

			LogLevel defLogLevel = LogLevel.Error;
			Logger.GetLoggerLevel(logger.Name, out defLogLevel);
			Logger.SetLoggerLevel(logger.Name, LogLevel.Error);

			// When disableAllLogging is set, both ZENVORIA and Unity logging are switched off and no
			// levels are applied. This method never sets them back on.
			if (settings.disableAllLogging)
			{
				// Turns off both the ZENVORIA logger and Unity's logger, and skips all level
				// application.
				Logger.IsLogging = false;
				Debug.unityLogger.logEnabled = false;
			}
			else
			{
				// Process newly applied settings
				Dictionary<string, LogLevel> levelNames = new Dictionary<string, LogLevel>(settings.loggerLevels);
				// Expands the wildcard. Every known logger without an explicit entry gets the star
				// level, and explicit entries are applied afterwards. Example: levels {"*":
				// Warning, "AI": Debug} with known names AI, Net and UI give Net and UI Warning in
				// this pass, and AI gets Debug in the next loop.
				if (levelNames.ContainsKey(DebugBridge.ALL_LOGGERS_NAME) == true)
				{
					// Converted to a string because SetLoggerLevel takes the level as text and
					// parses it again.
					string starLevel = levelNames[DebugBridge.ALL_LOGGERS_NAME].ToString();
					List<string> starLoggerList = new List<string>(LoggerNames.GetLoggerNames());
					starLoggerList.RemoveAll(x => levelNames.ContainsKey(x));

					for (int i = 0; i < starLoggerList.Count; ++i)
					{
						SetLoggerLevel(starLoggerList[i], starLevel);
					}

					// Removed only from the local copy, so the next loop does not treat "*" as a
					// logger name.
					levelNames.Remove(DebugBridge.ALL_LOGGERS_NAME);
				}

				// Iterates a local copy because SetLoggerLevel writes into settings.loggerLevels
				// during the loop.
				List<string> levelLoggerNames = new List<string>(levelNames.Keys);
				for (int i = 0; i < levelLoggerNames.Count; ++i)
				{
					string loggerName = levelLoggerNames[i];
					SetLoggerLevel(loggerName, levelNames[loggerName].ToString());
				}
			}

			// AddFileAppender adds a name to this list only when it is missing, and every name
			// here is already present, so the list does not change while it is iterated.
			List<string> validatedFileLogAppenders = settings.fileLogAppenders;
			for (int i = 0; i < validatedFileLogAppenders.Count; ++i)
			{
				// A logger that already has an appender is logged and skipped. A logger not yet
				// created is queued.
				AddFileAppender(validatedFileLogAppenders[i]);
			}

			DebugConsole.DebugConsole debugConsole = LazySingletonBehavior<DebugConsole.DebugConsole>.Instance;
			// The console receives the settings lists themselves, not copies.
			debugConsole.filterIncludePatterns  = settings.debugConsoleIncludeFilters;
			debugConsole.filterExcludePatterns  = settings.debugConsoleExcludeFilters;
			debugConsole.filterLogLevel         = settings.debugConsoleFilterLevel;


			// Colors are applied after levels. Keys are copied because an empty color removes the
			// entry during the call.
			Dictionary<string, string> welc = settings.loggerColors;
			List<string> colorLoggerNames = new List<string>(settings.loggerColors.Keys);
			for (int i = 0; i < colorLoggerNames.Count; ++i)
			{
				string loggerName = colorLoggerNames[i];
				SetLoggerColor(loggerName, welc[loggerName]);
			}

			PlayerOneIsAIControlled = settings.playerOneIsAIControlled;
			PlayerTwoIsAIControlled = settings.playerTwoIsAIControlled;
			DisableWeaponEffectDrivenAttacks = settings.disableWeaponEffectDrivenAttacks;
			EnableNonTrackedTagsVisible = settings.enableNonTrackedTagsVisible;
			UploadDesyncsToS3 = settings.uploadDesyncsToS3;
			PauseOnDesync = settings.pauseOnDesync;
			ForceInterleavedInMultiplayer = settings.forceInterleavedInMultiplayer;

			DisableCinematics = settings.disableCinematics;
			DisableBuildingDeathFX = settings.disableBuildingFX;
			DisablePhyscisOnLoad = settings.disablePhysicsOnLoad;
			DisableLoggingOnLoad = settings.disableLoggingOnLoad;
			DisableAllLogging = settings.disableAllLogging;
			EnableAssetbundleLoadAll = settings.enableAssetbundleLoadAll;

			EnablePRILALIOGameplayTelemetry = settings.enablePRILALIOGameplayTelemetry;
			NetMode = settings.netMode;
			ComStarOverride = settings.comstarOverride;
			IPResolutionUrls = settings.ipResolutionUrls;
		    LoopbackStrategy = settings.loopbackStrategy;
            DirectStrategy = settings.directStrategy;
			OnlineDirectStrategy = settings.onlineDirectStrategy;
			PBBStrategy = settings.pbbStrategy;
			PlayByPostTimeoutSeconds = settings.pbpTimeout;

			GenerateFakeGames = settings.generateFakeGames;
            LANDisplayName = settings.offlineLANDisplayName;
			ProfileManagmentDisabled = settings.profileManagmentDisabled;
			SkipSteamSoftDRM = settings.skipSteamSoftDRM;
			// A copy is taken, so later edits to MinSpec leave the settings object unchanged.
			MinSpec = new Dictionary<string, int>(settings.minSpec);
			AILogCacheWriteImmediate = settings.aiLogCacheWriteImmediate;

			TestToolsEnabled = settings.testToolsEnabled;

			UseExperimentalPinkMechFix = settings.testToolsEnabled;

			EnforceMinAppearnceDateForUnits = settings.enforceMinAppearnceDateForUnits;
			EnforceRequiredCompanyTagsForUnits = settings.enforceRequiredCompanyTagsForUnits;
			AddDynamicFactionTagForUnits = settings.addDynamicFactionTagForUnits;
			AddDynamicNotFactionTagForUnits = settings.addDynamicNotFactionTagForUnits;
			AddDynamicFactionTagForPilots = settings.addDynamicFactionTagForPilots;
			AddDynamicNotFactionTagForPilots = settings.addDynamicNotFactionTagForPilots;

			// Assigning null is fine here: the getter turns it into an empty array.
			SimulatedContentPacks = settings.simulatedContentPacks;

			Logger.SetLoggerLevel(logger.Name, defLogLevel);
		}

		/// <summary>
		/// Loads the files the settings list to be layered on top. It quiets this class's logger
		/// and guards nesting depth. Any exception is logged instead of reaching the caller, so a
		/// bad extra file does not undo a load that already succeeded.
		/// </summary>
		private static void LoadAdditionalSettings()
		{
			LogLevel defLogLevel = LogLevel.Error;
			Logger.GetLoggerLevel(logger.Name, out defLogLevel);
			Logger.SetLoggerLevel(logger.Name, LogLevel.Error);

			++numLoadOnTopCalls;

			// With 25 as the limit, the 26th nested call is the first to log this error and skip
			// loading.
			if (numLoadOnTopCalls > MAX_COUNT_LOADONTOP)
			{
				logger.LogError(string.Format("LoadOnTopCalls only allows a depth of {0}. Not loading any more files", MAX_COUNT_LOADONTOP));
			}
			else
			{
				try
				{
					LoadOnTopOfDebugSettings();
				}
				catch (Exception e)
				{
					logger.LogError("Failed doing LoadOnTop calls. " + e);
				}
			}

			// Always reached, because the try block catches every exception.
			--numLoadOnTopCalls;

			Logger.SetLoggerLevel(logger.Name, defLogLevel);
		}

		// If string is empty or null, logLevel will be null, but the function will return true.
		// If the return value is false, logLevel is invalid.
		public static bool StringToLogLevel(string logLevelString, out LogLevel? logLevel)
		{
			// Parsing ignores case. For example, "warning" and "WARNING" both give Warning. An
			// unknown name is logged and the method returns false with logLevel still null.
			logLevel = null;
			if (string.IsNullOrEmpty(logLevelString) == false)
			{
				try
				{
					logLevel = (LogLevel)Enum.Parse(typeof(LogLevel), logLevelString, true); // ignore case
				}
				catch (Exception e)
				{
					logger.LogError("Invalid log level " + logLevelString + ": " + e.Message);
				}

				if (logLevel.HasValue == false)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// An empty name logs an error and counts as not created. Otherwise the result depends on
		/// whether Logger.Exists returns an instance.
		/// </summary>
		private static bool HasLoggerBeenCreated(string loggerName)
		{
			if (string.IsNullOrEmpty(loggerName) == true)
			{
				logger.LogError("String value for loggerName not specified");
				return false;
			}

			return Logger.Exists(loggerName) != null;
		}

		/// <summary>
		/// A name is valid when it equals a known logger name or any single dot-separated segment
		/// of one. For example, if "Combat.AI.Move" is known, then "AI" and "Move" are valid, but
		/// "Combat.AI" is not.
		/// </summary>
		private static bool IsValidLoggerName(string loggerName)
		{
			// Need to make sure we can create that log if we add it to one of the lists. Not all loggers may exists.
			string[] loggerNames = LoggerNames.GetLoggerNames();
			for (int i = 0; i < loggerNames.Length; ++i)
			{
				string curLoggerName = loggerNames[i];
				List<string> hierarchy = new List<string>(curLoggerName.Split('.'));

				if (curLoggerName == loggerName || hierarchy.Contains(loggerName))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Splits blob on commas, trims each piece, and adds pieces that are non-empty, not already
		/// present and valid logger names. It returns true whenever a blob and a list were given,
		/// even if nothing was added. For example, "AI, ,AI,Bogus" adds AI once, assuming AI is
		/// valid.
		/// </summary>
		public static bool AddStringBlobToList(string blob, List<string> listToModify)
		{
			if (string.IsNullOrEmpty(blob) == true)
			{
				logger.LogError("No blob specified");
				return false;
			}

			if (listToModify == null)
			{
				iLogger.LogError("No list specified");
				return false;
			}

			// Parse the csv results of loggers that should be added
			int numStringsAdded = 0;
			string[] csvLoggers = blob.Split(',');
			for (int i = 0; i < csvLoggers.Length; ++i)
			{
				string loggerToAdd = csvLoggers[i];

				// Remove any starting spaces in the name e.g. ",    TestingFramework"
				loggerToAdd = loggerToAdd.Trim();

				if (string.IsNullOrEmpty(loggerToAdd) == false && listToModify.Contains(loggerToAdd) == false && (IsValidLoggerName(loggerToAdd) == true))
				{
					listToModify.Add(loggerToAdd);
					++numStringsAdded;
				}
			}

			logger.Log(string.Format("Added {0} loggers to list", numStringsAdded));

			return true;
		}

		/// <summary>
		/// The inverse of AddStringBlobToList. It returns false when blob is empty, when the list
		/// is null or when the list is empty. Pieces that are not valid logger names are skipped
		/// even if they appear in the list. Only the first matching occurrence of each piece is
		/// removed.
		/// </summary>
		public static bool RemoveStringBlobFromList(string blob, List<string> listToModify)
		{
			if (string.IsNullOrEmpty(blob) == true)
			{
				logger.LogError("No blob specified");
				return false;
			}

			if (listToModify == null)
			{
				iLogger.LogError("No list specified");
				return false;
			}

			if (0 == listToModify.Count)
			{
				logger.Log("No data to remove");
				return false;
			}

			// Parse the csv results of loggers that should be removed
			int numRemoved = 0;
			string[] csvLoggers = blob.Split(',');
			for (int i = 0; i < csvLoggers.Length; ++i)
			{
				string loggerToRemove = csvLoggers[i];

				// Remove any starting spaces in the name e.g. ",    TestingFramework"
				loggerToRemove = loggerToRemove.Trim();

				if (string.IsNullOrEmpty(loggerToRemove) == false && IsValidLoggerName(loggerToRemove) == true)
				{
					int index = listToModify.IndexOf(loggerToRemove);
					if (index >= 0)
					{
						listToModify.RemoveAt(index);
						++numRemoved;
					}
				}
			}

			logger.Log(string.Format("Removed {0} loggers from list", numRemoved));

			return true;
		}

		/// <summary>
		/// Logs the list as "name:a,b,c". An empty list logs "name is empty", and a null list goes
		/// to the internal logger.
		/// </summary>
		public static void LogStringListValues(List<string> list, string listName)
		{
			if (list == null)
			{
				iLogger.LogError("No list specified");
				return;
			}

			if (0 == list.Count)
			{
				logger.Log(string.Format("{0} is empty", listName));
				return;
			}

			StringBuilder sb = new StringBuilder();
			sb.Append(list[0]);
			for (int i = 1; i < list.Count; ++i)
			{
				sb.Append("," + list[i]);
			}

			logger.Log(string.Format("{0}:{1}", listName, sb.ToString()));
		}

		/// <summary>
		/// Takes a file path, not a directory, and creates that file's parent directory if it is
		/// missing.
		/// </summary>
		public static void CreateDirectory(string path)
		{
			string directory = IO.Path.GetDirectoryName(path);

			if (IO.Directory.Exists(directory) == false)
			{
				IO.Directory.CreateDirectory(directory);
			}
		}

		/// <summary>
		/// The target file is overwritten if it exists. The parent directory is created first so
		/// WriteAllText does not fail on a fresh install.
		/// </summary>
		public static void WriteStringToDumpBoxFile(string fileName, string fileExtension, string content)
		{
			// Get the full path of where the file will live, then check if we have a directory, if we don't - create it
			string filePath = GetFullPathForDumpBoxFilename(fileName, fileExtension);
			CreateDirectory(filePath);

			// Create the file and write the contents
			IO.File.WriteAllText(filePath, content);
		}

		/// <summary>
		/// Extension handling is left to DebugUtil. The default here is ".txt".
		/// </summary>
		public static string GetFullPathForDumpBoxFilename(string fileName, string defaultExtension = ".txt")
		{
			return DebugUtil.GetFullPathForDumpBoxFilename(fileName, defaultExtension);
		}

		/// <summary>
		/// Resolves a settings file name inside the persistent debug folder, appending ".json" when
		/// the name has no extension.
		/// </summary>
		public static string GetCustomSettingsFilePath(string fileName, string defaultExtension = ".json")
		{
			string tempFileName = GetSettingsFileFileName(fileName, defaultExtension);
			return IO.Path.Combine(PERSISTENT_SETTINGS_PATH, tempFileName);
		}

		public static string GetStreamingAssetsFilePath(string fileName, string defaultExtension = ".json")
		{
			string tempFileName = GetSettingsFileFileName(fileName, defaultExtension);
			return IO.Path.Combine(STREAMING_ASSETS_SETTING_PATH, tempFileName);
		}

		/// <summary>
		/// Appends defaultExtension only when the name has none. For example, "combat" becomes
		/// "combat.json" while "combat.txt" stays as it is.
		/// </summary>
		public static string GetSettingsFileFileName(string fileName, string defaultExtension = ".json")
		{
			string name = fileName;
			if (string.IsNullOrEmpty(IO.Path.GetExtension(fileName)) == true)
			{
				name += defaultExtension;
			}

			return name;
		}


		/// <summary>
		/// Builds the parameter suffix shown by Commands. Parameters whose DefaultValue equals
		/// DBNull.Value use the bracket template, and all others use the parenthesis template. A
		/// method with no parameters gets an empty string.
		/// </summary>
		private static string GetParameterString(MethodInfo methodInfo)
		{
			StringBuilder sb = new StringBuilder();
			ParameterInfo[] parameters = methodInfo.GetParameters();

			if (parameters.Length == 0)
			{
				return string.Empty;
			}

			for (int i = 0; i < parameters.Length; i++)
			{
				ParameterInfo info = parameters[i];
				string param = EntryParamWithName;
				if (info.DefaultValue == DBNull.Value)
				{
					param = EntryOptionalParamWithName;
				}

				sb.Append(string.Format(param, info.Name));
			}

			return sb.ToString();
		}

		#region Private Functions
		/// <summary>
		/// Called by Logger each time a logger is created. It replays any queued appender, level
		/// and color for that logger, in that order. Each queue entry is removed before the setter
		/// runs, and the setter now finds the logger created, so the request is applied directly
		/// instead of being queued again.
		/// </summary>
		private static void ApplyPendingSettings(string loggerName)
		{
			bool isPending = pendingFileLogAppenders.Contains(loggerName);
			if (isPending == true)
			{
				pendingFileLogAppenders.Remove(loggerName);
				AddFileAppender(loggerName);
			}

			string logLevel = null;
			bool hasLevel = pendingLoggerLevels.TryGetValue(loggerName, out logLevel);
			if (hasLevel == true)
			{
				pendingLoggerLevels.Remove(loggerName);
				SetLoggerLevel(loggerName, logLevel);
			}

			string color = null;
			bool hasColor = pendingLogColors.TryGetValue(loggerName, out color);
			if (hasColor == true)
			{
				pendingLogColors.Remove(loggerName);
				SetLoggerColor(loggerName, color);
			}
		}
		#endregion

		// Note this will not SERIALIZE the value back. You have to call SaveSettings to externalize the data.
		private static void LoadOnTopOfDebugSettings()
		{
			// Raises this class's logger to Log so the file-count message below is shown. The
			// previous level is restored at the end.
			LogLevel defLogLevel = LogLevel.Error;
			Logger.GetLoggerLevel(logger.Name, out defLogLevel);
			Logger.SetLoggerLevel(logger.Name, LogLevel.Log);


			// The count is taken once. Each listed file is loaded into the current settings object
			// without clearing or applying, reading entries by index as the list stands at each
			// step.
			int filesToLoad = settings.filesToLoadOnTopOfThis.Count;

			logger.Log(string.Format("Loading {0} other files on top of current file", filesToLoad));
			for (int i = 0; i < filesToLoad; ++i)
			{
				LoadSettings(settings.filesToLoadOnTopOfThis[i], false, false);
			}

			// Re-applies only when at least one file was listed, since the caller has already
			// applied the base settings.
			if (filesToLoad > 0)
			{
				ApplyCurrentSettings();
			}

			Logger.SetLoggerLevel(logger.Name, defLogLevel);
		}

		#region Script Bound Methods (Console Commands)
		/// <summary>
		/// Loads default settings. Override using 'SetDefaultSettingsFile'
		/// </summary>
		/// <returns>true will be returned if file is loaded and parsed. false if an error occured</returns>
		[ScriptBinding("", "First attempts to load the default settings file set by user, otherwise, the default settings in streaming assets.")]
		public static bool LoadDefaultSettings()
		{
			DebugSettings tempSettings = new DebugSettings();

			if (PlayerPrefs.HasKey(DEFAULT_SETTINGS_FILE_PLAYER_PREFS_KEY) == true)
			{
				string defaultValue = PlayerPrefs.GetString(DEFAULT_SETTINGS_FILE_PLAYER_PREFS_KEY);

				logger.Log("Attempting to load default settings (set by user)");
				if (LoadSettings(defaultValue) == true)
				{
					return true;
				}
			}

			logger.Log("Attempting to load default settings");

			string errors = null;
			if (tempSettings.Load(DEFAULT_SETTINGS_FILE_PATH, out errors) == false)
			{
				logger.LogError(string.Format("LoadDefaultSettings Failed ({0})", errors));
				return false;
			}

			// Must run while the old object is still current, so its logger overrides are reverted
			// before being replaced.
			ClearCurrentSettings();
			settings = tempSettings;
			ApplyCurrentSettings();
			LoadAdditionalSettings();

			logger.Log(string.Format("Settings from {0} applied", DEFAULT_SETTINGS_FILE_PATH));
			return true;
		}

		/// <summary>
		/// Loads settings from json
		/// </summary>
		/// <param name="fileName">name of the file to load from</param>
		/// <returns>returns true if successful</returns>
		[ScriptBinding("", "Load settings from the specified file name. First, it looks in the persistent data path then the streaming assets. By default, previous settings are cleared.")]
		public static bool LoadSettings(string fileName, bool clearPreviousSettings = true, bool autoApply = true)
		{
			if (clearPreviousSettings == true)
			{
				// When we load settings on top, we don't want to lose the previously applied settings. So we need to
				// clear current settings to make sure persisted values are wiped.
				ClearCurrentSettings();

				settings = new DebugSettings();
			}

			// Load custom settings
			string errors = null;
			StringBuilder allErrors = new StringBuilder();
			// The persistent-folder copy takes priority over the copy in streaming assets.
			string settingsFilePath = GetCustomSettingsFilePath(fileName);

			bool hasLoaded = settings.Load(settingsFilePath, out errors);
			if (hasLoaded == false)
			{
				allErrors.AppendLine(errors);

				// Fallback save location
				settingsFilePath = GetStreamingAssetsFilePath(fileName);
				hasLoaded = settings.Load(settingsFilePath, out errors);

				// Custom and streaming assets failed
				if (hasLoaded == false)
				{
					allErrors.AppendLine(errors);

					string loadError = string.Format("LoadSettings failed using filename {0} with erors, {1}", settingsFilePath, allErrors.ToString());
					// A failed layered load is only a warning, because LoadOnTopOfDebugSettings
					// tolerates missing extra files. A failed primary load is an error.
					if (clearPreviousSettings == true)
					{
						logger.LogError(loadError);
					}
					else
					{
						logger.LogWarning(loadError);
					}

					return false;
				}
			}

			// hasLoaded is always true at this point, because both failure paths returned earlier.
			if (hasLoaded == true && autoApply == true)
			{
				ApplyCurrentSettings();

				// Load additional files
				LoadAdditionalSettings();

				logger.Log(string.Format("Settings from {0} applied", settingsFilePath));
			}

			return hasLoaded;
		}

		[ScriptBinding("", "Prints where the DumpBox is. This path is different when called on the Editor and Standalone.")]
		public static void PrintDumpboxPath()
		{
			// Passes an empty file name to get the DumpBox location from DebugUtil.
			logger.Log(DebugUtil.GetFullPathForDumpBoxFilename(""));
		}


		[ScriptBinding("", "Opens the dumbox folder")]
		public static void OpenDumpbox()
		{
			DebugUtil.OpenInFileBrowser.Open(DebugUtil.GetFullPathForDumpBoxFilename(""));
		}

		[ScriptBinding("", "Prints the Debug PersistentData path. The path is different for each platform.")]
		public static void PrintPersistentDataPath()
		{
			logger.Log(Application.persistentDataPath);
		}

		[ScriptBinding("", "Opens the persistent data path")]
		public static void OpenPersistentData()
		{
			DebugUtil.OpenInFileBrowser.Open(Application.persistentDataPath);
		}

		/// <summary>
		/// Saves the current debug settings as they are, to a json file
		/// </summary>
		/// <param name="fileName">filename (can include extensions), NO DIRECTORY INFORMATION NEEDED</param>
		/// <returns>true if save is successful, false otherwise</returns>
		[ScriptBinding("", "Saves the current debug settings as they are. Try 'PrintPersistentDataPath' to see where this file will be saved.")]
		public static bool SaveCurrentSettings(string fileName)
		{
			string settingsFilePath = GetCustomSettingsFilePath(fileName);
			bool success = settings.Save(settingsFilePath);

			if (success == true)
			{
				logger.Log(string.Format("Settings saved to {0}", settingsFilePath));
				return success;
			}

			logger.LogError(string.Format("Save Settings Failed"));
			return success;
		}

		/// <summary>
		/// Sets the default debug settings. If a file name with a defined directory is specified, that'll be the assumed path.
		/// Otherwise, the default settings folder is used. To override streaming assets, use LoadSettings().
		/// </summary>
		/// <param name="fileName">json file. if a filename without a directory is given, it's assumed to be in the persistent debug settings folder</param>
		[ScriptBinding("", "Sets (and uses, instead of the streaming assets default setting file) the default debug setting file to use. This default is persistent. Try 'PrintDefaultSettingsFile' to see what the current default settings file is.")]
		public static void SetDefaultSettingsFile(string fileName = "")
		{
			if (string.IsNullOrEmpty(fileName))
			{
				PlayerPrefs.DeleteKey(DEFAULT_SETTINGS_FILE_PLAYER_PREFS_KEY);
			}
			else
			{
				PlayerPrefs.SetString(DEFAULT_SETTINGS_FILE_PLAYER_PREFS_KEY, fileName);

				logger.Log(string.Format("Set default settings to {0}", GetCustomSettingsFilePath(fileName)));
			}
		}

		[ScriptBinding("", "Prints the current default settings file. This file is either set to be user specified for the default file in streaming assets.")]
		public static void PrintDefaultSettingsFile()
		{
			if (PlayerPrefs.HasKey(DEFAULT_SETTINGS_FILE_PLAYER_PREFS_KEY) == false)
			{
				logger.Log("Using the default settings file " + DEFAULT_SETTINGS_FILE_PATH);
				return;
			}

			logger.Log(string.Format("Using '{0}' as the default file", IO.Path.Combine(PERSISTENT_SETTINGS_PATH, GetCustomSettingsFilePath(PlayerPrefs.GetString(DEFAULT_SETTINGS_FILE_PLAYER_PREFS_KEY)))));
		}

		[ScriptBinding("", "Adds a FileLogAppender to the specified logger and store it in the debug settings. This appender will live until the application closes.")]
		public static void AddFileAppender(string loggerName)
		{
			if (HasLoggerBeenCreated(loggerName) == false)
			{
				if (IsValidLoggerName(loggerName) == true)
				{
					logger.LogDebug(string.Format("{0} hasn't been created yet. Will apply settings when created", loggerName));

                    // Queued at most once. The settings list is likewise kept free of duplicates.
                    if (!pendingFileLogAppenders.Contains(loggerName))
                    {                        
                        pendingFileLogAppenders.Add(loggerName);
                        if(!settings.fileLogAppenders.Contains(loggerName))
						    settings.fileLogAppenders.Add(loggerName);
                    }
                }
				else
				{
					logger.LogError("Invalid logger name " + loggerName);
				}

				return;
			}

			// Prevents a second appender on the same logger. This also makes repeated applies
			// harmless.
			if (fileLogAppenders.ContainsKey(loggerName) == true)
			{
				logger.Log(string.Format("FileLogAppender already exists for {0}", loggerName));
				return;
			}


			// The logger name becomes the file name, with ".txt" added through the DumpBox default
			// extension.
			string fileName = GetFullPathForDumpBoxFilename(loggerName);
			FileLogAppender fileLogAppender = null;

			try
			{
				fileLogAppender = new FileLogAppender(fileName, FileLogAppender.WriteMode.INSTANT);
			}
			catch (Exception e)
			{
				iLogger.LogError(string.Format("Failed creating FileLogAppender with exception {0}", e));
			}

			// Still Null? Break. Something went wrong
			if (fileLogAppender == null)
			{
				logger.LogError(string.Format("Failed creating FileLogAppender for {0}", loggerName));
				return;
			}

			// Actually do the thing
			Logger.AddAppender(loggerName, fileLogAppender);
			fileLogAppenders.Add(loggerName, fileLogAppender);
			// Recorded in settings so SaveCurrentSettings keeps the appender.
			if(!settings.fileLogAppenders.Contains(loggerName))
				settings.fileLogAppenders.Add(loggerName);

			logger.Log(string.Format("Added file log appender for {0}", loggerName));
		}

		[ScriptBinding("", "Removes a FileLogAppender from the debug settings. The FileLogAppender will continue living on the logger to the application closes")]
		public static void RemoveFileAppender(string loggerName)
		{
			bool wasRemoved = settings.fileLogAppenders.Remove(loggerName);
			pendingFileLogAppenders.Remove(loggerName);

			logger.Log(string.Format("Removed {0} from FileLogAppenders with value of {1}", loggerName, wasRemoved));
		}

		[ScriptBinding("", "Prints all of the loggers that are currently registered to the system.")]
		public static void PrintLoggerNames()
		{
			StringBuilder sb = new StringBuilder();

			// Lists loggers that have already been created. Name validation elsewhere uses
			// LoggerNames.GetLoggerNames instead.
			string[] loggerNames = Logger.LoggerNames;
			for (int i = 0; i < loggerNames.Length; ++i)
			{
				sb.AppendLine(loggerNames[i]);
			}

			logger.Log(sb.ToString());
		}

		[ScriptBinding("", "Sets the logLevel for loggerName and saves the logLevel in debug settings. If no logLevel is given, the default log level is set and is removedfrom the debug settings.")]
		public static void SetLoggerLevel(string loggerName, string logLevel = "")
		{
			if(loggerName == ALL_LOGGERS_NAME)
			{
				// Received call from SetDefaultLoggerLevel(str)
				string[] loggerNames = LoggerNames.GetLoggerNames();
				for (int i = 0; i < loggerNames.Length; ++i)
				{
					loggerName = loggerNames[i];
					if(loggerName == ALL_LOGGERS_NAME)
					{
						continue;
					}

					SetLoggerLevel(loggerName, logLevel);
				}

				return;
			}



			bool isPending = false;
			if (HasLoggerBeenCreated(loggerName) == false)
			{
				if (IsValidLoggerName(loggerName) == true)
				{
					logger.LogDebug(string.Format("{0} hasn't been created yet. Will apply settings when created", loggerName));
					// Control falls through after queueing, so settings still record the level
					// even though Logger is not touched until the logger is created.
					pendingLoggerLevels[loggerName] = logLevel;

					isPending = true;
				}
				else
				{
					logger.LogError("Invalid logger name " + loggerName);
					return;
				}
			}


			LogLevel? level  = null;
			if (StringToLogLevel(logLevel, out level) == false)
			{
				return;
			}

			if (level.HasValue == true)
			{
				if(isPending == false)
				{
					Logger.SetLoggerLevel(loggerName, level);
				}
				settings.loggerLevels[loggerName] = level.Value;
			}
			else
			{
				if(isPending == false)
				{
					// For an empty level, the logger's default level is looked up and applied,
					// instead of leaving the last override in place.
					Logger.GetDefaultLoggerLevel(loggerName, out level);
					Logger.SetLoggerLevel(loggerName, level);
				}

				settings.loggerLevels.Remove(loggerName);
				pendingLoggerLevels.Remove(loggerName);
			}

			if(isPending == false)
			{
				logger.Log(string.Format("Set Logger {0} to LogLevel {1}", loggerName, level.ToString()));
			}
		}

		[ScriptBinding("", "Sets the logColor for loggerName and saves the color in debug settings. If no logColor is given, the log default log color is set and is removed from debug settings.")]
		public static void SetLoggerColor(string loggerName, string hexColor = "")
		{
			bool isPending = false;
			if (HasLoggerBeenCreated(loggerName) == false)
			{
				if (IsValidLoggerName(loggerName) == true)
				{
					logger.LogDebug(string.Format("{0} hasn't been created yet. Will apply settings when created", loggerName));
					pendingLogColors[loggerName] = hexColor;

					isPending = true;
				}
				else
				{
					logger.LogError("Invalid logger name " + loggerName);
					return;
				}
			}

			bool colorIsValid = false;
			if (string.IsNullOrEmpty(hexColor) == true)
			{
				settings.loggerColors.Remove(loggerName);
				pendingLogColors.Remove(loggerName);
				colorIsValid = true;
			}
			else
			{
				try
				{
					// Called only to validate the string; the parsed color is discarded and the
					// hex string is what gets stored.
					Utilities.HexToColor(hexColor);
					settings.loggerColors[loggerName] = hexColor;
					colorIsValid = true;
				}
				catch (Exception e)
				{
					iLogger.LogDebug(string.Format("Hex to Color failed. {0}", e));
				}
			}

			if (isPending == false)
			{
				if (colorIsValid == true)
				{
					Logger.SetLoggerColor(loggerName, hexColor);
					logger.Log(string.Format("Set Logger {0} to hex color {1}", loggerName, hexColor));
				}
				else
				{
					logger.Log(string.Format("Failed to Set Logger {0} to hex color {1}", loggerName, hexColor));
				}
			}
		}

		[ScriptBinding("", "Sets the minimum log level for the DebugConsoles filtered window to the specified log level and saves the level in debug settings. For reference, Log is the default, usually.")]
		public static void SetConsoleFilterLevel(string logLevel)
		{
			if (string.IsNullOrEmpty(logLevel) == true)
			{
				logger.LogError("No string value specified for logLevel");
				return;
			}

			LogLevel? level  = null;
			if (StringToLogLevel(logLevel, out level) == false)
			{
				return;
			}

			LazySingletonBehavior<DebugConsole.DebugConsole>.Instance.filterLogLevel = level.Value;
			settings.debugConsoleFilterLevel = level.Value;
		}

		[ScriptBinding("", "Appends loggers that should be included in the DebugConsole filtered window and saves the value in debug settings. csvFilters a comma separated value string of logger names.")]
		public static void AddConsoleIncludeFilter(string csvFilters)
		{
			// The console list is assigned again after editing, so the console reflects the
			// settings list even if it held a different list before.
			if (AddStringBlobToList(csvFilters, settings.debugConsoleIncludeFilters) == false)
			{
				return;
			}

			LazySingletonBehavior<DebugConsole.DebugConsole>.Instance.filterIncludePatterns = settings.debugConsoleIncludeFilters;
		}

		[ScriptBinding("", "Appends loggers that should be excluded in the DebugConsole filtered window and saves the value in debug settings. csvFilters a comma separated value string of logger names.")]
		public static void AddConsoleExcludeFilter(string csvFilters)
		{
			if (AddStringBlobToList(csvFilters, settings.debugConsoleExcludeFilters) == false)
			{
				return;
			}

			LazySingletonBehavior<DebugConsole.DebugConsole>.Instance.filterExcludePatterns = settings.debugConsoleExcludeFilters;
		}

		[ScriptBinding("", "Removes loggers that should be included in the DebugConsole filtered window and removes the value in debug settings. csvFilters a comma separated value string of logger names.")]
		public static void RemoveConsoleIncludeFilter(string csvFilters)
		{
			if (RemoveStringBlobFromList(csvFilters, settings.debugConsoleIncludeFilters) == false)
			{
				return;
			}

			LazySingletonBehavior<DebugConsole.DebugConsole>.Instance.filterIncludePatterns = settings.debugConsoleIncludeFilters;
		}

		[ScriptBinding("", "Removes loggers that should be excluded in the DebugConsole filtered window and removes the value in debug settings. csvFilters a comma separated value string of logger names.")]
		public static void RemoveConsoleExcludeFilter(string csvFilters)
		{
			if (RemoveStringBlobFromList(csvFilters, settings.debugConsoleExcludeFilters) == false)
			{
				return;
			}

			LazySingletonBehavior<DebugConsole.DebugConsole>.Instance.filterExcludePatterns = settings.debugConsoleExcludeFilters;
		}


		[ScriptBinding("", "Clears all include loggers from the DebugConsole filtered window and removes the values from debug settings.")]
		public static void ClearConsoleIncludeFilter()
		{
			// Both the settings list and the console's current list are emptied.
			settings.debugConsoleIncludeFilters.Clear();
			LazySingletonBehavior<DebugConsole.DebugConsole>.Instance.filterIncludePatterns.Clear();

			logger.Log("Cleared DebugConsole include filters");
		}

		[ScriptBinding("", "Clears all exclude loggers from the DebugConsole filtered window and removes the values from debug settings.")]
		public static void ClearConsoleExcludeFilter()
		{
			settings.debugConsoleExcludeFilters.Clear();
			LazySingletonBehavior<DebugConsole.DebugConsole>.Instance.filterExcludePatterns.Clear();

			logger.Log("Cleared DebugConsole exclude filters");
		}

		[ScriptBinding("", "Prints the current included loggers in the DebugConsole filtered window.")]
		public static void PrintConsoleIncludeFilter()
		{
			LogStringListValues(settings.debugConsoleIncludeFilters, "Include Filter");
		}

		[ScriptBinding("", "Prints the current excluded loggers in the DebugConsole filtered window.")]
		public static void PrintConsoleExcludeFilter()
		{
			LogStringListValues(settings.debugConsoleExcludeFilters, "Exclude Filter");
		}


		[ScriptBinding("", "Enables AI for a specific player. player value is 0 or 1, and active is true or false")]
		public static void EnableAIForPlayer(int player, bool active)
		{
			if (player == 0)
			{
				PlayerOneIsAIControlled = active;
				settings.playerOneIsAIControlled = active;
			}
			else if (player == 1)
			{
				PlayerTwoIsAIControlled = active;
				settings.playerTwoIsAIControlled = active;
			}
			else
			{
				logger.LogError("invalid value for parameter 'player'");
			}
		}

		[ScriptBinding("", "Enables AI for all players")]
		public static void EnableAIForAllPlayers(bool enable)
		{
			// Applied to player 0 and then player 1, updating both live flags and settings.
			EnableAIForPlayer(0, enable);
			EnableAIForPlayer(1, enable);
		}

		[ScriptBinding("", "Enable or disable VFX driven attacks")]
		public static void DisableVFXDrivenAttacks(bool disable)
		{
			DisableWeaponEffectDrivenAttacks = disable;
			settings.disableWeaponEffectDrivenAttacks = disable;
		}

		[ScriptBinding("", "Enable pause on desync")]
		public static void EnableDesyncUploadToS3(bool enable)
		{
			// Also turns on WriteDesyncHTMLFiles, which is derived from this flag.
			UploadDesyncsToS3 = enable;
			settings.uploadDesyncsToS3 = enable;
		}

		[ScriptBinding("", "Enable pause on desync")]
		public static void EnablePauseOnDesync(bool enable)
		{
			PauseOnDesync = enable;
			settings.pauseOnDesync = enable;
		}

		[ScriptBinding("", "Force interleave in multiplayer")]
		public static void SetForceInterleavedInMultiplayer(bool enable)
		{
			ForceInterleavedInMultiplayer = enable;
			settings.forceInterleavedInMultiplayer = enable;
		}

		[ScriptBinding("", "dumps and zips up the current session folder")]
		public static void DumpAndZip()
		{
			DebugConsole.DebugConsole.Dump(false);
			ZipSessionFolder();
		}

		[ScriptBinding("", "zips up the current session folder")]
		public static string ZipSessionFolder()
		{
			GameInstance game = UnityGameInstance.BattleTechGame;
			Network.Client.NetworkGameInstance network = game.NetworkGameInstance;
			Save.ProfileManager profiles = game.ProfileManager;

			// System date and time
			string timeStamp = DebugUtil.GetTimeStamp(true);

			// Defaults
			string userID = @"NO-USER-ID";
			string sessionType;
			string sessionToken;

			// See if we're a 'networked' multiplayer game or not.
			if (network != null && network.IsNetworkGameActive() == true)
			{
				bool isServer = (network.State == Network.Client.NetworkGameInstanceState.Server);

				sessionToken = network.ServerToken;
				sessionType = string.Format("{0}", (isServer == true) ? "Host" : "Client");
			}
			else
			{
				sessionToken = Guid.NewGuid().ToString();
				sessionType = "SP";
			}

			// Get the local player profile. Note that this is NULL if we're playing offline
			if (profiles != null && profiles.ActiveSession != null)
			{
				Save.PlayerProfile profile = profiles.ActiveSession;
				if (string.IsNullOrEmpty(profile.ID) == false)
				{
					userID = profile.ID;
				}
				else
				{
					userID = ("OFFLINE-"+profile.ID);
				}
			}
	
			return DebugUtil.ZipSessionFolder(string.Format("{0}_{1}_{2}_{3}.zip", sessionToken, sessionType, userID, timeStamp));
		}

		[ScriptBinding("", "serializes, deserializes, and overwrites local mech stat collections")]
		public static void StatCollectionTest()
		{
			List<Mech> mechs = GetCombatGameState().AllMechs;
			for(int i = 0; i < mechs.Count; ++i)
			{
				Mech mech = mechs[i];
				if(mech.team.IsLocalPlayer == true)
				{
					mech.StatCollectionSerializationTest();
				}
			}
		}


		[ScriptBinding("", "lists mechs to use debug commands on")]
		public static void ListMechs()
		{
			CombatGameState game = GetCombatGameState();
			if (game == null)
			{
				logger.LogError("not in a combat game.");
				return;
			}

			List<Mech> mechs = new List<Mech>(game.AllMechs);
			mechs.Sort(MechSort);

			StringBuilder sb = new StringBuilder();
			sb.AppendLine("Mechs:\n");

			for (int i = 0; i < mechs.Count; ++i)
			{
				Mech mech = mechs[i];
				string team = (mech.team.GUID == EnemyTeamOneGuid) ? "Player One" : "Player Two";
				sb.AppendFormat("{0} Mech {1}: {2}\n", team, mech.DisplayName, i);
			}

			logger.Log(sb.ToString());
		}

		[ScriptBinding("", "lists all mech stats in combat")]
		public static void DumpMechInfo()
		{
			CombatGameState game = GetCombatGameState();

			StringBuilder mechsDump = new StringBuilder();
			foreach (Mech mech in game.AllMechs)
			{
				mechsDump.AppendLine(mech.GUID);
				List<string> stats = new List<string>();
				foreach (KeyValuePair<string, string> kvp in mech.GetStats())
				{
					string dictKey = null;

					if (kvp.Key.Contains("MechComponentStatCollection"))
					{
						string[] keyData = kvp.Key.Split(' ');
						dictKey += keyData[0];
						for(int i = 2; i < keyData.Length; ++i)
						{
							dictKey += string.Format(" {0}", keyData[i]);
						}
					}
					else
					{
						dictKey = kvp.Key;
					}

					stats.Add(dictKey + " " + kvp.Value);
				}

				stats.Sort((string x, string y) => x.CompareTo(y));

				foreach (string stat in stats)
				{
					mechsDump.AppendLine(stat);
				}
			}

			string dt = DebugUtil.GetTimeStamp(true);
			IO.File.WriteAllText("Mechs" + dt + ".txt", mechsDump.ToString());
		}

		[ScriptBinding("", "lists teams to use debug commands on")]
		public static void ListTeams()
		{
			logger.Log("Teams:\nPlayer One: 0\nPlayer Two: 1");
		}

		[ScriptBinding("", "use the index of the team from ListTeams")]
		public static void ModifyMorale(int team, float amount)
		{
			CombatGameState game = GetCombatGameState();
			if (game == null)
			{
				logger.LogError("not in a combat game.");
				return;
			}

			string guid;
			if (team == 0)
			{
				guid = EnemyTeamOneGuid;
			}
			else if (team == 1)
			{
				guid = EnemyTeamTwoGuid;
			}
			else
			{
				logger.LogError("Invalid TEAM!");
				ListTeams();
				return;
			}

			game.MessageCenter.PublishMessage(new DebugModifyStatMessage(guid, DebugModifyStatMessage.AvailableStat.MORALE, amount));
		}

		[ScriptBinding("", "unsteady = true marks the mech as unsteady. use the index of the mech from ListMechs")]
		public static void ModifyUnsteady(int mech, bool unsteady)
		{
			// The flag is sent as a stat amount: 1 marks the mech unsteady and 0 clears it.
			float unsteadyValue = 0.0f;
			if (unsteady)
			{
				unsteadyValue = 1.0f;
			}

			PublishModifyStatMessageForMech(mech, DebugModifyStatMessage.AvailableStat.UNSTEADY, unsteadyValue);
		}

		[ScriptBinding("", "use the index of the mech from ListMechs")]
		public static void ModifyStability(int mech, float amount)
		{
			PublishModifyStatMessageForMech(mech, DebugModifyStatMessage.AvailableStat.STABILITY, amount);
		}

		[ScriptBinding("", "use the index of a team from ListTeams")]
		public static void ModifyStabilityForTeam(int team, float amount)
		{
			PublishModifyStatMessageForMechViaTeam(team, DebugModifyStatMessage.AvailableStat.STABILITY, amount);
		}

		[ScriptBinding("", "unsteady = true marks the mech as unsteady. use the index of a team from ListTeams")]
		public static void ModifyUnsteadyForTeam(int team, bool unsteady)
		{
			float unsteadyValue = 0.0f;
			if (unsteady)
			{
				unsteadyValue = 1.0f;
			}

			PublishModifyStatMessageForMechViaTeam(team, DebugModifyStatMessage.AvailableStat.UNSTEADY, unsteadyValue);
		}

		[ScriptBinding("", "sets one of the color fields of the firing arcs (LOSInRange, LOSOutOfRange, LOSUnlockedTarget, LOSLockedTarget, LOSMultiTargetKBSelection, LOSBlocked)")]
		public static void SetFiringArcColor(string name, float red, float green, float blue, float alpha)
		{
			if (WeaponRangeIndicators.Instance == null)
			{
				Debug.LogError("Couldn't find an instance of Weapon Range Indicators!");
				return;
			}

			FieldInfo info = typeof(WeaponRangeIndicators).GetField(name);
			if (info == null || info.FieldType != typeof(Color))
			{
				Debug.LogError($"Couldn't find a color field named {name}!");
				return;
			}

			Color newColor = new Color(red, green, blue, alpha);
			info.SetValue(WeaponRangeIndicators.Instance, newColor);
		}



		// Version Manifest Debug Controls
		[ScriptBinding("", "hot rebuild Version Manifest and MDDB")]
		public static void HotRebuildManifestAndMDDB()
		{
			// The rebuild is allowed only while the main menu module is present.
			MainMenu menu = UIManager.Instance.GetFirstModule<MainMenu>();
			if (menu == null)
			{
				CompatDebug.LogError($"{nameof(HotRebuildManifestAndMDDB)} can only run from the main menu.");
				return;
			}

			VersionManifestHotReload.HotReload(settings);
		}

		/// <summary>
		/// Resolves a ListMechs index against a freshly sorted copy of AllMechs. Indices outside 0
		/// to count-1 are rejected.
		/// </summary>
		private static void PublishModifyStatMessageForMech(int mech, DebugModifyStatMessage.AvailableStat stat, float amount)
		{
			CombatGameState game = GetCombatGameState();

			if (game == null)
			{
				logger.LogError("not in a combat game.");
				return;
			}

			List<Mech> mechs = new List<Mech>(game.AllMechs);
			mechs.Sort(MechSort);

			if (mech < 0 || mech >= mechs.Count)
			{
				logger.LogError("Invalid Mech!");
				return;
			}

			string guid = mechs[mech].GUID;
			game.MessageCenter.PublishMessage(new DebugModifyStatMessage(guid, stat, amount));
		}

		/// <summary>
		/// Walks the same sorted order and passes each matching mech's index. This works because
		/// the callee rebuilds and re-sorts the list the same way, once per matching mech.
		/// </summary>
		private static void PublishModifyStatMessageForMechViaTeam(int team, DebugModifyStatMessage.AvailableStat stat, float amount)
		{
			CombatGameState game = GetCombatGameState();

			if (game == null)
			{
				logger.LogError("not in a combat game.");
				return;
			}

			string guid;
			if (team == 0)
			{
				guid = EnemyTeamOneGuid;
			}
			else if (team == 1)
			{
				guid = EnemyTeamTwoGuid;
			}
			else
			{
				logger.LogError("Invalid TEAM!");
				ListTeams();
				return;
			}

			List<Mech> mechs = new List<Mech>(game.AllMechs);
			mechs.Sort(MechSort);
			for(int i = 0; i < mechs.Count; ++i)
			{
				Mech mech = mechs[i];
				if(mech.team.GUID == guid)
				{
					PublishModifyStatMessageForMech(i, stat, amount);
				}
			}

		}

		/// <summary>
		/// Returns null when there is no game instance. Callers treat null as "not in combat".
		/// </summary>
		static CombatGameState GetCombatGameState()
		{
			GameInstance game = UnityGameInstance.BattleTechGame;
			if (game == null)
			{
				return null;
			}

			return game.Combat;
		}

		/// <summary>
		/// Mechs are ordered by their team's GUID. Display name decides only when the two mechs
		/// have the same GUID.
		/// </summary>
		static int MechSort(Mech left, Mech right)
		{
			if (left.GUID == right.GUID)
			{
				return left.DisplayName.CompareTo(right.DisplayName);
			}
			else
			{
				return left.team.GUID.CompareTo(right.team.GUID);
			}
		}

		[ScriptBinding("", "serializes and deserializes the sim game")]
		public static void SimGame_SerializeDeserializeTest()
		{
			SimGameState game = SimGame_GetSimGameState();
			if (game == null)
			{
				return;
			}
			else
			{
				byte[] serializedSimGame = Serializer.Serialize<SimGameState>(game, SerializationTarget.All, TargetMaskOperation.HAS_ANY);
				SimGameState deserializedSim = Serializer.Deserialize<SimGameState>(serializedSimGame, SerializationTarget.All, TargetMaskOperation.HAS_ANY);
			}
		}

		private static SimGameState SimGame_GetSimGameState()
		{
			GameInstance game = UnityGameInstance.BattleTechGame;

			if (game == null)
			{
				return null;
			}

			return game.Simulation;
		}

		[ScriptBinding("ForceEventOnPlanetArrival")]
		public static void Method_ForceEventOnPlanetArrival()
		{
			// Without test tools this command does nothing and prints nothing.
			if(TestToolsEnabled == false)
			{
				return;
			}

			ForceEventOnPlanetArrival = true;
		}

		[ScriptBinding("ForceFinancialReportOnPlanetArrival")]
		public static void Method_ForceFinancialReportOnPlanetArrival()
		{
			// Gated the same way as ForceEventOnPlanetArrival.
			if(TestToolsEnabled == false)
			{
				return;
			}

			ForceFinancialReportOnPlanetArrival = true;
		}
		#endregion


		#region Script Bound Functions
		/// <summary>
		/// Lists bound commands, optionally only those whose key starts with matchText, which is
		/// trimmed and lowercased. Each line is the key's scope prefix plus the member name, with
		/// parameter markers for methods. The lines are sorted, and a message is returned when
		/// nothing matches.
		/// </summary>
		public static string Commands(string matchText)
		{
			List<string> sortedCommands = new List<string>();
			StringBuilder sb = new StringBuilder();

			IBindings bindings = scriptEngine.GetBindings(ScriptContext.GLOBAL_SCOPE);


			bool validMatch = false;
			if(string.IsNullOrEmpty(matchText) == false)
			{
				// Remove any whitespace
				matchText = matchText.Trim();

				// Check against binding names in LOWER CASE, so make this lower case also
				matchText = matchText.ToLower();
				validMatch = true;
			}

			foreach (var item in bindings)
			{
				// Keys are compared as-is after matchText has been lowercased, so the prefix match
				// relies on the keys being lowercase.
				if(validMatch == true && item.Key.StartsWith(matchText) == false)
				{
					continue;
				}

				// The scope prefix of the key ("dbg."); a global command has none.
				string dispName = "";

				// For a key such as "dbg.loadsettings", the text up to and including the last "."
				// gives the prefix "dbg.". A key with no "." gets no prefix.
				int index = item.Key.LastIndexOf(LastBindingIndex);
				if ((index >= 0) && (index <= item.Key.Length))
				{
					dispName = item.Key.Substring(0, index + LastBindingIndex.Length);
				}

				if (item.Value.BindType == Binding.BindingType.METHOD)
				{
					// Method bindings show the method's declared name, not the lowercased key,
					// followed by its parameter string.
					MethodWrapper method = (MethodWrapper)item.Value.BoundObject;
					sortedCommands.Add(dispName + method.method.Name + GetParameterString(method.method));
				}
				else if (item.Value.BindType == Binding.BindingType.FIELD_INFO)
				{
					FieldInfo method = (FieldInfo)item.Value.BoundObject;
					sortedCommands.Add(dispName + method.Name);
				}
				else if (item.Value.BindType == Binding.BindingType.PROPERTY_INFO)
				{
					PropertyInfo method = (PropertyInfo)item.Value.BoundObject;
					sortedCommands.Add(dispName + method.Name);
				}
			}

			if (sortedCommands.Count == 0)
			{
				return string.Format("No commmands found that start with {0}", matchText);
			}

			// Sorting happens after display names are built, so ordering follows the displayed
			// text.
			sortedCommands.Sort((string x, string y) => { return string.Compare(x, y); });

			for (int i = 0; i < sortedCommands.Count; ++i)
			{
				string cmd = sortedCommands[i];
				sb.AppendLine(cmd);
			}

			return sb.ToString();
		}

		/// <summary>
		/// Looks up the exact trimmed and lowercased binding key, such as "dbg.loadsettings", and
		/// returns that binding's help text. An empty argument returns usage guidance.
		/// </summary>
		public static string Help(string attributeName)
		{
			if (string.IsNullOrEmpty(attributeName) == true)
			{
				return "Try 'help 'command'' or use 'commands' for a list of commands.";
			}

			// Remove whitespace
			attributeName = attributeName.Trim();

			// Check against binding names in LOWER CASE, so make this lower case also
			attributeName = attributeName.ToLower();

			IBindings bindings = scriptEngine.GetBindings(ScriptContext.GLOBAL_SCOPE);

			Binding binding = null;
			if (bindings.TryGetValue(attributeName, out binding) == false)
			{
				return string.Format("{0} not found. Try 'commands' for a list of commands.\"", attributeName);
			}


			string helpText = binding.ScriptBinder.Help;
			if (string.IsNullOrEmpty(helpText) == true)
			{
				return string.Format("{0} has no help text.", attributeName);
			}

			return helpText;
		}

		public static string SuperTravel(bool enable)
		{
			string output;

			// Requires a running simulation with constants and a Starmap in the scene. Otherwise
			// nothing changes and an explanatory message is returned.
			Starmap starmap = FindObjectOfType<Starmap>();
			if (UnityGameInstance.Instance != null && UnityGameInstance.Instance.Game != null && UnityGameInstance.Instance.Game.Simulation != null && UnityGameInstance.Instance.Game.Simulation.Constants != null && starmap != null)
			{
				if (enable)
				{
					// Enabling sets jump distance 3000, fuel time 1 and day time 0.25. The map is
					// repopulated so the new reach is shown.
					UnityGameInstance.Instance.Game.Simulation.Constants.Travel.MaxJumpDistance = 3000;
					UnityGameInstance.Instance.Game.Simulation.Constants.Travel.FuelStationFuelTime = 1;
					UnityGameInstance.Instance.Game.Simulation.Constants.Time.DayElapseTimeNormal = 0.25f;
					starmap.PopulateMap(UnityGameInstance.Instance.Game.Simulation);
					output = "SuperTravel enabled";
				}
				else
				{
					// Disabling writes the fixed values 30, 3 and 1.25, not whatever values were
					// in place before enabling.
					UnityGameInstance.Instance.Game.Simulation.Constants.Travel.MaxJumpDistance = 30;
					UnityGameInstance.Instance.Game.Simulation.Constants.Travel.FuelStationFuelTime = 3;
					UnityGameInstance.Instance.Game.Simulation.Constants.Time.DayElapseTimeNormal = 1.25f;
					starmap.PopulateMap(UnityGameInstance.Instance.Game.Simulation);
					output = "SuperTravel disabled";
				}
			}
			else
			{
				output = "Can only toggle super speed in running game.";
			}

			return output;
		}
		#endregion
	}
}
