/*
 * Single-player start menu that enables Load only when a game-instance save exists, then routes
 * button presses. Campaign-type buttons either open the load screen or create a new simulation
 * behind a loading curtain, and Skirmish and Cancel swap in another module. The load path
 * subscribes to the load-start message so the menu pools itself after a successful load; that
 * subscription is removed when the message arrives or when the module is pooled.
 */
using System;
using ZENVORIA;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using UnityEngine.UI;
using BattleTech.Save;

namespace BattleTech.UI
{
    [Obsolete("Use Main Menu")]
    [UIModule.PrefabNameAttr("uixPrfPanl_singleplayerPlaceholder")]
    public class SinglePlayerMenu_Placeholder : UIModule
    {
        [SerializeField] private HBSDOTweenButton newGame;
        [SerializeField] private HBSDOTweenButton loadGame;
        [SerializeField] private HBSDOTweenButton skirmish;
        [SerializeField] private HBSDOTweenButton cancel;

        public override void OnAddedToHierarchy()
        {
            base.OnAddedToHierarchy();
            ProfileManager profileManager = UnityGameInstance.BattleTechGame.ProfileManager;
            // Load defaults to Disabled and becomes Enabled only when a save exists.
            var loadState = ButtonState.Disabled;
            if (UnityGameInstance.BattleTechGame.SaveManager.DoesGameInstanceSaveExist())
            {
                loadState = ButtonState.Enabled;
            }
            loadGame.SetState(loadState, true);
        }

        private void OnCampaignButton(string button)
        {
            if (button == "Load_Campaign")
            {
                this.dem.AddSubscriber(MessageCenterMessageType.GameInstanceLoadStart, new ReceiveMessageCenterMessage(this.GameInstanceLoadStart));

                LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SGLoadSavedGameScreen>("", true);
            }
            else
            {
                SimGameState.SimGameType simType;
                bool debug;

                // Maps the button id to a simulation type and debug flag: NonCampaign gives NONE
                // with debug, Career and New_Debug_Career give CAREER without and with debug, and
                // anything else gives the campaign type, with debug only for New_Debug_Campaign.
                if (button == "NonCampaign")
                {
                    simType = SimGameState.SimGameType.NONE;
                    debug = true;
                }
                else if (button == "Career")
                {
                    simType = SimGameState.SimGameType.CAREER;
                    debug = false;
                }
                else if (button == "New_Debug_Career")
                {
                    simType = SimGameState.SimGameType.CAREER;
                    debug = true;
                }
                else
                {
                    simType = SimGameState.SimGameType.KAMEA_CAMPAIGN;
                    debug = button == "New_Debug_Campaign";
                }
                UnityGameInstance.BattleTechGame.CreateSim(simType, debug);

                // Once the curtain is visible, the new simulation attaches its UX and the menu
                // pools; the curtain stays up until a simulation exists with its UX attached.
                LoadingCurtain.ExecuteWhenVisible(() =>
                {
                    UnityGameInstance.BattleTechGame.Simulation.AttachUX();
                    this.Pool(false);
                });
                LoadingCurtain.ShowUntil(() =>
                {
                    return (UnityGameInstance.BattleTechGame.Simulation != null && UnityGameInstance.BattleTechGame.Simulation.UXAttached);
                });
                this.Pool(false);
            }
        }


        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);
            switch (button)
            {
                case "New_Campaign":
                case "Load_Campaign":
                case "NonCampaign":
                case "New_Debug_Campaign":
                    this.OnCampaignButton(button);
                    break;
                case "Skirmish":
                    // Skirmish and Cancel open their target module before pooling this one.
                    LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<SkirmishSettings_Beta>("", true);
                    this.Pool(false);
                    break;
                case "Cancel":
                    LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<MainMenu>("", true);
                    this.Pool(false);
                    break;
            }
        }

        public override void OnPooled()
        {
            base.OnPooled();
            // Drops the load-start subscription when the module is pooled before any load begins.
            this.dem.RemoveSubscriber(MessageCenterMessageType.GameInstanceLoadStart, new ReceiveMessageCenterMessage(this.GameInstanceLoadStart));
        }

        private void GameInstanceLoadStart(MessageCenterMessage message)
        {
            this.dem.RemoveSubscriber(MessageCenterMessageType.GameInstanceLoadStart, new ReceiveMessageCenterMessage(this.GameInstanceLoadStart));
            GameInstanceLoadStart gameInstanceLoadStart = message as GameInstanceLoadStart;
            // Only a successful load pools the menu.
            if (gameInstanceLoadStart.Success)
            {
                this.Pool(false);
            }
        }
    }
}
