/*
 * Runs the mod manager screen on two layers of state: saved values, held in the ModsEnabled player
 * pref and playerSettings.loadedMods, and pending copies, held in tempModsEnabled and
 * tempLoadedMods, that rows and the global toggle edit. Init reads the saved values and copies the
 * loaded-mods map. "save" writes the pending values back after a restart notice, "revert" recopies
 * the saved values, and "cancel" asks before discarding unsaved edits. Each exit path calls
 * exitAction when it is set and then pools the screen. OnAddedToHierarchy builds the
 * installed-mods list and shows a popup when it is empty.
 */
using BattleTech.UI.TMProWrapper;
using UnityEngine;

#pragma warning disable CS0649

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfScrn_Mods-screen")]
    public class ModManagerScreen : UIModule
    {
        /// <summary>
        /// The pref stores 1 for enabled and 0 otherwise; a missing pref reads as 0, so mods start
        /// off.
        /// </summary>
        private const string MODS_ENABLED_PREF = "ModsEnabled";

        [SerializeField]
        public ModManagerInstalledModsPanel installedModsPanel;

        [SerializeField]
        private UIColorRef screenFadeColor;

        [SerializeField]
        private ZENVORIAButton backButton;

        [SerializeField]
        private HBSDOTweenToggle modsEnabledToggleBox;

        [SerializeField]
        private LocalizableText harmonyVersion;

        public Save.LocalUserSettings playerSettings;

        /// <summary>
        /// Maps mod name to enabled flag. Rows write their pending changes here, and only "save"
        /// hands it to the player settings.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, bool> tempLoadedMods;

        private bool modsEnabled;

        public bool ModsEnabled => modsEnabled;

        /// <summary>
        /// Follows the global toggle; rows read it through TempModsEnabled to decide whether they
        /// are locked.
        /// </summary>
        private bool tempModsEnabled;

        public bool TempModsEnabled => tempModsEnabled;

        public ZENVORIAButton BackButton => backButton;

        private GameInstance gameInstance;

        /// <summary>
        /// Cleared on pooling, so each opening of the screen has to assign it again.
        /// </summary>
        public System.Action exitAction;

        public override void OnAddedToHierarchy()
        {
            base.OnAddedToHierarchy();
            this.gameInstance = UnityGameInstance.BattleTechGame;
            this.Visible = true;
            InitPanels();
        }

        public override void Init()
        {
            base.Init();

            // The toggle is set from the saved pref before tempModsEnabled is read back from it on
            // the line further down, so both flags start out equal.
            modsEnabled = PlayerPrefs.GetInt(MODS_ENABLED_PREF, 0) == 1;
            modsEnabledToggleBox.SetToggled(ModsEnabled);

            harmonyVersion.SetText("Harmony Version: " + ModSupport.ModLoader.HarmonyVersion);

            playerSettings = Save.ActiveOrDefaultSettings.LocalSettings;

            // Called before loadedMods is copied, so the copy reflects whatever this call leaves
            // in the settings.
            ModSupport.ModLoader.InitializeModSettings(playerSettings);

            // A separate dictionary, so edits reach playerSettings only through "save".
            this.tempLoadedMods = new System.Collections.Generic.Dictionary<string, bool>(playerSettings.loadedMods);
            tempModsEnabled = modsEnabledToggleBox.IsToggled();
            installedModsPanel.RefreshListViewItems();
        }

        /// <summary>
        /// When InitializeList reports no mods, the popup's Ok button presses "cancel" and closes
        /// the screen.
        /// </summary>
        protected virtual void InitPanels()
        {
            bool modsExist = this.installedModsPanel.InitializeList();
            if (!modsExist)
            {
                ShowNoModsFoundPopup();
            }
        }

        public override void OnPooled()
        {
            this.exitAction = null;
        }

        private void BringToFront()
        {
        }

        protected void ShowNoModsFoundPopup()
        {
            GenericPopupBuilder
                .Create(GenericPopupType.Info, "No existing mods found.")
                .AddButton("Ok", () => { this.ReceiveButtonPress("cancel"); })
                .IsNestedPopupWithBuiltInFader()
                .SetAlwaysOnTop()
                .Render();
        }

        /// <summary>
        /// Turning mods off clears the list selection, and refreshing rows re-runs SetData so each
        /// row locks or unlocks itself.
        /// </summary>
        public void ToggleModsEnabled()
        {
            tempModsEnabled = modsEnabledToggleBox.IsToggled();
            if (!tempModsEnabled)
            {
                installedModsPanel.SelectNone();
            }
            installedModsPanel.RefreshListViewItems();
        }

        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);
            switch (button)
            {
                case "cancel":
                    if (UnsavedSettings())
                    {
                        GenericPopupBuilder
                            .Create(GenericPopupType.Warning, "There are unsaved changes. Would you like to discard them?")
                            .AddButton("Cancel", null, true)
                            .AddButton("Confirm", () =>
                            {
                                // Reverts first, so the discarded edits do not stay in the pending
                                // state before the screen exits.
                                this.ReceiveButtonPress("revert");
                                if (this.exitAction != null)
                                {
                                    this.exitAction();
                                }
                                Pool(false);
                            }, true)
                            .CancelOnEscape()
                            .IsNestedPopupWithBuiltInFader()
                            .SetAlwaysOnTop()
                            .Render();
                    }
                    else
                    {
                        if (this.exitAction != null)
                        {
                            this.exitAction();
                        }
                        Pool(false);
                    }
                    break;
                // The notice appears even when nothing changed and offers only Confirm; the pref,
                // the settings and the exit are handled inside that callback.
                case "save":
                    GenericPopupBuilder
                        .Create("Mods Changed", "Changes to mods require a restart of the client!")
                        .AddButton("Confirm", () =>
                        {
                            PlayerPrefs.SetInt(MODS_ENABLED_PREF, tempModsEnabled ? 1 : 0);

                            // Hands over the pending dictionary object itself, not a copy.
                            playerSettings.loadedMods = tempLoadedMods;
                            Save.ActiveOrDefaultSettings.SaveUserSettings();
                            
                            if (this.exitAction != null)
                            {
                                this.exitAction();
                            }
                            Pool(false);
                        }, true)
                        .IsNestedPopupWithBuiltInFader()
                        .SetAlwaysOnTop()
                        .Render();
                    break;
                // Does nothing when UnsavedSettings finds no difference.
                case "revert":
                    if (UnsavedSettings())
                    {
                        this.tempLoadedMods = new System.Collections.Generic.Dictionary<string, bool>(playerSettings.loadedMods);
                        installedModsPanel.RefreshListViewItems();

                        tempModsEnabled = ModsEnabled;
                        modsEnabledToggleBox.SetToggled(tempModsEnabled);
                        if (!tempModsEnabled)
                        {
                            installedModsPanel.SelectNone();
                        }
                        installedModsPanel.RefreshListViewItems();
                    }
                    break;
            }
        }

        /// <summary>
        /// Reports a change when the global flag differs or when a mod in both maps has a different
        /// value. A name found only in the pending map is ignored. For example, saved {A: true} and
        /// pending {A: false, B: true} gives true because of A, while pending {A: true, B: false}
        /// gives false.
        /// </summary>
        private bool UnsavedSettings()
        {
            if (tempModsEnabled != ModsEnabled)
            {
                return true;
            }
            foreach (var tempModKvp in tempLoadedMods)
            {
                if (playerSettings.loadedMods.ContainsKey(tempModKvp.Key))
                {
                    if (playerSettings.loadedMods[tempModKvp.Key] != tempModKvp.Value)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Consumes Enter without taking any action.
        /// </summary>
        public override bool HandleEnterKeypress()
        {
            return true;
        }

        /// <summary>
        /// Escape follows the same path as the cancel button, including the unsaved-changes prompt.
        /// </summary>
        public override bool HandleEscapeKeypress()
        {
            this.ReceiveButtonPress("cancel");
            return true;
        }

    }
}
