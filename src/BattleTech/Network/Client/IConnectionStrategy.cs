/*
 * Client-side connection contract: it starts a connection to a NetworkGameInfo server for a
 * PlayerProfile, sends and fetches messages, reports client and server tokens and server info, and
 * is advanced by Update with elapsed time.
 */
using BattleTech.Common.Models;
using BattleTech.Network.Models.Messages;
using BattleTech.Save;

namespace BattleTech.Network.Client {
    public interface IConnectionStrategy {
        string Name { get; }
        bool SendMessage(NetworkMessage message);
        /// <summary>
        /// The constraint requires a NetworkMessage subclass with a public parameterless
        /// constructor.
        /// </summary>
        TMessage CreateMessage<TMessage>() where TMessage : NetworkMessage, new();
        SocketMessage[] GetMessages(SocketMessageType messageType);
        bool HasMessages();
        void Disconnect();
        /// <summary>
        /// passwordHash is optional and defaults to null.
        /// </summary>
        void InitiateConnection(NetworkGameInfo networkGameInfo, PlayerProfile activeProfile, string passwordHash = null);
        bool IsViable(NetworkGameInfo networkGameInfo);
        string GetClientToken();
        NetworkGameInfo GetServerInfo();
        string GetServerToken();
        bool IsConnected();
        void Update(float deltaTime);
    }
}
