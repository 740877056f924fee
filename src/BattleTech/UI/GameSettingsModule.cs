/*
 * Shows the player's on/off gameplay options as toggles and writes them back on save. InitSettings
 * must run first: it keeps the active or default user settings, and every later call reads or
 * writes their cloud settings through that reference. Revert and defaults only change what the
 * toggles show; SaveSettings copies each toggle into the stored value, and HasUnsavedChanges
 * compares the two. Any toggle left unassigned is skipped when showing and leaves its stored value
 * alone when saving or comparing.
 */
using BattleTech.Save;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    /// <summary>
    /// Gameplay settings panel: one toggle per on/off gameplay option of the user settings.
    /// The toggles show the edit; the settings change only on save.
    /// </summary>
    [UIModule.PrefabNameAttr("uixPrfPanl_STG_gameModule")]
    public class GameSettingsModule : SettingsModule
    {
        public Toggle TutorialsToggle;
        public Toggle VerboseToggle;
        public Toggle AutoCenterOnSelectionToggle;
        public Toggle AutoSelectNextUnitToggle;
        public Toggle UseTargetCamToggle;
        public Toggle UseAttackCamToggle;
        public Toggle SpeedUpCombatToggle;
        public Toggle ZoomToNewContactsToggle;
        public Toggle ShowUIDuringAttacksToggle;

        /// <summary>
        /// Null until InitSettings runs; revert, save and the unsaved-changes check all read it.
        /// </summary>
        private UserSettings playerSettings;

        public override string GetName()
        {
            return Localize.Strings.T("Game");
        }

        public override void InitSettings()
        {
            base.InitSettings();
            playerSettings = ActiveOrDefaultSettings.Settings;
            ShowSettings(playerSettings.CloudSettings);
        }

        /// <summary>
        /// Pushes every stored flag onto its toggle; init, revert and defaults each call it after
        /// the base class has done its own step.
        /// </summary>
        private void ShowSettings(CloudUserSettings settings)
        {
            SetToggle(TutorialsToggle, settings.tutorials);
            SetToggle(VerboseToggle, settings.verbose);
            SetToggle(AutoCenterOnSelectionToggle, settings.autoCenterOnSelection);
            SetToggle(AutoSelectNextUnitToggle, settings.autoSelectNextUnit);
            SetToggle(UseTargetCamToggle, settings.useTargetCam);
            SetToggle(UseAttackCamToggle, settings.useAttackCam);
            SetToggle(SpeedUpCombatToggle, settings.speedUpCombat);
            SetToggle(ZoomToNewContactsToggle, settings.zoomToNewContacts);
            SetToggle(ShowUIDuringAttacksToggle, settings.showUIDuringAttacks);
        }

        private static void SetToggle(Toggle toggle, bool value)
        {
            if (toggle != null)
            {
                toggle.isOn = value;
            }
        }

        /// <summary>
        /// A missing toggle keeps the stored value.
        /// </summary>
        private static bool GetToggle(Toggle toggle, bool stored)
        {
            return toggle != null ? toggle.isOn : stored;
        }

        public override void RevertSettings()
        {
            base.RevertSettings();
            ShowSettings(playerSettings.CloudSettings);
        }

        public override void DefaultSettings()
        {
            base.DefaultSettings();
            // A fresh UserSettings supplies the default values; they appear on the toggles only
            // and reach the stored settings only if the player then saves.
            ShowSettings(new UserSettings().CloudSettings);
        }

        public override void SaveSettings()
        {
            base.SaveSettings();
            // Each flag is read back from its toggle, so a change made since the last show is
            // saved, while a missing toggle writes back the value already stored.
            CloudUserSettings settings = playerSettings.CloudSettings;
            settings.tutorials = GetToggle(TutorialsToggle, settings.tutorials);
            settings.verbose = GetToggle(VerboseToggle, settings.verbose);
            settings.autoCenterOnSelection = GetToggle(AutoCenterOnSelectionToggle, settings.autoCenterOnSelection);
            settings.autoSelectNextUnit = GetToggle(AutoSelectNextUnitToggle, settings.autoSelectNextUnit);
            settings.useTargetCam = GetToggle(UseTargetCamToggle, settings.useTargetCam);
            settings.useAttackCam = GetToggle(UseAttackCamToggle, settings.useAttackCam);
            settings.speedUpCombat = GetToggle(SpeedUpCombatToggle, settings.speedUpCombat);
            settings.zoomToNewContacts = GetToggle(ZoomToNewContactsToggle, settings.zoomToNewContacts);
            settings.showUIDuringAttacks = GetToggle(ShowUIDuringAttacksToggle, settings.showUIDuringAttacks);
        }

        public override bool HasUnsavedChanges()
        {
            CloudUserSettings settings = playerSettings.CloudSettings;
            // True as soon as any toggle differs from its stored flag; the checks short-circuit,
            // and a missing toggle always compares equal because GetToggle then returns the stored
            // value.
            return GetToggle(TutorialsToggle, settings.tutorials) != settings.tutorials
                || GetToggle(VerboseToggle, settings.verbose) != settings.verbose
                || GetToggle(AutoCenterOnSelectionToggle, settings.autoCenterOnSelection) != settings.autoCenterOnSelection
                || GetToggle(AutoSelectNextUnitToggle, settings.autoSelectNextUnit) != settings.autoSelectNextUnit
                || GetToggle(UseTargetCamToggle, settings.useTargetCam) != settings.useTargetCam
                || GetToggle(UseAttackCamToggle, settings.useAttackCam) != settings.useAttackCam
                || GetToggle(SpeedUpCombatToggle, settings.speedUpCombat) != settings.speedUpCombat
                || GetToggle(ZoomToNewContactsToggle, settings.zoomToNewContacts) != settings.zoomToNewContacts
                || GetToggle(ShowUIDuringAttacksToggle, settings.showUIDuringAttacks) != settings.showUIDuringAttacks;
        }
    }
}
