/*
 * Announces a discovered server along with its game info. The parameterless constructor leaves
 * GameInfo null, so callers fill it in through the public setter.
 */
using BattleTech.Network;
using ZENVORIA.Util;
using System;

namespace BattleTech
{
	public class ServerDiscoveredMessage : MessageCenterMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get { return MessageCenterMessageType.ServerDiscovered; }
		}

		public EnhancedNetworkGameInfo GameInfo { get; set; }

		public ServerDiscoveredMessage() { }

		public override String ToJSON() { return JSONSerializationUtility.ToJSON(this); }
		public override void FromJSON(String json) { JSONSerializationUtility.FromJSON(this, json); }
		/// <summary>
		/// The template therefore serializes with GameInfo null.
		/// </summary>
		public override String GenerateJSONTemplate() { return JSONSerializationUtility.ToJSON(new ServerDiscoveredMessage()); }
	}
}
