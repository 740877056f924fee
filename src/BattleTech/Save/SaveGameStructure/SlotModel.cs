/*
 * Wraps a GameInstanceSave and presents it as one save slot: read-only metadata, a localized
 * display name, and the checks that decide whether it can be loaded. SlotModel never assigns the
 * wrapped save itself. The Slot subclass sets it in its constructor, derives the slot group and
 * permanence from the save reason and the iron-man flag, and deletes the file through the save
 * system. CanLoad combines the version, reject-list, content-pack and mod checks. The content-pack
 * check reaches the running game's DataManager for its index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Data;
using BattleTech.Save.SaveGameStructure.Messages;
using UnityEngine;
using ZENVORIA.Logging;



namespace BattleTech.Save.SaveGameStructure
{
    public class SlotModel
    {
        /// <summary>
        /// Every property reads through this field without a null check, so it must be set before
        /// any member is used.
        /// </summary>
        protected GameInstanceSave gameInstanceSave;

        public string InstanceGUID { get { return gameInstanceSave.InstanceGUID; } }

        public string FileID { get { return gameInstanceSave.FileID; } }

        public SaveReason SaveReason { get { return gameInstanceSave.SaveReason; } }

        public DateTime SaveTime { get { return gameInstanceSave.SaveTime; } }

        /// <summary>
        /// Set once by Slot from its slot group.
        /// </summary>
        public bool IsPermanentSave { get; protected set; }

        /// <summary>
        /// Campaign and career saves report the sim game's day count. All others, such as skirmish,
        /// report 0.
        /// </summary>
        public int Duration
        {
            get
            {
                if (IsCampaign || IsCareer)
                {
                    return gameInstanceSave.SimGameSave.Day;
                }

                return 0;
            }
        }

        public bool FlaggedForCombatRestart { get { return gameInstanceSave.FlaggedForCombatRestart; } }

        public string ProductVersion { get { return gameInstanceSave.ProductVersion; } }

        public string BuildNumber { get { return gameInstanceSave.BuildNumber; } }

        public List<string> RequiredModIDs { get { return gameInstanceSave.RequiredModIDs; } }

        public bool IsIronmanCampaign { get { return gameInstanceSave.IsIronmanCampaign; } }

        public bool IsCampaign { get { return gameInstanceSave.IsCampaign; } }

        public bool IsSkirmish { get { return gameInstanceSave.IsSkirmish; } }

        public bool IsCareer { get { return gameInstanceSave.IsCareer; } }

        public bool HasCombatData { get { return gameInstanceSave.HasCombatData; } }

        /// <summary>
        /// May be null; CompanyName falls back to an unknown-career text when the commander or its
        /// Description is missing.
        /// </summary>
        public Pilot Commander
        {
            get { return gameInstanceSave.SimGameSave.MetaDataCommander; }
        }

        /// <summary>
        /// Picks one of four texts by whether a commander exists and by the iron-man flag. For
        /// example, a commander with callsign "Ace" in an iron-man campaign yields "Ace's IRONMAN
        /// Career" before localization.
        /// </summary>
        public string CompanyName
        {
            get
            {
                if (Commander == null || Commander.Description == null)
                {
                    if (IsIronmanCampaign)
                    {
                        return Localize.Strings.T("UNKNOWN IRONMAN Career");
                    }

                    return Localize.Strings.T("UNKNOWN Career");
                }

                if (IsIronmanCampaign)
                {
                    return Localize.Strings.T("{0}'s IRONMAN Career", new Localize.NonLocalizeableArg() { arg = Commander.Description.Callsign });
                }

                return Localize.Strings.T("{0}'s Career", new Localize.NonLocalizeableArg() { arg = Commander.Description.Callsign });
            }
        }

        /// <summary>
        /// Reads SimGameSave.Heraldry with no null checks, so both must be present.
        /// </summary>
        public string CompanyLogoId
        {
            get
            {

                return gameInstanceSave.SimGameSave.Heraldry.textureLogoID;
            }
        }


        /// <summary>
        /// A non-empty SaveNameOverride wins over every save reason. Otherwise the reason picks the
        /// text, and some texts fill in a battle or system name.
        /// </summary>
        private string _GetDisplayText()
        {
            if (!String.IsNullOrEmpty(gameInstanceSave.SaveNameOverride))
            {
                return gameInstanceSave.SaveNameOverride;
            }

            string battleName;
            switch (gameInstanceSave.SaveReason)
            {
                case SaveReason.SIM_GAME_QUARTERLY_REPORT:
                    return Localize.Strings.T("Checkpoint: Financial Report");

                // Accepting a contract and finishing a breadcrumb share the pre-mission text. The
                // name part is dropped when the battle name is null or empty.
                case SaveReason.SIM_GAME_CONTRACT_ACCEPTED:
                case SaveReason.SIM_GAME_BREADCRUMB_COMPLETE:
                    battleName = gameInstanceSave.BattleName;
                    if (String.IsNullOrEmpty(battleName))
                    {
                        return Localize.Strings.T("Auto: Pre-Mission");
                    }

                    return Localize.Strings.T("Auto: Pre-Mission, {0}", battleName);

                case SaveReason.SIM_GAME_EVENT_RESOLVED:
                    return Localize.Strings.T("Auto: Event Resolved");

                case SaveReason.SIM_GAME_FIRST_SAVE:
                    return Localize.Strings.T("Checkpoint: Career Start");

                case SaveReason.SIM_GAME_ARRIVED_AT_PLANET:
                    return Localize.Strings.T("Auto: Arrival, {0}", gameInstanceSave.SimGameSave.CurrentSystemName);

                case SaveReason.SIM_GAME_COMPLETED_CONTRACT:
                    battleName = gameInstanceSave.BattleName;
                    if (String.IsNullOrEmpty(battleName))
                    {
                        return Localize.Strings.T("Auto: Post-Mission");
                    }

                    return Localize.Strings.T("Auto: Post-Mission, {0}", battleName);

                case SaveReason.COMBAT_SIM_STORY_MISSION_RESTART:
                    return Localize.Strings.T("Auto: {0}", gameInstanceSave.BattleName);

                // Manual saves name the battle when combat data is present and the current star
                // system otherwise. This matches how GetManualSaveName builds the name of a new
                // save.
                case SaveReason.MANUAL:
                {
                    if (gameInstanceSave.HasCombatData)
                    {
                        return GetManualSaveString(gameInstanceSave.BattleName);
                    }

                    return GetManualSaveString(gameInstanceSave.SimGameSave.CurrentSystemName);
                }

                default:
                    return Localize.Strings.T("Autosave");
            }
        }

        /// <summary>
        /// Names a new manual save from live state. An active combat wins; otherwise sim must be
        /// non-null, because its current system is read.
        /// </summary>
        public static string GetManualSaveName(CombatGameState combat, SimGameState sim)
        {
            if (combat != null)
            {
                return GetManualSaveString(combat.GetMissionName());
            }
            else
            {
                return GetManualSaveString(sim.CurSystem.Name);
            }
        }

        private static string GetManualSaveString(string input) { return Localize.Strings.T("Manual: {0}", input); }

        /// <summary>
        /// With test tools on, the three listed automatic reasons get a leading "*", e.g. "*Auto:
        /// Post-Mission, X". Other reasons, and runs without test tools, show the plain text.
        /// </summary>
        public string GetDisplayText()
        {
            if (DebugBridge.TestToolsEnabled)
            {
                if (gameInstanceSave.SaveReason == SaveReason.SIM_GAME_BREADCRUMB_COMPLETE
                    || gameInstanceSave.SaveReason == SaveReason.SIM_GAME_ARRIVED_AT_PLANET
                    || gameInstanceSave.SaveReason == SaveReason.SIM_GAME_COMPLETED_CONTRACT)
                {
                    return String.Format("*{0}", _GetDisplayText());
                }
            }
            return _GetDisplayText();
        }

        public List<string> RequiredContentPacks()
        {
            return gameInstanceSave.RequiredContentPacks;
        }

        /// <summary>
        /// All four checks must pass. The &amp;&amp; operator stops at the first failure, so later
        /// checks such as the reject-list and content-pack lookups are skipped.
        /// </summary>
        public bool CanLoad()
        {
            return !WasCreatedOnNewerBuild() && !IsOnRejectList() && OwnsAllRequiredContentPacks() && AreRequiredModsInstalled();
        }

        public bool OwnsAllRequiredContentPacks()
        {
            bool hasAllContentPacks = true;
            // A save with no required packs counts as loadable without touching the content index,
            // so this check works even when no game instance exists.
            if (gameInstanceSave.RequiredContentPacks == null || gameInstanceSave.RequiredContentPacks.Count < 1)
            {
                return hasAllContentPacks;
            }

            var index = GetContentPackIndex();
            if (index != null)
            {
                hasAllContentPacks = index.AreContactPacksOwned(gameInstanceSave.RequiredContentPacks);
            }
            else
            {
                // Without an index, ownership cannot be checked, so the required packs are treated
                // as not owned.
                hasAllContentPacks = false;
            }

            return hasAllContentPacks;
        }

        public bool WasCreatedOnNewerBuild()
        {
            return gameInstanceSave.WasCreatedOnNewerVersion();
        }

        public bool AreRequiredModsInstalled()
        {
            return gameInstanceSave.AreNecessaryModsInstalled();
        }

        public List<string> GetMissingModIDs()
        {
            return gameInstanceSave.GetMissingModIDs();
        }

        /// <summary>
        /// Compares the save's "ProductVersion-BuildNumber" with the running build's. For example,
        /// "1.2-345" against itself returns false without reading the list. Otherwise the result is
        /// whether the save's string appears in SaveRejectListManager's list.
        /// </summary>
        public bool IsOnRejectList()
        {
            try
            {
                string gamesProductVersion = String.Format("{0}-{1}", ProductVersion, BuildNumber);
                string currentProductVersion = String.Format("{0}-{1}", VersionInfo.ProductVersion, VersionInfo.BuildNumber);

                if (gamesProductVersion.Equals(currentProductVersion, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }

                return SaveRejectListManager.Instance.SaveRejectList.Contains(gamesProductVersion);
            }
            catch (Exception e)
            {
                // Any exception counts as not rejected. The error is logged only when test tools
                // are on.
                if (DebugBridge.TestToolsEnabled)
                {
                    Debug.LogErrorFormat("ERROR Checking Save Reject List: {0}", e.Message);
                }
                return false;
            }
        }

        // optional: it's possible there is no game instance when there is no
        // purchased content, so this will be null.
        // that situation is represented with the original game, where there
        // is no purchased content.

        private ContentPackIndex GetContentPackIndex()
        {
            // Walks the game, its DataManager, then its ContentPackIndex, logging an error at the
            // first missing link. It returns null in that case.
            GameInstance game = UnityGameInstance.BattleTechGame;
            if (game == null)
            {
                Debug.LogError("no game instance to check content");
                return null;
            }

            DataManager dataManager = game.DataManager;
            if (dataManager == null)
            {
                Debug.LogError("no data manager to check content");
                return null;
            }

            ContentPackIndex index = dataManager.ContentPackIndex;
            if (index == null)
            {
                Debug.LogError("no content pack index to check content");
            }

            return index;
        }
    }

    public class Slot : SlotModel
    {
        /// <summary>
        /// Used only by Delete.
        /// </summary>
        private Core.SaveSystem saveSystem;

        private SlotGroup slotGroup;

        public SlotGroup SlotGroup { get { return slotGroup; } }

        /// <summary>
        /// Order matters. The save must be stored before IsIronmanCampaign and SaveReason are read,
        /// and the slot group must be chosen before IsPermanentSave is derived from it.
        /// </summary>
        public Slot(Core.SaveSystem saveSystem, GameInstanceSave gameInstanceSave)
        {
            this.saveSystem = saveSystem;
            this.gameInstanceSave = gameInstanceSave;

            if (IsIronmanCampaign)
            {
                slotGroup = ReasonToSlotGroupMapping.GetIronmanSlotGroup(SaveReason);
            }
            else
            {
                slotGroup = ReasonToSlotGroupMapping.GetSlotGroup(SaveReason);
            }

            IsPermanentSave = SlotGroupingParametersMapping.IsPermanentSlotGroup(slotGroup);
        }

        /// <summary>
        /// Removes the file by FileID through the save system. This object itself is not altered.
        /// </summary>
        public void Delete()
        {
            saveSystem.CloudDeleteFile(FileID);
        }
    }
}
