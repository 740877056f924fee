/*
 * Binds one toggle to the displayChat cloud setting of the active or default user settings.
 * InitSettings must run first, because it captures the settings object the other methods read.
 * Revert restores the stored value, and Default reads a newly constructed settings object. Only
 * SaveSettings writes the toggle back; HasUnsavedChanges compares the toggle against that stored
 * value.
 */
using BattleTech.Save;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    /// <summary>
    /// Multiplayer settings panel: whether the chat is shown.
    /// </summary>
    [UIModule.PrefabNameAttr("uixPrfPanl_STG_multiplayerModule")]
    public class MultiplayerSettingsModule : SettingsModule
    {
        public Toggle DisplayChatToggle;

        private UserSettings playerSettings;

        public override string GetName()
        {
            return Localize.Strings.T("Multiplayer");
        }

        public override void InitSettings()
        {
            base.InitSettings();
            playerSettings = ActiveOrDefaultSettings.Settings;
            DisplayChatToggle.isOn = playerSettings.CloudSettings.displayChat;
        }

        public override void RevertSettings()
        {
            base.RevertSettings();
            DisplayChatToggle.isOn = playerSettings.CloudSettings.displayChat;
        }

        public override void DefaultSettings()
        {
            base.DefaultSettings();
            // Only displays the default; nothing is stored until SaveSettings runs.
            DisplayChatToggle.isOn = new UserSettings().CloudSettings.displayChat;
        }

        public override void SaveSettings()
        {
            base.SaveSettings();
            playerSettings.CloudSettings.displayChat = DisplayChatToggle.isOn;
        }

        public override bool HasUnsavedChanges()
        {
            return DisplayChatToggle.isOn != playerSettings.CloudSettings.displayChat;
        }
    }
}
