namespace BattleTech.UI
{
    /// <summary>
    /// Key binding settings panel. The bindings live in BTInput and are stored in the user
    /// settings as their saved text, so save, revert and defaults go through BTInput.
    /// </summary>
    [UIModule.PrefabNameAttr("uixPrfPanl_STG_keybindingModule")]
    public class KeybindingMenu : SettingsModule
    {
        public override string GetName()
        {
            return Localize.Strings.T("Keybindings");
        }

        public override void InitSettings()
        {
            base.InitSettings();
            BTInput.Instance.LoadSavedBindings();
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
        }

        public override bool HasUnsavedChanges()
        {
            return BTInput.Instance.HasUnsavedBindings();
        }
    }
}
