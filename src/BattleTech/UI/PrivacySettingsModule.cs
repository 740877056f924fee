/*
 * Shows the cloud opt-out flag of the active user settings as a toggle and opens the privacy page
 * from a button. InitSettings loads the flag into the toggle, then starts a coroutine that waits
 * for the application constants to load before storing the processed privacy URL. Save, revert and
 * default keep the toggle and the flag in step, and the unsaved-changes check compares the two.
 */
using System.Collections;
using System.Collections.Generic;
using BattleTech.Save;
using BattleTech.UI.TMProWrapper;
using BattleTech.UI.Tooltips;
using Localize;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_STG_privacyModule")]
    public class PrivacySettingsModule : SettingsModule
    {
        [SerializeField] private HBSDOTweenToggle optOutToggle;

        /// <summary>
        /// Stays null until WaitForDataLoad finishes, which is how the button handler tells loading
        /// apart from ready.
        /// </summary>
        private string privacyURL;

        private UserSettings settings;

        public override string GetName()
        {
            return Strings.T("Privacy");
        }

        public override void InitSettings()
        {
            base.InitSettings();
            settings = ActiveOrDefaultSettings.Settings;
            // Selected stands for opted out, Enabled for opted in.
            optOutToggle.SetState(settings.CloudSettings.optOut ? ButtonState.Selected : ButtonState.Enabled, true);
            StartCoroutine(WaitForDataLoad());
        }

        private IEnumerator WaitForDataLoad()
        {
            ApplicationConstants appConstants = UnityGameInstance.BattleTechGame.ApplicationConstants;

            // Yields one frame at a time until the constants report Loaded.
            while (!appConstants.Loaded)
            {
                yield return null;
            }

            privacyURL = appConstants.ProcessURL(appConstants.PrivacyURL);
        }

        public override void RevertSettings()
        {
            base.RevertSettings();
            optOutToggle.SetState(settings.CloudSettings.optOut ? ButtonState.Selected : ButtonState.Enabled, true);
        }

        public override void DefaultSettings()
        {
            base.DefaultSettings();
            optOutToggle.SetState(ButtonState.Enabled, true);
            // Unlike toggle edits, this writes the flag to the settings object at once instead of
            // waiting for SaveSettings.
            settings.CloudSettings.optOut = false;
        }

        public override void SaveSettings()
        {
            base.SaveSettings();
            settings.CloudSettings.optOut = optOutToggle.State == ButtonState.Selected;
        }

        public override bool HasUnsavedChanges()
        {
            // True when toggle and flag disagree, for example a Selected toggle while optOut is
            // still false.
            return !((optOutToggle.State == ButtonState.Selected) == settings.CloudSettings.optOut);
        }

        public override void OnAddedToHierarchy()
        {
            base.OnAddedToHierarchy();
        }

        //Do the button press stuff
        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);
            switch (button)
            {
                case "EULA":
                    // If pressed before the coroutine has stored the URL, a wait popup shows
                    // instead of opening the page.
                    if (string.IsNullOrEmpty(privacyURL))
                    {
                        GenericPopupBuilder.Create("PLEASE WAIT", "EULA data loading").Render();
                    }
                    else
                    {
                        Application.OpenURL(privacyURL);
                    }
                    break; 
            }
        }
    }
}
