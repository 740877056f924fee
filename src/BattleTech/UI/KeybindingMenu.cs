using System.Collections.Generic;
using BattleTech.Data;

namespace BattleTech.UI
{
    /// <summary>
    /// Key binding settings panel: a KeyBindElement row for each action that BTInput lets the player bind. The
    /// bindings live in BTInput and are stored in the user settings as their saved text, so save, revert and defaults
    /// go through BTInput.
    /// </summary>
    [UIModule.PrefabNameAttr("uixPrfPanl_STG_keybindingModule")]
    public class KeybindingMenu : SettingsModule
    {
        private readonly List<KeyBindElement> rows = new List<KeyBindElement>();

        public override string GetName()
        {
            return Localize.Strings.T("Keybindings");
        }

        public override void InitSettings()
        {
            base.InitSettings();
            BTInput.Instance.LoadSavedBindings();
            ListActions();
        }

        /// <summary>
        /// The rows, made again for the actions that BTInput holds now (defaults replace them), under the representation
        /// that the tab shows and hides.
        /// </summary>
        private void ListActions()
        {
            DataManager dataManager = UnityGameInstance.BattleTechGame.DataManager;
            string prefabName = GetPrefabName<KeyBindElement>();
            foreach (KeyBindElement row in rows)
            {
                dataManager.PoolGameObject(prefabName, row.gameObject);
            }
            rows.Clear();
            foreach (InControl.PlayerAction action in BTInput.Instance.DynamicActions.Actions)
            {
                KeyBindElement row = dataManager.PooledInstantiate(prefabName, BattleTechResourceType.UIModulePrefabs, null, null, UIManager.PartsParent(this)).GetComponent<KeyBindElement>();
                row.Init(action);
                rows.Add(row);
            }
        }

        public override void SaveSettings()
        {
            base.SaveSettings();
            BTInput.Instance.SaveBindings();
        }

        public override void RevertSettings()
        {
            base.RevertSettings();
            BTInput.Instance.LoadSavedBindings();
        }

        /// <summary>
        /// Defaults replace the live bindings; they are stored only on save.
        /// </summary>
        public override void DefaultSettings()
        {
            base.DefaultSettings();
            BTInput.Instance.LoadDefaultBindings();
            ListActions();
        }

        public override bool HasUnsavedChanges()
        {
            return BTInput.Instance.HasUnsavedBindings();
        }
    }
}
