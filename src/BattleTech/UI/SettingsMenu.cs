/*
 * Hosts the settings screen, where the navigation buttons swap a single visible module in the
 * center panel. Each module shown is initialized once and kept in a list until the menu is pooled.
 * Save, revert and exit act on every module in that list plus the language and date format
 * selectors. The selectors only count while no game is running; in a game they are covered by
 * overlays with explanatory tooltips. Saving writes the user settings and closes, exiting with
 * pending changes asks before discarding them, and closing caches module positions and pools the
 * modules and then the menu itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.UI.TMProWrapper;
using BattleTech.UI.Tooltips;
using ZENVORIA;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Localize;
using BattleTech.Save;
using BattleTech.Save.Test;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_settingsMenu")]
    public class SettingsMenu : UIModule
    {
        //Top bar
        [SerializeField] private LocalizableText currentModuleTitle;

        //Left bar
        [SerializeField] private ZENVORIARadioSet navSet;
        /// <summary>
        /// Shown together with the difficulty button being disabled.
        /// </summary>
        [SerializeField] private GameObject difficultyButtonOverlay;
        [SerializeField] private ZENVORIAButton difficultyButton;

        //Control settings overlays This may require abstraction for more widespread use
        [SerializeField] private DateFormatSelect dateFormatSelection;
        /// <summary>
        /// Shown while in a game to block date format changes; its tooltip explains why.
        /// </summary>
        [SerializeField] private GameObject dateFormatOverlay;
        [SerializeField] private ZENVORIATooltip datFormatOverlayTooltip;
        [SerializeField] private LanguageSelect languageSelection;
        [SerializeField] private GameObject languageOverlay;
        [SerializeField] private ZENVORIATooltip langOverlayTooltip;
        [SerializeField] private LocalizableText privacyPolicyLink;

        //Module content
        private List<ISettingsModule> _modules = new List<ISettingsModule>();
        /// <summary>
        /// The one module currently visible, and the target of Restore Defaults.
        /// </summary>
        private ISettingsModule _activeModule;

        //Shortcuts
        private ApplicationConstants appConstants
        {
            get { return LazySingletonBehavior<UnityGameInstance>.Instance.Game.ApplicationConstants; }
        }

        private bool InGame
        {
            // True during combat, or in a simulation that is not in debug mode; a debug simulation
            // outside combat counts as not in game.
            get { return (UnityGameInstance.BattleTechGame.Simulation != null && !UnityGameInstance.BattleTechGame.Simulation.DebugMode) || UnityGameInstance.BattleTechGame.Combat != null; }
        }

        public override void OnAddedToHierarchy()
        {
            base.OnAddedToHierarchy();
            //Default Game module
            ShowModule<GameSettingsModule>();

            //Difficulty button check
            var game = UnityGameInstance.BattleTechGame;

            // Difficulty can only be changed from a simulation outside combat; with no simulation,
            // or during combat, the button is disabled.
            if (game.Simulation == null)
            {
                difficultyButtonOverlay.SetActive(true);
                difficultyButton.SetState(ButtonState.Disabled, false);
            }
            else if (game.Combat != null)
            {
                difficultyButtonOverlay.SetActive(true);
                difficultyButton.SetState(ButtonState.Disabled, false);
            }
            else
            {
                difficultyButtonOverlay.SetActive(false);
                difficultyButton.SetState(ButtonState.Enabled, false);
            }

            //Language Selection //Date Format Selection
            if (InGame && languageSelection != null)
            {
                SetLanguageOverlayTooltip();
                languageOverlay.SetActive(true);
            }
            else if(languageSelection != null)
            {
                languageOverlay.SetActive(false);
                // Only initialized outside a game; in a game the selector is left behind the
                // overlay.
                languageSelection.Initialize();
            }

            if (InGame && dateFormatSelection != null)
            {
                SetDateFormatOverlayTooltip();
                dateFormatOverlay.SetActive(true);
            }
            else if (dateFormatSelection != null)
            {
                dateFormatOverlay.SetActive(false);
                dateFormatSelection.Initialize();
            }

            // Wraps the text in a link tagged PrivacyURL.
            privacyPolicyLink.SetText("<link=\"PrivacyURL\">{0}</link>", "Privacy Policy");
        }

        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);
            switch (button)
            {
                //Navigation within settings
                case "Audio":
                    ShowModule<AudioSettingsModule>();
                    break;
                case "Controls":
                    ShowModule<ControlSettingsModule>();
                    break;
                case "Keybindings":
                    ShowModule<KeybindingMenu>();
                    break;
                case "Game":
                    ShowModule<GameSettingsModule>();
                    break;
                case "Multiplayer":
                    ShowModule<MultiplayerSettingsModule>();
                    break;
                case "Privacy":
                    ShowModule<PrivacySettingsModule>();
                    break;
                case "Video":
                    ShowModule<VideoSettingsModule>();
                    break;
                case "Difficulty":
                    ShowModule<SimGameDifficultySettingsModule>();
                    break;
                case "Revert":
                    // With nothing changed, Revert does nothing; otherwise Confirm reverts every
                    // visited module and the selectors.
                    if (HasUnsavedChanges())
                    {
                        GenericPopupBuilder.Create(GenericPopupType.Warning,
                            "There are unsaved changes. Would you like to discard them?")
                        .AddButton("Cancel", null, true)
                        .AddButton("Confirm", CancelChanges, true)
                        .CancelOnEscape()
                        .IsNestedPopupWithBuiltInFader()
                        .Render();
                    }
                    break;
                case "Exit":
                    Exit();
                    break;
                case "Save":
                    // Only modules with unsaved changes are saved, and those are also cached and
                    // pooled here.
                    foreach (ISettingsModule module in _modules)
                    {
                        if (module.HasUnsavedChanges())
                        {
                            module.SaveSettings();
                            module.CachePosition();
                            module.Pool(true);
                        }
                    }
                
                    // The selectors are saved only outside a game, matching when they can be
                    // edited.
                    if (dateFormatSelection != null && !InGame)
                    {
                        dateFormatSelection.Save();
                    }

                    if (languageSelection != null && !InGame)
                    {
                        languageSelection.Save();
                    }

                    // Persists the user settings after the module saves above.
                    ActiveOrDefaultSettings.SaveUserSettings();
                    Close();
                    break;
                    case "Restore Defaults":
                    // Confirm calls DefaultSettings on the visible module only; the other modules
                    // are untouched.
                    GenericPopupBuilder.Create(GenericPopupType.Warning,
                        Strings.T("Restore the default settings for {0}?  This will save these changes.",
                            _activeModule.Name.ToLower()))
                        .AddButton("Cancel", null, true)
                        .AddButton("Confirm", _activeModule.DefaultSettings, true)
                        .CancelOnEscape()
                        .IsNestedPopupWithBuiltInFader()
                        .Render();
                    break;
                case "Privacy Policy":
                    // Opens the constant's raw URL, while the privacy module opens the processed
                    // one.
                    Application.OpenURL(appConstants.PrivacyURL);
                    break;
            }
        }

        //Does a popup confirm if anything has changed
        private void Exit()
        {
            // Pending changes ask before discarding; Confirm reverts and closes, and Cancel leaves
            // the menu open.
            if (HasUnsavedChanges())
            {
                GenericPopupBuilder.Create(GenericPopupType.Warning,
                        "There are unsaved changes. Would you like to discard them?")
                    .AddButton("Cancel", null, true)
                    .AddButton("Confirm", CancelChangesThenPool, true)
                    .IsNestedPopupWithBuiltInFader()
                    .CancelOnEscape()
                    .Render();
            }
            else
            {
                Close();
            }
        }

        //Pools the modules and runs the animation
        private void Close()
        {
            foreach (SettingsModule module in _modules)
            {
                // Unity's null check skips modules whose objects have been destroyed.
                if (module)
                {
                    // Each module's position is cached before it is pooled.
                    module.CachePosition();
                    module.Pool(false);
                }
            }
            // The menu itself is pooled after its modules.
            Pool(false);
        }

        private void SetLanguageOverlayTooltip()
        {
            // A missing tooltip reference is logged and skipped, so the overlay still shows.
            if (langOverlayTooltip == null)
            {
                Debug.LogError("Language Overlay Tooltip is Null in Main Menu Settings");
                return;
            }

            Localize.Text header = new Localize.Text("Language Selection Disabled");
            Localize.Text detail = new Localize.Text("Language Selection is disabled while in game, return to the Main Menu to change Language");

            BaseDescriptionDef description = new BaseDescriptionDef("LangOverlay", header.ToString(true), detail.ToString(true), null);

            langOverlayTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(description));
        }

        private void SetDateFormatOverlayTooltip()
        {
            if (datFormatOverlayTooltip == null)
            {
                Debug.LogError("Date Format Overlay Tooltip is Null in Main Menu Settings");
                return;
            }

            Localize.Text header = new Localize.Text("Date Format Selection Disabled");
            Localize.Text detail = new Localize.Text("Date Format Selection is disabled while in game, return to the Main Menu to change Date Format");

            BaseDescriptionDef description = new BaseDescriptionDef("DateFormOverlay", header.ToString(true), detail.ToString(true), null);

            datFormatOverlayTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(description));
        }

        public override bool HandleEnterKeypress()
        {
            // Dropdowns are hidden before saving so that none stays open over the closing menu; in
            // a game they sit behind overlays and are skipped.
            if (languageSelection != null && !InGame)
            {
                languageSelection.HideDropdown();
            }

            if(dateFormatSelection != null && !InGame)
            {
                dateFormatSelection.HideDropdown();
            }

            // Enter behaves like the Save button.
            ReceiveButtonPress("Save");
            return true;
        }

        public override bool HandleEscapeKeypress()
        {
            if (languageSelection != null && !InGame)
            {
                languageSelection.HideDropdown();
            }
            
            if(dateFormatSelection != null && !InGame)
            {
                dateFormatSelection.HideDropdown();
            }

            // Escape behaves like the Exit button, including the discard prompt.
            ReceiveButtonPress("Exit");
            return true;
        }

        private bool HasUnsavedChanges()
        {
            // Each module reporting changes is also logged by name.
            List<ISettingsModule> list = _modules.FindAll(m => m.HasUnsavedChanges());

            foreach (ISettingsModule settingsModule in list)
            {
                Debug.Log(settingsModule.Name + " reporting unsaved changes");
            }

            // Selector changes only count outside a game, since they cannot be edited in one.
            return list.Count > 0 ||
                (!InGame && languageSelection != null && languageSelection.HasUnsavedChanges()) ||
                (!InGame && dateFormatSelection != null && dateFormatSelection.HasUnsavedChanges());
        }

        /// <summary>
        /// Replaces the center module to display the generic module
        /// </summary>
        /// <typeparam name="TModule"></typeparam>
        public void ShowModule<TModule>() where TModule : UIModule, ISettingsModule
        {
            // CacheSettings runs on the outgoing module before it is hidden, and UncacheSettings
            // runs on the incoming one after it is fetched.
            if (_activeModule != null) //Removes the current module
            {
                _activeModule.CacheSettings();
                _activeModule.Visible = false;
                _activeModule = null;
            }

            //Opens the target module
            TModule module = LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<TModule>("", true);
            module.UncacheSettings();

            //Adds the active module to the stack
            if (_modules.All(m => m.Name != module.Name))
            {
                module.InitSettings();
                _modules.Add(module);
            }

            currentModuleTitle.SetText(module.Name);
            module.Visible = true;
            _activeModule = module;
        }

        public void CancelChangesThenPool()
        {
            // Used by the Exit prompt to discard all edits and then close.
            CancelChanges();
            Close();
        }

        public void CancelChanges()
        {
            foreach (ISettingsModule module in _modules)
            {
                // Reverts every module visited since the last pool, not only the visible one.
                module.RevertSettings();
            }

            if (!InGame && languageSelection != null)
            {
                languageSelection.Revert();
            }

            if (!InGame && dateFormatSelection != null)
            {
                dateFormatSelection.Revert();
            }
        }

        public override void OnPooled()
        {
            base.OnPooled();
            navSet.Reset();
            foreach (ISettingsModule module in _modules)
            {
                // Clearing the list after pooling makes the next opening initialize each module
                // again.
                module.Pool(true);
            }
            _modules.Clear();
            _activeModule = null;
        }

        private void FadeTheFader(bool on)
        {
            // Half black when on, clear when off.
            UIColorRef colorRef =
                on
                    ? LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToHalfBlack
                    : LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToClear;
            LazySingletonBehavior<UIManager>.Instance.FaderController.SetFaderColor(colorRef, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.UIRoot, on);
        }
    }
}
