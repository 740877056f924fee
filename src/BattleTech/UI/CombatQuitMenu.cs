/*
 * Shows the in-combat quit popup and routes its buttons: close, settings, surrender and block.
 * Every button except Block pools the popup right away, and Init shows Block only while a network
 * game is active. Surrender in multiplayer opens the surrender module, while in single player it
 * shuts down combat and loads the main menu directly. Block first asks for confirmation, and only
 * confirming ends combat and returns to the main menu.
 */
using System;
using DG.Tweening;
using ZENVORIA;
using InControl;
using UnityEngine;
using UnityEngine.Video;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrf_QuitPopup")]
    public class CombatQuitMenu : UIModule
    {
        [SerializeField]
        private ZENVORIAButton _blockButton;

        public override void Init()
        {
            base.Init();

            _blockButton.gameObject.SetActive(UnityGameInstance.BattleTechGame.NetworkGameInstance.IsNetworkGameActive());
        }

        protected override void Update()
        {
            base.Update();
            // Releasing Escape closes the popup without any other action.
            if (BTInput.Instance.Key_Escape().WasReleased)
            {
                Pool(false);
            }
        }

        public override void ReceiveButtonPress(string button)
        {
            switch (button)
            {
                case "Close":
                    Pool(false);
                    break;
                case "Settings":
                    LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SettingsMenu>();
                    Pool(false);
                    break;
                case "Surrender":
                    if (UnityGameInstance.BattleTechGame.IsMultiplayer)
                    {
                        LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<SurrenderModule>();
                    }
                    else
                    {
                        CombatGameState.ShutdownCombatState(true);
                        LevelLoader.LoadScene("MainMenu");
                    }
                    Pool(false);
                    break;
                case "Block":
                    // Cancel closes the confirmation without acting, and Escape cancels as well.
                    GenericPopupBuilder.Create("Block Player?", "Blocking this player will end the match and add them to your block list." + Environment.NewLine + "Are you sure you want to do this?")
                        .AddButton("Cancel", null)
                        .AddButton("Block", OnBlockPlayer)
                        .CancelOnEscape()
                        .Render();
                    break;
            }
        }

        private void OnBlockPlayer()
        {
            CombatGameState.ShutdownCombatState(true);
            LevelLoader.LoadScene("MainMenu");
            Pool(false);
        }
    }
}
