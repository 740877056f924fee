/*
 * Renders one mod manager row for a ModDef and turns the row's toggle into changes on both the
 * ModLoader's mod definitions and the owning ModManagerScreen's pending tempLoadedMods map.
 * SetData fills the name, version, status and tooltips, and locks the row when the screen's
 * pending mods-enabled flag is off. ToggleItemEnabled writes the toggle state, redraws the row and
 * calls UpdateDependencies. That call carries the change to related mods and asks the screen's
 * installed-mods panel to refresh every row. The owning screen is found lazily from the parent
 * hierarchy.
 */
using BattleTech.Data;
using BattleTech.ModSupport;
using BattleTech.UI.Tooltips;
using BattleTech.UI.TMProWrapper;
using UnityEngine.UI;
using UnityEngine;

namespace BattleTech.UI
{
    public class ModManagerListViewItem : ZENVORIAAlphaListViewItem
    {
        public ModDef modDef { get; private set; }

        [SerializeField]
        private Image modImage;

        [SerializeField]
        private LocalizableText modNameText;

        [SerializeField]
        private LocalizableText versionNumText;

        [SerializeField]
        private LocalizableText statusText;

        [SerializeField]
        private ZENVORIAButton deleteButton;

        [SerializeField]
        private HBSDOTweenToggle toggleBox;

        [SerializeField]
        private HBSDOTweenButton infoButton;

        public ZENVORIATooltip dependsOnModListTooltip;

        public ZENVORIATooltip failedToLoadTooltip;

        private ModManagerScreen _screen;

        /// <summary>
        /// Looked up on first use and cached; Unity's boolean test on a destroyed component is
        /// false, so the lookup then runs again.
        /// </summary>
        private ModManagerScreen screen
        {
            get
            {
                if (!_screen)
                {
                    _screen = GetComponentInParent<ModManagerScreen>();
                }

                return _screen;
            }
        }

        private static DataManager dataManager => ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game.DataManager;

        public void Select(bool selected)
        {
            this.SetState(selected ? ButtonState.Selected : ButtonState.Enabled, false);
        }

        /// <summary>
        /// A null def is stored and the method returns without touching any widget.
        /// </summary>
        public void SetData(ModDef modDef)
        {
            this.modDef = modDef;
            if (modDef == null)
            {
                return;
            }

            if (modDef.FailedToLoad)
            {
                ZENVORIATooltipStateData errorData = new ZENVORIATooltipStateData();
                errorData.SetString("This mod failed to load");
                failedToLoadTooltip.SetDefaultStateData(errorData);
                this.failedToLoadTooltip.enabled = true;
            }
            else
            {
                this.failedToLoadTooltip.enabled = false;
            }
            if (modDef.DependsOn.Count > 0)
            {
                ZENVORIATooltipStateData depData = new ZENVORIATooltipStateData();
                depData.SetString("Dependencies: " + string.Join(", ", modDef.DependsOn));
                this.dependsOnModListTooltip.SetDefaultStateData(depData);
            }
            else
            {
                ZENVORIATooltipStateData depData = new ZENVORIATooltipStateData();
                depData.SetString("Dependencies: " + "NONE");
                this.dependsOnModListTooltip.SetDefaultStateData(depData);
            }
            this.modNameText.SetAutoLocalize(false);
            this.modNameText.SetText(modDef.Name);
            this.versionNumText.SetText(modDef.Version);
            // The local name is the inverse of the screen flag: with TempModsEnabled false it is
            // true, so the row is drawn Disabled and the toggle locked; with TempModsEnabled true
            // the row is Enabled and unlocked.
            var modsEnabled = !screen.TempModsEnabled;
            SetState(modsEnabled ? ButtonState.Disabled : ButtonState.Enabled, true);
            this.toggleBox.SetLocked(modsEnabled);
            // Status text and toggle change only for names found in the pending map; otherwise the
            // row keeps what it showed before.
            if (screen.tempLoadedMods.ContainsKey(modDef.Name))
            {
                if (screen.tempLoadedMods[modDef.Name] == true)
                {
                    this.statusText.SetText("Enabled");
                    this.toggleBox.SetToggled(true);
                }
                else
                {
                    this.statusText.SetText("Disabled");
                    this.toggleBox.SetToggled(false);
                }
            }
            transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Builds a sprite over the whole loaded texture with its pivot at Vector2.zero, the
        /// bottom-left corner; load errors are passed on unchanged.
        /// </summary>
        public static void GetLogoSprite(string heraldryId, System.Action<Sprite> onLoaded, System.Action<string> onFail)
        {
            dataManager.TextureManager.RequestTexture(heraldryId, 
                delegate(Texture2D logo)
                {
                    onLoaded.Invoke(Sprite.Create(logo, new Rect(0f, 0f, logo.width, logo.height), Vector2.zero));
                }, 
                delegate(string errorMsg)
                {
                    onFail.Invoke(errorMsg);
                });
        }

        /// <summary>
        /// A name missing from the pending map does nothing. A name present there but missing from
        /// ModLoader.ModDefs has its toggle forced back off.
        /// </summary>
        public void ToggleItemEnabled()
        {
            if (screen.tempLoadedMods.ContainsKey(modDef.Name))
            {
                if (ModLoader.ModDefs.ContainsKey(modDef.Name))
                {
                    screen.tempLoadedMods[modDef.Name] = this.toggleBox.IsToggled();
                    ModLoader.ModDefs[modDef.Name].Enabled = this.toggleBox.IsToggled();
                    SetData(modDef);
                    UpdateDependencies();
                }
                else
                {
                    this.toggleBox.SetToggled(false);
                }
            }
        }

        /// <summary>
        /// Disabling a mod also disables every active mod whose DependsOn lists it; enabling a mod
        /// enables each direct dependency found in ModDefs. For example, if A depends on B,
        /// disabling B disables A when A is active, and enabling A enables B. Only one level is
        /// followed in either direction.
        /// </summary>
        public void UpdateDependencies()
        {
            if (!modDef.Enabled)
            {
                foreach (var activeModDef in ModLoader.ActiveModDefs)
                {
                    foreach (string dependency in ModLoader.ModDefs[activeModDef].DependsOn)
                    {
                        if (dependency == modDef.Name)
                        {
                            ModLoader.ModDefs[activeModDef].Enabled = modDef.Enabled;
                            screen.tempLoadedMods[activeModDef] = modDef.Enabled;
                        }
                    }
                }
            }
            else
            {
                foreach (string dependency in modDef.DependsOn)
                {
                    if (ModLoader.ModDefs.ContainsKey(dependency))
                    {
                        ModLoader.ModDefs[dependency].Enabled = modDef.Enabled;
                        screen.tempLoadedMods[dependency] = modDef.Enabled;
                    }
                }
            }
            
            // Every row is redrawn so that mods changed by the cascade show their new state.
            screen.installedModsPanel.RefreshListViewItems();
        }

        /// <summary>
        /// Does nothing when the mod has no website. Otherwise the link opens only after Continue
        /// is chosen in the warning popup.
        /// </summary>
        public void OpenURL()
        {
            if (!string.IsNullOrEmpty(modDef.Website))
            {
                GenericPopupBuilder 
                    .Create("Warning!", $"You are being directed to the external site: \n{modDef.Website}")
                    .AddButton("Cancel", null, true)
                    .AddButton("Continue", () => { Application.OpenURL(modDef.Website); }, true)
                    .CancelOnEscape()
                    .IsNestedPopupWithBuiltInFader()
                    .SetAlwaysOnTop()
                    .Render();
            }
        }

        public void OnDeleteModClicked()
        {
        }

        private void ConfirmDeleteMod()
        {
            Debug.Log("Mod would be deleted from here:" + modDef.Name + " " + modDef.Directory);
            try
            {
                System.IO.Directory.Delete(modDef.Directory, true);
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error attempting to remove mod:");
                Debug.LogException(e);
            }
        }
    }
}
