/*
 * Hosts debug sub-panels inside DebugContent and keeps one of them visible at a time. It opens the
 * audio panel when added to the hierarchy and switches panels on the "Audio" and "Combat" buttons.
 * ShowModule fetches each panel from UIManager, reparents it, and runs its InitSettings only the
 * first time a panel of that Name is seen. OnPooled forgets all panels, so the next use starts
 * fresh.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr( "CombatGame_DebugHUD" )]
    public class CombatGameDebugHUD : UIModule
    {

        [SerializeField] public Transform DebugContent;

        /// <summary>
        /// The panel currently shown; null before the first ShowModule and after OnPooled.
        /// </summary>
        IDebugModule _activeModule;
        /// <summary>
        /// Panels already initialised, checked by Name so that InitSettings does not run a second
        /// time.
        /// </summary>
        List<IDebugModule> _modules = new List<IDebugModule>();

        public override void OnAddedToHierarchy()
        {
            base.OnAddedToHierarchy();
            ShowModule<AudioDebugModule>();
        }

        public override void ReceiveButtonPress( string button )
        {
            base.ReceiveButtonPress( button );
            switch ( button )
            {
                case "Audio":
                    ShowModule<AudioDebugModule>();
                    break;
                case "Combat":
                    ShowModule<CombatDebugModule>();
                    break;
                case "Logging":
                    break;
                case "Toggles":
                    break;
            }
        }

        public void ShowModule<TModule>() where TModule : UIModule, IDebugModule
        {
            // The previous panel is hidden before the new one is fetched, so showing the same type
            // again hides it and then makes it visible.
            if (_activeModule != null)
            {
                _activeModule.Visible = false;
                _activeModule = null;
            }

            var activeModule = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreateDebugModule<TModule>();
            activeModule.CachedTransform.SetParent(DebugContent);

            // Never add the same module type more than once.
            if (_modules.All(m => m.Name != activeModule.Name))
            {
                activeModule.InitSettings();
                _modules.Add(activeModule);
            }

            activeModule.Visible = true;
            _activeModule = activeModule;
        }

        public override void OnPooled()
        {
            base.OnPooled();

            _modules.Clear();
            _activeModule = null;

        }

        public void InitSettings()
        {
            // Requires a panel to have been shown first; before that, _activeModule is null.
            _activeModule.InitSettings();
        }
    }
}
