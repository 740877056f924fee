/*
 * Debug panel listing the network connection strategies. When added to the hierarchy it gives its
 * list view the game's ConnectionController and adds one entry for each strategy that controller
 * returns. The static Show, tagged with the "Net" and "strategies" script bindings, only asks
 * UIManager to get or create the panel.
 */
using BattleTech.Network.Client;
using ZENVORIA.Scripting.Attributes;
using UnityEngine;

namespace BattleTech.UI
{
    [ScriptBinding( "Net" )]
    [UIModule.PrefabNameAttr("uixPrfPanl_DBG_connectionStrategies")]
    public class ConnectionStrategyModule : UIModule
    {
        [SerializeField] private ConnectionStrategyListView _connectionStrategies;

        public override void OnAddedToHierarchy()
        {
            base.OnAddedToHierarchy();
            ConnectionController controller = UnityGameInstance.BattleTechGame.NetworkGameInstance.ConnectionController;
            // The controller is assigned before entries are added, so the list view already has it
            // when each entry arrives.
            _connectionStrategies.Controller = controller;

            foreach (var state in controller.GetStrategies())
            {
                _connectionStrategies.Add(state);
            }
        }

        [ScriptBinding( "strategies" )]
        public static void Show()
        {
            ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<ConnectionStrategyModule>();
        }
    }
}
