/*
 * Presents one difficulty setting as a dropdown of its option names. It reports each pick to the
 * owning module and keeps the shared current index and the career modifier text in step.
 */
using BattleTech.UI.TMProWrapper;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class SGDSDropdown : SGDifficultySettingObject
    {
        [SerializeField] private ZENVORIA_Dropdown dropdown;

        public override void Initialize(SimGameDifficultySettingsModule module, SimGameDifficulty.DifficultySetting setting,
            int defaultIndex)
        {
            base.Initialize(module, setting, defaultIndex);

            // Listeners are cleared so that a reinitialized, reused object does not run the change
            // handler twice.
            dropdown.Hide();
            dropdown.onValueChanged.RemoveAllListeners();
            dropdown.ClearOptions();

            List<String> options = new List<string>();
            for (int i = 0; i < setting.Options.Count; i++)
            {
                options.Add(setting.Options[i].Name);
            }

            dropdown.AddOptions(options);
            // Post-populate set the default so that the dropdown label is set correctly
            dropdown.value = defaultIdx;
            // Start-only settings stay locked unless the module allows start settings to change.
            dropdown.enabled = !setting.StartOnly || thisModule.CanModifyStartSettings;
            // Added last, so the value assignment above is not reported to the module.
            dropdown.onValueChanged.AddListener(OnDropdownValueChanged);
        }

        private void OnDropdownValueChanged(int i)
        {
            // The module is told before curIdx changes, so it still sees the previous index
            // through GetCurIndex.
            thisModule.OnDropdownChanged(this, i);
            curIdx = i;
            SetCurIndex(i);
            thisModule.UpdateDifficultyUI();
        }

        public override bool Reset()
        {
            // Returns false and changes nothing when the current index already equals the default.
            if (!IsModified())
                return false;
            curIdx = defaultIdx;
            dropdown.value = defaultIdx;
            return true;
        }

        public override bool RestoreDefaultSetting()
        {
            curIdx = Setting.DefaultIndex;
            defaultIdx = Setting.DefaultIndex;
            dropdown.value = defaultIdx;
            return true;
        }


        public override void OnPooled()
        {
            dropdown.Hide();
        }
    }
}
