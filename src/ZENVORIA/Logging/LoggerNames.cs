/*
 * Merges a fixed list of logger names with the names in Logger's registry, so a settings screen
 * can list and configure loggers that do not exist yet. The fixed names come first in their
 * written order, followed by created names missing from the list, in Logger's ordinal order.
 * Nothing here creates a logger. Setting the level of a listed name that has no logger yet does
 * nothing, because Logger.SetLoggerLevel ignores unknown names.
 */
using System.Collections.Generic;

namespace ZENVORIA.Logging
{
    /// <summary>
    /// The names of the loggers that the game creates, whether or not they exist yet, so that
    /// settings can name a logger before its first use. Loggers created under other names are
    /// added when listed.
    /// </summary>
    public static class LoggerNames
    {
        /// <summary>
        /// Entries must match the created names exactly, including case and dots, because the merge
        /// below compares strings ordinally and case-sensitively. A name differing only in case
        /// would be listed twice.
        /// </summary>
        private static readonly string[] known =
        {
            "AI", "Achievements", "Analytics", "Analytics.Combat", "Analytics.PRILALIO", "Analytics.Sim", 
            "AudioEvents", "BattleTech.Contract", "BattleTech.Services", "CONSOLE", "Camera", "ClientAPI", 
            "CombatLog.AbilitiesAndEffects", "CombatLog.AbstractActor", "CombatLog.ActorActivation", 
            "CombatLog.ActorMovementSequence", "CombatLog.AttackDirector", "CombatLog.AttackSequence", 
            "CombatLog.Attacking", "CombatLog.CombatSelectionHandler", "CombatLog.Damage", 
            "CombatLog.GameLogic", "CombatLog.Heat", "CombatLog.Hit", "CombatLog.HitMin", 
            "CombatLog.Initialization", "CombatLog.Injury", "CombatLog.InvocationHandler", 
            "CombatLog.Invocations", "CombatLog.MechDFASequence", "CombatLog.MechFallSequence", 
            "CombatLog.MechImpacts", "CombatLog.MechJumpSequence", "CombatLog.MechMeleeSequence", 
            "CombatLog.Morale", "CombatLog.RoundSequence", "CombatLog.ServerStatsCompare", 
            "CombatLog.Stability", "CombatLog.StatCollection.Actions", "CombatLog.Team", 
            "CustomUnitsAndLances", "Data.AssetBundleManager", "Data.MetaDataDatabase", 
            "Data.MetaDataDatabase.MapsAndEncounters", "DataLoader", "Debug.DebugSettings", "DebugBridge", 
            "DebugBridge.INTERNAL", "DictionaryPersistentStore", "EncounterLogic", 
            "EncounterLogic.ContractObjective", "EncounterLogic.ContractOverride", "EncounterLogic.Dialogue", 
            "EncounterLogic.Objective", "ErrorLog.Pilot", "FSM.StateMachine", "FX.FXBank", "FX.FXGroup", 
            "GameContext", "GameInfo", "GameInstance", "GameObjectTracker", "GameVerificationMessage", 
            "GarretDebug", "Generic Popup Builder", "Generic", "ItemCollectionDef", "LanceConfigurator", 
            "LevelLoader", "MapExport", "MechLab", "MessageCenter", "Network.Client", "Network.Core", 
            "Network.Server", "Network.Traffic", "NetworkRandomCallstacks", "NetworkRandomValues", 
            "OnGameShutdown", "OrderedRenderViewDataSource", "PROFILES", "PendingSynchronizedMessages", 
            "PilotDef", "PoolManager", "QNET", "RenderViewSource", "S3Manager", 
            "SERVER_MessageCenterMessageHandler", "STARTUP", "Save.Core.MultiReadSaveBlock", 
            "Save.Core.SaveSystem", "Save.Core.StandaloneFileOperations", "Save.SaveManager", 
            "SaveGameStructure", "SerializableReferenceContainer", "Serialization", 
            "SimGame.Constant.Overrides", "SimGame.Difficulty", "SimGame.Events", "SimGameInterruptManager", 
            "SimGameState", "SpawnableUnit", "Steam", "Sysinfo", "TScriptOps", "ThreadSynchronizationUtility", 
            "UI", "UserSettings", "UserSettings.ActiveOrDefaultSettings", "UserSettings.CachedSettings", 
            "VersionManifest", "VideoPlayer", "ZENVORIADraggableHandleBase"
        };

        public static string[] GetLoggerNames()
        {
            // Copying into a new list leaves known unchanged across calls and gives each caller
            // its own result.
            List<string> names = new List<string>(known);
            foreach (string name in Logger.LoggerNames)
            {
                // Contains scans the whole list, so each created name is compared against every
                // known name and every name added before it.
                if (!names.Contains(name))
                {
                    names.Add(name);
                }
            }
            // A new array is built on every call, so loggers created later appear in the next
            // result.
            return names.ToArray();
        }
    }
}
