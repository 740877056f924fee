/*
 * Keeps a career's difficulty settings and the option chosen for each, and turns those choices
 * into a difficulty ratio and a career score multiplier. Initialize fills two dictionaries keyed
 * by setting ID from a list read from JSON: one holds the setting definitions and the other the
 * chosen option index. ApplySetting stores a choice and passes it to the sim state's constant
 * overrides. RefreshDifficultyValues and RefreshCareerScoreMultiplier recompute the totals from
 * the current choices. Dehydrate and Rehydrate save and restore the choices as option IDs, and
 * most methods expect both dictionaries to hold the same keys.
 */
using BattleTech;
using System.Collections.Generic;
using UnityEngine;
using BattleTech.Serialization;
using Localize;
using System;
using ZENVORIA.Util;
namespace BattleTech
{
    public class SimGameDifficulty
    {
        /// <summary>
        /// Bounds used only by the clamped getters; the raw career modifier can lie outside them.
        /// </summary>
        public const float LOWEST_CAREER_MULTIPLIER = 0.05f;
        public const float HIGHEST_CAREER_MULTIPLIER = 1f;
        [System.NonSerialized]
        private static readonly ZENVORIA.Logging.ILog log = ZENVORIA.Logging.Logger.GetLogger("SimGame.Difficulty", ZENVORIA.Logging.LogLevel.Warning);
        /// <summary>
        /// A null list returns from Initialize before this is set.
        /// </summary>
        public bool Initialized { get; protected set; }
        /// <summary>
        /// Sum of the chosen options' DifficultyValue over enabled settings, rebuilt by
        /// RefreshDifficultyValues.
        /// </summary>
        private int curDifficulty;
        /// <summary>
        /// Sum, over enabled settings, of each setting's largest absolute DifficultyValue; zero
        /// means there is no scale.
        /// </summary>
        private int maxDifficulty;
        /// <summary>
        /// Restored from the save and otherwise changed only by RefreshCareerScoreMultiplier.
        /// </summary>
        private float curCareerModifier;

        /// <summary>
        /// May be null, in which case ApplySetting records the index but adds no override.
        /// </summary>
        private SimGameState simState;
        public void Initialize(SimGameState state, SimGameDifficultySettingList list, bool applySettings = true)
        {
            this.simState = state;

            // Clearing both dictionaries lets Initialize run again without Add throwing on keys
            // already present.
            difficultyDict.Clear();
            difficultyIndices.Clear();


            if (list == null || list.difficultyList == null)
            {
                log.LogError("Attempting to serialize with a null DifficultySettingList");
                return;
            }
            for (var i = 0; i < list.difficultyList.Count; i++)
            {
                var setting = list.difficultyList[i];
                // Settings without options are left out of both dictionaries, so later Options
                // lookups never meet an empty list.
                if (setting.Options == null || setting.Options.Count == 0)
                {
                    log.LogError($"Difficulty setting {setting.ID} ({setting.Name}) has no options associated with it. Skipping");
                    continue;
                }
                difficultyDict.Add(setting.ID, setting);
                var initIndex = setting.DefaultIndex;
                // With three options, a DefaultIndex of 3 or more is reset to 0.
                if (initIndex >= setting.Options.Count)
                {
                    log.LogError($"Difficulty setting {setting.ID} ({setting.Name})'s default index greater than size of option list. Defaulting to 0");
                    initIndex = 0;
                }
                difficultyIndices.Add(setting.ID, initIndex);
            }

            if (applySettings)
            {
                // Forces every stored index through ApplySetting, so the overrides match the
                // defaults, and then refreshes the totals once.
                this.ApplyAllSettings(apply: true);
            }

            this.Initialized = true;
        }


        public void SetSimState(SimGameState state)
        {
            this.simState = state;
        }
        public float GetRawCareerModifier()
        {
            return curCareerModifier;
        }
        public float GetClampCareerModifier()
        {
            // A raw value of 0 returns 0.05, and a raw value of 1.4 returns 1.
            return Mathf.Clamp(curCareerModifier, LOWEST_CAREER_MULTIPLIER, HIGHEST_CAREER_MULTIPLIER);
        }

        public float GetMaxPossibleCareerModifier()
        {
            // Takes the last option of each enabled setting as its highest; negative modifiers are
            // skipped, so last options of 0.3, -0.2 and 0.5 give 0.8.
            float max = 0;
            foreach (var id in difficultyDict.Keys)
            {
                var options = difficultyDict[id];
                var possibleHigh = options.Options[options.Options.Count - 1];
                if (options.Enabled && possibleHigh.CareerScoreModifier >= 0)
                {
                    max += possibleHigh.CareerScoreModifier;
                }
            }
            return max;
        }

        public float GetClampledMaxPossibleCareerModifier()
        {
            return Mathf.Clamp(GetMaxPossibleCareerModifier(), LOWEST_CAREER_MULTIPLIER, HIGHEST_CAREER_MULTIPLIER);
        }
        public SimGameDifficultySave Dehydrate()
        {
            var save = new SimGameDifficultySave();
            var keysList = new List<string>();
            var idxList = new List<string>();
            // Each setting ID is paired by position with the chosen option's ID rather than its
            // index, so Rehydrate can find the option again by ID.
            foreach (var key in difficultyIndices.Keys)
            {
                keysList.Add(key);
                idxList.Add(difficultyDict[key].GetOptionIDFromIndex(difficultyIndices[key]));
            }

            save.SettingIDs = keysList;
            save.SettingIdxId = idxList;
            save.CurCareerModifierSave = curCareerModifier;

            // -1 marks "no scale"; otherwise a current total of 6 against a max of 10 saves 0.6.
            if (maxDifficulty == 0)
            {
                save.DifficultyPercentage = -1.0f;
            }
            else
            {
                save.DifficultyPercentage = curDifficulty / ((float)maxDifficulty);
            }

            return save;
        }

        public void Rehydrate(SimGameDifficultySave save)
        {
            if (save == null) return;

            // SettingIDs and SettingIdxId are parallel lists; saved IDs that are not in the
            // dictionary are ignored, and unknown option IDs fall back to DefaultIndex through
            // GetIndexFromID.
            for (int i = 0; i < save.SettingIDs.Count; i++)
            {
                if (difficultyDict.ContainsKey(save.SettingIDs[i]))
                {
                    DifficultySetting setting = difficultyDict[save.SettingIDs[i]];
                    if (!difficultyIndices.ContainsKey(save.SettingIDs[i]))
                    {
                        difficultyIndices.Add(save.SettingIDs[i], setting.GetIndexFromID(save.SettingIdxId[i]));
                    }
                    else
                    {
                        var idx = setting.GetIndexFromID(save.SettingIdxId[i]);
                        difficultyIndices[save.SettingIDs[i]] = idx;
                    }
                }
            }
            // The saved modifier is restored as it was saved and is not recomputed from the
            // restored choices.
            curCareerModifier = save.CurCareerModifierSave;

            //execute everything
            ApplyAllSettings();
        }

        public void ApplyAllSettings(bool apply = true)
        {
            // Passes force so that indices that have not changed still push their overrides; the
            // totals are refreshed once after the loop instead of once per setting.
            foreach (var id in difficultyDict.Keys)
            {
                // Relies on Initialize having added every dictionary key to difficultyIndices as
                // well.
                ApplySetting(difficultyDict[id], difficultyIndices[id], force: true, apply: apply, refreshDifficulty: false);
            }
            RefreshDifficultyValues();
        }

        public void RestoreDefultSettings(bool startOptions, bool apply = true)
        {
            foreach (var id in difficultyDict.Keys)
            {
                // When startOptions is false, StartOnly settings keep their current choice.
                if (startOptions || !difficultyDict[id].StartOnly)
                {
                    ApplySetting(difficultyDict[id], difficultyDict[id].DefaultIndex, force: true, apply: apply, refreshDifficulty: false);
                }
            }
            RefreshDifficultyValues();
        }
        public void ApplySetting(DifficultySetting setting, int index, bool force = false, bool apply = true, bool refreshDifficulty = true)
        {
            if (setting == null)
            {
                return;
            }

            // Without force, choosing the index that is already stored does nothing, and no
            // override is added.
            if (!force && difficultyIndices[setting.ID] == index)
            {
				return;
            }
            // An index at or past the end of Options is ignored.
            if (index >= setting.Options.Count)
            {
                return;
            }
            // A disabled setting keeps its index even when force is set.
            if (!setting.Enabled) return;

            difficultyIndices[setting.ID] = index;
            if (simState != null)
            {
                // The apply flag is handed to AddOverride unchanged.
                simState.ConstantOverrides.AddOverride(setting, index, apply);
            }


            //Refresh score
            if (refreshDifficulty)
            {
                RefreshDifficultyValues();
            }

        }
        /// <summary>
        /// Returns a new list, but the DifficultySetting objects in it are shared with the
        /// dictionary.
        /// </summary>
        public List<DifficultySetting> GetSettings()
        {
            var l = new List<DifficultySetting>();
            l.AddRange(difficultyDict.Values);
            return l;
        }

        public int GetCurSettingIndex(string setting)
        {
            if (!difficultyIndices.ContainsKey(setting))
            {
                log.LogError("Cannot find setting: " + setting);

                // -1 is returned for an unknown setting ID instead of throwing.
                return -1;
            }
            return difficultyIndices[setting];

        }
        public void RefreshDifficultyValues()
        {
            curDifficulty = 0;
            maxDifficulty = 0;
            foreach (var settingKey in difficultyDict.Keys)
            {
                var setting = difficultyDict[settingKey];
                // Looks up the chosen option even for disabled settings, so each stored index must
                // be within Options.
                var curSetting = setting.Options[difficultyIndices[settingKey]];
                int maxSetting = 0;
                if (setting.Enabled)
                {

                    // The max uses absolute values: options of -2, 0 and 3 give a max of 3, and
                    // choosing -2 subtracts 2 from the current total, so DifficultyValue ranges
                    // from -1 to 1.
                    for (var i = 0; i < setting.Options.Count; i++)
                    {
                        if (Mathf.Abs(setting.Options[i].DifficultyValue) > maxSetting)
                        {
                            maxSetting = Mathf.Abs(setting.Options[i].DifficultyValue);
                        }
                    }

                    curDifficulty += curSetting.DifficultyValue;
                    maxDifficulty += maxSetting;
                }
            }
        }


        public void RefreshCareerScoreMultiplier()
        {
            float tempMod = 0.0f;
            foreach (var settingKey in difficultyDict.Keys)
            {
                var setting = difficultyDict[settingKey];
                var curSetting = setting.Options[difficultyIndices[settingKey]];
                if (setting.Enabled && curSetting.CareerScoreModifier >= 0)
                {
                    tempMod += curSetting.CareerScoreModifier;
                }
            }

            // Keeps the lower value unless the stored one is zero or below: stored 0.8 with a new
            // sum of 0.5 gives 0.5, with 0.9 it stays 0.8, and stored 0 takes the new sum.
            if (curCareerModifier <= 0 || tempMod < curCareerModifier)
            {
                curCareerModifier = tempMod;
            }


        }
        /// <summary>
        /// Keyed by setting ID; Initialize adds each key to both dictionaries together, which
        /// ApplyAllSettings and RefreshDifficultyValues rely on.
        /// </summary>
        private Dictionary<string, DifficultySetting> difficultyDict = new Dictionary<string, DifficultySetting>();
        private Dictionary<string, int> difficultyIndices = new Dictionary<string, int>();

        //Properties
        public float DifficultyValue
        {
            get
            {
                // Gives 0 instead of dividing by zero when no enabled setting has a nonzero value.
                return (maxDifficulty == 0) ? 0.0f : (curDifficulty) / ((float)(maxDifficulty));
            }
        }

        //Accessors
        public int GetMaxDifficulty()
        {
            return maxDifficulty;

        }
        public int GetCurDifficulty()
        {
            return curDifficulty;

        }

        /// <summary>
        /// DifficultyPercentage goes to the save's metadata; the setting choices and modifier go to
        /// the save game itself.
        /// </summary>
        [SerializableContract("SimGameDifficultySave")]
        public class SimGameDifficultySave
        {
            [SerializableMember(SerializationTarget.MetaData)]
            public float DifficultyPercentage;
            [SerializableMember(SerializationTarget.SaveGame)]
            public List<string> SettingIDs;
            [SerializableMember(SerializationTarget.SaveGame)]
            public List<string> SettingIdxId;
            [SerializableMember(SerializationTarget.SaveGame)]
            public float CurCareerModifierSave;

            public SimGameDifficultySave()
            {
                SettingIDs = new List<string>();
                SettingIdxId = new List<string>();
            }
        }
        public class DifficultySetting
        {
            [System.NonSerialized]
            public const String TOOLTIP_HEADER = "DifficultySetting_";
            public string ID;
            public string Name;
            public string TelemetryEventName;
            public int UIOrder;
            public string Tooltip;
            public bool Enabled;
            public bool Visible;
            public bool Toggle;
            public bool StartOnly;
            public int DefaultIndex;
            public List<DifficultyOption> Options = new List<DifficultyOption>();

            /// <summary>
            /// Returns the first option whose ID matches; if none matches, or Options is null, it
            /// returns DefaultIndex.
            /// </summary>
            public int GetIndexFromID(string id)
            {
                if (Options != null)
                {
                    for (var i = 0; i < Options.Count; i++)
                    {
                        if (Options[i].ID == id)
                        {
                            return i;
                        }
                    }
                }
                //failure
                return DefaultIndex;
            }

            public string GetOptionIDFromIndex(int index)
            {
                // An index past the end, or null Options, gives an empty string, which
                // GetIndexFromID then maps back to DefaultIndex.
                if (Options == null || index >= Options.Count)
                {
                    return "";
                }
                return Options[index].ID;
            }

        }
        public class DifficultyOption
        {
            public string ID;
            public string Name;
            public string TelemetryEventDesc;
            /// <summary>
            /// Integer weight summed by RefreshDifficultyValues; a negative CareerScoreModifier is
            /// never added by either career modifier sum.
            /// </summary>
            public int DifficultyValue;
            public float CareerScoreModifier;

            public List<DifficultyConstantValue> DifficultyConstants = new List<DifficultyConstantValue>();
            public DifficultyOption() { }

            public DifficultyOption(string id, string name, int difficulty, List<DifficultyConstantValue> constantList)
            {
                this.ID = id;
                this.Name = name;
                this.DifficultyValue = difficulty;
                if (constantList != null)
                {
                    DifficultyConstants.AddRange(constantList);
                }
            }
            /// <summary>
            /// Creates an option with exactly one constant value.
            /// </summary>
            public DifficultyOption(string id, string name, int difficulty, string constantType, string constantName, string constantValue)
            {
                this.ID = id;
                this.Name = name;
                this.DifficultyValue = difficulty;
                DifficultyConstants.Add(new DifficultyConstantValue(constantType, constantName, constantValue));
            }



        }
        /// <summary>
        /// Holds the constant's type, name and value, all as strings.
        /// </summary>
        public class DifficultyConstantValue
        {
            public string ConstantType;
            public string ConstantName;
            public string ConstantValue;
            public DifficultyConstantValue() { }
            public DifficultyConstantValue(string constantType, string constantName, string constantValue)
            {
                ConstantType = constantType;
                ConstantName = constantName;
                ConstantValue = constantValue;
            }
        }

    }


    public class SimGameDifficultySettingList : IJsonTemplated
    {
        /// <summary>
        /// Filled by FromJSON and passed to SimGameDifficulty.Initialize.
        /// </summary>
        public List<SimGameDifficulty.DifficultySetting> difficultyList = new List<SimGameDifficulty.DifficultySetting>();

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }
        public string GenerateJSONTemplate()
        {
            // The template is a new, empty list serialized to JSON.
            return new SimGameDifficultySettingList().ToJSON();
        }

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

    }
}
