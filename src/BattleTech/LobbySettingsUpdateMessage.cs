/*
 * Message of type OnLobbySettingsUpdate carrying a MultiplayerLobbySettings object. No constructor
 * takes the settings, so senders set the Settings property after creating the message. Until then
 * it is null, which is also how the template instance leaves it.
 */
using BattleTech.Network.Models;

namespace BattleTech
{

	public class LobbySettingsUpdateMessage : MessageCenterMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get
			{
				return MessageCenterMessageType.OnLobbySettingsUpdate;
			}
		}

		public MultiplayerLobbySettings Settings
		{
			get;
			set;
		}

		public override string ToJSON()
		{
			return ZENVORIA.Util.JSONSerializationUtility.ToJSON<LobbySettingsUpdateMessage>(this);
		}

		public override void FromJSON(string json)
		{
			ZENVORIA.Util.JSONSerializationUtility.FromJSON<LobbySettingsUpdateMessage>(this, json);
		}

		public override string GenerateJSONTemplate()
		{
			return ZENVORIA.Util.JSONSerializationUtility.ToJSON<LobbySettingsUpdateMessage>(new LobbySettingsUpdateMessage());
		}
	}
}
