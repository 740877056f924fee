/*
 * A net-routed debug request that names an object by GUID, picks one of three stats from the
 * nested AvailableStat enum and gives a float amount. JSON conversion goes through
 * JSONSerializationUtility, and the template is built with GUID "0", MORALE and 0.
 */
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech
{
	[SerializableContract("DebugModifyStatMessage")]
	public class DebugModifyStatMessage : MessageCenterMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get
			{
				return MessageCenterMessageType.DebugModifyStatMessage;
			}
		}
		
		public DebugModifyStatMessage(string guid, AvailableStat stat, float amount)
		{
			// Routing is switched on in the public constructor, so every message built this way is
			// net-routed; the private deserialization constructor does not set it.
			IsNetRouted = true;
			Stat = stat;
			GUID = guid;
			Amount = amount;
		}

		// returns an empty message for deserialization
		private DebugModifyStatMessage()
		{
		}

		[SerializableMember(SerializationTarget.Networking)]
		public AvailableStat Stat { get; private set; }

		[SerializableMember(SerializationTarget.Networking)]
		public string GUID { get; private set; }

		[SerializableMember(SerializationTarget.Networking)]
		public float Amount { get; private set; }

		public override void FromJSON(string json)
		{
			JSONSerializationUtility.FromJSON(this, json);
		}

		public override string GenerateJSONTemplate()
		{
			return JSONSerializationUtility.ToJSON(new DebugModifyStatMessage("0", AvailableStat.MORALE, 0f));
		}

		public override string ToJSON()
		{
			return JSONSerializationUtility.ToJSON(this);
		}

		[SerializableEnum("AvailableStat")]
		public enum AvailableStat
		{
			MORALE,
			STABILITY,
			UNSTEADY
		}
	}
}
