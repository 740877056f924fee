/*
 * Reports a change to a network session. It pairs the session with the CRUD operation type applied
 * to it and serializes through the shared JSON utility.
 */
using BattleTech.Network.Server.Sessions;
using ZENVORIA.Util;
using System;

namespace BattleTech
{
	public class NetworkSessionChanged : MessageCenterMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get { return MessageCenterMessageType.NetworkSessionChanged; }
		}

		public CRUDOperationType ChangeType { get; set; }
		public NetworkSession Session { get; set; }

		public NetworkSessionChanged(CRUDOperationType type, NetworkSession session)
		{
			this.ChangeType = type;
			this.Session = session;
		}

		public override String ToJSON() { return JSONSerializationUtility.ToJSON(this); }
		public override void FromJSON(String json) { JSONSerializationUtility.FromJSON(this, json); }
		/// <summary>
		/// Unlike most templates here, this one copies the current instance's change type and
		/// session. Its output therefore depends on the instance it is called on.
		/// </summary>
		public override String GenerateJSONTemplate() { return JSONSerializationUtility.ToJSON(new NetworkSessionChanged(this.ChangeType, this.Session)); }
	}
}
