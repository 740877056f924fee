/*
 * Hosts the lance configurator panel inside a command-center background module and passes Escape
 * and Enter presses to it. The panel is fetched from the UI manager when this module enters the
 * hierarchy and returned to the pool when this module is pooled, so LC is set only between those
 * two events.
 */
using ZENVORIA;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_SIM_CmdCenterLanceBG")]
    public class SGCmdCenterLanceConfigBG : UIModule
    {
        [SerializeField]
        private Image lanceConfigBG = null;
        [SerializeField]
        private RectTransform lanceConfigParent = null;

        public LanceConfiguratorPanel LC { get; private set; }

        private SGRoomManager roomManager = null;
        public void Init(SimGameState simGame, SGRoomManager theManager)
        {
            base.Init();
            roomManager = theManager;
        }

        public override void OnAddedToHierarchy()
        {
            base.OnAddedToHierarchy();
            LC = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<LanceConfiguratorPanel>("", true);
            LC.transform.SetParent(lanceConfigParent);
            ShowLanceConfiguratorScreen(false);
        }

        public override void OnPooled()
        {
            base.OnPooled();
            LC.Pool(false);
            LC = null;
        }

        public void ShowLanceConfiguratorScreen(bool shouldShow)
        {
            if (roomManager != null)
            {
                // Room UI visibility is the inverse: showing the configurator hides the other room
                // widgets except the options menu. This step is skipped when Init has not supplied
                // a room manager.
                roomManager.SetAllUIButOptionsMenuWidgetVisibility(!shouldShow);
            }
            Visible = shouldShow;
        }

        public override bool HandleEscapeKeypress()
        {
            return LC.HandleEscapeKeypress();
        }

        public override bool HandleEnterKeypress()
        {
            return LC.HandleEnterKeypress();
        }
    }
}
