/*
 * Handles contract messages from the server and cleans up the multiplayer heraldry memory store. A
 * StartGame message stores the received lobby settings, switches the music and pauses sound
 * effects, then shows the loading curtain. Once the curtain is visible, the contract is launched
 * for the local team and the UI modules are pooled. GameUpdate republishes fresh lobby settings
 * locally, and LanceUpdate replies with the lance chosen in the open lobby. Both combat
 * destruction and Dispose remove the memory store named by VersionMemoryStoreName from the
 * resource locator.
 */
using System;
using BattleTech;
using BattleTech.Data;
using BattleTech.Network;
using BattleTech.Network.Client;
using BattleTech.Network.Models;
using BattleTech.Network.Models.Messages;
using UnityEngine;
using ZENVORIA.Logging;
using BattleTech.UI;
using Localize;


namespace BattleTech.Network.Client
{
    public class GameContractMessageHandler : INetworkMessageHandler, IDisposable
    {
        static readonly ILog logger = Logger.GetLogger("Network.Client");
        /// <summary>
        /// Name under which the resource locator holds the multiplayer heraldry memory store;
        /// RemoveMultiplayerHeraldries looks it up by this name.
        /// </summary>
        public static readonly string VersionMemoryStoreName = "mpHeraldry";
        private readonly NetworkGameInstance _networkGameInstance;
        private readonly MessageCenter _messageCenter;
        private readonly DataManager _dataManager;

        public GameContractMessageHandler(NetworkGameInstance networkGameInstance, MessageCenter messageCenter, DataManager dataManager)
        {
            _dataManager = dataManager;
            _messageCenter = messageCenter;
            _networkGameInstance = networkGameInstance;
            _messageCenter.AddSubscriber(MessageCenterMessageType.OnCombatGameDestroyed, OnCombatGameDestroyed);
        }

        /// <summary>
        /// Runs after each combat game, so heraldry from one match is dropped before the next.
        /// </summary>
        private void OnCombatGameDestroyed(MessageCenterMessage message)
        {
            RemoveMultiplayerHeraldries();
        }
        
        public void Dispose()
        {
            RemoveMultiplayerHeraldries();
        }

        private void RemoveMultiplayerHeraldries()
        {
            VersionManifestMemoryStore versionMemoryStoreByName = _dataManager.ResourceLocator.GetMemoryStoreByName(GameContractMessageHandler.VersionMemoryStoreName);
            // Returning on null lets cleanup run twice, from combat destruction and then Dispose,
            // without a second removal.
            if (versionMemoryStoreByName == null) return;
            _dataManager.ResourceLocator.RemoveMemoryStore(versionMemoryStoreByName);
        }

        public void HandleMessage(SocketConnection sender, NetworkMessage message)
        {
            // Direct cast: any other message type throws InvalidCastException.
            GameContractNetworkMessage contractMessage = (GameContractNetworkMessage) message;
            // create the contract and launch
            if (contractMessage.ContractType == ContractMessageType.StartGame)
            {
                UIManager.Instance.SetReferenceResolution(BTCanvasScale.MIN);
                // Settings are stored on the session before the curtain is shown, so they are in
                // place by the time the contract launches.
                this._networkGameInstance.ActiveSession.Settings = contractMessage.Settings;
                AudioEventManager.SetMusicState(AudioState_Music_State.menu_loading, AudioEventManager.musicCurrentMissionStatus, AudioEventManager.musicCurrentPlayerState, false);
                AudioEventManager.PauseSFXAudio();
                logger.Log("[GameContractModule] prepping loading curtain");
                // The callback is registered before the curtain is shown, so the launch waits
                // until the curtain fully covers the screen.
                LoadingCurtain.ExecuteWhenVisible(() =>
                {
                    logger.Log("[GameContractModule] loading curtain visible");
                    LaunchContract(contractMessage.Contract, contractMessage.ContractOverrideId, _networkGameInstance.ActiveSession.TeamGUID);
                });
                logger.Log("[GameContractModule] showing loading curtain");
                // The curtain stays up until the level loader reports the interstitial as loaded.
                LoadingCurtain.ShowUntil(() => LevelLoader.InterstitialLoaded, false, GameTipManager.GameTipType.General, 0f);
            }
            else if (contractMessage.ContractType == ContractMessageType.GameUpdate)
            {
                LobbySettingsUpdateMessage lobbyChange = new LobbySettingsUpdateMessage {Settings = contractMessage.Settings};
                logger.Log("Received Fresh lobby settings from the server!");  
                // Published on the global game MessageCenter rather than the injected
                // _messageCenter.
                UnityGameInstance.BattleTechGame.MessageCenter.PublishMessage(lobbyChange);
            }
            else if (contractMessage.ContractType == ContractMessageType.LanceUpdate)
            {
                MultiplayerSkirmishLobby lobby = UIManager.Instance.GetFirstModule<MultiplayerSkirmishLobby>();
                // LanceUpdate is only valid while the multiplayer skirmish lobby is open. Without
                // the lobby the handler throws instead of sending a lance.
                if (lobby == null)
                {
                    throw new Exception("Expected to find a lance preview panel but found nothing...");
                }
                this._networkGameInstance.NetworkAPI.SendLance(lobby.GetLance());
            }
        }
        
        /// <summary>
        /// Runs inside the loading-curtain callback, so the UI modules are pooled while the curtain
        /// hides them.
        /// </summary>
        private void LaunchContract(Contract contract, string contractResourceId, string localTeamGuid)
        {
            UnityGameInstance.BattleTechGame.LaunchContract(contract, localTeamGuid);
            UIManager.Instance.PoolAllModules();
        }
    }
}
