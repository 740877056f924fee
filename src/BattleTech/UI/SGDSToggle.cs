/*
 * Presents a two-option difficulty setting as a toggle, where index 0 is off and any other index
 * is on. It reports clicks to the owning module and keeps the current index and the career text in
 * step.
 */
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class SGDSToggle : SGDifficultySettingObject
    {
        [SerializeField] private HBSDOTweenToggle toggle;

        public override void Initialize(SimGameDifficultySettingsModule module, SimGameDifficulty.DifficultySetting setting,
            int defaultIndex)
        {
            base.Initialize(module, setting, defaultIndex);

            // Cleared before re-adding, so a reused object keeps a single click handler.
            toggle.OnClicked.RemoveAllListeners();
            toggle.SetState(defaultIndex == 0 ? ButtonState.Enabled : ButtonState.Selected, false);
            // Start-only settings are disabled unless the module allows start settings to change;
            // enabled is set both ways because the object may be reused.
            if (setting.StartOnly && !thisModule.CanModifyStartSettings)
                toggle.enabled = false;
            else
                toggle.enabled = true;

            toggle.OnClicked.AddListener(OnToggleClicked);

        }

        private void OnToggleClicked()
        {
            thisModule.OnToggleClicked(this, toggle.State);
            // Maps the new state back to an index: Selected becomes 1, Enabled becomes 0.
            SetCurIndex(toggle.State == ButtonState.Selected ? 1 : 0);
            thisModule.UpdateDifficultyUI();
        }

        public void ForceSetToggle(bool enabled)
        {
            // Sets only the index and the visual state; the module is not notified and the career
            // text is not refreshed.
            curIdx = enabled ? 1 : 0;
            toggle.SetState(curIdx == 0 ? ButtonState.Enabled : ButtonState.Selected, false);
        }

        public override bool Reset()
        {
            if (!IsModified())
                return false;
            curIdx = defaultIdx;
            toggle.SetState(curIdx == 0 ? ButtonState.Enabled : ButtonState.Selected, false);
            UpdateCareerModifierText();
            return true;
        }

        public override bool RestoreDefaultSetting()
        {
            
            // Overwrites the default index too, so IsModified reports false afterwards.
            curIdx = Setting.DefaultIndex;
            defaultIdx = Setting.DefaultIndex;
            toggle.SetState(curIdx == 0 ? ButtonState.Enabled : ButtonState.Selected, false);
            UpdateCareerModifierText();
            return true;
        }

        public override void OnPooled()
        {
            //No-op
        }
    }
}
