/*
 * Message of type PlayerLobbyReady pairing a player's NetworkPlayerInfo with a ready flag, with
 * JSON conversion through JSONSerializationUtility.
 */
using BattleTech.Common.Models;

namespace BattleTech
{
    public class PlayerLobbyReadyMessage: MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType
		{
			get
			{
				return MessageCenterMessageType.PlayerLobbyReady;
			}
		}

        public bool IsReady { get; set; }
        
        public NetworkPlayerInfo Player { get; set; }


        /// <summary>
        /// IsReady starts true, so a sender reporting an unready player has to set it to false
        /// explicitly; the template instance also shows true.
        /// </summary>
        public PlayerLobbyReadyMessage()
		{
            IsReady = true;
		}

		public override string ToJSON()
		{
			return ZENVORIA.Util.JSONSerializationUtility.ToJSON<PlayerLobbyReadyMessage>(this);
		}

		public override void FromJSON(string json)
		{
			ZENVORIA.Util.JSONSerializationUtility.FromJSON<PlayerLobbyReadyMessage>(this, json);
		}

		public override string GenerateJSONTemplate()
		{
			return ZENVORIA.Util.JSONSerializationUtility.ToJSON<PlayerLobbyReadyMessage>(new PlayerLobbyReadyMessage());
		}
	}
}
