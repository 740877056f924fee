/*
 * Lobby-change message of type LobbyChanged carrying the lobby operation, the lobby ID and a text
 * message. Only the operation is set by the constructor; LobbyId and Message are left for the
 * sender to fill in. JSON conversion goes through JSONSerializationUtility.
 */
using BattleTech.Common.Events.Types;

namespace BattleTech
{
    public class ComStarLobbyChangedMessage : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.LobbyChanged;
            }
        }

        public LobbyOperation Operation
        {
            get;
            set;
        }

        /// <summary>
        /// Derived, not stored: true exactly when Operation is LobbyOperation.Error, so assigning
        /// Operation changes it.
        /// </summary>
        public bool IsError
        {
            get {
                return this.Operation == LobbyOperation.Error;
            }
        }

        BTLobbyID lobbyId;
        public BTLobbyID LobbyId
        {
            get
            {
                return lobbyId;
            }
            set
            {
                lobbyId = value;
            }
        }

        public string Message
        {
            get;
            set;
        }

        public ComStarLobbyChangedMessage(LobbyOperation operation)
        {
            this.Operation = operation;
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ComStarLobbyChangedMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<ComStarLobbyChangedMessage>(this, json);
        }

        /// <summary>
        /// The template instance reuses this message's current Operation rather than a fixed
        /// default.
        /// </summary>
        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ComStarLobbyChangedMessage>(new ComStarLobbyChangedMessage(this.Operation));
        }
    }
}
