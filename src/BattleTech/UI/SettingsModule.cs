/*
 * Shared base for panels shown by the settings menu. It records a panel's anchored position once
 * and restores it when settings are uncached. Each frame it keeps the panel after the settings
 * menu among its siblings. The save, revert, default and change-tracking hooks are empty here and
 * report no unsaved changes, so a derived panel has to override them to take part.
 */
using Harmony;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Localize;
using InControl;
using ZENVORIA;
using BattleTech;
using BattleTech.Framework;
using BattleTech.UI.Tooltips;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
    public abstract class SettingsModule : UIModule, ISettingsModule
    {
        private Vector2 cachedPos;

        private bool posCached;

        private static SettingsMenu _settingsMenu;

        public abstract string GetName();

        public void CachePosition()
        {
            // Only the first call records the position, and later calls keep that original value.
            if (!posCached)
            {
                cachedPos = base.CachedRectTransform.anchoredPosition;
                posCached = true;
            }
        }

        public virtual void CacheSettings()
        {
        }

        public virtual void UncacheSettings()
        {
            UncachePosition();
        }

        public void UncachePosition()
        {
            if (posCached)
            {
                this.GetComponent<RectTransform>().anchoredPosition = cachedPos;
            }
        }

        public virtual void DefaultSettings()
        {
        }

        public virtual void SaveSettings()
        {
        }

        public virtual void RevertSettings()
        {
        }

        public override bool HandleEscapeKeypress()
        {
            // Returning false means this module does not consume Escape.
            return false;
        }

        public virtual void InitSettings()
        {
        }

        public virtual bool HasUnsavedChanges()
        {
            return false;
        }

        public string Name => GetName();

        public override void OnPooled()
        {
            base.OnPooled();
        }

        /// <summary>
        /// Static, so the settings menu is looked up once and the result is shared by every
        /// settings panel.
        /// </summary>
        private static SettingsMenu settingsMenu
        {
            get
            {
                if (_settingsMenu == null)
                {
                    _settingsMenu = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetFirstModule<SettingsMenu>();
                }

                return _settingsMenu;
            }
        }

        protected override void Update()
        {
            base.Update();
            int panelIndex = base.transform.GetSiblingIndex();
            int menuIndex = settingsMenu.transform.GetSiblingIndex();
            // In Unity UI a later sibling draws on top, so a panel that sits before the menu is
            // moved after it; for example, a panel at 2 with the menu at 5 asks for index 6.
            if (panelIndex < menuIndex)
            {
                base.transform.SetSiblingIndex(menuIndex + 1);
            }
        }
    }
}
