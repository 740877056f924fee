/*
 * Announces that a game server has been initialized and carries the server object itself, which
 * the constructor stores as given.
 */
using BattleTech.Network.Server;
using ZENVORIA.Util;
using System;

namespace BattleTech
{
	public class ServerInitializedMessage : MessageCenterMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get { return MessageCenterMessageType.ServerInitialized; }
		}

		public IGameServer GameServer { get; set; }

		public ServerInitializedMessage(IGameServer server)
		{
			this.GameServer = server;
		}

		public override String ToJSON() { return JSONSerializationUtility.ToJSON(this); }
		public override void FromJSON(String json) { JSONSerializationUtility.FromJSON(this, json); }
		/// <summary>
		/// The template reuses this instance's GameServer, so it serializes whatever server the
		/// instance holds rather than an empty message.
		/// </summary>
		public override String GenerateJSONTemplate() { return JSONSerializationUtility.ToJSON(new ServerInitializedMessage(this.GameServer)); }
	}
}
