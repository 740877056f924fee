/*
 * Drives the video page of the settings screen: it fills resolution, monitor, quality, gamma and
 * toggle widgets from the player's local settings, writes them back on save, and lets the player
 * apply window-mode and monitor changes. Init builds one pooled dropdown row per advanced graphics
 * option and keeps those rows in sync with the overall quality dropdown in both directions: a
 * preset choice rewrites the rows, and a row change recomputes the preset or CUSTOM. The
 * updatingOverallQuality flag guards against this loop. Two static dictionaries hold widget
 * snapshots: the one taken at the end of Init backs revert and change detection, and a working
 * cache backs the cache and uncache calls. Window and fullscreen switches run as coroutines on the
 * game instance and rebuild the resolution list when they finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Rendering;
using BattleTech.Rendering.UrbanWarfare;
using BattleTech.Save;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using ZENVORIA.Pooling;
using UnityEngine; 
using UnityEngine.Events;
using UnityEngine.UI; 
using UIWidgets;
using Localize;
using BattleTech.Rendering.MechCustomization;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_STG_videoModule")]
    public class VideoSettingsModule : SettingsModule
    {
        /// <summary>
        /// Prefab that the pool clones to make one advanced-option row, holding a title text and a
        /// dropdown.
        /// </summary>
        [SerializeField]
        private GameObject advancedListEntryPrefab;
        /// <summary>
        /// Shown by the "Advanced" button and hidden by "Basic".
        /// </summary>
        [SerializeField]
        private GameObject advancedSettingsContainer;
        // A content area used to display the list of advanced settings available when the toggle for advanced settings is enabled.
        [SerializeField]
        private Transform advancedSettingsContentRoot;

        // -------------------
        // BASIC SETTINGS
        // -------------------
        [SerializeField]
        private ZENVORIA_Dropdown resolutionsDropdown;
        /// <summary>
        /// In full screen it lists one entry per display; in windowed mode it holds a single
        /// WINDOWED entry and is disabled.
        /// </summary>
        [SerializeField]
        private ZENVORIA_Dropdown monitorDropdown;
        [SerializeField]
        private ZENVORIA_Dropdown qualityDropdown;
        [SerializeField]
        private HBSDOTweenToggle windowedToggle;
        /// <summary>
        /// Read and written only through the showUnsupportedResolutions property.
        /// </summary>
        [SerializeField]
        private HBSDOTweenToggle unsuportedResToggle;
        [SerializeField]
        private HBSDOTweenToggle noUrbanCarsToggle;
        [SerializeField]
        private UIColorRefTracker monitorTextColorRef;
        /// <summary>
        /// Integer slider; its value divided by 100 is the stored gamma, so 25 means 0.25.
        /// </summary>
        [SerializeField] 
        private CenteredSlider gammaSlider;
        /// <summary>
        /// Hidden by Init when the process was started with the exclusive window-mode argument.
        /// </summary>
        [SerializeField]
        private GameObject fullScreenMonitorOption;

        /// <summary>
        /// Set in Init from the active or default local settings; Update skips its check while this
        /// is null, but the other methods assume Init has run.
        /// </summary>
        private LocalUserSettings playerSettings;
        // Hold temporary local variables when you're in the settings module for restoration if the user wants to revert changes.
        private static Dictionary<string, int> videoSettingsCache;
        /// <summary>
        /// Snapshot of every widget taken at the end of Init; RevertSettings restores from it and
        /// HasUnsavedChanges compares the advanced rows and the urban-cars toggle against it.
        /// </summary>
        private static Dictionary<string, int> originalVideoSettings;
        
        // Advanced settings. 

        // List of advanced options GameObjects, kept to enable/disable some settings when the ons are 'enabled' versus the mixed or custom modes
        private List<AdvQualityOptionEntry> advancedOptionsSettings = new List<AdvQualityOptionEntry>();

        /// <summary>
        /// Rows grouped by the lowest preset that switches them on; rows of type Value or
        /// Enabled_Manual go in none of these lists.
        /// </summary>
        private List<AdvQualityOptionEntry> mediumEnabledSettings = new List<AdvQualityOptionEntry>();
        private List<AdvQualityOptionEntry> highEnabledSettings = new List<AdvQualityOptionEntry>();
        private List<AdvQualityOptionEntry> ultraEnabledSettings = new List<AdvQualityOptionEntry>();

        /// <summary>
        /// Index-aligned with advancedOptionsSettings: option n owns row n, and several loops
        /// depend on that pairing.
        /// </summary>
        private List<AdvancedOption> advancedOptions;
        /// <summary>
        /// Fetched once per Init and set to null in OnPooled, so it is looked up again after the
        /// module is pooled and reused.
        /// </summary>
        private GameObjectPool<AdvQualityOptionEntry> qualityOptionsPool;

        private const string NO_URBAN_CAR_SETTING_NAME = "NoUrbanCars";
        /// <summary>
        /// These texts must match the option strings put into the dropdowns, because selection is
        /// done by text lookup.
        /// </summary>
        private const string strDisabled = "DISABLED";
        private const string strEnabled = "ENABLED";
        private const string strCustom = "CUSTOM";
        

        /// <summary>
        /// True when the toggle is checked; setting it selects or deselects the toggle without
        /// rebuilding the resolution list.
        /// </summary>
        private bool showUnsupportedResolutions
        {
            get
            {
                return unsuportedResToggle.IsChecked();
            }
            set
            {
                unsuportedResToggle.SetState(value ? ButtonState.Selected : ButtonState.Enabled);
            }
        }

        public override string GetName()
        {
            return Strings.T("Video");
        }

        /// <summary>
        /// Each frame, if the real display mode disagrees with the stored windowed flag (for
        /// example, the game is full screen while windowed is stored), the widgets are resynced to
        /// the real mode without applying anything.
        /// </summary>
        protected override void Update()
        {
            base.Update();

            if (playerSettings != null && Screen.fullScreen == playerSettings.windowed)
            {
                UpdateWindowedOptions(!Screen.fullScreen);
            }
        }

        /// <summary>
        /// Restores the widgets from the snapshot taken at Init and drops any working cache.
        /// </summary>
        public override void RevertSettings()
        {
            base.RevertSettings();

            // Set back to the cached values
            UncacheSettingsInternal(originalVideoSettings);
            videoSettingsCache = null;
        }

        /// <summary>
        /// Puts widgets back to their defaults; nothing is stored until SaveSettings runs.
        /// </summary>
        public override void DefaultSettings()
        {
            base.DefaultSettings();

            string resolutionString = AdvancedGraphicsSettings.GetResolutionString(Screen.currentResolution.width, Screen.currentResolution.height);

            // In full screen mode, default to the supported resolution closest to 1920x1080.
            if (Screen.fullScreen)
            {
                // Picks the supported resolution nearest to 1920x1080, so on a display without
                // that size a close size is selected instead.
                Resolution desiredRes = AdvancedGraphicsSettings.GetClosestSupportedResolution(AdvancedGraphicsSettings.GetResolutionFromString("1920x1080"));
                resolutionString = AdvancedGraphicsSettings.GetResolutionString(desiredRes.width, desiredRes.height);
            }
            // Selects by text; DropdownIndexOfStringValue returns -1 when the string is not in the
            // list.
            resolutionsDropdown.value = DropdownIndexOfStringValue(resolutionsDropdown, resolutionString);

            // Windowed mode follows the current display mode.
            windowedToggle.SetState(Screen.fullScreen ? ButtonState.Enabled : ButtonState.Selected);

            // Default urban cars: disabled
            noUrbanCarsToggle.SetState(ButtonState.Selected);

            showUnsupportedResolutions = false;


            // Defaults to the first known monitor name.
            monitorDropdown.value = DropdownIndexOfStringValue(monitorDropdown, AdvancedGraphicsSettings.MonitorNames[0]);

            // Quality dropdown (High)
            qualityDropdown.value = DropdownIndexOfStringValue(qualityDropdown, "HIGH");

            // Default gamma mod
            gammaSlider.Value = 0;

            // Set advanced settings "default set" according to qualitytDropdown.value
            UpdateAdvancedSettingsDropdownValues();
        }

        /// <summary>
        /// Applies the slider's gamma to the renderer at once without storing it; for example, a
        /// slider at -20 gives -0.2.
        /// </summary>
        public void PreviewGamma()
        {
            BTCustomRenderer.SetGamma((float) (gammaSlider.Value / 100.0f));
        }

        /// <summary>
        /// Copies the widgets into playerSettings and applies what can be applied now: the quality
        /// level, VSync, window mode and the urban car objects.
        /// </summary>
        public override void SaveSettings()
        {
            base.SaveSettings();

            if (resolutionsDropdown.options.Count > 0)
            {
                // Guarded because indexing an empty option list would throw.
                playerSettings.resolution = resolutionsDropdown.options[resolutionsDropdown.value].text;
            }

            playerSettings.showUnsupportedResolutions = showUnsupportedResolutions;

            // Stored as a float: a slider at 35 is saved as 0.35.
            playerSettings.gamma = (float) (((float)gammaSlider.Value) / 100.0f);

            // Start from the selected overall quality; any advanced option that doesn't match it makes it custom.
            int desiredOverallQuality = qualityDropdown.value;
            // Each row's dropdown index is written through to its setting. If any option does not
            // match the selected preset, the overall quality becomes 4, the CUSTOM slot of the
            // quality dropdown. For example, HIGH with ANTIALIASING at 0 gives CUSTOM.
            for (int n = 0; n < advancedOptions.Count; n++)
            {
                AdvancedOption option = advancedOptions[n];
                var optionVal = advancedOptionsSettings[n];
                option.SetValue(optionVal.dropdown.value);
                // Index of the custom entry in the quality dropdown
                if (!option.MeetsOverallQuality(desiredOverallQuality)) desiredOverallQuality = 4;
            }
            
            // Relies on the OverallQuality enum values matching the quality dropdown indices,
            // LOW=0 through CUSTOM=4.
            AdvancedGraphicsSettings.OverallQuality oq = (AdvancedGraphicsSettings.OverallQuality) desiredOverallQuality;
            playerSettings.advancedSettings.CurrentOverallQuality = oq;
            if (oq != AdvancedGraphicsSettings.OverallQuality.CUSTOM)
            {
                // Set the engine's quality level unless it is custom
                QualitySettings.SetQualityLevel(desiredOverallQuality);
            }

            
            // Set any advancedSettings that can be used without restart - VSync for now only.
            SetImmediateAdvancedSettings();

            // Read before the stored flag is overwritten. It is true when the stored flag already
            // equals the toggle, and only in that case is the window mode re-applied below.
            bool windowedChange = playerSettings.windowed == windowedToggle.IsChecked();

            playerSettings.windowed = windowedToggle.IsChecked();
            
            // To get the resolution correct in FullScreenWindowed mode, you need to send it the resolution of the monitor that the game is on.
            if (!playerSettings.windowed)
            {
                // The monitor name is stored only in full screen, so a windowed save keeps the
                // previous monitor.
                playerSettings.monitorNumber = AdvancedGraphicsSettings.MonitorNames[monitorDropdown.value];
            }
            if (windowedChange) ApplyWindowedMode(playerSettings.windowed);

            playerSettings.disableUrbanBiomeCars = noUrbanCarsToggle.IsChecked();

            // Car objects are only toggled while a combat exists and the culling controller has an
            // instance.
            if (UnityGameInstance.BattleTechGame.Combat != null && VFXCullingController.HasInstance)
            {
                VFXCullingController.Instance.SetCarParentActiveByPlayerSettings();
            }
        }

        /// <summary>
        /// Reads the stored resolution and monitor, not the widgets, so playerSettings must already
        /// hold the intended values.
        /// </summary>
        private void ApplyWindowedMode(bool windowed)
        {
            if (windowed)
            {
                Resolution windowedResolution = AdvancedGraphicsSettings.GetResolutionFromString(playerSettings.resolution);
                UnityGameInstance.Instance.StartCoroutine(MoveWindowUtil.EnterWindowedModeCoroutine(windowedResolution));
            }
            else
            {
                // Switches to full screen on the display number mapped from the stored monitor
                // name. UpdateResolutionOptions is passed as the completion callback so the list
                // is rebuilt for the new display.
                UnityGameInstance.Instance.StartCoroutine(MoveWindowUtil.EnterFullscreenModeCoroutine(AdvancedGraphicsSettings.NameToDisplayNumber(playerSettings.monitorNumber), AdvancedGraphicsSettings.GetResolutionFromString(playerSettings.resolution), UpdateResolutionOptions));
            }
        }

        /// <summary>
        /// Creates the shared working cache if needed, fills it from the widgets, and closes any
        /// open dropdown lists.
        /// </summary>
        public override void CacheSettings()
        {
            base.CacheSettings();

            if (VideoSettingsModule.videoSettingsCache == null)
            {
                VideoSettingsModule.videoSettingsCache = new Dictionary<string, int>();
            }
            CacheSettingsInternal(VideoSettingsModule.videoSettingsCache);

            HideAllDropdowns();
        }

        /// <summary>
        /// Writes every widget into settingsCache under fixed keys plus one key per advanced option
        /// name, so option names must not collide with the fixed keys or with each other.
        /// </summary>
        private void CacheSettingsInternal(Dictionary<string, int> settingsCache)
        {
            settingsCache["Resolution"] = resolutionsDropdown.value;
            settingsCache["Windowed"] = (windowedToggle.IsChecked() ? 1 : 0);
            settingsCache["ShowUnsupportedResolutions"] = (showUnsupportedResolutions ? 1 : 0);
            settingsCache["Monitor"] = monitorDropdown.value;
            settingsCache["OverallQuality"] = qualityDropdown.value;
            settingsCache["Gamma"] = gammaSlider.Value;
            settingsCache[NO_URBAN_CAR_SETTING_NAME] = (noUrbanCarsToggle.IsChecked() ? 1 : 0);

            // Adds a key for an option seen for the first time and overwrites it otherwise.
            for (var n = 0; n < advancedOptions.Count; n++)
            {
                AdvancedOption option = advancedOptions[n];
                var optionVal = advancedOptionsSettings[n];
                if (!settingsCache.ContainsKey(option.name))
                {
                    settingsCache.Add(option.name, optionVal.dropdown.value);
                }
                else
                {
                    settingsCache[option.name] = optionVal.dropdown.value;
                }
            }
        }

        /// <summary>
        /// Restores from the working cache only if CacheSettings filled it, then clears it so a
        /// second call does nothing.
        /// </summary>
        public override void UncacheSettings()
        {
            base.UncacheSettings();
            if (VideoSettingsModule.videoSettingsCache != null)
            {
                UncacheSettingsInternal(VideoSettingsModule.videoSettingsCache);
                VideoSettingsModule.videoSettingsCache = null;
            }
        }

        /// <summary>
        /// Expects a dictionary filled by CacheSettingsInternal with the same option list; a
        /// missing key throws KeyNotFoundException.
        /// </summary>
        private void UncacheSettingsInternal(Dictionary<string, int> settingsCache)
        {
            resolutionsDropdown.value = settingsCache["Resolution"];
            // Rebuilds the monitor and resolution lists for the cached window mode and applies
            // that mode right away.
            UpdateWindowedOptions(settingsCache["Windowed"] == 1, true);
            showUnsupportedResolutions = (settingsCache["ShowUnsupportedResolutions"] == 1);
            monitorDropdown.value = settingsCache["Monitor"];
            qualityDropdown.value = settingsCache["OverallQuality"];
            noUrbanCarsToggle.SetState(settingsCache[NO_URBAN_CAR_SETTING_NAME] == 1 ? ButtonState.Selected : ButtonState.Enabled);

            gammaSlider.Value = settingsCache["Gamma"];
            // The advanced rows are restored after the quality dropdown, so the cached values win
            // over any preset values that the quality dropdown's change listener writes into the
            // rows.
            for (var n = 0; n < advancedOptions.Count; n++)
            {
                AdvancedOption option = advancedOptions[n];
                var optionVal = advancedOptionsSettings[n];
                optionVal.dropdown.value = settingsCache[option.name];
            }
        }

        /// <summary>
        /// Compares basic widgets with playerSettings, and the advanced rows and urban-cars toggle
        /// with the Init snapshot. It returns at the first difference found.
        /// </summary>
        public override bool HasUnsavedChanges()
        {
            if (playerSettings.resolution != resolutionsDropdown.options[resolutionsDropdown.value].text)
            {
                return true;
            }
            if (playerSettings.windowed != windowedToggle.IsChecked())
            {
                return true;
            }
            if (playerSettings.showUnsupportedResolutions != showUnsupportedResolutions)
            {
                return true;
            }
            // The monitor is compared only in full screen and only when the selected index is
            // inside the option list.
            if (!playerSettings.windowed && monitorDropdown.options.Count > monitorDropdown.value && playerSettings.monitorNumber != monitorDropdown.options[monitorDropdown.value].text)
            {
                return true;
            }
            
            if(qualityDropdown.value < qualityDropdown.options.Count)
            {
                // Compares the stored enum name with the selected text, so the dropdown texts must
                // equal the enum names.
                if(playerSettings.advancedSettings.CurrentOverallQuality.ToString() != qualityDropdown.options[qualityDropdown.value].text)
                {
                    return true;
                }
            }

            // Gamma is compared with a 0.001 tolerance because the slider holds whole hundredths;
            // stored 0.254 with the slider at 25 counts as unchanged.
            if (Mathf.Abs(playerSettings.gamma - ((float)(gammaSlider.Value / 100.0f))) > 0.001f)
            {
                return true;
            }

            for (int n = 0; n < advancedOptions.Count; n++)
            {
                var option = advancedOptions[n];
                var optionVal = advancedOptionsSettings[n];
                if (VideoSettingsModule.originalVideoSettings[option.name] != optionVal.dropdown.value)
                {
                    return true;
                }
            }
            var toggleNoCarsValue = (noUrbanCarsToggle.IsChecked() ? 1 : 0);
            if (VideoSettingsModule.originalVideoSettings[NO_URBAN_CAR_SETTING_NAME] != toggleNoCarsValue)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles the buttons and toggles named by string from the UI; unknown names only reach
        /// the base class.
        /// </summary>
        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);
            switch (button)
            {
                case "Advanced":
                    {
                        advancedSettingsContainer.SetActive(true);
                        // Scroll to the top of the viewable canvas area
                        advancedSettingsContainer.GetComponentInChildren<ScrollRect>().verticalNormalizedPosition = 1;
                        break;
                    }
                case "Basic":
                    {
                        advancedSettingsContainer.SetActive(false);
                        // Returning to the basic view recomputes the overall preset from the rows,
                        // so edited rows can show up as CUSTOM.
                        qualityDropdown.value = DropdownIndexOfStringValue(qualityDropdown, AdvancedSettingsOverallQuality().ToString());
                        break;
                    }
                case "WindowedToggle":
                    {
                        UpdateWindowedOptions(windowedToggle.IsChecked(), true);
                        break;
                    }
                case "OverallQuality":
                    {
                        UpdateAdvancedSettingsDropdownValues();
                        break;
                    }
            }
        }

        /// <summary>
        /// Must run before the other members are used. It loads settings, rebuilds the option rows
        /// and their listeners, fills every widget, and ends by snapshotting the widgets into
        /// originalVideoSettings.
        /// </summary>
        public override void Init()
        {
            base.Init();

            playerSettings = ActiveOrDefaultSettings.LocalSettings;

            // Pool that tracks the advanced options entries
            if (qualityOptionsPool == null)
            {
                // Pool with scene lifetime, created only when none is held; OnPooled clears it to
                // null.
                qualityOptionsPool = GlobalGameObjectPoolManager.GetOrCreateComponentPool<AdvQualityOptionEntry>("AdvQualityOptions", GameObjectPoolLifetime.Scene, advancedListEntryPrefab);
            }

            // Set which settings need to be added for each quality profile LOW, MEDIUM, HIGH, ULTRA
            advancedOptionsSettings.Clear();
            InitAdvancedOptions();

            // Pool the objects
            qualityOptionsPool.Clear();
            mediumEnabledSettings.Clear();
            highEnabledSettings.Clear();
            ultraEnabledSettings.Clear();

            videoSettingsCache = null;

            foreach (var option in advancedOptions)
            {
                // Each row is taken from the pool, parented under the content root, and filled
                // with its option's title, choices and current index.
                var entry = qualityOptionsPool.GetOrCreateComponent();
                entry.transform.SetParent(advancedSettingsContentRoot);
                entry.transform.localPosition = Vector3.zero;
                var entryRect = entry.GetComponent<RectTransform>();
                entryRect.anchorMin = Vector2.zero;
                entryRect.anchorMax = Vector2.zero;

                entry.titleText.SetText(option.name);
                entry.dropdown.ClearOptions();
                entry.dropdown.AddOptions(option.options);
                entry.dropdown.value = option.value;
                // When the player changes a row, the option matching the row's title gets the new
                // index, and the quality dropdown is set to the recomputed preset.
                entry.dropdown.onValueChanged.AddListener((n) =>
                {
                    var opt = advancedOptions.Find((x) => x.name == entry.titleText.OriginalText);
                    opt.value = n;
                    // The flag is raised while the quality dropdown is set, so the quality
                    // listener's UpdateAdvancedSettingsDropdownValues returns at once instead of
                    // rewriting the rows. Because the flag is up, AdvancedSettingsOverallQuality
                    // returns the highest row index without its CUSTOM checks. The previous flag
                    // value is restored afterwards.
                    bool wasUpdatingOverallQuality = updatingOverallQuality;
                    updatingOverallQuality = true;
                    qualityDropdown.value = (int)AdvancedSettingsOverallQuality();
                    updatingOverallQuality = wasUpdatingOverallQuality;
                });
                advancedOptionsSettings.Add(entry);
   
                // Sorts rows into tier lists by option type; Value and Enabled_Manual rows are
                // left out.
                switch (option.optionType)
                    {
                        case AdvancedOption.OptionType.Enabled_Medium:
                            mediumEnabledSettings.Add(entry);
                            break;
                        case AdvancedOption.OptionType.Enabled_High:
                            highEnabledSettings.Add(entry);
                            break;
                        case AdvancedOption.OptionType.Enabled_Ultra:
                            ultraEnabledSettings.Add(entry);
                            break;
                    }
            }

            // Set the "Quality Dropdown" with Low, Medium, High, Ultra, Custom
            InitQualityDropdown();

            // Updates based on the advanced options dropdown settings
            SetQualityDropdown();
            // Any change of the quality dropdown pushes its preset into the advanced rows.
            qualityDropdown.onValueChanged.AddListener((int n) =>
            {
                UpdateAdvancedSettingsDropdownValues();
            });

            // gamma
            gammaSlider.Value = (int)(playerSettings.gamma * 100.0f);

            // Resolutions available
            showUnsupportedResolutions = playerSettings.showUnsupportedResolutions;

            // Windowed Mode update
            UpdateWindowedOptions(playerSettings.windowed);

            // Monitor options update
            monitorDropdown.onValueChanged.AddListener(OnMonitorDropdownChanged);

            noUrbanCarsToggle.SetState(playerSettings.disableUrbanBiomeCars ? ButtonState.Selected : ButtonState.Enabled);
            
            // Called again after the windowed and monitor setup and before the preset is pushed
            // into the rows.
            SetQualityDropdown();

            // Gets them all Enabled or disabled, saved in local properties
            UpdateAdvancedSettingsDropdownValues();

            ForceRefreshImmediate();

            // The snapshot is taken last, after every widget holds its initial value, so later
            // edits count as unsaved changes.
            originalVideoSettings = new Dictionary<string, int>();
            CacheSettingsInternal(VideoSettingsModule.originalVideoSettings);

            // With this command-line argument the full-screen monitor option is hidden.
            if(Environment.GetCommandLineArgs().Contains("-window-mode=exclusive"))
            {
                fullScreenMonitorOption.SetActive(false);
            }
        }
        
        /// <summary>
        /// The order LOW, MEDIUM, HIGH, ULTRA, CUSTOM fixes the indices that the code casts to and
        /// from OverallQuality.
        /// </summary>
        void InitQualityDropdown()
        {
            List<string> qualityProfiles = new List<string>()
                    { "LOW",
                    "MEDIUM",
                    "HIGH",
                    "ULTRA",
                    strCustom};
            qualityDropdown.ClearOptions();
            qualityDropdown.AddOptions(qualityProfiles);
        }

        /// <summary>
        /// Returns distinct "width x height" strings: the supported list when unsupported sizes are
        /// hidden and that list has more than two entries, and every display resolution otherwise.
        /// </summary>
        List<string> GetSupportedResolutionStrings()
        {
            List<string> res = new List<string>();
            if (!showUnsupportedResolutions)
            {
                AdvancedGraphicsSettings.NameToDisplayNumber(playerSettings.monitorNumber);
                List<Resolution> supportedResolutions = AdvancedGraphicsSettings.GetSupportedResolutions();
                // With two or fewer supported sizes it falls through to the full display list.
                if (supportedResolutions != null && supportedResolutions.Count > 2)
                {
                    return supportedResolutions.ConvertAll(x => AdvancedGraphicsSettings.GetResolutionString(x.width, x.height)).Distinct().ToList();
                }
            }

            // Only width and height are formatted, so resolutions differing only in refresh rate
            // collapse into one string.
            foreach (Resolution r in Screen.resolutions)
            {
                string possibleNewResString = AdvancedGraphicsSettings.GetResolutionString(r.width, r.height);
                // Find returns null when the string is not yet in the list, so each size is added
                // once.
                if (string.IsNullOrEmpty(res.Find(x => string.Compare(x, possibleNewResString) == 0))) res.Add(possibleNewResString);
            }
            return res;
        }

        /// <summary>
        /// Saves the widgets, and sends a graphics-settings analytics report only if something had
        /// changed.
        /// </summary>
        public void ApplySettings()
        {
            // Checked before saving, because after SaveSettings the stored values match the
            // widgets.
            bool changeReporting = HasUnsavedChanges();
            SaveSettings();
            if (changeReporting) BattleTech.Network.Services.BattleTechAPI.Analytics.ReportGraphicsSettings();
        }
        
        public void ToggleUnsupportedRes()
        {
            UpdateResolutionOptions();
        }

        /// <summary>
        /// Rebuilds the resolution list and keeps the current selection by text when it is still
        /// offered; otherwise it selects the saved resolution.
        /// </summary>
        private void UpdateResolutionOptions()
        {
            string res = resolutionsDropdown.selectedOption.text;
            // Update the resolution settings
            List<string> resolutionStrings = GetSupportedResolutionStrings();
            // The selected text is read before the options are cleared, because clearing loses it.
            int selectedIndex = resolutionStrings.IndexOf(res);
            resolutionsDropdown.ClearOptions();
            resolutionsDropdown.AddOptions(resolutionStrings);
            if (selectedIndex != -1)
            {
                resolutionsDropdown.value = selectedIndex;
            }
            else
            {
                // If the current resolution is no longer valid, try to revert back to
                // the previously saved resolution string
                selectedIndex = resolutionStrings.IndexOf(playerSettings.resolution);
                // Falls back to the stored resolution when the previous choice left the list, for
                // example after hiding unsupported sizes.
                resolutionsDropdown.value = selectedIndex;
            }
        }
        
        /// <summary>
        /// If the monitor or windowed cases change it, monitor the response and make sure
        /// that the monitor setting is applied so your settings are in sync
        /// </summary>
        /// <param name="updated"></param>
        private void OnMonitorDropdownChanged(int updated)
        {
            // Each monitor choice saves and applies all video settings at once, not just the
            // monitor.
            ApplySettings();
        }

        /// <summary>
        /// Removes the monitor listener, empties the row lists and returns every row to the pool,
        /// leaving the module ready for a new Init.
        /// </summary>
        public override void OnPooled()
        {
            base.OnPooled();
            monitorDropdown.onValueChanged.RemoveListener(OnMonitorDropdownChanged);
            advancedOptionsSettings.Clear();
            mediumEnabledSettings.Clear();
            highEnabledSettings.Clear();
            ultraEnabledSettings.Clear();
            qualityOptionsPool.PoolAllActive();
            qualityOptionsPool = null;
        }

        /// <summary>
        /// Reentrancy guard shared by SetQualityDropdown, UpdateAdvancedSettingsDropdownValues and
        /// AdvancedSettingsOverallQuality.
        /// </summary>
        private bool updatingOverallQuality = false;
        /// <summary>
        /// Selects the stored overall quality in the quality dropdown; a stored CUSTOM maps to the
        /// CUSTOM entry, and an unknown name leaves the selection unchanged.
        /// </summary>
        private void SetQualityDropdown()
        {
            if (updatingOverallQuality)
            {
                return;
            }
            string optionToSelect = playerSettings.advancedSettings.CurrentOverallQuality == AdvancedGraphicsSettings.OverallQuality.CUSTOM ? strCustom : playerSettings.advancedSettings.CurrentOverallQuality.ToString();
            int index = DropdownIndexOfStringValue(qualityDropdown, optionToSelect);
            if (index != -1)
            {
                qualityDropdown.value = index;
            }
        }

        /// <summary>
        /// Pushes the selected preset into the advanced rows, or for CUSTOM restores each row from
        /// its option's stored index.
        /// </summary>
        private void UpdateAdvancedSettingsDropdownValues()
        {
            if (updatingOverallQuality)
            {
                return;
            }
            updatingOverallQuality = true;
            // The selected entry's text, compared with the strings InitQualityDropdown added.
            var qualityEnabledOption = qualityDropdown.options[qualityDropdown.value].localizableText.ToString(false);
            if (qualityEnabledOption == strCustom)
            {
                for (int i = 0; i < advancedOptionsSettings.Count; ++i)
                {
                    var entry = advancedOptionsSettings[i];
                    var option = advancedOptions[i];
                    // The stored index is clamped to the row's range before lookup, so an index of
                    // 5 on a three-choice row selects its last choice, HIGH.
                    entry.dropdown.value = DropdownIndexOfStringValue(entry.dropdown, option.options[Mathf.Clamp(option.value, 0, option.options.Count - 1)]);
                }
            }
            else
            {
                foreach (var entry in advancedOptionsSettings)
                {
                    // Four-choice rows take the preset name directly. Three-choice rows have no
                    // ULTRA, so an ULTRA preset selects HIGH in them.
                    if (entry.dropdown.options.Count > 3)
                    {
                        entry.dropdown.value = DropdownIndexOfStringValue(entry.dropdown, qualityEnabledOption);
                    }
                    else if (entry.dropdown.options.Count > 2)
                    {
                        string option = qualityEnabledOption == "ULTRA" ? "HIGH" : qualityEnabledOption;
                        entry.dropdown.value = DropdownIndexOfStringValue(entry.dropdown, option);
                    }
                    else if (qualityEnabledOption == "LOW")
                    {
                        // At LOW every two-choice row is set to DISABLED, VSYNC included; the
                        // other presets set two-choice rows only through the tier lists below.
                        entry.dropdown.value = DropdownIndexOfStringValue(entry.dropdown, strDisabled);
                    }
                }
                // MEDIUM enables only medium-tier rows, HIGH adds high-tier rows, and ULTRA
                // enables all three tiers.
                if (qualityEnabledOption == "MEDIUM")
                {
                    foreach (var entry in mediumEnabledSettings)
                    {
                        entry.dropdown.value = DropdownIndexOfStringValue(entry.dropdown, strEnabled);
                    }
                    foreach (var entry in highEnabledSettings)
                    {
                        entry.dropdown.value = DropdownIndexOfStringValue(entry.dropdown, strDisabled);
                    }
                    foreach (var entry in ultraEnabledSettings)
                    {
                        entry.dropdown.value = DropdownIndexOfStringValue(entry.dropdown, strDisabled);
                    }
                }
                else if (qualityEnabledOption == "HIGH")
                {
                    foreach (var entry in mediumEnabledSettings)
                    {
                        entry.dropdown.value = DropdownIndexOfStringValue(entry.dropdown, strEnabled);
                    }
                    foreach (var entry in highEnabledSettings)
                    {
                        entry.dropdown.value = DropdownIndexOfStringValue(entry.dropdown, strEnabled);
                    }
                    foreach (var entry in ultraEnabledSettings)
                    {
                        entry.dropdown.value = DropdownIndexOfStringValue(entry.dropdown, strDisabled);
                    }
                }
                else if (qualityEnabledOption == "ULTRA")
                {
                    foreach (var entry in mediumEnabledSettings)
                    {
                        entry.dropdown.value = DropdownIndexOfStringValue(entry.dropdown, strEnabled);
                    }
                    foreach (var entry in highEnabledSettings)
                    {
                        entry.dropdown.value = DropdownIndexOfStringValue(entry.dropdown, strEnabled);
                    }
                    foreach (var entry in ultraEnabledSettings)
                    {
                        entry.dropdown.value = DropdownIndexOfStringValue(entry.dropdown, strEnabled);
                    }
                }
            }
            updatingOverallQuality = false;
        }        

        /// <summary>
        /// Rebuilds the monitor choices for the window mode and selects the stored monitor when its
        /// name is among them.
        /// </summary>
        private void SetTargetMonitorOptions(bool windowed)
        {
            monitorDropdown.ClearOptions();
            List<string> targetMonitorOptions = new List<string>();
            if (windowed)
            {
                targetMonitorOptions.Add(Strings.T("WINDOWED"));
            }
            else
            {
                // Displays beyond the known monitor names are listed as UNSUPPORTED, keeping the
                // indices aligned with display order.
                for (int i = 0; i < Display.displays.Length; ++i)
                {
                    if (i < AdvancedGraphicsSettings.MonitorNames.Length)
                    {
                        targetMonitorOptions.Add(Strings.T(AdvancedGraphicsSettings.MonitorNames[i]));
                    }
                    else
                    {
                        targetMonitorOptions.Add(Strings.T("UNSUPPORTED"));
                    }
                }
            }
            monitorDropdown.AddOptions(targetMonitorOptions);

            // Matched against the translated texts just added; when no match is found, the
            // previous index is kept.
            int targetIndex = targetMonitorOptions.IndexOf(playerSettings.monitorNumber);
            if (targetIndex != -1)
            {
                monitorDropdown.value = targetIndex;
            }

            // Windowed mode leaves a single WINDOWED entry and locks the dropdown.
            monitorDropdown.enabled = !windowed;
        }

        /// <summary>
        /// Refreshes the resolution and monitor lists for the given mode and sets the windowed
        /// toggle to match. The mode is only switched when apply is true.
        /// </summary>
        private void UpdateWindowedOptions(bool windowed, bool apply = false)
        {
            // The toggle is disabled while the lists are rebuilt and then set to its final state.
            windowedToggle.SetState(ButtonState.Disabled);
            UpdateResolutionOptions();
            SetTargetMonitorOptions(windowed);
            windowedToggle.SetState(windowed ? ButtonState.Selected : ButtonState.Enabled, true);

            // Only the windowed-toggle button and UncacheSettingsInternal pass apply, so Init and
            // Update resync the widgets without changing the window.
            if (apply) ApplyWindowedMode(windowed);
        }

        /// <summary>
        /// Builds the advanced options from the stored settings, each with a setter that writes its
        /// index back.
        /// </summary>
        void InitAdvancedOptions()
        {
            var qualityOptions = new string[] { "LOW", "MEDIUM", "HIGH"};
            var qualityOptionsWithUltra = new string[] { "LOW", "MEDIUM", "HIGH", "ULTRA" };
            var enabledOptions = new string[] { strDisabled, strEnabled };
            // Keep the eight multi-level options first: AdvancedSettingsOverallQuality reads rows
            // by position up to the count of rows with more than two choices. Names double as
            // cache keys and as the title text used to find an option, so they must stay unique.
            advancedOptions = new List<AdvancedOption>
                {
                    new AdvancedOption(AdvancedOption.OptionType.Value, "TERRAIN QUALITY", playerSettings.advancedSettings.TerrainQuality, (value)=>{ playerSettings.advancedSettings.TerrainQuality = value; }, qualityOptions),
                    new AdvancedOption(AdvancedOption.OptionType.Value, "TREE QUALITY", playerSettings.advancedSettings.TreeQuality, (value)=>{ playerSettings.advancedSettings.TreeQuality = value; }, qualityOptions),
                    new AdvancedOption(AdvancedOption.OptionType.Value, "MESH QUALITY", playerSettings.advancedSettings.MeshQuality, (value)=>{ playerSettings.advancedSettings.MeshQuality = value; }, qualityOptions),
                    new AdvancedOption(AdvancedOption.OptionType.Value, "LIGHTING QUALITY", playerSettings.advancedSettings.LightingQuality, (value)=>{ playerSettings.advancedSettings.LightingQuality = value; }, qualityOptionsWithUltra),
                    new AdvancedOption(AdvancedOption.OptionType.Value, "SHADOW QUALITY", playerSettings.advancedSettings.ShadowQuality, (value)=>{ playerSettings.advancedSettings.ShadowQuality = value; }, qualityOptionsWithUltra),
                    new AdvancedOption(AdvancedOption.OptionType.Value, "TEXTURE QUALITY", playerSettings.advancedSettings.TextureQuality, (value)=>{ playerSettings.advancedSettings.TextureQuality = value; }, qualityOptions),
                    new AdvancedOption(AdvancedOption.OptionType.Value, "EFFECTS QUALITY", playerSettings.advancedSettings.EffectsQuality, (value)=>{ playerSettings.advancedSettings.EffectsQuality = value; }, qualityOptionsWithUltra),
                    new AdvancedOption(AdvancedOption.OptionType.Value, "BLOOM QUALITY", playerSettings.advancedSettings.BloomQuality, (value)=>{ playerSettings.advancedSettings.BloomQuality = value; }, qualityOptions),
                    new AdvancedOption(AdvancedOption.OptionType.Enabled_Medium, "AMBIENT OCCLUSION", playerSettings.advancedSettings.AmbientOcclusionEnabled, (value)=>{ playerSettings.advancedSettings.AmbientOcclusionEnabled = value; }, enabledOptions),
                    new AdvancedOption(AdvancedOption.OptionType.Enabled_Medium, "HIGH QUALITY UI", playerSettings.advancedSettings.HighQualityUIEnabled, (value)=>{ playerSettings.advancedSettings.HighQualityUIEnabled = value; }, enabledOptions),
                    new AdvancedOption(AdvancedOption.OptionType.Enabled_High, "ANTIALIASING", playerSettings.advancedSettings.AntialiasingEnabled, (value)=>{ playerSettings.advancedSettings.AntialiasingEnabled = value; }, enabledOptions),
                    new AdvancedOption(AdvancedOption.OptionType.Enabled_High, "MOTION BLUR", playerSettings.advancedSettings.MotionBlurEnabled, (value)=>{ playerSettings.advancedSettings.MotionBlurEnabled = value; }, enabledOptions),
                    new AdvancedOption(AdvancedOption.OptionType.Enabled_Ultra, "REFLECTION", playerSettings.advancedSettings.ReflectionEnabled, (value)=>{ playerSettings.advancedSettings.ReflectionEnabled = value; }, enabledOptions),
                    new AdvancedOption(AdvancedOption.OptionType.Enabled_Manual, "VSYNC", playerSettings.advancedSettings.VsyncEnabled, (value)=>{ playerSettings.advancedSettings.VsyncEnabled = value; }, enabledOptions),
                };
        }

        /// <summary>
        /// VSync is applied at save time; the lookup needs the option to keep the name "VSYNC",
        /// since Find returns null otherwise.
        /// </summary>
        void SetImmediateAdvancedSettings()
        {
            BTCustomRenderer.SetVSyncQuality(advancedOptions.Find(x => x.name == "VSYNC").value);
        }
        /// <summary>
        /// Finds an option by its text and returns -1 when absent; an option with no localizable
        /// text is treated as an empty string.
        /// </summary>
        int DropdownIndexOfStringValue(ZENVORIA_Dropdown dropdown, string value)
        {

            return dropdown.options.ConvertAll(x => x.localizableText?.ToString(false) ?? "").IndexOf(value);
        }

        /// <summary>
        /// Closes every open dropdown list, the advanced rows included, and returns whether any
        /// list was open before closing.
        /// </summary>
        bool HideAllDropdowns()
        {
            bool wereDropdownsHid = false;
            // Visibility is read before Hide is called, so the result reflects the state before
            // closing.
            wereDropdownsHid |= resolutionsDropdown.DropdownVisible || qualityDropdown.DropdownVisible || monitorDropdown.DropdownVisible;
            resolutionsDropdown.Hide();
            qualityDropdown.Hide();
            monitorDropdown.Hide();

            advancedSettingsContentRoot.GetComponentsInChildren<ZENVORIA_Dropdown>().ToList().ForEach(i =>
                    {
                        wereDropdownsHid |= i.DropdownVisible;
                        i.Hide();
                    });
            return wereDropdownsHid;
        }
        /// <summary>
        /// The Escape key is consumed only when it closed an open dropdown list.
        /// </summary>
        public override bool HandleEscapeKeypress()
        {
            return HideAllDropdowns();
        }

        public override bool HandleEnterKeypress()
        {
            return HideAllDropdowns();
        }

        /// <summary>
        /// Derives the overall preset from the rows: the highest index among rows with more than
        /// two choices, then CUSTOM if any row falls short of that level or a tier row disagrees
        /// with it.
        /// </summary>
        private AdvancedGraphicsSettings.OverallQuality AdvancedSettingsOverallQuality()
        {
            // Rows with more than two choices are the quality rows; two-choice DISABLED/ENABLED
            // rows are left out of this level.
            var advancedQualityEntries = advancedOptionsSettings.FindAll((x) => x.dropdown.options.Count > 2);
            int advancedQuality = 0;
            for (int i = 0; i < advancedQualityEntries.Count; ++i)
            {
                // For example, TERRAIN at HIGH (2) and LIGHTING at ULTRA (3) give a level of 3,
                // which is ULTRA.
                advancedQuality = Math.Max(advancedQuality, advancedOptionsSettings[i].dropdown.value);
            }
            AdvancedGraphicsSettings.OverallQuality quality = (AdvancedGraphicsSettings.OverallQuality)advancedQuality;
            
            // While the guard is up, for example during a row's change listener, the level is
            // returned without the CUSTOM checks below.
            if (updatingOverallQuality)
            {
                return quality;
            }

            // Most and least restrictive, to find if it is custom for the overall quality selected
            for (int i = 0; i < advancedQualityEntries.Count; ++i)
            {
                // Each row must reach the level, capped at its own top index. At ULTRA (3), a
                // three-choice row is capped at 2, so HIGH passes and MEDIUM (1) makes the result
                // CUSTOM.
                if(Math.Min(advancedOptionsSettings[i].dropdown.options.Count - 1, advancedQuality) > advancedOptionsSettings[i].dropdown.value)
                {
                    return AdvancedGraphicsSettings.OverallQuality.CUSTOM;
                }
            }

            // Tier rows must be on (index 1) for every tier up to the level and off (index 0)
            // above it; any mismatch gives CUSTOM.
            switch (quality)
            {
                case AdvancedGraphicsSettings.OverallQuality.LOW:
                    {
                        foreach (var entry in mediumEnabledSettings)
                        {
                            if (entry.dropdown.value > 0)
                            {
                                return AdvancedGraphicsSettings.OverallQuality.CUSTOM;
                            }
                        }
                        foreach (var entry in highEnabledSettings)
                        {
                            if (entry.dropdown.value > 0)
                            {
                                return AdvancedGraphicsSettings.OverallQuality.CUSTOM;
                            }
                        }
                        foreach (var entry in ultraEnabledSettings)
                        {
                            if (entry.dropdown.value > 0)
                            {
                                return AdvancedGraphicsSettings.OverallQuality.CUSTOM;
                            }
                        }
                        break;
                    }
                case AdvancedGraphicsSettings.OverallQuality.MEDIUM:
                    {
                        foreach (var entry in mediumEnabledSettings)
                        {
                            if (entry.dropdown.value < 1)
                            {
                                return AdvancedGraphicsSettings.OverallQuality.CUSTOM;
                            }
                        }
                        foreach (var entry in highEnabledSettings)
                        {
                            if (entry.dropdown.value > 0)
                            {
                                return AdvancedGraphicsSettings.OverallQuality.CUSTOM;
                            }
                        }
                        foreach (var entry in ultraEnabledSettings)
                        {
                            if (entry.dropdown.value > 0)
                            {
                                return AdvancedGraphicsSettings.OverallQuality.CUSTOM;
                            }
                        }
                        break;
                    }
                case AdvancedGraphicsSettings.OverallQuality.HIGH:
                    {
                        foreach (var entry in mediumEnabledSettings)
                        {
                            if (entry.dropdown.value < 1)
                            {
                                return AdvancedGraphicsSettings.OverallQuality.CUSTOM;
                            }
                        }
                        foreach (var entry in highEnabledSettings)
                        {
                            if (entry.dropdown.value < 1)
                            {
                                return AdvancedGraphicsSettings.OverallQuality.CUSTOM;
                            }
                        }
                        foreach (var entry in ultraEnabledSettings)
                        {
                            if (entry.dropdown.value > 0)
                            {
                                return AdvancedGraphicsSettings.OverallQuality.CUSTOM;
                            }
                        }
                        break;
                    }
                case AdvancedGraphicsSettings.OverallQuality.ULTRA:
                    {
                        foreach (var entry in mediumEnabledSettings)
                        {
                            if (entry.dropdown.value < 1)
                            {
                                return AdvancedGraphicsSettings.OverallQuality.CUSTOM;
                            }
                        }
                        foreach (var entry in highEnabledSettings)
                        {
                            if (entry.dropdown.value < 1)
                            {
                                return AdvancedGraphicsSettings.OverallQuality.CUSTOM;
                            }
                        }
                        foreach (var entry in ultraEnabledSettings)
                        {
                            if (entry.dropdown.value < 1)
                            {
                                return AdvancedGraphicsSettings.OverallQuality.CUSTOM;
                            }
                        }
                        break;
                    }
            }

            return quality;
        }

        /// <summary>
        /// One advanced graphics option: its tier type, display name, current dropdown index,
        /// choice texts and a setter that writes the index into the player's settings.
        /// </summary>
        private class AdvancedOption
        {
            public enum OptionType
            {
                Value,
                Enabled_Medium,
                Enabled_High,
                Enabled_Ultra,
                Enabled_Manual
            }
        
            public OptionType optionType;
            public string name;
            public int value;
            public List<string> options;
            /// <summary>
            /// Invoked by SetValue only; constructing the option does not write to the settings.
            /// </summary>
            Action<int> setValue;

            public AdvancedOption(OptionType optionType, string name, int value, Action<int> setValue, params string[] options)
            {
                this.optionType = optionType;
                this.name = name;
                this.value = value;
                this.setValue = setValue;
                this.options = new List<string>(options);
            }

            /// <summary>
            /// Updates the held index and writes it to the setting.
            /// </summary>
            public void SetValue(int value)
            {
                this.value = value;
                setValue?.Invoke(value);
            }

            /// <summary>
            /// Tells whether this option's index fits an overall quality index in the 0 to 4 range
            /// that SaveSettings uses.
            /// </summary>
            public bool MeetsOverallQuality(int overallQuality)
            {
                // A value of 99 and every manual option pass unconditionally.
                if (overallQuality == 99 || optionType == OptionType.Enabled_Manual)
                {
                    return true;
                }
                switch (optionType)
                {
                    case OptionType.Value:
                        {
                            // Low High Medium all list a Low Med High as their dropdown values in that order Ultra clips to match
                            if (overallQuality < (int)AdvancedGraphicsSettings.OverallQuality.ULTRA)
                            {
                                // Below ULTRA the index must equal the quality, since the choices
                                // start LOW, MEDIUM, HIGH.
                                return value == overallQuality;
                            }
                            // At ULTRA or CUSTOM the option must be at its last choice: index 2
                            // for a three-choice option and 3 for a four-choice one.
                            return value == options.Count - 1;
                        }
                    // Ultra-tier options must be on only at ULTRA and off at every other level.
                    case OptionType.Enabled_Ultra:
                        if (overallQuality == (int)AdvancedGraphicsSettings.OverallQuality.ULTRA)
                        {
                            return value == 1;
                        }
                        return value == 0;
                    // High-tier options must be on at HIGH and ULTRA; medium-tier options below
                    // must also be on at MEDIUM.
                    case OptionType.Enabled_High:
                        if (overallQuality == (int)AdvancedGraphicsSettings.OverallQuality.HIGH || overallQuality == (int)AdvancedGraphicsSettings.OverallQuality.ULTRA)
                        {
                            return value == 1;
                        }
                        return value == 0;
                    case OptionType.Enabled_Medium:
                        if (overallQuality == (int)AdvancedGraphicsSettings.OverallQuality.MEDIUM || overallQuality == (int)AdvancedGraphicsSettings.OverallQuality.HIGH || overallQuality == (int)AdvancedGraphicsSettings.OverallQuality.ULTRA)
                        {
                            return value == 1;
                        }
                        return value == 0;
                    default:
                        {
                            Debug.LogWarning($"Testing Overall Quality {overallQuality} vs Value {this.name}={this.value} and OptionType {this.optionType} was not handled");
                            return false;
                        }
                }
            }
        }
    }
}
