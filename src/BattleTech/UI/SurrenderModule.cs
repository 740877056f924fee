/*
 * Surrender popup. Init fills the dropdown with the SurrenderOptions lines and fetches the network
 * API. Surrender sends the selected line, shuts down the combat state, loads the main menu scene
 * and pools the popup. Cancel only pools the popup.
 */
using BattleTech.Network.Client;
using BattleTech.UI.TMProWrapper;
using System.Linq;
using UnityEngine;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPnl_surrenderPopup")]
    public class SurrenderModule : UIModule
    {
        /// <summary>
        /// Each line is used as both the option label and its data, so the data sent on surrender
        /// is exactly the visible text.
        /// </summary>
        public static string[] SurrenderOptions = new string[]
        {
            "I relinquish victory to you.",
            "Real life calls - you get this one.",
            "I did all I could - uncle.",
            "I'll have to throw in the towel."
        };

        [SerializeField]
        private ZENVORIA_Dropdown _optionsDropdown;

        private NetworkGameInterface _interface;

        public override void Init()
        {
            base.Init();
            if (_optionsDropdown != null)
            {
                _optionsDropdown.ClearOptions();
                _optionsDropdown.AddOptions(SurrenderOptions.Select(so => new ZENVORIA_Dropdown.OptionData(so, so)).ToList());
            }
            _interface = UnityGameInstance.BattleTechGame.NetworkAPI;
        }

        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);
            switch (button)
            {
                case "Surrender":
                    // The `as string` cast yields null when the selected option's data is not a
                    // string.
                    _interface.Surrender(_optionsDropdown.selectedOption.data as string);
                    CombatGameState.ShutdownCombatState();
                    LevelLoader.LoadScene("MainMenu", "Insterstitial_Cleanup");
                    Pool();
                    break;
                case "Cancel":
                    Pool();
                    break;
            }
        }
    }
}
