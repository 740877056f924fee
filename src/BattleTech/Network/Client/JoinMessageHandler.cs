/*
 * Registers a remote player who has joined the session. It builds a NetworkPlayerInfo from the
 * join message, adds it to the session's remote players, stores the player's heraldry under the ID
 * for their slot, and then publishes PlayerJoinedMessage. It keeps no state of its own, and
 * Dispose does nothing.
 */
using BattleTech.Common.Models;
using BattleTech.Network;
using BattleTech.Network.Client;
using BattleTech.Network.Models;
using BattleTech.Network.Models.Messages;
using ZENVORIA.Logging;
using System;
using BattleTech.UI;

namespace BattleTech.Network.Client
{
    public class JoinMessageHandler : INetworkMessageHandler, IDisposable
    {
        static readonly ILog logger = Logger.GetLogger("Network.Client");

        private readonly MessageCenter _messageCenter;
        private readonly NetworkGameInstance _networkGameInstance;

        public JoinMessageHandler(MessageCenter messageCenter, NetworkGameInstance networkGameInstance)
        {
            _messageCenter = messageCenter;
            _networkGameInstance = networkGameInstance;
        }

        public void Dispose()
        {
            
        }
        
        public void HandleMessage(SocketConnection sender, NetworkMessage message)
        {
            // Direct cast: any other message type throws InvalidCastException.
            JoinGameNetworkMessage playerJoinMessage = (JoinGameNetworkMessage) message;
            NetworkPlayerInfo player = new NetworkPlayerInfo
            {
                Handle = playerJoinMessage.PlayerHandle,
                IsHost = playerJoinMessage.IsHost,
                PlayerSlot = playerJoinMessage.PlayerSlot,
                PlayerID = playerJoinMessage.PlayerID,
                HeraldryDefJson = playerJoinMessage.HeraldryDefJson,
                MPUnlockJson = playerJoinMessage.MPUnlockJson
            };
            logger.Log("Remote Client Player Joined: " + player.Handle);
            // Added without checking for an existing PlayerID, so a repeated join for the same
            // player adds a second entry.
            this._networkGameInstance.ActiveSession.RemotePlayers.Add(player);
            
            // And queue their heraldry for download
            HeraldryDef def = new HeraldryDef();
            def.FromJSON(playerJoinMessage.HeraldryDefJson);
            // Heraldry is keyed by player slot rather than player ID, so a later player in the
            // same slot updates the same entry.
            this._networkGameInstance.GameInstance.ProfileManager.AddOrUpdateMPHeraldry(def, HeraldryDef.HeraldryDefIdForPlayerSlot(playerJoinMessage.PlayerSlot));

            // Published last, after the player and heraldry are registered, so listeners find both
            // in place.
            this._messageCenter.PublishMessage(new PlayerJoinedMessage(player));
        }
    }
}
