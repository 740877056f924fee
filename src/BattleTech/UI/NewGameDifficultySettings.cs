/*
 * Hosts the difficulty-settings screen for a new game. SetData shows the warning for the chosen
 * mode, records whether the settings are for a new campaign, opens a
 * SimGameDifficultySettingsModule through ShowModule, and dims the background with the fader. Save
 * writes the child module's settings and the user settings, closes the screen, and then runs the
 * callback given to SetSaveCallback. Exit closes without saving, and Revert asks the child to
 * revert its changes. The Enter key maps to Save and Escape maps to Exit. _activeModule holds the
 * child that is shown, or null when there is none.
 */
using BattleTech.Data;
using BattleTech.Save;
using ZENVORIA;
using System;
using UnityEngine;
using UnityEngine.Serialization;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_newGameDifficultyMenu")]
    public class NewGameDifficultySettings : UIModule
    {
        private SimGameDifficultySettingsModule _activeModule;

        [SerializeField]
        private GameObject careerModeWarning;

        [SerializeField]
        private GameObject campaignModeWarning;

        private Action saveGameCallback;

        /// <summary>
        /// True when SetData was called with isCareer false. ShowModule passes it to each child
        /// through SetPregameCampaignMode, and OnPooled resets it.
        /// </summary>
        private bool isNewCampaignSettings;

        public void SetData(bool isCareer)
        {
            this.careerModeWarning.SetActive(isCareer);
            this.campaignModeWarning.SetActive(!isCareer);
            // Set before ShowModule so the new child receives the right mode.
            this.isNewCampaignSettings = !isCareer;
            ShowModule<SimGameDifficultySettingsModule>();
            this.FadeTheFader(true);
        }

        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);
            switch (button)
            {
                case "Exit":
                    Back();
                    break;

                case "Revert":
                    if (HasUnsavedChanges())
                    {
                        CancelChanges();
                    }

                    break;

                case "Save":
                    if (_activeModule != null)
                    {
                        _activeModule.SaveSettings();
                    }
                    // User settings are saved even when no child module is shown.
                    ActiveOrDefaultSettings.SaveUserSettings();
                    // Close runs before the callback, so the callback starts with this screen
                    // already pooled.
                    this.Close();
                    if (this.saveGameCallback != null)
                    {
                        this.saveGameCallback();
                    }
                    break;
            }
        }

        private void Back()
        {
            Close();
        }

        /// <summary>
        /// Expects a child module to be shown. The child is pooled and _activeModule is set to null
        /// before Pool, so OnPooled finds no child and does not pool it a second time.
        /// </summary>
        private void Close()
        {
            _activeModule.CachePosition();
            _activeModule.Pool(false);
            _activeModule = null;
            Pool();
        }

        public void SetSaveCallback(Action cb)
        {
            this.saveGameCallback = cb;
        }
        
        public override bool HandleEnterKeypress()
        {
            this.ReceiveButtonPress("Save");
            return true;
        }

        public override bool HandleEscapeKeypress()
        {
            this.ReceiveButtonPress("Exit");
            return true;
        }

        private bool HasUnsavedChanges()
        {
            return _activeModule != null && _activeModule.HasUnsavedChanges();
        }

        /// <summary>
        /// Caches the settings of the current child and hides it, then gets or creates the
        /// requested module. Cached settings are restored, then the campaign mode is applied, then
        /// the settings are initialized, and only after that is the module made visible and stored
        /// as the child.
        /// </summary>
        public void ShowModule<TModule>() where TModule : SimGameDifficultySettingsModule
        {
            if (_activeModule != null)
            {
                _activeModule.CacheSettings();
                _activeModule.Visible = false;
                _activeModule = null;
            }
            TModule orCreateUIModule = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<TModule>("", true);
            orCreateUIModule.UncacheSettings();
            orCreateUIModule.SetPregameCampaignMode(this.isNewCampaignSettings);
            orCreateUIModule.InitSettings();
            orCreateUIModule.Visible = true;
            _activeModule = orCreateUIModule;
        }

        public void CancelChangesThenPool()
        {
            CancelChanges();
            Close();
        }

        public void CancelChanges()
        {
            if (_activeModule != null)
            {
                _activeModule.RevertSettings();
            }
        }

        /// <summary>
        /// The fader is cleared first. A child still present, for example when this screen is
        /// pooled without Close, is pooled here, and the mode flag is reset.
        /// </summary>
        public override void OnPooled()
        {
            this.FadeTheFader(false);
            base.OnPooled();
            if (_activeModule != null)
            {
                _activeModule.Pool(false);
            }
            this.isNewCampaignSettings = false;
            _activeModule = null;
        }

        private void FadeTheFader(bool on)
        {
            // true selects the half-black fade color, and false selects the fade to clear.
            UIColorRef fadeColorRef = !on ? LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToClear : LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToHalfBlack;
            LazySingletonBehavior<UIManager>.Instance.FaderController.SetFaderColor(fadeColorRef, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.UIRoot, on);
        }
    }
}
