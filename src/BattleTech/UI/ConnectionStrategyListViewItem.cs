/*
 * Shows one connection strategy as a named row with an enable toggle, and forwards toggle changes
 * to a connection controller by the strategy's stored name.
 */
using BattleTech;
using BattleTech.Network.Client;
using ZENVORIA;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;
using UIWidgets;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class ConnectionStrategyListViewItem : ListViewItem
    {
        [SerializeField]
        private Toggle _toggle;

        [SerializeField]
        private LocalizableText _connectionStrategyNameText;

        private string _connectionStrategyName;

        public ConnectionController Controller { get; set; }

        public void SetData(IConnectionStrategy strategy, bool isEnabled)
        {
            _toggle.isOn = isEnabled;
            _connectionStrategyNameText.SetText(strategy.Name);
            // The name is kept in a field because OnToggle needs it later to address the strategy
            // in the controller.
            _connectionStrategyName = strategy.Name;
        }

        /// <summary>
        /// Acts only for the "Enabled" toggle and only once a controller is assigned; it reads the
        /// toggle's current state, so on enables and off disables.
        /// </summary>
        public void OnToggle(string toggleName)
        {
            if (toggleName != "Enabled")
            {
                return;
            }
            if (Controller == null)
            {
                return;
            }
            if (_toggle.isOn)
            {
                Controller.EnableConnectionStrategy(_connectionStrategyName);
                return;
            }
            Controller.DisableConnectionStrategy(_connectionStrategyName);
        }
    }
}
