/*
 * Reports a failed mission with the GUID of the failing objective and a good-faith-effort flag,
 * both networking-serialized, and converts to and from JSON through JSONSerializationUtility.
 */
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech
{
	[SerializableContract("MissionFailedMessage")]
	public class MissionFailedMessage : MessageCenterMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get
			{
				return MessageCenterMessageType.OnMissionFailed;
			}
		}

		/// <summary>
		/// The protected setter, like the protected empty constructor, lets derived classes set
		/// this value. The template builds with a null GUID and false.
		/// </summary>
		[SerializableMember(SerializationTarget.Networking)]
		public string failedObjectiveGuid { get; protected set; }

		[SerializableMember(SerializationTarget.Networking)]
		public bool isGoodFaithEffort;

		// returns an empty message for deserialization
		protected MissionFailedMessage()
		{
		}

		public MissionFailedMessage(string failedObjectiveGuid, bool isGoodFaithEffort)
		{
			this.failedObjectiveGuid = failedObjectiveGuid;
			this.isGoodFaithEffort = isGoodFaithEffort;
		}

		public override string ToJSON()
		{
			return JSONSerializationUtility.ToJSON(this);
		}

		public override void FromJSON(string json)
		{
			JSONSerializationUtility.FromJSON(this, json);
		}

		public override string GenerateJSONTemplate()
		{
			return JSONSerializationUtility.ToJSON(new MissionFailedMessage(null, false));
		}
	}
}
